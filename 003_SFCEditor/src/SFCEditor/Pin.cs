/*
 * Represents a connection point on an Item, drawn as a 6 by 3 chevron that marks an input or an
 * output. A pin may carry a priority number shown by a dependent fixed-size Label. Setting
 * Priority swaps numbers with the sibling output that already holds that value, and Remove closes
 * the gap it leaves. An attached path vertex follows the pin when it moves and is detached from
 * its path when the pin is removed. Painting and SVG export both choose between an outline, a stub
 * line and a filled chevron from PinState and PinType.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Security.Policy;

namespace SFCEditor
{
    using Enumerators;

    [Serializable()]
    public class Pin : Shape
    {

        /// <summary>
        /// A single static pen shared by all pins, used for the hover outline of a disconnected
        /// pin.
        /// </summary>
        private static readonly Pen disconnectedPen = new Pen(Color.Red, 2);
        public PinType PinType;
        [System.ComponentModel.DefaultValue(false)]
        public Boolean Floating;

        /// <summary>
        /// The path vertex attached to this pin, or null. The Location setter keeps it in step, and
        /// Remove detaches it.
        /// </summary>
        internal Vertex ConnectedVertex;
        /// <summary>
        /// Painting and SVG export switch between the outline and the connected drawing on this
        /// value.
        /// </summary>
        internal PinState PinState = PinState.DISCONNECTED;
        /// <summary>
        /// Backing value for Priority. The swap in the Priority setter and the renumbering in
        /// Remove write it directly.
        /// </summary>
        int priority = 1;

        #region Constructors
        public Pin()
        {
            PenSize = 1;
            MinSize = new SizeF(6, 3);
            ShapeProfile.AddLines(new PointF[] { new PointF(0,0), new PointF(3, 3), new PointF(6, 0) });
            Sizeable = Sizeable.NONE;
            InflateSize = new SizeF(1, 5);
        }

        public Pin(PointF l, PinType pt, Boolean floating, int priority) : base(l, "")
        {
            PenSize = 1;
            MinSize = new SizeF(6, 3);
            ShapeProfile.AddLines(new PointF[] { new PointF(0, 0), new PointF(3, 3), new PointF(6, 0) });
            Sizeable = Sizeable.NONE;
            InflateSize = new SizeF(1, 5);
            PinType = pt;
            this.Location = l;
            // The priority label sits 5 units right of the pin. Its GrabPoint records the
            // pin-minus-label offset, so it keeps that position relative to the pin.
            Label lb = new Label(priority.ToString(),new PointF(l.X+5,l.Y));
            lb.GrabPoint = new PointF((Location.X - lb.Location.X), (Location.Y - lb.Location.Y));
            lb.ShapeState = ShapeState.DISABLE;
            lb.FixTextSize = true;
            DependentShape.Add(lb);
            // Label repaints are forwarded to the pin's invalidation. Because its owner is a Pin
            // rather than an Item, the label shows its own Tag, the priority number.
            lb.Invalidate += InvalidateShape;
            lb.Owner = this;
            this.priority = priority;
            Floating = floating;
        }

        /// <summary>
        /// Builds a pin with no priority label, so UpdateLabel and the renumbering in Remove skip
        /// it.
        /// </summary>
        public Pin(PointF l, PinType pt, Boolean floating):base(l,"")
        {
            PenSize = 1;
            MinSize = new SizeF(6, 3);
            ShapeProfile.AddLines(new PointF[] { new PointF(0, 0), new PointF(3, 3), new PointF(6, 0) });
            Sizeable = Sizeable.NONE;
            InflateSize = new SizeF(1, 5);
            PinType = pt;
            this.Location = l;          
            Floating = floating;
        }
        #endregion

        /// <summary>
        /// Reading returns GrabPoint, the stored offset. A write is ignored unless X lies between 3
        /// scaled units left of the owner and the owner's right edge. An accepted write stores
        /// (owner minus value) divided by scaleFactor and then moves the pin: owner X 100, scale 2
        /// and value X 120 give GrabPoint.X -10.
        /// </summary>
        internal PointF RLocation
        {
            get
            {
                return GrabPoint;
            }

            set
            {
                if (value.X >= Owner.Location.X - 3 * scaleFactor && value.X <= Owner.Size.Width + Owner.Location.X)
                {
                    GrabPoint = new PointF((Owner.Location.X - value.X) / scaleFactor, (Owner.Location.Y - value.Y) / scaleFactor);
                    Location = value;
                }
            }
        }

        internal override PointF Location
        {
            get
            {
                return base.Location;
            }

            set
            {
                base.Location = value;
                // An attached vertex is placed at the pin location minus its GrabPoint times
                // scaleFactor. With GrabPoint (0, -4) at scale 2, it sits 8 units below the pin.
                if (ConnectedVertex != null) ConnectedVertex.Location = new PointF(value.X - ConnectedVertex.GrabPoint.X * scaleFactor, value.Y - ConnectedVertex.GrabPoint.Y * scaleFactor);
            }
        }

        public override void PaintShape(Graphics g)
        {
            // A disconnected pin shows only its chevron outline. A connected pin draws a vertical
            // stub through its horizontal centre instead.
            if (PinState == PinState.DISCONNECTED) g.DrawPath(ForeColorPen, ShapeProfile);
            else
            {
                switch (PinType)
                {
                    case PinType.OUTPUT:
                        // The output stub runs 5 scaled units down from the pin's top.
                        g.DrawLines(ForeColorPen, new PointF[] { new PointF(Location.X + Size.Width / 2,Location.Y),new PointF(Location.X+Size.Width/2,Location.Y+5*scaleFactor) });
                        break;
                    case PinType.INPUT:
                        // The input stub spans from 2 scaled units above the pin's top to 3 below
                        // it, and the chevron is filled.
                        g.DrawLines(ForeColorPen,new PointF[] { new PointF(Location.X+Size.Width/2,Location.Y+3*scaleFactor),new PointF(Location.X+Size.Width/2,Location.Y-2*scaleFactor) });
                        g.FillPath(ForeColorBrush, ShapeProfile);
                        break;
                }
            }
        }

        public override void PaintHover(Graphics g,float scaleFactor)
        {
            using (Brush R = new SolidBrush(Color.Red))
            {
                if (PinState == PinState.DISCONNECTED) g.DrawPath(disconnectedPen, ShapeProfile);
                else
                {
                    g.FillPath(R, ShapeProfile);
                }
            }
        }

        public override void Remove()
        {
            // Only a pin with a priority label renumbers. Every output whose label number is above
            // this pin's is lowered by one, keeping the numbers contiguous: removing 2 from 1, 2,
            // 3 turns 3 into 2.
            if (DependentShape.Count > 0 && DependentShape[0] is Label)
            {
                foreach (Pin fp in (Owner as Item).Outputs)
                {
                    foreach (Shape sh in fp.DependentShape)
                    {
                        if (sh is Label&&int.Parse((sh as Label).Tag) > int.Parse((DependentShape[0] as Label).Tag))
                        {
                            string nt = (int.Parse((sh as Label).Tag) - 1).ToString();
                            (sh as Label).Tag = nt;
                            fp.priority = int.Parse(nt);
                        }
                    }
                }
            }
            base.Remove();
            InvalidateShape(ShapeProfile.GetBounds());
            // An attached vertex is reset to a disconnected, clickable state with no border, and
            // its path drops this pin as an end pin.
            if (ConnectedVertex != null)
            {
                ConnectedVertex.VertexType = VertexType.DISCONNECT;
                ConnectedVertex.ShapeState = ShapeState.CLICK;
                ConnectedVertex.ShapeBorder = ShapeBorder.NONE;
                (ConnectedVertex.Owner as Path).RemoveEndPin(this);
            }
        }

        public override string ToString()
        {
            return "Pin";
        }

        internal void UpdateLabel()
        {
            // The first dependent shape is taken to be the priority label; pins without one have
            // no dependent shapes.
            if (DependentShape.Count != 0)
            {
                (DependentShape[0] as Label).Tag = Priority.ToString();
            }
        }

        public override void Shape2Svg(StringBuilder sb)
        {
            // The four cases follow PaintShape in unscaled XML coordinates. A disconnected input's
            // chevron sits 1 unit higher than an output's, and a connected input adds a closed,
            // filled chevron to its stub line.
            if (PinState == PinState.DISCONNECTED && PinType == PinType.INPUT) sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5}\" style=\"fill:none;stroke:rgb({6},{7},{8});stroke-width:{9}\"/>\n",
                XML_Location.X.ToString() ?? "",
                (XML_Location.Y - 1).ToString() ?? "",
                (XML_Location.X + 3).ToString() ?? "",
                (XML_Location.Y - 1 + 3).ToString() ?? "",
                (XML_Location.X + 6).ToString() ?? "",
                (XML_Location.Y - 1).ToString() ?? "",
                ForeColor.R.ToString(),
                ForeColor.G.ToString(),
                ForeColor.B.ToString(),
                PenSize.ToString());
            else if (PinState == PinState.DISCONNECTED && PinType == PinType.OUTPUT) sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5}\" style=\"fill:none;stroke:rgb({6},{7},{8});stroke-width:{9}\"/>\n",
                XML_Location.X.ToString() ?? "",
                XML_Location.Y.ToString() ?? "",
                (XML_Location.X + 3).ToString() ?? "",
                (XML_Location.Y + 3).ToString() ?? "",
                (XML_Location.X + 6).ToString() ?? "",
                XML_Location.Y.ToString() ?? "",
                ForeColor.R.ToString(),
                ForeColor.G.ToString(),
                ForeColor.B.ToString(),
                PenSize.ToString());
            else if (PinState==PinState.CONNECTED && PinType == PinType.INPUT)  
            {
                sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" style=\"stroke:rgb({4},{5},{6});stroke-width:{7}\"/>\n",
                    (XML_Location.X + XML_Size.Width / 2).ToString() ?? "",
                    (XML_Location.Y + 3).ToString() ?? "",
                    (XML_Location.X + XML_Size.Width / 2).ToString() ?? "",
                    (XML_Location.Y - 2).ToString() ?? "",
                    ForeColor.R.ToString(),
                    ForeColor.G.ToString(),
                    ForeColor.B.ToString(),
                    PenSize.ToString());
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} Z\" style=\"stroke:rgb({6},{7},{8}); fill:rgb({6},{7},{8});stroke-width:{9}\"/>\n",
                    (XML_Location.X).ToString() ?? "",
                    (XML_Location.Y - 1).ToString() ?? "",
                    (XML_Location.X + 3).ToString() ?? "",
                    (XML_Location.Y - 1 + 3).ToString() ?? "",
                    (XML_Location.X + 6).ToString() ?? "",
                    (XML_Location.Y - 1).ToString() ?? "",
                    ForeColor.R.ToString(),
                    ForeColor.G.ToString(),
                    ForeColor.B.ToString(),
                    PenSize.ToString());
            }
            else if (PinState==PinState.CONNECTED && PinType==PinType.OUTPUT) sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" style=\"stroke:rgb({4},{5},{6});stroke-width:{7}\"/>\n",
                (XML_Location.X + XML_Size.Width / 2).ToString() ?? "",
                XML_Location.Y.ToString() ?? "",
                (XML_Location.X + XML_Size.Width / 2).ToString() ?? "",
                (XML_Location.Y + 5).ToString() ?? "",
                ForeColor.R.ToString(),
                ForeColor.G.ToString(),
                ForeColor.B.ToString(),
                PenSize.ToString());
        }

        #region Properties
        /// <summary>
        ///Priority
        /// </summary>
        /// 
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Priority in block")]
        [System.ComponentModel.Category("Special")]
        [System.ComponentModel.DefaultValue(1)]
        public int Priority
        {
            get
            {
                return priority;
            }

            set
            {
                // Zero and negative values are ignored. If another output of the owner already
                // holds the value, the two swap: setting 2 on the pin holding 1 gives the other
                // pin 1. The other pin's field is written directly, so its setter's search does
                // not run again.
                if (value > 0)
                {
                    Pin np = null;
                    if (Owner != null) np = (Owner as Item).Outputs.Find(oP => (oP as Pin).Priority == value) as Pin;
                    if (np != null&&np!=this)
                    {
                        np.priority = Priority;
                        np.UpdateLabel();
                    }
                    priority = value;
                    UpdateLabel();
                }
            }
        }

        [XmlElement("EndPD")]
        [System.ComponentModel.Browsable(false)]
        public string EndPinDeserialization
        {
            get
            {
                // Returns an empty string rather than null, so XmlSerializer writes an EndPD
                // element and runs the setter when reading the pin back.
                return "";
            }

            set
            {               
                // On reading, each dependent shape, such as the priority label, is set back to
                // DISABLE.
                foreach (Shape sh in DependentShape)
                sh.ShapeState = ShapeState.DISABLE;
            }
        }

        #endregion
    }
}
