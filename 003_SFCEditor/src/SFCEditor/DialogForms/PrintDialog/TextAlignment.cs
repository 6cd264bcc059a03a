/*
 * Two-member enum marked serializable; LEFT is 0 and RIGHT is 1.
 */
using System;

namespace SFCEditor.DialogForms.PrintDialog
{
    [Serializable]
    public enum TextAlignment
    {
        LEFT,
        RIGHT
    }
}
