/*
 * Lists validation messages, errors before warnings, and keeps at most one shape highlighted: the
 * one that sent the selected message. Filling the list or switching to another chart clears both
 * the rows and the highlight.
 */
namespace SFCEditor.DockPanel
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The errors and warnings of the last validation; selecting one highlights its shape.
    /// </summary>
    public class ErrorList : ToolWindow
    {
        private DataGridView messagesDGV;
        private Shape highlighted;

        public ErrorList()
        {
            InitializeComponent();
        }

        public void Messages(List<ValidatingMessage> errors, List<ValidatingMessage> warnings)
        {
            messagesDGV.Rows.Clear();
            foreach (ValidatingMessage m in errors)
                messagesDGV.Rows.Add(new ErrorDataGridRow(m));
            foreach (ValidatingMessage m in warnings)
                messagesDGV.Rows.Add(new ErrorDataGridRow(m));
            messagesDGV.ClearSelection();
            Highlight(null);
        }

        private void Highlight(Shape s)
        {
            // Clears the old highlight before setting the new one; a null argument only clears.
            if (highlighted != null)
                highlighted.Highlight = false;
            highlighted = s;
            if (s != null)
                s.Highlight = true;
        }

        private void messagesDGV_SelectionChanged(object sender, System.EventArgs e)
        {
            ErrorDataGridRow row = messagesDGV.CurrentRow as ErrorDataGridRow;
            // A null Sender, or a current row that is not selected, leaves nothing highlighted.
            Highlight(row != null && messagesDGV.CurrentRow.Selected ? row.vM.Sender : null);
        }

        internal override void ActiveDocumentChanged(Doc activeDoc)
        {
            // Clears the highlight first, so no shape of the previous chart stays lit.
            Highlight(null);
            messagesDGV.Rows.Clear();
        }

        private void InitializeComponent()
        {
            messagesDGV = new DataGridView();
            messagesDGV.Columns.Add(new DataGridViewImageColumn { Width = 24, HeaderText = "" });
            messagesDGV.Columns.Add("type", "Type");
            messagesDGV.Columns.Add("tag", "Tag");
            messagesDGV.Columns.Add("message", "Message");
            messagesDGV.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            messagesDGV.Dock = DockStyle.Fill;
            messagesDGV.AllowUserToAddRows = false;
            messagesDGV.AllowUserToDeleteRows = false;
            messagesDGV.ReadOnly = true;
            messagesDGV.RowHeadersVisible = false;
            messagesDGV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            messagesDGV.MultiSelect = false;
            messagesDGV.Name = "messagesDGV";
            messagesDGV.SelectionChanged += messagesDGV_SelectionChanged;
            Controls.Add(messagesDGV);
            HideOnClose = true;
            Icon = SFCEditor.Properties.Resources.errorList_ico;
            Name = "ErrorList";
            ShowHint = DockState.DockBottom;
            TabText = Text = "Error List";
        }
    }
}
