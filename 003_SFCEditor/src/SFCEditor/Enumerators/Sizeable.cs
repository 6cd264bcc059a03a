/*
 * Four members; NONE is 0 and is therefore the default.
 */
namespace SFCEditor.Enumerators
{
    public enum Sizeable
    {
        NONE,
        BOTH,
        HORIZONTAL,
        VERTICAL
    }
}
