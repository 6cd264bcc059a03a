/*
 * Marks a point on a Path with a small shape: a 4 by 4 yellow square, or a diamond reaching 3
 * units from the centre when its type is DISCONNECT. The profile is built around the origin and
 * moved into place with ShapeTransform. A normal vertex keeps its border hidden even when asked to
 * show it, so only disconnect vertices are painted, and only they are written to SVG.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SFCEditor.Enumerators;
namespace SFCEditor
{
    public class Vertex : Shape
    {
        private VertexType vertexType = VertexType.NORMAL;
        internal Vertex Horizontal;
        internal Vertex Vertical;
        internal Pin VertexPin;

        #region Public
        /// <summary>
        /// The base gets empty text; the square from -2 to 2 keeps the vertex centred on its
        /// location.
        /// </summary>
        public Vertex(PointF l, Path owner)
            : base(l, "")
        {
            Owner = owner;
            ShapeProfile.AddRectangle(new RectangleF(-2, -2, 4, 4));
            BackColor = Color.Yellow;
            Sizeable = Sizeable.NONE;
            Location = l;
        }
        public override void PaintShape(Graphics g)
        {
            // Nothing is drawn while the border is hidden, which the ShapeBorder setter forces for
            // normal vertices.
            if (ShapeBorder != ShapeBorder.HIDE)
            {
                g.FillPath(BackColorBrush, ShapeProfile);
                g.DrawPath(ForeColorPen, ShapeProfile);
            }
        }
        internal VertexType VertexType
        {
            get { return vertexType; }
            set 
            {
                vertexType = value;
                if (value == VertexType.NORMAL)
                {
                    // Reset clears the already moved outline, so the new outline is built at the
                    // origin and ShapeTransform is applied again to put it back in place. Other
                    // type values only store the value and leave the outline unchanged.
                    ShapeProfile.Reset();
                    ShapeProfile.AddRectangle(new RectangleF(-2, -2, 4, 4));
                    ShapeProfile.Transform(ShapeTransform);
                }
                else if (value == VertexType.DISCONNECT)
                {
                    ShapeProfile.Reset();
                    ShapeProfile.AddPolygon(new PointF[] { new PointF(-3, 0), new PointF(0, -3),
                                                    new PointF(3, 0), new PointF(0, 3)});
                    ShapeProfile.Transform(ShapeTransform);
                }
            }
        }
        public override void Remove()
        {
            base.Remove();
            // Repaints the area the vertex covered so it disappears from the canvas.
            InvalidateShape(ShapeArea);
        }
        internal override ShapeBorder ShapeBorder
        {
            get { return base.ShapeBorder; }
            set 
            {
                // For example, NORMAL with SHOW becomes HIDE, DISCONNECT with SHOW stays SHOW, and
                // any other value passes through unchanged.
                if (value == ShapeBorder.SHOW && VertexType != VertexType.DISCONNECT)
                    value = ShapeBorder.HIDE;
                base.ShapeBorder = value;
            }
        }
        public override void Shape2Svg(StringBuilder sb)
        {
            // Writes a closed diamond through (x-3,y), (x,y-3), (x+3,y) and (x,y+3) around
            // XML_Location, filled with BackColor and outlined in black; normal vertices add
            // nothing.
            if (VertexType == VertexType.DISCONNECT)
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} Z\" " +
                                "style=\"stroke:rgb(0,0,0); fill:rgb({8},{9},{10});stroke-width:0.5\"/>\n",
                   (XML_Location.X - 3).ToString() ?? "", XML_Location.Y.ToString() ?? "",
                   (XML_Location.X).ToString() ?? "", (XML_Location.Y - 3).ToString() ?? "",
                   (XML_Location.X + 3).ToString() ?? "", XML_Location.Y.ToString() ?? "",
                   (XML_Location.X).ToString() ?? "", (XML_Location.Y + 3).ToString() ?? "",
                   BackColor.R.ToString(), BackColor.G.ToString(), BackColor.B.ToString()); 
        }
        #endregion
    }
}
