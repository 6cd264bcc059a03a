using System;
using System.Collections.Generic;
using System.Drawing;

using SFC.Enumerators;
using SFC.Properties;

namespace SFC
{
    /// <summary>
    /// Class representing a single pin of a <see cref="SFC.Item"/> object.
    /// </summary>
    [Serializable]
    public class Pin : Shape
    {
        private Item owner;                 //the item to which the pin is attached.
        private Path path;                  //the pin's path to another pin.

        private Vertex vertex;              //the pin's associated movement vertex.
        private static readonly Pen hoverPen = new Pen(Color.Blue, 2f);   //the blue pen of a hovered pin.

        private PinType pinType;            //the pin's type.
        private PinBorders pinBorders;      //the pin's border type.
        private PinStatus pinStatus = PinStatus.DISCONNECT;    //the pin's status.
        /// <summary>
        /// Creates an instance of the <see cref="Pin"/> object.
        /// </summary>
        /// <param name="owner">The item to which the pin is attached.</param>
        /// <param name="x">The horizontal location of the pin.</param>
        /// <param name="y">The vertical location of the pin.</param>
        /// <param name="t">The pin's type.</param>
        public Pin(Item owner, int x, int y, PinType t)
            : base(5, 3, x, y, ShapeType.PIN)
        {
            this.owner = owner;
            pinType = t;
            // Location is assigned after owner is set because its setter reads Owner; a pin at x
            // outside 0..Owner.Size.Width or on a spot already held by a same-type pin keeps its
            // default location.
            Location = new Point(x, y);
            // The pin does not use the generic shape borders; its look is driven by PinBorders in
            // Paint.
            ShapeBorders = ShapeBorders.NONE;
        }

        /// <summary>
        /// Gets the item to which the pin is attached.
        /// </summary>
        public Item Owner
        {
            get { return owner; }
        }
        /// <summary>
        /// Gets or sets the pin's path to another pin.
        /// </summary>
        public Path Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// Gets or sets the pin's movement vertex.
        /// </summary>
        public Vertex Vertex
        {
            get { return vertex; }
            set { vertex = value; }
        }
        public PinType PinType
        {
            get { return pinType; }
        }
        /// <summary>
        /// Gets or sets the status of the pin.
        /// </summary>
        public PinStatus PinStatus
        {
            get { return pinStatus; }
            set
            {
                pinStatus = value;
                InvalidateArea();
            }
        }
        /// <summary>
        /// Gets or sets the pin's border type.
        /// </summary>
        public PinBorders PinBorders
        {
            get { return pinBorders; }
            set
            {
                pinBorders = value;
                InvalidateArea();
            }
        }
        public override Point Location
        {
            get { return location; }
            set
            {
                // The location is relative to the owner, so X must lie within 0..Owner.Size.Width
                // inclusive; anything else, or a null owner, is silently ignored.
                if (Owner != null && value.X >= 0 && value.X <= Owner.Size.Width)
                {
                    //we check if there is no other pin of the same type at that location.
                    if (PinType == PinType.OUTPUT)
                    {
                        foreach (Pin o in Owner.Outputs)
                            if (o.Location == value)
                                return;
                    }
                    else
                    {
                        foreach (Pin i in Owner.Inputs)
                            if (i.Location == value)
                                return;
                    }
                    // Invalidate both the old and the new area so the pin is erased where it was
                    // and drawn where it now is.
                    InvalidateArea();
                    location = value;
                    InvalidateArea();
                    // The vertex follows the pin horizontally only; its Y is kept. Example: owner
                    // at X 10, pin at X 4 gives vertex X 13. A vertex is assumed to come with a
                    // path, since path is used unchecked.
                    if (Vertex != null)
                    {
                        Vertex.Location = new Point(Owner.Location.X - 1 + Location.X, Vertex.Location.Y);
                        path.UpdatePath(vertex);
                    }
                }
            }
        }
        public override Rectangle ShapeArea
        {
            // The area starts 2 units left of the pin's point and is converted to absolute canvas
            // coordinates via the owner, so it centres the 5-wide mark on the pin.
            get { return new Rectangle(Rel2Abs(new Point(Location.X - 2, Location.Y), Owner), Size); }
        }

