/*
 * Two-member enum for page orientation; PORTRAIT is 0 and LANDSCAPE is 1.
 */
using System;

namespace SFCEditor.DialogForms.PrintDialog
{
    [Serializable]
    public enum PageOrientation
    {
        PORTRAIT,
        LANDSCAPE
    }
}
