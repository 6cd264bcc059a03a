namespace SFCEditor.Enumerators
{
    /// <summary>
    /// 运行模式
    /// </summary>
    public enum RunContext
    {
        /// <summary>
        /// Member order differs from TargetDevice, so convert between them by name, not value.
        /// </summary>
        SIMULINK,
        TELRETIA_LANG,
        TELRETIA_ATMT,
        TELRETIA_EATMT,
        WIN,
        /// <summary>
        /// The Simulink context that /s sets.
        /// </summary>
        MATLAB = SIMULINK
    }
}
