/*
 * Shows one validation message as a four-cell grid row (icon, message type, sender name, text).
 * Through the grid's SelectionChanged event it sets the sender's border to CLICK when this row is
 * the first selected row, and to NONE when another row is first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SFC.Enumerators;

namespace SFC
{
    public class ErrorDataGridRow : DataGridViewRow
    {
        ValidatingMessage vM;
        DataGridView DGV;

        /// <summary>
        /// Hooks no event, so vM and DGV stay null and the selection handler never runs for this
        /// row.
        /// </summary>
        public ErrorDataGridRow()
        {

		}

        public ErrorDataGridRow(ValidatingMessage vM, DataGridView DGV)
        {
            this.vM = vM;
            this.DGV = DGV;
            Cells.AddRange(new DataGridViewCell[] {
                new DataGridViewImageCell(),
                new DataGridViewTextBoxCell(),
                new DataGridViewTextBoxCell(),
                new DataGridViewTextBoxCell()});
            // Values follow the cell order built above; a message without a sender gets an empty
            // name.
            this.SetValues(new object[] { vM.MessageType == MessageType.ERROR ? App_icons.erorr : App_icons.warning, vM.MessageType.ToString(), vM.Sender == null ? "" : vM.Sender.Name, vM.Message });
            // Each row built this way adds its own handler, so one selection change runs the
            // handler of every such row on that grid.
            DGV.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
        }

        private void DataGridView_SelectionChanged(Object sender, EventArgs e)
        {
            if (DGV.SelectedRows.Count != 0 && vM.Sender != null)
            {

                // The first selected row is cast to this type, so every selected row is expected
                // to be an ErrorDataGridRow.
                if ((DGV.SelectedRows[0] as ErrorDataGridRow).Equals(this))
                {
                    vM.Sender.ShapeBorders = ShapeBorders.CLICK;
                }
                else
                    vM.Sender.ShapeBorders = ShapeBorders.NONE;
            }
        }
    }
}
