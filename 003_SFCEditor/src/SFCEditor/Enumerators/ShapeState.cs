/*
 * Seven members 0 to 6; HIDE is 4 here but 3 in ShapeBorder, so casting between them mismatches.
 */
namespace SFCEditor.Enumerators
{
    public enum ShapeState
    {
        NONE,
        CLICK,
        MOVE,
        SIZE,
        HIDE,
        DISABLE,
        VISIBLE
    }
}
