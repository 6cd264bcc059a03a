/*
 * Base class for flowchart items on an SFC canvas. It holds each item's pen, brush, name, size and
 * its lists of input and output pins, and it keeps the drawing and the links in step with every
 * change. Most setters invalidate the item's screen area and clear Canvas.isSaved so that the
 * document counts as modified. Paint draws the selection or drag bounds, then the subclass shape
 * through PaintItem, then the label and then every pin. Resizing and PinCount lay the pins out
 * again through refreshInputs and refreshOutputs, and refreshPaths then moves each linked pin's
 * vertex and re-routes its path. The NextItem and PreviousItem methods cross a link to the item at
 * its other end and step through jump blocks. The pen and brush are not serialized, so
 * OnDeserialization rebuilds them from their stored colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using SFC.Enumerators;

namespace SFC
{
    /// <summary>
    /// Subclasses supply PaintItem and Validate. Through IDeserializationCallback,
    /// OnDeserialization runs after deserialization and restores the pen and brush, which are not
    /// serialized.
    /// </summary>
    [Serializable]
    public abstract class Item : Shape, IDeserializationCallback
    {
        /// <summary>
        /// The base Shape is always created as ShapeType.ITEM, and the item kind is stored
        /// separately in itemType. Both pin lists start empty.
        /// </summary>
        public Item(int width, int height, int x, int y, ItemType it) : base(width,height, x, y, ShapeType.ITEM)
        {
            itemType = it;
        }
             
        private bool flowPins;

        public bool Properties
        {
            get
            {
                return propeties;
            }
            set
            {
                propeties = value;
            }
        }
        /// <summary>
        /// Defaults to true and is read and written only through Properties.
        /// </summary>
        private bool propeties = true;
        public bool ShowName
        {
            get
            {

                return showName;                 
                    
            }
            set
            {
                // The area is invalidated both before and after the change, so the old label and
                // the new state are both repainted.
                InvalidateArea();
                showName = value;
                InvalidateArea();
                Canvas.isSaved = false;
            }
        }
        private bool showName = true;
        /// <summary>
        /// PaintItemName replaces this font with one sized from Canvas._rezolution each time it
        /// draws a name, so a font set here lasts only until the next label paint.
        /// </summary>
        public Font Font
        {
            get
            {
                return labelFont;
            }
            set
            {
                labelFont = value;
            }
        }
        public bool FlowPins
        {
            get
            {

                return this.flowPins;
                
            }
            set
            {

                this.flowPins = value;
                
            }
        }
        public Pen Pen
        {
            get
            {
                return this.pen;
            }
            set
            {
                this.pen = value;
                // The color is kept separately because the pen field is not serialized.
                // OnDeserialization rebuilds the pen from penColor.
                this.penColor = value.Color;
                InvalidateArea();
                Canvas.isSaved = false;
            }
        }
        public SolidBrush Background
        {
            get
            {
                return this.backGround;
            }
            set
            {
                // As with Pen, brushColor is the serialized copy from which OnDeserialization
                // rebuilds the brush.
                this.brushColor = value.Color;
                this.backGround = value;
                InvalidateArea();
                Canvas.isSaved = false;
            }
        }

        public ItemType ItemType
        {
            get { return this.itemType; }
            set { this.itemType = value; }
        }
        public ItemStatus ItemStatus
        {
            get { return this.itemStatus; }
            set
            {
                // The setter repaints the item but does not mark the document unsaved.
                this.itemStatus = value;
                InvalidateArea();
            }
        }

        public override Size Size
        {
            get { return base.size; }
            // The width and height are clamped to the range 5..150. A pin minimum of 5*(largest
            // pin count - 1) is then checked against the requested width, not the clamped one.
            // With 3 inputs, a requested width of 8 gives 10 and a requested width of 200 gives
            // 150. With 40 outputs, a request of 100 gives 195, so the minimum can exceed 150.
            // With no pins, the minimum is -5 and never applies.
            set
            {
                int width = value.Width;
                int height = value.Height;
                if(value.Width >= 150)
                {
                    width = 150;
                }
                if (value.Height >= 150)
                {
                    height = 150;
                }
                if (value.Height <= 5)
                {
                    height = 5;
                }
                if (value.Width <= 5)
                {
                    width = 5;
                }
                if( value.Width <  5 * (Math.Max(this.Inputs.Count, this.Outputs.Count) - 1))
                {
                    width = 5 * (Math.Max(this.Inputs.Count, this.Outputs.Count) - 1);
                }
                // The old area is invalidated, the size is set and the new area is invalidated.
                // The pins are then laid out again because their x positions depend on the width,
                // and the paths are refreshed because the pins have moved.
                InvalidateArea();
                base.size = new Size(width, height);
                InvalidateArea();
                this.RefreshPins();
                this.refreshPaths();
                Canvas.isSaved = false;
            }
        }
        private ItemStatus itemStatus = ItemStatus.NONE;     
        private Color penColor = Color.Black;
        private Color brushColor = Color.White;
        private ItemType itemType;
        private ItemSizeable itemSizeable;
        public ItemSizeable ItemSizeable
        {
            get
            {
                return this.itemSizeable;
            }
            set
            {
                itemSizeable = value;
            }
        }
        public bool isActive;
        public List<Pin> Inputs
        {
            get
            {
                return this.inputs;

            }
            set
            {
                this.inputs = value;
                Canvas.isSaved = false;
            }
        }
        public List<Pin> Outputs
        {
            get
            {
                return this.outputs;
            }
            set
            {
                this.outputs = value;
                Canvas.isSaved = false;
            }
        }
        public override Point Location
        {
            get { return base.Location; }
            set
            {
                base.Location = value;
                // Pin locations are relative to the owner, so the pins move with the item. Only
                // the attached paths need their end vertices recomputed.
                this.refreshPaths();
                Canvas.isSaved = false;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                InvalidateArea();
                Canvas.isSaved = false;
            }
        }
        private List<Pin> inputs = new List<Pin>();
        private List<Pin> outputs = new List<Pin>();
        /// <summary>
        /// Replaced on each name paint by PaintItemName.
        /// </summary>
        private Font labelFont = new Font("Sands", 9);
        private string name = "Item";
        /// <summary>
        /// The pen and brush are rebuilt after loading from penColor and brushColor.
        /// </summary>
        [NonSerialized]
        private Pen pen = new Pen(Color.Black);
        [NonSerialized]
        private SolidBrush backGround = new SolidBrush(Color.White);
        /// <summary>
        /// Static and shared by all items. It is swapped in while an item is hovered.
        /// </summary>
        private static readonly Pen hoverPen = new Pen(Color.Red, 1);

        #region Metody


        /// <summary>
        /// Drawing order: the click bounds, then the shape and the name (or only the drag outline
        /// while dragging), then the output pins and input pins on top.
        /// </summary>
        public override void Paint(Graphics g)
        {
            if (this.ShapeBorders == ShapeBorders.CLICK)
            {
                if (itemType == ItemType.VERTEX)
                {
                    // The cast relies on items of type VERTEX being Vertex instances. Vertices of
                    // type CONNECT or HIDE get no selection rectangle.
                    if (((Vertex)this).VertexType != VertexType.CONNECT && ((Vertex)this).VertexType != VertexType.HIDE)
                    {
                        this.DrawClickBounds(g);
                    }
                }
                else
                {
                    this.DrawClickBounds(g);
                }
            }
            // Hover draws the item with a red pen for this paint only; its own pen is put back
            // below.
            Pen itemPen = this.pen;
            if (this.ShapeBorders == ShapeBorders.HOVER)
            {
                this.pen = hoverPen;
            }
            // While dragging, only the gray outline is drawn in place of the shape and the name.
            // The pins are still painted.
            if (this.ShapeBorders == ShapeBorders.DRAG)
            {
                this.DrawDragBounds(g);

            }
            else
            {

                this.PaintItem(g);
                PaintItemName(g);
                           

            }
            // Restores the item's own pen after a hover paint, so the red pen never outlives this
            // call.
            this.pen = itemPen;
            foreach (Pin p in this.Outputs)
            {
                p.Paint(g);
            }
            foreach (Pin p in this.Inputs)
            {
                p.Paint(g);
            }
        }
        /// <summary>
        /// Vertices and labels never show a name. The font size grows with Canvas._rezolution: a
        /// value of 2 gives 1 + 2*5*0.75 = 8.5.
        /// </summary>
        public virtual void PaintItemName(Graphics g)
        {
            if (this.ShowName && this.ItemType != ItemType.VERTEX && this.ItemType != ItemType.LABEL)
            {
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                RectangleF rec;
                float fontSize = (float)(1.0 + Canvas._rezolution * 5 * 0.75);
                this.Font = new Font("TimesNewRoman", fontSize);
                // Step and start items center the name inside their own box. Every other item puts
                // the name left-aligned in a 25x5 unit area that starts one unit past its right
                // edge. JumpToItem.InvalidateArea repaints this same area.
                if (this.ItemType == ItemType.STEP || this.ItemType == ItemType.START)
                {
                    rec = new RectangleF(Canvas.Point2Px(this.location), Canvas.Point2Px(this.size));
                    sf.Alignment = StringAlignment.Center;
                }
                else
                {
                    sf.Alignment = StringAlignment.Near;
                    rec = new RectangleF(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(new Size(25, 5)));
                }

                g.DrawString(this.Name, this.Font, new SolidBrush(this.Pen.Color), rec, sf);
            }
            
        }
        /// <summary>
        /// Draws a red dotted rectangle one unit outside the item on every side, in canvas units
        /// converted by Point2Px. A sizeable item also gets a 2x2 red handle at its bottom-right
        /// corner.
        /// </summary>
        public void DrawClickBounds(Graphics g)
        {
            Pen p = new Pen(Color.Red);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            g.DrawRectangle(p, new Rectangle(Canvas.Point2Px(this.Location.X -1), Canvas.Point2Px(this.Location.Y - 1), Canvas.Point2Px(this.Size.Width + 2), Canvas.Point2Px(this.Size.Height + 2)));
            if(this.ItemSizeable != ItemSizeable.NONE)
            {
                g.FillRectangle(new SolidBrush(Color.Red), new Rectangle(Canvas.Point2Px(this.Location.X + this.Size.Width), Canvas.Point2Px(this.Location.Y + this.Size.Height), Canvas.Point2Px(2), Canvas.Point2Px(2)));
            }
        }
        /// <summary>
        /// A gray dotted outline at the item's exact bounds, shown in place of the shape while
        /// dragging.
        /// </summary>
        public void DrawDragBounds(Graphics g)
        {
            Pen p = new Pen(Color.Gray);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            g.DrawRectangle(p, new Rectangle(Canvas.Point2Px(this.Location.X), Canvas.Point2Px(this.Location.Y), Canvas.Point2Px(this.Size.Width), Canvas.Point2Px(this.Size.Height)));
        }

        /// <summary>
        /// Takes the item out of Canvas.Data.AllShapes and removes the path on each pin that has
        /// one. It then invalidates the area so the removed item is repainted away. The pins stay
        /// in this item's lists.
        /// </summary>
        public override void Remove()
        {
            Canvas.Data.AllShapes.Remove(this);
            foreach (Pin o in Outputs)
            {
                if (o.Path != null)
                    o.Path.Remove();
            }
            foreach (Pin p in Inputs)
            {
                if (p.Path != null)
                    p.Path.Remove();
            }
			InvalidateArea();
        }

        /// <summary>
        /// For each linked pin, moves the pin's vertex to the pin's absolute position, shifted by
        /// -1. Outputs sit on the bottom edge and inputs on the top edge. The path then re-routes
        /// through UpdatePath. For example, an item at (20,30) with height 10 and an output pin at
        /// x 5 puts the vertex at (24,39).
        /// </summary>
        public void refreshPaths()
        {
            foreach (Pin p in this.Outputs)
            {
                if (p.Path != null)
                {
                    p.Vertex.Location = new Point(p.Owner.Location.X - 1 + p.Location.X, this.Location.Y - 1 + this.Size.Height);                    
                    p.Path.UpdatePath(p.Vertex);
                }
            }
            foreach (Pin p in this.Inputs)
            {
                if (p.Path != null)
                {
                    p.Vertex.Location = new Point(p.Owner.Location.X - 1 + p.Location.X, this.Location.Y - 1);
                    p.Path.UpdatePath(p.Vertex);
                }
            }
        }

        /// <summary>
        /// Sets the number of input or output pins to count. The limit is width/5 + 1, so a width
        /// of 20 allows 5. Above the limit, an error box is shown and nothing changes. An equal
        /// count changes nothing and skips the layout.
        /// </summary>
        public void PinCount(PinType t, int count)
        {
            if (count > this.Size.Width / 5 + 1)
            {
                MessageBox.Show("To much pins!", "Error!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (t == PinType.INPUT)
            {
                int i = this.inputs.Count - count;
                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        // Each pass calls Remove on the current last pin. The list shrinks only if
                        // Pin.Remove takes the pin out of its owner's list.
                        this.inputs[this.inputs.Count - 1].Remove();
                    }
                    this.refreshInputs();
                }
                else if (i < 0)
                {
                    i = Math.Abs(i);
                    for (int j = 0; j < i; j++)
                    {
                        // New pins start at (0,0). refreshInputs then gives them their real
                        // positions.
                        this.inputs.Add(new Pin(this, 0, 0, t));
                    }
                    this.refreshInputs();
                }
            }
            else
            {
                int i = this.outputs.Count - count;
                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        this.outputs[this.outputs.Count - 1].Remove();
                    }
                    this.refreshOutputs();
                }
                else if (i < 0)
                {
                    i = Math.Abs(i);
                    for (int j = 0; j < i; j++)
                    {
                        // As with inputs, new output pins start at (0,0) until refreshOutputs
                        // places them.
                        this.outputs.Add(new Pin(this, 0, 0, t));
                    }
                    this.refreshOutputs();
                }
            }
        }

        public void RefreshPins()
        {
            this.refreshInputs();
            this.refreshOutputs();
        }
        /// <summary>
        /// Lays the inputs out on a 5-unit grid along the top edge at y = -2. A single pin goes to
        /// the center, snapped to a multiple of 5: width 36 gives 18, then 20, and width 24 gives
        /// 12, then 10.
        /// </summary>
        private void refreshInputs()
        {
            int i = this.Inputs.Count;
            int x;
            int h = 0;
            for (int j = 0; j < i; j++)
            {
                // Several pins use step = 5*(W/5/(i-1)) with integer division. Pins in the first
                // half sit at j*step from the left. Pins in the second half sit at W, W-step and
                // so on, counting in from the right edge. An odd middle pin is centered. For W=30
                // and 4 pins, the step is 10 and the x values in list order are 0, 10, 30, 20.
                if (i == 1)
                {
                    x = (Size.Width / 2) - (Size.Width / 2 % 5 > 2.5 ? Size.Width / 2 % 5 - 5 : Size.Width / 2 % 5);
                }
                else if (j < (i - 1) / 2.00)
                {
                    x = 5 * j * (int)Math.Round((double)(Size.Width / 5 / (i - 1)), 0);
                }
                else if (j > (i - 1) / 2.00)
                {
                    x = Size.Width - (5 * (h * ((int)Math.Round((double)(Size.Width / 5 / (i - 1)), 0))));
                    h++;
                }
                else
                {
                    x = Size.Width / 2 - (Size.Width / 2 % 5 > 2.5 ? Size.Width / 2 % 5 - 5 : Size.Width / 2 % 5);
                }
                this.Inputs[j].Location = new Point(x, -2);
            }
        }
        /// <summary>
        /// Uses the same layout as refreshInputs, but places the pins on the bottom edge at y =
        /// Size.Height.
        /// </summary>
        private void refreshOutputs()
        {
            int i = this.Outputs.Count;
            int x;
            int h = 0;
            for (int j = 0; j < i; j++)
            {
                if (i == 1)
                {
                    x = (Size.Width / 2) - (Size.Width / 2 % 5 > 2.5 ? Size.Width / 2 % 5 - 5 : Size.Width / 2 % 5);
                }
                else if (j < (i - 1) / 2.00)
                {
                    x = 5 * j * (int)Math.Round((double)(Size.Width / 5 / (i - 1)), 0);
                }
                else if (j > (i - 1) / 2.00)
                {
                    x = Size.Width - (5 * (h * ((int)Math.Round((double)(Size.Width / 5 / (i - 1)), 0))));
                    h++;
                }
                else
                {
                    x = Size.Width / 2 - (Size.Width / 2 % 5 > 2.5 ? Size.Width / 2 % 5 - 5 : Size.Width / 2 % 5);
                }
                this.Outputs[j].Location = new Point(x, this.Size.Height);
            }
        }
        /// <summary>
        /// Rebuilds the brush and pen through their property setters, which also invalidate and
        /// clear Canvas.isSaved. A stored color equal to Color.FromArgb(0,0,0,0) falls back to a
        /// white brush or a black pen.
        /// </summary>
        public void OnDeserialization(Object sender)
        {
            if (brushColor != Color.FromArgb(0, 0, 0, 0))
                Background = new SolidBrush(brushColor);
            else
                Background = new SolidBrush(Color.White);
            if (penColor != Color.FromArgb(0, 0, 0, 0))
                Pen = new Pen(penColor);
            else
                Pen = new Pen(Color.Black);

        }

        /// <summary>
        /// Follows the link on the first output. Either end of a path may belong to this item, so
        /// the owner of the other end is taken. Outputs[0] and its Path must exist, or this throws.
        /// </summary>
        public Item NextItem()
        {
            Item item;

            if (Outputs[0].Path.finalPin.Owner == this)
            {
                item = Outputs[0].Path.startPin.Owner;
            }
            else
            {
                item = Outputs[0].Path.finalPin.Owner;
            }
            // A jump is followed through its target. The result is null when the target's link is
            // missing or not CONNECT, and the jump block itself is returned when no target is set.
            if(item.ItemType == ItemType.JUMP_TO)
            {
                // The cast relies on items of type JUMP_TO being JumpToItem instances.
                JumpFromItem jumpFromBlock = ((JumpToItem)item).Target;
                if(jumpFromBlock != null)
                {
                    if (jumpFromBlock.Outputs[0].Path != null)
                    {
                        if (jumpFromBlock.Outputs[0].Path.PathStatus == PathStatus.CONNECT)
                        {
                            // The same end check is repeated on the jump-from block's own output
                            // link.
                            if (jumpFromBlock.Outputs[0].Path.finalPin.Owner == jumpFromBlock)
                            {
                                item = jumpFromBlock.Outputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpFromBlock.Outputs[0].Path.finalPin.Owner;
                            }
                        }
                        else return null;
                    }
                    else return null;
                }
            }         

            return item;
        }
        /// <summary>
        /// Works like NextItem(), but follows the given pin, whose Path must not be null.
        /// </summary>
        public Item NextItem(Pin p)
        {
            Item item;

            if (p.Path.finalPin.Owner == this)
            {
                item = p.Path.startPin.Owner;
            }
            else
            {
                item = p.Path.finalPin.Owner;
            }
            if (item.ItemType == ItemType.JUMP_TO)
            {
                // The jump-to link is followed here just as in NextItem().
                JumpFromItem jumpFromBlock = ((JumpToItem)item).Target;
                if (jumpFromBlock != null)
                {
                    if (jumpFromBlock.Outputs[0].Path != null)
                    {
                        if (jumpFromBlock.Outputs[0].Path.PathStatus == PathStatus.CONNECT)
                        {
                            if (jumpFromBlock.Outputs[0].Path.finalPin.Owner == jumpFromBlock)
                            {
                                item = jumpFromBlock.Outputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpFromBlock.Outputs[0].Path.finalPin.Owner;
                            }
                        }
                        else return null;
                    }
                    else return null;
                }
            }

            return item;
        }
        /// <summary>
        /// Collects the item behind every output that has a path, in Outputs order. Pins without a
        /// path are skipped, and the array is empty when no output is linked.
        /// </summary>
        public Item[] NextItems()
        {
            List<Item> items = new List<Item>();
            Item item;
            foreach (Pin p in Outputs)
            {
                if (p.Path != null)
                {
                    if (p.Path.finalPin.Owner == this)
                    {
                        item = p.Path.startPin.Owner;
                    }
                    else
                    {
                        item = p.Path.finalPin.Owner;
                    }
                    if (item.ItemType == ItemType.JUMP_TO)
                    {
                        JumpFromItem jumpFromBlock = ((JumpToItem)item).Target;
                        // As in NextItem, a jump without a target is kept, and one whose target's
                        // link is missing or not CONNECT leads nowhere.
                        if (jumpFromBlock != null)
                        {
                            if (jumpFromBlock.Outputs[0].Path == null || jumpFromBlock.Outputs[0].Path.PathStatus != PathStatus.CONNECT)
                                continue;
                            if (jumpFromBlock.Outputs[0].Path.finalPin.Owner == jumpFromBlock)
                            {
                                item = jumpFromBlock.Outputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpFromBlock.Outputs[0].Path.finalPin.Owner;
                            }
                        }
                    }
                    // Reached both for a plain neighbor and for a jump whose target is unset or
                    // has been followed.
                    items.Add(item);
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// The mirror of NextItem. It crosses the link on the first input, and through a jump-from
        /// block it continues past its JumpToItem target's input link. A missing or non-CONNECT
        /// link there yields null, and an unset target returns the jump-from block itself.
        /// Inputs[0] and its Path must exist.
        /// </summary>
        public Item PreviousItem()
        {
            Item item;
            if (Inputs[0].Path.finalPin.Owner == this)
            {
                item = Inputs[0].Path.startPin.Owner;
            }
            else
            {
                item = Inputs[0].Path.finalPin.Owner;
            }
            if(item.ItemType == ItemType.JUMP_FROM)
            {
                JumpToItem jumpToBlock = ((JumpFromItem)item).Target;
                if (jumpToBlock != null)
                {
                    if (jumpToBlock.Inputs[0].Path != null)
                    {
                        if (jumpToBlock.Inputs[0].Path.PathStatus == PathStatus.CONNECT)
                        {
                            if (jumpToBlock.Inputs[0].Path.finalPin.Owner == jumpToBlock)
                            {
                                item = jumpToBlock.Inputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpToBlock.Inputs[0].Path.finalPin.Owner;
                            }
                        }
                        else return null;
                    }
                    else return null;
                }
            }

            return item;
        }
        /// <summary>
        /// Works like PreviousItem(), but for the given pin, whose Path must not be null.
        /// </summary>
        public Item PreviousItem(Pin p)
        {
            Item item;
            if (p.Path.finalPin.Owner == this)
            {
                item = p.Path.startPin.Owner;
            }
            else
            {
                item = p.Path.finalPin.Owner;
            }
            if (item.ItemType == ItemType.JUMP_FROM)
            {
                JumpToItem jumpToBlock = ((JumpFromItem)item).Target;
                if (jumpToBlock != null)
                {
                    if (jumpToBlock.Inputs[0].Path != null)
                    {
                        if (jumpToBlock.Inputs[0].Path.PathStatus == PathStatus.CONNECT)
                        {
                            if (jumpToBlock.Inputs[0].Path.finalPin.Owner == jumpToBlock)
                            {
                                item = jumpToBlock.Inputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpToBlock.Inputs[0].Path.finalPin.Owner;
                            }
                        }
                        else return null;
                    }
                    else return null;
                }
            }

            return item;
        }
        /// <summary>
        /// Collects the item behind every input that has a path, in Inputs order, stepping back
        /// through jump-from blocks.
        /// </summary>
        public Item[] PreviousItems()
        {
            Item item;
            List<Item> items = new List<Item>();
            foreach (Pin p in Inputs)
            {
                if (p.Path != null)
                {
                    if (p.Path.finalPin.Owner == this)
                    {
                        item = p.Path.startPin.Owner;
                    }
                    else
                    {
                        item = p.Path.finalPin.Owner;
                    }
                    if (item.ItemType == ItemType.JUMP_FROM)
                    {
                        JumpToItem jumpToBlock = ((JumpFromItem)item).Target;
                        // As in NextItems, a jump without a target is kept, and one whose target's
                        // link is missing or not CONNECT leads nowhere.
                        if (jumpToBlock != null)
                        {
                            if (jumpToBlock.Inputs[0].Path == null || jumpToBlock.Inputs[0].Path.PathStatus != PathStatus.CONNECT)
                                continue;
                            if (jumpToBlock.Inputs[0].Path.finalPin.Owner == jumpToBlock)
                            {
                                item = jumpToBlock.Inputs[0].Path.startPin.Owner;
                            }
                            else
                            {
                                item = jumpToBlock.Inputs[0].Path.finalPin.Owner;
                            }
                        }
                    }
                    // Reached both for a plain neighbor and for a jump whose target is unset or
                    // has been followed.
                    items.Add(item);
                }
            }
            return items.ToArray();
        }
        /// <summary>
        /// Draws the subclass shape. Paint calls it after the click bounds and before the name and
        /// pins.
        /// </summary>
        public abstract void PaintItem(Graphics g);
        /// <summary>
        /// Checks the item's own rules and returns a message. In JumpToItem, null means no problem
        /// was found.
        /// </summary>
        public abstract ValidatingMessage Validate();
        #endregion
    }
}
