/*
 * Eleven members numbered 0 to 10 in order; the default is N.
 */
namespace SFCEditor.Enumerators
{
    public enum Qualifiers
    {
        N, R, S, L, D, P, SD, DS, SL, P1, P0
    }
}
