using System;
using System.ComponentModel;

namespace ElvaTia.Model
{
    /// <summary>
    /// 工程管理类
    /// </summary>
    public interface IProjectManager : INotifyPropertyChanged
    {
        /// <summary>
        /// 工程类型名字
        /// </summary>
        string ProjectType { get; }
        /// <summary>
        /// 建立工程的提示信息
        /// </summary>
        string ProjectDescription { get; }
        /// <summary>
        /// 表示能否建立工程
        /// </summary>
        bool CanCreate { get; }
        /// <summary>
        /// 创建一个新的工程
        /// </summary>
        /// <returns></returns>
        IProject CreateProject();

        /// <summary>
        /// View for the manager itself, separate from a node's UserView.
        /// </summary>
        IView UserView { get; set; }

        /// <summary>
        /// Creates a project without user input from a type and an address string.
        /// </summary>
        IProject AutoCreateProject(string Type, string IP);

        /// <summary>
        /// Creates a project from a dropped file path.
        /// </summary>
        IProject DropInProjectFlies(string FilePath);
    }
}
