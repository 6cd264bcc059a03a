using System.Drawing;

namespace SFCEditor
{
    /// <summary>
    /// Represents a method which is used to handle event that has <see cref="PaintHandler"/>.
    /// </summary>
    /// <param name="rec">Rectangle to redraw.</param>
    public delegate void PaintHandler(RectangleF rec);
}
