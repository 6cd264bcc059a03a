/*
 * Two states; an uninitialized value reads as CONNECTED, which is 0.
 */
namespace SFCEditor.Enumerators
{
    public enum PathState
    {
        CONNECTED,
        DISCONNECTED
    }
}
