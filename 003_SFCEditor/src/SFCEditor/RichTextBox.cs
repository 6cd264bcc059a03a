/*
 * Provides a code-editing control that wraps a Windows Forms rich text box beside a panel painted
 * with line numbers, and colours the text with regular expressions built from a SyntaxSettings
 * object. Every text change in the inner box recolours the whole text, repaints the numbers and
 * raises this control's own TextChanged, while scrolling and resizing only repaint the numbers.
 * CompileKeyWords must run after the keyword list changes, because ProcessAllLines colours
 * keywords only from the pattern it builds. While colouring, a shared flag makes both the
 * TextChanged handler and nested ProcessAllLines calls return at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SFCEditor
{
    /// <summary>
    /// What the code editor colours and how.
    /// </summary>
    public class SyntaxSettings
    {
        /// <summary>
        /// Filled by callers through Keywords; a change takes effect only after CompileKeyWords
        /// rebuilds the pattern.
        /// </summary>
        private List<string> keywords = new List<string>();

        public List<string> Keywords { get { return keywords; } }

        /// <summary>Regular expressions of a comment's start and end, e.g. \(\* and \*\).</summary>
        public string BothSideCommentLeft { get; set; } = "";
        /// <summary>
        /// Colouring of block comments needs both ends non-empty and EnableBothSideComments set;
        /// the ends are joined around a lazy (.|\n)*?, so a comment may span lines and ends at the
        /// first closing match.
        /// </summary>
        public string BothSideCommentRight { get; set; } = "";
        /// <summary>Regular expression of a comment that runs to the end of the line.</summary>
        public string OneSideComment { get; set; } = "";

        /// <summary>
        /// Setting any of these colours to Color.Empty makes Colour skip that kind of match, so
        /// those tokens keep the box's fore colour.
        /// </summary>
        public Color KeywordColor { get; set; } = Color.Blue;
        public Color CommentColor { get; set; } = Color.Green;
        public Color StringColor { get; set; } = Color.Maroon;
        public Color IntegerColor { get; set; } = Color.Red;
        public Color ProtectedColor { get; set; } = Color.Gray;

        /// <summary>
        /// All four switches start false, so only keywords are coloured until a caller enables the
        /// others.
        /// </summary>
        public bool EnableStrings { get; set; }
        public bool EnableIntegers { get; set; }
        public bool EnableBothSideComments { get; set; }
        public bool EnableOneSideComments { get; set; }
    }

    /// <summary>
    /// Code editor: a rich text box (RTB) with line numbers on its left and syntax colouring.
    /// </summary>
    public class RichTextBox : UserControl
    {
        private readonly System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
        private readonly Panel lineNumbers = new Panel();
        /// <summary>
        /// The Settings setter replaces this object whole; keywordRegex keeps the old keywords
        /// until CompileKeyWords runs again.
        /// </summary>
        private SyntaxSettings settings = new SyntaxSettings();
        /// <summary>
        /// Null when the keyword list is empty, which makes ProcessAllLines skip the keyword pass.
        /// </summary>
        private Regex keywordRegex;
        /// <summary>
        /// True while ProcessAllLines is moving the selection to colour matches.
        /// </summary>
        private bool colouring;

        public RichTextBox()
        {
            rtb.BorderStyle = BorderStyle.None;
            rtb.Dock = DockStyle.Fill;
            rtb.AcceptsTab = true;
            rtb.Font = new Font(FontFamily.GenericMonospace, 9);
            // Recolours on each edit, then forwards the change as this control's own TextChanged,
            // so handlers attached to the user control see edits of the inner box.
            rtb.TextChanged += delegate
            {
                if (colouring)
                    return;
                ProcessAllLines();
                lineNumbers.Invalidate();
                OnTextChanged(EventArgs.Empty);
            };
            // Line numbers are placed from the box's scroll position and size, so scrolling and
            // resizing only need a repaint.
            rtb.VScroll += delegate { lineNumbers.Invalidate(); };
            rtb.Resize += delegate { lineNumbers.Invalidate(); };
            lineNumbers.Dock = DockStyle.Left;
            // The paint handler widens the panel to fit the largest number, but never below this
            // minimum.
            lineNumbers.Width = MinLineNumberWidth;
            lineNumbers.Paint += lineNumbers_Paint;
            // Docking lays out controls starting from the last one added, so the left panel takes
            // its strip first and the fill box gets the rest.
            Controls.Add(rtb);
            Controls.Add(lineNumbers);
        }

        [Browsable(false)]
        public System.Windows.Forms.RichTextBox RTB { get { return rtb; } }

        /// <summary>
        /// Serialised by content, so the designer writes the members of the settings object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SyntaxSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public Color LineNumberBackColor { get { return lineNumbers.BackColor; } set { lineNumbers.BackColor = value; } }
        public Color LineNumberForeColor { get; set; } = SystemColors.WindowFrame;
        public Color SeparatorColor { get; set; } = Color.Gray;
        public int MinLineNumberWidth { get; set; } = 10;
        public bool VisibleSeparator { get; set; } = true;

        public bool WordWrap { get { return rtb.WordWrap; } set { rtb.WordWrap = value; } }

        /// <summary>
        /// Reads and writes go straight to the inner box; setting the text raises that box's
        /// TextChanged, which recolours.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return rtb.Text; }
            set { rtb.Text = value; }
        }

        /// <summary>Makes the keyword list into the pattern that ProcessAllLines colours.</summary>
        public void CompileKeyWords()
        {
            // Each keyword is escaped so characters such as '.' or '*' match literally; the \b
            // boundaries make IF match in "IF x" but not in "IFX". Keywords IF and END give
            // \b(IF|END)\b.
            List<string> words = new List<string>();
            foreach (string k in settings.Keywords)
                words.Add(Regex.Escape(k));
            // An empty list gives null, so no pattern of empty alternatives is built.
            keywordRegex = words.Count == 0 ? null : new Regex("\\b(" + string.Join("|", words.ToArray()) + ")\\b");
        }

        /// <summary>Colours the whole text: integers, strings, keywords, then comments over them.</summary>
        public void ProcessAllLines()
        {
            if (colouring)
                return;
            colouring = true;
            // Each match is coloured by selecting it, so the caret and selection are saved here
            // and put back at the end.
            int start = rtb.SelectionStart, length = rtb.SelectionLength;
            string text = rtb.Text;
            // Resets all text to the fore colour first, so text that no longer matches loses its
            // old colour.
            rtb.SelectAll();
            rtb.SelectionColor = rtb.ForeColor;
            // Later passes overwrite earlier ones on the same characters: a keyword inside a
            // string ends up keyword-coloured, and comments, coloured last, win over everything
            // inside them.
            if (settings.EnableIntegers)
                Colour(new Regex("\\b\\d+(\\.\\d+)?\\b"), text, settings.IntegerColor);
            if (settings.EnableStrings)
                Colour(new Regex("\"[^\"\\n]*\""), text, settings.StringColor);
            if (keywordRegex != null)
                Colour(keywordRegex, text, settings.KeywordColor);
            if (settings.EnableOneSideComments && settings.OneSideComment != "")
                Colour(new Regex(settings.OneSideComment + ".*"), text, settings.CommentColor);
            if (settings.EnableBothSideComments && settings.BothSideCommentLeft != "" && settings.BothSideCommentRight != "")
                Colour(new Regex(settings.BothSideCommentLeft + "(.|\\n)*?" + settings.BothSideCommentRight), text, settings.CommentColor);
            rtb.Select(start, length);
            colouring = false;
        }

        private void Colour(Regex regex, string text, Color color)
        {
            // Color.Empty means this kind of token is left uncoloured.
            if (color.IsEmpty)
                return;
            foreach (Match m in regex.Matches(text))
            {
                rtb.Select(m.Index, m.Length);
                rtb.SelectionColor = color;
            }
        }

        private void lineNumbers_Paint(object sender, PaintEventArgs e)
        {
            // At least one, so an empty box still shows the number 1 and the width fits one digit.
            int lines = Math.Max(1, rtb.Lines.Length);
            // Width fits the digits of the last line number plus 6 pixels; with 120 lines it
            // measures "120".
            lineNumbers.Width = Math.Max(MinLineNumberWidth, TextRenderer.MeasureText(lines.ToString(), rtb.Font).Width + 6);
            // The first visible line is the line of the character at the box's top-left corner.
            int first = rtb.GetLineFromCharIndex(rtb.GetCharIndexFromPosition(new Point(0, 0)));
            using (Brush brush = new SolidBrush(LineNumberForeColor))
                for (int i = first; i < lines; i++)
                {
                    int index = rtb.GetFirstCharIndexFromLine(i);
                    // A negative index means the line does not exist, which ends the loop.
                    if (index < 0)
                        break;
                    int y = rtb.GetPositionFromCharIndex(index).Y;
                    // Stops at the first line below the box's bottom edge, so only visible lines
                    // are drawn.
                    if (y > rtb.Height)
                        break;
                    // Numbers are 1-based, drawn 2 pixels from the left at the Y of their line's
                    // first character.
                    e.Graphics.DrawString((i + 1).ToString(), rtb.Font, brush, 2, y);
                }
            // The separator uses the panel's last pixel column over its full height.
            if (VisibleSeparator)
                using (Pen pen = new Pen(SeparatorColor))
                    e.Graphics.DrawLine(pen, lineNumbers.Width - 1, 0, lineNumbers.Width - 1, lineNumbers.Height);
        }
    }
}
