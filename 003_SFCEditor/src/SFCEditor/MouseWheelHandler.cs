using System.Windows.Forms;

namespace SFCEditor
{
    /// <summary>
    /// Represents the method that will handle an event that has <see cref="MouseWheelHandler"/>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Mouse event with position and difference of wheel.</param>
    public delegate void MouseWheelHandler(object sender, MouseEventArgs e);
}
