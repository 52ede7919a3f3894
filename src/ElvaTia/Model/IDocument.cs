using System.Windows.Controls;
using System.Windows.Input;

namespace ElvaTia.Model
{
    /// <summary>
    /// 代表右边区域的显示文档的ViewModel基类
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// 实现关闭命令的成员
        /// </summary>
        ICommand CloseCommand { get; }
        /// <summary>
        /// 显示面板的名字
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// 判定是否被激活
        /// </summary>
        bool IsActive { get; set; }
        /// <summary>
        /// 判定是否被选择
        /// </summary>
        bool IsSelected { get; set; }
        /// <summary>
        /// 显示一个Page
        /// </summary>
        void Show();
        /// <summary>
        /// 关闭这个Page
        /// </summary>
        void Close();

        /// <summary>
        /// 控件
        /// </summary>
        UserControl CoustomControl { get; }
    }
}
