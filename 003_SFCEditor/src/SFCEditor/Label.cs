/*
 * Draws a text caption attached to another shape. With an Item owner it shows that item's Tag, or
 * Tag and Name joined by a colon; otherwise it shows its own Tag. Unless FixTextSize is set, the
 * text uses Tahoma scaled by scaleFactor, and the label resizes itself whenever the owner reports
 * a TAG or NAME change. Fixed-size labels use unscaled 8.25 Tahoma and keep their size.
 * RefreshReference reattaches the change handler after a reload, and Shape2Svg exports the same
 * text as an escaped SVG flowRoot.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;

namespace SFCEditor
{
    using Enumerators;

    [Serializable()]
    public class Label : Shape
    {
        private const float _width = 50;
        private const float _height = 12;
        /// <summary>
        /// When true, text is drawn at a fixed small size and automatic resizing is skipped. Pin
        /// sets this for its priority labels.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public Boolean FixTextSize;
        /// <summary>
        /// Drawing layout: text is left-aligned, vertically centred, and trimmed with an ellipsis
        /// when it overflows the bounds.
        /// </summary>
        private StringFormat sf = new StringFormat();

        #region Constructors
        public Label():base()
        {
            MaxSize = new SizeF(400, 400);
            BackColor = Color.Transparent;
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.BOTH;
        }

        public Label(string name, PointF l):base(l,name)
        {
            MaxSize = new SizeF(400, 400);
            BackColor = Color.Transparent;
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            // The initial width is the Tag measured in 10-pixel Tahoma; the height starts at 12.
            ShapeProfile.AddRectangle(new RectangleF(0,0,TextRenderer.MeasureText(Tag, new Font("Tahoma", 10, GraphicsUnit.Pixel)).Width,_height));
            Sizeable = Sizeable.BOTH;
            Location = l;
        }
        #endregion

        /// <summary>
        /// Measures the caption as it will read after the change and resizes the label to fit. The
        /// changed attribute takes the logged new value and the other comes from the owner: a TAG
        /// change to S2 with Name Init measures S2:Init. Nothing happens for fixed-size labels or
        /// for other attributes.
        /// </summary>
        internal void Owner_AttributeChanged(LogItem li)
        {
            if (li.Attribute == AttributeType.TAG || li.Attribute == AttributeType.NAME)
            {
                if (!FixTextSize)
                    using (Font f = new Font("Tahoma", 10 * scaleFactor, GraphicsUnit.Pixel))
                    {

                        string Str = "";
                        if (li.Attribute == AttributeType.TAG) Str = li.NewValue.ToString();
                        else Str = ((Owner as Item).Tag.ToString());
                        Str += ":";
                        if (li.Attribute == AttributeType.NAME) Str += li.NewValue.ToString();
                        else Str += (Owner as Item).Name;
                        Size sz = TextRenderer.MeasureText(Str, f);
                        Size = new SizeF(sz.Width, sz.Height);
                    }
            }
        }
        #region Paint methods
        public override void PaintShape(Graphics g)
        {
            g.FillPath(BackColorBrush,ShapeProfile);
            if (BorderVisible)g.DrawPath(ForeColorPen,ShapeProfile);

            
            // Starts from the label's own Tag. An Item owner replaces it with its Tag alone when
            // its Name is empty, else with Tag:Name.
            string s = Tag;

            if (Owner != null)
            if (Owner is Item)
                if ((Owner as Item).Name.Equals("")) s = ((Owner as Item).Tag).ToString();
                else s=(Owner as Item).Tag.ToString()+":"+(Owner as Item).Name;
            
            if (!FixTextSize)
                using (Font f = new Font("Tahoma", 10 * scaleFactor, GraphicsUnit.Pixel))
                {
                    Size sz = TextRenderer.MeasureText(s, f);
                    // Text is laid out within the profile bounds using sf, so it is trimmed rather
                    // than spilling outside.
                    g.DrawString(s, f, ForeColorBrush, ShapeProfile.GetBounds(),sf);
                }
            else using (Font f = new Font("Tahoma", 8.25f, GraphicsUnit.Pixel))
                   g.DrawString(s,f, ForeColorBrush, ShapeProfile.GetBounds(),sf);
        }
        #endregion

        /// <summary>
        /// Only repaints the area the label occupied; the base Remove is not called.
        /// </summary>
        public override void Remove()
        {
            InvalidateShape(ShapeProfile.GetBounds());
        }

        public override string ToString()
        {
            return Tag;
        }

        #region Properties

        bool borderVisible;
        /// <summary>
        /// BolderVisible
        /// </summary>
        /// 
        [Description("Show Label border")]
        [DefaultValue(false)]
        [Category("Appearance"), DynamicBrowsable("Label")]
        public bool BorderVisible
        {
            get
            {
                return borderVisible;
            }

            set
            {
                borderVisible = value;
                // Repaints the label area so the border change shows at once.
                InvalidateShape(ShapeArea);
            }
        }

        #endregion


        public override void RefreshReference(ChartData cd)
        {
            base.RefreshReference(cd);
            // The handler is attached after the base refresh, so Owner refers to the restored
            // owner; a free label has none.
            if (Owner != null)
                Owner.AttributeChanged += Owner_AttributeChanged;        
        }

        public override void Shape2Svg(StringBuilder sb)
        {         
            // Hidden labels write nothing to the SVG.
            if (ShapeState == ShapeState.HIDE) return;
            string s= Tag;

            if (Owner != null)
                if (Owner is Item)
                    if ((Owner as Item).Name.Equals("")) s = ((Owner as Item).Tag).ToString();
                    else s = (Owner as Item).Tag.ToString() + ": " + (Owner as Item).Name;
            // Replaces XML special characters with entities before the text goes into the markup.
            // The separator here is ": " with a space, unlike the on-screen Tag:Name.
            s = SecurityElement.Escape(s);

            // The auto-size branch writes a background rect and styled text. The fixed-size branch
            // writes only the text, 2 units lower, at size 8.25.
            if (!FixTextSize)
            using (Font f = new Font("Tahoma", 10,FontStyle.Bold))
            {
                // The background uses the back colour with alpha scaled to 0-1. A stroke colour is
                // added only when BorderVisible is set.
                sb.AppendFormat("<rect width=\"{0}\" height=\"{1}\" x=\"{2}\" y=\"{3}\" style=\"fill:rgb({4},{5},{6});fill-opacity:{8};{7}\"/>\n",
                    (XML_Size.Width).ToString() ?? "",
                    (XML_Size.Height).ToString() ?? "",
                    (XML_Location.X).ToString() ?? "",
                    (XML_Location.Y).ToString() ?? "",
                    BackColor.R.ToString() ?? "",
                    BackColor.G.ToString() ?? "",
                    BackColor.B.ToString() ?? "",
                    (BorderVisible ? "stroke:rgb(" + ForeColor.R.ToString() + "," + ForeColor.G.ToString() + "," + ForeColor.B.ToString() + ")" : ""),
                    BackColor.A / 255f);
                sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\" font-style=\"{2}\">\n  <flowRegion>\n    <rect width=\"{3}\" height=\"{4}\" x=\"{5}\" y=\"{6}\"/>\n  </flowRegion>\n",
                    f.Size.ToString()??"",
                    f.FontFamily?.ToString()??"",
                    f.Style.ToString() ?? "",
                    (XML_Size.Width).ToString() ?? "",
                    (XML_Size.Height).ToString() ?? "",
                    (XML_Location.X).ToString() ?? "",
                    (XML_Location.Y).ToString() ?? "");
                // Each newline-separated line becomes its own flowPara in the fore colour.
                foreach (string p in s.Split('\n'))sb.AppendFormat("  <flowPara style=\"fill:rgb({0},{1},{2})\">\n     {3}\n  </flowPara>\n",
                        ForeColor.R.ToString() ?? "",
                        ForeColor.G.ToString() ?? "",
                        ForeColor.B.ToString() ?? "",
                        p);        
                sb.Append("</flowRoot>\n");
            }
            else using (Font f = new Font("Tahoma",8.25f, FontStyle.Bold))
                    sb.AppendFormat("<flowRoot font-size=\"{0}\" font-family=\"{1}\">\n  <flowRegion>\n    <rect width=\"{2}\" height=\"{3}\" x=\"{4}\" y=\"{5}\"/>\n  </flowRegion>\n  <flowPara>\n    {6}\n  </flowPara>\n</flowRoot>\n",
                        f.Size.ToString() ?? "",
                        "Tahoma",
                        (XML_Size.Width).ToString() ?? "",
                        (XML_Size.Height).ToString() ?? "",
                        (XML_Location.X).ToString() ?? "",
                        (XML_Location.Y+2).ToString() ?? "",
                        s);
            
        }
    }
}
