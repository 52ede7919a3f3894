using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ElvaTia.Model
{
    /// <summary>
    /// 工程树节点
    /// </summary>
    public interface INodeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// 显示在右侧属性框的对象
        /// </summary>
        object Properties { get; }
        /// <summary>
        /// 右侧正中显示的窗体
        /// </summary>
        IView UserView { get; set; }
        /// <summary>
        /// 工程树上要显示的名字
        /// </summary>
        string DisplayName { get; set; }
        /// <summary>
        /// 是否被选中
        /// </summary>
        bool IsSelected { get; set; }
        /// <summary>
        /// 是否展开了子节点
        /// </summary>
        bool IsExpanded { get; set; }
        /// <summary>
        /// 鼠标悬浮时显示的信息
        /// </summary>
        string ToolTip { get; set; }
        /// <summary>
        /// 图标地址,必须设置且不能为空
        /// </summary>
        string Icon { get; set; }
        /// <summary>
        /// 选中后的图标地址,如果不设置或为NUll则显示Icon设置的图标
        /// </summary>
        string SelectIcon { get; set; }

        /// <summary>
        /// Optional template address; NodeItemBase leaves it null unless set.
        /// </summary>
        Uri TemplateUri { get; set; }
        /// <summary>
        /// 子节点的集合
        /// </summary>
        ObservableCollection<INodeItem> Children { get; }
        /// <summary>
        /// 菜单项
        /// </summary>
        ObservableCollection<IMenu> MenuItems { get; }
    }
}
