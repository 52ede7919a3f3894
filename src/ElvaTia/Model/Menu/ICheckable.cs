/*
 * Menu item contract exposing checkability and checked state.
 */
namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 表示菜单项可以被选择
    /// </summary>
    public interface ICheckable
    {
        bool IsCheckable { get; }
        bool IsChecked { set; get; }
    }
}
