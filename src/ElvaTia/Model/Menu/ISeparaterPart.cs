/*
 * Menu part contract whose flag marks it a separator.
 */
namespace ElvaTia.Model.Menu
{
    /// <summary>
    ///     菜单项分割符
    /// </summary>
    public interface ISeparaterPart
    {
        bool IsSeparator { get; }
    }
}
