/*
 * Base view model for project managers. The constructor records the project type and reuses it as
 * the default description, which subclasses may replace through the protected setter. CanCreate
 * notifies bound views on change, and subclasses supply the three ways a project is produced.
 */
using GalaSoft.MvvmLight;
using ElvaTia.Model;

namespace ElvaTia.Extends
{
    /// <summary>
    /// 工程管理基类
    /// </summary>
    public abstract class ProjectManagerBase : ViewModelBase, IProjectManager
    {
        protected ProjectManagerBase(string projectType)
        {
            ProjectType = projectType;
            // For example, a manager built with "PLC" reports "PLC" as both type and description
            // until a subclass changes the description.
            ProjectDescription = projectType;
        }

        /// <summary>
        /// 工程类型名字
        /// </summary>
        public virtual string ProjectType
        {
            get;
            private set;
        }
        /// <summary>
        /// 建立工程的提示信息
        /// </summary>
        public virtual string ProjectDescription
        {
            get;
            protected set;
        }

        /// <summary>
        /// Creation is allowed until a caller sets this to false.
        /// </summary>
        private bool _canCreate = true;
        /// <summary>
        /// 表示能否建立工程
        /// </summary>
        public virtual bool CanCreate
        {
            get { return _canCreate; }
            set
            {
                if (value == _canCreate)
                    return;
                Set<bool>("CanCreate", ref _canCreate, value);
            }
        }

        public virtual IView UserView { get; set; }

        /// <summary>
        /// 创建一个新的工程
        /// </summary>
        /// <returns></returns>
        public abstract IProject CreateProject();

        public abstract IProject AutoCreateProject(string Type, string IP);

        public abstract IProject DropInProjectFlies(string FilePath);
    }
}
