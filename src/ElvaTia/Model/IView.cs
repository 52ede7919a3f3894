namespace ElvaTia.Model
{
    /// <summary>
    /// 显示在右侧区域的视图, held by a node's or a project manager's UserView
    /// </summary>
    public interface IView
    {
    }
}
