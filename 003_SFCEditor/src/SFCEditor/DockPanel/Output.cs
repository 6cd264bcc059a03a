/*
 * Shows a build result as text. A state-transition table is written as tab-separated rows followed
 * by the time-outs by index; any other result is shown as its string.
 */
namespace SFCEditor.DockPanel
{
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The result of the last build: the state-transition table with the time-outs, or the
    /// generated REXLANG source.
    /// </summary>
    public class Output : ToolWindow
    {
        private TextBox outputTB;

        public Output()
        {
            InitializeComponent();
        }

        public void OutputResults(object result)
        {
            STTable table = result as STTable;
            if (table == null)
            {
                // Line endings become CRLF, which a multiline TextBox needs. First \r\n becomes
                // \n, then every \n becomes \r\n, so a\nb\r\nc ends as a\r\nb\r\nc. A null result
                // clears the box.
                outputTB.Text = result == null ? "" : result.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("act\tcond\tnew");
            foreach (STTableRow row in table.Rows)
                sb.AppendLine(row.ActiveState + "\t" + row.Condition + "\t" + row.NewState
                    + "\t(" + row.ActiveStep.Tag + " - " + row.Transition.Tag + ")");
            sb.AppendLine();
            sb.AppendLine("TimeOuts:");
            if (table.TimeOuts != null)
                for (int i = 0; i < table.TimeOuts.Length; i++)
                    sb.AppendLine(i + "\t" + table.TimeOuts[i].ToString(CultureInfo.InvariantCulture));
            outputTB.Text = sb.ToString();
            outputTB.Select(0, 0);
        }

        private void InitializeComponent()
        {
            outputTB = new TextBox();
            outputTB.Multiline = true;
            outputTB.ReadOnly = true;
            outputTB.ScrollBars = ScrollBars.Both;
            outputTB.WordWrap = false;
            outputTB.Dock = DockStyle.Fill;
            outputTB.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);
            outputTB.Name = "outputTB";
            Controls.Add(outputTB);
            HideOnClose = true;
            Icon = SFCEditor.Properties.Resources.output_ico;
            Name = "Output";
            ShowHint = DockState.DockBottom;
            TabText = Text = "Output";
        }
    }
}
