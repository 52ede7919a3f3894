namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 表示菜单项有名字
    /// </summary>
    public interface IHaveName
    {
        /// <summary>
        /// Read-only text shown for the menu item.
        /// </summary>
        string Name { get; }
    }
}
