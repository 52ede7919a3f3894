using ElvaTia.Model;

namespace ElvaTia.Extends
{
    /// <summary>
    /// 工程编辑项的基类,默认实现了Model中的所有成员
    /// </summary>
    public abstract class ProjectBase : NodeItemBase, IProject
    {
        /// <summary>
        /// 指定名字初始化
        /// </summary>
        /// <param name="displayName">左侧节点显示的名字</param>
        /// <param name="projectType">工程类型</param>
        protected ProjectBase(string displayName, string projectType) : base(displayName)
        {
            // Set once at construction; the private setter keeps it fixed afterwards.
            ProjectType = projectType;
        }

        /// <summary>
        /// 工程类型名字
        /// </summary>
        public virtual string ProjectType { get; private set; }

    }
}
