/*
 * Menu item contract: availability flag plus action to run.
 */
namespace ElvaTia.Model.Menu
{
    /// <summary>
    /// 表示菜单项可以被执行
    /// </summary>
    public interface IExecutable
    {
        bool CanExecute { get; }
        void Execute();
    }
}
