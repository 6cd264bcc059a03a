/*
 * Draws a divider line on a DoubleBufferPanel, with a small filled triangle at each end. It is
 * black normally and red while Hover is set. Setting Location or Hover invalidates the panel, so
 * the next Paint shows the change without the caller asking for a repaint. TOP and BOTTOM
 * separators are horizontal lines at y = Location from x 0 to 300. LEFT and RIGHT separators are
 * vertical lines at x = Location from y 0 to 200. The public drag flag is only stored here; this
 * class never reads it.
 */
using System.Windows.Forms;
using System.Drawing;
using SFCEditor;

namespace SFC
{
    public class Separator
    {
        #region Atributes
        /// <summary>
        /// Chooses the orientation in Paint. TOP and BOTTOM draw the same shape, and so do LEFT and
        /// RIGHT.
        /// </summary>
        private SeparatorType sT;
        private float location;
        private DoubleBufferPanel p;
        private bool hover = false;
        public bool drag = false;
        #endregion

        #region Initialize

        public Separator(SeparatorType st,DoubleBufferPanel pa)
        {
            this.sT = st;
            this.p = pa;
        }

        #endregion

        #region Properties

        public float Location
        {
            get { return this.location; }
            // Changing the position always repaints the whole panel, even when the value is the
            // same.
            set
            {
                this.location = value;
                p.Invalidate();
            }
        }

        public bool Hover
        {
            get { return this.hover; }
            set
            {
                this.hover = value;
                p.Invalidate();
            }
        }
        #endregion

        public void Paint(Graphics g)
        {
            Pen pen;
            Brush brush;

            // Hover changes only the colour, never the geometry.
            if (hover == false)
            {
                pen = Pens.Black;
                brush = Brushes.Black;
            }
            else
            {
                pen = Pens.Red;
                brush = Brushes.Red;
            }

            switch (sT)
            {
                case (SeparatorType.TOP):
                    {
                        g.DrawLine(pen, 0, location, 300, location);
                        // The (int) cast truncates, so a Location of 12.7 puts the markers on row
                        // 12 while the line is drawn at 12.7. At Location 50 the left marker is
                        // (5,50),(0,45),(0,55), a triangle that points inward from the left edge.
                        g.FillPolygon(brush, new Point[] { new Point(5, (int)location), new Point(0, (int)location - 5), new Point(0, (int)location + 5) });
                        g.FillPolygon(brush, new Point[] { new Point(295, (int)location), new Point(300, (int)location - 5), new Point(300, (int)location + 5) });
                        break;
                    }

                case (SeparatorType.BOTTOM):
                    {
                        g.DrawLine(pen, 0, location, 300, location);
                        g.FillPolygon(brush, new Point[] { new Point(5, (int)location), new Point(0, (int)location - 5), new Point(0, (int)location + 5) });
                        g.FillPolygon(brush, new Point[] { new Point(295, (int)location), new Point(300, (int)location - 5), new Point(300, (int)location + 5) });
                        break;
                    }

                case (SeparatorType.LEFT):
                    {
                        g.DrawLine(pen, location, 0, location, 200);
                        // The markers are shifted one pixel right of the line. At Location 100 the
                        // top marker is (101,5),(96,0),(106,0), pointing down from the top edge.
                        // The bottom marker mirrors it between y 195 and 200.
                        g.FillPolygon(brush, new Point[] { new Point((int)location + 1, 5), new Point((int)location + 1 - 5, 0), new Point((int)location + 1 + 5, 0) });
                        g.FillPolygon(brush, new Point[] { new Point((int)location + 1, 195), new Point((int)location + 1 - 5, 200), new Point((int)location + 1 + 5, 200) });
                        break;
                    }
                case (SeparatorType.RIGHT):
                    {
                        g.DrawLine(pen, location, 0, location, 200);
                        g.FillPolygon(brush, new Point[] { new Point((int)location + 1, 5), new Point((int)location - 5 + 1, 0), new Point((int)location + 5 + 1, 0) });
                        g.FillPolygon(brush, new Point[] { new Point((int)location + 1, 195), new Point((int)location - 5 + 1, 200), new Point((int)location + 1 + 5, 200) });
                        break;
                    }
            }
        }
    }
}
