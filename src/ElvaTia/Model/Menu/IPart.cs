namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 菜单的组成部分, the items an IPartManager holds
    /// </summary>
    public interface IPart
    {
    }
}
