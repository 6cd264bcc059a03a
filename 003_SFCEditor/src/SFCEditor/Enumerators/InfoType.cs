/*
 * Four outcome kinds; a zero-initialized value defaults to SUCCEEDED.
 */
namespace SFCEditor.Enumerators
{
    public enum InfoType
    {
        SUCCEEDED,
        FAILD,
        SUCCEEDED_WARNING,
        INFO
    }
}
