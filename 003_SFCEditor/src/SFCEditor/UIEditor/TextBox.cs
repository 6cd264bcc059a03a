/*
 * Provides a small rich-text editing panel with a toolbar for font family, size, bold, italic and
 * underline, text and back colour, and alignment. Each toolbar change is stored in private fields
 * and then applied to the whole RichTextBox by selecting all text, setting the selection format
 * and deselecting. The public properties let a host load a starting format and read the result
 * back. The Font getter rebuilds a pixel-unit font from the stored family, size and style, so each
 * style or size handler first updates a field and then reapplies Font. OK raises DialogClosing
 * with 0, and Cancel or Escape raise it with -1, so the host decides whether to keep the edits.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SFCEditor.UIEditor
{
    public partial class TextBox : UserControl
    {
        /// <summary>
        /// Current family name, pixel size and style; the Font getter combines these three, so each
        /// must hold its new value before any handler reapplies Font.
        /// </summary>
        string _ffamily;
        float _fsize;
        FontStyle _fstyle;
        /// <summary>
        /// Alignment in WinForms terms; the Alignment property maps it to and from StringAlignment
        /// as Left to Near, Center to Center and Right to Far.
        /// </summary>
        HorizontalAlignment _alignment;
        Color _backcolor;
        Color _textcolor;

        /// <summary>
        /// Raised with 0 for OK and with -1 for Cancel or Escape.
        /// </summary>
        public event UIDialogHandler DialogClosing;

        public string Text
        {
            get { return textRTB.Text; }
            set { textRTB.Text = value; }
        }
        public Color Backcolor
        {
            get { return _backcolor; }
            set { 
                _backcolor = value; 
                textRTB.BackColor = value; 
            }
        }
        public Color Textcolor
        {
            get { return _textcolor; }
            set 
            { 
                _textcolor = value;
                // Applies the colour to all current text through the selection, then clears the
                // selection.
                textRTB.SelectAll();
                textRTB.SelectionColor = value;
                textRTB.DeselectAll();
            }
        }
        public StringAlignment Alignment
        {
            // Any value outside the three known alignments is reported as Near.
            get 
            {
                switch (_alignment)
                {
                    case HorizontalAlignment.Center:
                        return StringAlignment.Center;

                    case HorizontalAlignment.Left:
                        return StringAlignment.Near;

                    case HorizontalAlignment.Right:
                        return StringAlignment.Far;

                    default:
                        return StringAlignment.Near;
                }
            }
            set 
            {
                // Each case sets the matching button's Checked before calling its click handler,
                // because centerBT_Click and rightBT_Click read Checked and would otherwise fall
                // back to Left; the handler then unchecks the other buttons and applies the
                // alignment to the text.
                switch (value)
                {
                    case StringAlignment.Center:
                        _alignment = HorizontalAlignment.Center;
                        centerBT.Checked = true;
                        centerBT_Click(null, null);
                        break;
                    case StringAlignment.Near:
                        _alignment = HorizontalAlignment.Left;
                        leftBT.Checked = true;
                        leftBT_Click(null, null);
                        break;
                    case StringAlignment.Far:
                        _alignment = HorizontalAlignment.Right;
                        rightBT.Checked = true;
                        rightBT_Click(null, null);
                        break;
                    default:
                        break;
                }
            }
        }
        public Font Font
        {
            // Builds a new Font in pixels on every call; for example, size 16 with style Bold
            // gives a 16-pixel bold font of the stored family.
            get { return new Font(_ffamily, _fsize, _fstyle, GraphicsUnit.Pixel); }
            set
            {
                _ffamily = value.FontFamily.Name;
                // The size is kept in pixels, as the getter builds the font; a font in points or
                // another unit is converted at the screen's resolution.
                using (Graphics g = textRTB.CreateGraphics())
                    _fsize = value.Unit == GraphicsUnit.Pixel ? value.Size : value.SizeInPoints * g.DpiY / 72;
                _fstyle = value.Style;

                sizeCB.Text = _fsize.ToString();
                // Family and style are already stored at this point, because selecting a family
                // can raise SelectedIndexChanged, whose handler rebuilds Font from these fields.
                fontCB.SelectedItem = _ffamily;

                textRTB.Font = value;
                textRTB.SelectAll();
                textRTB.SelectionFont = value;
                textRTB.DeselectAll();

                // The toggle buttons mirror the style flags; for example, Bold|Underline checks
                // boldBT and underlineBT and clears italicBT.
                boldBT.Checked = (_fstyle & FontStyle.Bold) == FontStyle.Bold;
                italicBT.Checked = (_fstyle & FontStyle.Italic) == FontStyle.Italic;
                underlineBT.Checked = (_fstyle & FontStyle.Underline) == FontStyle.Underline;

                // Reapplies the font built from the fields to the whole text, taking the size from
                // the size combo's selection or typed value.
                sizeCB_Leave(null, null);

                // Places the caret after the last character.
                textRTB.SelectionStart = textRTB.TextLength;
            }
        }

        public void Clear()
        {
            textRTB.Clear();
        }

        /// <summary>
        /// Sizes offered in the size list; they are added as boxed floats, which sizeCB_Leave
        /// recognises with an "is float" test.
        /// </summary>
        float[] _fontSizes = new float[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
        public TextBox()
        {
            InitializeComponent();

            AutoCompleteStringCollection acsc = new AutoCompleteStringCollection();
            // Each installed family name fills the list and also feeds the autocomplete
            // suggestions, so typed names are suggested only from installed families.
            foreach (FontFamily fm in FontFamily.Families)
            {
                fontCB.Items.Add(fm.Name);
                acsc.Add(fm.Name);
            }
            fontCB.Leave += fontCB_Leave;
            fontCB.AutoCompleteMode = AutoCompleteMode.Suggest;
            fontCB.AutoCompleteSource = AutoCompleteSource.CustomSource;
            fontCB.AutoCompleteCustomSource = acsc;

            foreach (float f in _fontSizes)
            {
                sizeCB.Items.Add(f);
            }
            sizeCB.Leave += sizeCB_Leave;
        }
        /// <summary>
        /// A selected list item takes precedence over typed text. Typed text is used only if it
        /// parses as a positive number in the current culture: "13.5" gives 13.5, while "0" or
        /// "abc" keeps the previous size. In every case the font is reapplied to all text.
        /// </summary>
        void sizeCB_Leave(object sender, EventArgs e)
        {
            float typedSize;
            if (sizeCB.SelectedItem is float)
            {
                _fsize = (float)sizeCB.SelectedItem;
            }
            else if (float.TryParse(sizeCB.Text, out typedSize) && typedSize > 0)
            {
                _fsize = typedSize;
            }
            textRTB.SelectAll();
            textRTB.SelectionFont = Font;
            textRTB.DeselectAll();
        }
        /// <summary>
        /// The family changes only when a list item is selected; otherwise the previous family is
        /// kept. Both the control font and the font of all existing text are set.
        /// </summary>
        void fontCB_Leave(object sender, EventArgs e)
        {
            if (fontCB.SelectedItem != null)
            {
                _ffamily = (string)fontCB.SelectedItem;
            }
            textRTB.Font = Font;
            textRTB.SelectAll();
            textRTB.SelectionFont = Font;
            textRTB.DeselectAll();
        }

        /// <summary>
        /// With CheckOnClick the button has already toggled when Click runs, so Checked holds the
        /// new state; for example, style Bold|Italic with bold unchecked becomes Italic.
        /// </summary>
        private void boldBT_Click(object sender, EventArgs e)
        {
            if (boldBT.Checked)
            {
                _fstyle = _fstyle | FontStyle.Bold;
            }
            else
            {
                _fstyle = _fstyle & ~FontStyle.Bold;
            }
            textRTB.SelectAll();
            textRTB.SelectionFont = Font;
            textRTB.DeselectAll();
        }

        private void italicBT_Click(object sender, EventArgs e)
        {
            if (italicBT.Checked)
            {
                _fstyle = _fstyle | FontStyle.Italic;
            }
            else
            {
                _fstyle = _fstyle & ~FontStyle.Italic;
            }
            textRTB.SelectAll();
            textRTB.SelectionFont = Font;
            textRTB.DeselectAll();
        }

        private void underlineBT_Click(object sender, EventArgs e)
        {
            if (underlineBT.Checked)
            {
                _fstyle = _fstyle | FontStyle.Underline;
            }
            else
            {
                _fstyle = _fstyle & ~FontStyle.Underline;
            }
            textRTB.SelectAll();
            textRTB.SelectionFont = Font;
            textRTB.DeselectAll();
        }

        /// <summary>
        /// Left is applied regardless of the button state, and the other two buttons are unchecked
        /// so the three act as a single choice.
        /// </summary>
        private void leftBT_Click(object sender, EventArgs e)
        {
            _alignment = HorizontalAlignment.Left;
            centerBT.Checked = false;
            rightBT.Checked = false;


            textRTB.SelectAll();
            textRTB.SelectionAlignment = _alignment;
            textRTB.DeselectAll();
        }

        /// <summary>
        /// Unchecking Center falls back to Left alignment.
        /// </summary>
        private void centerBT_Click(object sender, EventArgs e)
        {
            if (centerBT.Checked)
            {
                _alignment = HorizontalAlignment.Center;
                leftBT.Checked = false;
                rightBT.Checked = false;
            }
            else
            {
                _alignment = HorizontalAlignment.Left;
                centerBT.Checked = false;
                rightBT.Checked = false;
            }


            textRTB.SelectAll();
            textRTB.SelectionAlignment = _alignment;
            textRTB.DeselectAll();
            
        }

        private void rightBT_Click(object sender, EventArgs e)
        {
            if (rightBT.Checked)
            {
                _alignment = HorizontalAlignment.Right;
                leftBT.Checked = false;
                centerBT.Checked = false;
            }
            else
            {
                _alignment = HorizontalAlignment.Left;
                centerBT.Checked = false;
                rightBT.Checked = false;
            }


            textRTB.SelectAll();
            textRTB.SelectionAlignment = _alignment;
            textRTB.DeselectAll();
        }

        /// <summary>
        /// Text and back colour share one ColorDialog; closing it without OK keeps the current
        /// colour.
        /// </summary>
        private void textColorBT_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                Textcolor = colorDialog1.Color;
            }
        }

        private void backColorBT_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                Backcolor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// Choosing a size from the list applies it at once, through the same code that runs when
        /// the box loses focus.
        /// </summary>
        private void sizeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            sizeCB_Leave(null, null);
        }

        private void fontCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            fontCB_Leave(null, null);
        }

        private void okBT_Click(object sender, EventArgs e)
        {
            if (DialogClosing != null)
            {
                DialogClosing(0);
            }
        }

        private void cancel_BT_Click(object sender, EventArgs e)
        {
            if (DialogClosing != null)
            {
                DialogClosing(-1);
            }
        }

        /// <summary>
        /// Escape reports -1 to the host but is still passed to the base class for normal key
        /// handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (DialogClosing != null)
                {
                    DialogClosing(-1);
                }
            }
            return base.ProcessDialogKey(keyData);
        }




    }



}
