/*
 * Builds a grid row from one validation message, showing an icon, a localized type name, the
 * sender's tag and the message text.
 */
namespace SFCEditor.DockPanel
{
    using System.Windows.Forms;

    public class ErrorDataGridRow : DataGridViewRow
    {
        /// <summary>
        /// Message the row was built from; null after the parameterless constructor.
        /// </summary>
        internal ValidatingMessage vM;

        public ErrorDataGridRow()
        {
        }

        public ErrorDataGridRow(ValidatingMessage vM)
        {
            this.vM = vM;

            this.Cells.AddRange(
                new DataGridViewImageCell(),
                new DataGridViewTextBoxCell(),
                new DataGridViewTextBoxCell(),
                new DataGridViewTextBoxCell()
                );

            // Values fill the four cells in order: ERROR gets the error image and every other type
            // the warning image, the type label is looked up as "Build." plus the enum name, and a
            // null sender shows as an empty string.
            this.SetValues(
                    vM.MessageType == Enumerators.MessageType.ERROR ? SFCEditor.Properties.Resources.erorr : SFCEditor.Properties.Resources.warning,
                    MainForm.GetLocalizableString("Build." + vM.MessageType.ToString()),
                    vM.Sender == null ? "" : vM.Sender.Tag,
                    vM.Message
            );
        }
    }
}
