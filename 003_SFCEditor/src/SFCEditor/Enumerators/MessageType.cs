namespace SFCEditor.Enumerators
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 错误
        /// </summary>
        ERROR,
        /// <summary>
        /// 警告
        /// </summary>
        WARNING
    }
}
