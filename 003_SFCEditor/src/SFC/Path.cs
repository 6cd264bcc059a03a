/*
 * Models a connection line from a start pin as an ordered list of vertices: the first is anchored
 * to the pin, and the last starts as a free DRAG end. After a vertex moves, UpdatePath inserts or
 * slides bend vertices so that neighbours share an X or a Y. removeRedundantVertex then drops
 * interior vertices lying on a straight run. ShowConnect marks the dragged end as connected when
 * it reaches a suitable pin and adds a step before it. Paint draws the polyline, ShapeArea and
 * rectangleArea derive a band around the same pixel points, and Remove detaches both pins and
 * takes the path off the canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SFC.Enumerators;

namespace SFC
{
    [Serializable]
    public class Path : Shape
    {
        public Pin startPin;
        public Pin finalPin;

        /// <summary>
        /// A new path counts as disconnected and is painted red and dashed until its status
        /// changes.
        /// </summary>
        private PathStatus pathStatus = PathStatus.DISCONNECT;
        private List<Vertex> vertexs = new List<Vertex>();

        /// <summary>
        /// Rebuilt each time ShapeArea is read; not serialized.
        /// </summary>
        [NonSerialized]
        private GraphicsPath path;

        /// <summary>
        /// Both vertices start at one point next to the start pin. X is one unit left of the pin,
        /// and Y is one unit below it for an OUTPUT pin and one unit above otherwise. For example,
        /// an owner at (10,20) with an OUTPUT pin at (3,4) gives (12,25). The pin is marked
        /// connected and keeps the first vertex; the second is the DRAG end, already in MOVE
        /// status.
        /// </summary>
        public Path(Pin startPin)
            : base(0, 0, startPin.Owner.Location.X + startPin.Location.X - 1, startPin.Owner.Location.Y + (startPin.PinType == PinType.OUTPUT ? 1 : -1) + startPin.Location.Y, ShapeType.PATH)
        {
            this.startPin = startPin;
            startPin.Path = this;
            startPin.PinStatus = PinStatus.CONNECT;
            startPin.PinBorders = PinBorders.CONNECT;

            Vertex v1;
            v1 = new Vertex(Location.X, Location.Y, this);
            v1.VertexType = VertexType.CONNECT;
            vertexs.Add(v1);
            startPin.Vertex = v1;

            Vertex v2;
            v2 = new Vertex(Location.X, Location.Y, this);
            v2.VertexType = VertexType.DRAG;
            v2.ShapeBorders = ShapeBorders.DRAG;
            v2.ItemStatus = ItemStatus.MOVE;
            vertexs.Add(v2);
        }

        public PathStatus PathStatus
        {
            get
            {
                return this.pathStatus;
            }
            set
            {
                this.pathStatus = value;
                // Redraws the whole canvas so the colour Paint picks for the new status appears.
                InvalidateArea();
            }
        }

        /// <summary>
        /// Only interior bend vertices switch between SHOW and HIDE; the DRAG and CONNECT endpoints
        /// keep their type, and each changed vertex invalidates its own area.
        /// </summary>
        public void vertexsShow(bool visible)
        {
            if (visible)
            {
                foreach (Vertex v in Vertexs)
                {
                    if (v.VertexType != VertexType.DRAG && v.VertexType != VertexType.CONNECT)
                    {
                        v.VertexType = VertexType.SHOW;
                        v.InvalidateArea();
                    }
                }
            }
            else
            {
                foreach (Vertex v in Vertexs)
                {
                    if (v.VertexType != VertexType.DRAG && v.VertexType != VertexType.CONNECT)
                    {
                        v.VertexType = VertexType.HIDE;
                        v.InvalidateArea();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers that add or remove vertices change this
        /// path directly.
        /// </summary>
        public List<Vertex> Vertexs
        {
            get
            {
                return vertexs;
            }
        }

        /// <summary>
        /// Realigns the path after movingVertex has moved, and ignores vertices not in this path.
        /// The vertex's type picks the case: a pin-anchored CONNECT end, the free DRAG end, or an
        /// interior HIDE/SHOW bend. When the moved vertex and a neighbour no longer share X or Y,
        /// either new bends are inserted or the neighbouring bend slides along the axis it shares
        /// with the vertex beyond it.
        /// </summary>
        public void UpdatePath(Vertex movingVertex)
        {
            int i = vertexs.IndexOf(movingVertex);
            if (i < 0)
            {
                return;
            }
            switch (movingVertex.VertexType)
            {
                case VertexType.CONNECT:
                    // At index 0, if the next vertex is the other end, two bends are inserted five
                    // units past the pin: downward for an OUTPUT start pin, upward otherwise. For
                    // example, a start at (10,10) with an OUTPUT pin and a next vertex at (20,30)
                    // gives (10,15) and (20,15). After the first Insert the old neighbour sits at
                    // index 2, which is why vertexs[i + 2] supplies its X.
                    if (i == 0)
                    {
                        if (movingVertex.Location.X != vertexs[i + 1].Location.X)
                            if (movingVertex.Location.Y != vertexs[i + 1].Location.Y)
                                if (vertexs[i + 1].VertexType == VertexType.DRAG || vertexs[i + 1].VertexType == VertexType.CONNECT)
                                {
                                    if (movingVertex.Owner.startPin.PinType == PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(1, new Vertex(movingVertex.Location.X, movingVertex.Location.Y + 5, this));
                                        this.vertexs.Insert(2, new Vertex(vertexs[i + 2].Location.X, movingVertex.Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(1, new Vertex(movingVertex.Location.X, movingVertex.Location.Y - 5, this));
                                        this.vertexs.Insert(2, new Vertex(vertexs[i + 2].Location.X, movingVertex.Location.Y - 5, this));
                                    }
                                }
                                else if (vertexs[i + 1].VertexType == VertexType.HIDE || vertexs[i + 1].VertexType == VertexType.SHOW)
                                {
                                    // The bend slides along the run it shares with the vertex
                                    // after it. A shared X keeps that vertical run and takes the
                                    // moved Y; a shared Y keeps the horizontal run and takes the
                                    // moved X.
                                    if (vertexs[i + 2].Location.X == vertexs[i + 1].Location.X)
                                        vertexs[i + 1].Location = new Point(vertexs[i + 1].Location.X, movingVertex.Location.Y);
                                    else if (vertexs[i + 2].Location.Y == vertexs[i + 1].Location.Y)
                                    {
                                        vertexs[i + 1].Location = new Point(movingVertex.Location.X, vertexs[i + 1].Location.Y);
                                    }
                                    // The moved vertex is protected, so only other collinear
                                    // interior vertices are removed.
                                    removeRedundantVertex(movingVertex);

                                }
                    }
                    else
                    {
                        // Mirror case for the last vertex. Both Inserts use index i, so the second
                        // lands before the first. With a previous vertex at (10,10), the moved end
                        // at (20,30) and a start pin that is not OUTPUT, the list becomes (10,10),
                        // (10,35), (20,35), (20,30).
                        if (movingVertex.Location.X != vertexs[i - 1].Location.X)
                            if (movingVertex.Location.Y != vertexs[i - 1].Location.Y)
                                if (vertexs[i - 1].VertexType == VertexType.DRAG || vertexs[i - 1].VertexType == VertexType.CONNECT)
                                {
                                    if (movingVertex.Owner.startPin.PinType != PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(i, new Vertex(movingVertex.Location.X, movingVertex.Location.Y + 5, this));
                                        this.vertexs.Insert(i, new Vertex(vertexs[i - 1].Location.X, movingVertex.Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(i, new Vertex(movingVertex.Location.X, movingVertex.Location.Y - 5, this));
                                        this.vertexs.Insert(i, new Vertex(vertexs[i - 1].Location.X, movingVertex.Location.Y - 5, this));
                                    }
                                }
                                else if (vertexs[i - 1].VertexType == VertexType.HIDE || vertexs[i - 1].VertexType == VertexType.SHOW)
                                {
                                    if (vertexs[i - 2].Location.X == vertexs[i - 1].Location.X)
                                        vertexs[i - 1].Location = new Point(vertexs[i - 1].Location.X, movingVertex.Location.Y);
                                    else if (vertexs[i - 2].Location.Y == vertexs[i - 1].Location.Y)
                                    {
                                        vertexs[i - 1].Location = new Point(movingVertex.Location.X, vertexs[i - 1].Location.Y);
                                    }
                                    removeRedundantVertex(movingVertex);
                                }

                    }
                    break;
                case VertexType.DRAG:
                    if (i == 0)
                    {
                        if (movingVertex.Location.X != this.vertexs[i + 1].Location.X)
                            if (movingVertex.Location.Y != this.vertexs[i + 1].Location.Y)
                            {
                                // At index 0 the single corner takes the connected neighbour's X
                                // and the moved Y, giving an L shape.
                                if (this.vertexs[i + 1].VertexType == VertexType.CONNECT)
                                {
                                    this.vertexs.Insert(1, new Vertex(this.vertexs[i + 1].Location.X, movingVertex.Location.Y, this));
                                }
                                //not connected
                                else
                                {
                                    if (vertexs[i + 2].Location.X == vertexs[i + 1].Location.X)
                                    {
                                        vertexs[i + 1].Location = new Point(vertexs[i + 1].Location.X, movingVertex.Location.Y);
                                    }
                                    else if (vertexs[i + 2].Location.Y == vertexs[i + 1].Location.Y)
                                    {
                                        vertexs[i + 1].Location = new Point(movingVertex.Location.X, vertexs[i + 1].Location.Y);
                                    }
                                }
                            }
                    }
                    else
                    {
                        if (movingVertex.Location.X != this.vertexs[i - 1].Location.X)
                            if (movingVertex.Location.Y != this.vertexs[i - 1].Location.Y)
                            {
                                // Example: with (10,10) connected and the drag end moved to
                                // (20,30), a corner at (10,30) is inserted between them.
                                if (this.vertexs[i - 1].VertexType == VertexType.CONNECT)
                                {
                                    this.vertexs.Insert(i, new Vertex(this.vertexs[i - 1].Location.X, movingVertex.Location.Y, this));
                                }
                                //not connected
                                else
                                {
                                    // Example: with (10,10), (10,30), (20,30) and the end moved to
                                    // (25,40), the bend shares X with (10,10), so it becomes
                                    // (10,40).
                                    if (vertexs[i - 2].Location.X == vertexs[i - 1].Location.X)
                                        vertexs[i - 1].Location = new Point(vertexs[i - 1].Location.X, movingVertex.Location.Y);
                                    else if (vertexs[i - 2].Location.Y == vertexs[i - 1].Location.Y)
                                    {
                                        vertexs[i - 1].Location = new Point(movingVertex.Location.X, vertexs[i - 1].Location.Y);
                                    }
                                }
                            }
                    }
                    // Nothing is protected here; the scan only touches interior vertices, so the
                    // first and last are kept anyway.
                    removeRedundantVertex(null);
                    break;
                // An interior bend was moved directly. The run to the previous vertex is fixed
                // first, then the index is looked up again and the run to the next vertex is
                // fixed.
                case VertexType.HIDE:
                case VertexType.SHOW:
                    if (movingVertex.Location.X != this.vertexs[i - 1].Location.X)
                        if (movingVertex.Location.Y != this.vertexs[i - 1].Location.Y)

                            if (this.vertexs[i - 1].VertexType == VertexType.CONNECT)
                            {
                                // When the previous vertex is the start anchor, two bends are
                                // inserted at indices 1 and 2, five units past the pin; the second
                                // takes the moved bend's X.
                                if (i - 1 == 0)
                                {
                                    if (movingVertex.Owner.startPin.PinType == PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(1, new Vertex(this.vertexs[i - 1].Location.X, this.vertexs[i - 1].Location.Y + 5, this));
                                        this.vertexs.Insert(2, new Vertex(movingVertex.Location.X, this.vertexs[i - 1].Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(1, new Vertex(this.vertexs[i - 1].Location.X, this.vertexs[i - 1].Location.Y - 5, this));
                                        this.vertexs.Insert(2, new Vertex(movingVertex.Location.X, this.vertexs[i - 1].Location.Y - 5, this));
                                    }
                                }
                                else
                                {
                                    if (movingVertex.Owner.startPin.PinType != PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(i, new Vertex(this.vertexs[i + 1].Location.X, this.vertexs[i + 1].Location.Y + 5, this));
                                        this.vertexs.Insert(i, new Vertex(movingVertex.Location.X, this.vertexs[i + 1].Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(i, new Vertex(this.vertexs[i + 1].Location.X, this.vertexs[i + 1].Location.Y - 5, this));
                                        this.vertexs.Insert(i, new Vertex(movingVertex.Location.X, this.vertexs[i + 1].Location.Y - 5, this));
                                    }
                                }
                            }
                            else if (vertexs[i - 1].VertexType == VertexType.HIDE || vertexs[i - 1].VertexType == VertexType.SHOW)
                            {
                                // In this branch the cleanup runs only when the previous bend slid
                                // along a shared Y.
                                if (vertexs[i - 2].Location.X == vertexs[i - 1].Location.X)
                                    vertexs[i - 1].Location = new Point(vertexs[i - 1].Location.X, movingVertex.Location.Y);
                                else if (vertexs[i - 2].Location.Y == vertexs[i - 1].Location.Y)
                                {
                                    vertexs[i - 1].Location = new Point(movingVertex.Location.X, vertexs[i - 1].Location.Y);
                                    removeRedundantVertex(movingVertex);

                                }
                            }
                            else if (vertexs[i - 1].VertexType == VertexType.DRAG)
                            {
                                // Next to the DRAG end, the run to slide is decided from the moved
                                // bend and the vertex after it.
                                if (this.vertexs[i].Location.X == this.vertexs[i + 1].Location.X)
                                    this.vertexs[i - 1].Location = new Point(this.vertexs[i - 1].Location.X, movingVertex.Location.Y);
                                else if (this.vertexs[i].Location.Y == this.vertexs[i + 1].Location.Y)
                                {
                                    this.vertexs[i - 1].Location = new Point(movingVertex.Location.X, this.vertexs[i - 1].Location.Y);
                                    removeRedundantVertex(movingVertex);
                                }
                            }
                    // Insertions before the moved bend shift its position, and the cleanup may
                    // remove vertices in front of it, so its index is found again before the next
                    // side is handled. The protected bend itself is never removed.
                    i = this.vertexs.IndexOf(movingVertex);
                    if (movingVertex.Location.X != this.vertexs[i + 1].Location.X)
                        if (movingVertex.Location.Y != this.vertexs[i + 1].Location.Y)
                            if (this.vertexs[i + 1].VertexType == VertexType.CONNECT)
                            {
                                // This test separates a CONNECT neighbour that is the last vertex
                                // from one that is not.
                                if (i + 2 != this.vertexs.Count)
                                    if (movingVertex.Owner.startPin.PinType == PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(1, new Vertex(this.vertexs[i + 1].Location.X, this.vertexs[i + 1].Location.Y + 5, this));
                                        this.vertexs.Insert(2, new Vertex(movingVertex.Location.X, this.vertexs[i + 1].Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(1, new Vertex(this.vertexs[i + 1].Location.X, this.vertexs[i + 1].Location.Y - 5, this));
                                        this.vertexs.Insert(2, new Vertex(movingVertex.Location.X, this.vertexs[i + 1].Location.Y - 5, this));
                                    }
                                else
                                {
                                    // When the CONNECT neighbour E is the last vertex, both bends
                                    // go between the moved bend M and E, five units from E's Y.
                                    // The first Insert puts (E.X, E.Y±5) at i + 1, which leaves
                                    // vertexs[i + 2] as E again. The second Insert places (M.X,
                                    // E.Y±5) before it, giving M, (M.X, E.Y±5), (E.X, E.Y±5), E.
                                    if (movingVertex.Owner.startPin.PinType != PinType.OUTPUT)
                                    {
                                        this.vertexs.Insert(i + 1, new Vertex(vertexs[i + 1].Location.X, vertexs[i + 1].Location.Y + 5, this));
                                        this.vertexs.Insert(i + 1, new Vertex(movingVertex.Location.X, vertexs[i + 2].Location.Y + 5, this));
                                    }
                                    else
                                    {
                                        this.vertexs.Insert(i + 1, new Vertex(vertexs[i + 1].Location.X, vertexs[i + 1].Location.Y - 5, this));
                                        this.vertexs.Insert(i + 1, new Vertex(movingVertex.Location.X, vertexs[i + 2].Location.Y - 5, this));
                                    }
                                }
                            }
                            else if (vertexs[i + 1].VertexType == VertexType.HIDE || vertexs[i + 1].VertexType == VertexType.SHOW)
                            {

                                if (vertexs[i + 2].Location.X == vertexs[i + 1].Location.X)
                                    vertexs[i + 1].Location = new Point(vertexs[i + 1].Location.X, movingVertex.Location.Y);
                                else if (vertexs[i + 2].Location.Y == vertexs[i + 1].Location.Y)
                                {
                                    vertexs[i + 1].Location = new Point(movingVertex.Location.X, vertexs[i + 1].Location.Y);
                                    removeRedundantVertex(movingVertex);
                                }
                            }
                            else if (vertexs[i + 1].VertexType == VertexType.DRAG)
                            {
                                // Mirrors the previous-side DRAG case, deciding from the moved
                                // bend and the vertex before it.
                                if (this.vertexs[i].Location.X == this.vertexs[i - 1].Location.X)
                                    this.vertexs[i + 1].Location = new Point(this.vertexs[i + 1].Location.X, movingVertex.Location.Y);
                                else if (this.vertexs[i].Location.Y == this.vertexs[i - 1].Location.Y)
                                {
                                    this.vertexs[i + 1].Location = new Point(movingVertex.Location.X, this.vertexs[i + 1].Location.Y);
                                    removeRedundantVertex(movingVertex);
                                }
                            }
                    break;
            }
        }

        /// <summary>
        /// Scans interior vertices and deletes each one whose two neighbours both share its X, or
        /// both share its Y, since it adds no corner. For example, (10,10), (10,20), (10,30) loses
        /// (10,20). The first and last vertices are never tested, and a non-null movingVertex is
        /// kept even when it lies on a straight run.
        /// </summary>
        public void removeRedundantVertex(Vertex movingVertex)
        {
            for (int i = 1; i < this.vertexs.Count - 1; i++)
            {
                if (this.vertexs[i - 1].Location.X == this.vertexs[i].Location.X && this.vertexs[i].Location.X == this.vertexs[i + 1].Location.X)
                {
                    if (movingVertex == null || (vertexs[i] != movingVertex))
                    {
                        this.vertexs.Remove(this.vertexs[i]);
                        // Step back so the vertex that slid into this index is checked against its
                        // new neighbours.
                        i--;
                    }
                }
                else if (this.vertexs[i - 1].Location.Y == this.vertexs[i].Location.Y && this.vertexs[i].Location.Y == this.vertexs[i + 1].Location.Y)
                {
                    if (movingVertex == null || (vertexs[i] != movingVertex))
                    {
                        this.vertexs.Remove(this.vertexs[i]);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Colour follows PathStatus: red dashed for DISCONNECT, black for NONE, blue for any other
        /// status. Hovering always switches to solid blue.
        /// </summary>
        public override void Paint(Graphics g)
        {
            Pen p;

            if (this.PathStatus == PathStatus.DISCONNECT)
            {
                p = new Pen(Color.Red);
                p.DashStyle = DashStyle.Dash;
            }
            else if (this.PathStatus == PathStatus.NONE)
            {
                p = new Pen(Color.Black);
                p.DashStyle = DashStyle.Solid;
            }
            else
            {
                p = new Pen(Color.Blue, 1);
                p.DashStyle = DashStyle.Solid;
            }

            if (this.Hover == true)
            {
                // The status pen is disposed before the hover pen replaces it.
                p.Dispose();
                p = new Pen(Color.Blue, 1);
                p.DashStyle = DashStyle.Solid;
            }
            // DrawLines needs at least two points; the constructor adds two, and
            // removeRedundantVertex never removes the first or last vertex.
            Point[] d = this.Vertexs.ConvertAll(new Converter<Vertex, Point>(toPointArray)).ToArray();
            g.DrawLines(p, d);
            p.Dispose();
            // Vertices are painted after the line so they sit on top of it.
            foreach (Vertex v in this.Vertexs)
            {
                v.Paint(g);
            }
        }
        /// <summary>
        /// Adds one unit to each coordinate before converting to pixels. rectanglePath uses the
        /// same conversion, so its outline follows the drawn line.
        /// </summary>
        private Point toPointArray(Vertex v)
        {
            Point d = v.Location;
            return new Point(Canvas.Point2Px(d.X + 1), Canvas.Point2Px(v.Location.Y + 1));
        }

        /// <summary>
        /// Bounds of the band from rectanglePath, grown by 3 pixels on each side and truncated to
        /// whole numbers.
        /// </summary>
        public override System.Drawing.Rectangle ShapeArea
        {
            get
            {
                // The previous GraphicsPath is disposed before a new one replaces it.
                if (path != null)
                    path.Dispose();
                path = new GraphicsPath();
                path.AddLines(rectanglePath());
                path.CloseFigure();
                RectangleF d = path.GetBounds();
                d.Inflate(new SizeF(3, 3));

                PointF point = d.Location;
                return new Rectangle(new Point((int)(point.X), (int)d.Location.Y), new Size((int)d.Size.Width, (int)d.Size.Height));
            }
        }

        /// <summary>
        /// Invalidates the whole canvas rather than just ShapeArea.
        /// </summary>
        public override void InvalidateArea()
        {
            Canvas._canvas.Invalidate();
        }

        /// <summary>
        /// Turns the same band into a Region and returns its scan rectangles; the identity Matrix
        /// applies no transform.
        /// </summary>
        public RectangleF[] rectangleArea()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLines(rectanglePath());
            path.CloseFigure();
            Region reg = new Region(path);
            return reg.GetRegionScans(new Matrix());
        }

        /// <summary>
        /// Builds a closed outline around the polyline. The first half holds each pixel point moved
        /// up-left by one unit's pixel size, and the second half holds the same points in reverse,
        /// moved down-right. With two points A and B the result is A-o, B-o, B+o, A+o, a thin band
        /// around the segment.
        /// </summary>
        private Point[] rectanglePath()
        {
            Point[] d = Vertexs.ConvertAll(new Converter<Vertex, Point>(toPointArray)).ToArray();
            Point[] ds = new Point[this.vertexs.Count * 2];
            for (int i = 0; i < this.vertexs.Count; i++)
            {
                ds[i] = new Point(d[i].X - Canvas.Point2Px(1), d[i].Y - Canvas.Point2Px(1));
                ds[this.vertexs.Count * 2 - 1 - i] = new Point(d[i].X + Canvas.Point2Px(1), d[i].Y + Canvas.Point2Px(1));
            }
            return ds;
        }

        /// <summary>
        /// Returns each attached pin to DISCONNECT and clears its Path and Vertex links, then
        /// removes this path from Canvas.Data.AllShapes. finalPin is never assigned in this class,
        /// so both pins are checked for null.
        /// </summary>
        public override void Remove()
        {
            if (startPin != null)
            {
                this.startPin.PinStatus = PinStatus.DISCONNECT;
                this.startPin.PinBorders = PinBorders.DISCONNECT;
                this.startPin.Path = null;
                this.startPin.Vertex = null;
            }
            if (finalPin != null)
            {
                this.finalPin.PinStatus = PinStatus.DISCONNECT;
                this.finalPin.PinBorders = PinBorders.DISCONNECT;
                this.finalPin.Path = null;
                this.finalPin.Vertex = null;
            }
            Canvas.Data.AllShapes.Remove(this);
            InvalidateArea();
        }

        /// <summary>
        /// A connection is allowed only between pins of different types, and only if the target pin
        /// is not already connected.
        /// </summary>
        private bool ConnectionRules(Pin start, Pin final)
        {
            if (start.PinType != final.PinType && final.PinStatus != PinStatus.CONNECT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called with the pin under vertex v, or null. When the pin passes ConnectionRules, v
        /// becomes CONNECT and the cursor becomes a cross. If v and its previous vertex do not
        /// share X and at least two vertices come before v, the previous bend is moved off v's Y by
        /// half the run before it, cut to a multiple of 5. A new bend at (v.X, that Y) is then
        /// inserted before v. A failing pin changes nothing.
        /// </summary>
        public void ShowConnect(Pin final, Vertex v)
        {
            if (final != null)
            {
                if (ConnectionRules(v.Owner.startPin, final))
                {
                    v.VertexType = VertexType.CONNECT;
                    Canvas._canvas.Cursor = Cursors.Cross;
                    int i = vertexs.IndexOf(v);
                    if (i == 0) return;
                    if (vertexs[i - 1].Location.X != v.Location.X)
                        if (i >= 2)
                        {
                            if (final.PinType == PinType.OUTPUT)
                            {
                                // Example: previous bends at Y 10 and 45, v at Y 40 and an OUTPUT
                                // target give 35 / 2 = 17 and 17 / 5 * 5 = 15, so the bend moves
                                // to Y 55, below v.
                                vertexs[i - 1].Location = new Point(vertexs[i - 1].Location.X, Math.Abs(vertexs[i - 1].Location.Y - vertexs[i - 2].Location.Y) / 2 / 5 * 5 + vertexs[i].Location.Y);
                            }
                            else
                            {
                                // Same distance placed above v: -17 / 5 truncates to -3, so a
                                // difference of 35 gives v's Y minus 15.
                                vertexs[i - 1].Location = new Point(vertexs[i - 1].Location.X, -1 * ((Math.Abs(vertexs[i - 1].Location.Y - vertexs[i - 2].Location.Y) / 2)) / 5 * 5 + vertexs[i].Location.Y);
                            }
                            this.vertexs.Insert(i, new Vertex(v.Location.X, vertexs[i - 1].Location.Y, this));
                        }
                }
            }
            else
            {
                // With no pin under the vertex only the cursor is reset; v keeps its type.
                Canvas._canvas.Cursor = Cursors.Default;
            }
        }
    }
}
