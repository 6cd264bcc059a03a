namespace SFCEditor.DialogForms.PrintDialog
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    ///     The print dialog.
    /// </summary>
    public class PrintDialog : System.Windows.Forms.Form
    {
        #region fields

        /// <summary>
        ///     The _print document.
        /// </summary>
        private PrintChart _printDocument;

        /// <summary>
        ///     The _print preview control.
        /// </summary>
        private PrintPreviewControl _printPreviewControl;

        /// <summary>
        ///     The _print settings.
        /// </summary>
        private PrintSettings _printSettings;

        /// <summary>
        ///     The _page counter.
        /// </summary>
        private int _pageCounter;

        /// <summary>
        ///     The chart to print.
        /// </summary>
        private ChartData _chartToPrint;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     The split container 1.
        /// </summary>
        private SplitContainer splitContainer1;

        /// <summary>
        ///     The panel 1.
        /// </summary>
        private Panel panel1;

        /// <summary>
        ///     The cancel print bt p.
        /// </summary>
        private Button cancelPrintBTP;

        /// <summary>
        ///     The print bt p.
        /// </summary>
        private Button printBTP;

        /// <summary>
        ///     The print pg.
        /// </summary>
        private PropertyGrid printPG;

        /// <summary>
        ///     The panel 2.
        /// </summary>
        private Panel panel2;

        /// <summary>
        ///     The preview tsm.
        /// </summary>
        private ToolStrip previewTSM;

        /// <summary>
        ///     The zoom in tsmb p.
        /// </summary>
        private ToolStripButton zoomInTSMBP;

        /// <summary>
        ///     The zoom out tsmb p.
        /// </summary>
        private ToolStripButton zoomOutTSMBP;

        /// <summary>
        ///     The fit to screan tsmb p.
        /// </summary>
        private ToolStripButton fitToScreanTSMBP;

        /// <summary>
        ///     The page number c b.
        /// </summary>
        private ToolStripComboBox pageNumberCB;

        /// <summary>
        ///     The tool strip separator 1.
        /// </summary>
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        ///     The begin tsmb p.
        /// </summary>
        private ToolStripButton beginTSMBP;

        /// <summary>
        ///     The previous tsmb p.
        /// </summary>
        private ToolStripButton previousTSMBP;

        /// <summary>
        ///     The current page t b.
        /// </summary>
        private ToolStripTextBox currentPageTB;

        /// <summary>
        ///     The next tsmb p.
        /// </summary>
        private ToolStripButton nextTSMBP;

        /// <summary>
        ///     The end tsmb p.
        /// </summary>
        private ToolStripButton endTSMBP;

        /// <summary>
        ///     The tool strip separator 2.
        /// </summary>
        private ToolStripSeparator toolStripSeparator2;

        /// <summary>
        ///     The one page tsmb p.
        /// </summary>
        private ToolStripButton onePageTSMBP;

        /// <summary>
        ///     The more page tsmb p.
        /// </summary>
        private ToolStripButton morePageTSMBP;

        /// <summary>
        ///     The tool strip separator 3.
        /// </summary>
        private ToolStripSeparator toolStripSeparator3;

        /// <summary>
        ///     The total page t b.
        /// </summary>
        private ToolStripTextBox totalPageTB;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDialog"/> class.
        /// </summary>
        /// <param name="chartToPrint">
        /// The chart to print.
        /// </param>
        public PrintDialog(ChartData chartToPrint)
        {
            this.InitializeComponent();

            this._chartToPrint = chartToPrint;

            try
            {
                var sc = new System.ServiceProcess.ServiceController("Print Spooler");
                if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    MessageBox.Show(
                        "The print spooler service is not available. Cannot continue.",
                        "Print preview...",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1,
                        0);
                    // No preview is made, so its tool strip stays off.
                    this.previewTSM.Enabled = false;
                    return;
                }
            }
            catch (Exception)
            {
            }

            this.pageNumberCB.Items.Add("2");
            this.pageNumberCB.Items.Add("4");
            this.pageNumberCB.Items.Add("6");
            this.pageNumberCB.Items.Add("8");
            this.pageNumberCB.Items.Add("16");
            this.pageNumberCB.Text = "2";

            if (this._chartToPrint.PrintSetting != null)
            {
                this._printSettings = this._chartToPrint.PrintSetting;
                this._printSettings.StretchToFit = this._printSettings.StretchToFit;
            }
            else
            {
                this._printSettings = new PrintSettings();
                this._printSettings.HeaderText = this._chartToPrint.Name;
            }

            this.printPG.SelectedObject = this._printSettings;
            this.printPG.Refresh();

            this._printDocument = new PrintChart(this._chartToPrint, this._printSettings);

            this._printDocument.EndPrint += this.OnPrintChartEndPrint;

            if (string.IsNullOrEmpty(this._printSettings.DefaultPrinter))
            {
                MessageBox.Show(
                    "There is no default printer installed. Printing is not possible.",
                    "Print preview...",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    MessageBoxDefaultButton.Button1,
                    0);
                // No preview is made, so its tool strip stays off.
                this.previewTSM.Enabled = false;
                return;
            }

            this.ShowPreview();
        }

        #endregion


        #region methods

        private void ShowPreview()
        {
            this.Cursor       = Cursors.WaitCursor;
            this.panel2.SuspendLayout();
            this.panel2.Controls.Clear();

            this._printPreviewControl = new PrintPreviewControl { Parent = this.panel2, Dock = DockStyle.Fill, AutoZoom = true, Columns = 1, Rows = 1, StartPage = 0 };

            this.panel2.ResumeLayout();

            this._printDocument.DocumentName       = this._printSettings.HeaderText;
            this._printDocument.OriginAtMargins    = this._printSettings.OriginAtMargins;
            this._printDocument.DefaultPageSettings = this._printSettings.PageSettings;
            this._printDocument.PrinterSettings    = this._printSettings.PrinterSettings;
            this._printDocument.PrintController    = new PreviewPrintController { UseAntiAlias = true };
            this._printPreviewControl.Document     = this._printDocument;
            this._printPreviewControl.StartPage    = 0;
            this._printPreviewControl.UseAntiAlias = true;

            this._pageCounter = 1;
            this.SetPreviewToolStrip();
            this._printPreviewControl.StartPage = this._pageCounter - 1;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        ///     The on print chart end print.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnPrintChartEndPrint(object sender, PrintEventArgs e)
        {
            if (this._printDocument.PrintController.IsPreview)
            {
                this._printSettings.TotalPages = this._printDocument.PageTotal;
                this.SetPreviewToolStrip();
                this.printPG.Refresh();
            }
        }

        /// <summary>
        /// Handles the Click event of the printBT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void printBT_Click(object sender, EventArgs e)
        {
            this._printDocument.PrinterSettings    = this._printSettings.PrinterSettings;
            this._printSettings.PageSettings.PrinterSettings = this._printDocument.PrinterSettings;
            this._printDocument.DefaultPageSettings = this._printSettings.PageSettings;
            var sc = new StandardPrintController();
            try
            {
                this._printDocument.PrintController = new PrintControllerWithStatusDialog(sc, "Printing " + this._printDocument.DocumentName + " to " + this._printSettings.SelectedPrinter);

                this._printDocument.Print();
                this.Close();
            }
            catch (Exception)
            {
                MessageBox.Show(MainForm.GetLocalizableString("PD.PrintFailed"), MainForm.GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (this._printPreviewControl.Zoom < 2)
            {
                this._printPreviewControl.Zoom = this._printPreviewControl.Zoom * 2;
                this._printPreviewControl.InvalidatePreview();
                this.SetPreviewToolStrip();
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (this._printPreviewControl.Zoom > 0.1)
            {
                this._printPreviewControl.Zoom = this._printPreviewControl.Zoom / 2;
                this._printPreviewControl.InvalidatePreview();
                this.SetPreviewToolStrip();
            }
        }

        /// <summary>
        /// Handles the PropertyValueChanged event of the printPG control.
        /// </summary>
        /// <param name="s">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PropertyValueChangedEventArgs" /> instance containing the event data.</param>
        private void printPG_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Without a printer there is no preview to update.
            if (this._printPreviewControl == null)
                return;
            this.SetPreviewToolStrip();
            this._printPreviewControl.InvalidatePreview();
        }

        /// <summary>
        ///     The set preview tool strip.
        /// </summary>
        private void SetPreviewToolStrip()
        {
            if (this._pageCounter <= this._printDocument.PageTotal)
            {
                this.currentPageTB.Text = this._pageCounter.ToString();
            }
            else
            {
                this.currentPageTB.Text = this._printDocument.PageTotal.ToString();
            }

            this.totalPageTB.Text          = this._printDocument.PageTotal.ToString();
            this._printPreviewControl.StartPage = this._pageCounter - 1;

            if (this._printDocument.PageTotal <= 1)
            {
                this.beginTSMBP.Enabled    = false;
                this.previousTSMBP.Enabled = false;
                this.nextTSMBP.Enabled     = false;
                this.endTSMBP.Enabled      = false;
            }
            else
            {
                this.beginTSMBP.Enabled    = true;
                this.previousTSMBP.Enabled = true;
                this.nextTSMBP.Enabled     = true;
                this.endTSMBP.Enabled      = true;

                if (this._printPreviewControl.StartPage == 0)
                {
                    this.beginTSMBP.Enabled    = false;
                    this.previousTSMBP.Enabled = false;
                }
                else
                {
                    this.beginTSMBP.Enabled    = true;
                    this.previousTSMBP.Enabled = true;
                }

                if (this._printPreviewControl.StartPage == this._printDocument.PageTotal - 1)
                {
                    this.nextTSMBP.Enabled = false;
                    this.endTSMBP.Enabled  = false;
                }
                else
                {
                    this.nextTSMBP.Enabled = true;
                    this.endTSMBP.Enabled  = true;
                }
            }

            this._printSettings.CurrentPage = this._pageCounter;
        }

        /// <summary>
        /// Handles the Click event of the nextTSMb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void nextTSMB_Click(object sender, EventArgs e)
        {
            this.IncreasePageCounter();
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the previousTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void previousTSMB_Click(object sender, EventArgs e)
        {
            this.DecreasePageCounter();
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the beginTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void beginTSMB_Click(object sender, EventArgs e)
        {
            this._pageCounter = 1;
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the endTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void endTSMB_Click(object sender, EventArgs e)
        {
            this._pageCounter = this._printDocument.PageTotal;
            this.SetPreviewToolStrip();
        }

        /// <summary>
        ///     The increase page counter.
        /// </summary>
        private void IncreasePageCounter()
        {
            if (this._pageCounter < this._printDocument.PageTotal)
            {
                this._pageCounter++;
            }
        }

        /// <summary>
        ///     The decrease page counter.
        /// </summary>
        private void DecreasePageCounter()
        {
            if (this._pageCounter > 1)
            {
                this._pageCounter--;
            }
        }

        /// <summary>
        /// Handles the Click event of the fitToScreanTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void fitToScreanTSMB_Click(object sender, EventArgs e)
        {
            this._printPreviewControl.AutoZoom = true;
            this._printPreviewControl.InvalidatePreview();
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the onePageTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void onePageTSMB_Click(object sender, EventArgs e)
        {
            this._printPreviewControl.Rows    = 1;
            this._printPreviewControl.Columns = 1;
            this.onePageTSMBP.Checked          = true;
            this.morePageTSMBP.Checked         = !this.onePageTSMBP.Checked;
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the morePageTSMB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void morePageTSMB_Click(object sender, EventArgs e)
        {
            switch (this.pageNumberCB.Text)
            {
                case "2":
                    this._printPreviewControl.Rows    = 1;
                    this._printPreviewControl.Columns = 2;
                    break;
                case "4":
                    this._printPreviewControl.Rows    = 2;
                    this._printPreviewControl.Columns = 2;
                    break;
                case "6":
                    this._printPreviewControl.Rows    = 2;
                    this._printPreviewControl.Columns = 3;
                    break;
                case "8":
                    this._printPreviewControl.Rows    = 4;
                    this._printPreviewControl.Columns = 2;
                    break;
                case "16":
                    this._printPreviewControl.Rows    = 4;
                    this._printPreviewControl.Columns = 4;
                    break;
            }

            this.onePageTSMBP.Checked  = false;
            this.morePageTSMBP.Checked = !this.onePageTSMBP.Checked;
            this.SetPreviewToolStrip();
        }

        /// <summary>
        /// Handles the Click event of the currentPageTB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void currentPageTB_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.currentPageTB.Text))
            {
                try
                {
                    var myInt = Convert.ToInt32(this.currentPageTB.Text);

                    if (myInt > this._printDocument.PageTotal)
                    {
                        myInt = this._printDocument.PageTotal;
                    }

                    if (myInt < 1)
                    {
                        myInt = 1;
                    }

                    this._pageCounter       = myInt;
                    this.currentPageTB.Text = myInt.ToString();
                    this.SetPreviewToolStrip();
                }
                catch (FormatException)
                {
                }
            }
        }

        private void PrintDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without the spooler no settings or document were made, and the chart keeps its own.
            if (this._printDocument == null)
                return;
            this._chartToPrint.PrintSetting = this._printSettings;
            this._printDocument.printClose();
        }

        /// <summary>
        ///     The page number c b_ selected index changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void pageNumberCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.morePageTSMBP.Checked)
            {
                this.morePageTSMB_Click(null, null);
            }
        }

        /// <summary>
        ///     The cancel print bt_ click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void cancelPrintBT_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        ///     The print dialog_ load.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void PrintDialog_Load(object sender, EventArgs e)
        {
            MainForm.RefreshUILanguage(this);
        }

        #endregion

        #region methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintDialog));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.printPG = new System.Windows.Forms.PropertyGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancelPrintBTP = new System.Windows.Forms.Button();
            this.printBTP = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.previewTSM = new System.Windows.Forms.ToolStrip();
            this.zoomInTSMBP = new System.Windows.Forms.ToolStripButton();
            this.zoomOutTSMBP = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fitToScreanTSMBP = new System.Windows.Forms.ToolStripButton();
            this.pageNumberCB = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.beginTSMBP = new System.Windows.Forms.ToolStripButton();
            this.previousTSMBP = new System.Windows.Forms.ToolStripButton();
            this.currentPageTB = new System.Windows.Forms.ToolStripTextBox();
            this.totalPageTB = new System.Windows.Forms.ToolStripTextBox();
            this.nextTSMBP = new System.Windows.Forms.ToolStripButton();
            this.endTSMBP = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.onePageTSMBP = new System.Windows.Forms.ToolStripButton();
            this.morePageTSMBP = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.previewTSM.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.printPG);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.previewTSM);
            this.splitContainer1.Size = new System.Drawing.Size(856, 605);
            this.splitContainer1.SplitterDistance = 285;
            this.splitContainer1.TabIndex = 0;
            // 
            // printPG
            // 
            this.printPG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPG.Location = new System.Drawing.Point(0, 0);
            this.printPG.Name = "printPG";
            this.printPG.Size = new System.Drawing.Size(285, 535);
            this.printPG.TabIndex = 0;
            this.printPG.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.printPG_PropertyValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cancelPrintBTP);
            this.panel1.Controls.Add(this.printBTP);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 535);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(285, 70);
            this.panel1.TabIndex = 1;
            // 
            // cancelPrintBTP
            // 
            this.cancelPrintBTP.Location = new System.Drawing.Point(190, 6);
            this.cancelPrintBTP.Name = "cancelPrintBTP";
            this.cancelPrintBTP.Size = new System.Drawing.Size(87, 59);
            this.cancelPrintBTP.TabIndex = 1;
            this.cancelPrintBTP.Text = "Cancel";
            this.cancelPrintBTP.UseVisualStyleBackColor = true;
            this.cancelPrintBTP.Click += new System.EventHandler(this.cancelPrintBT_Click);
            // 
            // printBTP
            // 
            this.printBTP.Image = global::SFCEditor.Properties.Resources.Print_icon;
            this.printBTP.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printBTP.Location = new System.Drawing.Point(98, 6);
            this.printBTP.Name = "printBTP";
            this.printBTP.Size = new System.Drawing.Size(87, 59);
            this.printBTP.TabIndex = 0;
            this.printBTP.Text = "Print";
            this.printBTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.printBTP.UseVisualStyleBackColor = true;
            this.printBTP.Click += new System.EventHandler(this.printBT_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(567, 580);
            this.panel2.TabIndex = 1;
            // 
            // previewTSM
            // 
            this.previewTSM.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.previewTSM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInTSMBP,
            this.zoomOutTSMBP,
            this.toolStripSeparator3,
            this.fitToScreanTSMBP,
            this.pageNumberCB,
            this.toolStripSeparator1,
            this.beginTSMBP,
            this.previousTSMBP,
            this.currentPageTB,
            this.totalPageTB,
            this.nextTSMBP,
            this.endTSMBP,
            this.toolStripSeparator2,
            this.onePageTSMBP,
            this.morePageTSMBP});
            this.previewTSM.Location = new System.Drawing.Point(0, 0);
            this.previewTSM.Name = "previewTSM";
            this.previewTSM.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.previewTSM.Size = new System.Drawing.Size(567, 25);
            this.previewTSM.TabIndex = 0;
            this.previewTSM.Text = "toolStrip1";
            // 
            // zoomInTSMBP
            // 
            this.zoomInTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInTSMBP.Image = global::SFCEditor.Properties.Resources.Zoom_In_icon;
            this.zoomInTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomInTSMBP.Name = "zoomInTSMBP";
            this.zoomInTSMBP.Size = new System.Drawing.Size(23, 22);
            this.zoomInTSMBP.Text = "toolStripButton1";
            this.zoomInTSMBP.ToolTipText = "Zoom In Preview";
            this.zoomInTSMBP.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // zoomOutTSMBP
            // 
            this.zoomOutTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutTSMBP.Image = global::SFCEditor.Properties.Resources.Zoom_Out_icon;
            this.zoomOutTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomOutTSMBP.Name = "zoomOutTSMBP";
            this.zoomOutTSMBP.Size = new System.Drawing.Size(23, 22);
            this.zoomOutTSMBP.Text = "toolStripButton2";
            this.zoomOutTSMBP.ToolTipText = "Zoom Out Preview";
            this.zoomOutTSMBP.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // fitToScreanTSMBP
            // 
            this.fitToScreanTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fitToScreanTSMBP.Image = global::SFCEditor.Properties.Resources.Preview_icon;
            this.fitToScreanTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fitToScreanTSMBP.Name = "fitToScreanTSMBP";
            this.fitToScreanTSMBP.Size = new System.Drawing.Size(23, 22);
            this.fitToScreanTSMBP.Text = "toolStripButton3";
            this.fitToScreanTSMBP.ToolTipText = "Fit To Screan";
            this.fitToScreanTSMBP.Click += new System.EventHandler(this.fitToScreanTSMB_Click);
            // 
            // pageNumberCB
            // 
            this.pageNumberCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageNumberCB.Name = "pageNumberCB";
            this.pageNumberCB.Size = new System.Drawing.Size(121, 25);
            this.pageNumberCB.SelectedIndexChanged += new System.EventHandler(this.pageNumberCB_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // beginTSMBP
            // 
            this.beginTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.beginTSMBP.Image = global::SFCEditor.Properties.Resources.l_end_24x24;
            this.beginTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.beginTSMBP.Name = "beginTSMBP";
            this.beginTSMBP.Size = new System.Drawing.Size(23, 22);
            this.beginTSMBP.Text = "toolStripButton4";
            this.beginTSMBP.ToolTipText = "First Page";
            this.beginTSMBP.Click += new System.EventHandler(this.beginTSMB_Click);
            // 
            // previousTSMBP
            // 
            this.previousTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.previousTSMBP.Image = global::SFCEditor.Properties.Resources.l_next_24x24;
            this.previousTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.previousTSMBP.Name = "previousTSMBP";
            this.previousTSMBP.Size = new System.Drawing.Size(23, 22);
            this.previousTSMBP.Text = "toolStripButton5";
            this.previousTSMBP.ToolTipText = "Previous Page";
            this.previousTSMBP.Click += new System.EventHandler(this.previousTSMB_Click);
            // 
            // currentPageTB
            // 
            this.currentPageTB.Name = "currentPageTB";
            this.currentPageTB.Size = new System.Drawing.Size(25, 25);
            this.currentPageTB.TextChanged += new System.EventHandler(this.currentPageTB_Click);
            // 
            // totalPageTB
            // 
            this.totalPageTB.BackColor = System.Drawing.Color.White;
            this.totalPageTB.Name = "totalPageTB";
            this.totalPageTB.ReadOnly = true;
            this.totalPageTB.Size = new System.Drawing.Size(25, 25);
            // 
            // nextTSMBP
            // 
            this.nextTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nextTSMBP.Image = global::SFCEditor.Properties.Resources.r_next_24x24;
            this.nextTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextTSMBP.Name = "nextTSMBP";
            this.nextTSMBP.Size = new System.Drawing.Size(23, 22);
            this.nextTSMBP.Text = "toolStripButton6";
            this.nextTSMBP.ToolTipText = "Next Page";
            this.nextTSMBP.Click += new System.EventHandler(this.nextTSMB_Click);
            // 
            // endTSMBP
            // 
            this.endTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.endTSMBP.Image = global::SFCEditor.Properties.Resources.r_end_24x24;
            this.endTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.endTSMBP.Name = "endTSMBP";
            this.endTSMBP.Size = new System.Drawing.Size(23, 22);
            this.endTSMBP.Text = "toolStripButton7";
            this.endTSMBP.ToolTipText = "Last Page";
            this.endTSMBP.Click += new System.EventHandler(this.endTSMB_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // onePageTSMBP
            // 
            this.onePageTSMBP.Checked = true;
            this.onePageTSMBP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.onePageTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.onePageTSMBP.Image = global::SFCEditor.Properties.Resources.Text_Document_icon;
            this.onePageTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.onePageTSMBP.Name = "onePageTSMBP";
            this.onePageTSMBP.Size = new System.Drawing.Size(23, 22);
            this.onePageTSMBP.Text = "toolStripButton8";
            this.onePageTSMBP.ToolTipText = "Single Page View";
            this.onePageTSMBP.Click += new System.EventHandler(this.onePageTSMB_Click);
            // 
            // morePageTSMBP
            // 
            this.morePageTSMBP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.morePageTSMBP.Image = ((System.Drawing.Image)(resources.GetObject("morePageTSMBP.Image")));
            this.morePageTSMBP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.morePageTSMBP.Name = "morePageTSMBP";
            this.morePageTSMBP.Size = new System.Drawing.Size(23, 22);
            this.morePageTSMBP.Text = "toolStripButton9";
            this.morePageTSMBP.ToolTipText = "Double Page View";
            this.morePageTSMBP.Click += new System.EventHandler(this.morePageTSMB_Click);
            // 
            // PrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 605);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PrintDialog";
            this.Text = "Print...";
            this.Load += new System.EventHandler(this.PrintDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintDialog_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.previewTSM.ResumeLayout(false);
            this.previewTSM.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
