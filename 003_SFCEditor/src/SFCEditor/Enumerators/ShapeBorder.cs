/*
 * Five members; NONE is 0, so default values read as NONE.
 */
namespace SFCEditor.Enumerators
{
    public enum ShapeBorder
    {
        NONE,
        CLICK,
        MOVE,
        HIDE,
        SHOW
    }
}
