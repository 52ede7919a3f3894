using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace ElvaTia.Model
{
    /// <summary>
    /// 菜单项实体
    /// </summary>
    public interface IMenu : INotifyPropertyChanged
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        string MenuName { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        string Icon { get; set; }

        /// <summary>
        /// 可使用性
        /// </summary>
        bool Enable { get; set; }

        /// <summary>
        /// 可视性
        /// </summary>
        bool Visiable { get; set; }

        /// <summary>
        /// 执行的功能，可以是绑定到代码
        /// </summary>
        ICommand Command { set; get; }

        /// <summary>
        /// 子菜单
        /// </summary>
        ObservableCollection<IMenu> Children { get; set; }
    }
}