        /// <summary>
        /// Reports that the pin must be repainted.
        /// </summary>
        public override void InvalidateArea()
        {
            // A pin without an owner has no absolute position, so nothing is invalidated.
            if (Owner != null)
                Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(ShapeArea.Location), Canvas.Point2Px(Size)));
        }
        /// <summary>
        /// Deletes the pin.
        /// </summary>
        public override void Remove()
        {
            // The path is removed first so no connection is left pointing at a pin that is no
            // longer in the owner's lists.
            if (Path != null)
                Path.Remove();

            // The pin is taken from the list matching its type; Owner must not be null here.
            if (PinType == PinType.INPUT)
                Owner.Inputs.Remove(this);
            else
                Owner.Outputs.Remove(this);

            // Invalidated after removal so the last drawn area is cleared; the area is still
            // computed from the pin's own location and owner.
            InvalidateArea();
        }
        /// <summary>
        /// Draws the pin.
        /// </summary>
        public override void Paint(Graphics g)
        {
            // Hover overrides every border state and draws the open V in blue.
            if (this.Hover)
            {
                g.DrawLine(hoverPen, Canvas.Point2Px(new Point(Location.X + Owner.Location.X - 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
                g.DrawLine(hoverPen, Canvas.Point2Px(new Point(Location.X + Owner.Location.X + 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
            }
            else
            {
                // The open V, two lines from 2 units either side down to 2 units below the point,
                // marks an unconnected pin; red variants mark a pin being moved.
                if (PinBorders == PinBorders.DISCONNECT)
                {
                    g.DrawLine(Owner.Pen, Canvas.Point2Px(new Point(Location.X + Owner.Location.X - 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
                    g.DrawLine(Owner.Pen, Canvas.Point2Px(new Point(Location.X + Owner.Location.X + 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
                }
                else
                    if (PinBorders == PinBorders.DISCONNECT_MOVE)
                    {
                        g.DrawLine(Pens.Red, Canvas.Point2Px(new Point(Location.X + Owner.Location.X - 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
                        g.DrawLine(Pens.Red, Canvas.Point2Px(new Point(Location.X + Owner.Location.X + 2, Location.Y + Owner.Location.Y)), Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2)));
                    }
                    else
                        if (PinBorders == PinBorders.CONNECT)
                        {
                            // A connected output pin draws nothing; a connected input draws a
                            // filled black triangle.
                            if (PinType != PinType.OUTPUT)
                            {
                                Point[] c = new Point[3];
                                c[0] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X - 2, Location.Y + Owner.Location.Y));
                                c[1] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2));
                                c[2] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X + 2, Location.Y + Owner.Location.Y));
                                g.FillPolygon(Brushes.Black, c);
                            }
                        }
                        else
                            if (PinBorders == PinBorders.CONNECT_MOVE)
                            {
                                Point[] c = new Point[3];
                                c[0] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X - 2, Location.Y + Owner.Location.Y));
                                c[1] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X, Location.Y + Owner.Location.Y + 2));
                                c[2] = Canvas.Point2Px(new Point(Location.X + Owner.Location.X + 2, Location.Y + Owner.Location.Y));
                                g.FillPolygon(Brushes.Red, c);
                            }
            }
        }

        /// <summary>
        /// Adds the owner's location to a point relative to that owner; for example (3, 0) on an
        /// owner at (10, 20) gives (13, 20).
        /// </summary>
        public Point Rel2Abs(Point relative, Item owner)
        {
            return new Point(owner.Location.X + relative.X, owner.Location.Y + relative.Y);
        }
    }
}
