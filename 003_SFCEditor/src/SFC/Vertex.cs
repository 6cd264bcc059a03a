/*
 * A bend point that belongs to a Path and records the path it was made for. Removing a vertex
 * removes the whole owning path. A vertex draws only when its state is neither HIDE nor CONNECT,
 * and it never reports a validation message. The constructor turns off Properties for every
 * vertex.
 */
using System;
using System.Collections.Generic;
using SFC.Enumerators;
using System.Drawing;

namespace SFC
{
    [Serializable]
    public class Vertex : Item
    {
        private Path owner;
        private VertexType vertexType = VertexType.HIDE;
        /// <summary>
        /// A translucent light blue with alpha 80, shared by all vertices for the hover fill.
        /// </summary>
        private static readonly Brush hoverBrush = new SolidBrush(Color.FromArgb(80, Color.LightBlue.R, Color.LightBlue.G, Color.LightBlue.B));
        private static readonly Pen hoverPen = new Pen(Color.FromArgb(45, 150, 184));

        #region Konstruktor
        public Vertex(int x, int y, Path owner)
            :base(2,2,x,y,ItemType.VERTEX)
        {
            this.owner = owner;
            this.Properties = false;
        }

        #endregion

        #region Properties

        public VertexType VertexType
        {
            get { return vertexType; }
            set { vertexType = value; }
        }

        public Path Owner
        {
            get { return this.owner; }
        }

        /// <summary>
        /// The setter writes the size field directly instead of going through base.Size.
        /// </summary>
        public override Size Size
        {
            get { return base.Size; }
            set
            {
                size = value;
            }
        }

        #endregion

        #region Methods

        public override void InvalidateArea()
        {
            // Repaints the entire canvas instead of a region around the vertex.
            Canvas._canvas.Invalidate();
        }

        public override void Remove()
        {
            // Removes the owning path first, then repaints.
            this.Owner.Remove();
            this.InvalidateArea();
        }

        public override void PaintItem(Graphics g)
        {

            Brush brush = Brushes.Red;
            Pen pen = Pens.Black;

            if (vertexType == VertexType.SHOW)
            {
                brush = Brushes.Yellow;
                pen = Pens.Black;
            }
            else if (vertexType == VertexType.HIDE)
            {
                brush = Brushes.Red;
                pen = Pens.Black;
            }


            // Hover replaces the colours chosen from the state, but only vertices that pass the
            // check below get drawn.
            if (Hover)
            {
                brush = hoverBrush;
                pen = hoverPen;
            }

            // HIDE and CONNECT vertices draw nothing. The red default brush only shows for states
            // other than SHOW, HIDE and CONNECT.
            if (vertexType != VertexType.HIDE && vertexType != VertexType.CONNECT)
            {
                g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(this.Location), Canvas.Point2Px(Size)));
                g.DrawRectangle(pen, new Rectangle(Canvas.Point2Px(this.Location), Canvas.Point2Px(Size)));

            }

        }

        public override ValidatingMessage Validate()
        {
            return null;
        }

        #endregion
    }
}
