using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SFCEditor;

namespace SFC
{
    /// <summary>
    /// Delegate used to reduce error windows.
    /// </summary>
    public delegate void CloseWindowHandler();

    /// <summary>
    /// Delegate used to write in a chosen color to CheckBoxColor object.
    /// </summary>
    public delegate void ColorComboBoxHandler(Color c);

    /// <summary>
    /// Delegate used to add an item to the list in properties window.
    /// </summary>
    public delegate void PropertiesHandler(Item i);

    /// <summary>
    /// The side of an element a separator applies to.
    /// </summary>
    public enum SeparatorType
    {
        TOP,
        LEFT,
        RIGHT,
        BOTTOM
    }

    /// <summary>
    /// Carries the errors and warnings found by validation together with the resulting table.
    /// </summary>
    public delegate void ValidatingMessageHandler(List<ValidatingMessage> erorrs, List<ValidatingMessage> warnings, STTable results);
}
