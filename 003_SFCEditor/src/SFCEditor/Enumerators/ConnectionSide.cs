/*
 * Four sides plus NONE; NONE is 4, so a default value is LEFT.
 */
namespace SFCEditor.Enumerators
{
    public enum ConnectionSide
    {
        LEFT,
        RIGHT,
        TOP,
        BOTTOM,
        NONE
    }
}
