/*
 * Connects a chart's shape list to a double-buffered panel. It subscribes to the panel's paint,
 * mouse and drag events and to the parent Doc's key and wheel events, and turns them into edits of
 * ChartData.ShapeList. One engineState field (FINDING, SELECTING, MOVEING, SIZEING, CONNECTING)
 * decides what a mouse move means. Hover hit-testing sets shapeUnderCursor and sizingRec,
 * MouseDown picks a state from them, MouseMove applies it, and MouseUp commits and returns to
 * FINDING. selectedShapes is shared by almost every handler, and its index 0 is treated as the
 * primary shape shown in the property grid. Positions are scaled content pixels, snapped to a grid
 * that grows with scaleFactor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SFCEditor.Enumerators;
using System.Linq;

namespace SFCEditor
{
    public class GraphicsEngine
    {
        //drawing engine settings
        public float scaleFactor = 1f;
        /// <summary>
        /// Base grid step in unscaled units. SnapToGrid(PointF) snaps to half of it (integer 10/2 =
        /// 5) times scaleFactor, and DrawGrid draws a line every gridSize*scaleFactor pixels. The
        /// static SnapToGrid hard-codes the same 5, so the two only agree while this stays 10.
        /// </summary>
        int gridSize = 10;

        /// <summary>
        /// Grid pens in the same light grey. The constructor gives this one a dot style and the
        /// next one a dash style; DrawGrid uses the dashed pen for every fifth line.
        /// </summary>
        private Pen dotPen = new Pen(Color.FromArgb(219, 219, 219), 1);
        private Pen dashPen = new Pen(Color.FromArgb(219, 219, 219), 1);

        /// <summary>
        /// The document that hosts the canvas. The engine asks it to show the property grid, dock
        /// panels, code editor and focus, and clears its isSave flag on any attribute change.
        /// </summary>
        private Doc owner;
        private DoubleBufferPanel canvas;
        /// <summary>
        /// The chart being edited. Its ShapeList order matters: index 0 is painted last (on top)
        /// and is hit-tested first.
        /// </summary>
        internal ChartData data;
        /// <summary>
        /// Unscaled scroll area. Zoom multiplies it by scaleFactor and rounds it to give the
        /// panel's AutoScrollMinSize.
        /// </summary>
        private Size cDefSize;
        /// <summary>
        /// Graphics of the most recent paint event. In this class it is only checked for null:
        /// ShapeInLocation and HoverItem do nothing until the canvas has painted once.
        /// </summary>
        internal Graphics graphics;
        /// <summary>
        /// Interaction mode. Every mouse handler branches on it, and canvas_MouseUp always resets
        /// it to FINDING.
        /// </summary>
        private EngineState engineState = EngineState.FINDING;
        /// <summary>
        /// Shape found under the cursor. It is set by ShapeInLocation while FINDING and by
        /// FindConnectionPin while CONNECTING, and read by MouseDown, clicks, double-clicks and the
        /// sizing code.
        /// </summary>
        private Shape shapeUnderCursor;
        /// <summary>
        /// HoverItem adds shapes the cursor is over and removes those it has left, alongside
        /// setting each shape's Hover flag.
        /// </summary>
        private List<Shape> hoveredShapes = new List<Shape>();
        /// <summary>
        /// Current selection. Index 0 is the primary shape: DragDrop, paste, Return and the paint
        /// guides use it, and several branches cast it to Pin, Vertex or Path.
        /// </summary>
        internal List<Shape> selectedShapes = new List<Shape>();
        /// <summary>
        /// Resize handle under the cursor, set by ShapeInLocation. 0 means none; 1 to 8 go
        /// clockwise from the top-left corner (2 top-centre, 3 top-right, 4 right-centre, 5
        /// bottom-right, 6 bottom-centre, 7 bottom-left, 8 left-centre).
        /// </summary>
        private int sizingRec = 0;
        /// <summary>
        /// Rubber-band rectangle in scaled content pixels. While it is not Empty, canvas_Paint
        /// fills and outlines it; MouseUp selects by it and resets it to Empty.
        /// </summary>
        private RectangleF selectedRec = RectangleF.Empty;
        /// <summary>
        /// Content point where a press on empty canvas started. Left-drags use it as one corner of
        /// the rubber band; right-drags use it as the pan anchor.
        /// </summary>
        private PointF selectedRecStart = PointF.Empty;
        /// <summary>
        /// Scale factor before the latest zoom step, so that shapes can be rescaled by the ratio
        /// new/old instead of from scratch.
        /// </summary>
        private float oldScaleFactor = 0.0f;

        /// <summary>
        /// True while a drag is moving shapes. canvas_Paint uses it to decide whether to draw
        /// alignment guides.
        /// </summary>
        private bool moving = false;
        /// <summary>
        /// Context menu built on each right click from the clicked shape's own menu items.
        /// </summary>
        private ContextMenu mainCM;

        /// <summary>
        /// Clipboard for copy and paste. CopyShapes stores the selected shapes themselves, not
        /// copies; PasteShapes clones them each time it pastes, so the same content can be pasted
        /// repeatedly.
        /// </summary>
        internal List<Shape> shapeToClone = new List<Shape>();

        private List<LogItem> log = new List<LogItem>();

        /// <summary>
        /// When true and printViews is not empty, canvas_Paint outlines each print page's extent,
        /// scaled by scaleFactor, in dash-dot lines.
        /// </summary>
        internal bool drawPrintedPages = false;
        internal List<SFCEditor.DialogForms.PrintDialog.PrintPageView> printViews = new List<SFCEditor.DialogForms.PrintDialog.PrintPageView>();

        /// <summary>
        /// Set after a right-button drag has made its copy of the selection, so the copy happens
        /// only on the first move. MouseUp clears it at the end of a MOVEING drag.
        /// </summary>
        private bool dragCopyInMove = false;

        /// <summary>
        /// Custom cursors built in the constructor. connecting is shown while dragging a path end;
        /// hand is shown while right-dragging to pan.
        /// </summary>
        private Cursor connecting;
        private Cursor hand;

        /// <summary>
        /// The canvas must already be parented to a Doc, because key and wheel input are taken from
        /// that parent rather than from the panel.
        /// </summary>
        public GraphicsEngine(Doc owner, DoubleBufferPanel canvas, ChartData cd)
        {
            this.owner = owner;
            this.data = cd;
            this.canvas = canvas;
            // Fixed unscaled canvas extent of 3000 by 3000 pixels. It sets the initial scroll area
            // and is the base for each zoom step.
            this.cDefSize = new Size(3000, 3000);
            this.canvas.AutoScrollMinSize = this.cDefSize;


            // Dash styles are set here because the field initialisers only set colour and width.
            dashPen.DashStyle = DashStyle.Dash;
            dotPen.DashStyle = DashStyle.Dot;

            canvas.AllowDrop = true;


            // All pointer and drag-and-drop input for the chart goes through these handlers; they
            // share engineState and selectedShapes, so their firing order matters.
            canvas.Paint += new PaintEventHandler(canvas_Paint);
            canvas.MouseDown += new MouseEventHandler(canvas_MouseDown);
            canvas.MouseUp += new MouseEventHandler(canvas_MouseUp);
            canvas.MouseMove += new MouseEventHandler(canvas_MouseMove);
            canvas.MouseDoubleClick += new MouseEventHandler(canvas_MouseDoubleClick);
            canvas.MouseClick += new MouseEventHandler(canvas_MouseClick);
            canvas.DragDrop += new DragEventHandler(canvas_DragDrop);
            canvas.DragEnter += new DragEventHandler(canvas_DragEnter);
            canvas.DragOver += new DragEventHandler(canvas_DragOver);
            canvas.DragLeave += new EventHandler(canvas_DragLeave);
            (this.canvas.Parent as Doc).KeyDown += new KeyEventHandler(canvas_KeyDown);
            (this.canvas.Parent as Doc).WheelRoll += new MouseWheelHandler(canvas_MouseWheel);

            // Shapes loaded with the chart are hooked up the same way as shapes created later.
            // Repaint requests go to InvalidateCanvas, changes mark the document unsaved, and
            // RefreshReference lets each shape resolve its references against this chart data.
            if (cd.ShapeList.Count > 0)
            {
                foreach (Shape s in cd.ShapeList)
                {
                    s.AttributeChanged += new ChangedHandler(this.AttributeChanged);
                    s.Invalidate += new PaintHandler(InvalidateCanvas);
                    s.RefreshReference(cd);
                }
            }
            // Synthetic wheel notch with Delta 1. With no modifier key held, it takes the
            // vertical-scroll branch with a step of -20*scaleFactor. That step is applied only if
            // it stays within the scroll range, so at the top of a fresh canvas nothing moves.
            canvas_MouseWheel(null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 1));
            // Both cursors are made from bitmap resources by MainForm.CreateCursorFromPng. They
            // are assigned to the canvas later, through setCursor or directly.
            this.connecting = MainForm.CreateCursorFromPng((Bitmap)SFCEditor.Properties.Resources.ResourceManager.GetObject("connecting_cur"), 18, 18);
            hand = MainForm.CreateCursorFromPng((Bitmap)SFCEditor.Properties.Resources.ResourceManager.GetObject("cursor_hand"), 16, 16);

        }

        #region Drag
        //drag zacina
        private void canvas_DragEnter(object sender, DragEventArgs e)
        {
            // For the two target devices named here, the "DIVD" and "KONVD" toolbox payloads are
            // refused before any shape is created, so the drop is blocked.
            if (data.TargetDevice == TargetDevice.TELRETIA_R75SA || data.TargetDevice == TargetDevice.TELRETIA_EATMT)
            {
                if ((string)e.Data.GetData(DataFormats.Text) == "DIVD" || (string)e.Data.GetData(DataFormats.Text) == "KONVD")
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }

            // Toolbox drags carry their shape kind as text. Any other payload gets Move here, but
            // since it has no text it matches no case below and ends with DragDropEffects.None.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;

            Shape s = null;

            String input = (String)e.Data.GetData(System.Windows.Forms.DataFormats.Text);
            // Drag coordinates are screen coordinates. The scroll offset (negative when scrolled)
            // is taken out before PointToClient, so the result is in scrolled content pixels, and
            // it is then snapped to the grid.
            PointF location = this.SnapToGrid(canvas.PointToClient(new Point(e.X - canvas.AutoScrollPosition.X, e.Y - canvas.AutoScrollPosition.Y)));

            switch (input)
            {
                case "TRANS":
                    // Each named shape gets a device-specific tag prefix plus the first unused
                    // counter from GetShapeName. GrabPoint is set to the centre of its scaled size
                    // so the shape hangs from its middle while it is carried.
                    s = new Transition(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;
                
                    
                case "STEP":
                    s = new Step(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                // The initial step is not numbered. Its tag is the bare prefix, its Name is set to
                // "Init", and InitialBlock marks it.
                case "INIT":
                    s = new Step(location, chartSettingsParser.getTagPrefix(this.data.TargetDevice, input));
                    (s as Step).InitialBlock = true;
                    (s as Step).Name = "Init";
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "DIVS":
                    s = new DivS(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "DIVD":
                    s = new DivD(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "KONVS":
                    s = new KonvS(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "KONVD":
                    s = new KonvD(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "GOTO":
                    // The Goto is handed the chart's whole shape list as its possible
                    // destinations.
                    s = new Goto(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, input), this.data.ShapeList));
                    (s as Goto).DestinationShape = this.data.ShapeList;
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;

                case "TEXT":
                    s = new Text(location);
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);
                    break;


                // Composite payload. It adds a step, a transition and a path between them in one
                // drag, then returns early because all three need the same setup that the shared
                // block below gives a single shape.
                case "STEPTRANS":

                    // vytvoreni stepu, transition a vertexu mezi nimi
                    s = new Step(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "STEP"), this.data.ShapeList));
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);

                    // The transition is placed below the step by the step's height. Its GrabPoint
                    // is 65 scaled pixels higher than the step's, so while DragOver moves both it
                    // stays 65*scaleFactor pixels below the step.
                    Shape tran = new Transition(new PointF(location.X, location.Y + s.Size.Height), GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "TRANS"), this.data.ShapeList));
                    tran.GrabPoint = new PointF(s.GrabPoint.X, s.GrabPoint.Y - 65 * scaleFactor);

                    // The path starts at the step's first output pin. ConnectPath ties its second
                    // vertex to the transition's first input, which relies on a new Path already
                    // having at least two vertexes.
                    Path p = new Path((s as Item).Outputs[0] as Pin);
                    p.ConnectPath((tran as Item).Inputs[0] as Pin, p.Vertexes[1] as Vertex);

                    // All three shapes go into the chart now. canvas_DragLeave removes every
                    // selected shape again if the drag leaves the canvas without a drop.
                    this.data.ShapeList.Add(s);
                    this.data.ShapeList.Add(tran);
                    this.data.ShapeList.Add(p);

                    DeselectAllShapes();

                    // Each Insert goes to index 0, so the final order is path, step, transition.
                    // The path therefore becomes selectedShapes[0], which DragDrop shows in the
                    // property grid.
                    this.selectedShapes.Insert(0, tran);
                    this.selectedShapes.Insert(0, s);
                    this.selectedShapes.Insert(0, p);

                    // MOVE state and border mark the new shapes as being carried until
                    // canvas_DragDrop switches them to CLICK.
                    s.ShapeBorder = ShapeBorder.MOVE;
                    s.ShapeState = ShapeState.MOVE;

                    tran.ShapeBorder = ShapeBorder.MOVE;
                    tran.ShapeState = ShapeState.MOVE;

                    s.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    s.AttributeChanged += new ChangedHandler(this.AttributeChanged);
                    tran.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    tran.AttributeChanged += new ChangedHandler(this.AttributeChanged);
                    p.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    p.AttributeChanged += new ChangedHandler(this.AttributeChanged);

                    // The shapes are built in unscaled units and brought to the current zoom only
                    // after their positions and links are set.
                    s.ScaleShape(scaleFactor);
                    tran.ScaleShape(scaleFactor);
                    p.ScaleShape(scaleFactor);

                    // MOVEING makes canvas_DragOver move the whole selection with the cursor.
                    engineState = EngineState.MOVEING;
                    return;

                case "TRANSSTEP":

                    // vytvoreni transition, stepu a vertexu mezi nimi       
                    s = new Transition(location, GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "TRANS"), this.data.ShapeList));
                    // Same pattern with the roles swapped: the step follows the transition, with a
                    // GrabPoint 30 scaled pixels higher, so it rides 30*scaleFactor pixels below
                    // the transition while dragged.
                    s.GrabPoint = new PointF(s.Size.Width * scaleFactor / 2, s.Size.Height * scaleFactor / 2);

                    Shape step = new Step(new PointF(location.X, location.Y + s.Size.Height + 10), GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "STEP"), this.data.ShapeList));
                    step.GrabPoint = new PointF(s.GrabPoint.X, s.GrabPoint.Y - 30 * scaleFactor);

                    // The path runs from the transition's first output to the step's first input
                    // through the path's second vertex.
                    Path pp = new Path((s as Item).Outputs[0] as Pin);
                    pp.ConnectPath((step as Item).Inputs[0] as Pin, pp.Vertexes[1] as Vertex);

                    this.data.ShapeList.Add(s);
                    this.data.ShapeList.Add(step);
                    this.data.ShapeList.Add(pp);

                    DeselectAllShapes();

                    this.selectedShapes.Insert(0, step);
                    this.selectedShapes.Insert(0, s);
                    this.selectedShapes.Insert(0, pp);

                    s.ShapeBorder = ShapeBorder.MOVE;
                    s.ShapeState = ShapeState.MOVE;

                    step.ShapeBorder = ShapeBorder.MOVE;
                    step.ShapeState = ShapeState.MOVE;

                    s.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    s.AttributeChanged += new ChangedHandler(this.AttributeChanged);
                    step.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    step.AttributeChanged += new ChangedHandler(this.AttributeChanged);
                    pp.Invalidate += new PaintHandler(this.InvalidateCanvas);
                    pp.AttributeChanged += new ChangedHandler(this.AttributeChanged);

                    s.ScaleShape(scaleFactor);
                    step.ScaleShape(scaleFactor);
                    pp.ScaleShape(scaleFactor);

                    engineState = EngineState.MOVEING;
                    return;

            }
            // An unknown text payload leaves s null, so nothing is added, the engine state is
            // unchanged and the drop is refused.
            if (s != null)
            {
                // A single new shape follows the same steps as the composite cases. It is added,
                // becomes the only selection, is marked as moving, is hooked to repaint and change
                // events, and is scaled to the current zoom.
                this.data.ShapeList.Add(s);
                
                DeselectAllShapes();

                this.selectedShapes.Insert(0, s);

                s.ShapeBorder = ShapeBorder.MOVE;
                s.ShapeState = ShapeState.MOVE;

                s.Invalidate += new PaintHandler(this.InvalidateCanvas);
                s.AttributeChanged += new ChangedHandler(this.AttributeChanged);

                s.ScaleShape(scaleFactor);

                engineState = EngineState.MOVEING;
            }
            else
                e.Effect = DragDropEffects.None;
        
        }
        //drag overa behem toho co se nese
        private void canvas_DragOver(object sender, DragEventArgs e)
        {
            // Only drags accepted by canvas_DragEnter reach MOVEING. Other payloads leave the
            // engine in FINDING, so hovering them over the canvas changes nothing.
            if (engineState == EngineState.MOVEING)
            {
                moving = true;
                foreach (Shape s in selectedShapes)
                {
                    // Each shape keeps its own GrabPoint offset from the cursor, which keeps
                    // composites such as step plus transition in formation. The cursor goes
                    // through the same screen-to-content conversion as in DragEnter.
                    s.Location = this.SnapToGrid(this.SnapToGrid(canvas.PointToClient(new Point((int)(e.X - canvas.AutoScrollPosition.X - s.GrabPoint.X), (int)(e.Y - canvas.AutoScrollPosition.Y - s.GrabPoint.Y)))));
                 }
            }
        }
        //puseni tazeneho itemu
        private void canvas_DragDrop(object sender, DragEventArgs e)
        {
            // Drop ends the drag. Shapes switch from MOVE to CLICK so they stay selected with a
            // normal border, and the state returns to FINDING.
            engineState = EngineState.FINDING;
            foreach (Shape s in this.selectedShapes)
            {
                s.ShapeState = ShapeState.CLICK;
                s.ShapeBorder = ShapeBorder.CLICK;
            }
            // Assumes the drag created at least one shape; selectedShapes[0] is what the property grid
            // shows.
            owner.ShowShapeInPropertyGrid(this.selectedShapes[0]);
            owner.Focus();
            this.moving = false;
            InvalidateCanvas(RectangleF.Empty);
            MainForm.mainForm.IsShapeSelected = true;
        }
        //snadze kurzorem pryc a nebo escape
        private void canvas_DragLeave(object sender, EventArgs e)
        {
            // Only a drag that canvas_DragEnter accepted made shapes; a refused one leaves the selection alone.
            if (engineState != EngineState.MOVEING)
                return;
            //remove all shapes
                foreach (Shape s in this.selectedShapes)
                {
                    this.data.ShapeList.Remove(s);
                }
            // Clearing the selection after removal leaves no reference to the discarded shapes;
            // the engine returns to hover mode.
            DeselectAllShapes();
            this.engineState = EngineState.FINDING;
            this.moving = false;
            InvalidateCanvas(RectangleF.Empty);
        }
        #endregion

        #region MouseEvents
        //stisknuty mys
        private void canvas_MouseDown(object sender, MouseEventArgs e)
        {
            // shapeUnderCursor is the shape found under the cursor by the last mouse move while in FINDING
            // state.
            Shape s = shapeUnderCursor;

            (MainForm.mainForm.dockPanel.ActiveDocument as Doc).ToolTipDescription.Hide((MainForm.mainForm.dockPanel.ActiveDocument as Doc).canvas);

            // Mouse coordinates are client pixels. Subtracting AutoScrollPosition, which is
            // negative when scrolled, gives content pixels in the same space as shape locations.
            float x = e.X - canvas.AutoScrollPosition.X;
            float y = e.Y - canvas.AutoScrollPosition.Y;

            // A press on empty canvas starts a rubber-band selection (or a pan, with the right
            // button) from this point and drops the current selection.
            if (s == null)
            {
                selectedRecStart = new PointF(x, y);
                engineState = EngineState.SELECTING;
                DeselectAllShapes();
                return;
            }
            else
            {
                // Items are moved to the front of ShapeList. Paint draws the list backwards, so
                // index 0 is drawn on top, and hit-testing scans from index 0, so the item is also
                // found first next time.
                if (s is Item)
                {
                    Item l = (Item)s;
                    if (data.ShapeList.Contains(l))
                    {
                        data.ShapeList.Remove(l);
                        data.ShapeList.Insert(0, l);
                    }

                   

                    // With several shapes selected, a press on a resize handle narrows the
                    // selection to that one shape and starts resizing.
                    if (selectedShapes.Count > 1)
                    {
                        if (sizingRec > 0)
                        {
                            DeselectAllShapes();

                            selectedShapes.Add(shapeUnderCursor);
                            shapeUnderCursor.ShapeBorder = ShapeBorder.CLICK;
                            shapeUnderCursor.ShapeState = ShapeState.SIZE;

                            engineState = EngineState.SIZEING;
                        }
                        else
                        {
                            // A press on a shape that is part of the selection drags the whole
                            // group. Each shape stores its own offset to the cursor so that the
                            // group keeps its layout.
                            if (selectedShapes.Contains(s))
                            {
                                foreach (Shape shape in selectedShapes)
                                {
                                    shape.GrabPoint = new PointF(x - shape.Location.X, y - shape.Location.Y);
                                    shape.ShapeState = ShapeState.MOVE;
                                    engineState = EngineState.MOVEING;
                                }
                            }
                            else
                            {
                                // A press on an unselected item replaces the group with that item
                                // alone.
                                DeselectAllShapes();

                                l.GrabPoint = new PointF(x - l.Location.X, y - l.Location.Y);
                                engineState = EngineState.MOVEING;

                                l.ShapeBorder = ShapeBorder.CLICK;
                                l.ShapeState = ShapeState.MOVE;
                                
                                selectedShapes.Add(l);
                                return;
                            }
                        }
                    }
                    else if (selectedShapes.Count == 1)
                    {
                        // With a single selection, resizing works on shapeUnderCursor, which the hit test
                        // only returns with a handle when it was already selected.
                        if (sizingRec > 0)
                        {
                            shapeUnderCursor.ShapeState = ShapeState.SIZE;

                            engineState = EngineState.SIZEING;
                        }
                        else
                        {
                            // A press on the shape that is already selected keeps the selection. A
                            // press on a different item replaces it, and in both cases the item is
                            // moved.
                            if (!selectedShapes[0].Equals(s))
                            {
                                DeselectAllShapes();
                                l.ShapeBorder = ShapeBorder.CLICK;
                                selectedShapes.Add(l);
                            }

                            l.GrabPoint = new PointF(x - l.Location.X, y - l.Location.Y);
                            l.ShapeState = ShapeState.MOVE;

                            engineState = EngineState.MOVEING;
                        }
                    }
                    else
                    {
                        // Nothing was selected: the pressed item becomes the selection and is
                        // dragged at once.
                        l.GrabPoint = new PointF(x - l.Location.X, y - l.Location.Y);
                        engineState = EngineState.MOVEING;

                        l.ShapeBorder = ShapeBorder.CLICK;
                        l.ShapeState = ShapeState.MOVE;


                        selectedShapes.Add(l);
                        return;
                    }
                    return;
                }
                else if (s is Pin)
                {
                    // Pins are never moved with other shapes. A floating pin gets MOVE so that
                    // MouseMove can slide it sideways. A fixed pin stays in CLICK, and a drag from
                    // it can only start a new path.
                    DeselectAllShapes();
                    
                    s.ShapeBorder = ShapeBorder.CLICK;

                    if ((s as Pin).Floating)
                    {
                        engineState = EngineState.MOVEING;
                        s.ShapeState = ShapeState.MOVE;
                    }
                    else
                    {
                        engineState = EngineState.MOVEING;
                        s.ShapeState = ShapeState.CLICK;
                    }

                    selectedShapes.Add(s);
                    return;
                }
                else if (s is Label)
                {
                    // A label's resize handle sizes the label; anywhere else on it, the label is
                    // moved on its own.
                    if (sizingRec > 0)
                    {
                        DeselectAllShapes();

                        selectedShapes.Add(shapeUnderCursor);
                        shapeUnderCursor.ShapeBorder = ShapeBorder.CLICK;
                        shapeUnderCursor.ShapeState = ShapeState.SIZE;

                        engineState = EngineState.SIZEING;
                    }
                    else
                    {
                        DeselectAllShapes();

                        s.GrabPoint = new PointF(x - s.Location.X, y - s.Location.Y);
                        engineState = EngineState.MOVEING;

                        s.ShapeBorder = ShapeBorder.CLICK;
                        s.ShapeState = ShapeState.MOVE;
                        

                        selectedShapes.Add(s);
                    }
                    return;

                }
                else if (s is Vertex)
                {
                    // Vertexes follow the same group rule as items: a press on a vertex inside a
                    // multiple selection moves the group, otherwise the vertex alone is selected
                    // and moved.
                    if (selectedShapes.Count > 1)
                    {
                        if (selectedShapes.Contains(s))
                        {
                            foreach (Shape shape in selectedShapes)
                            {
                                shape.GrabPoint = new PointF(x - shape.Location.X, y - shape.Location.Y);
                                shape.ShapeState = ShapeState.MOVE;
                                engineState = EngineState.MOVEING;
                            }
                        }
                        else
                        {
                            DeselectAllShapes();

                            s.GrabPoint = new PointF(x - s.Location.X, y - s.Location.Y);
                            engineState = EngineState.MOVEING;

                            s.ShapeBorder = ShapeBorder.CLICK;
                            s.ShapeState = ShapeState.MOVE;
                            
                            selectedShapes.Add(s);
                            return;
                        }
                    }

                    else
                    {
                        DeselectAllShapes();

                        s.GrabPoint = new PointF(x - s.Location.X, y - s.Location.Y);
                        engineState = EngineState.MOVEING;

                        s.ShapeBorder = ShapeBorder.CLICK;
                        s.ShapeState = ShapeState.MOVE;

                        selectedShapes.Add(s);

                        return;
                    }
                    
                }else if (s is Path)
                {
                    // A press on a path selects the path alone and finds which of its segments was
                    // hit, so that MouseMove can shift that segment sideways.
                    DeselectAllShapes();
                    selectedShapes.Add(s as Path);

                    engineState = EngineState.MOVEING;
                    Vertex sf1 = null, sf2 = null;
                    Path p = s as Path;
                    PointF c1, c2 = (p.Vertexes[0] as Vertex).Location;
                    // Each pair of consecutive vertexes forms a segment. It is tested as a line
                    // drawn with a pen 3*scaleFactor wide. When segments overlap at the press
                    // point, the last one in vertex order wins.
                    for (int i = 1; i < p.Vertexes.Count; i++)
                    {
                        c1 = c2;
                        c2 = p.Vertexes[i].Location;
                        using (GraphicsPath gp = new GraphicsPath())
                        {
                            gp.AddLine(c1, c2);
                            if(gp.IsOutlineVisible(new PointF(x, y), new Pen(Color.Red, 3 * scaleFactor)))
                            {
                                sf1 = p.Vertexes[i] as Vertex;
                                sf2 = p.Vertexes[i-1] as Vertex;
                            }
                        }
                    }

                    // The segment's ends are stored in path order, earlier then later. The
                    // segment's direction is read from the vertex links: if the earlier end's
                    // Vertical neighbour is the later end, the segment is vertical and will move
                    // horizontally.
                    if(sf1 != null && sf2 != null)
                    {
                        p.sfVertexes[0] = sf2;
                        p.sfVertexes[1] = sf1;

                        if( sf2.Vertical != null && sf2.Vertical.Equals(sf1))
                        {
                            p.movingDirection = Sizeable.VERTICAL;
                        }
                        else if (sf2.Horizontal != null && sf2.Horizontal.Equals(sf1))
                        {
                            p.movingDirection = Sizeable.HORIZONTAL;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// A plain corner is a NORMAL vertex with no pin attached. Only segments whose two ends are
        /// both corners can be dragged directly.
        /// </summary>
        private static bool IsCorner(Vertex v)
        {
            return v.VertexType == VertexType.NORMAL && v.VertexPin == null;
        }

        /// <summary>
        /// Moves both corners of a dragged segment, each marked as moving meanwhile, so that the
        /// path neither adds a corner between them nor reads a pin that a corner does not have.
        /// </summary>
        private void MoveSegment(Vertex sf1, Vertex sf2, PointF l1, PointF l2)
        {
            // The original states are put back afterwards, so the two vertexes look as they did
            // before the move.
            ShapeState s1 = sf1.ShapeState, s2 = sf2.ShapeState;
            sf1.ShapeState = sf2.ShapeState = ShapeState.MOVE;
            sf1.Location = this.SnapToGrid(l1);
            sf2.Location = this.SnapToGrid(l2);
            sf1.ShapeState = s1;
            sf2.ShapeState = s2;
        }

        //pohyb mysi
        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Same conversion from client to content pixels as in MouseDown.
            float x = e.X - canvas.AutoScrollPosition.X;
            float y = e.Y - canvas.AutoScrollPosition.Y;
            /*tisknuty pravy tlacitko mysi*/
            if (e.Button == MouseButtons.Right)
            {
                // Right-dragging a selection copies it. The button is always Right inside this
                // branch, so the copy is made on the first move whenever dragCopyInMove is still
                // false.
                if(engineState == EngineState.MOVEING)
                {
                    if((((Control.ModifierKeys == Keys.Control) && (!dragCopyInMove))) || (e.Button == MouseButtons.Right && !dragCopyInMove))
                        {
                        // Copy then paste without mouse offset leaves clones exactly on top of the
                        // originals. They become the selection, and the originals stay where they
                        // were.
                        CopyShapes();
                        PasteShapes(false);

                        // The clones take over the drag: each gets an offset from the current
                        // cursor and MOVE state, and the engine stays in MOVEING.
                        foreach (Shape s in selectedShapes)
                        {
                            dragCopyInMove = true;
                            s.GrabPoint = new PointF(x - s.Location.X, y - s.Location.Y);
                            s.ShapeState = ShapeState.MOVE;
                            engineState = EngineState.MOVEING;
                        }
                    }

                    if (dragCopyInMove)
                        canvas.Cursor = Cursors.Help;

                    // Paths are skipped because they follow their vertexes. Labels move freely,
                    // and every other shape is snapped to the grid.
                    foreach (Shape s in selectedShapes)
                    {
                        if (s is Path)
                            continue;
                       

                        if (s is Label)
                        {
                            s.Location = new PointF(x - s.GrabPoint.X, y - s.GrabPoint.Y);
                            continue;
                        }

                        s.Location = this.SnapToGrid(new PointF(x - s.GrabPoint.X, y - s.GrabPoint.Y));
                    }
                }else if(engineState == EngineState.SELECTING)
                {
                    // A right-drag on empty canvas pans. The scroll position is set so the content
                    // point pressed first stays under the cursor. Example: pressed at content
                    // (400,300); cursor now at client (50,100); scroll becomes (350,200), and
                    // client x 50 again shows content x 400.
                    float left = selectedRecStart.X, top = selectedRecStart.Y;
                    float width = e.X , height = e.Y ;

                    canvas.AutoScrollPosition = new Point((int)(-width + left), (int)(-height + top));
                    canvas.Cursor = hand;
                }/*konec tisknuteho praveho tlacitka*/
            }
            else
            {/*nepustene tlacitko od mysi*/
                // Hover mode: hover flags are refreshed first, then the hit test records the shape
                // and any resize handle that the next MouseDown will act on.
                if (engineState == EngineState.FINDING)
                {/*volny chodzeni po platne*/
                    HoverItem(new PointF(x, y), this.data.ShapeList);
                    shapeUnderCursor = ShapeInLocation(new PointF(x, y), this.data.ShapeList);
                    return;
                }
                else if (engineState == EngineState.MOVEING)
                {
                    /*nejaka polozka se taha*/
                    moving = true;
                    // A pin was pressed. Dragging it to another snapped row starts a new path, as
                    // long as the pin is still unconnected.
                    if (selectedShapes[0] is Pin)
                    {
                        if (SnapToGrid(selectedShapes[0].Location.Y, scaleFactor) != SnapToGrid(y, scaleFactor) && (selectedShapes[0] as Pin).PinState == PinState.DISCONNECTED)
                        {
                            // The new path starts at the pin. Its second vertex becomes the loose
                            // end that follows the cursor, and the engine switches to CONNECTING.
                            Path p = new Path(selectedShapes[0] as Pin);
                            this.data.ShapeList.Add(p);
                            DeselectAllShapes();

                            selectedShapes.Add(p.Vertexes[1]);
                            selectedShapes[0].ShapeState = ShapeState.MOVE;

                            p.Invalidate += new PaintHandler(this.InvalidateCanvas);
                            p.AttributeChanged += new ChangedHandler(this.AttributeChanged);

                            p.ScaleShape(scaleFactor);

                            // Only a pin set to MOVE in MouseDown (a floating one) reaches the
                            // else branch. It slides along X on the grid, offset by 3 scaled
                            // pixels, while its Y stays fixed.
                            engineState = EngineState.CONNECTING;
                        }
                        else if (selectedShapes[0].ShapeState == ShapeState.MOVE)
                        {
                            (selectedShapes[0] as Pin).RLocation = new PointF(SnapToGrid(x, scaleFactor) - 3 * scaleFactor, selectedShapes[0].Location.Y);

                        }
                        return;
                    }
                    else if (selectedShapes[0] is Vertex)
                    {
                        // A lone DISCONNECT vertex cannot be moved on its own. CreateSubPath
                        // splits off a new end at it, the returned vertex replaces it in the
                        // selection, and it is dragged in CONNECTING mode. Other vertexes fall
                        // through to the plain move loop below.
                        setCursor(connecting);

                        if ((selectedShapes[0] as Vertex).VertexType == VertexType.DISCONNECT && selectedShapes.Count == 1)
                        {
                            Vertex sp = (selectedShapes[0].Owner as Path).CreateSubPath(selectedShapes[0] as Vertex);
                            selectedShapes.Remove(selectedShapes[0]);
                            selectedShapes.Add(sp);

                            sp.ShapeState = ShapeState.MOVE;

                            engineState = EngineState.CONNECTING;
                            return;
                        }
                    }
                    else if (selectedShapes[0] is Path)
                    {
                        // Segment drag set up by MouseDown. A vertical segment moves only in X and
                        // a horizontal one only in Y, so the segments next to it stay at right
                        // angles.
                        Path p = (Path)selectedShapes[0];
                        Vertex sf1 = p.sfVertexes[0];
                        Vertex sf2 = p.sfVertexes[1];
                        if (p.movingDirection == Sizeable.VERTICAL)
                        {
                            canvas.Cursor = System.Windows.Forms.Cursors.SizeWE;
                            // The two corners of the grabbed segment move together; a segment
                            // that ends at a pin is not moved.
                            if (IsCorner(sf1) && IsCorner(sf2))
                                MoveSegment(sf1, sf2, new PointF(x, sf1.Location.Y), new PointF(x, sf2.Location.Y));
                            else if (sf2.VertexType == VertexType.DISCONNECT || sf1.VertexType == VertexType.JOIN)
                            {
                                // When an end of the segment is not a plain corner, a hidden
                                // corner vertex is put in at that end's position. It takes over
                                // the end's vertical link, and the end links horizontally to it.
                                // The new vertex then replaces that end in sfVertexes, so a later
                                // move can find two corners.
                                Vertex v = new Vertex(sf2.XML_Location, (Path)sf2.Owner);
                                v.ShapeBorder = ShapeBorder.HIDE;
                                v.Invalidate += new PaintHandler(sf2.InvalidateShape);
                                v.AttributeChanged += new ChangedHandler(sf2.ShapeAttributeChanged);
                                v.GrabPoint = new PointF(1, 1);

                                // Insert index: if the end's vertical neighbour comes after it,
                                // the new vertex goes just before that neighbour, otherwise just
                                // before the end itself. Example: end at 3 with neighbour at 4
                                // gives 3 + 1 = 4; neighbour at 2 gives 3 + 0 = 3; no neighbour
                                // gives IndexOf(null) = -1, so also 3.
                                int sIndex = p.Vertexes.IndexOf(sf2) + Math.Max(0, p.Vertexes.IndexOf(sf2.Vertical) - p.Vertexes.IndexOf(sf2));
                                p.AddVertex(v, sIndex);

                                v.ScaleShape(scaleFactor);

                                // Links are rewired only after the vertex is in the list and
                                // scaled, so the path's own bookkeeping sees it in place first.
                                v.Vertical = sf2.Vertical;
                                v.Horizontal = sf2;
                                sf2.Vertical = null;
                                sf2.Horizontal = v;

                                p.sfVertexes[1] = v;
                            }else if (sf1.VertexType == VertexType.DISCONNECT || sf1.VertexType == VertexType.JOIN)
                            {
                                Vertex v = new Vertex(sf1.XML_Location, (Path)sf1.Owner);
                                v.ShapeBorder = ShapeBorder.HIDE;
                                v.Invalidate += new PaintHandler(sf1.InvalidateShape);
                                v.AttributeChanged += new ChangedHandler(sf1.ShapeAttributeChanged);
                                v.GrabPoint = new PointF(1, 1);

                                int sIndex = p.Vertexes.IndexOf(sf1) + Math.Max(0, p.Vertexes.IndexOf(sf1.Vertical) - p.Vertexes.IndexOf(sf1));
                                p.AddVertex(v, sIndex);

                                v.ScaleShape(scaleFactor);

                                v.Vertical = sf1.Vertical;
                                v.Horizontal = sf1;
                                sf1.Vertical = null;
                                sf1.Horizontal = v;

                                p.sfVertexes[0] = v;
                            }
                        }
                        else if (p.movingDirection == Sizeable.HORIZONTAL)
                        {
                            canvas.Cursor = System.Windows.Forms.Cursors.SizeNS;
                            if (IsCorner(sf1) && IsCorner(sf2))
                                MoveSegment(sf1, sf2, new PointF(sf1.Location.X, y), new PointF(sf2.Location.X, y));
                            else if (sf2.VertexType == VertexType.DISCONNECT || sf1.VertexType == VertexType.JOIN)
                            {
                                Vertex v = new Vertex(sf2.XML_Location, (Path)sf2.Owner);
                                v.ShapeBorder = ShapeBorder.HIDE;

                                v.Invalidate += new PaintHandler(sf2.InvalidateShape);
                                v.AttributeChanged += new ChangedHandler(sf2.ShapeAttributeChanged);
                                v.GrabPoint = new PointF(1, 1);

                                int sIndex = p.Vertexes.IndexOf(sf2) + Math.Max(0, p.Vertexes.IndexOf(sf2.Vertical) - p.Vertexes.IndexOf(sf2));
                                p.AddVertex(v, sIndex);

                                v.ScaleShape(scaleFactor);

                                v.Vertical = sf2.Vertical;
                                v.Horizontal = sf2;
                                sf2.Vertical = null;
                                sf2.Horizontal = v;

                                p.sfVertexes[1] = v;
                            }else if (sf1.VertexType == VertexType.DISCONNECT || sf1.VertexType == VertexType.JOIN)
                            {
                                Vertex v = new Vertex(sf1.XML_Location, (Path)sf1.Owner);
                                v.ShapeBorder = ShapeBorder.HIDE;

                                v.Invalidate += new PaintHandler(sf1.InvalidateShape);
                                v.AttributeChanged += new ChangedHandler(sf1.ShapeAttributeChanged);
                                v.GrabPoint = new PointF(1, 1);

                                int sIndex = p.Vertexes.IndexOf(sf1) + Math.Max(0, p.Vertexes.IndexOf(sf1.Vertical) - p.Vertexes.IndexOf(sf1));
                                p.AddVertex(v, sIndex);

                                v.ScaleShape(scaleFactor);

                                v.Vertical = sf1.Vertical;
                                v.Horizontal = sf1;
                                sf1.Vertical = null;
                                sf1.Horizontal = v;

                                p.sfVertexes[0] = v;
                            }
                        }
                        // Segment drags never reach the generic move loop below, which would
                        // otherwise move the path's vertexes as loose shapes.
                        return;
                    }

                    // Generic move for items, labels, groups and ordinary vertexes. Each shape
                    // follows the cursor by its own GrabPoint; labels are unsnapped and everything
                    // else snaps to the grid.
                    canvas.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    foreach (Shape s in selectedShapes)
                    {
                        if (s is Path)
                            continue;

                        if (s is Label)
                        {
                            s.Location = new PointF(x - s.GrabPoint.X, y - s.GrabPoint.Y);
                            continue;
                        }

                        s.Location = this.SnapToGrid(new PointF(x - s.GrabPoint.X, y - s.GrabPoint.Y));
                    }
                }
                else if(engineState == EngineState.SELECTING)
                {
                    {
                        // The previous band area is repainted before the new one is computed, so
                        // no trace of the old outline remains.
                        InvalidateCanvas(selectedRec);
                        float left = selectedRecStart.X, top = selectedRecStart.Y;
                        float width = e.X - canvas.AutoScrollPosition.X, height = e.Y - canvas.AutoScrollPosition.Y;
                        // The variables named width and height hold the opposite corner, not a
                        // size; swapping puts left/top first. Example: start (200,150), cursor
                        // (120,180) gives FromLTRB(120,150,200,180).
                        if (width < left)
                        {
                            float t = left;
                            left = width;
                            width = t;
                        }
                        if (height < top)
                        {
                            float t = top;
                            top = height;
                            height = t;
                        }

                        selectedRec = RectangleF.FromLTRB(left, top, width, height);
                        InvalidateCanvas(selectedRec);
                    }                    
                }
                else if(engineState == EngineState.SIZEING)
                {
                    // Resizing works on shapeUnderCursor in scaled pixels; width and height first hold the
                    // snapped cursor offset from the top-left corner.
                    float left = shapeUnderCursor.Location.X, top = shapeUnderCursor.Location.Y;
                    float width ;
                    float height ;

                    // Without Shift, the dragged handle follows the cursor and the opposite edges
                    // stay fixed. With Shift, the shape grows or shrinks around its centre.
                    if ((Control.ModifierKeys & Keys.Shift) == 0)
                    {
                        width = SnapToGrid(e.X - canvas.AutoScrollPosition.X - shapeUnderCursor.Location.X, scaleFactor);
                        height = SnapToGrid(e.Y - canvas.AutoScrollPosition.Y - shapeUnderCursor.Location.Y, scaleFactor);

                        switch (sizingRec)
                        {
                            // Left and top handles move the edge by the cursor offset and shrink
                            // the size by the same amount. After clamping to Min/MaxSize times
                            // scaleFactor, left/top is recomputed so the right/bottom edge stays
                            // put. Example: x 100, width 80, offset 20 gives left 120 and width
                            // 60; with a scaled minimum width of 70 it gives left snap(100+80-70)
                            // = 110 and width 70.
                            case 1://left - top
                                left = shapeUnderCursor.Location.X + width;
                                top = shapeUnderCursor.Location.Y + height;
                                width = shapeUnderCursor.Size.Width - width;
                                height = shapeUnderCursor.Size.Height - height;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 2://center - top
                                top = shapeUnderCursor.Location.Y + height;
                                height = shapeUnderCursor.Size.Height - height;

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(shapeUnderCursor.Location.X, top);
                                shapeUnderCursor.Size = new SizeF(shapeUnderCursor.Size.Width, height);
                                break;

                            // Top-right: the top edge works as in case 2, and the snapped cursor X
                            // offset becomes the new width directly.
                            case 3://right - top
                                top = shapeUnderCursor.Location.Y + height;
                                height = shapeUnderCursor.Size.Height - height;

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor)), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(shapeUnderCursor.Location.X, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            // Right, bottom and bottom-centre handles keep the top-left corner and
                            // take the snapped cursor offset from it as the new width and/or
                            // height.
                            case 4://rigth - center
                                shapeUnderCursor.Size = new SizeF(width, shapeUnderCursor.Size.Height);
                                break;

                            case 5://right - bottom
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 6://center - bottom
                                shapeUnderCursor.Size = new SizeF(shapeUnderCursor.Size.Width, height);
                                break;

                            // Bottom-left: the left edge works as in case 1, and the snapped Y
                            // offset becomes the new height.
                            case 7://left - bottom
                                left = shapeUnderCursor.Location.X + width;
                                width = shapeUnderCursor.Size.Width - width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, shapeUnderCursor.Location.Y);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 8://left - center
                                left = shapeUnderCursor.Location.X + width;
                                width = shapeUnderCursor.Size.Width - width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor)), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, shapeUnderCursor.Location.Y);
                                shapeUnderCursor.Size = new SizeF(width, shapeUnderCursor.Size.Height);
                                break;

                        }
                    }
                    else
                    {
                        width = SnapToGrid(e.X - canvas.AutoScrollPosition.X - shapeUnderCursor.Location.X, scaleFactor);
                        height = SnapToGrid(e.Y - canvas.AutoScrollPosition.Y - shapeUnderCursor.Location.Y, scaleFactor);

                        switch (sizingRec)
                        {
                            // Centred resize from a left or top handle: the edge moves by the
                            // offset and the opposite edge moves the same amount toward it, so the
                            // size changes by twice the offset. Example: x 100, width 80, offset
                            // 10 gives left 110 and width 60, with the right edge moving from 180
                            // to 170. Clamping centres the limited size on the old centre.
                            case 1://left - top
                                left = shapeUnderCursor.Location.X + width;
                                top = shapeUnderCursor.Location.Y + height;
                                width = shapeUnderCursor.Size.Width - 2*width;
                                height = shapeUnderCursor.Size.Height - 2*height;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor)/2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 2://center - top
                                top = shapeUnderCursor.Location.Y + height;
                                height = shapeUnderCursor.Size.Height - 2 * height;

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(shapeUnderCursor.Location.X, top);
                                shapeUnderCursor.Size = new SizeF(shapeUnderCursor.Size.Width, height);
                                break;

                            case 3://right - top
                                top = shapeUnderCursor.Location.Y + height;
                                height = shapeUnderCursor.Size.Height - 2 * height;

                                // For right-side handles the offset past the current right edge is
                                // snapped, and the shape grows by it on both sides. Example: width
                                // 80, cursor 90 from the left gives d = 10, left = x - 10 and
                                // width = 100.
                                width = SnapToGrid(width - shapeUnderCursor.Size.Width, scaleFactor);

                                left = shapeUnderCursor.Location.X - width;
                                width = shapeUnderCursor.Size.Width + 2*width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor)/2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor)/2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 4://rigth - center
                                width = SnapToGrid(width - shapeUnderCursor.Size.Width, scaleFactor);

                                left = shapeUnderCursor.Location.X - width;
                                width = shapeUnderCursor.Size.Width + 2 * width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, shapeUnderCursor.Location.Y);
                                shapeUnderCursor.Size = new SizeF(width, shapeUnderCursor.Size.Height);
                                break;

                            // Bottom-right, centred: both axes use the overshoot past the current
                            // far edge and grow symmetrically, then each is clamped and
                            // re-centred.
                            case 5://right - bottom
                                height = SnapToGrid(height - shapeUnderCursor.Size.Height, scaleFactor);

                                top = shapeUnderCursor.Location.Y - height;
                                height = shapeUnderCursor.Size.Height + 2 * height;

                                width = SnapToGrid(width - shapeUnderCursor.Size.Width, scaleFactor);

                                left = shapeUnderCursor.Location.X - width;
                                width = shapeUnderCursor.Size.Width + 2 * width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 6://center - bottom
                                height = SnapToGrid(height - shapeUnderCursor.Size.Height, scaleFactor);

                                top = shapeUnderCursor.Location.Y - height;
                                height = shapeUnderCursor.Size.Height + 2 * height;

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(shapeUnderCursor.Location.X, top);
                                shapeUnderCursor.Size = new SizeF(shapeUnderCursor.Size.Width, height);
                                break;

                            // Bottom-left, centred: width is taken from the left edge as in case
                            // 1, and height from the overshoot past the bottom edge as in case 6.
                            case 7://left - bottom

                                left = shapeUnderCursor.Location.X + width;
                                width = shapeUnderCursor.Size.Width - 2 * width;

                                height = SnapToGrid(height - shapeUnderCursor.Size.Height, scaleFactor);

                                top = shapeUnderCursor.Location.Y - height;
                                height = shapeUnderCursor.Size.Height + 2 * height;

                                if (height > shapeUnderCursor.MaxSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MaxSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MaxSize.Height * scaleFactor;
                                }

                                if (height < shapeUnderCursor.MinSize.Height * scaleFactor)
                                {
                                    top = SnapToGrid((shapeUnderCursor.Location.Y + (shapeUnderCursor.Size.Height - shapeUnderCursor.MinSize.Height * scaleFactor) / 2), scaleFactor);
                                    height = shapeUnderCursor.MinSize.Height * scaleFactor;
                                }

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, top);
                                shapeUnderCursor.Size = new SizeF(width, height);
                                break;

                            case 8://left - center
                                left = shapeUnderCursor.Location.X + width;
                                width = shapeUnderCursor.Size.Width - 2 * width;

                                if (width > shapeUnderCursor.MaxSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MaxSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MaxSize.Width * scaleFactor;
                                }

                                if (width < shapeUnderCursor.MinSize.Width * scaleFactor)
                                {
                                    left = SnapToGrid((shapeUnderCursor.Location.X + (shapeUnderCursor.Size.Width - shapeUnderCursor.MinSize.Width * scaleFactor) / 2), scaleFactor);
                                    width = shapeUnderCursor.MinSize.Width * scaleFactor;
                                }

                                shapeUnderCursor.Location = new PointF(left, shapeUnderCursor.Location.Y);
                                shapeUnderCursor.Size = new SizeF(width, shapeUnderCursor.Size.Height);
                                break;

                        }
                    }
                    
                }
                else if(engineState == EngineState.CONNECTING)
                {
                    // The loose path end moves only while the left button is held.
                    if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    {
                        return;
                    }

                    setCursor(connecting);
                    if (selectedShapes.Count>0 && selectedShapes[0] is Vertex)
                    {
                        // The vertex follows the snapped cursor. When a matching free pin lies
                        // under it, the path previews the link; the link itself is made only on
                        // MouseUp.
                        shapeUnderCursor = FindConnectionPin(new PointF(x, y), this.data.ShapeList, (Vertex)selectedShapes[0]);
                        selectedShapes[0].Location = this.SnapToGrid(new PointF(x - selectedShapes[0].GrabPoint.X, y - selectedShapes[0].GrabPoint.Y));
                        if(shapeUnderCursor != null)
                            (selectedShapes[0].Owner as Path).ShowConnection(shapeUnderCursor);
                    }
                    
                    
                }
            }
        }
        //pusteni mysi
        private void canvas_MouseUp(object sender, MouseEventArgs e)
        {
            if (engineState == EngineState.SELECTING)
            {
                // After a right-button pan selectedRec was never set, so it is still Empty here.
                // The old rectangle is kept in a local so its area can be repainted once the field
                // is cleared.
                SelectShapeInRec(selectedRec);
                RectangleF old = selectedRec;
                selectedRec = RectangleF.Empty;
                InvalidateCanvas(old);
            }
            else if (engineState == EngineState.CONNECTING)
            {
                // Dropping a path end on a pin tries to make the link. On success, redundant
                // vertexes are removed and the vertex leaves the selection because it now belongs
                // to the pin.
                if (shapeUnderCursor != null && shapeUnderCursor is Pin && selectedShapes.Count > 0 && selectedShapes[0] is Vertex && shapeUnderCursor is Pin)
                {
                    
                    // If ConnectPath declines, the vertex stays selected and nothing else is
                    // changed on this branch.
                    if ((selectedShapes[0].Owner as Path).ConnectPath(shapeUnderCursor as Pin, selectedShapes[0] as Vertex))
                    {
                        //Remove path or vertexes when connection between path and pin is created
                        ((selectedShapes[0] as Vertex).Owner as Path).RemoveRedundantVertex();
                        if (selectedShapes.Count > 0)
                        {
                            selectedShapes.Remove(selectedShapes[0]);
                        }
                    }

                }
                else
                {
                    (selectedShapes[0].Owner as Path).EnableInternalVertex();
                    (selectedShapes[0] as Vertex).VertexType = VertexType.DISCONNECT;
                    ((selectedShapes[0] as Vertex).Owner as Path).RemoveRedundantVertex();
                }

                // A sub path started by CreateSubPath leaves a marker vertex. It is turned back
                // into a hidden normal vertex and the marker is cleared once the connect gesture
                // ends, whether or not a link was made.
                if(selectedShapes.Count > 0 && (selectedShapes[0].Owner as Path).SubPathStart != null)
                {
                    (selectedShapes[0].Owner as Path).SubPathStart.VertexType = VertexType.NORMAL;
                    (selectedShapes[0].Owner as Path).SubPathStart.ShapeState = ShapeState.HIDE;
                    (selectedShapes[0].Owner as Path).SubPathStart = null;
                }
            }
            else if (engineState == EngineState.MOVEING)
            {
                // The right-drag copy flag only lasts for one drag.
                dragCopyInMove = false;

                if (selectedShapes.Count > 0 && selectedShapes[0].Owner != null)
                {
                    // A shape with an owner (for example a pin or label) gets its GrabPoint back
                    // as the owner's offset from it in unscaled units. Example: owner X 200, shape
                    // X 180, scale 2 gives 10.
                    selectedShapes[0].GrabPoint = new PointF((selectedShapes[0].Owner.Location.X - selectedShapes[0].Location.X) / scaleFactor, (selectedShapes[0].Owner.Location.Y - selectedShapes[0].Location.Y) / scaleFactor);
                }

                // Moving an item can leave straight runs of vertexes on the paths tied to its
                // pins. Every path touched by the move is therefore tidied once the drop position
                // is final.
                for (int j = 0; j < selectedShapes.Count; j++)
                {
                    Shape s = selectedShapes[j];
                    if (s is Item)
                    {
                        foreach (Shape input in (s as Item).Inputs)
                        {
                            if ((input as Pin).ConnectedVertex != null)
                            {
                                ((input as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                            }
                        }
                        foreach (Shape output in (s as Item).Outputs)
                        {
                            if ((output as Pin).ConnectedVertex != null)
                            {
                                ((output as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                            }
                        }
                    }
                    else if (s is Vertex)
                    {
                        ((s as Vertex).Owner as Path).RemoveRedundantVertex();
                    }
                    else if (s is Path)
                    {
                        (s as Path).RemoveRedundantVertex();
                    }

                 }

                moving = false;
            }
            // Every gesture ends here. The canvas is repainted, hover mode is restored and each
            // selected shape shows a normal selected border. The main form learns whether an item
            // or path, rather than only pins, vertexes or labels, is selected.
            InvalidateCanvas(Rectangle.Empty);
            engineState = EngineState.FINDING;
            MainForm.mainForm.IsShapeSelected = false;
            foreach (Shape s in this.selectedShapes)
            {
                s.ShapeState = ShapeState.CLICK;
                s.ShapeBorder = ShapeBorder.CLICK;
                if(s is Item || s is Path)
                    MainForm.mainForm.IsShapeSelected = true;
                
            }

        }
        //urci item na kterej se kliklo
        private void canvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click makes the shape under the cursor the only selection and opens its
            // properties. Text shapes open their inline editor, and Action shapes load their code
            // into the code editor.
            DeselectAllShapes();
            if (shapeUnderCursor == null)
                return;

            owner.ShowShapeInPropertyGrid(shapeUnderCursor);
            shapeUnderCursor.ShapeBorder = ShapeBorder.CLICK;
            shapeUnderCursor.ShapeState = ShapeState.CLICK;
            selectedShapes.Add(shapeUnderCursor);
            owner.ShowDock("Properties");
            if(shapeUnderCursor is Text)
            {
                (shapeUnderCursor as Text).showTextBox();
            }
            else if(shapeUnderCursor is Action)
            {
                owner.setCodeToCodeEditor(shapeUnderCursor as Action);
                owner.ShowDock("CodeEditor");
            }

        }
        //kliklo se a item pod mysi se vypise do property editoru
        private void canvas_MouseClick(object sender, MouseEventArgs e)
        {
            // Left click shows the hovered shape, or null on empty canvas, in the property grid.
            // The code editor is loaded for an Action and cleared for anything else.
            if(e.Button == MouseButtons.Left)
            {
                owner.ShowShapeInPropertyGrid(shapeUnderCursor);

                if (shapeUnderCursor is Action)
                {
                    owner.setCodeToCodeEditor(shapeUnderCursor as Action);
                }
                else
                {
                    owner.setCodeToCodeEditor(null);
                }                
            }
            else if(e.Button == MouseButtons.Right && shapeUnderCursor != null)
            {
                // Right click builds a fresh context menu from the shape's own item list and shows
                // it where the click happened.
                mainCM = new ContextMenu(shapeUnderCursor.ContextMenuItem.ToArray());
                mainCM.Show(canvas, e.Location);
            }
        }
        //ulozi si hodnotu sipecky u mysi kdyz s ni hejbem
        private void canvas_MouseWheel(object sender, MouseEventArgs e)
        {
            float delta;
            // Each notch scrolls by 20 scaled pixels, in the direction opposite to the wheel
            // delta. Shift scrolls horizontally, Ctrl zooms around the cursor except while
            // dragging, and a plain wheel scrolls vertically.
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                delta = (e.Delta > 0) ? (-20 * scaleFactor) : (20 * scaleFactor);

                // A step that would pass either end of the scroll range is dropped entirely rather
                // than clamped. Example: value 10 with a step of -20 would give -10, so the view
                // does not move.
                if (canvas.HorizontalScroll.Value + delta >= canvas.HorizontalScroll.Minimum && canvas.HorizontalScroll.Value + delta <= canvas.HorizontalScroll.Maximum)
                    canvas.AutoScrollPosition = new Point(canvas.HorizontalScroll.Value + (int)delta, canvas.VerticalScroll.Value);
            }
            else if ((Control.ModifierKeys & Keys.Control) != 0 && engineState != EngineState.MOVEING)
            {
                    Zoom(e.Location, e.Delta);
            }
            else
            {
                // Vertical scrolling uses the same step size and the same range rule as the Shift
                // branch.
                delta = (e.Delta > 0) ? (-20 * scaleFactor) : (20 * scaleFactor);

                if (canvas.VerticalScroll.Value + delta >= canvas.VerticalScroll.Minimum && canvas.VerticalScroll.Value + delta <= canvas.VerticalScroll.Maximum)
                    canvas.AutoScrollPosition = new Point(canvas.HorizontalScroll.Value, canvas.VerticalScroll.Value + (int)delta);
            }
        }
        #endregion

        #region Zoom
        //zoom tlacitkama v medzitku
        public void Zoom(int delta)
        {
            // Button zoom picks its anchor from half of the owner's size times scaleFactor,
            // shifted by the current scroll position, then zooms around that point like a wheel
            // zoom.
            Zoom(new Point(canvas.AutoScrollPosition.X + (int)((owner.Size.Width / 2) * scaleFactor),
               canvas.AutoScrollPosition.Y + (int)((owner.Size.Height / 2) * scaleFactor)),
               delta
            );
        }
        //zoom scrolem
        public void Zoom(Point e, int delta)
        {
            
            // Each call changes scaleFactor by 0.2. Zooming out stops once the factor is 0.4 or
            // less, and zooming in stops once it reaches 5.
            oldScaleFactor = scaleFactor;
            double locX, locY;
            if (delta <= 0)
            {
                if (scaleFactor <= 0.4f)
                    return;
                else
                {
                    // locX/locY is the content point under the anchor in unscaled units, measured
                    // before the factor changes.
                    locX = (e.X - canvas.AutoScrollPosition.X) / scaleFactor;
                    locY = (e.Y - canvas.AutoScrollPosition.Y) / scaleFactor;
                    scaleFactor -= 0.2f;
                }
                    
            }
                
            else
            {
              if (scaleFactor >= 5)
                    return;
                else
                {
                    locX = (e.X - canvas.AutoScrollPosition.X) / scaleFactor;
                    locY = (e.Y - canvas.AutoScrollPosition.Y) / scaleFactor;
                    scaleFactor += 0.2f;
                }
            }

            double newX, newY;
            newX = (e.X - canvas.AutoScrollPosition.X) / scaleFactor;
            newY = (e.Y - canvas.AutoScrollPosition.Y) / scaleFactor;
            // The scroll is shifted so the same unscaled point stays under the anchor. Example:
            // anchor at 100 with no scroll, zoom from 1 to 1.2: new is 83.33 and the offset is
            // (100-83.33)*1.2 = 20, so content 120 (100*1.2) is now under the anchor.
            int offsetX = (int)((locX - newX) * scaleFactor);
            int offsetY = (int)((locY - newY) * scaleFactor);
            
            // The scroll area grows and shrinks with the zoom. It is set before the scroll is
            // adjusted, so the new position can fit in the new range.
            Size cSize = new Size((int)Math.Round(cDefSize.Width * scaleFactor), (int)Math.Round(cDefSize.Height * scaleFactor));
            canvas.AutoScrollMinSize = cSize;

            // Shapes are scaled by the ratio, for example 1.2/1.0, because their sizes are already
            // at the old zoom.
            foreach (Shape s in data.ShapeList)
            {
                s.ScaleShape(scaleFactor/oldScaleFactor);                                
            }

            InvalidateCanvas(Rectangle.Empty);

            
            // Each axis is adjusted separately, and only if the target stays within that
            // scrollbar's range; otherwise that axis keeps its position.
            if (canvas.HorizontalScroll.Value + offsetX >= canvas.HorizontalScroll.Minimum && canvas.HorizontalScroll.Value + offsetX <= canvas.HorizontalScroll.Maximum)
                canvas.AutoScrollPosition = new Point(canvas.HorizontalScroll.Value + offsetX, canvas.VerticalScroll.Value);
            
            if (canvas.VerticalScroll.Value + offsetY >= canvas.VerticalScroll.Minimum && canvas.VerticalScroll.Value + offsetY <= canvas.VerticalScroll.Maximum)
                canvas.AutoScrollPosition = new Point(canvas.HorizontalScroll.Value, canvas.VerticalScroll.Value + offsetY);
           
        }
        #endregion
        #region KeyEvents

        //key eventy
        private void canvas_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts need Ctrl alone; Control.ModifierKeys must equal Keys.Control exactly.
            // Select All takes every enabled vertex of each path, then the path itself, and every
            // other shape.
            if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.A)//---SELECT ALL
            {
                DeselectAllShapes();
                foreach (Shape s in data.ShapeList)
                {
                    if (s is Path)
                    {
                        foreach (Shape v in (s as Path).Vertexes)
                        {
                            if(((v as Vertex).ShapeState & ShapeState.DISABLE) == 0)
                            {
                                selectedShapes.Add(v);
                                v.ShapeBorder = ShapeBorder.CLICK;
                                v.ShapeState = ShapeState.CLICK;
                            }
                            
                        }
                        if (!selectedShapes.Contains(s))
                            selectedShapes.Add(s);
                    }
                    else
                        selectedShapes.Add(s);

                    s.ShapeBorder = ShapeBorder.CLICK;
                    s.ShapeState = ShapeState.CLICK;
                }


            }else if(Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.C)
            {
                // Ctrl+V pastes at the mouse position. After the shortcut, the loop below still
                // runs over the new selection, but it only reacts to plain keys.
                CopyShapes();
            }else if(Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.V)
            {
                PasteShapes(true);
            }


            // The pressed key is applied to each selected shape in turn. A Text shape in edit mode
            // stops the loop so the key stays with its text box.
            for (int i = 0; i < selectedShapes.Count; i++)
            {
                Shape s = selectedShapes[i];
                if (s is Text && (s as Text).isEditing)
                    break;
                if ((s is Item) || (s is Label))
                {
                    // KeyData includes modifiers, so these cases match only unmodified keys.
                    switch (e.KeyData) {

                        // Arrow keys nudge by 5 scaled pixels. GrabPoint moves 5 unscaled units
                        // the other way, and paths tied to the item's pins are tidied as after a
                        // mouse move.
                        case Keys.Right:
                            s.Location = new PointF(s.Location.X + 5 * scaleFactor, s.Location.Y);
                            s.GrabPoint = PointF.Subtract(s.GrabPoint, new SizeF(5, 0));
                            if (s is Item)
                            {
                                foreach (Shape input in (s as Item).Inputs)
                                {
                                    if ((input as Pin).ConnectedVertex != null)
                                    {
                                        ((input as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                                foreach (Shape output in (s as Item).Outputs)
                                {
                                    if ((output as Pin).ConnectedVertex != null)
                                    {
                                        ((output as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                            }
                            break;
                        case Keys.Left:
                            s.Location = new PointF(s.Location.X - 5 * scaleFactor, s.Location.Y);
                            s.GrabPoint = PointF.Add(s.GrabPoint, new SizeF(5, 0));
                            if (s is Item)
                            {
                                foreach (Shape input in (s as Item).Inputs)
                                {
                                    if ((input as Pin).ConnectedVertex != null)
                                    {
                                        ((input as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                                foreach (Shape output in (s as Item).Outputs)
                                {
                                    if ((output as Pin).ConnectedVertex != null)
                                    {
                                        ((output as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                            }
                            break;
                        case Keys.Up:
                            s.Location = new PointF(s.Location.X, s.Location.Y - 5 * scaleFactor);
                            s.GrabPoint = PointF.Add(s.GrabPoint, new SizeF(0, 5));
                            if (s is Item)
                            {
                                foreach (Shape input in (s as Item).Inputs)
                                {
                                    if ((input as Pin).ConnectedVertex != null)
                                    {
                                        ((input as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                                foreach (Shape output in (s as Item).Outputs)
                                {
                                    if ((output as Pin).ConnectedVertex != null)
                                    {
                                        ((output as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                            }
                            break;
                        case Keys.Down:
                            s.Location = new PointF(s.Location.X, s.Location.Y + 5 * scaleFactor);
                            s.GrabPoint = PointF.Subtract(s.GrabPoint, new SizeF(0, 5));
                            if (s is Item)
                            {
                                foreach (Shape input in(s as Item).Inputs)
                                {
                                    if ((input as Pin).ConnectedVertex != null)
                                    {
                                        ((input as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                                foreach (Shape output in (s as Item).Outputs)
                                {
                                    if ((output as Pin).ConnectedVertex != null)
                                    {
                                        ((output as Pin).ConnectedVertex.Owner as Path).RemoveRedundantVertex();
                                    }
                                }
                            }
                            break;
                        // Return always shows selectedShapes[0], not the current shape, so with
                        // many items selected the same shape is shown repeatedly.
                        case Keys.Return:
                            Shape item;
                            item = selectedShapes[0];
                            owner.ShowShapeInPropertyGrid(item);
                            owner.ShowDock("Properties");

                            break;
                        case Keys.Delete:
                            if (s is Label)
                            {//set the label hide in the shape
                                if (s.Owner != null)
                                    (s.Owner as Item).HideLabel = true;
                                // Deleting a label only hides it on its owner item; the label
                                // stays in the chart. The loop steps back so the shape after it
                                // is not skipped.
                                selectedShapes.Remove(s);
                                i--;
                            }
                            else
                            {
                                // Removing from ShapeList while looping over selectedShapes is allowed;
                                // selectedShapes itself is not changed here.
                                data.ShapeList.Remove(s);
                                s.Remove();
                            }
                            break;
                    }
                }
                else if(s is Pin)
                {
                    Pin p = (Pin)s;
                    switch(e.KeyData)
                    {
                        // Only floating pins move, sideways by 5 scaled pixels through RLocation;
                        // fixed pins ignore arrows.
                        case Keys.Right:
                            if (p.Floating)
                                p.RLocation = new PointF(p.Location.X + 5 * scaleFactor, p.Location.Y);
                            break;
                        case Keys.Left:
                            if (p.Floating)
                                p.RLocation = new PointF(p.Location.X - 5 * scaleFactor, p.Location.Y);
                            break;
                        // A pin is deleted only while its item has more pins of that kind than its
                        // minimum. The item's MinSize then follows the pin count: width =
                        // max((max(inputs, outputs) - 1) * 10, 10), height 5. Example: 3 inputs
                        // and 2 outputs left gives a minimum of (20, 5).
                        case Keys.Delete:
                            if (p.PinType == PinType.INPUT)
                            {
                                if ((p.Owner as Item).Inputs.Count > (p.Owner as Item).MinInputs)
                                {
                                    (p.Owner as Item).Inputs.Remove(p);
                                    (p.Owner as Item).MinSize = new SizeF(Math.Max((Math.Max((p.Owner as Item).Inputs.Count, (p.Owner as Item).Outputs.Count) - 1) * 10, 10), 5);
                                    p.Remove();
                                }
                            }
                            else
                            {
                                if((p.Owner as Item).Outputs.Count > (p.Owner as Item).MinOutputs)
                                {
                                    (p.Owner as Item).Outputs.Remove(p);
                                    (p.Owner as Item).MinSize = new SizeF(Math.Max((Math.Max((p.Owner as Item).Inputs.Count, (p.Owner as Item).Outputs.Count) - 1) * 10, 10), 5);
                                    p.Remove();
                                }
                            }
                            break;
                        case Keys.Return:
                            owner.ShowShapeInPropertyGrid(p);
                            owner.ShowDock("Properties");
                            break;
                    }
                }
                else if(s is Path)
                {
                    // Paths are deleted outright with Delete, and Return opens their properties.
                    if(e.KeyData == Keys.Delete)
                    {
                        data.ShapeList.Remove(s);
                        s.Remove();
                    }
                    else if(e.KeyData == Keys.Return)
                    {
                        owner.ShowShapeInPropertyGrid(s);
                        owner.ShowDock("Properties");
                    }
                }
                
            }
        }
        #endregion
        #region ModifData
        //clones shapes to interlocal FIFO, for example copy/paste
        internal void CopyShapes()
        {
            // With nothing selected, the clipboard keeps its previous content.
            if (selectedShapes.Count == 0)
                return;

            shapeToClone.Clear();
            MainForm.mainForm.IsShapeCopied = false;
            
            //clone selected shapes, without vertexes, labels, pins and actions
            foreach (Shape s in this.selectedShapes)
            {
                // Vertexes, pins, labels and actions are never copied as separate shapes; only the
                // remaining kinds of selected shape are stored. IsShapeCopied turns true only if
                // at least one shape was kept.
                if (s is Vertex || s is Pin || s is Label || s is Action)
                    continue;
                this.shapeToClone.Add(s);
                MainForm.mainForm.IsShapeCopied = true;
            }

            
        }
        internal void PasteShapes(bool onMouse)
        {
            // Paste uses the mouse position relative to the active document, which the next
            // overload treats as a client point.
            PasteShapes(onMouse, new Point(MainForm.mainForm.getActiveDocument().PointToClient(Control.MousePosition).X, MainForm.mainForm.getActiveDocument().PointToClient(Control.MousePosition).Y));
        }
        internal void PasteShapes(bool onMouse, Point po)
        {
            // The selection is cleared even when there is nothing to paste.
            DeselectAllShapes();
            if (shapeToClone.Count == 0)
                return;
            //shapes are pasted on location of mouse if param is true or  static on location
            float diffX = 0;
            float diffY = 0;
            // Maps each copied shape's or pin's old Hash to the fresh id its clone receives, so
            // pasted paths and Goto targets can be pointed at the clones instead of the originals.
            Dictionary<int, int> newInputsHash = new Dictionary<int, int>();
            newInputsHash.Clear();

            // When pasting at the mouse, the top-left of the bounds of all copied outlines is
            // moved to the mouse point. The offset is corrected for scrolling, divided by
            // scaleFactor and snapped. Without onMouse the offset is 0 and clones land on the
            // originals.
            if (onMouse)
            {
                using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    foreach (Shape s in shapeToClone)
                    {
                        gp.AddPath(s.ShapeProfile, false);
                    }
                    diffX = (gp.GetBounds().Location.X - po.X) + this.canvas.AutoScrollPosition.X;
                    diffY = (gp.GetBounds().Location.Y - po.Y) + this.canvas.AutoScrollPosition.Y;
                    diffX = SnapToGrid(diffX / scaleFactor, scaleFactor);
                    diffY = SnapToGrid(diffY / scaleFactor, scaleFactor);
                }
            }
                foreach (Shape s in this.shapeToClone)
                {
                    if (s is Path)
                    {
                        //this is neccessary to avoid pasting disconnected pathes
                        Path ssp = s as Path;
                        // A path with no ends is skipped. A path with one end is kept only if that
                        // end has a destination or its owner was copied. A path with two ends is
                        // kept only if the shapes at both ends are among the copied shapes.
                        if (ssp.PathEnds.Count == 0)
                            continue;
                        if (ssp.PathEnds.Count == 1)
                        {
                            if (ssp.DestinationShape(ssp.PathEnds[0]) == null && !shapeToClone.Contains(ssp.PathEnds[0].Owner))
                            {
                                continue;
                            }
                        }
                        else if (ssp.PathEnds.Count == 2)
                        {
                            if (!shapeToClone.Contains(ssp.DestinationShape(ssp.PathEnds[0])) || !shapeToClone.Contains(ssp.DestinationShape(ssp.PathEnds[1])))
                            {
                                continue;
                            }
                        }

                    }
                    // The clone is offset by shifting its location, or for paths each vertex
                    // point, before it is scaled to the current zoom.
                    Shape sh = s.Clone();
                    if (sh != null)
                    {
                        if (sh is Path)
                        {
                            for (int vpi = 0; vpi < (sh as Path).VertexPoints.Length; vpi++)
                            {
                                (sh as Path).VertexPoints[vpi] = new PointF((sh as Path).VertexPoints[vpi].X - diffX, (sh as Path).VertexPoints[vpi].Y - diffY);
                            }

                        }
                        else
                        {
                            sh.Location = new PointF(sh.Location.X - diffX, sh.Location.Y - diffY);
                        }

                        // Numbered kinds get a fresh unique tag by class name. Other kinds,
                        // Transition and Text among them, keep the tag they were cloned with.
                        switch (sh.GetType().Name)
                        {
                            case "Step":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "STEP"), this.data.ShapeList);
                                break;
                            case "Goto":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "GOTO"), this.data.ShapeList);
                                break;
                            case "KonvD":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "KONVD"), this.data.ShapeList);
                                break;
                            case "KonvS":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "KONVS"), this.data.ShapeList);
                                break;
                            case "DivD":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "DIVD"), this.data.ShapeList);
                                break;
                            case "DivS":
                                sh.Tag = GetShapeName(chartSettingsParser.getTagPrefix(this.data.TargetDevice, "DIVS"), this.data.ShapeList);
                                break;
                        }
                        this.data.ShapeList.Add(sh);
                        this.selectedShapes.Add(sh);
                        if (onMouse)
                        {
                            sh.ShapeBorder = ShapeBorder.CLICK;
                            sh.ShapeState = ShapeState.CLICK;
                        }

                        sh.Invalidate += new PaintHandler(this.InvalidateCanvas);
                        sh.AttributeChanged += new ChangedHandler(this.AttributeChanged);

                        // The clone is scaled from its placed position to the current zoom, like
                        // newly dropped shapes.
                        sh.ScaleShape(scaleFactor);

                        if (!(sh is Path))
                        {
                            try
                            {
                                // Shape.id is a shared counter. Each clone and each of its pins
                                // gets the next id, and the old-to-new pairing is recorded. A
                                // repeated old hash makes Dictionary.Add throw; the message below
                                // is shown and the later pins keep their old ids.
                                Shape.id++;
                                newInputsHash.Add(sh.Hash, Shape.id);

                                sh.Hash = Shape.id;

                                if (sh is Item)
                                {
                                    foreach (Pin inp in (sh as Item).Inputs)
                                    {
                                        Shape.id++;
                                        newInputsHash.Add(inp.Hash, Shape.id);

                                        inp.Hash = Shape.id;
                                    }
                                    foreach (Pin inp in (sh as Item).Outputs)
                                    {
                                        Shape.id++;
                                        newInputsHash.Add(inp.Hash, Shape.id);

                                        inp.Hash = Shape.id;
                                    }
                                }
                            }catch(Exception ex)
                            {
                                // The paste goes on after this message; shapes already added stay
                                // in the chart.
                                MessageBox.Show("Copy failed! Please report this problem to chart.support@mail.example, with description of steps to reprodice. Thanks." + ex.Message);
                            }
                        }
 
                    }
                }

                // Path end ids are remapped before RefreshReference so the pasted paths connect to
                // the pasted pins, not the original ones.
                foreach (Shape ish in selectedShapes)
                {
                if (ish is Path)
                {
                    for (int pc = 0; pc < (ish as Path).pathEndsHash.Count; pc++)
                    {
                        int end = (ish as Path).pathEndsHash[pc];
                        if (newInputsHash.ContainsKey(end))
                        {
                            (ish as Path).pathEndsHash[pc] = newInputsHash[end];
                        }
                    }
                }
                ish.RefreshReference(this.data);
                // A pasted Goto whose target was pasted with it is retargeted to that target's
                // clone, looked up by the new id among the chart's top-level shapes.
                if (ish is Goto)
                {
                    if ((ish as Goto).Target != null)
                    {
                        int k = ((ish as Goto).Target as Item).Hash;
                        if (newInputsHash.ContainsKey(k))
                        {
                            if (k == ((ish as Goto).Target as Item).Hash)
                            {
                                (ish as Goto).Target = GetShape(newInputsHash[k], this.data.ShapeList);
                            }
                        }
                    }
                }
            }

            // FindAll returns a separate list, so adding vertexes to selectedShapes inside this
            // loop does not break the enumeration.
            foreach (Shape ish in selectedShapes.FindAll(s => s is Path))
            {
                foreach (Vertex v in (ish as Path).Vertexes)
                {
                    if(!(v.ShapeState == ShapeState.DISABLE))
                    {
                        selectedShapes.Add(v);
                        if(onMouse)
                        {
                            v.ShapeBorder = ShapeBorder.CLICK;
                            v.ShapeState = ShapeState.CLICK;
                        }
                        else
                        {
                            v.ShapeBorder = ShapeBorder.CLICK;
                            v.ShapeState = ShapeState.CLICK;
                        }
                    }
                    
                }
            }


            // Ctrl+V ends in hover mode. The right-drag copy calls with false so that its caller
            // can keep dragging in MOVEING.
            if (onMouse)
            {
                moving = false;
                engineState = EngineState.FINDING;
            }
            // The first pasted shape is shown in the property grid and the document takes focus so
            // key shortcuts keep working.
            if (selectedShapes.Count > 0)
            {
                owner.ShowShapeInPropertyGrid(selectedShapes[0]);
                owner.Focus();

                InvalidateCanvas(Rectangle.Empty);
            }
        }
        #endregion

        //vykreslovani
        private void canvas_Paint(object sender, PaintEventArgs e)
        {
            // Shapes are painted in content coordinates; the scroll offset is applied once to the
            // whole Graphics here.
            e.Graphics.TranslateTransform(canvas.AutoScrollPosition.X, canvas.AutoScrollPosition.Y);
            // The grid is drawn only at scale 3 or more.
            if (this.scaleFactor >= 3)
            {
                DrawGrid(e);
            }
            if (this.drawPrintedPages && printViews.Count != 0)
            {
                using (Pen p = new Pen(Color.FromArgb(219, 219, 219), 1))
                {
                    p.DashStyle = DashStyle.DashDot;
                    foreach (SFCEditor.DialogForms.PrintDialog.PrintPageView pageView in this.printViews)
                    {
                        e.Graphics.DrawRectangle(p, new Rectangle((int)(pageView._x * scaleFactor), (int)(pageView._y * scaleFactor), (int)(pageView._width * scaleFactor), (int)(pageView._height * scaleFactor)));
                    }
                }
            }

            // Backwards order draws index 0 last, on top of everything, which matches MouseDown
            // bringing pressed items to index 0.
            for (int i = this.data.ShapeList.Count - 1; i >= 0; i--)
            {
                this.data.ShapeList[i].Paint(e.Graphics, scaleFactor);
            }

            // While an item is being moved or resized, faint lines join it to each other item that
            // lines up with it. Unscaled XML positions are compared so rounding at the current
            // zoom does not matter.
            if ((this.moving || engineState == EngineState.SIZEING) && selectedShapes.Count > 0 && selectedShapes[0] is Item)
            {
                using (Pen p = new Pen(Color.FromArgb(70, Color.LightBlue), 2))
                {
                    foreach (Shape s in this.data.ShapeList)
                    {
                        if (!selectedShapes.Contains(s))
                        {
                            //alignment vertical, horizontal
                            if (s is Item)
                            {
                                // The else-if chain draws at most one guide per item, the first
                                // rule that matches: same left, same top, touching edges, then
                                // same right or bottom.
                                if (s.XML_Location.X == selectedShapes[0].XML_Location.X)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF(selectedShapes[0].XML_Location.X * this.scaleFactor, selectedShapes[0].XML_Location.Y * this.scaleFactor));
                                }
                                else if (s.XML_Location.Y == selectedShapes[0].XML_Location.Y)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF(selectedShapes[0].XML_Location.X * this.scaleFactor, selectedShapes[0].XML_Location.Y * this.scaleFactor));
                                }
                                else if (s.XML_Location.X + s.XML_Size.Width == selectedShapes[0].XML_Location.X)
                                {

                                    e.Graphics.DrawLine(p, new PointF((s.XML_Location.X + s.XML_Size.Width) * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF(selectedShapes[0].XML_Location.X * this.scaleFactor, selectedShapes[0].XML_Location.Y * this.scaleFactor));
                                }
                                else if (s.XML_Location.Y + s.XML_Size.Height == selectedShapes[0].XML_Location.Y)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, (s.XML_Location.Y + s.XML_Size.Height) * this.scaleFactor), new PointF(selectedShapes[0].XML_Location.X * this.scaleFactor, selectedShapes[0].XML_Location.Y * this.scaleFactor));
                                }
                                else if (s.XML_Location.X == selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF((selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width) * this.scaleFactor, (selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height) * this.scaleFactor));
                                }
                                else if (s.XML_Location.Y == selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF((selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width) * this.scaleFactor, (selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height) * this.scaleFactor));
                                }
                                else if (s.XML_Location.X + s.XML_Size.Width == selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width)
                                {

                                    e.Graphics.DrawLine(p, new PointF((s.XML_Location.X + s.XML_Size.Width) * this.scaleFactor, s.XML_Location.Y * this.scaleFactor), new PointF((selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width) * this.scaleFactor, (selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height) * this.scaleFactor));
                                }
                                else if (s.XML_Location.Y + s.XML_Size.Height == selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height)
                                {

                                    e.Graphics.DrawLine(p, new PointF(s.XML_Location.X * this.scaleFactor, (s.XML_Location.Y + s.XML_Size.Height) * this.scaleFactor), new PointF((selectedShapes[0].XML_Location.X + selectedShapes[0].XML_Size.Width) * this.scaleFactor, (selectedShapes[0].XML_Location.Y + selectedShapes[0].XML_Size.Height) * this.scaleFactor));
                                }

                                //alignment path end if possible

                                using (Pen p2 = new Pen(Color.FromArgb(40, Color.Red), 2))
                                {
                                    foreach (Pin o in (s as Item).Outputs)
                                    {
                                        foreach (Pin i in (selectedShapes[0] as Item).Inputs)
                                        {
                                            if (i.PinState == PinState.DISCONNECTED)
                                            {
                                                if (o.XML_Location.X == i.XML_Location.X)
                                                {
                                                    if (o.XML_Location.Y < i.XML_Location.Y)
                                                    {
                                                        e.Graphics.DrawLine(p2, new PointF((o.XML_Location.X + 3) * this.scaleFactor, o.XML_Location.Y * this.scaleFactor), new PointF((i.XML_Location.X + 3) * this.scaleFactor, i.XML_Location.Y * this.scaleFactor));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    foreach (Pin o in (s as Item).Inputs)
                                    {
                                        foreach (Pin i in (selectedShapes[0] as Item).Outputs)
                                        {
                                            if (i.PinState == PinState.DISCONNECTED)
                                            {
                                                if (o.XML_Location.X == i.XML_Location.X)
                                                {
                                                    if (o.XML_Location.Y > i.XML_Location.Y)
                                                    {
                                                        e.Graphics.DrawLine(p2, new PointF((o.XML_Location.X + 3) * this.scaleFactor, o.XML_Location.Y * this.scaleFactor), new PointF((i.XML_Location.X + 3) * this.scaleFactor, i.XML_Location.Y * this.scaleFactor));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The rubber band is drawn last so it stays above the shapes.
            if (selectedRec != RectangleF.Empty)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(80, Color.LightBlue)), Rectangle.Round(selectedRec));
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(45, 150, 184)), Rectangle.Round(selectedRec));
            }

            // Kept so the hit-test methods know at least one paint has happened.
            this.graphics = e.Graphics;

        }
        //draw grid v pozadi
        private void DrawGrid(System.Windows.Forms.PaintEventArgs e)
        {
            // The fast rendering settings apply only inside this container and are undone by
            // EndContainer, so shapes painted later keep the caller's settings.
            GraphicsContainer containerState =  e.Graphics.BeginContainer();
            e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
            e.Graphics.CompositingMode = CompositingMode.SourceCopy;
            e.Graphics.InterpolationMode = InterpolationMode.Low;
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // Horizontal lines every gridSize*scaleFactor pixels from the origin down to the
            // bottom of the clip area in content coordinates; every fifth line is dashed. At scale
            // 3 that is a line every 30 pixels with a dashed one every 150.
            for(int i = 0; (i * this.gridSize * scaleFactor) <= e.ClipRectangle.Bottom - canvas.AutoScrollPosition.Y; i++)
            {
                if(i % 5 == 0) {
                    e.Graphics.DrawLine(this.dashPen, e.ClipRectangle.Left, (i * this.gridSize * scaleFactor), e.ClipRectangle.Right - canvas.AutoScrollPosition.X, (i * this.gridSize * scaleFactor));
                }else
                {
                    e.Graphics.DrawLine(this.dotPen, e.ClipRectangle.Left, (i * this.gridSize * scaleFactor), e.ClipRectangle.Right - canvas.AutoScrollPosition.X, (i * this.gridSize * scaleFactor));
                }
                
            }
            // Vertical lines follow the same spacing and dash rule up to the right side of the
            // clip area.
            for (int i = 0; (i * this.gridSize * scaleFactor) <= e.ClipRectangle.Right - canvas.AutoScrollPosition.X; i++)
            {
                if (i % 5 == 0)
                {
                    e.Graphics.DrawLine(this.dashPen, (i * this.gridSize * scaleFactor), e.ClipRectangle.Top, (i * this.gridSize * scaleFactor), e.ClipRectangle.Bottom - canvas.AutoScrollPosition.Y);
                }
                else
                {
                    e.Graphics.DrawLine(this.dotPen, (i * this.gridSize * scaleFactor), e.ClipRectangle.Top, (i * this.gridSize * scaleFactor), e.ClipRectangle.Bottom - canvas.AutoScrollPosition.Y);
                }

            }

            e.Graphics.EndContainer(containerState);
        }
        //oznaci dokument jako neulozeny po zmene atributu
        internal void AttributeChanged(LogItem li)
        {
            // The switch has only a default case; every change, whatever its attribute, marks the
            // document as unsaved.
            switch (li.Attribute)
            {
                default:
                    break;
            }
            this.owner.isSave = false;
        }
        //znovu vsechno pokresli a nebo jen kousek
        internal void InvalidateCanvas(RectangleF rec)
        {
            // An empty rectangle repaints the whole panel. Otherwise the content rectangle is
            // moved into client space by the scroll offset and widened by 2 pixels so that
            // outlines on its edges are repainted as well.
            if (rec == (RectangleF)Rectangle.Empty)
                canvas.Invalidate();
            else
                canvas.Invalidate(new Rectangle((int)(rec.Left + this.canvas.AutoScrollPosition.X), (int)(rec.Top + this.canvas.AutoScrollPosition.Y), (int)rec.Width + 2, (int)rec.Height + 2));
        }
        //rozhoduje kurzor u mysi
        private Shape ShapeInLocation(PointF location, List<Shape> ls)
        {
            // Hit test used while hovering. It returns the topmost enabled, visible shape at a
            // content point, looking first into children, and sets sizingRec and the cursor when a
            // resize handle of a selected shape is hit.
            if (this.graphics == null)
                return null;

            // The cursor goes back to default on every call, including recursive ones, so it
            // changes only when a handle is found.
            canvas.Cursor = System.Windows.Forms.Cursors.Default;
            foreach (Shape s in ls)
            {
                if (s.ShapeState == ShapeState.DISABLE || s.ShapeState == ShapeState.HIDE)
                    continue;

                Shape sh;
                // Dependent shapes and path vertexes are tested before their parent, so a small
                // child on top of a larger shape wins.
                sh = ShapeInLocation(location, s.DependentShape);
                if (sh != null)
                    return sh;

                if(s is Path)
                {
                    sh = ShapeInLocation(location, (s as Path).Vertexes);
                    if (sh != null)
                        return sh;
                }
                if (s.ShapeArea.Contains(location))
                {
                    // Handles exist only on selected shapes. Each is a 6x6 square centred on a
                    // corner or edge midpoint of the outline bounds. Corners need Sizeable BOTH
                    // and a height of at least 16; edge midpoints need HORIZONTAL or VERTICAL
                    // respectively.
                    if(s.ShapeBorder == ShapeBorder.CLICK)
                    {
                        RectangleF rec = new RectangleF();
                        rec = s.ShapeProfile.GetBounds();

                        if(rec.Height >= 16 && s.Sizeable == Sizeable.BOTH)
                        {//left - rightTop
                            if (new RectangleF(new PointF(rec.Left - 3, rec.Top - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                                sizingRec = 1;
                                return s;
                            }//right - leftTop
                            else if (new RectangleF(new PointF(rec.Right - 3, rec.Top - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                                sizingRec = 3;
                                return s;
                            }//right - leftBottom
                            else if (new RectangleF(new PointF(rec.Right - 3, rec.Bottom - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                                sizingRec = 5;
                                return s;
                            }//left - rightBottom
                            else if (new RectangleF(new PointF(rec.Left - 3, rec.Bottom - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                                sizingRec = 7;
                                return s;
                            }
                        }
                    
                        if (s.Sizeable == Sizeable.HORIZONTAL || s.Sizeable == Sizeable.BOTH)
                        {
                            if (new RectangleF(new PointF(rec.Right - 3, rec.Top + rec.Height / 2 - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeWE;
                                sizingRec = 4;
                                return s;
                            }
                            else if (new RectangleF(new PointF(rec.Left - 3, rec.Bottom - rec.Height / 2 - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeWE;
                                sizingRec = 8;
                                return s;
                            }
                        }

                        if (s.Sizeable == Sizeable.VERTICAL || s.Sizeable == Sizeable.BOTH)
                        {
                            if (new RectangleF(new PointF(rec.Left + rec.Width / 2 - 3, rec.Top - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNS;
                                sizingRec = 2;
                                return s;
                            }
                            else if (new RectangleF(new PointF(rec.Right - rec.Width / 2 - 3, rec.Bottom - 3), new SizeF(6, 6)).Contains(location))
                            {
                                canvas.Cursor = System.Windows.Forms.Cursors.SizeNS;
                                sizingRec = 6;
                                return s;
                            }
                        }

                    }
                    // No handle was hit inside this shape's area, so sizing is off. Paths count as
                    // hit only near their outline (pen 3*scaleFactor wide), pins anywhere in their
                    // area, and other shapes inside their filled outline.
                    sizingRec = 0;
                    if (s is Path)
                    {
                        GraphicsPath p = s.ShapeProfile;
                        if(p.IsOutlineVisible(location, new Pen(Color.Red, 3 * scaleFactor)))
                            return s;
                    }
                    else if (s is Pin)
                    {
                        if (s.ShapeArea.Contains(location))
                            return s;
                    }
                    else if (s.ShapeProfile.IsVisible(location))
                        return s;

                    

                    // The point lies in the item's area but not on its body, so its pins are tried
                    // before moving on to the next shape.
                    if (s is Item)
                    {
                        sh = ShapeInLocation(location, (s as Item).Inputs);
                        if (sh != null)
                        {
                            return sh;
                        }
                        sh = ShapeInLocation(location, (s as Item).Outputs);
                        if (sh != null)
                        {
                            return sh;
                        }
                    }
                    
                }
            }
            return null;
        }
        private void HoverItem(PointF location, List<Shape> ls)
        {
            // Sets the Hover flag on every enabled shape at any depth whose area holds the point
            // and clears it elsewhere. Unlike ShapeInLocation, it does not stop at the first hit.
            if (this.graphics == null)
                return;
            foreach (Shape s in ls)
            {
                if ((s.ShapeState & ShapeState.DISABLE) > 0)
                    continue;
                HoverItem(location, s.DependentShape);

                if (s is Item)
                {
                    HoverItem(location, (s as Item).Inputs);
                    HoverItem(location, (s as Item).Outputs);
                }else if(s is Path)
                {
                    HoverItem(location, (s as Path).Vertexes);
                }
                if (s.ShapeArea.Contains(location))
                {
                    
                    // Paths count as hovered only near their outline, not anywhere in their
                    // bounding area.
                    if(!(s is Path) || (s as Path).ShapeProfile.IsOutlineVisible(location, new Pen(Color.Red, 3 * scaleFactor)))
                    {
                        s.Hover = true;
                        hoveredShapes.Add(s);
                    }
                    
                }
                else
                {
                    s.Hover = false;
                    hoveredShapes.Remove(s);
                }
            }
        }
        private Pin FindConnectionPin(PointF location, List<Shape> ls, Vertex v)
        {
            // The path's existing first end decides which pins fit. If there is no end yet, any
            // pin fits; if the end is an input, only outputs fit; otherwise only inputs.
            Pin connectionEnd = (v.Owner as Path).PathEnds.Count == 0 ? null : (v.Owner as Path).PathEnds[0];
            List<Shape> connectingPins = new List<Shape>();
            foreach (Shape s in ls)
            {
                if (s is Item)
                {
                    if (connectionEnd == null)
                    {
                        connectingPins.AddRange((s as Item).Outputs);
                        connectingPins.AddRange((s as Item).Inputs);
                    }
                    else
                    if (connectionEnd.PinType == PinType.INPUT)
                    {
                        connectingPins.AddRange((s as Item).Outputs);
                    }
                    else
                    {
                        connectingPins.AddRange((s as Item).Inputs);
                    }


                }
            }
            Shape p = null;


            // A candidate must be free, under the point, and (when the path has an end) on a
            // different item from that end. All other candidates lose their hover flag. If several
            // match, the last one in list order is returned; with none, the result is null.
            foreach (Shape s in connectingPins)
            {

                if ((s as Pin).PinState == PinState.DISCONNECTED && s.ShapeArea.Contains(location) && connectionEnd == null)
                {
                    p = s;
                    s.Hover = true;
                }
                else if ((s as Pin).PinState == PinState.DISCONNECTED && s.ShapeArea.Contains(location) && !s.Owner.Equals(connectionEnd.Owner))
                {
                    p = s;
                    s.Hover = true;
                }
                else
                {
                    s.Hover = false;
                }
            }

            return (Pin)p;
        }
        //vyber polozky urceny rectangulem
        private void SelectShapeInRec(RectangleF r)
        {
            // A vertex counts when the rectangle touches its bounds: enabled vertexes are
            // selected, and its path is added once. Other shapes count when the rectangle touches
            // their outline bounds.
            DeselectAllShapes();
            /*
             * Iterate all shape in chart shape list
             * Check if input rectangle intersect with current shape
             */
            foreach (Shape s in this.data.ShapeList)
            {
                if (s is Path)
                {
                    foreach (Shape v in (s as Path).Vertexes)
                    {
                        if ((r.IntersectsWith(v.ShapeProfile.GetBounds())))
                        {
                            if(!((v as Vertex).ShapeState == ShapeState.DISABLE))
                            {
                                selectedShapes.Add(v);
                                v.ShapeBorder = ShapeBorder.CLICK;
                                v.ShapeState = ShapeState.CLICK;
                            }
                            if (!selectedShapes.Contains(s))
                                selectedShapes.Add(s);
                        }
                    }
                    continue;
                }
                if (r.IntersectsWith(s.ShapeProfile.GetBounds()))
                {
                    selectedShapes.Add(s);
                    s.ShapeBorder = ShapeBorder.CLICK;
                    s.ShapeState = ShapeState.CLICK;
                }
            }
        }
        //zaokrouhleni na snap
        public PointF SnapToGrid(PointF location)
        {
            // Snaps to the nearest multiple of 5*scaleFactor, rounding ties down, then rounds to
            // whole pixels. Example at scale 1: 13 gives 15 and 12 gives 10; at scale 1.2 the step
            // is 6, so 40 gives 42. With a negative value the remainder is negative, so it moves
            // toward zero.
            float sG = this.gridSize/2 * scaleFactor;
            float locX, locY;
            double dX = location.X % sG;
            double dY = location.Y % sG;

            if (dX > (sG / 2))
                locX = (float)Math.Round(location.X + (sG - dX), 0);
            else
                locX = (float)Math.Round(location.X - dX, 0);

            if (dY > (sG / 2))
                locY = (float)Math.Round(location.Y + (sG - dY), 0);
            else
                locY = (float)Math.Round(location.Y - dY, 0);

            return new PointF(locX, locY);
        }

        public static float SnapToGrid(float f, float scaleFactor)
        {
            // Same snapping on one value, with the step written as 5*scaleFactor; it is used for
            // offsets and sizes in the resize code.
            float sG = 5 * scaleFactor;
            float loc;
            double d = f % sG;

            if (d > (sG / 2))
                loc = (float)(f + (sG - d));
            else
                loc = (float)(f - d);

            return (float)Math.Round(loc, 0);
        }
        //odselectuje vsechny vybrane polozky
        internal void DeselectAllShapes()
        {
            // Every selected shape loses its selection look and state. Any inline text editor is
            // closed so its edit is not left open on an unselected shape.
            foreach (Shape s in this.selectedShapes)
            {
                s.ShapeBorder = ShapeBorder.NONE;
                s.ShapeState = ShapeState.NONE;
                if (s is Text && (s as Text).isEditing)
                {
                    (s as Text).closeTextBox();
                }
            }
            this.selectedShapes.Clear();
        }
        //returns first unused name made of prefix and counter
        public static string GetShapeName (string name, List<Shape> shapes)
        {
            // Tries the prefix with counter 0, 1, 2 and so on until no shape's Tag equals the
            // result. Example: with tags P0 and P1 present, prefix P gives P2. Every shape in the
            // list must have a non-null Tag.
            int counter = 0;
            string result;
            do
            {
                result = name + counter.ToString();
                counter++;
            } while (shapes.Exists(s => { if (s.Tag.Equals(result)) { return true; } else { return false; } }));

            return result;
        }
        //returns shape by id hashed
        public static Shape GetShape(int hash, List<Shape> shapes)
        {
            // Searches only the top level of the list, and returns the first shape whose
            // CompareHash matches or null.
            foreach(Shape s in shapes)
            {
                if (s.CompareHash(hash))
                    return s;
            }
            return null;
        }
        //returns shape pin by id hashed
        public static Shape GetShapePin (int hash, List<Shape> shapes)
        {
            // Searches the input pins, then the output pins, of each top-level item, and returns
            // the first match or null.
            foreach(Shape s in shapes)
            {
                if(s is Item)
                {
                    foreach(Shape p in (s as Item).Inputs)
                    {
                        if (p.CompareHash(hash))
                            return p;
                    }
                    foreach(Shape p in (s as Item).Outputs)
                    {
                        if (p.CompareHash(hash))
                            return p;
                    }
                }
            }
            return null;
        }

        internal void setCursor(Cursor c)
        {
            // Assigns only on change, since MouseMove calls this on every move while connecting.
            if (canvas.Cursor != c)
            {
                canvas.Cursor = c;
            }
        }
    }
}
