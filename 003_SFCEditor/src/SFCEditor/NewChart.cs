/*
 * A dialog for picking the kind of a new chart and its name. Selecting a list item puts a default
 * name into the name box, but only while that box is empty. It also shows a localized description
 * for the item and enables OK. Double-clicking an item applies the same default name and closes
 * the dialog with OK. Once the dialog returns, selectedItemType and fileName expose the choice,
 * and two small buttons switch the list between small and large icons.
 */
using System;
using System.Windows.Forms;

namespace SFCEditor
{
    public partial class NewChart : Form
    {
        public NewChart()
        {
            InitializeComponent();    
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
                // This handler also runs when the old selection is cleared before a new one is
                // set; returning here leaves the description and the OK button as they were.
                if (this.listView1.SelectedItems.Count == 0)
                {
                    return;
                }

                // Each branch picks a default name and a description resource key from the item's
                // Tag; because setName only fills an empty box, choosing ATMT and then Blank keeps
                // Telretia_ATMT_chart as the name.
                if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_ATMT"))
                {
                    this.setName("Telretia_ATMT_chart");
                    this.descriptionNCD.Text = MainForm.GetLocalizableString("descriptionNCD.atmt");
                }
                else if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_EATMT"))
                {
                    this.setName("Telretia_EATMT_chart");
                    this.descriptionNCD.Text = MainForm.GetLocalizableString("descriptionNCD.eatmt");
                }
                else if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_LANG"))
                {
                    this.setName("Telretia_LANG_chart");
                    this.descriptionNCD.Text = MainForm.GetLocalizableString("descriptionNCD.rexlang");
                }
                else if (this.listView1.SelectedItems[0].Tag.Equals("Blank"))
                {
                    this.setName("Chart");
                    this.descriptionNCD.Text = MainForm.GetLocalizableString("descriptionNCD.Blanc");
                }

            // OK starts disabled and is enabled by the first selection, and nothing here disables
            // it again, so the name box can still be empty when OK is pressed.
            this.button1.Enabled = true;
        }

        /// <summary>
        /// Maps the selected item's Tag to a target device. No selection or an unknown tag falls
        /// back to TELRETIA_LANG, and the Blank item maps to UNKNOW.
        /// </summary>
        public Enumerators.TargetDevice selectedItemType
        {
            get {
                if (this.listView1.SelectedItems.Count == 0)
                {
                    return Enumerators.TargetDevice.TELRETIA_LANG;
                }

                if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_ATMT"))
                {
                    return Enumerators.TargetDevice.TELRETIA_ATMT;
                }

                if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_EATMT"))
                {
                    return Enumerators.TargetDevice.TELRETIA_EATMT;
                }

                if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_LANG"))
                {
                    return Enumerators.TargetDevice.TELRETIA_LANG;
                }

                if (this.listView1.SelectedItems[0].Tag.Equals("Blank"))
                {
                    return Enumerators.TargetDevice.UNKNOW;
                }
                return Enumerators.TargetDevice.TELRETIA_LANG;
            }
        }

        public string fileName
        {
            // Returned exactly as typed or as filled by setName; nothing here trims it or rejects
            // an empty name.
            get { return this.textBox1.Text; }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it and hands this value back to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Wired to smallIconNCD; button4_Click below is the large-icon counterpart wired to
        /// bigIcoNCD.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.listView1.View = System.Windows.Forms.View.SmallIcon;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.listView1.View = System.Windows.Forms.View.LargeIcon;
        }

        private void NewChart_Load(object sender, EventArgs e)
        {
            // Runs after InitializeComponent has created every control, so the whole form can be
            // passed to MainForm for its texts.
            MainForm.RefreshUILanguage(this);
        }

        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }

            // Uses the same names as on selection but leaves the description alone, then closes
            // with OK; the first click of the double-click has already selected the item.
            if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_ATMT"))
            {
                this.setName("Telretia_ATMT_chart");
            }
            else if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_EATMT"))
            {
                this.setName("Telretia_EATMT_chart");
            }
            else if (this.listView1.SelectedItems[0].Tag.Equals("TELRETIA_LANG"))
            {
                this.setName("Telretia_LANG_chart");
            }
            else if (this.listView1.SelectedItems[0].Tag.Equals("Blank"))
            {
                this.setName("Chart");
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes d only into an empty box, so a name the user typed, or a default set earlier, is
        /// never overwritten.
        /// </summary>
        private void setName(string d)
        {
            if (textBox1.Text == "")
            {
                textBox1.Text = d;
            }
        }
    }
}
