/*
 * Three-value serializable enum; NONE is 0, so an unset field reads as NONE.
 */
using System;

namespace SFCEditor.DialogForms.PrintDialog
{
    [Serializable]
    public enum TextPlacement
    {
        NONE,
        HEADER,
        FOOTER
    }
}
