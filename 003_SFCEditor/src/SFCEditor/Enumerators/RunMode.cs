/*
 * Two modes; EDITING is 0 and is therefore the default value.
 */
namespace SFCEditor.Enumerators
{
    public enum RunMode
    {
        EDITING,
        MONITORING
    }
}
