/*
 * Models a chart step as a 50×50 rectangle item that paints itself, exports itself as SVG, checks
 * its links and clones itself. The constructors set up the text format and shape profile. The
 * constructor that takes a location also adds one input pin, one output pin and, when the chart
 * settings allow actions for the active document's target device, an "Edit Action..." menu entry.
 * RefreshReference applies that same menu rule from the given chart data. The InitialBlock setter
 * rebuilds the profile as a double rectangle, and both PaintItem and Shape2Svg branch on that flag
 * to place the inset border, the text and the optional timeout label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using SFCEditor.Enumerators;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;
using System.Text;
using System.Security;

namespace SFCEditor
{
    /// <summary>
    /// Step item whose drawing, export and validation depend on the InitialBlock, ShowTimeOut and
    /// TimeSpend state below.
    /// </summary>
    [Serializable]
    public class Step : Item
    {
        /// <summary>
        /// Unscaled outline size; an initial block's inner rectangle is inset by 3 on each side, so
        /// it is 44×44.
        /// </summary>
        private const float _width = 50f;
        private const float _height = 50f;

        /// <summary>
        /// Left out of binary serialization; PaintItem sets its alignment and trimming again before
        /// every draw.
        /// </summary>
        [NonSerialized]
        private StringFormat sf = new StringFormat();

        /// <summary>
        /// Starts at 1, matching the DefaultValue(1) on TimeOut, so the property grid treats a
        /// fresh step as unchanged.
        /// </summary>
        private double timeOut = 1;
        private bool showTimeOut = false;
        /// <summary>
        /// Run-time value, never saved because its property is XmlIgnore; only values above zero
        /// are painted.
        /// </summary>
        private double timeSpend;
        private bool initialBlock = false;

        /// <summary>
        /// Used by XmlSerializer in Clone, which needs a parameterless constructor; unlike the
        /// other constructor it adds no pins and no menu entry.
        /// </summary>
        public Step() : base()
        {
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            PenSize = 1;
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.BOTH;
        }

        /// <summary>
        /// Builds a step with one input and one output pin at the given location.
        /// </summary>
        public Step(PointF l, string name) : base(l, name)
        {
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            PenSize = 1;
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.BOTH;
            AddPin(PinType.INPUT, false);
            AddPin(PinType.OUTPUT, false);
            Location = l;

            // Reads the target device from the active document cast to Doc; the menu entry is
            // added only when chartSettingsParser.visibleAction allows it.
            if (chartSettingsParser.visibleAction(((Doc)MainForm.mainForm.dockPanel.ActiveDocument).gEngine.data.TargetDevice))
            {
                ContextMenuItem.Add(new MenuItem("Edit Action...", new EventHandler(edit_action_MouseClick)));
            }
        }

        /// <summary>
        /// Fills and outlines the profile, then draws the centered tag and name, the optional
        /// timeout label and the elapsed time.
        /// </summary>
        public override void PaintItem(Graphics g)
        {
            g.FillPath(BackColorBrush, ShapeProfile);
            g.DrawPath(ForeColorPen, ShapeProfile);
            string txtToDraw;
            // With Tag "S1", an empty Name gives "S1", while Name "Fill" gives "S1:\nFill", drawn
            // as two centered lines.
            if (Name.Equals(""))
                txtToDraw = Tag;
            else
                txtToDraw = Tag + ":\n" + Name;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            // Font size follows the zoom: at scaleFactor 1.5 the 10-pixel font becomes 15 pixels.
            using (System.Drawing.Font font = new Font("Tahoma", 10 * scaleFactor, GraphicsUnit.Pixel))
                g.DrawString(txtToDraw, font, this.ForeColorBrush, ShapeProfile.GetBounds(), sf);

            if (ShowTimeOut)
            {
                StringFormat _sf = new StringFormat();
                _sf.Alignment = StringAlignment.Far;
                using (System.Drawing.Font font = new Font("Tahoma", 7 * scaleFactor, GraphicsUnit.Pixel))
                {
                    // For an initial block the label box is moved 3*scaleFactor in from the left
                    // and bottom and is 7*scaleFactor narrower, so right-aligned text stays inside
                    // the inner border; at scale 1 and width 50 the box starts at X+3 and is 43
                    // wide.
                    if (InitialBlock)
                        g.DrawString("TO:" + TimeOut, font, ForeColorBrush, new RectangleF(this.Location.X + 3 * scaleFactor,
                            this.Location.Y - 3 * scaleFactor + this.Size.Height - g.MeasureString("TO:" + TimeOut, font).Height,
                            this.Size.Width - 7 * scaleFactor, g.MeasureString("TO:" + TimeOut, font).Height), _sf);
                    else
                        g.DrawString("TO:" + TimeOut, font, ForeColorBrush, new RectangleF(this.Location.X, this.Location.Y +
                            this.Size.Height - g.MeasureString("TO:" + TimeOut, font).Height,
                            this.Size.Width, g.MeasureString("TO:" + TimeOut, font).Height), _sf);
                }
            }
            // Drawn at the top-left of ShapeArea in bold, rounded to two decimals, so 3.14159
            // shows as "3.14"; this font has no GraphicsUnit, so its 7*scaleFactor is in points.
            if (TimeSpend > 0)
            {
                using (System.Drawing.Font font = new Font("Tahoma", 7 * scaleFactor, FontStyle.Bold))
                using (SolidBrush brush = new SolidBrush(HighLightColor))
                    g.DrawString(Math.Round(TimeSpend, 2).ToString(), font, brush, ShapeArea.Location);
            }
        }

        /// <summary>
        /// Deep copy made by an XML round trip, so only XML-serialized state survives: TimeSpend
        /// comes back as 0. Any exception during the round trip makes it return null.
        /// </summary>
        public override Shape Clone()
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream();
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(this.GetType());
                xs.Serialize(stream, this);

                // Rewinds the stream so deserialization reads from the first byte written.
                stream.Position = 0;
                Shape newShape = (Step)xs.Deserialize(stream);
                return newShape;
            }
            catch (Exception)
            { } finally
            {
                if (stream != null)
                    stream.Close();
            }
            return null;
        }

        /// <summary>
        /// Returns the first problem found, or null when none applies. Neighbor-type errors are
        /// checked before missing-link checks, so a single next Step gives error Block.Err7 even
        /// when no previous item exists. Types are matched by their exact runtime class name.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] next = NextItems();
            Item[] previous = PreviousItems();
            if (next.Length == 1)
            {
                var type = next[0].GetType().Name;
                if (type == "Step" || type == "KonvS" || type == "DivD")
                    return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err7"));
            }
            if (previous.Length == 1)
            {
                var type = previous[0].GetType().Name;
                if (type == "Step" || type == "KonvD" || type == "DivS")
                    return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err6"));
            }

            // A step with no links at all is an error; missing only one side is a warning.
            if (previous.Length == 0 && next.Length == 0)
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
            if (previous.Length == 0)
                return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err2"));
            if (next.Length == 0)
                return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err1"));
            // The Action check runs only for an active document targeting TELRETIA_LANG; with no
            // active document it is skipped and null is returned.
            Doc d = (Doc)(MainForm.mainForm.dockPanel.ActiveDocument);
            if (d != null && d.gEngine.data.TargetDevice == TargetDevice.TELRETIA_LANG)
            {

                if (DependentShape.Find(s =>
                {
                    if (s is Action)
                        return true;
                    return false;
                }) == null)
                { 
                    return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err18"));
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the base refresh first, then adds the menu entry based on cd.TargetDevice rather
        /// than on the active document.
        /// </summary>
        public override void RefreshReference(ChartData cd)
        {
            base.RefreshReference(cd);
            if (chartSettingsParser.visibleAction(cd.TargetDevice))
            {
                ContextMenuItem.Add(new MenuItem("Edit Action...", new EventHandler(edit_action_MouseClick)));
            }
        }

        /// <summary>
        /// The setter invalidates ShapeArea so the "TO:" label repaints at once.
        /// </summary>
        [Browsable(true)]
        [Description("It is a double value which represents waiting time in active state of the item.")]
        [Category("Special")]
        [DefaultValue(1)]
        public double TimeOut { get => timeOut; set { timeOut = value; InvalidateShape(ShapeArea); } }
        [Browsable(false)]
        [XmlIgnore]
        public double TimeSpend { get => timeSpend; set => timeSpend = value; }
        [Browsable(true)]
        [Description("Change block type to Initial.")]
        [Category("Special")]
        [DefaultValue(false)]
        public bool InitialBlock
        {
            // Each change rebuilds the profile from scratch: Reset, untransformed rectangles, then
            // Transform(ShapeTransform) to reapply the step's current placement and size.
            get => initialBlock; set
            {
                if (value)
                {
                    ShapeProfile.Reset();
                    ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
                    ShapeProfile.AddRectangle(new RectangleF(3, 3, _width - 6, _height - 6));
                    ShapeProfile.Transform(ShapeTransform);
                    // Winding fill makes the overlapping inner rectangle filled rather than a
                    // hole.
                    ShapeProfile.FillMode = System.Drawing.Drawing2D.FillMode.Winding;

                    // The tag prefix changes only when the flag is turned on and an active
                    // document exists; turning it off keeps the current Tag.
                    Doc d = (Doc)MainForm.mainForm.dockPanel.ActiveDocument;
                    if (d != null)
                        Tag = chartSettingsParser.getTagPrefix(d.gEngine.data.TargetDevice, "INIT");
                }
                else
                {
                    ShapeProfile.Reset();
                    ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
                    ShapeProfile.Transform(ShapeTransform);
                }
                // Stored after the profile is rebuilt, then repainted.
                initialBlock = value;
                InvalidateShape(ShapeArea);
            }
        }
        [Browsable(true)]
        [Description("False hide the block Time Out label.")]
        [Category("Special")]
        [DefaultValue(false)]
        public bool ShowTimeOut { get => showTimeOut; set { showTimeOut = value; InvalidateShape(ShapeArea); } }

        /// <summary>
        /// Appends SVG elements in XML_Size and XML_Location units with a fixed 10-pixel font that
        /// does not scale, then lets the base append its part.
        /// </summary>
        public override void Shape2Svg(StringBuilder sb)
        {
            string txtToDraw;
            if (Name.Equals(""))
                txtToDraw = Tag;
            else
                txtToDraw = Tag + ":\n" + Name;
            // Escapes characters such as < and & so the text can be placed inside the SVG markup.
            txtToDraw = System.Security.SecurityElement.Escape(txtToDraw);
            // Opacity maps alpha 0–255 to 0–1, so an alpha of 128 becomes about 0.502.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"" +
                "fill:rgb({3},{4},{5});fill-opacity:{2};" +
                "stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})" +
                "\" x=\"{11}\" y=\"{12}\"/>\n",
                XML_Size.Width, XML_Size.Height, BackColor.A / 255f, BackColor.R, BackColor.G, BackColor.B, PenSize, ForeColor.A / 255f, ForeColor.R, ForeColor.G, ForeColor.B, XML_Location.X, XML_Location.Y);
            if (initialBlock)
            {
                // Inner border inset 3 on every side, matching the second rectangle in the
                // InitialBlock profile.
                sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"" +
                "fill:rgb({3},{4},{5});fill-opacity:{2};" +
                "stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})" +
                "\" x=\"{11}\" y=\"{12}\"/>\n",
                XML_Size.Width - 6, XML_Size.Height - 6, BackColor.A / 255f, BackColor.R, BackColor.G, BackColor.B, PenSize, ForeColor.A / 255f, ForeColor.R, ForeColor.G, ForeColor.B, XML_Location.X + 3, XML_Location.Y + 3);
                using (System.Drawing.Font font = new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    // Centers the text vertically: with height 50 and a measured text height of
                    // 30, y is top + 3 + 25 − 15 = top + 13.
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" font-style=\"{2}\">\n" +
                        "  <flowRegion>\n" +
                        "    <rect width=\"{3}\" height=\"{4}\" x=\"{5}\" y=\"{6}\"/>\n" +
                        "  </flowRegion>\n", font.Size.ToString(), font.FontFamily.ToString(), font.Style.ToString(),
                        XML_Size.Width - 6, XML_Size.Height - 6,
                        XML_Location.X + 3, XML_Location.Y + 3 + XML_Size.Height / 2 - TextRenderer.MeasureText(txtToDraw, font).Height / 2f);
                    // Each line from the "\n" in the tag text becomes its own centered flowPara.
                    foreach (string line in txtToDraw.Split('\n'))
                    {
                        sb.AppendFormat("  <flowPara style=\"fill:rgb({0},{1},{2}); text-align:center\">\n" +
                            "     {3}\n" +
                            "  </flowPara>\n", ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(), line);
                    }
                    sb.Append("</flowRoot>\n");
                }
            }
            else
            {
                using (System.Drawing.Font font = new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" font-style=\"{2}\">\n" +
                        "  <flowRegion>\n" +
                        "    <rect width=\"{3}\" height=\"{4}\" x=\"{5}\" y=\"{6}\"/>\n" +
                        "  </flowRegion>\n", font.Size.ToString(), font.FontFamily.ToString(), font.Style.ToString(),
                        XML_Size.Width, XML_Size.Height,
                        XML_Location.X, XML_Location.Y + XML_Size.Height / 2 - TextRenderer.MeasureText(txtToDraw, font).Height / 2f);
                    foreach (string line in txtToDraw.Split('\n'))
                    {
                        sb.AppendFormat("  <flowPara style=\"fill:rgb({0},{1},{2}); text-align:center\">\n" +
                            "     {3}\n" +
                            "  </flowPara>\n", ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(), line);
                    }
                    sb.Append("</flowRoot>\n");
                }
            }
            // Timeout label bottom-right; the initial-block variant is narrowed by 7 and moved
            // inward to clear the inner border.
            if (ShowTimeOut)
            {
                using (System.Drawing.Font font = new Font("Tahoma", 7, GraphicsUnit.Pixel))
                {
                    if (initialBlock)
                    {
                        sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" text-align=\"right\">\n" +
                            "  <flowRegion>\n" +
                            "    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n" +
                            "  </flowRegion>\n" +
                            "  <flowPara>\n" +
                            "    {6}\n" +
                            "  </flowPara>\n" +
                            "</flowRoot>\n", font.Size.ToString(), "Tahoma", XML_Size.Width - 7, TextRenderer.MeasureText("TO:" + TimeOut, font).Height, XML_Location.X + 2, XML_Location.Y - 4 + XML_Size.Height - TextRenderer.MeasureText("TO:" + TimeOut, font).Height, "TO:" + TimeOut);
                    }
                    else
                    {
                        sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" text-align=\"right\">\n" +
                            "  <flowRegion>\n" +
                            "    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n" +
                            "  </flowRegion>\n" +
                            "  <flowPara>\n" +
                            "    {6}\n" +
                            "  </flowPara>\n" +
                            "</flowRoot>\n", font.Size.ToString(), "Tahoma", XML_Size.Width, TextRenderer.MeasureText("TO:" + TimeOut, font).Height, XML_Location.X - 2, XML_Location.Y - 2 + XML_Size.Height - TextRenderer.MeasureText("TO:" + TimeOut, font).Height, "TO:" + TimeOut);
                    }
                }
            }
            // The base output is appended after the step's own elements.
            base.Shape2Svg(sb);
        }


        /// <summary>
        /// Appends ": " and the name only when a name is set.
        /// </summary>
        public override string ToString()
        {
            if (!Name.Equals(""))
                return base.ToString() + ": " + Name;
            else
                return base.ToString();
        }
    }
}
