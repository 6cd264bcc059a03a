using System;

namespace SFCEditor
{
    /// <summary>
    /// The corners of a rectangle that are drawn rounded.
    /// </summary>
    [Flags]
    public enum Corners
    {
        NorthWest = 1,
        NorthEast = 2,
        SouthEast = 4,
        SouthWest = 8,
        All = NorthWest | NorthEast | SouthEast | SouthWest
    }
}
