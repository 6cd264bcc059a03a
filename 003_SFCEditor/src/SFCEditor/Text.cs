/*
 * Defines a free-text chart item whose label is drawn inside its rectangle in its own font, colour
 * and alignment, scaled by the chart's scale factor. In-place editing puts a rich text box on the
 * active document's canvas over the item. Closing the box copies changed text back through
 * LabelText, so the change is logged and the shape redrawn, then removes and disposes the box. The
 * font reaches the chart file as an invariant string through XML_TextFont, because the Font
 * property itself is excluded from XML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using SFCEditor.Enumerators;
using SFCEditor.UIEditor;

namespace SFCEditor
{
    /// <summary>
    /// Free text on the chart, with no pins. A double-click edits it in place (Ctrl+Enter or a click
    /// elsewhere ends the edit, Esc drops it); the property window edits it with its font, colours
    /// and alignment.
    /// </summary>
    [Serializable]
    public class Text : Item
    {
        /// <summary>
        /// Starting size of the rectangle; the item can then be resized in both directions up to
        /// 2000 by 2000.
        /// </summary>
        private const float _width = 100f;
        private const float _height = 40f;

        private string labelText = "Text";
        private StringAlignment alignment = StringAlignment.Near;
        private Font textFont = new Font("Tahoma", 10, GraphicsUnit.Pixel);
        [NonSerialized]
        private System.Windows.Forms.RichTextBox editBox;

        public Text() : base()
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.BOTH;
            MaxSize = new SizeF(2000, 2000);
            // A transparent back colour lets the chart show through the text's rectangle.
            BackColor = Color.Transparent;
        }

        public Text(PointF l) : base(l, "Text")
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.BOTH;
            MaxSize = new SizeF(2000, 2000);
            BackColor = Color.Transparent;
            Location = l;
        }

        [Category("General")]
        [Description("The text shown on the chart.")]
        [Editor(typeof(UIRichTextBox), typeof(UITypeEditor))]
        [DynamicBrowsable(new string[] { "Text" })]
        public string LabelText
        {
            get { return labelText; }
            set
            {
                // The change is logged with the old and new text before the field is overwritten,
                // so the entry carries both values.
                ShapeAttributeChanged(new LogItem(this, AttributeType.UNKNOWN, labelText, value));
                labelText = value;
                InvalidateShape(ShapeArea);
            }
        }

        [Category("Appearance")]
        [Description("Alignment of the text.")]
        [DynamicBrowsable(new string[] { "Text" })]
        public StringAlignment Alignment
        {
            get { return alignment; }
            // Alignment and font changes only redraw; unlike LabelText they are not passed to
            // ShapeAttributeChanged.
            set { alignment = value; InvalidateShape(ShapeArea); }
        }

        [XmlIgnore]
        [Category("Appearance")]
        [Description("Font of the text.")]
        [DynamicBrowsable(new string[] { "Text" })]
        public Font TextFont
        {
            get { return textFont; }
            set { textFont = value; InvalidateShape(ShapeArea); }
        }

        /// <summary>The font as text, for the chart file.</summary>
        [XmlElement("TextFont")]
        [Browsable(false)]
        public string XML_TextFont
        {
            // Invariant conversion writes the font independently of culture, so a file saved under
            // one locale reads back under another.
            get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(textFont); }
            set { textFont = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value); }
        }

        internal bool isEditing
        {
            get { return editBox != null; }
        }

        private Font ScaledFont
        {
            // Each call creates a new Font that the caller owns; PaintItem disposes its copy
            // through using.
            get { return new Font(textFont.FontFamily, textFont.Size * scaleFactor, textFont.Style, textFont.Unit); }
        }

        /// <summary>
        /// Puts an edit box over the text on the canvas of the active chart.
        /// </summary>
        internal void showTextBox()
        {
            // A second call while editing keeps the box that is already open.
            if (editBox != null)
                return;
            Doc doc = MainForm.mainForm.getActiveDocument();
            if (doc == null)
                return;
            // The bounds are in chart coordinates; adding the canvas's AutoScrollPosition, which
            // is negative when scrolled, places the box over the item as shown. An item at X 300
            // on a canvas scrolled 100 to the right gives X 200.
            RectangleF r = ShapeProfile.GetBounds();
            editBox = new System.Windows.Forms.RichTextBox();
            editBox.BorderStyle = BorderStyle.None;
            editBox.ScrollBars = RichTextBoxScrollBars.None;
            editBox.BackColor = Color.LightYellow;
            editBox.ForeColor = ForeColor;
            editBox.Font = ScaledFont;
            editBox.Text = labelText;
            editBox.Bounds = new Rectangle((int)r.X + doc.canvas.AutoScrollPosition.X, (int)r.Y + doc.canvas.AutoScrollPosition.Y, (int)r.Width, (int)r.Height);
            editBox.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                // Ctrl+Enter keeps the edit, while plain Enter inserts a line break.
                if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Control)
                    closeTextBox();
                else if (e.KeyCode == Keys.Escape)
                {
                    // Esc restores the original text first, so closeTextBox finds no change and
                    // does not set LabelText.
                    editBox.Text = labelText;
                    closeTextBox();
                }
            };
            doc.canvas.Controls.Add(editBox);
            editBox.Focus();
        }

        /// <summary>
        /// Takes the edited text and removes the edit box.
        /// </summary>
        internal void closeTextBox()
        {
            if (editBox == null)
                return;
            // The field is cleared before anything else, so isEditing turns false and a nested
            // call returns at once while the box is being removed.
            System.Windows.Forms.RichTextBox box = editBox;
            editBox = null;
            // Only a real change goes through LabelText, so opening and closing without edits logs
            // nothing.
            if (box.Text != labelText)
                LabelText = box.Text;
            if (box.Parent != null)
                box.Parent.Controls.Remove(box);
            box.Dispose();
        }

        public override void PaintItem(Graphics g)
        {
            // The back colour is filled first, then the text is drawn clipped to the bounds, with
            // an ellipsis when it doesn't fit.
            g.FillPath(BackColorBrush, ShapeProfile);
            using (StringFormat sf = new StringFormat())
            using (Font font = ScaledFont)
            {
                sf.Alignment = alignment;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(labelText, font, ForeColorBrush, ShapeProfile.GetBounds(), sf);
            }
        }

        public override ValidatingMessage Validate()
        {
            // Free text has no pins, so it reports no problem.
            return null;
        }

        public override Shape Clone()
        {
            return XmlClone();
        }
    }
}
