using System.Collections.Generic;
using System.Drawing;

namespace SFCEditor
{
    /// <summary>
    /// Represents the method used to find the indicated shape.
    /// </summary>
    /// <param name="location">Searched shape has to contain this point.</param>
    /// <param name="ls">The collection of items to search.</param>
    /// <returns>A reference to the shape containing the specified point.</returns>
    public delegate Shape ShapeOnLocation(PointF location, List<Shape> ls);
}
