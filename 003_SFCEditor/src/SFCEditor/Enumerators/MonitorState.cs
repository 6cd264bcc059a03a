/*
 * Five states numbered 0 to 4; the default value is RUN.
 */
namespace SFCEditor.Enumerators
{
    public enum MonitorState
    {
        RUN,
        STOP,
        PAUSE,
        DISCONNECT,
        BREAK
    }
}
