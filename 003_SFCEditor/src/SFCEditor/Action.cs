/*
 * Draws an action box tied to an owner shape, both on screen and as SVG text. Assigning Location
 * picks the connection side from where the box sits relative to its owner, and PaintItem and
 * Shape2Svg both read that side to draw a four-point connector between facing edges. Both then
 * draw the box: a header with qualifier and name plus the code body, or just the body when the
 * owner is a Transition. The ActionCode and Qualifier setters report old and new values as a
 * LogItem through ShapeAttributeChanged before storing the value and repainting the shape's area.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;

namespace SFCEditor {
    // Records a change of a shape attribute
    public struct LogItem {
        /// <summary>
        /// The shape whose attribute changed; Action passes itself here.
        /// </summary>
        public Shape Sender;
        public SFCEditor.Enumerators.AttributeType Attribute;
        /// <summary>
        /// Holds the value read before the assignment, because the setters build the LogItem before
        /// they store the new value.
        /// </summary>
        public object OldValue;
        public object NewValue;

        /// <summary>
        /// Stores the four values unchanged, with no checks, so a null sender or value is kept as
        /// given.
        /// </summary>
        public LogItem(Shape sender, Enumerators.AttributeType attribute, object oldValue, object newValue) {
            this.Sender = sender;
            this.Attribute = attribute;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }

    [Serializable()]
    public class Action: Item {
        #region CONSTANT
        /// <summary>
        /// The default box is 100 by 50; both constants are cast to Int32 when the profile
        /// rectangle is built.
        /// </summary>
        private const float _width = 100;
        private const float _height = 50;
        #endregion

        #region BEHAVIOUR
        private Enumerators.Qualifiers _qualifier;
        /// <summary>
        /// One StringFormat shared by every DrawString call in PaintItem, which changes its
        /// alignment between calls, so each text block must set the alignment it needs first.
        /// </summary>
        private StringFormat sf = new StringFormat();
        #endregion

        #region EDITOR VARIABLE
        public bool right = true;
        /// <summary>
        /// Starts as RIGHT and is reassigned by the Location setter only while Owner is non-null;
        /// NONE makes both renderers skip the connector.
        /// </summary>
        public Enumerators.ConnectionSide Side = Enumerators.ConnectionSide.RIGHT;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Sets limits of 200 by 400 at most and 50 by 15 at least (MinSize takes _height as its
        /// width), a 1-unit pen and a 100 by 50 profile rectangle.
        /// </summary>
        public Action() {
            MaxSize = new SizeF(200, 400);
            MinSize = new SizeF(_height, 15);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            base.PenSize = 1;
            ShapeProfile.AddRectangle(new Rectangle(0, 0, (Int32)_width, (Int32)_height));
            Sizeable = Enumerators.Sizeable.BOTH;
            Name = name;
        }

        /// <summary>
        /// Runs the same setup as the parameterless constructor after the base constructor, then
        /// assigns Location again through the overridden setter, so Side is recomputed here if
        /// Owner is already set.
        /// </summary>
        public Action(PointF l, string name): base (l, name) {
            MaxSize = new SizeF(200, 400);
            MinSize = new SizeF(_height, 15);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            base.PenSize = 1;
            ShapeProfile.AddRectangle(new Rectangle(0, 0, (Int32)_width, (Int32)_height));
            Sizeable = Enumerators.Sizeable.BOTH;
            Location = l;
            Name = name;
        }
        #endregion

        #region PAINT ROUTINE
        /// <summary>
        /// Draws the connector first and the filled box after it, so the box covers any part of the
        /// line that crosses it.
        /// </summary>
        public override void PaintItem(Graphics g) {
            // RIGHT means the action sits right of its owner: the line leaves the action's left
            // edge, runs 10 scaled units out, crosses to 10 units beyond the owner's right edge
            // and ends on that edge. The y values pass through GraphicsEngine.SnapToGrid with the
            // current scaleFactor.
            if (Side == Enumerators.ConnectionSide.RIGHT) {
                g.DrawLines(ForeColorPen, new PointF[] {
                    new PointF(Location.X, GraphicsEngine.SnapToGrid(Location.Y + Size.Height / 2, scaleFactor)),
                    new PointF(Location.X - 10 * scaleFactor, GraphicsEngine.SnapToGrid(Location.Y + Size.Height / 2, scaleFactor)),
                    new PointF(Owner.Location.X + Owner.Size.Width + 10 * scaleFactor, GraphicsEngine.SnapToGrid(Owner.Location.Y + Owner.Size.Height / 2, scaleFactor)),
                    new PointF(Owner.Location.X + Owner.Size.Width, GraphicsEngine.SnapToGrid(Owner.Location.Y + Owner.Size.Height / 2, scaleFactor))});
            }
            else if (Side == Enumerators.ConnectionSide.LEFT) {
                // Mirror of RIGHT: starts at the action's right edge and ends on the owner's left
                // edge, with the same 10-unit stubs.
                g.DrawLines(ForeColorPen, new PointF[] {
                    new PointF(Location.X + Size.Width, GraphicsEngine.SnapToGrid(Location.Y + Size.Height / 2, scaleFactor)),
                    new PointF(Location.X + Size.Width + 10 * scaleFactor, GraphicsEngine.SnapToGrid(Location.Y + Size.Height / 2, scaleFactor)),
                    new PointF(Owner.Location.X - 10 * scaleFactor, GraphicsEngine.SnapToGrid(Owner.Location.Y + Owner.Size.Height / 2, scaleFactor)),
                    new PointF(Owner.Location.X, GraphicsEngine.SnapToGrid(Owner.Location.Y + Owner.Size.Height / 2, scaleFactor))});
            }
            else if (Side == Enumerators.ConnectionSide.TOP) {
                // TOP means the action is above: from the bottom centre of the action down 10, to
                // 10 above the owner's top centre, then onto it. Here y is not snapped.
                g.DrawLines(ForeColorPen, new PointF[] {
                    new PointF(Location.X + Size.Width / 2, Location.Y + Size.Height),
                    new PointF(Location.X + Size.Width / 2, Location.Y + Size.Height + 10 * scaleFactor),
                    new PointF(Owner.Location.X + Owner.Size.Width / 2, Owner.Location.Y - 10 * scaleFactor),
                    new PointF(Owner.Location.X + Owner.Size.Width / 2, Owner.Location.Y)});
            }
            else if (Side == Enumerators.ConnectionSide.BOTTOM) {
                // Action below its owner: from the action's top centre up 10, to 10 under the
                // owner's bottom centre, then onto that edge.
                g.DrawLines(ForeColorPen, new PointF[] {
                    new PointF(Location.X + Size.Width / 2, Location.Y),
                    new PointF(Location.X + Size.Width / 2, Location.Y - 10 * scaleFactor),
                    new PointF(Owner.Location.X + Owner.Size.Width / 2, Owner.Location.Y + Owner.Size.Height + 10 * scaleFactor),
                    new PointF(Owner.Location.X + Owner.Size.Width / 2, Owner.Location.Y + Owner.Size.Height)});
            }

            //Paint the main shape
            g.FillRectangle(BackColorBrush, Location.X, Location.Y, Size.Width, Size.Height);
            // Side NONE falls through every branch above, so only the box and its text are drawn.
            g.DrawRectangle(ForeColorPen, Location.X, Location.Y, Size.Width, Size.Height);

            // The font grows with scaleFactor, e.g. 9 points at 1.0 and 18 at 2.0; the using block
            // disposes it after the text is drawn.
            using (var font = new Font("Tahoma", 9 * scaleFactor)) {
                // Owners other than Transition get the full layout: a 15-unit header holding a
                // 25-unit qualifier cell and the name, with the code below.
                if (!(Owner is Transition)) {
                    // Darkens the header band with a horizontal gradient from black at alpha 60 on
                    // the left to transparent on the right.
                    g.FillRectangle(new LinearGradientBrush(new RectangleF(Location.X, Location.Y, Size.Width, 15 * scaleFactor), Color.FromArgb(60, 0, 0, 0), Color.Transparent, LinearGradientMode.Horizontal), Location.X, Location.Y, Size.Width, 15 * scaleFactor);
                    g.DrawLine(ForeColorPen, new PointF(Location.X, Location.Y + 15 * scaleFactor), new PointF(Location.X + Size.Width, Location.Y + 15 * scaleFactor));
                    // Vertical divider 25 scaled units in, splitting the qualifier cell from the
                    // name cell.
                    g.DrawLine(ForeColorPen, new PointF(Location.X + 25 * scaleFactor, Location.Y + 15 * scaleFactor), new PointF(Location.X + 25 * scaleFactor, Location.Y));

                    //Paint the qualifier
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    // Both alignments are reset to Center just above because sf is shared and the
                    // previous body paint left them at Near.
                    g.DrawString(_qualifier.ToString(), font, ForeColorBrush, new RectangleF(Location, new SizeF(25 * scaleFactor, 15 * scaleFactor)), sf);

                    //Paint the name
                    g.DrawString(Name, font, ForeColorBrush, new RectangleF(Location.X + 25 * scaleFactor, Location.Y, Size.Width - 25 * scaleFactor, 15 * scaleFactor), sf);

                    //Paint the body
                    sf.Alignment = StringAlignment.Near;
                    // The body starts under the header with 5-unit side margins, top-left aligned;
                    // the trimming set in the constructor ends overflowing text with an ellipsis.
                    sf.LineAlignment = StringAlignment.Near;
                    g.DrawString(code, font, ForeColorBrush, new RectangleF(Location.X + 5 * scaleFactor, Location.Y + 15 * scaleFactor, Size.Width - 10 * scaleFactor, Size.Height - 15 * scaleFactor), sf);
                }
                else {
                    //Paint the body
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;
                    // Under a Transition the code fills the whole box inset by 2 units on each
                    // side, with no header.
                    g.DrawString(code, font, ForeColorBrush, new RectangleF(Location.X + 2 * scaleFactor, Location.Y + 2 * scaleFactor, Size.Width - 4 * scaleFactor, Size.Height - 4 * scaleFactor), sf);
                }
            }
        }
        #endregion

        #region PROCEDURES
        /// <summary>
        /// Returns null without running any checks.
        /// </summary>
        public override ValidatingMessage Validate() {
            return null;
        }

        public override string ToString() {
            return Name.ToString();
        }

        /// <summary>
        /// Writes the same picture as PaintItem into sb as SVG. It uses XML_Location and XML_Size
        /// with no scale factor, snaps y with factor 1 and writes the elements in the same order so
        /// the box covers the connector.
        /// </summary>
        public override void Shape2Svg(StringBuilder sb) {
            if (Side == Enumerators.ConnectionSide.RIGHT) {
                // Same four points as the RIGHT branch of PaintItem, as one path with stroke
                // colour from ForeColor and stroke width from PenSize.
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} \" style=\"fill:none;stroke:rgb({8},{9},{10});stroke-width:{11}\"/>\n"
                , XML_Location.X
                , (Int32)GraphicsEngine.SnapToGrid(XML_Location.Y + XML_Size.Height / 2, 1)
                , XML_Location.X - 10
                , (Int32)GraphicsEngine.SnapToGrid(XML_Location.Y + XML_Size.Height / 2, 1)
                , Owner.XML_Location.X + Owner.XML_Size.Width + 10
                , (Int32)GraphicsEngine.SnapToGrid(Owner.XML_Location.Y + Owner.XML_Size.Height / 2, 1)
                , Owner.XML_Location.X + Owner.XML_Size.Width
                , (Int32)GraphicsEngine.SnapToGrid(Owner.XML_Location.Y + Owner.XML_Size.Height / 2, 1)
                , (Int32)ForeColor.R
                , (Int32)ForeColor.G
                , (Int32)ForeColor.B
                , PenSize);
            }
            else if (Side == Enumerators.ConnectionSide.LEFT) {
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} \" style=\"fill:none;stroke:rgb({8},{9},{10});stroke-width:{11}\"/>\n"
                , XML_Location.X + XML_Size.Width
                , (Int32)GraphicsEngine.SnapToGrid(XML_Location.Y + XML_Size.Height / 2, 1)
                , XML_Location.X + XML_Size.Width + 10
                , (Int32)GraphicsEngine.SnapToGrid(XML_Location.Y + XML_Size.Height / 2, 1)
                , Owner.XML_Location.X - 10
                , (Int32)GraphicsEngine.SnapToGrid(Owner.XML_Location.Y + Owner.XML_Size.Height / 2, 1)
                , Owner.XML_Location.X
                , (Int32)GraphicsEngine.SnapToGrid(Owner.XML_Location.Y + Owner.XML_Size.Height / 2, 1)
                , (Int32)ForeColor.R
                , (Int32)ForeColor.G
                , (Int32)ForeColor.B
                , PenSize);
            }
            else if (Side == Enumerators.ConnectionSide.TOP) {
                // In TOP and BOTTOM only the x values are cast to Int32, so y values may be
                // written with decimals.
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} \" style=\"fill:none;stroke:rgb({8},{9},{10});stroke-width:{11}\"/>\n"
                , (Int32)(XML_Location.X + XML_Size.Width / 2)
                , XML_Location.Y + XML_Size.Height
                , (Int32)(XML_Location.X + XML_Size.Width / 2)
                , XML_Location.Y + XML_Size.Height + 10
                , (Int32)(Owner.XML_Location.X + Owner.XML_Size.Width / 2)
                , Owner.XML_Location.Y - 10
                , (Int32)(Owner.XML_Location.X + Owner.XML_Size.Width / 2)
                , Owner.XML_Location.Y
                , (Int32)ForeColor.R
                , (Int32)ForeColor.G
                , (Int32)ForeColor.B
                , PenSize);
            }
            else if (Side == Enumerators.ConnectionSide.BOTTOM) {
                sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} \" style=\"fill:none;stroke:rgb({8},{9},{10});stroke-width:{11}\"/>\n"
                , (Int32)(XML_Location.X + XML_Size.Width / 2)
                , XML_Location.Y
                , (Int32)(XML_Location.X + XML_Size.Width / 2)
                , XML_Location.Y - 10
                , (Int32)(Owner.XML_Location.X + Owner.XML_Size.Width / 2)
                , Owner.XML_Location.Y + Owner.XML_Size.Height + 10
                , (Int32)(Owner.XML_Location.X + Owner.XML_Size.Width / 2)
                , Owner.XML_Location.Y + Owner.XML_Size.Height
                , (Int32)ForeColor.R
                , (Int32)ForeColor.G
                , (Int32)ForeColor.B
                , PenSize);
            }
            // Alpha becomes an opacity from 0 to 1, e.g. a BackColor alpha of 128 gives 128 / 255
            // ≈ 0.502. Placeholders are numbered out of order, so 2 is the fill opacity and 3 to 5
            // the RGB.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n"
                               , XML_Size.Width
                               , XML_Size.Height
                               , BackColor.A / 255f
                               , BackColor.R
                               , BackColor.G
                               , BackColor.B
                               , PenSize
                               , ForeColor.A / 255f
                               , ForeColor.R
                               , ForeColor.G
                               , ForeColor.B
                               , XML_Location.X
                               , XML_Location.Y);

            // A fixed 12-point Tahoma is created only to supply size, family and style values for
            // the text attributes; nothing is drawn with it.
            using (var font = new Font("Tahoma", 12)) {
                if (!(Owner is Transition)) {
                    // The header band is filled from the SVG element whose id is black_gradient;
                    // this method does not write that element.
                    sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:url(#black_gradient);stroke-width:{2};stroke-opacity:0; stroke:rgb(0,0,0)\" x=\"{3}\" y=\"{4}\"/>\n"
                                       , XML_Size.Width
                                       , 15
                                       , PenSize
                                       , XML_Location.X
                                       , XML_Location.Y);

                    sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" style=\"stroke:rgb({4},{5},{6});stroke-width:{7}\"/>\n"
                                    , XML_Location.X
                                    , XML_Location.Y + 15
                                    , XML_Location.X + XML_Size.Width
                                    , XML_Location.Y + 15
                                    , ForeColor.R
                                    , ForeColor.G
                                    , ForeColor.B
                                    , PenSize);

                    // Divider at x + 25 from the top edge down to the header line, as in
                    // PaintItem.
                    sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" style=\"stroke:rgb({4},{5},{6});stroke-width:{7}\"/>\n"
                                    , XML_Location.X + 25
                                    , XML_Location.Y
                                    , XML_Location.X + 25
                                    , XML_Location.Y + 15
                                    , ForeColor.R
                                    , ForeColor.G
                                    , ForeColor.B
                                    , PenSize);

                    // Uses SVG 1.2 flowed text, which wraps inside the flowRegion rectangle; the
                    // qualifier goes into a 25 by 15 cell shifted down 2 units.
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\">\n"
                                  + "  <flowRegion>\n"
                                  + "    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n"
                                  + "  </flowRegion>\n"
                                  + "  <flowPara text-align=\"center\">\n"
                                  + "    {6}\n"
                                  + "  </flowPara>\n"
                                  + "</flowRoot>\n"
                                  , font.Size
                                  , font.FontFamily
                                  , 25
                                  , 15
                                  , XML_Location.X
                                  , XML_Location.Y + 2
                                  , _qualifier);

                    // The name is passed through SecurityElement.Escape so characters such as <
                    // and & become entities and do not break the markup.
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\">\n"
                                  + "  <flowRegion>\n"
                                  + "    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n"
                                  + "  </flowRegion>\n"
                                  + "  <flowPara text-align=\"center\">\n"
                                  + "    {6}\n"
                                  + "  </flowPara>\n"
                                  + "</flowRoot>\n"
                                  , font.Size
                                  , font.FontFamily
                                  , XML_Size.Width - 25
                                  , 15
                                  , XML_Location.X + 25
                                  , XML_Location.Y + 2
                                  , System.Security.SecurityElement.Escape(Name));

                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" font-style=\"{2}\">\n"
                                  + "  <flowRegion>\n"
                                  + "    <rect width=\"{3}\" height=\"{4}\" x=\"{5}\" y=\"{6}\"/>\n"
                                  + "  </flowRegion>\n",
                                    font.Size,
                                    font.FontFamily,
                                    font.Style,
                                    XML_Size.Width,
                                    XML_Size.Height - 15,
                                    XML_Location.X + 2,
                                    XML_Location.Y + 17);

                    // Each line of code becomes its own escaped flowPara; empty code still splits
                    // into one empty string, giving one empty paragraph.
                    foreach (string str in code.Split('\n')) {
                        sb.AppendFormat("  <flowPara style=\"fill:rgb({0},{1},{2})\">\n"
                                      + "     {3}\n"
                                      + "  </flowPara>\n"
                                      , ForeColor.R
                                      , ForeColor.G
                                      , ForeColor.B
                                      , System.Security.SecurityElement.Escape(str));
                    }

                    sb.Append("</flowRoot>\n");
                }
                else {
                    // Transition owners get only the body block, covering the whole box with a
                    // 2-unit offset.
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" font-style=\"{2}\">\n"
                                  + "  <flowRegion>\n"
                                  + "    <rect width=\"{3}\" height=\"{4}\" x=\"{5}\" y=\"{6}\"/>\n"
                                  + "  </flowRegion>\n",
                                    font.Size,
                                    font.FontFamily,
                                    font.Style,
                                    XML_Size.Width,
                                    XML_Size.Height,
                                    XML_Location.X + 2,
                                    XML_Location.Y + 2);

                    foreach (string str in code.Split('\n')) {
                        sb.AppendFormat("  <flowPara style=\"fill:rgb({0},{1},{2})\">\n"
                                      + "     {3}\n"
                                      + "  </flowPara>\n"
                                      , ForeColor.R
                                      , ForeColor.G
                                      , ForeColor.B
                                      , System.Security.SecurityElement.Escape(str));
                    }

                    sb.Append("</flowRoot>\n");
                }
            }
        }
        #endregion

        #region ATTRIBUTES
        /// <summary>
        /// MultilineStringEditor lets the property grid edit the code as multi-line text.
        /// </summary>
        [Description("User-defined action code."),
        Category("Special"),
        DefaultValue(""),
        DynamicBrowsable(new String[] {"Action"}),
        Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ActionCode {
            get { return code; }
            set {
                // The log entry is built before assigning so that reading ActionCode still gives
                // the old value; setting an equal value still logs an entry.
                ShapeAttributeChanged(new LogItem(this, Enumerators.AttributeType.ACTION_CODE, ActionCode, value));
                code = value;
                InvalidateShape(base.ShapeArea);
            }
        }

        /// <summary>
        /// Follows the same log, store and invalidate order as ActionCode.
        /// </summary>
        [Description("Action quantifier"),
        Category("Special"),
        DefaultValue(Enumerators.Qualifiers.N),
        DynamicBrowsable(new String[] { "Action" })]
        public SFCEditor.Enumerators.Qualifiers Qualifier {
            get { return _qualifier; }
            set {
                ShapeAttributeChanged(new LogItem(this, Enumerators.AttributeType.QUALIFIER, Qualifier, value));
                _qualifier = value;
                InvalidateShape(base.ShapeArea);
            }
        }
        #endregion

        #region FIELDS
        /// <summary>
        /// Starts as an empty string, so painting and code.Split work before any code is assigned.
        /// </summary>
        private string code = "";
        #endregion

        /// <summary>
        /// Only set is overridden; it updates Side from the new position and then stores the
        /// position through the base property.
        /// </summary>
        internal override PointF Location {
            get {
                return base.Location;
            }
            set {
                // With no owner, Side keeps its previous value and only the position is stored.
                if (Owner != null) {
                    float x1 = value.X - Owner.Location.X - Owner.Size.Width / 2 + Size.Width / 2;
                    float x2 = Owner.Location.Y - value.Y - Size.Height / 2;
                    float a = Owner.Size.Width / 4;
                    float b = Owner.Size.Height / 4;

                    // Chooses the side to connect on from where the action sits relative to its
                    // owner. It uses the new location, before that is stored. x1 is
                    // the horizontal offset between the two centres. x2 is the distance from the
                    // action's vertical centre up to the owner's top edge, and it is positive when
                    // the action is above. The term |x1/2 - a| + |x1/2 + a| - 2a reduces to
                    // max(|x1| - W/2, 0), where W is the owner's width. So TOP wins when the
                    // action is above the owner and outside a 45-degree wedge rising from the
                    // owner's top corners. Example: with W = 100 and x1 = 80, the term is 30, so
                    // TOP needs x2 > 30.
                    if (Math.Abs(0.5 * x1 - a) + Math.Abs(0.5 * x1 + a) - 2 * a < x2) {
                        Side = Enumerators.ConnectionSide.TOP;
                    }
                    else if (-1 * (Math.Abs(0.5 * x1 - a) + Math.Abs(0.5 * x1 + a) - 2 * a) - Owner.Size.Height > x2) {
                        // The mirror of TOP: the action's vertical centre is below the owner's
                        // bottom edge by more than max(|x1| − W/2, 0), placing it inside the wedge
                        // falling from the bottom corners.
                        Side = Enumerators.ConnectionSide.BOTTOM;
                    }
                    else if (Math.Abs(0.5 * (x2 + Owner.Size.Height / 2) - b) + Math.Abs(0.5 * (x2 + Owner.Size.Height / 2) + b) - 2 * b < x1 - Owner.Size.Width / 2) {
                        // The same test turned sideways: x2 + H/2 is the vertical offset between
                        // centres, and the action's horizontal centre must be right of the owner's
                        // right edge by more than max(|offset| − H/2, 0). Example: owner 100 by 50
                        // at (0, 0), action 100 by 50 at (150, 0): x1 = 150 and the offset is 0,
                        // so 0 < 100 and the side is RIGHT.
                        Side = Enumerators.ConnectionSide.RIGHT;
                    }
                    else if (-1 * (Math.Abs(0.5 * (x2 + Owner.Size.Height / 2) - b) + Math.Abs(0.5 * (x2 + Owner.Size.Height / 2) + b) - 2 * b) > x1 + Owner.Size.Width / 2) {
                        // The action's horizontal centre is left of the owner's left edge by more
                        // than the same vertical excess.
                        Side = Enumerators.ConnectionSide.LEFT;
                    }
                    else {
                        // Reached when the action's centre lies within the owner's extent or
                        // exactly on one of the 45-degree lines, since every test above is strict;
                        // nothing is then drawn between the two shapes.
                        Side = Enumerators.ConnectionSide.NONE;
                    }
                }

                // Stored after Side is set, so the next paint already uses the side that matches
                // the new position.
                base.Location = value;
            }
        }
    }
}
