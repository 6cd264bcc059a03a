/*
 * Reads a saved chart file with XmlSerializer, can switch its target device from ATMT to EATMT,
 * and writes it to a new path or back over the source. The form has two full-size panels:
 * convertP1 collects the source, the target name and options, and convertP2 shows the result.
 * textBox1_TextChanged checks whether the source file exists and sets the convert flag, and
 * button2_Click converts only when that flag is set. button5_Click then closes the form with OK or
 * No, and after OK the caller reads ConvertedFileName.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using SFCEditor.Enumerators;

namespace SFCEditor.DialogForms.ConvertDialog
{
    public partial class ConvertMain : Form
    {
        #region Private Variables

        /// <summary>
        /// Target path, chosen when Convert is clicked: the source path when Override Source File
        /// is checked, otherwise the Save As text.
        /// </summary>
        private string fileName;
        /// <summary>
        /// True only while textBox1 names an existing file; it is set by textBox1_TextChanged.
        /// </summary>
        private bool convert;

        #endregion

        #region * Constructor

        public ConvertMain()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void ConvertMain_Load(object sender, EventArgs e)
        {
            MainForm.RefreshUILanguage(this);
        }

        /// <summary>
        /// Cancel button: closes the form with DialogResult.No, and nothing is written.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Without an existing source file nothing is read or written, and the form stays on
            // the first panel.
            if (!convert)
            {
                return;
            }
            // Shown as success first; the catch below swaps in the failed image when the source
            // cannot be read or is no chart, or the target cannot be written.
            panel5.BackgroundImage = global::SFCEditor.Properties.Resources.succeeded;
            fileName = this.textBox1.Text;
            if (!this.overrideCD.Checked)
            {
                fileName = this.textBox2.Text;
            }

            Stream s = null;

            try
            {
                // The stream is closed before the target is opened, so the same path can be
                // reopened for writing when the source is overwritten. If an exception happens
                // before the close, finally closes this stream instead.
                s = new FileStream(this.textBox1.Text, FileMode.Open, FileAccess.Read);
                XmlSerializer res = new XmlSerializer(typeof(ChartData));
                ChartData cld = (ChartData)res.Deserialize(s);
				s.Close();
			    foreach (Shape sh in cld.ShapeList)
				{
					// Each deserialized shape gets RefreshReference called with the chart that
					// contains it, before the chart is saved again.
					sh.RefreshReference(cld);
				}
				
                // Only an ATMT chart with EATMT selected is changed: its step and transition
                // counts become 256 each. Any other device keeps its settings, and only its path
                // and name are updated. In the designer eatmtRB is checked by default and is the
                // only enabled radio button.
                if (cld.TargetDevice == TargetDevice.TELRETIA_ATMT && eatmtRB.Checked)
                {
                    cld.NSteps = 256;
                    cld.NTrasitions = 256;
                    cld.TargetDevice = TargetDevice.TELRETIA_EATMT;
                }

                // The name follows the target file: "a_converted.sfc" gives the Name
                // "a_converted".
                cld.FullPath = fileName;
                cld.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);

                // FileMode.Create truncates an existing file, including the source when it is
                // being overwritten.
                s = new FileStream(cld.FullPath, FileMode.Create);
                XmlSerializer xmlSer = new XmlSerializer(typeof(ChartData));
                xmlSer.Serialize(s, cld);
            }
            catch (Exception)
            {
                panel5.BackgroundImage = global::SFCEditor.Properties.Resources.failed;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            // The result panel is shown after success and after failure; the image in panel5 tells
            // which one happened.
            convertP1.Visible = false;
            convertP2.Visible = true;
        }

        #endregion

        /// <summary>
        /// Holds the value set at the last Convert click; the caller reads it after the dialog
        /// returns OK.
        /// </summary>
        public string ConvertedFileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Finish button: returns OK only when Open Converted File is checked, otherwise No.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (openCD.Checked)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            this.Close();
        }

        /// <summary>
        /// Setting textBox1 here raises textBox1_TextChanged, which checks the path again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.AddExtension = true;
            openFileDialog1.DefaultExt = "sfc";
            openFileDialog1.Filter = @"SFC files (*.sfc)|*.sfc|All files (*.*)|*.*";
            
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBox1.Text = openFileDialog1.FileName;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // This runs on every edit, including typing. File.Exists is false for an empty or
            // malformed path, so convert is false then.
            if (File.Exists(this.textBox1.Text))
            {
                this.loadedFile.Text = "The selected file " + '"' + this.textBox1.Text + '"' + " was successfully loaded. ";
                if (!overrideCD.Checked)
                {
                    // "_converted" goes before the extension, whatever its case: "a.sfc" becomes
                    // "a_converted.sfc" and "a.SFC" becomes "a_converted.SFC".
                    this.textBox2.Text = System.IO.Path.ChangeExtension(this.textBox1.Text, null) + "_converted" + System.IO.Path.GetExtension(this.textBox1.Text);
                }
                loadedSucceeded.Visible = true;
                loadFailed.Visible = false;
                convert = true;
            }
            else
            {
                this.loadedFile.Text = "The selected file does not exist.";
                loadedSucceeded.Visible = false;
                loadFailed.Visible = true;
                convert = false;
            }
        }

        private void overrideSource_CheckedChanged(object sender, EventArgs e)
        {
            // While overriding, the Save As box is disabled because the source path is the target.
            if (this.overrideCD.Checked)
            {
                this.textBox2.Enabled = false;
            }
            else
            {
                this.textBox2.Enabled = true;
                // The default name is filled in only when the box is empty, so a name the user
                // typed is kept.
                if (this.textBox2.Text == "")
                {
                    this.textBox2.Text = System.IO.Path.ChangeExtension(this.textBox1.Text, null) + "_converted" + System.IO.Path.GetExtension(this.textBox1.Text);
                }
            }
        }

        private void eatmtRB_CheckedChanged(object sender, EventArgs e)
        {
            // Only a change to checked updates the description; unchecking leaves the text as it
            // is.
            if (eatmtRB.Checked)
            {
                descriptionCD.Text = MainForm.GetLocalizableString("descriptionNCD.eatmt");
            }
        }
    }

}
