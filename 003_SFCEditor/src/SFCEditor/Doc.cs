/*
 * Shows one chart in a docked document tab on a double-buffered canvas and connects it to the main
 * window's tool panels. A constructor takes a ChartData, picks a build logic from its
 * TargetDevice, and then creates the GraphicsEngine over the canvas; the second constructor can
 * also attach a monitor. Validation and build results go to the main form's error list and output
 * panels. Mouse wheel and command keys are passed on through the WheelRoll and KeyDown events.
 * Unsaved state shows as an asterisk in the tab title, and closing asks whether to save, removes
 * every shape and disposes the monitor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using WeifenLuo.WinFormsUI.Docking;
using SFCEditor.Enumerators;
using SFCEditor.DialogForms.PrintDialog;
using SFCEditor.Monitors;   

namespace SFCEditor
{
    public class Doc : DockContent
    {
        /// <summary>
        /// Starts true, so a newly opened chart counts as saved until isSave is set to false.
        /// </summary>
        private bool save = true;
        private string documentName = string.Empty;
        /// <summary>
        /// The same instance is passed to buildLogic, gEngine and monitor, so all of them see the
        /// same edits.
        /// </summary>
        private ChartData chart_data;

        /// <summary>
        /// Disposed by hand in Dispose because it is not added to the components container.
        /// </summary>
        internal ToolTip ToolTipDescription = new ToolTip();

        internal DoubleBufferPanel canvas;
        internal GraphicsEngine gEngine;
        internal Build buildLogic;
        internal Monitor monitor;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip tabCMS;
        private ToolStripMenuItem saveTSMI;
        private ToolStripMenuItem closeTSMI;
        private ToolStripMenuItem closeAllButThisTSMI;
        private ToolStripSeparator toolStripSeparator1;

        #region Public
        /// <summary>
        /// Raised from OnMouseWheel with the original MouseEventArgs.
        /// </summary>
        public event MouseWheelHandler WheelRoll;
        /// <summary>
        /// Raised from ProcessCmdKey and PressKey with a KeyEventArgs built from the key data
        /// alone.
        /// </summary>
        public event KeyEventHandler KeyDown;

        public Doc(ChartData cd)
        {
            chart_data = cd;
            // Setting DocName also sets the tab Text, and InitializeComponent does not change it
            // afterwards.
            DocName = cd.Name;
            // Must run before the GraphicsEngine is built, because the canvas passed to it is
            // created here.
            InitializeComponent();

            if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_ATMT)
                this.buildLogic = new BuildToTelretia_ATMT(chart_data);
            else if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_LANG)
                this.buildLogic = new BuildToTelretia_REXLANG(chart_data);
            else if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_EATMT)
                this.buildLogic = new BuildToTelretia_EATMT(chart_data);
            else
            {
                // Any other device falls back to BuildToBlanc after a notice, so buildLogic is
                // never null when the constructor ends.
                this.buildLogic = new BuildToBlanc(chart_data);
                MessageBox.Show(MainForm.GetLocalizableString("WFMB.blanc"),
                    MainForm.GetLocalizableString("WFMB.warning"), System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            this.gEngine = new GraphicsEngine(this, this.canvas, this.chart_data);
            // The tooltip waits 1500 ms before it appears; the monitoring constructor uses 1000
            // ms.
            this.ToolTipDescription.InitialDelay = 1500;
        }
        /// <summary>
        /// Same as the other constructor, plus monitoring. A null mmfPref means no monitor. Only
        /// TELRETIA_EATMT and TELRETIA_ATMT get one, and for others monitor stays null after a notice.
        /// </summary>
        public Doc(ChartData cd, string mmfPref, ToolStrip monitorTs)
        {
            chart_data = cd;
            DocName = cd.Name;
            InitializeComponent();

            if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_ATMT)
                this.buildLogic = new BuildToTelretia_ATMT(chart_data);
            else if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_LANG)
                this.buildLogic = new BuildToTelretia_REXLANG(chart_data);
            else if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_EATMT)
                this.buildLogic = new BuildToTelretia_EATMT(chart_data);
            else
            {
                this.buildLogic = new BuildToBlanc(chart_data);
                MessageBox.Show(MainForm.GetLocalizableString("WFMB.blanc"), 
                    MainForm.GetLocalizableString("WFMB.warning"), System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            // Created before any monitor, because both monitor types take gEngine as an argument.
            this.gEngine = new GraphicsEngine(this, this.canvas, this.chart_data);
            this.ToolTipDescription.InitialDelay = 1000;
            // When a prefix is given but the device has no monitor type, the user gets a notice
            // and monitor stays null.
            if (mmfPref != null)
            {
                if (cd.TargetDevice == TargetDevice.TELRETIA_EATMT)
                    this.monitor = new Monitor_EATMT(monitorTs, this.gEngine, this.chart_data, mmfPref);
                else if (this.ChartData.TargetDevice == TargetDevice.TELRETIA_ATMT)
                    this.monitor = new SFCEditor.Monitors.Monitor_ATMT(monitorTs, this.gEngine, this.chart_data, mmfPref);
                else
                {
                    this.monitor = null;
                    MessageBox.Show(MainForm.GetLocalizableString("WFMB.mon"), 
                        MainForm.GetLocalizableString("WFMB.warning"), System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region Private events
        private void tabCMS_Opening(object sender, CancelEventArgs e)
        {
            // Items[0] is saveTSMI; the label is rebuilt each time the menu opens, so a chart
            // named Chart1 shows "Save Chart1.sfc".
            this.tabCMS.Items[0].Text = "Save " + DocName + ".sfc";
        }

        private void closeTSMI_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void closeAllButThisTSMI_Click(object sender, EventArgs e)
        {
            // Assumes the document sits directly inside a DockPane.
            DockPane dp = (DockPane)this.Parent;
            IDockContent[] dps = new IDockContent[dp.Contents.Count];
            // The contents are copied to an array first because closing a document changes
            // dp.Contents while the loop is still running.
            dp.Contents.CopyTo(dps, 0);
            foreach (IDockContent dc in dps)
                if (!dc.Equals(this))
                    dc.DockHandler.Close();
        }

        private void saveTSMI_Click(object sender, EventArgs e)
        {
            MainForm.mainForm.saveTSMI_Click(null, null);
        }

        public string DocName
        {
            get { return documentName; }
            // Sets the title without an asterisk, so renaming an unsaved chart drops the mark
            // until isSave is set again.
            set 
            { 
                documentName = value;
                this.Text = documentName; }
        }

        public bool isSave
        {
            get { return save; }
            set
            {
                // Marks unsaved state in the tab, for example "Chart1*"; setting true restores the
                // plain name.
                if (value == false)
                {
                    this.Text = DocName + "*";
                }
                else
                {
                    this.Text = DocName;
                }

                save = value;
            }
        }

        public ChartData ChartData
        {
            get { return chart_data; }
        }

        /// <summary>
        /// Yes saves through the main form and No discards the changes; in both cases shapes are
        /// removed and the monitor is disposed. Cancel stops the close before any cleanup.
        /// </summary>
        private void Doc_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.isSave)
            {
                // Brings this document to the front so the user can see which chart the save
                // question refers to.
                this.Activate();
				DialogResult question = MessageBox.Show("\"" + DocName + "\" " + MainForm.GetLocalizableString("WFMB.saving"),
                    MainForm.GetLocalizableString("WFMB.save"),
                                       MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (question == DialogResult.Yes)
                    MainForm.mainForm.saveTSMI_Click(null, null);
                else if (question == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Calls Remove on each shape of the chart before the window goes away.
            foreach (Shape s in ChartData.ShapeList)
                s.Remove();
            if (this.monitor != null)
                this.monitor.Dispose();
        }

        private void Doc_Shown(object sender, EventArgs e)
        {
            // Opens the toolbox and properties panels, then calls Activate so this document is the
            // active one again.
            MainForm.mainForm.toolboxTSMI_Click(null, null);
            MainForm.mainForm.propertiesTSMI_Click(null, null);
            this.Activate();
        }
        #endregion

        #region Public
        /// <summary>
        /// Returns false on a validation failure and true otherwise. The error list panel is
        /// brought forward only on a failure or when there are warnings, while its messages are
        /// refreshed in all three cases.
        /// </summary>
        public bool ValidateChart()
        {
            // With no build logic it returns false and shows nothing.
            if (buildLogic == null) return false;
            if (!buildLogic.Validate())
            {
                MainForm.mainForm.d_errorList.Messages(buildLogic.errors, buildLogic.warnings);
                GraphicsInfo.DrawInfo(InfoType.FAILD, canvas, 2000);
                this.ShowDock("ErrorList");
                return false;
            }
            else if (buildLogic.warnings.Count != 0)
            {
                MainForm.mainForm.d_errorList.Messages(buildLogic.errors, buildLogic.warnings);
                GraphicsInfo.DrawInfo(InfoType.SUCCEEDED_WARNING, canvas, 2000);
                this.ShowDock("ErrorList");
                return true;
            }
            else
            {
                GraphicsInfo.DrawInfo(InfoType.SUCCEEDED, canvas, 2000);
                MainForm.mainForm.d_errorList.Messages(buildLogic.errors, buildLogic.warnings);
                return true;
            }
        }

        /// <summary>
        /// Does not validate first; on failure it returns false and leaves the output panel
        /// untouched.
        /// </summary>
        public bool BuildChart()
        {
            if (buildLogic == null) return false;
            if (buildLogic.BuildChart())
            {
                MainForm.mainForm.d_output.OutputResults(buildLogic.result);
                this.ShowDock("Output");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Base is not called, so the wheel does only what WheelRoll subscribers do.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.WheelRoll != null)
                this.WheelRoll(this, e);
        }

        /// <summary>
        /// Subscribers see every command key first, then the base runs, so normal shortcut handling
        /// still happens and its result is returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.KeyDown != null)
                this.KeyDown(this, new KeyEventArgs(keyData));
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Internal
        /// <summary>
        /// Hands a key from the main window's menu to the chart, as if it were pressed there.
        /// </summary>
        internal void PressKey(Keys keyData)
        {
            // Unlike ProcessCmdKey, no base key processing follows.
            if (this.KeyDown != null)
                this.KeyDown(this, new KeyEventArgs(keyData));
        }

        internal void ShowShapeInPropertyGrid(Shape toShow)
        {
            MainForm.mainForm.d_properties.SetGridObject = toShow;
        }

        internal void setCodeToCodeEditor(Action a)
        {
            MainForm.mainForm.d_codeEditor.Action = a;
        }

        /// <summary>
        /// Names are matched exactly; an unknown name does nothing.
        /// </summary>
        internal void ShowDock(string type)
        {
            switch (type)
            {
                case "Properties": { MainForm.mainForm.d_properties.Show(MainForm.mainForm.dockPanel); break; }
                case "ToolBox": { MainForm.mainForm.d_toolbox.Show(MainForm.mainForm.dockPanel); break; }
                case "CodeEditor": { MainForm.mainForm.d_codeEditor.Show(MainForm.mainForm.dockPanel); break; }
                case "ErrorList": { MainForm.mainForm.d_errorList.Show(MainForm.mainForm.dockPanel); break; }
                case "Output": { MainForm.mainForm.d_output.Show(MainForm.mainForm.dockPanel); break; }
                case "Console": { MainForm.mainForm.d_console.Show(MainForm.mainForm.dockPanel); break; }
            }
        }
        #endregion

        private void canvas_DragEnter(object sender, DragEventArgs e)
        {
            // Gives this document focus when something is dragged onto its canvas.
            this.Focus();
        }            

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                ToolTipDescription.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Doc));
            this.tabCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllButThisTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.canvas = new DoubleBufferPanel();
            this.tabCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCMS
            // 
            this.tabCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveTSMI,
            this.toolStripSeparator1,
            this.closeTSMI,
            this.closeAllButThisTSMI});
            this.tabCMS.Name = "tabCMS";
            this.tabCMS.ShowImageMargin = false;
            this.tabCMS.Size = new System.Drawing.Size(142, 76);
            this.tabCMS.Opening += new System.ComponentModel.CancelEventHandler(this.tabCMS_Opening);
            // 
            // saveTSMI
            // 
            this.saveTSMI.Name = "saveTSMI";
            this.saveTSMI.Size = new System.Drawing.Size(141, 22);
            this.saveTSMI.Text = "Save";
            this.saveTSMI.Click += new System.EventHandler(this.saveTSMI_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // closeTSMI
            // 
            this.closeTSMI.Name = "closeTSMI";
            this.closeTSMI.Size = new System.Drawing.Size(141, 22);
            this.closeTSMI.Text = "Close";
            this.closeTSMI.Click += new System.EventHandler(this.closeTSMI_Click);
            // 
            // closeAllButThisTSMI
            // 
            this.closeAllButThisTSMI.Name = "closeAllButThisTSMI";
            this.closeAllButThisTSMI.Size = new System.Drawing.Size(141, 22);
            this.closeAllButThisTSMI.Text = "Close All But This";
            this.closeAllButThisTSMI.Click += new System.EventHandler(this.closeAllButThisTSMI_Click);
            // 
            // canvas
            // 
            this.canvas.AllowDrop = true;
            this.canvas.BackColor = System.Drawing.Color.White;
            this.canvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.canvas.Location = new System.Drawing.Point(0, 4);
            this.canvas.Name = "canvas";
            this.canvas.Size = new System.Drawing.Size(491, 391);
            this.canvas.TabIndex = 1;
            this.canvas.DragEnter += new System.Windows.Forms.DragEventHandler(this.canvas_DragEnter);
            // 
            // Doc
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(491, 395);
            this.Controls.Add(this.canvas);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Doc";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.TabPageContextMenuStrip = this.tabCMS;
            this.Shown += new System.EventHandler(this.Doc_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Doc_FormClosing);
            this.tabCMS.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
