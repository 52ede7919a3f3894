namespace ElvaTia.Extends.Iot01.Models
{
    /// <summary>
    /// 可重命名的节点, renamed through RenameWindow
    /// </summary>
    public interface IRenameable
    {
        string GetCurrentName();

        void SetCurrentName(string newname);

        bool IsNameValid(string name);
    }
}
