/*
 * Same member names as PathState but a distinct type; the default is CONNECTED.
 */
namespace SFCEditor.Enumerators
{
    public enum PinState
    {
        CONNECTED,
        DISCONNECTED
    }
}
