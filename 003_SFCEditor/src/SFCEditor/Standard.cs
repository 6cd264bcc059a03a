/*
 * Defines three chart items built on Item: two kinds of bar that join one incoming item to several
 * outgoing items, and a pointer-shaped item that refers to another shape. Each class builds its
 * outline in ShapeProfile in its constructors, paints that outline, copies itself by an XML round
 * trip, checks its neighbours through PreviousItems and NextItems, and writes the same geometry as
 * SVG. Goto also holds a live reference to its target shape and follows that shape's Deleted and
 * AttributeChanged events. Only the target's hash goes to XML, so RefreshReference must run
 * against the chart's shape list before a loaded or cloned Goto has a Target again.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using SFCEditor.Enumerators;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;
using System.Xml;
using System.Security.Cryptography;

namespace SFCEditor
{
    #region DIV4
    /// <summary>
    /// The outline is two solid bars, each 1.5 high (_height minus 3.5): one at y 0 and one at y
    /// 3.5. That leaves a 2-unit gap inside the 5-unit height. Only the width can be resized.
    /// </summary>
    [Serializable]
    public class DivD : Item
    {
        private const Single _width = 100F;
        private const Single _height = 5F;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and Clone depends on it. It adds no
        /// pins.
        /// </summary>
        public DivD()
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height - 3.5F));
            ShapeProfile.AddRectangle(new RectangleF(0,3.5F, _width, _height - 3.5F));
            Sizeable = Sizeable.HORIZONTAL;
            // With both pin lists empty, (0 - 1) * 10 gives -10, and the outer Max raises the
            // minimum width to 10.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            MinOutputs = 2;
        }

        /// <summary>
        /// Places a new bar with one input and three outputs. MinOutputs is 2, so a user may later
        /// remove one output but not two.
        /// </summary>
        public DivD(PointF l, String name)
            : base(l, name)
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height - 3.5F));
            ShapeProfile.AddRectangle(new RectangleF(0, 3.5F, _width, _height - 3.5F));
            Sizeable = Sizeable.HORIZONTAL;
            MinOutputs = 2;
            AddPin(PinType.INPUT, true);
            AddPin(PinType.OUTPUT, true);
            AddPin(PinType.OUTPUT, true);
            AddPin(PinType.OUTPUT, true);
            Location = l;
            AddLabel();
            // This runs after the pins are added, so the width counts them. With 3 outputs the
            // minimum is Max((3 - 1) * 10, 10) = 20, which gives each pin 10 units.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);

            HideLabel = true;
        }

        public override void PaintItem(Graphics g)
        {
            // Filling the path with the foreground colour after stroking it makes both bars solid.
            g.DrawPath(ForeColorPen, ShapeProfile);
            g.FillPath(ForeColorBrush, ShapeProfile);
        }

        /// <summary>
        /// Copies the item by serializing it with XmlSerializer and reading it back, so only
        /// members that XmlSerializer writes reach the copy. Any exception is swallowed and null is
        /// returned. The finally block closes the stream on both paths.
        /// </summary>
        public override Shape Clone()
        {
            MemoryStream s = null;
            try
            {
                s = new MemoryStream();
                XmlSerializer Formatter = new XmlSerializer(this.GetType());
                Formatter.Serialize(s, this);
                s.Position = 0;
                return (DivD)Formatter.Deserialize(s);
            }
            catch (Exception) { }
            finally
            {
                if (s != null) s.Close();
            }
            return null;
        }

        /// <summary>
        /// The first previous item must be a Transition, at least one next item must exist, and no
        /// next item may be a Transition, KonvD, DivS or DivD. Only pi[0] is checked. A forbidden
        /// next item is reported before the count warning, so the error takes priority.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] pi = PreviousItems();
            if (pi != null && pi.Length > 0)
            {
                if (pi[0].GetType().Name == "Transition")
                {
                    Item[] ni = NextItems();
                    if (ni != null && ni.Length > 0)
                    {
                        foreach (Item i in ni)
                        {
                            String name = i.GetClassName();
                            if (name == "Transition" || name == "KonvD" || name == "DivS" || name == "DivD")
                                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err16"));
                        }

                        // Fewer links than pins only warns. For example, three outputs with two
                        // next items gives Block.Err13 as a WARNING, not an error.
                        if (ni.Length < Outputs.Count)
                            return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err13"));

                    }
                    else
                        return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
                }
                else
                {
                    return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err15"));
                }
            }
            else
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));

            // A null result means no message, so the item passed.
            return null;
        }

        public override void Shape2Svg(StringBuilder sb)
        {
            // Each rect is 1.5 high (5 - 3.5), which matches ShapeProfile. Fill and stroke both
            // use ForeColor, and the opacity is alpha / 255. For example, A = 255 gives 1 and A =
            // 128 gives about 0.5.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
            XML_Size.Width.ToString(), (5-3.5F).ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(),
                PenSize.ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(), XML_Location.X.ToString(),
                ((XML_Location.Y)).ToString());

            // The second bar is shifted down 3.5, the same offset as the second rectangle in the
            // constructor.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
            XML_Size.Width.ToString(), (5-3.5F).ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(),
                PenSize.ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(), XML_Location.X.ToString(),
                ((XML_Location.Y + 3.5)).ToString());
            // The base output is appended after both bars.
            base.Shape2Svg(sb);
        }
    }

    #endregion

    #region DIV1
    /// <summary>
    /// The outline is a single solid bar that fills the whole 5-unit height. It resizes only
    /// horizontally.
    /// </summary>
    [Serializable]
    public class DivS : Item
    {
        private const Single _width = 100F;
        private const Single _height = 5F;
        
        public DivS()
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.HORIZONTAL;
            // With no pins, this gives a minimum width of 10, as in DivD.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            MinOutputs = 2;
        }

        /// <summary>
        /// Adds one input and three outputs. The outputs receive the extra arguments 1, 2 and 3,
        /// which is not done in DivD.
        /// </summary>
        public DivS(PointF l, String tag) 
            : base(l, tag)
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.HORIZONTAL;
            MinOutputs = 2;
            AddPin(PinType.INPUT, true);
            AddPin(PinType.OUTPUT, true,1);
            AddPin(PinType.OUTPUT, true,2);
            AddPin(PinType.OUTPUT, true,3);
            Location = l;
            AddLabel();
            // Computed after the pins, so three outputs give a minimum width of 20.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);

            HideLabel = true;
        }

        public override void PaintItem(Graphics g)
        {
            g.DrawPath(ForeColorPen, ShapeProfile);
            g.FillPath(ForeColorBrush, ShapeProfile);
        }

        /// <summary>
        /// Same XML round-trip copy as DivD. A failure returns null.
        /// </summary>
        public override Shape Clone()
        {
            MemoryStream s = null;
            try
            {
                s = new MemoryStream();
                XmlSerializer Formatter = new XmlSerializer(this.GetType());
                Formatter.Serialize(s, this);
                s.Position = 0;
                return (DivS)Formatter.Deserialize(s);
            }
            catch (Exception) { }
            finally
            {
                if (s != null) s.Close();
            }
            return null;
        }

        /// <summary>
        /// Mirrors DivD with different rules. The first previous item must be a Step, and no next
        /// item may be a Step, KonvS or DivS. Type names come from GetType().Name here, while DivD
        /// uses GetClassName for next items.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] pi = PreviousItems();
            if (pi != null && pi.Length > 0)
            {
                if (pi[0].GetType().Name == "Step")
                {
                    Item[] ni = NextItems();
                    if (ni != null && ni.Length > 0)
                    {
                        foreach (Item i in ni)
                        {
                            String name = i.GetType().Name;
                            if (name == "Step" || name == "KonvS" || name == "DivS")
                                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err14"));
                        }

                        // Unlinked outputs give a warning only after every next item has passed
                        // the type check.
                        if (ni.Length < Outputs.Count)
                            return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err13"));

                    }
                    else
                        return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
                }
                else
                {
                    return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err11"));
                }
            }
            else
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));

            return null;
        }

        public override void Shape2Svg(StringBuilder sb)
        {
            // Unlike DivD, the height comes from XML_Size.Height, so one rect covers the full bar.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
            XML_Size.Width.ToString(), XML_Size.Height.ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(),
                PenSize.ToString(), (ForeColor.A / 255f).ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(), XML_Location.X.ToString(),
                XML_Location.Y.ToString());
            base.Shape2Svg(sb);
        }
    }
    #endregion

    #region Goto


    /// <summary>
    /// The outline is a pentagon: a rectangle whose right end comes to a point at mid-height (7.5
    /// of 15). The label shows the target's name.
    /// </summary>
    [Serializable]
    public class Goto : Item
    {
        private const Single _width = 60;
        private const Single _height = 15;
        private Shape target = null;
        /// <summary>
        /// Set to the chart's ShapeList on each RefreshReference.
        /// </summary>
        internal List<Shape> DestinationShape;
        /// <summary>
        /// Centres the label both ways and ends it with an ellipsis when it does not fit the
        /// bounds.
        /// </summary>
        private StringFormat sf = new StringFormat();

        /// <summary>
        /// The Target object is not written to XML. Only this hash is stored, and RefreshReference
        /// turns it back into a Shape.
        /// </summary>
        private Int32 targetHash = Int32.MaxValue;

        /// <summary>
        /// XmlSerializer uses this constructor. It adds no pins, and the pin from the other
        /// constructor comes back through deserialization.
        /// </summary>
        public Goto()
        {
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            PenSize = 1.0f;
            ShapeProfile.AddPolygon(new PointF[] { new PointF(0, 0), new PointF(_width - 7, 0), new PointF(_width, 7.5f), new PointF(_width - 7, _height), new PointF(0, _height) });
            Sizeable = Sizeable.BOTH;
        }

        /// <summary>
        /// Only one input pin is added and no output, so nothing can follow this item.
        /// </summary>
        public Goto(PointF l, String name)
            : base(l, name)
        {
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            PenSize = 1.0f;
            ShapeProfile.AddPolygon(new PointF[] { new PointF(0, 0), new PointF(_width - 7.5f, 0), new PointF(_width, 7.5f), new PointF(_width - 7.5f, _height), new PointF(0, _height) });
            Sizeable = Sizeable.BOTH;
            AddPin(PinType.INPUT, false);
            Location = l;
        }

        public override void PaintItem(Graphics g)
        {
            // Fill comes before the outline so the fill does not cover the stroke. Text is drawn
            // last, sized by scaleFactor.
            g.FillPath(BackColorBrush, ShapeProfile);
            g.DrawPath(ForeColorPen, ShapeProfile);
            g.DrawString(Target != null ? Target.ToString() : "<None>", new Font("Tahoma", 7.5F*scaleFactor), ForeColorBrush, ShapeProfile.GetBounds(), sf);
        }

        /// <summary>
        /// Resolves the stored hash to a shape in cd.ShapeList. The assignment goes through the
        /// Target setter, so event handlers are attached. If the lookup gives null, the setter
        /// resets targetHash to Int32.MaxValue.
        /// </summary>
        public override void RefreshReference(ChartData cd)
        {
            base.RefreshReference(cd);
            DestinationShape = cd.ShapeList;            
            Target = GraphicsEngine.GetShape(targetHash, cd.ShapeList);         
        }

        /// <summary>
        /// Requires exactly one previous item. Zero or several gives Block.Err2, and a DivD
        /// directly before it gives Block.Err12. Next items are not checked.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] pi = PreviousItems();
            if (pi != null && pi.Length == 1)
            {
                if (pi[0].GetType().Name == "DivD")
                    return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err12"));
            }
            else
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err2"));

            return null;
        }

        /// <summary>
        /// XmlIgnore keeps the live shape out of XML. The editor offers a list to pick from, and
        /// null appears as "&lt;None&gt;".
        /// </summary>
        [Description("Target SFC block")]
        [Category("Special")]
        [DefaultValue(null)]       
        [Editor(typeof(SFCEditor.UIEditor.UIListBoxItem), typeof(UITypeEditor))]
        [ReplaceNull("<None>")]    
        [XmlIgnore]
        public Object Target
        {
            get
            {
                return target;
            }
            set
            {
                // Only the current target is watched, so the old one's handlers go.
                if (target != null)
                {
                    target.Deleted -= target_Deleted;
                    target.AttributeChanged -= target_AttributeChanged;
                }
                if (value != null)
                {
                    // The change is logged before the field is overwritten so the LogItem can
                    // record the old target. Setting null logs nothing.
                    ShapeAttributeChanged(new LogItem(this, AttributeType.TARGET, target, value));
                    // A value that is not a Shape throws InvalidCastException here. By then the
                    // old target's handlers are already detached.
                    target = (Shape)value;
                    // Saving the hash now lets XML_TargetHash write it without a lookup.
                    targetHash = target.Hash;
                    // A deleted target clears this reference through target_Deleted.
                    target.Deleted += new DeleteShapeHandler(target_Deleted);
                    target.AttributeChanged += new ChangedHandler(target_AttributeChanged);
                    // Repaints so the new target's name appears.
                    InvalidateShape(ShapeArea);
                }
                else
                {
                    // Clearing the target stores Int32.MaxValue, the value used before any target
                    // was set, so no shape is found for it on load.
                    target = null;
                    targetHash = Int32.MaxValue;
                }
            }
        }

        /// <summary>
        /// Written to XML as the element Target. The setter stores only the number and leaves
        /// Target unchanged until RefreshReference resolves it.
        /// </summary>
        [XmlElement("Target")]      
        [Browsable(false)]
        public Int32 XML_TargetHash
        {
            get
            {
                return targetHash;
            }
            set
            {
                targetHash = value;
            }
        }

        void target_AttributeChanged(LogItem li)
        {
            // Only TAG changes on the target cause a repaint. Other attribute changes are ignored.
            if (li.Attribute == AttributeType.TAG)
                InvalidateShape(ShapeArea);
        }

        void target_Deleted(Shape sender)
        {
            // Clearing goes through the setter, which detaches both handlers and resets
            // targetHash.
            Target = null;
        }

        /// <summary>
        /// The target reference is not serialized. The copy keeps only the hash and has no Target
        /// until RefreshReference runs.
        /// </summary>
        public override Shape Clone()
        {
            MemoryStream s = null;
            try
            {
                s = new MemoryStream();
                XmlSerializer Formatter = new XmlSerializer(this.GetType());
                Formatter.Serialize(s, this);
                s.Position = 0;
                return (Goto)Formatter.Deserialize(s);
            }
            catch (Exception) { }
            finally
            {
                if (s != null) s.Close();
            }
            return null;
        }

        public override void Shape2Svg(StringBuilder sb)
        {
            // The path runs through five points and back to the start. For example, with width 60
            // and height 15, the tip is at x + 60 and y + 7, because (Int32)(15 / 2) truncates 7.5
            // to 7, and the shoulders are at x + 53. Stroke uses ForeColor and fill uses
            // BackColor.
            sb.AppendFormat("<path d=\"M {0} {1} L {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} \" style=\"stroke:rgb({12},{13},{14}); fill:rgb({15},{16},{17});stroke-width:{18}\"/>\n",
            XML_Location.X.ToString(),XML_Location.Y.ToString(),(XML_Location.X +XML_Size.Width - 7F).ToString(),XML_Location.Y.ToString(),
            (XML_Location.X + XML_Size.Width).ToString(),(XML_Location.Y + (Int32)(XML_Size.Height / 2)).ToString(),(XML_Location.X + XML_Size.Width - 7F).ToString(),
            (XML_Location.Y + XML_Size.Height).ToString(),XML_Location.X.ToString(),(XML_Location.Y + XML_Size.Height).ToString(),
            XML_Location.X.ToString(),XML_Location.Y.ToString(),ForeColor.R.ToString(),ForeColor.G.ToString(),ForeColor.B.ToString(), BackColor.R.ToString(),
            BackColor.G.ToString(),BackColor.B.ToString(),PenSize.ToString());

            // Only the font's size and family name reach the SVG. The Bold style is not written,
            // and the using block disposes the Font.
            using (Font f = new Font("Tahoma", 7.5F, FontStyle.Bold))
            {
                // The flow region is 7 narrower than the item, so text stays off the tip.
                // SecurityElement.Escape keeps "<None>" and target names valid inside the XML.
                sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\">\n  <flowRegion>\n    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n  </flowRegion>\n  <flowPara text-align=\"center\">\n" +
                    "    {6}\n  </flowPara>\n</flowRoot>\n", f.Size.ToString(),
                    f.FontFamily.ToString(), (XML_Size.Width - 7F).ToString(), (XML_Size.Height).ToString(), XML_Location.X.ToString(), (XML_Location.Y + 1).ToString(), System.Security.SecurityElement.Escape(Target != null ? Target.ToString() : "<None>"));
            }
            // The base output follows the arrow and its text.
            base.Shape2Svg(sb);
        }
    }

    #endregion
}
