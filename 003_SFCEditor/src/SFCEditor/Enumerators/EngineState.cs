namespace SFCEditor.Enumerators
{
    /// <summary>
    /// 引擎历史记录状态
    /// </summary>
    public enum EngineState
    {
        /// <summary>
        /// 移动图形
        /// </summary>
        MOVEING,
        /// <summary>
        /// 搜索图形
        /// </summary>
        FINDING,
        /// <summary>
        /// 选中图形
        /// </summary>
        SELECTING,
        /// <summary>
        /// 拖动图形
        /// </summary>
        SIZEING,
        /// <summary>
        /// 连接图形
        /// </summary>
        CONNECTING
    }
}
