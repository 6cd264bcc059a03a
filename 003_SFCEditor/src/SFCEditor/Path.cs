/*
 * Keeps a connector between pins as an ordered list of vertices in which neighbours sharing an X
 * are linked as Vertical partners and neighbours sharing a Y as Horizontal partners. AddVertex
 * subscribes each vertex to v_AttributeChanged, so moving a vertex either inserts corner vertices
 * or drags its partner, which keeps every segment axis-aligned. RemoveRedundantVertex then drops
 * collinear middles, and RefreshShapeProfile rebuilds the cached outline that PaintShape draws. A
 * path starts at one pin in its constructor, and ConnectPath ties the free end to a second pin.
 * After loading, the XML_Vertexes setter must run before RefreshReference rebuilds the vertices
 * and pins.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using SFCEditor.Enumerators;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Xml;
using System.IO;
using System.Text;
namespace SFCEditor
{
    /// <summary>
    /// A Shape whose geometry lives entirely in its Vertexes list. Its own location and size play
    /// no part in the drawing shown here, and PaintShape and Shape2Svg both read the vertex chain.
    /// </summary>
    [Serializable]
    public class Path : Shape
    {
        /// <summary>
        /// Raw corner points as read from saved data through XML_Vertexes; RefreshReference turns
        /// them into Vertex objects, so this must be set before that call.
        /// </summary>
        internal PointF[] VertexPoints;
        [NonSerialized]
        internal Sizeable movingDirection;
        /// <summary>
        /// Cache flag for ShapeProfile. RefreshShapeProfile returns at once while it is true, so
        /// any code that changes vertex positions or the list must clear it first, or the old
        /// outline keeps being drawn.
        /// </summary>
        private bool fresh;
        /// <summary>
        /// The vertex a branch was started from by CreateSubPath. ConnectPath turns it back into a
        /// hidden NORMAL vertex and clears this field, which ends the branch.
        /// </summary>
        internal Vertex SubPathStart;
        /// <summary>
        /// Pins at the path's ends, in the order they were added. DestinationPin and
        /// DestinationShape only answer when it holds exactly two.
        /// </summary>
        private List<Pin> pathEnds = new List<Pin>(2);
        /// <summary>
        /// Hashes of the pins in pathEnds, kept in the same order and written to XML as PathEnds.
        /// RefreshReference maps them back to Pin objects, because the Pin list itself is not part
        /// of the saved data.
        /// </summary>
        [XmlElement("PathEnds")]
        public System.Collections.Generic.List<int> pathEndsHash = new System.Collections.Generic.List<int>(2);
        /// <summary>
        /// DISCONNECTED until a second end pin is added. PaintShape and Shape2Svg use it to choose
        /// a solid line (open) or a dashed line (connected).
        /// </summary>
        internal PathState PathState = PathState.DISCONNECTED;
        /// <summary>
        /// Vertices from the first end to the last. The list order is the drawing order of the
        /// polyline, and all the insertions in v_AttributeChanged depend on partners sitting next
        /// to each other in it. Entries are typed Shape but are cast to Vertex wherever partners
        /// are relinked.
        /// </summary>
        internal List<Shape> Vertexes = new List<Shape>();
        [NonSerialized]
        internal Vertex[] sfVertexes = new Vertex[2];
        /// <summary>
        /// The parameterless constructor that XmlSerializer needs, used by Clone and by loading. It
        /// builds no vertices, so RefreshReference has to run afterwards.
        /// </summary>
        public Path() : base() { }
        /// <summary>
        /// Starts a path at startPin with two vertices at the same spot: a NORMAL vertex tied to
        /// the pin and a draggable DISCONNECT vertex that becomes the free end. They are
        /// linked as Vertical partners, so the first drag is handled as a vertical move.
        /// </summary>
        public Path(Pin startPin)
        {
            // Paths are shaped only by their vertices, so no resize handles are offered.
            Sizeable = Sizeable.NONE;
            AddEndPin(startPin);

            // Each vertex tied to a pin sits at the pin location plus 3 in X, and at minus 2 in Y
            // for an INPUT pin or plus 5 for an OUTPUT pin. For example, an INPUT pin at (100,50)
            // gives (103,48). ConnectPath and equalLocation use the same offsets, so they have to
            // stay in step.
            Vertex v = new Vertex(new PointF(startPin.XML_Location.X + 3, (startPin.PinType == PinType.INPUT) ? startPin.XML_Location.Y - 2 : startPin.XML_Location.Y + 5), this);
            // A vertex tied to a pin is NORMAL: v_AttributeChanged adds corners beside its pin
            // when it or its partner moves (a CONNECT one would drag the partner off its pin).
            v.VertexType = Enumerators.VertexType.NORMAL;
            // DISABLE keeps the pinned end out of RemoveRedundantVertex(Vertex), so it can never
            // be merged away as a collinear middle point.
            v.ShapeState = ShapeState.DISABLE;
            v.ShapeBorder = ShapeBorder.HIDE;
            v.Invalidate += InvalidateShape;
            v.AttributeChanged += ShapeAttributeChanged;
            // Stores the offset from the vertex to its pin. The coordinates are still unscaled
            // here, because ScaleShape is applied only after the vertex is added.
            v.GrabPoint = new PointF(startPin.XML_Location.X - v.Location.X, startPin.XML_Location.Y - v.Location.Y);
            v.VertexPin = startPin;
            AddVertex(v);
            v.ScaleShape(scaleFactor);
            // Back-link from the pin to its vertex. Remove clears it again together with the pin
            // state.
            startPin.ConnectedVertex = v;
            startPin.PinState = PinState.CONNECTED;

            // The second vertex starts at exactly the start vertex's location, so the path begins
            // with zero length and grows as the user drags this free end.
            Vertex v1 = new Vertex(v.Location, this);
            v1.Invalidate += InvalidateShape;
            v1.AttributeChanged += ShapeAttributeChanged;
            v1.GrabPoint = new PointF(1, 1);
            v1.ShapeBorder = ShapeBorder.CLICK;
            v1.VertexType = Enumerators.VertexType.DISCONNECT;
            AddVertex(v1);
            v1.ScaleShape(this.scaleFactor);
            v.Vertical = v1;
            v1.Vertical = v;
        }
        internal void ShowConnection(Shape hShape)
        {
        }
        /// <summary>
        /// Ties vertex v, normally the free DISCONNECT end, to the pin finish. It snaps v to the
        /// pin offset, records the pin in both end lists and resets the interior vertices. It
        /// always returns true.
        /// </summary>
        internal bool ConnectPath(Pin finish, Vertex v)
        {
            // If a branch made by CreateSubPath is still open, its start vertex reverts to an
            // ordinary hidden corner before the new end is fixed.
            if (SubPathStart != null)
            {
                SubPathStart.VertexType = Enumerators.VertexType.NORMAL;
                SubPathStart.ShapeState = ShapeState.HIDE;
                SubPathStart = null;
            }
            v.VertexPin = finish;
            finish.ConnectedVertex = v;
            finish.PinState = PinState.CONNECTED;
            // Location is in scaled coordinates, so the pin offset is multiplied by scaleFactor.
            // For example, an INPUT pin at (100,50) at scale 2 gives (206,96).
            v.Location = new System.Drawing.PointF(
                (finish.XML_Location.X + 3) * this.scaleFactor,
                (finish.PinType == Enumerators.PinType.INPUT) ? (finish.XML_Location.Y - 2) * this.scaleFactor : (finish.XML_Location.Y + 5) * this.scaleFactor);
            // GrabPoint is worked out from XML_Location, after Location has been assigned, so it
            // uses the snapped position.
            v.GrabPoint = new PointF(finish.XML_Location.X - v.XML_Location.X, finish.XML_Location.Y - v.XML_Location.Y);
            // Tied to its pin, v is NORMAL like the start vertex.
            v.VertexType = Enumerators.VertexType.NORMAL;
            v.ShapeState = ShapeState.DISABLE;
            v.ShapeBorder = ShapeBorder.HIDE;
            // Adding the second pin is what switches PathState to CONNECTED.
            AddEndPin(finish);
            // Once both ends are fixed, every interior vertex becomes a plain hidden corner.
            EnableInternalVertex();
            return true;
        }
        /// <summary>
        /// Starts a new free end from an existing vertex v. v becomes a CONNECT vertex in the
        /// DISABLE state, and the new DISCONNECT vertex is placed at v's spot. If v's Vertical slot
        /// is free the two become Vertical partners; otherwise they become Horizontal partners,
        /// which replaces whatever v had in that slot. The new vertex is returned so the caller can
        /// drag it.
        /// </summary>
        internal Vertex CreateSubPath(Vertex v)
        {
            SubPathStart = v;
            v.ShapeState = ShapeState.DISABLE;
            v.VertexType = Enumerators.VertexType.CONNECT;
            Vertex v1 = new Vertex(v.XML_Location, this);
            if (v.Vertical == null)
            {
                v.Vertical = v1;
                v1.Vertical = v;
            }
            else
            {
                v1.Horizontal = v;
                v.Horizontal = v1;
            }
            v1.Invalidate += InvalidateShape;
            v1.AttributeChanged += ShapeAttributeChanged; ;
            v1.GrabPoint = new PointF(1, 1);
            v1.ShapeBorder = ShapeBorder.CLICK;
            v1.VertexType = Enumerators.VertexType.DISCONNECT;
            // If v is the last vertex, the new one is appended and becomes the new end. In every
            // other case it is inserted at index 0 and becomes the new start. For example, with
            // four vertices, v at index 3 appends, while v at index 0 or 1 inserts at the front.
            if (Vertexes.IndexOf(v) + 1 == Vertexes.Count)
            {
                AddVertex(v1);
            }
            else
            {
                AddVertex(v1, 0);
            }
            v1.ScaleShape(scaleFactor);
            return v1;
        }
        /// <summary>
        /// Resets every vertex except the first and last to the NONE state with a hidden border.
        /// With fewer than three vertices the loop does nothing.
        /// </summary>
        internal void EnableInternalVertex()
        {
            for (int i = 1; i < Vertexes.Count - 1; i++)
            {
                Vertexes[i].ShapeState = ShapeState.NONE;
                Vertexes[i].ShapeBorder = ShapeBorder.HIDE;
            }
        }
        /// <summary>
        /// Covers every vertex, ends included. It is called from the ShapeState setter, so
        /// selecting the path shows all vertex borders and deselecting hides them.
        /// </summary>
        internal void ShowInternalVertex(bool s)
        {
            for (int i = 0; i < Vertexes.Count; i++)
            {
                if (s)
                {
                    Vertexes[i].ShapeBorder = ShapeBorder.CLICK;
                }
                else
                {
                    Vertexes[i].ShapeBorder = ShapeBorder.NONE;
                }
            }
        }
        /// <summary>
        /// Adds the pin and its hash to the two lists in parallel, with no check for duplicates.
        /// The state becomes CONNECTED only when the count reaches exactly 2, and a third pin
        /// leaves the state as it was.
        /// </summary>
        internal void AddEndPin(Pin p)
        {
            pathEnds.Add(p);
            this.pathEndsHash.Add(p.Hash);
            if (pathEnds.Count == 2)
            {
                PathState = PathState.CONNECTED;
            }
        }
        /// <summary>
        /// Removes the first matching entry from each list, and does nothing for a pin that is not
        /// present. Any count other than 2 makes the path DISCONNECTED, and the old area is
        /// invalidated for a repaint.
        /// </summary>
        internal void RemoveEndPin(Pin p)
        {
            pathEnds.Remove(p);
            this.pathEndsHash.Remove(p.Hash);
            if (pathEnds.Count != 2)
            {
                PathState = PathState.DISCONNECTED;
            }
            InvalidateShape(ShapeArea);
        }
        /// <summary>
        /// Tests whether point v is exactly the vertex position used for pin p, with the same
        /// offsets as the constructor and exact float equality. For example, an OUTPUT pin at
        /// (40,10) matches (43,15). Pin types other than INPUT and OUTPUT never match.
        /// </summary>
        private bool equalLocation(Pin p, PointF v)
        {
            if (p.PinType == PinType.INPUT)
            {
                if (p.XML_Location.X + 3 == v.X)
                {
                    if (p.XML_Location.Y - 2 == v.Y)
                    {
                        return true;
                    }
                }
            }
            else if (p.PinType == PinType.OUTPUT)
            {
                if (p.XML_Location.X + 3 == v.X)
                {
                    if (p.XML_Location.Y + 5 == v.Y)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the same list object that AddEndPin and RemoveEndPin change.
        /// </summary>
        internal List<Pin> PathEnds
        {
            get { return pathEnds; }
        }
        /// <summary>
        /// The getter takes a snapshot of every vertex's unscaled XML_Location in list order for
        /// saving. The setter only stores the array, and no vertices exist until RefreshReference
        /// builds them from it. Browsable(false) keeps it out of a property grid.
        /// </summary>
        [Browsable(false)]
        public PointF[] XML_Vertexes
        {
            get
            {
                PointF[] p = new PointF[Vertexes.Count];
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = (PointF)Vertexes[i].XML_Location;
                }
                return p;
            }
            set { VertexPoints = value; }
        }

        /// <summary>
        /// Rebuilds ShapeProfile as a chain of lines between consecutive vertices, using their
        /// scaled Location values. With fewer than two vertices the profile stays empty after
        /// Reset.
        /// </summary>
        private void RefreshShapeProfile()
        {
            if (fresh)
            {
                return;
            }
            ShapeProfile.Reset();
            for (int i = 0; i < Vertexes.Count - 1; i++)
            {
                ShapeProfile.AddLine(Vertexes[i].Location, Vertexes[i + 1].Location);
            }
            fresh = true;
        }
        /// <summary>
        /// A vertex counts as moving if it is in the MOVE state itself or if the shape owning its
        /// pin is being moved. The move handler uses this so that it does not push or split against
        /// a partner that is already being carried along.
        /// </summary>
        private bool isMoving(Vertex v)
        {
            if (v.ShapeState == ShapeState.MOVE)
            {
                return true;
            }
            if (v.VertexPin != null && v.VertexPin.Owner.ShapeState == ShapeState.MOVE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reacts only to LOCATION changes of a vertex. A change in X is repaired through the
        /// vertex's Vertical partner and a change in Y through its Horizontal partner. Depending on
        /// the types of both vertices, the handler either moves the partner to stay aligned or
        /// inserts one or two new corner vertices between them. Afterwards it runs a collinear
        /// cleanup and rebuilds the outline.
        /// </summary>
        private void v_AttributeChanged(LogItem li)
        {
            if (li.Attribute == AttributeType.LOCATION)
            {
                Vertex v = (Vertex)li.Sender;
                // Cleared up front so that the RefreshShapeProfile call at the end really
                // rebuilds.
                fresh = false;
                float yOffset;
                float xOffset;
                int index;

                // Both points are rounded to whole units before they are compared. A move from
                // 10.2 to 10.4 rounds to 10 both times and counts as no move, while 10.4 to 10.6
                // rounds to 10 and 11 and does count.
                PointF NewPoint = (PointF)System.Drawing.Point.Round((PointF)li.NewValue);
                PointF OldPoint = (PointF)System.Drawing.Point.Round((PointF)li.OldValue);
                //垂直移动
                if (NewPoint.X != OldPoint.X)//如果是垂直移动
                {
                    // Nothing happens if there is no vertical partner, or if the partner is itself
                    // moving and will report its own change.
                    if (v.Vertical != null && !isMoving(v.Vertical))
                    {
                        if (v.VertexType == Enumerators.VertexType.NORMAL)//如果非残体
                        {
                            // Both ends are pinned, so the partner cannot follow. Two corners make
                            // a detour that leaves v's pin 5 units outward. For example, an OUTPUT
                            // vertex v moved to (120,55) with its partner at (103,200) gives v3
                            // (103,60) and v4 (120,60), and the chain becomes v, v4, v3, partner,
                            // with segments vertical, horizontal, vertical.
                            if (v.Vertical.VertexType == Enumerators.VertexType.NORMAL && v.Vertical.VertexPin != null)//如果相邻垂直节点非残体
                            {
                                if (v.VertexPin.PinType == PinType.OUTPUT)//如果针脚为输出针脚
                                {
                                    yOffset = 5;
                                }
                                else//如果针脚为输入针脚
                                {
                                    yOffset = -5;
                                }
                                Vertex v3 = new Vertex(new PointF(v.Vertical.XML_Location.X, v.XML_Location.Y + yOffset), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                // Math.Max(0, partner - v) added to v's index gives the larger of
                                // the two indices, so the corner lands between v and its adjacent
                                // partner whichever one comes first. For example, v at 2 and
                                // partner at 3 gives 3, and v at 3 and partner at 2 also gives 3.
                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                Vertex v4 = new Vertex(new PointF(v.XML_Location.X, v3.XML_Location.Y), this);
                                v4.ShapeBorder = ShapeBorder.HIDE;
                                v4.Invalidate += InvalidateShape;
                                v4.AttributeChanged += ShapeAttributeChanged;
                                v4.GrabPoint = new PointF(1, 1);

                                // The same rule places v4 between v and v3, which were just made
                                // adjacent.
                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                AddVertex(v4, index);
                                v4.ScaleShape(this.scaleFactor);
                                // Relinks the chain so that v3 takes over the partner's old
                                // Vertical link and the two corners join each other horizontally.
                                // Each partner pointer must be set on both sides, because later
                                // moves read it from either vertex.
                                v3.Vertical = v.Vertical;
                                v3.Horizontal = v4;
                                v4.Vertical = v;
                                v4.Horizontal = v3;
                                v.Vertical.Vertical = v3;
                                v.Vertical = v4;
                            }
                            else if (v.Vertical.VertexType == Enumerators.VertexType.DISCONNECT)//如果相邻垂直节点为断体
                            {
                                if (v.VertexPin.PinType == PinType.OUTPUT)
                                {
                                    yOffset = 5;
                                }
                                else
                                {
                                    yOffset = -5;
                                }
                                Vertex v3 = new Vertex(new PointF(v.Vertical.XML_Location.X, v.XML_Location.Y + yOffset), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                Vertex v4 = new Vertex(new PointF(v.XML_Location.X, v3.XML_Location.Y), this);
                                v4.ShapeBorder = ShapeBorder.HIDE;
                                v4.Invalidate += InvalidateShape;
                                v4.AttributeChanged += ShapeAttributeChanged;
                                v4.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                AddVertex(v4, index);
                                v4.ScaleShape(this.scaleFactor);

                                v3.Vertical = v.Vertical;
                                v3.Horizontal = v4;
                                v4.Vertical = v;
                                v4.Horizontal = v3;
                                v.Vertical.Vertical = v3;
                                v.Vertical = v4;
                                

                            }
                            else//相邻垂直节点为残体
                            {
                                // A corner (a NORMAL vertex with no pin) or a neighbour of another
                                // type is moved to v's new X, so the corners beside v follow it.
                                v.Vertical.MoveShape(new PointF(v.Location.X, v.Vertical.Location.Y));
                            }
                        }
                        else if (v.VertexType == Enumerators.VertexType.DISCONNECT)
                        {
                            // A free end dragged sideways from a vertex tied to a pin does not keep
                            // its vertical link. One corner at (partner X, v.Y) joins it, and v now
                            // reaches the path horizontally; a corner neighbour follows instead.
                            if (v.Vertical.VertexType == Enumerators.VertexType.NORMAL && v.Vertical.VertexPin != null)
                            {
                                // Example: a free end moved to (150,80) with its pinned partner at
                                // (103,48) gives one corner at (103,80). The partner now links
                                // vertically to the corner, and the corner links horizontally to
                                // v.
                                Vertex v3 = new Vertex(new PointF(v.Vertical.XML_Location.X, v.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Vertical = v.Vertical;
                                v3.Horizontal = v;
                                v.Vertical.Vertical = v3;
                                v.Vertical = null;
                                v.Horizontal = v3;
                            }
                            else if (v.Vertical.VertexType == Enumerators.VertexType.DISCONNECT)
                            {
                                // Two free ends are joined by one corner at (v.X, partner.Y). The
                                // corner is v's Vertical partner and the old partner's Horizontal
                                // partner, and the old partner loses its Vertical link.
                                Vertex v3 = new Vertex(new PointF(v.XML_Location.X, v.Vertical.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Vertical = v;
                                v3.Horizontal = v.Vertical;
                                v.Vertical.Vertical = null;
                                v.Vertical.Horizontal = v3;
                                v.Vertical = v3;
                            }
                            else
                            {
                                v.Vertical.MoveShape(new PointF(v.Location.X, v.Vertical.Location.Y));
                            }
                        }
                        else//残留点
                        {

                            // Here v is neither NORMAL nor DISCONNECT, for example a CONNECT
                            // vertex from CreateSubPath. The detour uses the partner's pin, so a
                            // NORMAL partner must have one. For example, a partner tied to an
                            // INPUT pin at (103,48) gives v3 (103,43) and v4 (v.X,43).
                            if (v.Vertical.VertexType == Enumerators.VertexType.NORMAL)
                            {
                                if (v.Vertical.VertexPin.PinType == PinType.OUTPUT)
                                {
                                    yOffset = 5;
                                }
                                else
                                {
                                    yOffset = -5;
                                }
                                Vertex v3 = new Vertex(new PointF(v.Vertical.XML_Location.X, v.Vertical.XML_Location.Y + yOffset), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += this.InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                Vertex v4 = new Vertex(new PointF(v.XML_Location.X, v3.XML_Location.Y), this);
                                v4.ShapeBorder = ShapeBorder.HIDE;
                                v4.Invalidate += InvalidateShape;
                                v4.AttributeChanged += ShapeAttributeChanged;
                                v4.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                AddVertex(v4, index);
                                v4.ScaleShape(this.scaleFactor);

                                v3.Vertical = v.Vertical;
                                v3.Horizontal = v4;
                                v4.Vertical = v;
                                v4.Horizontal = v3;
                                v.Vertical.Vertical = v3;
                                v.Vertical = v4;
                            }
                            else if (v.Vertical.VertexType == Enumerators.VertexType.DISCONNECT)
                            {
                                // As with two free ends, one corner at (v.X, partner.Y) is enough.
                                Vertex v3 = new Vertex(new PointF(v.XML_Location.X, v.Vertical.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Vertical) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Vertical = v;
                                v3.Horizontal = v.Vertical;
                                v.Vertical.Vertical = null;
                                v.Vertical.Horizontal = v3;
                                v.Vertical = v3;
                            }
                            else
                            {
                                v.Vertical.MoveShape(new PointF(v.Location.X, v.Vertical.Location.Y));
                            }
                        }
                    }
                }

                //水平移动
                if (NewPoint.Y != OldPoint.Y)
                {
                    // Mirrors the vertical case. A change in Y is passed to the Horizontal
                    // partner, unless there is none or it is moving too.
                    if (v.Horizontal != null && !isMoving(v.Horizontal))
                    {
                        if (v.VertexType == Enumerators.VertexType.NORMAL)
                        {
                            if (v.Horizontal.VertexType == Enumerators.VertexType.NORMAL && v.Horizontal.VertexPin != null)
                            {
                                // True when the partner lies on the side v's pin stub faces: above
                                // an INPUT vertex or below an OUTPUT vertex. One corner at (v.X,
                                // partner.Y) is then enough. For example, an INPUT v at (103,48)
                                // with its partner at (200,20) gives a corner at (103,20), and v
                                // trades its Horizontal link for a Vertical one.
                                if (((v.XML_Location.Y > v.Horizontal.XML_Location.Y) && (v.VertexPin.PinType == PinType.INPUT)) ||
                                    ((v.XML_Location.Y < v.Horizontal.XML_Location.Y) && (v.VertexPin.PinType == PinType.OUTPUT)))
                                {
                                    Vertex v3 = new Vertex(new PointF(v.XML_Location.X, v.Horizontal.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    v3.Horizontal = v.Horizontal;
                                    v3.Vertical = v;
                                    v.Horizontal.Vertical = null;
                                    v.Horizontal.Horizontal = v3;
                                    v.Vertical = v3;
                                    v.Horizontal = null;
                                }
                                else
                                {
                                    // The partner lies behind the pin, so the route goes round the
                                    // pin's owner shape 5 units past its right edge or its left
                                    // edge, toward the partner. For example, an owner at X 80 with
                                    // width 40 and the partner to the right gives X 125, with
                                    // corners at (125, partner.Y) and (125, v.Y).
                                    if (v.XML_Location.X < v.Horizontal.XML_Location.X)
                                    {
                                        xOffset = v.VertexPin.Owner.XML_Location.X + v.VertexPin.Owner.XML_Size.Width + 5;
                                    }
                                    else
                                    {
                                        xOffset = v.VertexPin.Owner.XML_Location.X - 5;
                                    }
                                    Vertex v3 = new Vertex(new PointF(xOffset, v.Horizontal.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    Vertex v4 = new Vertex(new PointF(v3.XML_Location.X, v.XML_Location.Y), this);
                                    v4.ShapeBorder = ShapeBorder.HIDE;
                                    v4.Invalidate += InvalidateShape;
                                    v4.AttributeChanged += ShapeAttributeChanged;
                                    v4.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                    AddVertex(v4, index);
                                    v4.ScaleShape(this.scaleFactor);

                                    // The resulting chain is v, v4, v3, partner, with segments
                                    // horizontal, vertical, horizontal.
                                    v3.Horizontal = v.Horizontal;
                                    v3.Vertical = v4;
                                    v4.Horizontal = v;
                                    v4.Vertical = v3;
                                    v.Horizontal.Horizontal = v3;
                                    v.Horizontal = v4;
                                }
                            }
                            else if (v.Horizontal.VertexType == Enumerators.VertexType.DISCONNECT)
                            {
                                // A free horizontal partner is handled exactly like a pinned one,
                                // with the same one-corner or wrap-around choice.
                                if (((v.XML_Location.Y > v.Horizontal.XML_Location.Y) && (v.VertexPin.PinType == PinType.INPUT)) ||
                                    ((v.XML_Location.Y < v.Horizontal.XML_Location.Y) && (v.VertexPin.PinType == PinType.OUTPUT)))
                                {
                                    Vertex v3 = new Vertex(new PointF(v.XML_Location.X, v.Horizontal.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    v3.Horizontal = v.Horizontal;
                                    v3.Vertical = v;
                                    v.Horizontal.Vertical = null;
                                    v.Horizontal.Horizontal = v3;
                                    v.Vertical = v3;
                                    v.Horizontal = null;
                                }
                                else
                                {
                                    if (v.XML_Location.X < v.Horizontal.XML_Location.X)
                                    {
                                        xOffset = v.VertexPin.Owner.XML_Location.X + v.VertexPin.Owner.XML_Size.Width + 5;
                                    }
                                    else
                                    {
                                        xOffset = v.VertexPin.Owner.XML_Location.X - 5;
                                    }
                                    Vertex v3 = new Vertex(new PointF(xOffset, v.Horizontal.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    Vertex v4 = new Vertex(new PointF(v3.XML_Location.X, v.XML_Location.Y), this);
                                    v4.ShapeBorder = ShapeBorder.HIDE;
                                    v4.Invalidate += InvalidateShape;
                                    v4.AttributeChanged += ShapeAttributeChanged;
                                    v4.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                    AddVertex(v4, index);
                                    v4.ScaleShape(this.scaleFactor);

                                    v3.Horizontal = v.Horizontal;
                                    v3.Vertical = v4;
                                    v4.Horizontal = v;
                                    v4.Vertical = v3;
                                    v.Horizontal.Horizontal = v3;
                                    v.Horizontal = v4;
                                }
                            }
                            else
                            {
                                // A corner or a neighbour of another type moves to v's new Y.
                                v.Horizontal.MoveShape(new PointF(v.Horizontal.Location.X, v.Location.Y));
                            }
                        }
                        else if (v.VertexType == Enumerators.VertexType.DISCONNECT)
                        {
                            // A free end moved up or down from a pinned partner gets one corner at
                            // (v.X, partner.Y). The corner is the partner's new Horizontal partner
                            // and v's Vertical partner, and v's Horizontal link is cleared.
                            if (v.Horizontal.VertexType == Enumerators.VertexType.NORMAL && v.Horizontal.VertexPin != null)
                            {
                                Vertex v3 = new Vertex(new PointF(v.XML_Location.X, v.Horizontal.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Horizontal = v.Horizontal;
                                v3.Vertical = v;
                                v.Horizontal.Horizontal = v3;
                                v.Horizontal = null;
                                v.Vertical = v3;
                            }
                            else if (v.Horizontal.VertexType == Enumerators.VertexType.DISCONNECT)
                            {
                                // Two free ends are joined by one corner at (partner.X, v.Y). The
                                // corner is v's Horizontal partner and the old partner's Vertical
                                // partner, and the old partner's Horizontal link is cleared.
                                Vertex v3 = new Vertex(new PointF(v.Horizontal.XML_Location.X, v.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Horizontal = v;
                                v3.Vertical = v.Horizontal;
                                v.Horizontal.Horizontal = null;
                                v.Horizontal.Vertical = v3;
                                v.Horizontal = v3;
                            }
                            else
                            {
                                v.Horizontal.MoveShape(new PointF(v.Horizontal.Location.X, v.Location.Y));
                            }
                        }
                        else
                        {
                            // This branch is for a vertex of another type, such as CONNECT. The
                            // side test uses the partner's pin instead of v's: v above an INPUT
                            // partner or below an OUTPUT partner needs only one corner, at
                            // (partner.X, v.Y).
                            if (v.Horizontal.VertexType == Enumerators.VertexType.NORMAL)
                            {
                                if (((v.XML_Location.Y < v.Horizontal.XML_Location.Y) && (v.Horizontal.VertexPin.PinType == PinType.INPUT)) ||
                                    ((v.XML_Location.Y > v.Horizontal.XML_Location.Y) && (v.Horizontal.VertexPin.PinType == PinType.OUTPUT)))
                                {
                                    Vertex v3 = new Vertex(new PointF(v.Horizontal.XML_Location.X, v.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1); ;

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    v3.Horizontal = v;
                                    v3.Vertical = v.Horizontal;
                                    v.Horizontal.Vertical = v3;
                                    v.Horizontal.Horizontal = null;
                                    v.Horizontal = v3;
                                }
                                else
                                {
                                    // Otherwise the route wraps around the partner pin's owner, on
                                    // the side facing v, with the same 5-unit margin.
                                    if (v.Horizontal.XML_Location.X < v.XML_Location.X)
                                    {
                                        xOffset = v.Horizontal.VertexPin.Owner.XML_Location.X + v.Horizontal.VertexPin.Owner.XML_Size.Width + 5;
                                    }
                                    else
                                    {
                                        xOffset = v.Horizontal.VertexPin.Owner.XML_Location.X - 5;
                                    }
                                    Vertex v3 = new Vertex(new PointF(xOffset, v.Horizontal.XML_Location.Y), this);
                                    v3.ShapeBorder = ShapeBorder.HIDE;
                                    v3.Invalidate += InvalidateShape;
                                    v3.AttributeChanged += ShapeAttributeChanged;
                                    v3.GrabPoint = new PointF(1, 1);

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                    AddVertex(v3, index);
                                    v3.ScaleShape(this.scaleFactor);

                                    Vertex v4 = new Vertex(new PointF(v3.XML_Location.X, v.XML_Location.Y), this);
                                    v4.ShapeBorder = ShapeBorder.HIDE;
                                    v4.Invalidate += InvalidateShape;
                                    v4.AttributeChanged += ShapeAttributeChanged;
                                    v4.GrabPoint = new PointF(1, 1); ;

                                    index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v3) - Vertexes.IndexOf(v));
                                    AddVertex(v4, index);
                                    v4.ScaleShape(this.scaleFactor);

                                    v3.Horizontal = v.Horizontal;
                                    v3.Vertical = v4;
                                    v4.Horizontal = v;
                                    v4.Vertical = v3;
                                    v.Horizontal.Horizontal = v3;
                                    v.Horizontal = v4;
                                }
                            }
                            else if (v.Horizontal.VertexType == Enumerators.VertexType.DISCONNECT)
                            {
                                // A free partner gets a single corner at (partner.X, v.Y), which
                                // turns it into a vertical neighbour of the corner.
                                Vertex v3 = new Vertex(new PointF(v.Horizontal.XML_Location.X, v.XML_Location.Y), this);
                                v3.ShapeBorder = ShapeBorder.HIDE;
                                v3.Invalidate += InvalidateShape;
                                v3.AttributeChanged += ShapeAttributeChanged;
                                v3.GrabPoint = new PointF(1, 1);

                                index = Vertexes.IndexOf(v) + Math.Max(0, Vertexes.IndexOf(v.Horizontal) - Vertexes.IndexOf(v));
                                AddVertex(v3, index);
                                v3.ScaleShape(this.scaleFactor);

                                v3.Vertical = v.Horizontal;
                                v3.Horizontal = v;
                                v.Horizontal.Horizontal = null;
                                v.Horizontal.Vertical = v3;
                                v.Horizontal = v3;
                            }
                            else
                            {
                                v.Horizontal.MoveShape(new PointF(v.Horizontal.Location.X, v.Location.Y));
                            }
                        }
                    }
                }
                // The cleanup runs only if at least one partner is not moving, which avoids
                // merging vertices in the middle of a move of a whole group.
                if ((v.Horizontal != null && !isMoving(v.Horizontal)) || (v.Vertical != null && !isMoving(v.Vertical)))
                {
                    RemoveRedundantVertex(v);
                }

                RefreshShapeProfile();
            }
        }
        /// <summary>
        /// Scans the interior vertices and deletes any vertex whose two list neighbours share its
        /// X, or share its Y, then links those neighbours directly. For example, (0,0), (0,5),
        /// (0,9) becomes (0,0), (0,9) as Vertical partners. With fewer than three vertices nothing
        /// is checked, and the first and last vertices are never candidates.
        /// </summary>
        internal void RemoveRedundantVertex()
        {
            if (Vertexes.Count >= 3)
            {
                for (int i = 1; i < Vertexes.Count - 1; i++)//最开始的点不允许备删除，所以从1号索引开始
                {
                    if (Vertexes[i - 1].XML_Location.X == Vertexes[i].XML_Location.X)
                    {
                        if (Vertexes[i].XML_Location.X == Vertexes[i + 1].XML_Location.X)
                        {
                            (Vertexes[i - 1] as Vertex).Vertical = (Vertex)Vertexes[i + 1];
                            (Vertexes[i + 1] as Vertex).Vertical = (Vertex)Vertexes[i - 1];
                            // The vertex's own Remove is called before it is dropped from the
                            // list.
                            Vertexes[i].Remove();
                            Vertexes.Remove(Vertexes[i]);
                            // Stepping back makes the loop test the vertex that has just slid into
                            // slot i.
                            i--;
                            fresh = false;
                            InvalidateShape(ShapeArea);
                            RefreshShapeProfile();
                            continue;
                        }
                    }
                    if (Vertexes[i - 1].XML_Location.Y == Vertexes[i].XML_Location.Y)
                    {
                        if (Vertexes[i].XML_Location.Y == Vertexes[i + 1].XML_Location.Y)
                        {
                            (Vertexes[i - 1] as Vertex).Horizontal = (Vertex)Vertexes[i + 1];
                            (Vertexes[i + 1] as Vertex).Horizontal = (Vertex)Vertexes[i - 1];
                            Vertexes[i].Remove();
                            Vertexes.Remove(Vertexes[i]);
                            i--;
                            fresh = false;
                            InvalidateShape(ShapeArea);
                            RefreshShapeProfile();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same collinear cleanup, but a vertex in the DISABLE state is never removed. The whole
        /// scan stops as soon as a collinear vertex sits at v's location while v is not NORMAL,
        /// which keeps a free end or branch point that is being dragged from being merged away.
        /// </summary>
        internal void RemoveRedundantVertex(Vertex v)
        {
            if (Vertexes.Count >= 3)
            {
                for (int i = 1; i < Vertexes.Count - 1; i++)//最开始的点不允许备删除，所以从1号索引开始
                {
                    if (Vertexes[i].ShapeState != ShapeState.DISABLE)
                    {
                        if (Vertexes[i - 1].XML_Location.X == Vertexes[i].XML_Location.X)
                        {
                            if (Vertexes[i].XML_Location.X == Vertexes[i + 1].XML_Location.X)
                            {
                                if (v.XML_Location == Vertexes[i].XML_Location && v.VertexType != Enumerators.VertexType.NORMAL)
                                {
                                    return;

                                }
                                (Vertexes[i - 1] as Vertex).Vertical = (Vertex)Vertexes[i + 1];
                                (Vertexes[i + 1] as Vertex).Vertical = (Vertex)Vertexes[i - 1];
                                Vertexes[i].Remove();
                                Vertexes.Remove(Vertexes[i]);
                                i--;
                                fresh = false;
                                InvalidateShape(ShapeArea);
                                RefreshShapeProfile();
                                continue;
                            }
                        }
                    }
                    // The Y test runs even when the X guard above skipped the vertex, so it
                    // carries its own DISABLE check.
                    if (Vertexes[i - 1].XML_Location.Y == Vertexes[i].XML_Location.Y)
                    {
                        if (Vertexes[i].XML_Location.Y == Vertexes[i + 1].XML_Location.Y)
                        {
                            if (Vertexes[i].ShapeState != ShapeState.DISABLE)
                            {
                                if (v.XML_Location == Vertexes[i].XML_Location && v.VertexType != Enumerators.VertexType.NORMAL)
                                {
                                    return;

                                }
                                (Vertexes[i - 1] as Vertex).Horizontal = (Vertex)Vertexes[i + 1];
                                (Vertexes[i + 1] as Vertex).Horizontal = (Vertex)Vertexes[i - 1];
                                Vertexes[i].Remove();
                                Vertexes.Remove(Vertexes[i]);
                                i--;
                                fresh = false;
                                InvalidateShape(ShapeArea);
                                RefreshShapeProfile();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends v and subscribes it to the move handler. It always returns true, and it makes no
        /// duplicate check, so adding the same vertex twice would subscribe the handler twice.
        /// </summary>
        internal bool AddVertex(Vertex v)
        {
            Vertexes.Add(v);
            v.AttributeChanged += v_AttributeChanged;
            return true;
        }
        /// <summary>
        /// Hides the base member with the same signature. List.Insert throws for an index below
        /// zero or above Count; the catch turns that into false, and in that case the handler is
        /// not subscribed.
        /// </summary>
        internal new bool AddVertex(Vertex v, int index)
        {
            try
            {
                Vertexes.Insert(index, v);
                v.AttributeChanged += v_AttributeChanged;
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Math.Abs(index - 1) maps index 0 to 1 and 1 to 0, so the result is the owner of the
        /// other end's pin. It returns null when p is not an end or when the path does not have
        /// exactly two ends.
        /// </summary>
        internal Shape DestinationShape(Pin p)
        {
            if (!pathEnds.Contains(p))
            {
                return null;
            }
            else if (pathEnds.Count == 2)
            {
                return pathEnds[Math.Abs(pathEnds.IndexOf(p) - 1)].Owner;
            }
            return null;
        }
        /// <summary>
        /// Same lookup as DestinationShape, but it returns the pin at the other end itself.
        /// </summary>
        internal Pin DestinationPin(Pin p)
        {
            if (!pathEnds.Contains(p))
            {
                return null;
            }
            else if (pathEnds.Count == 2)
            {
                return pathEnds[Math.Abs(pathEnds.IndexOf(p) - 1)];
            }
            return null;
        }
        /// <summary>
        /// After the base removal, each end pin is marked DISCONNECTED and its vertex link is
        /// cleared. The pathEnds list itself keeps its entries.
        /// </summary>
        public override void Remove()
        {
            base.Remove();
            foreach (Pin p in this.PathEnds)
            {
                p.PinState = PinState.DISCONNECTED;
                p.ConnectedVertex = null;
            }
            InvalidateShape(ShapeArea);
        }
        /// <summary>
        /// Scaling is passed on to every vertex, because drawing uses their scaled Location values.
        /// </summary>
        internal override void ScaleShape(float scale)
        {
            base.ScaleShape(scale);
            foreach (Shape s in Vertexes)
            {
                s.ScaleShape(scale);
            }
        }
        public override void PaintHover(System.Drawing.Graphics g, float scaleFactor)
        {
            base.PaintHover(g, scaleFactor);
        }
        /// <summary>
        /// Rebuilds runtime state after loading: resolves the pin hashes, creates one vertex per
        /// saved point, and relinks neighbours. VertexPoints must have been set, or the loop throws
        /// on null. Hashes that resolve to no pin are dropped, which can leave the path with fewer
        /// ends.
        /// </summary>
        public override void RefreshReference(ChartData cd)
        {
            List<Shape> shapeList = cd.ShapeList;
            // In the two-pin case, k is the index of the next pin an end is expected to match.
            int k = 0;
            Sizeable = Sizeable.NONE;
            base.RefreshReference(cd);
            // Each saved hash is resolved against the chart's shape list through
            // GraphicsEngine.GetShapePin, and the order is kept.
            foreach (int index in this.pathEndsHash)
            {
                Pin p = (Pin)GraphicsEngine.GetShapePin(index, shapeList);
                if (p != null)
                {
                    this.pathEnds.Add(p);
                }
            }
            if (pathEnds.Count == 2)
            {
                PathState = PathState.CONNECTED;
            }
            for (int i = 0; i < VertexPoints.Length; i++)
            {
                Vertex v = new Vertex(VertexPoints[i], this);
                // Only the first and last saved points can be tied to pins.
                if ((i == 0) || (i == VertexPoints.Length - 1))
                {
                    // With no pins, both ends come back as visible free DISCONNECT vertices.
                    if (pathEnds.Count == 0)
                    {
                        v.VertexType = Enumerators.VertexType.DISCONNECT;
                        v.ShapeState = ShapeState.NONE;
                        v.ShapeBorder = ShapeBorder.NONE;
                    }
                    else if (pathEnds.Count == 1)
                    {
                        // With one pin, any end whose point matches that pin's offset is tied to
                        // it, and the other becomes a free end.
                        if (equalLocation(this.pathEnds[0], VertexPoints[i]))
                        {
                            v.VertexType = Enumerators.VertexType.NORMAL;
                            v.ShapeState = ShapeState.DISABLE;
                            v.ShapeBorder = ShapeBorder.HIDE;
                            v.VertexPin = this.pathEnds[0];
                            pathEnds[0].ConnectedVertex = v;
                            pathEnds[0].PinState = PinState.CONNECTED;
                            v.GrabPoint = new PointF(pathEnds[0].XML_Location.X - v.Location.X, pathEnds[0].XML_Location.Y - v.Location.Y);
                        }
                        else
                        {
                            v.VertexType = Enumerators.VertexType.DISCONNECT;
                            v.ShapeState = ShapeState.NONE;
                            v.ShapeBorder = ShapeBorder.NONE;
                        }
                    }
                    else
                    {
                        // With two pins, k advances each time a pin matches, so the first end is
                        // checked against pathEnds[0] and the last against the pin not yet used.
                        // A first end that matches no pin is bound to pathEnds[1], and a last end
                        // to the pin the first left over.
                        if (equalLocation(this.pathEnds[k], VertexPoints[i]))
                        {
                            v.VertexType = Enumerators.VertexType.NORMAL;
                            v.ShapeState = ShapeState.DISABLE;
                            v.ShapeBorder = ShapeBorder.HIDE;
                            v.VertexPin = pathEnds[k];
                            pathEnds[k].ConnectedVertex = v;
                            pathEnds[k].PinState = PinState.CONNECTED;
                            v.GrabPoint = new PointF(pathEnds[k].XML_Location.X - v.Location.X, pathEnds[k].XML_Location.Y - v.Location.Y);
                            k++;
                        }
                        else
                        {
                            Pin end = pathEnds[i == 0 ? 1 : k];
                            v.VertexType = Enumerators.VertexType.NORMAL;
                            v.ShapeState = ShapeState.DISABLE;
                            v.ShapeBorder = ShapeBorder.HIDE;
                            v.VertexPin = end;
                            end.ConnectedVertex = v;
                            end.PinState = PinState.CONNECTED;
                            v.GrabPoint = new PointF(end.XML_Location.X - v.Location.X, end.XML_Location.Y - v.Location.Y);

                        }
                    }


                }
                else
                {
                    // Interior points become NORMAL corners without a pin.
                    v.VertexType = Enumerators.VertexType.NORMAL;
                    v.ShapeState = ShapeState.NONE;
                    v.ShapeBorder = ShapeBorder.HIDE;
                }
                // Unlike the vertices built in the constructor, these vertices are hooked only to
                // Invalidate here and to the move handler through AddVertex. ShapeAttributeChanged
                // is not attached.
                v.Invalidate += this.InvalidateShape;
                // Each vertex is scaled before it enters the list, so the profile built at the end
                // uses scaled positions.
                v.ScaleShape(scaleFactor);
                AddVertex(v);
            }
            // Partners are rebuilt from geometry. Consecutive points with equal X become Vertical
            // partners, and all other pairs become Horizontal partners. For example, (103,48) to
            // (103,80) is vertical and (103,80) to (150,80) is horizontal.
            for (int i = 0; i < VertexPoints.Length - 1; i++)
            {
                if (VertexPoints[i].X == VertexPoints[i + 1].X)
                {
                    (Vertexes[i] as Vertex).Vertical = (Vertex)Vertexes[i + 1];
                    (Vertexes[i + 1] as Vertex).Vertical = (Vertex)Vertexes[i];
                }
                else
                {
                    (Vertexes[i] as Vertex).Horizontal = (Vertex)Vertexes[i + 1];
                    (Vertexes[i + 1] as Vertex).Horizontal = (Vertex)Vertexes[i];
                }
            }
            RefreshShapeProfile();
        }
        /// <summary>
        /// Deep copy made by an XML round trip, so only serialized members carry over. The copy has
        /// no vertices until RefreshReference runs on it. Any serialization failure is swallowed and
        /// null is returned.
        /// </summary>
        public override Shape Clone()
        {
            MemoryStream ms = null;
            try
            {

                ms = new MemoryStream();
                Type type = this.GetType();
                // The serializer is built for the runtime type of the instance.
                XmlSerializer xs = new XmlSerializer(type);

                xs.Serialize(ms, this);
                // The stream is rewound to the start so that Deserialize reads what was just
                // written.
                ms.Position = 0;
                // 上述代码将序列化后的结果放在m流中，下面直接进行反序列化

                return (Path)xs.Deserialize(ms);
            }
            catch (Exception) { }
            finally
            {

                // The finally block also runs on the successful return, so the stream is closed in
                // both outcomes.
                if (ms != null)
                {
                    ms.Close();
                }
            }
            return null;
        }
        /// <summary>
        /// Selecting the path (CLICK) shows the borders of all its vertices, and NONE hides them.
        /// Other states leave the vertex borders unchanged.
        /// </summary>
        internal override ShapeState ShapeState
        {
            get
            {
                return base.ShapeState;
            }
            set
            {
                base.ShapeState = value;
                if (value == ShapeState.CLICK)
                {
                    this.ShowInternalVertex(true);
                }
                else if (value == ShapeState.NONE)
                {
                    this.ShowInternalVertex(false);
                }
            }
        }
        /// <summary>
        /// Sets the DashStyle on the shared ForeColorPen on every paint, then draws the cached
        /// ShapeProfile and each vertex on top. A move that skips RefreshShapeProfile would leave
        /// an old outline here.
        /// </summary>
        public override void PaintShape(System.Drawing.Graphics g)
        {
            if (this.PathState == PathState.DISCONNECTED)
            {
                ForeColorPen.DashStyle = DashStyle.Solid;
            }
            else
            {
                ForeColorPen.DashStyle = DashStyle.Dash;
            }
            g.DrawPath(ForeColorPen, ShapeProfile);
            foreach (Shape s in Vertexes)
            {
                s.Paint(g, scaleFactor);
            }
        }
        public override void Shape2Svg(StringBuilder sb)
        {
            // SVG uses unscaled XML_Location values and needs at least one vertex. For example,
            // vertices (103,48), (103,80), (150,80) produce the path data "M 103 48 L 103,80
            // 150,80".
            sb.AppendFormat("<path d=\"M {0} {1} L", this.Vertexes[0].XML_Location.X, this.Vertexes[0].XML_Location.Y);
            for (int i = 1; i < this.Vertexes.Count; i++)
            {
                sb.Append(" " + this.Vertexes[i].XML_Location.X + "," + this.Vertexes[i].XML_Location.Y);
            }
            // The 4,2 dash pattern matches the dashed pen that PaintShape uses for a connected
            // path.
            if (this.PathState == PathState.DISCONNECTED)
            {
                sb.AppendFormat("\" style=\"fill:none;stroke:rgb({0},{1},{2});stroke-width:{3}\"/>\n",
                this.ForeColor.R,
                this.ForeColor.G,
                this.ForeColor.B,
                this.PenSize * 1f);
            }
            else
            {
                sb.AppendFormat("\" style=\"fill:none;stroke:rgb({0},{1},{2});stroke-width:{3};stroke-miterlimit:4;stroke-dasharray:4, 2;stroke-dashoffset:0\"/>\n",
                this.ForeColor.R,
                this.ForeColor.G,
                this.ForeColor.B,
                this.PenSize * 1f);
            }
            // Each vertex then appends its own SVG after the path element, followed by the base
            // shape's output.
            foreach (Shape st in this.Vertexes)
            {
                ((Vertex)st).Shape2Svg(sb);
            }
            base.Shape2Svg(sb);
        }
    }
}
