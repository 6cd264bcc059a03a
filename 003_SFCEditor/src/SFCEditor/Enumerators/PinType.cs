/*
 * OUTPUT is 0 and INPUT is 1, so the default is OUTPUT.
 */
namespace SFCEditor.Enumerators
{
    public enum PinType
    {
        OUTPUT,
        INPUT
    }
}
