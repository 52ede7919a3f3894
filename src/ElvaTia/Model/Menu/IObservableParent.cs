/*
 * Menu container contract exposing child items as an ObservableCollection, so bindings see
 * changes.
 */
using System.Collections.ObjectModel;

namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 表示菜单项中用来存放子菜单项的容器
    /// </summary>
    /// <typeparam name="T">Menu的类型</typeparam>
    public interface IObservableParent<T>
    {
        ObservableCollection<T> Items { get; }
    }
}
