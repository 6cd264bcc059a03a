namespace SFCEditor.Enumerators
{
    /// <summary>
    /// 调试时操作
    /// </summary>
    public enum DebugOperation
    {
        /// <summary>
        /// 前进
        /// </summary>
        STEP_FORWARD,
        /// <summary>
        /// 后退
        /// </summary>
        STEP_BACK,
        /// <summary>
        /// 转到结束
        /// </summary>
        STEP_END,
        /// <summary>
        /// 转到开始
        /// </summary>
        STEP_BEGIN
    }
}
