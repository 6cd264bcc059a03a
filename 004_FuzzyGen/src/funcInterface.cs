/*
 * Lets the user edit the Min and Max of one function axis and reports accepted values to
 * listeners. Either box is checked when it loses focus or Return is pressed. A refused entry puts
 * back the last accepted value and shows a localized warning. Fit and setEditBoxValues set both
 * bounds at once without those checks and raise both change events.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace FuzzyGen
{
    /// <summary>
    /// Panel above each function grid: Add, Del and Fit buttons and the Min and Max of the axis.
    /// A new Min or Max is checked (a number, min below max, not cutting into the functions) before
    /// it is raised through ChangeMinEvent or ChangeMaxEvent.
    /// </summary>
    public class funcInterface : UserControl
    {
        public delegate void AddEventHandler();
        public delegate void DelEventHandler();
        public delegate void ChangeMinEventHandler(float v);
        public delegate void ChangeMaxEventHandler(float v);

        public event AddEventHandler AddEvent;
        public event DelEventHandler DelEvent;
        public event ChangeMinEventHandler ChangeMinEvent;
        public event ChangeMaxEventHandler ChangeMaxEvent;

        private Button addButton;
        private Button del;
        private Button btnFit;
        private Label lblMin;
        private Label lblMax;
        internal TextBox txtMin;
        internal TextBox txtMax;

        /// <summary>
        /// Last accepted bounds, starting at 0 and 1; new input is compared against them, and a
        /// refusal writes them back into the text box.
        /// </summary>
        private float min = 0;
        private float max = 1;
        private Bounds _functionBounds;

        public funcInterface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Span of the functions on this axis (min X1 to max X4, or the output values); null when
        /// there are none.
        /// </summary>
        public Bounds functionBounds
        {
            get { return _functionBounds; }
            set { _functionBounds = value; }
        }

        /// <summary>
        /// Shows the axis bounds and hands them on, so the grid checks against the same object.
        /// </summary>
        public void setEditBoxValues(Bounds axis)
        {
            // Both fields and boxes are overwritten and both events raised even when the values
            // are unchanged.
            min = axis.Min;
            max = axis.Max;
            txtMin.Text = min.ToString();
            txtMax.Text = max.ToString();
            if (ChangeMinEvent != null)
                ChangeMinEvent(min);
            if (ChangeMaxEvent != null)
                ChangeMaxEvent(max);
        }

        internal void minChanged()
        {
            float v;
            // Parsing follows the user's culture, so the decimal separator depends on the locale.
            // A min equal to max is refused: with max 1, entering 1 is rejected.
            if (!float.TryParse(txtMin.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                refuse(txtMin, min, "MINValueIsNotValidResetingToDefaultValue");
            else if (v >= max)
                refuse(txtMin, min, "ValueCannotBeMinimumResetingToDefaultValue");
            else if (_functionBounds != null && v > _functionBounds.Min)
                refuse(txtMin, min, "BoundsValueError");
            else if (v != min)
            {
                min = v;
                if (ChangeMinEvent != null)
                    ChangeMinEvent(v);
            }
        }

        internal void maxChanged()
        {
            float v;
            if (!float.TryParse(txtMax.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                refuse(txtMax, max, "MAXValueIsNotValidResetingToDefaultValue");
            else if (v <= min)
                refuse(txtMax, max, "ValueCannotBeMaximumResetingToDefaultValue");
            else if (_functionBounds != null && v < _functionBounds.Max)
                refuse(txtMax, max, "BoundsValueError");
            else if (v != max)
            {
                max = v;
                if (ChangeMaxEvent != null)
                    ChangeMaxEvent(v);
            }
        }

        private static void refuse(TextBox box, float value, string messageKey)
        {
            // The box is restored before the modal warning appears.
            box.Text = value.ToString();
            MessageBox.Show(MainForm.GetLocalizedString(messageKey), MainForm.GetLocalizedString("UserWarning"),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void fit()
        {
            // Fit does nothing when there are no functions or their span has zero width, since
            // that would give a min equal to max.
            if (_functionBounds == null || _functionBounds.Min >= _functionBounds.Max)
                return;
            setEditBoxValues(new Bounds(_functionBounds.Min, _functionBounds.Max));
        }

        private void InitializeComponent()
        {
            addButton = new Button();
            del = new Button();
            btnFit = new Button();
            lblMin = new Label();
            lblMax = new Label();
            txtMin = new TextBox();
            txtMax = new TextBox();
            SuspendLayout();

            addButton.Name = "addButton";
            addButton.Text = "Add";
            addButton.SetBounds(3, 3, 75, 23);
            addButton.Click += delegate { if (AddEvent != null) AddEvent(); };

            del.Name = "del";
            del.Text = "Del";
            del.SetBounds(84, 3, 75, 23);
            del.Click += delegate { if (DelEvent != null) DelEvent(); };

            btnFit.Name = "btnFit";
            btnFit.Text = "Fit";
            btnFit.SetBounds(165, 3, 75, 23);
            btnFit.Click += delegate { fit(); };

            lblMin.Name = "lblMin";
            lblMin.Text = "Min";
            lblMin.SetBounds(3, 33, 30, 20);
            txtMin.Name = "txtMin";
            txtMin.SetBounds(36, 31, 100, 20);
            txtMin.Leave += delegate { minChanged(); };
            txtMin.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Return) minChanged(); };

            lblMax.Name = "lblMax";
            lblMax.Text = "Max";
            lblMax.SetBounds(150, 33, 30, 20);
            txtMax.Name = "txtMax";
            txtMax.SetBounds(183, 31, 100, 20);
            txtMax.Leave += delegate { maxChanged(); };
            txtMax.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Return) maxChanged(); };

            Controls.AddRange(new Control[] { addButton, del, btnFit, lblMin, txtMin, lblMax, txtMax });
            Name = "funcInterface";
            Size = new System.Drawing.Size(305, 57);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
