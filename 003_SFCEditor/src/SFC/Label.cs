/*
 * Draws a text label on the canvas and lets it be edited in place. Assigning Text places a
 * RichTextBox over the label, filled with the stored string. Ctrl+Enter, or a repaint once
 * ItemStatus is NONE, copies the box's text back into label and disposes the box. While the box
 * exists, the Size and Location overrides keep it aligned with the item in pixels, and PaintItem
 * rescales the font from the canvas resolution.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SFC.Enumerators;

namespace SFC
{
    [Serializable]
    public class Label : Item
    {
        /// <summary>
        /// Editor control tied to the live canvas; it is not serialized, so it is null after
        /// loading and the setters below skip it.
        /// </summary>
        [NonSerialized]
        public RichTextBox t;
        public string label = "label";
        public Label(Point p)
            : base(15, 6, p.X, p.Y, ItemType.LABEL)
        {
            Pen = new Pen(Color.Transparent);
            Background = new SolidBrush(Color.Transparent);
            this.ItemSizeable = ItemSizeable.BOTH;
            // PaintItem replaces this font whenever its size differs from the size worked out from
            // the canvas resolution.
            Font = new Font("TimesNewRoman", 3);

        }

        public override System.Drawing.Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
                if (t != null && !t.Disposing)
                    t.Size = Canvas.Point2Px(value);
            }
        }

        public override Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
                if (t != null && !t.Disposing)
                    t.Location = Canvas.Point2Px(value);
            }
        }

        public string Text
        {
            get
            {
                return label;
            }
            set
            {
                t = new RichTextBox();

                Canvas._canvas.Controls.Add(t);
                t.BorderStyle = BorderStyle.None;
                t.BackColor = Color.LightBlue;
                t.ScrollBars = RichTextBoxScrollBars.None;
                t.Location = Canvas.Point2Px(this.Location);
                t.Size = Canvas.Point2Px(this.Size);
                t.Font = this.Font;
                t.Text = label; t.Visible = true;
                t.KeyDown += new KeyEventHandler(t_KeyDown);
            }
        }
        void t_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter, and Modifiers must be exactly Control, so plain Enter still
            // reaches the box and Ctrl+Shift+Enter does not commit.
            if (e.KeyValue == (char)13 && e.Modifiers == Keys.Control)
            {
                label = t.Text;
                t.Dispose();
            }
        }

        public override void PaintItem(Graphics g)
        {
            // Painting the label after it has returned to ItemStatus NONE commits an open edit the
            // same way Ctrl+Enter does.
            if (t != null && ItemStatus == ItemStatus.NONE && t.Visible == true)
            {
                label = t.Text;
                t.Dispose();
            }
            // The font size follows the canvas resolution, so the text scales with zoom; a new
            // font is made only when that size changes.
            float ff = (float)(1 + Canvas._rezolution * 5 * 0.75);
            // For example, a resolution of 2 gives 1 + 2 * 5 * 0.75 = 8.5 points.
            if (Font == null || Font.Size != ff)
                Font = new Font("TimesNewRoman", ff);
            g.FillRectangle(Background, new Rectangle(Canvas.Point2Px(Location), Canvas.Point2Px(Size)));
            // The default Pen and Background are transparent, so these two calls draw nothing
            // visible unless they are replaced.
            g.DrawRectangle(Pen, new Rectangle(Canvas.Point2Px(Location), Canvas.Point2Px(new Size(Size.Width, Size.Height))));
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                format.Alignment = StringAlignment.Near;
                g.DrawString(Text, Font, brush, new RectangleF(Canvas.Point2Px(Location.X), Canvas.Point2Px(Location.Y), Canvas.Point2Px(Size.Width), Canvas.Point2Px(Size.Height) + 1), format);
            }
        }

        /// <summary>
        /// Labels never produce a validation message.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            return null;
        }
    }
}
