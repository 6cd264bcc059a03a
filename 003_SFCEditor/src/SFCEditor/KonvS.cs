/*
 * Defines a horizontally resizable block drawn as one solid bar 5 units high. Its setup matches
 * KonvD: the positioned constructor adds one output and three inputs, derives the minimum width
 * from the pin count and hides the label. The parameterless constructor only builds the shape and
 * the size limits for XmlSerializer. Clone makes an XML round-trip copy, Validate checks the
 * neighbouring items by class name, and Shape2Svg writes the bar as a single SVG rect.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;

namespace SFCEditor
{
    using Enumerators;

    [Serializable()]
    public class KonvS:Item
    {
        private const float _width = 100;
        private const float _height = 5;

        #region Constructors
        public KonvS():base()
        {
            // A single rectangle fills the whole fixed height.
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.HORIZONTAL;
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            MinInputs = 2;
        }

        public KonvS(PointF l, string name):base(l,name)
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.HORIZONTAL;
            MinInputs = 2;
            AddPin(PinType.OUTPUT,true);
            AddPin(PinType.INPUT, true);
            AddPin(PinType.INPUT, true);
            AddPin(PinType.INPUT, true);
            Location = l;
            AddLabel();
            // This runs after the four AddPin calls: max(3, 1) gives (3 - 1) * 10 = 20 as the
            // minimum width. Height is pinned at 5 by this and MaxSize.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            HideLabel = true;
        }
        #endregion

        #region Paint methods
        public override void PaintItem(Graphics g)
        {
            // Cell
            g.DrawPath(ForeColorPen,ShapeProfile);
            g.FillPath(ForeColorBrush,ShapeProfile);
        }
        #endregion

        public override Shape Clone()
        {
            MemoryStream ms = null;
            try
            {
                // Copies the block through an in-memory XML stream. If serialization throws, the
                // method returns null instead of a copy.
                ms = new MemoryStream();
                XmlSerializer bf = new XmlSerializer(GetType());
                bf.Serialize(ms, this);
                ms.Position = 0;
                return (KonvS)bf.Deserialize(ms);

            }
            catch (Exception ee)
            {

            }
            finally
            {
                ms.Close();
            }

            return null;
        }

        /// <summary>
        /// Rules checked here: the first next item must be a Step. Previous items must exist and
        /// must not be a Step, KonvS, KonvD, DivS or DivD. Fewer previous items than inputs is a
        /// warning. Null means the block is valid.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] ni = NextItems();
            if (ni.Length!=0)
            {
                // Only ni[0] is inspected; any further next items are not checked.
                string fn = ni[0].GetType().Name;
                if (fn=="Step")
                {
                    Item[] pi = PreviousItems();
                    if (pi.Length != 0)
                    {
                        foreach (Item n in pi)
                        {
                            // Previous items are matched by GetClassName, while the next item
                            // above is matched by its runtime type name.
                            string fp = n.GetClassName();
                            if (fp == "Step" || fp == "KonvS" || fp == "KonvD" || fp == "DivS" || fp == "DivD")
                            { return new ValidatingMessage(this,MessageType.ERROR, MainForm.GetLocalizableString("Block.Err6")); }
                        }
                        if (pi.Length < Inputs.Count) return new ValidatingMessage(this,MessageType.WARNING,MainForm.GetLocalizableString("Block.Err8"));
                    }
                    else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
                }
                else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err9"));
            }
            else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));          
            return null;
        }

        /// <summary>
        /// The rect takes its height from XML_Size, so the exported bar follows the stored size.
        /// </summary>
        public override void Shape2Svg(StringBuilder sb)
        {
            //cell
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
                XML_Size.Width.ToString(),
                XML_Size.Height.ToString(),
                (ForeColor.A / 255f).ToString(),
                ForeColor.R.ToString(),
                ForeColor.G.ToString(),
                ForeColor.B.ToString(),
                PenSize.ToString(),
                (ForeColor.A / 255f).ToString(),
                ForeColor.R.ToString(),
                ForeColor.G.ToString(),
                ForeColor.B.ToString(),
                XML_Location.X.ToString(),
                XML_Location.Y.ToString() ?? "");
            base.Shape2Svg(sb);
        }
    }
}
