/*
 * Sixteen members numbered 0 to 15 in declaration order, so an unset field defaults to SIZE.
 */
namespace SFCEditor.Enumerators
{
    public enum AttributeType
    {
        SIZE,
        LOCATION,
        B_COLOR,
        F_COLOR,
        TAG,
        NAME,
        DESCRIPTION,
        REMOVE,
        ADD,
        UNKNOWN,
        TARGET,
        TEXT,
        FONT,
        ALIGNMENT,
        ACTION_CODE,
        QUALIFIER
    }
}
