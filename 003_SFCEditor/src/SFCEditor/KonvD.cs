/*
 * Defines a horizontally resizable block drawn as two thin parallel bars inside a fixed 5-unit
 * height. The positioned constructor adds one output and three inputs, derives the minimum width
 * from that pin count and hides the label. The parameterless constructor only builds the shape and
 * size limits, which is what XmlSerializer calls. Clone copies the block by an XML round trip,
 * Validate checks the neighbouring items in the chart, and Shape2Svg writes the two bars as SVG
 * rects before the base class adds its own output.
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
    public class KonvD:Item
    {
        /// <summary>
        /// MinSize and MaxSize both use _height, so the block can only be resized horizontally,
        /// between the pin-based minimum and 10000.
        /// </summary>
        private const float _width = 100;
        private const float _height = 5;

        public KonvD():base()
        {
            // Bars 1.5 high at y 0 and y 3.5 leave a 2-unit gap. Shape2Svg repeats these offsets,
            // so change both together.
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, 1.5f));
            ShapeProfile.AddRectangle(new RectangleF(0, 3.5f, _width, 1.5f));
            Sizeable = Sizeable.HORIZONTAL;
            // Allows 10 units per gap between pins: 3 inputs and 1 output give (3 - 1) * 10 = 20.
            // A block with one pin or none still gets the floor of 10.
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            MinInputs = 2;
        }

        public KonvD(PointF l, string name):base(l,name)
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, 1.5f));
            ShapeProfile.AddRectangle(new RectangleF(0, 3.5f, _width, 1.5f));
            Sizeable = Sizeable.HORIZONTAL;
            MinInputs = 2;
            // The pins are added before MinSize is computed, so the width limit below counts the
            // final three inputs and gives 20.
            AddPin(PinType.OUTPUT,true);
            AddPin(PinType.INPUT,true);
            AddPin(PinType.INPUT, true);
            AddPin(PinType.INPUT, true);
            Location = l;
            AddLabel();
            MinSize = new SizeF(Math.Max((Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, 10), _height);
            MaxSize = new SizeF(10000, _height);
            HideLabel = true;
        }

        public override void PaintItem(Graphics g)
        {
            // Cell
            g.DrawPath(ForeColorPen, ShapeProfile);
            // The outline and fill use the same fore colour, so both bars render solid.
            g.FillPath(ForeColorBrush, ShapeProfile);
        }

        public override Shape Clone()
        {
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                // Serializes the runtime type into memory and reads it back, so the copy holds
                // only what XmlSerializer writes. Any exception ends in the null return below.
                XmlSerializer bf = new XmlSerializer(GetType());
                bf.Serialize(ms, this);
                ms.Position = 0;
                return (KonvD)bf.Deserialize(ms);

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

        public override ValidatingMessage Validate()
        {
            // Rules checked here: only the first next item is examined, and it must be a
            // Transition. Previous items must exist and must not be a Transition, KonvD or DivD.
            // Having fewer previous items than inputs is only a warning. Null means the block is
            // valid.
            Item[] ni = NextItems();
            if (ni.Length != 0)
            {
                string fn = ni[0].GetType().Name;
                if (fn == "Transition")
                {
                    Item[] pi = PreviousItems();
                    if (pi.Length != 0)
                    {
                        foreach (Item n in pi)
                        {
                            string fp = n.GetType().Name;
                            if (fp == "Transition" || fp == "KonvD" || fp == "DivD")
                            { return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err11")); }
                        }
                        if (pi.Length < Inputs.Count) return new ValidatingMessage(this, MessageType.WARNING, MainForm.GetLocalizableString("Block.Err8"));
                    }
                    else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
                }
                else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err10"));
            }
            else return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));

            return null;
        }

        /// <summary>
        /// Each bar becomes its own rect with its height fixed at 1.5. Alpha is scaled from 0-255
        /// to 0-1 and used for both fill opacity and stroke opacity.
        /// </summary>
        public override void Shape2Svg(StringBuilder sb)
        {
            //cell
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
                XML_Size.Width.ToString(),
                (1.5).ToString() ?? "",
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
                (XML_Location.Y).ToString() ?? "");
            // This is the second bar, 3.5 units below XML_Location.Y, matching the constructor
            // profile.
            sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" style=\"fill:rgb({3},{4},{5});fill-opacity:{2};stroke-width:{6};stroke-opacity:{7}; stroke:rgb({8},{9},{10})\" x=\"{11}\" y=\"{12}\"/>\n",
                XML_Size.Width.ToString(),
                (1.5).ToString() ?? "",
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
                (XML_Location.Y + 3.5).ToString() ?? "");
            // The base output is appended after the bars, so in SVG it is painted over them.
            base.Shape2Svg(sb);
        }
    }
}
