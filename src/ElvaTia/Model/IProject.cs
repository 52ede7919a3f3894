namespace ElvaTia.Model
{
    /// <summary>
    /// 工程编辑项
    /// </summary>
    public interface IProject : INodeItem
    {
        /// <summary>
        /// 工程类型名字
        /// </summary>
        string ProjectType { get; }
    }
}
