/*
 * Shape is the abstract base for chart elements that can be drawn, saved to XML, exported to SVG
 * and edited in a property grid. Its geometry is a GraphicsPath in canvas coordinates, paired with
 * a Matrix that collects every scale and move applied to it, so the matrix offset is the shape's
 * position. scaleFactor holds the current zoom, and the XML_ properties convert to and from
 * unscaled units. Edits raise AttributeChanged with a LogItem, and repaint requests go out through
 * Invalidate. Dependent shapes are moved, scaled, painted, removed and exported along with their
 * parent, and RefreshReference routes their events up to the parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml.Serialization;
using SFCEditor.Enumerators;

namespace SFCEditor {

    /// <summary>
    /// XmlInclude lets XmlSerializer read and write Item, Label and Path objects where a Shape is
    /// declared. ICustomTypeDescriptor lets the property grid ask the object itself for its
    /// property list, which GetProperties then filters by the concrete class name.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(Item))]
    [XmlInclude(typeof(Label))]
    [XmlInclude(typeof(Path))]
    public abstract class Shape : ICustomTypeDescriptor {
        //--------------------Variable---------------------------
        private string tag = "";
        private ShapeBorder shapeBorder;
        private ShapeState shapeState;
        /// <summary>
        /// This is the offset, in unscaled units, of a dependent from its owner. For example, with
        /// the owner moved to (100,50), GrabPoint (10,5) and scaleFactor 2, the Location setter
        /// places this shape at (80,40).
        /// </summary>
        internal PointF GrabPoint;
        private bool hover, highlight;
        /// <summary>
        /// The constructor numbers each new shape from the static id counter, so the first shape
        /// built gets 1. The Hash setter raises id to the largest value loaded, so shapes built
        /// afterwards get larger numbers.
        /// </summary>
        private int hash;
        internal static int id = 0;

        //---------------Public Attribute--------------------------
        internal GraphicsPath ShapeProfile = new GraphicsPath();
        /// <summary>
        /// Only PaintBorder uses these three; it draws the selection rectangle and resize handles
        /// with them.
        /// </summary>
        private SolidBrush borderBrush = new SolidBrush(Color.FromArgb(0, 255, 0));
        private Pen borderPen = new Pen(Color.Black, 1);
        private Pen borderDashPen = new Pen(Color.FromArgb(0, 255, 0), 1);
        internal SolidBrush ForeColorBrush = new SolidBrush(Color.Black);
        internal SolidBrush BackColorBrush = new SolidBrush(Color.White);
        internal Color HighLightColor = Color.Red;
        internal Pen ForeColorPen = new Pen(Color.Black, 1);
        /// <summary>
        /// Every scale and translation goes through Multiply with Append, so OffsetX and OffsetY
        /// always hold the current canvas position of the shape's origin.
        /// </summary>
        internal Matrix ShapeTransform = new Matrix();
        /// <summary>
        /// Holds the last width and height ratios applied by the Size setter, not a size in pixels.
        /// </summary>
        private SizeF size = new SizeF(1, 1);
        /// <summary>
        /// Both limits are in unscaled units; the Size setter multiplies them by scaleFactor before
        /// clamping.
        /// </summary>
        internal SizeF MinSize = new SizeF(10, 10);
        internal SizeF MaxSize = new SizeF(100, 100);
        private List<System.Windows.Forms.MenuItem> contextMenuItem = new List<System.Windows.Forms.MenuItem>();
        /// <summary>
        /// PaintBorder reads this to decide which resize handles to draw.
        /// </summary>
        internal Sizeable Sizeable = Sizeable.BOTH; //Ez mondja meg, hogy milyen irányban lehet IU-val méretezni
        /// <summary>
        /// ShapeArea grows the profile bounds on each side by this amount times scaleFactor.
        /// </summary>
        internal SizeF InflateSize = new SizeF(15, 15); //Ezzel lehet a Profile-nál nagyobb területet megvizsgálni osztani
        /// <summary>
        /// Starts at 1, and each ScaleShape call multiplies it by the given factor.
        /// </summary>
        internal float scaleFactor = 1;

        /// <summary>
        /// The parent's RefreshReference sets this. The Tag setter writes the owner's tag field
        /// through it.
        /// </summary>
        internal Shape Owner;
        private List<Shape> dependentShape = new List<Shape>();

        //-----------------Event--------------------------



        public event DeleteShapeHandler Deleted;
        /// <summary>
        /// Handlers receive a LogItem that carries the attribute kind, the old value and the new
        /// value.
        /// </summary>
        public event ChangedHandler AttributeChanged;
        /// <summary>
        /// Handlers receive the canvas rectangle to repaint; MoveShape sends Rectangle.Empty.
        /// </summary>
        public event PaintHandler Invalidate;

        //----------------------Constructor--------------------------
        public Shape() {
        }

        /// <summary>
        /// Tag is set through its setter, but no handler can be subscribed yet, so the log and
        /// repaint calls in that setter have no effect here.
        /// </summary>
        public Shape(PointF l, string tag) {
            this.Tag = tag;
            // The default constructor used during deserialization skips this, so RefreshReference
            // sets the dash style again.
            this.borderDashPen.DashStyle = DashStyle.Dash;
            // Pre-increment, so ids start at 1 and the counter always equals the last id handed
            // out.
            this.hash = ++id;
        }



        //----------------------Property--------------------------

        [XmlIgnore]
        [Category("Appearance")]
        [Description("ForeColor of the item.")]
        [DynamicBrowsable(new string[] {"Step",
            "DivS",
            "DivD",
            "KonvS",
            "KonvD",
            "Goto",
            "Label",
            "Path",
            "Text",
            "Transition",
            "Action"})]
        public Color ForeColor {
            get => ForeColorBrush.Color;
            set {
                // The log entry is raised while the brush still holds the old color, so ForeColor
                // yields the previous value.
                AttributeChanged?.Invoke(new LogItem(this, AttributeType.F_COLOR, ForeColor, value));
                this.InvalidateShape(ShapeProfile.GetBounds());
                this.ForeColorBrush = new SolidBrush(value);
                // The pen is rebuilt with the current PenSize, so changing the color keeps the
                // line width.
                this.ForeColorPen = new Pen(value, this.PenSize);

                // On an Item, every input and output pin is recolored to match; each one is cast
                // to Pin.
                if (this is Item) {
                    foreach (Shape s in (this as Item).Inputs) {
                        ((Pin)s).ForeColor = value;
                    }
                    foreach (Shape s in (this as Item).Outputs) {
                        ((Pin)s).ForeColor = value;
                    }
                }
            }
        }

        [Browsable(true)]
        [XmlIgnore]
        [Category("Appearance")]
        [Description("BackColor of the item.")]
        [DynamicBrowsable(new string[] { "Step", "Goto", "Text", "Label", "Action" })]
        public Color BackColor {
            get => BackColorBrush.Color;
            set {
                // As with ForeColor, the old color is read before the brush is replaced.
                AttributeChanged?.Invoke(new LogItem(this, AttributeType.B_COLOR, BackColor, value));
                InvalidateShape(ShapeProfile.GetBounds());
                BackColorBrush = new SolidBrush(value);
            }
        }

        /// <summary>
        /// These string properties stand in for the Color properties in XML, which are XmlIgnore.
        /// </summary>
        [XmlElement("ForeColor")]
        [Browsable(false)]
        [DefaultValue("Black")]
        public string XML_ForeColor {
            get => this.ForeColor.Name;
            set {
                // This sets the fields directly rather than going through ForeColor, so loading a
                // file raises no log entry or repaint.
                this.ForeColorBrush = new SolidBrush(Color.FromName(value));
                this.ForeColorPen = new Pen(Color.FromName(value), 1);
            }
        }

        [XmlElement("BackColor")]
        [Browsable(false)]
        [DefaultValue("White")]
        public string XML_BackColor {
            get => this.BackColor.Name;
            set {
                this.BackColorBrush = new SolidBrush(Color.FromName(value));
            }
        }

        [XmlElement("GrabPoint")]
        [Browsable(false)]
        public PointF XML_GrabPoint {
            // The grab point is written rounded to whole units.
            get => new PointF((float)Math.Round(this.GrabPoint.X, 0), (float)Math.Round(this.GrabPoint.Y, 0));
            set { this.GrabPoint = value; }
        }

        //Az alakzat elhelyezkedését határozza meg AKTUÁLIS canvason
        internal virtual PointF Location {
            get => new PointF(ShapeTransform.OffsetX, ShapeTransform.OffsetY);
            set {
                // The old position is captured before moving, so the LOCATION log entry gets both
                // ends of the move.
                PointF loc = this.Location;
                this.MoveShape(value);
                foreach (Shape s in this.DependentShape) {
                    // Setting each dependent's Location recurses, so the dependents of dependents
                    // follow as well.
                    s.Location = new PointF(value.X - s.GrabPoint.X * scaleFactor, value.Y - s.GrabPoint.Y * scaleFactor);
                }
                AttributeChanged?.Invoke(new LogItem(this, AttributeType.LOCATION, loc, value));
            }
        }

        [XmlElement("Location")]
        [Category("Layout")]
        [DynamicBrowsable(new string[] { "Step", "DivD", "KonvS", "KonvD", "Goto", "Text", "DivS", "Transition", "Action" })]
        [DisplayName("Location")]
        [Description("Position of the item in canvas.")]
        public Point XML_Location {
            // Dividing by scaleFactor turns the canvas offset back into unscaled units, so the
            // saved and shown position does not depend on the current zoom; the setter scales
            // it back.
            get => new Point((int)Math.Round(ShapeTransform.OffsetX / scaleFactor, 0), (int)Math.Round(ShapeTransform.OffsetY / scaleFactor, 0));
            set => this.Location = new PointF(value.X * scaleFactor, value.Y * scaleFactor);
        }

        //Az alakzat méretét a Jelenlegi Scale alapján határozza meg
        internal virtual SizeF Size {
            // The size is read from the current profile bounds, so it is in canvas units at the
            // current zoom and rounded to whole pixels.
            get => new SizeF((float)Math.Round(ShapeProfile.GetBounds().Width, 0), (float)Math.Round(ShapeProfile.GetBounds().Height, 0));
            set {
                float width = value.Width;
                float height = value.Height;

                // The limits are compared at the current zoom; for example, MinSize.Width 10 at
                // scaleFactor 1.5 raises any narrower request to 15.
                if (width < MinSize.Width * scaleFactor) width = (float)Math.Round(MinSize.Width * scaleFactor, 1);
                else if (width > MaxSize.Width * scaleFactor) width = (float)Math.Round(MaxSize.Width * scaleFactor, 1);

                if (height < MinSize.Height * scaleFactor) height = (float)Math.Round(MinSize.Height * scaleFactor, 1);
                else if (height > MaxSize.Height * scaleFactor) height = (float)Math.Round(MaxSize.Height * scaleFactor, 1);

                // This turns the target size into a ratio of the current size; a current width of
                // 40 and a target of 60 gives 1.5.
                float dwidth = (float)Math.Round(width / this.Size.Width, 4);
                float dheight = (float)Math.Round(height / this.Size.Height, 4);

                // When both ratios round to exactly 1, nothing is logged or transformed.
                if (dwidth != 1 || dheight != 1) {
                    AttributeChanged?.Invoke(new LogItem(this, AttributeType.SIZE, Size, value));
                    this.SizeShape(dwidth, dheight);
                    size = new SizeF(dwidth, dheight);
                }
            }
        }

        [XmlElement("Size")]
        [Category("Layout")]
        [DynamicBrowsable(new string[] { "Step", "DivD", "KonvS", "KonvD", "Goto", "Text", "DivS", "Action" })]
        [DisplayName("Size")]
        [Description("Size of the item.")]
        public SizeF XML_Size {
            // Like XML_Location, this reports the size at zoom 1, and the setter scales the value
            // to the current zoom before it goes to Size.
            get => new SizeF((float)Math.Round(this.ShapeProfile.GetBounds().Width / scaleFactor, 0), (float)Math.Round(this.ShapeProfile.GetBounds().Height / scaleFactor, 0));
            set => this.Size = new SizeF(value.Width * scaleFactor, value.Height * scaleFactor);
        }

        /// <summary>
        /// Example: bounds of 50x20 at scaleFactor 2 with InflateSize 15 grow by 30 on each side,
        /// giving 110x80. Repaint requests and the highlight frame use this area.
        /// </summary>
        internal RectangleF ShapeArea {
            get {
                RectangleF area = this.ShapeProfile.GetBounds();
                area.Inflate(InflateSize.Width * scaleFactor, InflateSize.Height * scaleFactor);
                return area;
            }
        }


        internal virtual ShapeBorder ShapeBorder {
            get => shapeBorder;
            set {
                shapeBorder = value;
                this.InvalidateShape(ShapeArea);
            }
        }

        internal bool Highlight {
            get => highlight;
            set {
                // Returning early on an unchanged value avoids a needless repaint.
                if (value == highlight) return;
                highlight = value;
                InvalidateShape(ShapeArea);
            }
        }

        internal virtual bool Hover {
            get => hover;
            set {
                if (value == hover) return;
                hover = value;
                InvalidateShape(ShapeArea);
            }
        }

        [Category("Appearance")]
        [Description("Block line width")]
        [DefaultValue(1)]
        [DynamicBrowsable(new string[] { "Step", "Text", "Goto", "Path", "Action" })]
        public float PenSize {
            // PenSize is simply the width of the foreground pen, which is changed in place.
            get => ForeColorPen.Width;
            set {
                ForeColorPen.Width = value;
                this.InvalidateShape(ShapeArea);
            }
        }

        internal virtual ShapeState ShapeState {
            get => shapeState;
            set {
                shapeState = value;
                InvalidateShape(ShapeArea);
            }
        }

        [Category("General")]
        [Description("Block tag")]
        [DefaultValue("")]
        [DynamicBrowsable(new string[] { "Step", "Label", "DivS", "DivD", "KonvS", "KonvD", "Transition" })]
        public virtual string Tag {
            get => tag;
            set {
                // The log entry is raised before assignment so it records the previous tag.
                this.ShapeAttributeChanged(new LogItem(this, AttributeType.TAG, this.tag, value));
                tag = value;
                // Dependents take the same tag, and their setters pass it further down.
                foreach (Shape s in DependentShape) {
                    s.Tag = value;
                }
                if (this.Owner != null) {
                    // The owner's field is written directly, bypassing its setter. That avoids a
                    // second log entry and stops the owner from pushing the tag back down to this
                    // shape.
                    this.Owner.tag = value;
                }
                this.InvalidateShape(ShapeProfile.GetBounds());
            }
        }

        [Browsable(false)]
        public List<Shape> DependentShape {
            get => dependentShape;
            set => dependentShape = value;
        }

        [Browsable(false)]
        public int Hash {
            get => hash;
            set {
                // Assigning a loaded hash bumps the static counter when needed, so later
                // constructors never hand out a number at or below it.
                hash = value;
                if (id < value)
                    id = value;
            }
        }

        [Browsable(false)]
        internal List<System.Windows.Forms.MenuItem> ContextMenuItem {
            get => contextMenuItem;
            set => contextMenuItem = value;
        }

        //-------------------------------METHOD-------------------------------


        //jelölés funkciók: kiemelés, érintés, hiba
        public virtual void PaintHover(Graphics g, float scaleFactor) {
        }

        /// <summary>
        /// Draws a filled rounded frame around ShapeArea with 4x4 corner arcs. The outline rebuilds
        /// HighLightColor from R, G and B only, so it is drawn fully opaque.
        /// </summary>
        public virtual void PaintHighlight(Graphics g, float scaleFactor) {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = new GraphicsPath()) {
                path.AddArc(new RectangleF(ShapeArea.Location, new SizeF(4, 4)), 180, 90);
                path.AddArc(new RectangleF(PointF.Add(ShapeArea.Location, new SizeF(ShapeArea.Width - 3 - 2, 0)), new SizeF(4, 4)), 270, 90);
                path.AddArc(new RectangleF(PointF.Add(ShapeArea.Location, new SizeF(ShapeArea.Width - 3 - 2, ShapeArea.Height - 3 - 2)), new SizeF(4, 4)), 0, 90);
                path.AddArc(new RectangleF(PointF.Add(ShapeArea.Location, new SizeF(0, ShapeArea.Height - 3 - 2)), new SizeF(4, 4)), 90, 90);
                path.CloseFigure();
                using (SolidBrush brush = new SolidBrush(HighLightColor))
                    g.FillPath(brush, path);
                using (Pen pen = new Pen(Color.FromArgb(HighLightColor.R, HighLightColor.G, HighLightColor.B), 1))
                    g.DrawPath(pen, path);
            }
            // Smoothing is reset after drawing because the Graphics object is shared with the rest
            // of the painting.
            g.SmoothingMode = SmoothingMode.Default;
        }


        public abstract void PaintShape(Graphics g);

        //------------Public method--------------------

        //Törlés
        public virtual void Remove() {
            // Deleted fires for the parent first and then, through recursion, for each dependent.
            // The REMOVE log entry comes last, with this shape as the old value and null as the
            // new one.
            this.ShapeDeleted(this);
            foreach (Shape s in this.DependentShape) {
                s.Remove();
            }
            this.ShapeAttributeChanged(new LogItem(this, AttributeType.REMOVE, this, null));
        }

        //Referenciák újraépítése, mindegy, hogy még mi kell hozzá
        public virtual void RefreshReference(ChartData cd) {
            // Shapes built by the default constructor during deserialization reach this point with
            // a solid dash pen.
            this.borderDashPen.DashStyle = DashStyle.Dash;
            foreach (Shape s in DependentShape) {
                // Each dependent gets its owner before recursing. Subscribing the parent's relay
                // methods then makes a child's repaint requests and log entries surface on the
                // parent's own events.
                s.Owner = this;
                s.RefreshReference(cd);
                s.Invalidate += new PaintHandler(this.InvalidateShape);
                s.AttributeChanged += new ChangedHandler(this.ShapeAttributeChanged);
            }
        }

        /// <summary>
        /// The base shape writes no SVG; subclasses override this to emit their own markup.
        /// </summary>
        public virtual void Shape2Svg(StringBuilder sb) {
        }


        //-------------Internal method-------------------
        public virtual Shape Clone() {
            // The base returns null; subclasses that support copying override this.
            return null;
        }

        /// <summary>
        /// A hidden shape returns before the loop, so its dependents are not painted either.
        /// </summary>
        internal void Paint(Graphics graphics, float scaleFactor) {
            if (this.ShapeState == ShapeState.HIDE)
                return;
            this.PaintShape(graphics);
            // The selection border is skipped for disabled shapes and for Path objects.
            if (this.ShapeBorder == ShapeBorder.CLICK && this.ShapeState != ShapeState.DISABLE && !(this is Path))
                this.PaintBorder(graphics, scaleFactor);
            if (highlight)
                PaintHighlight(graphics, scaleFactor);
            // The highlight is drawn in any state, but hover feedback is not drawn for disabled
            // shapes.
            if (hover && this.ShapeState != ShapeState.DISABLE)
                this.PaintHover(graphics, scaleFactor);

            // Dependents are drawn after their parent, so they appear on top of it.
            foreach (Shape s in DependentShape) {
                s.Paint(graphics, scaleFactor);
            }
        }

        private void PaintBorder(Graphics g, float scaleFactor) {
            RectangleF container = this.ShapeProfile.GetBounds();

            // Each handle below is a 6x6 square centered on its point, hence the -3 offsets.
            g.DrawRectangle(borderDashPen, Rectangle.Round(container));
            // Corner handles appear only when the shape can be sized both ways and is at least 16
            // pixels tall.
            if (container.Height >= 16 && this.Sizeable == Sizeable.BOTH) {
                RectangleF[] re = {
                    new RectangleF(container.Left - 3, container.Top - 3, 6, 6),
                    new RectangleF(container.Right - 3, container.Top - 3, 6, 6),
                    new RectangleF(container.Right - 3, container.Bottom - 3, 6, 6),
                    new RectangleF(container.Left - 3, container.Bottom - 3, 6, 6) };

                g.FillRectangles(borderBrush, re);
                g.DrawRectangles(borderPen, re);
            }

            if (this.Sizeable == Sizeable.HORIZONTAL || this.Sizeable == Sizeable.BOTH) {
                RectangleF[] re = {
                    new RectangleF(container.Right - 3, container.Top + (container.Height / 2) - 3, 6, 6),
                    new RectangleF(container.Left - 3, container.Bottom - (container.Height / 2) - 3, 6, 6) };
                g.FillRectangles(borderBrush, re);
                g.DrawRectangles(borderPen, re);

            }
            if (this.Sizeable == Sizeable.VERTICAL || this.Sizeable == Sizeable.BOTH) {
                RectangleF[] re = {
                    new RectangleF(container.Left + (container.Width / 2) - 3, container.Top - 3, 6, 6),
                    new RectangleF(container.Right - (container.Width / 2) - 3, container.Bottom - 3, 6, 6) };
                g.FillRectangles(borderBrush, re);
                g.DrawRectangles(borderPen, re);
            }
        }

        //Jelenlegi scalefactor alapján méretezi az alakzatot
        internal virtual void ScaleShape(float scale) {
            // The matrix scales about the canvas origin, so the position scales too: a shape at
            // offset (10,20) scaled by 2 ends up at (20,40).
            scaleFactor *= scale;
            Matrix transform = new Matrix(scale, 0, 0, scale, 0, 0);
            ShapeProfile.Transform(transform);
            this.ShapeTransform.Multiply(transform, MatrixOrder.Append);

            foreach (Shape s in this.DependentShape) {
                s.ScaleShape(scale);
            }
        }

        //Beviteli koordináta alapján elmozgatja a shapet
        internal void MoveShape(PointF location) {
            // Only the difference from the current offset is applied; moving from (30,40) to
            // (50,45) translates by (20,5).
            float dx = location.X - this.ShapeTransform.OffsetX;
            float dy = location.Y - this.ShapeTransform.OffsetY;
            Matrix transform = new Matrix(1, 0, 0, 1, dx, dy);

            this.ShapeProfile.Transform(transform);
            this.ShapeTransform.Multiply(transform, MatrixOrder.Append);
            // Rectangle.Empty is passed rather than an area, and the subscriber decides what to
            // repaint.
            this.InvalidateShape(Rectangle.Empty);
        }

        /// <summary>
        /// Scaling about the canvas origin also moves the shape, so the saved origin is restored
        /// afterwards. For example, at x 100 with a ratio of 2, the offset becomes 200, and
        /// MoveShape then shifts it back by 100.
        /// </summary>
        internal void SizeShape(float width, float height) {
            width = (float)Math.Round(width, 3);
            height = (float)Math.Round(height, 3);
            PointF origin = this.Location;
            Matrix scale = new Matrix(width, 0, 0, height, 0, 0);
            this.ShapeProfile.Transform(scale);
            this.ShapeTransform.Multiply(scale, MatrixOrder.Append);
            this.MoveShape(origin);
        }

        internal void InvalidateShape(RectangleF rec) {
            this.Invalidate?.Invoke(rec);
        }

        internal void ShapeAttributeChanged(LogItem li) {
            AttributeChanged?.Invoke(li);
        }

        internal void ShapeDeleted(Shape sender) {
            Deleted?.Invoke(sender);
        }

        internal bool CompareHash(int hash) {
            if (this.hash == hash)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The SVG output puts each parent before its dependents, the same order as painting.
        /// Its numbers take a decimal point, whatever the user's culture.
        /// </summary>
        public void ToSvg(StringBuilder sb) {
            // The culture is saved and put back in finally, so it is restored even if a subclass
            // throws. Each recursive call saves and restores the culture in the same way.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try {
                this.Shape2Svg(sb);
                foreach (Shape s in this.dependentShape) {
                    s.ToSvg(sb);
                }
            }
            finally {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        //--------------Custom Type Descriptor----------------
        protected PropertyDescriptorCollection GetCustomizeProperties(Attribute[] attributes) {
            // Passing true for noCustomTypeDesc makes TypeDescriptor reflect over the class,
            // instead of calling back into this object's GetProperties and recursing.
            PropertyDescriptorCollection InstancePropsList = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptorCollection realProps = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            foreach (PropertyDescriptor pd in InstancePropsList) {
                // Every property is wrapped in a DynamicBrowsablePropertyDescriptor before it is
                // returned.
                realProps.Add(new DynamicBrowsablePropertyDescriptor(pd));
            }
            return realProps;
        }

        /// <summary>
        /// This and the following members pass true for the same reason: they fall back to default
        /// reflection, so they do not call back into this object.
        /// </summary>
        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName() {
            return TypeDescriptor.GetComponentName(this, true);
        }
        /// <summary>
        /// The shape itself owns every property that is listed.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            return this;
        }

        public AttributeCollection GetAttributes() {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            // A property marked DynamicBrowsable is kept only if one of its tokens equals the
            // runtime class name exactly. BackColor, for example, lists Step, Goto, Text, Label
            // and Action, so a Path object loses it. Properties without the attribute always stay.
            PropertyDescriptorCollection realProps = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            PropertyDescriptorCollection pds = GetCustomizeProperties(attributes);
            foreach (PropertyDescriptor pd in pds) {
                realProps.Add(pd);
                foreach (Attribute a in pd.Attributes) {
                    if (a is DynamicBrowsable) {
                        bool vis = false;
                        foreach (string token in (a as DynamicBrowsable).Classes) {
                            if (token.Equals(GetType().Name)) {
                                vis = true;
                            }
                        }
                        if (!vis)
                            realProps.Remove(pd);
                    }
                }
            }
            return realProps;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
            // The overload without arguments returns the wrapped properties without the class-name
            // filter.
            return GetCustomizeProperties(new Attribute[] { });
        }

        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public PropertyDescriptor GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public string GetClassName() {
            return TypeDescriptor.GetClassName(this, true);
        }
    }
}
