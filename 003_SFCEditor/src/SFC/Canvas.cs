/*
 * Turns a double-buffered WinForms panel into an interactive SFC diagram editor: it hooks the
 * panel's mouse, drag-and-drop and paint events and edits the shape list held in the static Data.
 * MouseDown looks at what is under the pointer and picks a mode in Active, along with the current
 * selection in aItem, aPath or aPin. MouseMove then moves, sizes, connects or draws a rubber band
 * according to that mode, and MouseUp finishes the action. Shape geometry is kept in logical grid
 * units that _rezolution scales to pixels. Projects are written and read with BinaryFormatter, and
 * reading only accepts the types that ProjectBinder lets through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SFC
{
    class Canvas
    {
        /// <summary>
        /// Pixels per logical unit. It is static so the static conversion helpers can use it
        /// without an instance; with the value 2, logical point 10 is drawn at pixel 20.
        /// </summary>
        public static int _rezolution = 2;
        /// <summary>
        /// Set to true after a successful Open. Save does not change it here.
        /// </summary>
        public static bool isSaved = true;       

        /// <summary>
        /// Backing delegate for ShowProperties. The class invokes it directly with the item to
        /// show, or with null when nothing is selected.
        /// </summary>
        private PropertiesHandler showProperties;
        /// <summary>
        /// Explicit accessors forward subscriptions to the private delegate, so only this class can
        /// raise the event.
        /// </summary>
        public event PropertiesHandler ShowProperties
        {
            add
            {
                showProperties += value;
            }
            remove
            {
                showProperties -= value;
            }
        }

        /// <summary>
        /// Backing delegate for CloseWindows. It is invoked at the start of MouseDown and DragDrop,
        /// before the canvas handles the click or drop.
        /// </summary>
        private CloseWindowHandler closeWindows;
        public event CloseWindowHandler CloseWindows
        {
            add
            {
                closeWindows += value;
            }
            remove
            {
                closeWindows -= value;
            }
        }

        /// <summary>
        /// Static so other code can reach the panel through the class. Each Canvas constructor
        /// overwrites it with its own panel.
        /// </summary>
        public static DoubleBufferPanel _canvas;
        /// <summary>
        /// Current selection of items. Path vertices go in here too while they are being dragged.
        /// aItem[0] is the item used for sizing, for Return and for the properties panel.
        /// </summary>
        public List<Item> aItem = new List<Item>();
        /// <summary>
        /// Paths selected by clicking or by the rubber band. Delete in PATH mode removes each of
        /// them.
        /// </summary>
        private List<Path> aPath = new List<Path>();
        private List<Vertex> aVertexs = new List<Vertex>();
        /// <summary>
        /// The project's shape list. It is created by the constructor and replaced wholesale by
        /// Open, and Save writes it out as a single object graph.
        /// </summary>
        public static AppData Data;     
        Form MainForm;
        /// <summary>
        /// The pin pressed in PIN mode. DeactiveAllPins resets its border and sets it back to null.
        /// </summary>
        Pin aPin;
        /// <summary>
        /// The shape currently under the pointer, tracked by Hover. MouseMove reads it to preview a
        /// connection while a path end is dragged.
        /// </summary>
        Shape hoverShape;
        /// <summary>
        /// The rubber-band rectangle. It is created on MouseDown over empty space and read by Paint
        /// and ActivateSelectedShapes.
        /// </summary>
        Selection selection;

        /// <summary>
        /// The interaction mode. MouseDown, DragDrop and the rubber-band result set it, and
        /// MouseMove, MouseUp and KeyPress switch on it.
        /// </summary>
        Enumerators.Active Active = Enumerators.Active.NONE;

        /// <summary>
        /// Shows a message box and returns false if the write fails, so the caller can tell whether
        /// the project was saved.
        /// </summary>
        internal Boolean Save(String path)
        {
            try
            {
                // FileMode.Create truncates an existing file, so the whole Data graph replaces its
                // previous contents.
                Stream stream = new FileStream(path, FileMode.Create);//nyitás
                IFormatter _formatter = new BinaryFormatter();
                _formatter.Serialize(stream, Data);
                stream.Close();
                return true;
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder gets a short message. Every other failure falls through to the
                // general handler below, which shows the full exception text.
                MessageBox.Show("Directory not found! " + path, "Erorr", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erorr in saveing " + path + " project! \n\n" + ex.ToString(), "Erorr", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// On success Data is replaced and isSaved is set. On any failure, including a type refused
        /// by the binder, a message is shown, false is returned and the old Data is kept.
        /// </summary>
        internal Boolean Open(String path)
        {
            try
            {
                Stream stream = new FileStream(path, FileMode.Open);
                IFormatter _formatter = new BinaryFormatter();
                // The binder has to be attached before Deserialize, so that every type name in the
                // stream is checked by ProjectBinder.BindToType first.
                _formatter.Binder = new ProjectBinder();
                Data = (AppData)_formatter.Deserialize(stream);
                stream.Close();
                isSaved = true;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erorr in opening " + path + " project! \n\n" + ex.ToString(), "Erorr", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Data is created before the handlers are wired, so the first Paint already has a shape
        /// list to iterate.
        /// </summary>
        public Canvas(DoubleBufferPanel canvas, Form mainForm)
        {
            Data = new AppData();
            _canvas = canvas;
            MainForm = mainForm;
            InitializeCanvas();
        }

        /// <summary>
        /// Each call adds another subscription for every handler. CloseProject removes one of each,
        /// so the two are meant to be called in pairs.
        /// </summary>
        public void InitializeCanvas()
        {
            _canvas.BackColor = Color.White;
            _canvas.Visible = true;
            _canvas.AllowDrop = true;

            _canvas.DragDrop += new System.Windows.Forms.DragEventHandler(this._canvas_DragDrop);
            _canvas.DragEnter += new System.Windows.Forms.DragEventHandler(this._canvas_DragEnter);
            _canvas.Paint += new System.Windows.Forms.PaintEventHandler(this._canvas_Paint);
            _canvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this._canvas_MouseDown);
            _canvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this._canvas_MouseMove);
            _canvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this._canvas_MouseUp);
            _canvas.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._canvas_MouseDoubleClick);
        }

        /// <summary>
        /// Double-clicking a shape opens its editor. Double-clicking empty space creates a new
        /// label at that point.
        /// </summary>
        private void _canvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Shape tmp = ShapeInLocation(e.Location);
            if (tmp != null)
            {
                switch (tmp.ShapeType)
                {
                    case Enumerators.ShapeType.ITEM:
                        Item t = tmp as Item;
                        // Items whose Properties flag is false ignore the double-click.
                        if (t.Properties == true)//megnézi hogy a propertijben beálitotott e a változtathatóságot
                        {
                            DeactiveAllShapes();
                            // A label is edited in place. It becomes the only selected item and
                            // its text is cleared, instead of being sent to the properties panel.
                            if (t.ItemType == Enumerators.ItemType.LABEL)//ha LABEL énakkor true
                            {
                                aItem.Add(t);
                                Label l = t as Label;
                                l.Text = "";
                            }
                            else showProperties(t);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Fakes a drop of "LABEL". The offsets added here (28 and 79 plus the form
                // location) are the same ones _canvas_DragDrop subtracts, so the label lands at
                // the clicked pixel after conversion to logical units and snapping.
                _canvas_DragDrop(null, new System.Windows.Forms.DragEventArgs(new DataObject("LABEL"),
                    (int)DragDropEffects.Copy, AttachToGrid(new Point(e.X + 28 + MainForm.Location.X, e.Y + MainForm.Location.Y + 79)).X,
                    AttachToGrid(new Point(e.X + 28 + MainForm.Location.X, e.Y + MainForm.Location.Y + 79)).Y, 
                    DragDropEffects.Copy,DragDropEffects.Move));
            }
        }

        /// <summary>
        /// Ends the action started in MouseDown: items return to CLICK, dragged path ends try to
        /// connect, the rubber band selects shapes, and sizing returns to ITEM mode.
        /// </summary>
        private void _canvas_MouseUp(object sender, MouseEventArgs e)
        {
            switch (Active)
            {
                case Enumerators.Active.ITEM:
                    foreach (Item t in aItem)
                    {
                        t.ItemStatus = Enumerators.ItemStatus.CLICK;
                        t.ShapeBorders = Enumerators.ShapeBorders.CLICK;

                        // For a dragged path end, the owning path first tidies its vertices with
                        // removeRedundantVertex. After that it checks whether the end was released
                        // on a pin.
                        if (t.ItemType == Enumerators.ItemType.VERTEX)//ha a shape Vertex azaz ponat jelent akkor
                        {
                            Vertex v = t as Vertex;
                            v.Owner.removeRedundantVertex(null);

                            // Only a vertex in CONNECT state can attach. If the release point is a
                            // pin, that pin becomes the path's finalPin, and both the pin and the
                            // path are marked connected, with cross references in both directions.
                            if (v.VertexType == Enumerators.VertexType.CONNECT) //ha nem egy ponthoz volt csatlakoztatva, azaz lerakáni szeretnék, csatlakoztatni szeretnék
                            {  //akkor megkeresem a pint ahova le akartam tenni
                                Shape s = ShapeInLocation(e.Location);
                                if (s != null && s.ShapeType == Enumerators.ShapeType.PIN)
                                {
                                    v.Owner.finalPin = s as Pin;//akkor az egesz utonak a final pinje ez lesz
                                    v.Owner.PathStatus = Enumerators.PathStatus.CONNECT;

                                    v.Owner.finalPin.PinStatus = Enumerators.PinStatus.CONNECT;//szoktam és csatlakozik a ponthoz
                                    v.Owner.finalPin.PinBorders = Enumerators.PinBorders.CONNECT;
                                    v.Owner.finalPin.Vertex = v; //igy tudja hogy melyik pinthez melyik vertex csatlakozik
                                    v.Owner.finalPin.Path = v.Owner;
                                    _canvas.Cursor = Cursors.Default;
                                }
                                else if (aItem.Count == 1)
                                {
                                    // Not released on a pin while it is the only selected item, so
                                    // the vertex goes back to DRAG and stays loose where it was
                                    // dropped.
                                    v.VertexType = Enumerators.VertexType.DRAG;
                                }
                            }
                        }
                    }
                    break;
                // The rubber band is hidden and its last area repainted before shapes are picked.
                // Active is set to NONE first, so it stays NONE if nothing falls inside.
                case Enumerators.Active.SELECTION:
                    Active = Enumerators.Active.NONE;
                    selection.Draw = false;
                    selection.InvalidatedSelectionRectangle();

                    ActivateSelectedShapes();
                    break;
                // Sizing ends with the item still selected, so further moves and keys act on it in
                // ITEM mode.
                case Enumerators.Active.SIZEPIN:
                    aItem[0].ItemStatus = Enumerators.ItemStatus.CLICK;
                    aItem[0].ShapeBorders = Enumerators.ShapeBorders.CLICK;
                    Active = Enumerators.Active.ITEM;
                    break;
                // A pressed pin that did not end up connected goes back to NONE. A connected pin
                // keeps its status.
                case Enumerators.Active.PIN:
                    if (aPin.PinStatus != Enumerators.PinStatus.CONNECT) aPin.PinStatus = Enumerators.PinStatus.NONE;
                    break;
                case Enumerators.Active.PATH:
                    break;
            }
        }

        /// <summary>
        /// Applies the current mode to the pointer position, which is converted to logical units
        /// for all geometry below.
        /// </summary>
        private void _canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover runs first, so hoverShape already reflects the current pointer when the vertex
            // connection preview below reads it.
            Hover(e.Location);

            Point p = Px2Point(e.Location);
            switch (Active)
            {
                case Enumerators.Active.ITEM:
                    foreach (Item t in aItem)//végig megy az összes kijelölt araboc
                    {
                        if (t.ItemStatus == Enumerators.ItemStatus.MOVE)
                        {
                            if (t.ItemType != Enumerators.ItemType.VERTEX)
                            {
                                t.ShapeBorders = Enumerators.ShapeBorders.DRAG;
                                // PushPoint is the grab offset recorded on MouseDown. Subtracting
                                // it keeps the item under the same spot of the pointer: with
                                // pointer (62,30) and PushPoint (10,10) the item moves to (52,20),
                                // which snaps to (50,20).
                                t.Location = AttachToGrid(new Point(p.X - t.PushPoint.X, p.Y - t.PushPoint.Y));
                            }
                            else
                            {
                                // A vertex is snapped one unit off the grid. For pointer 13 with
                                // PushPoint 0 the value is 14, which snaps to 15 and ends at 14.
                                // The owning path is then rerouted through the moved vertex.
                                Point po = AttachToGrid(new Point(p.X + 1 - t.PushPoint.X, p.Y + 1 - t.PushPoint.Y));
                                t.Location = new Point(po.X - 1, po.Y - 1);

                                (t as Vertex).Owner.UpdatePath(t as Vertex);
                                // While a loose or connecting end is dragged, the path previews a
                                // connection to the pin under the pointer. When no pin is under
                                // it, null clears the preview.
                                if ((t as Vertex).VertexType == Enumerators.VertexType.DRAG ||
                                    (t as Vertex).VertexType == Enumerators.VertexType.CONNECT)  //ha drag van akkor nem lett lerak, szóval VAGY a végén talal pint
                                {
                                    if (hoverShape != null && hoverShape.ShapeType == Enumerators.ShapeType.PIN)
                                    {
                                        if (hoverShape.ShapeType == Enumerators.ShapeType.PIN)
                                        {
                                            ShapeInLocation(e.Location);
                                            (t as Vertex).Owner.ShowConnect(hoverShape as Pin, t as Vertex);
                                        }
                                    }
                                    else
                                    {
                                        (t as Vertex).Owner.ShowConnect(null, t as Vertex);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case Enumerators.Active.SELECTION:
                    selection.Draw = true;
                    selection.InvalidatedSelectionRectangle();
                    selection.DragPoint = AttachToGrid(p);
                    break;
                case Enumerators.Active.SIZEPIN:
                    // The size is the snapped pointer minus the item's location. For location
                    // (10,20) and pointer (40,35) BOTH gives (30,15), and HORIZONTAL changes only
                    // the width, to 30.
                    if (aItem[0].ItemSizeable == Enumerators.ItemSizeable.BOTH) aItem[0].Size = new Size(AttachToGrid(p).X - aItem[0].Location.X, AttachToGrid(p).Y - aItem[0].Location.Y);
                    else if (aItem[0].ItemSizeable == Enumerators.ItemSizeable.HORIZONTAL) aItem[0].Size = new Size(AttachToGrid(p).X - aItem[0].Location.X, aItem[0].Size.Height);
                    // A separate if rather than an else branch. It only matches VERTICAL, so it
                    // never overrides the two cases above.
                    if (aItem[0].ItemSizeable == Enumerators.ItemSizeable.VERTICAL) aItem[0].Size = new Size(aItem[0].Size.Width, AttachToGrid(p).Y - aItem[0].Location.Y);
                    break;
                case Enumerators.Active.PIN:
                    // Dragging away from a free pin starts a new path from it. The path is added
                    // to the shapes, pin selection ends, and the mode switches to ITEM so that the
                    // following moves drag the path's second vertex.
                    if (aPin.Path == null && aPin.PinStatus == Enumerators.PinStatus.DISCONNECT)
                    {
                        Path path = new Path(aPin);

                        Data.AllShapes.Add(path);
                        DeactiveAllPins();
                        aPath.Add(path);

                        aItem.Add(path.Vertexs[1]);

                        Active = Enumerators.Active.ITEM;
                    }
                    break;
                case Enumerators.Active.PATH:
                    break;
            }
        }

        /// <summary>
        /// Hit-tests the press and picks the mode: an item starts a move, a path is selected, a pin
        /// is pressed, a size handle starts sizing, and empty space starts a rubber band.
        /// </summary>
        private void _canvas_MouseDown(object sender, MouseEventArgs e)
        {
            closeWindows();
            // The pointer in logical units. It is used for grab offsets and for the rubber band
            // origin, while hit tests use the raw pixel location.
            Point location = Px2Point(e.Location);
            Shape tmp = ShapeInLocation(e.Location);

            if (tmp != null)//ha talált shape étet a kattintás helyén
            {
                switch (tmp.ShapeType)
                {
                    case Enumerators.ShapeType.ITEM:
                        DeactiveAllPins();
                        DeactiveAllPath();
                        Active = Enumerators.Active.ITEM;
                        Item t = tmp as Item;
                        t.isActive = true;//megmondja hogy aktivva van e
                        
                        // Pressing an item that is already selected moves the whole group. Each
                        // selected item records its own grab offset, so the group keeps its
                        // layout.
                        if (aItem.Contains(t))//megnézi hogy benne van e az aItemben az aktivan
                        {
                            foreach (Item item in aItem)//ha ugen végig beallitja hogy miden item moveoljon
                            {
                                item.ItemStatus = Enumerators.ItemStatus.MOVE;
                                item.ShapeBorders = Enumerators.ShapeBorders.CLICK;
                                // Grab offset in logical units. A press at (50,30) on an item at
                                // (40,20) stores (10,10).
                                item.PushPoint = new Point(location.X - item.Location.X, location.Y - item.Location.Y);//lerakja a vonalat, mert itt kattintottunk le
                            }
                        }
                        else
                        {
                            // Pressing an unselected item replaces the selection with that item
                            // alone.
                            DeactiveAllItems();
                            aItem.Add(t);
                            t.ItemStatus = Enumerators.ItemStatus.MOVE;
                            t.ShapeBorders = Enumerators.ShapeBorders.CLICK;
                            t.PushPoint = new Point(location.X - t.Location.X, location.Y - t.Location.Y);
                        }
                        break;
                    case Enumerators.ShapeType.PATH:
                        Active = Enumerators.Active.PATH;

                        Path p = tmp as Path;
                        DeactiveAllShapes();
                        aPath.Add(p);
                        // Shows the path's vertices so its ends can be picked on the next press.
                        p.vertexsShow(true);//csak azokon aminek van pinhoz csatlakozasa kirajzoljam a vertexet

                        break;
                    case Enumerators.ShapeType.PIN:
                        Active = Enumerators.Active.PIN;
                        Pin pin = tmp as Pin;
                        DeactiveAllShapes();
                        // Pins whose owner has FlowPins get the *_MOVE borders. In PIN mode,
                        // KeyPress can shift only those pins with Left and Right.
                        if (pin.Owner.FlowPins == true)
                        {
                            if (pin.PinStatus == Enumerators.PinStatus.CONNECT)
                            {
                                pin.PinBorders = Enumerators.PinBorders.CONNECT_MOVE;
                            }
                            else
                            {
                                pin.PinBorders = Enumerators.PinBorders.DISCONNECT_MOVE;
                                pin.PinStatus = Enumerators.PinStatus.DISCONNECT;
                            }
                        }
                        else
                        {
                            if (pin.PinStatus == Enumerators.PinStatus.CONNECT)
                            {
                                pin.PinBorders = Enumerators.PinBorders.CONNECT;
                            }
                            else
                            {
                                pin.PinBorders = Enumerators.PinBorders.DISCONNECT;
                                pin.PinStatus = Enumerators.PinStatus.DISCONNECT;
                            }
                        }

                        aPin = pin;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The size handles of the current selection are tested before DeactiveAllShapes
                // clears aItem. Testing them after the clear would never find a handle.
                Item t = SizePinInLocation(e.Location);
                DeactiveAllShapes();

                if (t != null)
                {
                    aItem.Add(t);
                    t.ItemStatus = Enumerators.ItemStatus.SIZING;
                    t.ShapeBorders = Enumerators.ShapeBorders.CLICK;

                    Active = Enumerators.Active.SIZEPIN;
                }
                else
                {
                    Active = Enumerators.Active.SELECTION;
                    // The rubber band starts at the snapped logical press point, and it stays
                    // hidden until the first MouseMove.
                    selection = new Selection(AttachToGrid(location));
                    selection.Draw = false;
                }
            }
        }

        /// <summary>
        /// Creates an item from the dropped text at the drop point. The new item becomes the only
        /// selection in ITEM mode.
        /// </summary>
        private void _canvas_DragDrop(object sender, DragEventArgs e)
        {
            closeWindows();
            Item tmp = null;
            String text = e.Data.GetData(DataFormats.Text) as String;
            //melyik itemként jelenik meg
            Point location = Px2Point(new Point(e.X - 28 - MainForm.Location.X, e.Y - MainForm.Location.Y - 79));
            // The text names the item type. Every type except START and LABEL also calls IncCount
            // on the new item.
            switch (text)//csak hova kell a pontot tenni
            {
                // START builds a StepItem with true; STEP builds one with false.
                case "START":
                    tmp = new StepItem(AttachToGrid(location), true);//amikor létrejön akkor meg kell mondani a class konsturktor szamara hogy melyik pozicioba kell rajzolja ki magat (x,y)
                    break;
                case "TRANSITION":
                    tmp = new TransitionItem(AttachToGrid(location));
                    (tmp as TransitionItem).IncCount();
                    break;

                case "STEP":
                    tmp = new StepItem(AttachToGrid(location), false);
                    (tmp as StepItem).IncCount();
                    break;

                case "DIVERGENCE_SIMPLE":
                    tmp = new SimpleDivItem(AttachToGrid(location));
                    (tmp as SimpleDivItem).IncCount();
                    break;
                case "DIVERGENCE_DIFFICULT":
                    tmp = new DifDivItem(AttachToGrid(location));
                    (tmp as DifDivItem).IncCount();
                    break;

                case "KONVERGENCE_DIFFICULT":
                    tmp = new DifKonvItem(AttachToGrid(location));
                    (tmp as DifKonvItem).IncCount();
                    break;
                case "KONVERGENCE_SIMPLE":
                    tmp = new SimpleKonvItem(AttachToGrid(location));
                    (tmp as SimpleKonvItem).IncCount();
                    break;

                case "JUMP_TO":
                    tmp = new JumpToItem(AttachToGrid(location));
                    (tmp as JumpToItem).IncCount();
                    break;
                case "JUMP_FROM":
                    tmp = new JumpFromItem(AttachToGrid(location));
                    (tmp as JumpFromItem).IncCount();
                    break;
                case "LABEL":
                    // Labels use the converted location without snapping to the grid.
                    tmp = new Label(location);
                    break;

                default:
                    break;
            }

            // Unknown or missing text leaves the canvas unchanged.
            if (tmp == null)
            {
                return;
            }

            Data.AllShapes.Add(tmp);//hozzá adjuk azt az itemet amit létrehoztunk
            DeactiveAllShapes();
            aItem.Add(tmp);
            tmp.ItemStatus = Enumerators.ItemStatus.CLICK;
            tmp.ShapeBorders = Enumerators.ShapeBorders.CLICK;
            Active = Enumerators.Active.ITEM;
        }

        /// <summary>
        /// Only text drags are accepted, as a copy, which matches the text that DragDrop reads.
        /// </summary>
        private void _canvas_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Draws the grid first, then every shape, then the rubber band, so the band stays on top.
        /// </summary>
        private void _canvas_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            DrawGrid(g);

            // Shapes are painted in list order, so later shapes are drawn over earlier ones.
            foreach (Shape actual in Data.AllShapes)
            {
                actual.Paint(g);//óriás osztaly meghívja a virtuális paintet 
            }

            if (selection != null && selection.Draw)//ha van kijelvolve valami
            {
                // Translucent fill (alpha 80) and an opaque border, both from the rectangle in
                // pixels.
                g.FillRectangle(new SolidBrush(Color.FromArgb(80, 173, 216, 230)), selection.ComputeRectangle());
                g.DrawRectangle(new Pen(Color.FromArgb(45, 150, 184)), selection.ComputeRectangle());
            }
        }

        /// <summary>
        /// Write-only property that applies a key to the current mode: arrows nudge, Delete
        /// removes, and Return opens properties.
        /// </summary>
        public Keys KeyPress
        {
            set
            {
                switch (Active)
                {
                    case Enumerators.Active.ITEM:

                        foreach (Item t in aItem)
                        {
                            switch (value)
                            {
                                // Arrows nudge each selected non-vertex item by 5 logical units,
                                // one grid step of AttachToGrid. Vertices are skipped.
                                case Keys.Right:
                                    if (t.ItemType != Enumerators.ItemType.VERTEX)
                                        t.Location = new Point(t.Location.X + 5, t.Location.Y);
                                    break;
                                case Keys.Left:
                                    if (t.ItemType != Enumerators.ItemType.VERTEX)
                                        t.Location = new Point(t.Location.X - 5, t.Location.Y);
                                    break;
                                case Keys.Up:
                                    if (t.ItemType != Enumerators.ItemType.VERTEX)
                                        t.Location = new Point(t.Location.X, t.Location.Y - 5);
                                    break;
                                case Keys.Down:
                                    if (t.ItemType != Enumerators.ItemType.VERTEX)
                                        t.Location = new Point(t.Location.X, t.Location.Y + 5);
                                    break;
                                case Keys.Delete:
                                    // If a label's text box t is visible, Delete leaves the
                                    // property at once, so nothing is removed.
                                    if (t.ItemType == Enumerators.ItemType.LABEL)
                                    {
                                        Label l = t as Label;
                                        if (l.t != null && l.t.Visible == true)
                                        {
                                            return;
                                        }
                                    }
                                    t.Remove();
                                    break;
                            }
                        }
                        // Return shows the first selected item in the properties panel, unless
                        // that item is a label or a vertex.
                        if (aItem.Count != 0)
                        {
                            if (aItem[0] != null)
                            {
                                if (aItem[0].ItemType != Enumerators.ItemType.LABEL && aItem[0].ItemType != Enumerators.ItemType.VERTEX && value == Keys.Return)
                                {
                                    showProperties(aItem[0]);
                                }
                            }
                        }
                        break;
                    case Enumerators.Active.PIN:
                        // Pins move only sideways, by 5 units, and only when the owner has
                        // FlowPins. Up is matched and ignored.
                        if (aPin.Owner.FlowPins == true)
                        {
                            switch (value)
                            {
                                case Keys.Up:
                                    break;
                                case Keys.Right:
                                    aPin.Location = new Point(aPin.Location.X + 5, aPin.Location.Y);
                                    break;
                                case Keys.Left:
                                    aPin.Location = new Point(aPin.Location.X - 5, aPin.Location.Y);
                                    break;
                            }
                        }
                        break;
                    case Enumerators.Active.PATH:
                        // Delete removes every selected path.
                        foreach (Path p in aPath)
                        {
                            switch (value)
                            {
                                case Keys.Delete:
                                    p.Remove();
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Integer division truncates, so with _rezolution 2 pixel 7 gives logical 3.
        /// </summary>
        public static int Px2Point(int px)
        {
            return px / _rezolution;
        }

        public static Point Px2Point(Point px)
        {
            return new Point(Px2Point(px.X), Px2Point(px.Y));
        }

        public static int Point2Px(int point)
        {
            return point * _rezolution;
        }

        public static Point Point2Px(Point point)
        {
            return new Point(Point2Px(point.X), Point2Px(point.Y));
        }

        /// <summary>
        /// The offset is added before scaling: logical (10,10) with offsets (-5,-5) gives pixel
        /// (10,10) at _rezolution 2.
        /// </summary>
        public static Point Point2Px(Point point, int XOffset, int YOffset)
        {
            return new Point(Point2Px(point.X + XOffset), Point2Px(point.Y + YOffset));
        }

        public static Size Point2Px(Size point, int XOffset, int YOffset)
        {
            return new Size(Point2Px(point.Width + XOffset), Point2Px(point.Height + YOffset));
        }

        public static Size Point2Px(Size point)
        {
            return new Size(Point2Px(point.Width), Point2Px(point.Height));
        }

        /// <summary>
        /// Returns the first selected sizeable item whose handle contains the pixel location, or
        /// null.
        /// </summary>
        private Item SizePinInLocation(Point location)
        {
            foreach (Item item in aItem)
            {
                if (item.ItemSizeable != Enumerators.ItemSizeable.NONE)
                {
                    // The handle is a square 2 logical units wide, placed at the item's
                    // bottom-right corner and given in pixels. At _rezolution 2 it is 4 pixels
                    // wide.
                    if (isInside(new Rectangle(Point2Px(item.Location.X + item.Size.Width), Point2Px(item.Location.Y + item.Size.Height), Point2Px(2), Point2Px(2)), location))
                    {
                        return item;
                    }
                }
            }
            return null;
        }
     
        /// <summary>
        /// Rounds each coordinate to the nearest multiple of 5: 12 becomes 10 and 13 becomes 15.
        /// </summary>
        public static Point AttachToGrid(Point location)
        {
            int x, y;
            double remainderX = location.X % 5;
            double remainderY = location.Y % 5;

            // 5 / 2 is integer division and equals 2, so a remainder of 3 or 4 rounds up and 0 to
            // 2 rounds down.
            if (remainderX > (5 / 2)) x = (int)(location.X + (5 - remainderX));
            else x = (int)(location.X - remainderX);

            if (remainderY > (5 / 2)) y = (int)(location.Y + (5 - remainderY));
            else y = (int)(location.Y - remainderY);

            return new Point(x, y);
        }
       
        /// <summary>
        /// Draws horizontal lines one grid step (5 units times _rezolution pixels) apart, from the
        /// top down to the panel's height.
        /// </summary>
        public void DrawGrid(Graphics g)
        {
            // The dash pattern draws 1 pixel and skips 5*_rezolution-1 pixels, so each line shows
            // as dots one grid step apart. The result looks like a dotted grid even though no
            // vertical lines are drawn.
            Pen gridPen = new Pen(Color.LightBlue, 1) { DashPattern = new float[] { 1, 5 * _rezolution - 1 } };

            int i = 0;
            while (i * (5 * _rezolution) < _canvas.Size.Height)
            {
                g.DrawLine(gridPen, new Point(0, i * (5 * _rezolution)), new Point(_canvas.Size.Width, i * (5 * _rezolution)));
                i++;
            }
        }

        /// <summary>
        /// Unlike Rectangle.Contains, both the right and bottom edges count as inside.
        /// </summary>
        private bool isInside(Rectangle r, Point p)
        {
            if (p.X >= r.Location.X)
            {
                if (p.X <= r.Location.X + r.Width)
                {
                    if (p.Y >= r.Location.Y)
                    {
                        if (p.Y <= r.Location.Y + r.Height)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Floating-point twin used for the inflated path segments.
        /// </summary>
        private bool isInside(RectangleF r, Point p)
        {
            if (p.X >= r.Location.X)
            {
                if (p.X <= r.Location.X + r.Width)
                {
                    if (p.Y >= r.Location.Y)
                    {
                        if (p.Y <= r.Location.Y + r.Height)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first shape in list order that contains the pixel location. A pin or a path
        /// vertex is returned in place of its owner when it is hit.
        /// </summary>
        private Shape ShapeInLocation(Point location)
        {
            foreach (Shape actual in Data.AllShapes)//azaz shapek között keresünk
            {
                switch (actual.ShapeType)
                {
                    case Enumerators.ShapeType.ITEM:
                        // The first test uses the item expanded by 5 logical units on every side,
                        // which covers pins drawn just outside the item. Inside the item itself
                        // the item wins; in the margin its pins are tested.
                        if (isInside(new Rectangle(Point2Px(actual.Location, -5, -5), Point2Px(actual.Size,10,10)), location))//ha a item area-n belülre esik a muszer
                        {
                            if (isInside(new Rectangle(Point2Px(actual.Location), Point2Px(actual.Size)), location))//reilisan a shapen esik belül
                            {
                                return actual;//visszaadom azt a shapet amiben benne vagyunk
                            }
                            else
                            {
                                // Pin locations are relative to their owner, so they are added to
                                // the owner's location. The box is shifted 2 units left before
                                // being scaled to pixels.
                                foreach (Pin i in (actual as Item).Outputs)
                                {
                                    if (isInside(new Rectangle(Point2Px(i.Location.X - 2 + i.Owner.Location.X), Point2Px(i.Location.Y + i.Owner.Location.Y),
                                        Point2Px(i.Size.Width), Point2Px(i.Size.Height)), location))
                                    {
                                        return i;
                                    }
                                }
                                foreach (Pin i in (actual as Item).Inputs)
                                {
                                    if (isInside(new Rectangle(Point2Px(i.Location.X - 2 + i.Owner.Location.X), Point2Px(i.Location.Y + i.Owner.Location.Y),
                                        Point2Px(i.Size.Width), Point2Px(i.Size.Height)), location))
                                    {
                                        return i;
                                    }
                                }
                            }
                        }
                        break;
                    case Enumerators.ShapeType.PATH:
                        // The path's overall area is compared with the pixel location as it is,
                        // and only then are its segments tested one by one.
                        if (isInside(actual.ShapeArea, location))//ha benne vagyunk a vonalak area-ba akkor megnézüjk hogy annak minden pontjára hatunk-e
                        {
                            foreach (RectangleF r in (actual as Path).rectangleArea())//végig vesszük az összes dara bját, azon belül kattintóttunk le akkor az talat
                            {
                                RectangleF hit = r;
                                // Inflate(2, 2) widens each segment by 2 on every side, so a thin
                                // line can be grabbed without hitting it exactly.
                                hit.Inflate(2, 2);//az egeszből kivonok 2et és így nem pontosan kell rajta legyek hogy mozgjam
                                if (isInside(hit, location))
                                {
                                    // On a hit segment, a vertex under the pointer takes priority,
                                    // so its end can be dragged. Otherwise the path itself is
                                    // returned.
                                    foreach (Vertex v in (actual as Path).Vertexs)//ha a vonalon belul kattintottunk lígy  vonalon belül pontosan, akkor a vonalvégek mindenike jelenjen meg
                                    {
                                        if (isInside(new Rectangle(Point2Px(v.Location), Point2Px(v.Size)), location))
                                        {
                                            return v; //ha kijelöltük a végpontot mozgathassuk
                                        }
                                    }
                                    return actual;//ha nem a vegpont lett kililve akkor meg egyszerüen a vonalat jelöljük ki
                                }
                            }
                        }
                        break;
                    default:
                        // Any other shape type is hit-tested against its own box scaled to pixels.
                        if (isInside(new Rectangle(Point2Px(actual.Location), Point2Px(actual.Size)), location))
                        {
                            return actual;
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Restores the pin's border to match its connection status and forgets the pin.
        /// </summary>
        private void DeactiveAllPins()
        {
            if (aPin != null)
            {
                if (aPin.PinStatus == Enumerators.PinStatus.CONNECT)
                {
                    aPin.PinBorders = Enumerators.PinBorders.CONNECT;
                }
                else
                {
                    aPin.PinBorders = Enumerators.PinBorders.DISCONNECT;
                }
            }
            aPin = null;
        }

        /// <summary>
        /// Clears the active flag, status and border of every selected item, then empties the
        /// selection.
        /// </summary>
        private void DeactiveAllItems()
        {
            foreach (Item t in aItem)
            {
                t.isActive = false;
                t.ItemStatus = Enumerators.ItemStatus.NONE;
                t.ShapeBorders = Enumerators.ShapeBorders.NONE;
            }
            aItem.Clear();
        }

        /// <summary>
        /// Hides the vertices of every selected path and empties the path selection.
        /// </summary>
        private void DeactiveAllPath()
        {
            foreach (Path p in aPath)
            {
                p.ShapeBorders = Enumerators.ShapeBorders.NONE;
                p.vertexsShow(false);
            }
            aPath.Clear();
        }

        /// <summary>
        /// Clears all three selections. It is called before any new selection is made.
        /// </summary>
        public void DeactiveAllShapes()
        {
            DeactiveAllItems();
            DeactiveAllPins();
            DeactiveAllPath();
        }

        /// <summary>
        /// True when the rectangles share any area, according to Rectangle.Intersect.
        /// </summary>
        private bool partIsInside(Rectangle a, Rectangle b)
        {
            if (Rectangle.Intersect(a, b) != Rectangle.Empty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects every shape that the rubber band touches. Active ends as ITEM if any item or
        /// vertex was taken, as PATH if only paths were, and otherwise stays as it was.
        /// </summary>
        private void ActivateSelectedShapes()
        {
            DeactiveAllItems();
            DeactiveAllPath();

            Rectangle temp = selection.ComputeRectangle();
            // The band is computed in pixels and is converted here to logical units.
            temp = new Rectangle(Px2Point(temp.Location), new Size(Px2Point(temp.Size.Width), Px2Point(temp.Size.Height)));

            for (int i = 0; i < Data.AllShapes.Count; i++)
            {
                switch (Data.AllShapes[i].ShapeType)
                {
                    case Enumerators.ShapeType.ITEM:
                        // Item areas are compared with the logical band as they are.
                        if (partIsInside(Data.AllShapes[i].ShapeArea, temp))
                        {
                            Item t = Data.AllShapes[i] as Item;
                            t.ItemStatus = Enumerators.ItemStatus.CLICK;
                            t.isActive = true;
                            t.ShapeBorders = Enumerators.ShapeBorders.CLICK;
                            aItem.Add(t);
                            Active = Enumerators.Active.ITEM;
                        }
                        break;
                    default:
                        // Non-item shapes are treated as paths. Their area is scaled by Px2Point
                        // before the test, unlike the item areas above.
                        if (partIsInside(new Rectangle(Px2Point(Data.AllShapes[i].ShapeArea.Location), new Size(Px2Point(Data.AllShapes[i].ShapeArea.Size.Width), Px2Point(Data.AllShapes[i].ShapeArea.Size.Height))), temp))
                        {
                            // Each segment is rounded out to whole pixels and converted the same
                            // way. The first segment that touches the band selects the path and
                            // shows its vertices.
                            foreach (RectangleF r in (Data.AllShapes[i] as Path).rectangleArea())
                            {
                                Rectangle rp = Rectangle.Ceiling(r);
                                if (partIsInside(new Rectangle(Px2Point(rp.Location), new Size(Px2Point(rp.Size.Width), Px2Point(rp.Size.Height))), temp))
                                {
                                    (Data.AllShapes[i] as Path).vertexsShow(true);
                                    aPath.Add(Data.AllShapes[i] as Path);
                                    Active = Enumerators.Active.PATH;
                                    foreach (Vertex v in (Data.AllShapes[i] as Path).Vertexs)
                                    {
                                        // Vertices inside the band also join aItem, so they can be
                                        // dragged together with the selected items.
                                        if (partIsInside(v.ShapeArea, temp))
                                        {
                                            v.ItemStatus = Enumerators.ItemStatus.CLICK;
                                            v.ShapeBorders = Enumerators.ShapeBorders.CLICK;
                                            aItem.Add(v);
                                            Active = Enumerators.Active.ITEM;
                                        }
                                    }
                                    // Stops after the first matching segment, so a path is added
                                    // to aPath only once.
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the hover flag to the shape under the pointer. The previous shape loses the flag
        /// when the pointer reaches a different shape or empty space.
        /// </summary>
        private void Hover(Point location)
        {
            Shape tmp = ShapeInLocation(location);
            if (tmp != null)
            {
                // Staying over the same shape keeps the flag, without clearing and setting it
                // again.
                if (hoverShape != null && tmp != hoverShape)
                {
                    DeactiveHover();
                }
                hoverShape = tmp;

                hoverShape.Hover = true;
            }
            else
            {
                DeactiveHover();
            }
        }

        private void DeactiveHover()
        {
            if (hoverShape != null)//ha a hovershapenk van értéke
            {
                hoverShape.Hover = false;
                hoverShape = null;
            }
        }

        /// <summary>
        /// Hides the panel and unhooks the handlers. Removing a new delegate works because
        /// delegates with the same target and method are equal. Data and the selections are not
        /// touched.
        /// </summary>
        internal void CloseProject()
        {
            _canvas.BackColor = SystemColors.ControlDarkDark;
            _canvas.Visible = false;
            _canvas.AllowDrop = false;

            _canvas.DragDrop -= new System.Windows.Forms.DragEventHandler(this._canvas_DragDrop);
            _canvas.DragEnter -= new System.Windows.Forms.DragEventHandler(this._canvas_DragEnter);
            _canvas.Paint -= new System.Windows.Forms.PaintEventHandler(this._canvas_Paint);
            _canvas.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._canvas_MouseDown);
            _canvas.MouseMove -= new System.Windows.Forms.MouseEventHandler(this._canvas_MouseMove);
            _canvas.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._canvas_MouseUp);
            _canvas.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this._canvas_MouseDoubleClick);

        }

        /// <summary>
        /// Sends the first selected item to the properties panel, or null when nothing is selected.
        /// Labels and vertices send nothing.
        /// </summary>
        internal void ShowItemInPropertiesPanel()
        {
            if (aItem.Count > 0)
            {
                if (aItem[0] != null)
                {
                    if (aItem[0].ItemType != Enumerators.ItemType.LABEL && aItem[0].ItemType != Enumerators.ItemType.VERTEX)
                    {
                        showProperties(aItem[0]);//ez hívja meg propertiesnskötost ami visszaadja majd a propertiesURL
                    }
                }
            }
            else showProperties(null);
        }

        /// <summary>
        /// Lets a project file name only the editor's own types, the generic collections that hold
        /// them, and primitive and System.Drawing values; any other type ends the opening.
        /// </summary>
        private sealed class ProjectBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type named in the stream. An unresolvable or refused type throws
            /// SerializationException, which Open reports as a failed opening.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !Allowed(type))
                    throw new SerializationException("A project file may not hold the type " + typeName);
                return type;
            }

            /// <summary>
            /// Decides recursively by the shape of the type.
            /// </summary>
            private static bool Allowed(Type type)
            {
                // An array is allowed exactly when its element type is, so Shape[] depends on
                // Shape.
                if (type.IsArray)
                    return Allowed(type.GetElementType());
                // Generic types must come from System.Collections.Generic, and every type argument
                // must be allowed too. List<Point> passes because Point is in System.Drawing.
                if (type.IsGenericType)
                    return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(Allowed);
                // Non-generic types pass if they are defined in the editor's own assembly, are
                // primitives or enums, are string, decimal or DateTime, or come from
                // System.Drawing.
                return type.Assembly == typeof(Canvas).Assembly || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type.Namespace == "System.Drawing";
            }
        }
    }
}
