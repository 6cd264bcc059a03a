/*
 * UNKNOW is 3, neither first nor last; TELRETIA_R75SA follows it at 4.
 */
namespace SFCEditor.Enumerators
{
    public enum TargetDevice
    {
        TELRETIA_ATMT,
        TELRETIA_LANG,
        TELRETIA_EATMT,
        UNKNOW,
        TELRETIA_R75SA
    }
}
