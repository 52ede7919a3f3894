using System.Collections.ObjectModel;

namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 菜单的管理器
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IPartManager<T> where T : IPart
    {
        /// <summary>
        /// Top-level parts; each one must implement IPart.
        /// </summary>
        ObservableCollection<T> Items { get; }
    }
}
