namespace ElvaTia.Model
{
    /// <summary>
    /// 向输出窗口发送输出消息
    /// </summary>
    public interface IOutputMessage
    {
        /// <summary>
        /// 发送Debug相关消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="message"></param>
        void DebugMessage(object source, string message);
        /// <summary>
        /// 发送Info相关消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="message"></param>
        void InfoMessage(object source, string message);
        /// <summary>
        /// 发送Warning相关消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="message"></param>
        void WarningMessage(object source, string message);
        /// <summary>
        /// 发送Error相关消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="message"></param>
        void ErrorMessage(object source, string message);
    }
}
