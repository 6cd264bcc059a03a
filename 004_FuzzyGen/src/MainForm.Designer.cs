namespace FuzzyGen
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel stripErrorLabel;
        private DXView DXView;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem saveDigToolStripMenuItem;

        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private View GDIView;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private funcInterface funcInterfaceU;
        private funcInterface funcInterfaceV;
        private funcInterface funcInterfaceY;

        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ruleDelButton;
        private System.Windows.Forms.Button ruleAddButton;
        private MyDataGridView dataGrid_U;
        private MyDataGridView dataGrid_V;
        private MyDataGridView dataGrid_Y;
        private System.Windows.Forms.DataGridView dataGrid_R;
        private MyTabControl tabControl1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem qualityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drawWireframeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem resetCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reinitializeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem dMFuEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem valueSnappingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem takeScreenToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;        

        private int count_U = 1;
        private int count_V = 1;
        private int count_Y = 1;

        private System.Collections.Generic.List<string> msfUstrings = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> msfVstrings = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> msfYstrings = new System.Collections.Generic.List<string>();
       
        private static RunContext context = RunContext.WIN;
        private float zoom = 1;

        private System.Drawing.Drawing2D.Matrix scaleMatrix = new System.Drawing.Drawing2D.Matrix();
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {   
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private string commandLineFilePath = "";

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qualityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawWireframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.resetCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reinitializeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMFuEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valueSnappingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.takeScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.stripErrorLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.DXView = new FuzzyGen.DXView(ref this.panel2);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.funcInterfaceU = new FuzzyGen.funcInterface();
            this.dataGrid_U = new FuzzyGen.MyDataGridView(this.DXView);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.funcInterfaceV = new FuzzyGen.funcInterface();
            this.dataGrid_V = new FuzzyGen.MyDataGridView(this.DXView);
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.funcInterfaceY = new FuzzyGen.funcInterface();
            this.dataGrid_Y = new FuzzyGen.MyDataGridView(this.DXView);
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ruleDelButton = new System.Windows.Forms.Button();
            this.ruleAddButton = new System.Windows.Forms.Button();
            this.dataGrid_R = new System.Windows.Forms.DataGridView();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.GDIView = new FuzzyGen.View();
            this.tabControl1 = new FuzzyGen.MyTabControl(ref dataGrid_U, ref dataGrid_V, ref dataGrid_Y);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_R)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GDIView)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.takeScreenToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.saveDigToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // saveDigToolStripMenuItem
            // 
            this.saveDigToolStripMenuItem.Name = "saveDigToolStripMenuItem";
            this.saveDigToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveDigToolStripMenuItem.Text = "Save as...";
            this.saveDigToolStripMenuItem.Click += new System.EventHandler(this.saveDigToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.loadToolStripMenuItem.Text = "Load...";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dViewToolStripMenuItem,
            this.dMFuEditorToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // dViewToolStripMenuItem
            // 
            this.dViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qualityToolStripMenuItem,
            this.drawWireframeToolStripMenuItem,
            this.toolStripSeparator1,
            this.resetCameraToolStripMenuItem,
            this.reinitializeToolStripMenuItem});
            this.dViewToolStripMenuItem.Name = "dViewToolStripMenuItem";
            this.dViewToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.dViewToolStripMenuItem.Text = "3D view";
            // 
            // qualityToolStripMenuItem
            // 
            this.qualityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lowToolStripMenuItem,
            this.mediumToolStripMenuItem,
            this.highToolStripMenuItem});
            this.qualityToolStripMenuItem.Name = "qualityToolStripMenuItem";
            this.qualityToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.qualityToolStripMenuItem.Text = "Polygon quality";
            // 
            // lowToolStripMenuItem
            // 
            this.lowToolStripMenuItem.Name = "lowToolStripMenuItem";
            this.lowToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.lowToolStripMenuItem.Text = "Low";
            this.lowToolStripMenuItem.Click += new System.EventHandler(this.lowToolStripMenuItem_Click);
            // 
            // mediumToolStripMenuItem
            // 
            this.mediumToolStripMenuItem.Checked = true;
            this.mediumToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mediumToolStripMenuItem.Name = "mediumToolStripMenuItem";
            this.mediumToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.mediumToolStripMenuItem.Text = "Medium";
            this.mediumToolStripMenuItem.Click += new System.EventHandler(this.mediumToolStripMenuItem_Click);
            // 
            // highToolStripMenuItem
            // 
            this.highToolStripMenuItem.Name = "highToolStripMenuItem";
            this.highToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.highToolStripMenuItem.Text = "High";
            this.highToolStripMenuItem.Click += new System.EventHandler(this.highToolStripMenuItem_Click);
            // 
            // drawWireframeToolStripMenuItem
            // 
            this.drawWireframeToolStripMenuItem.Checked = true;
            this.drawWireframeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.drawWireframeToolStripMenuItem.Name = "drawWireframeToolStripMenuItem";
            this.drawWireframeToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.drawWireframeToolStripMenuItem.Text = "Draw wireframe";
            this.drawWireframeToolStripMenuItem.Click += new System.EventHandler(this.drawWireframeToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(173, 6);
            // 
            // resetCameraToolStripMenuItem
            // 
            this.resetCameraToolStripMenuItem.Name = "resetCameraToolStripMenuItem";
            this.resetCameraToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.resetCameraToolStripMenuItem.Text = "Reset camera";
            this.resetCameraToolStripMenuItem.Click += new System.EventHandler(this.resetCameraToolStripMenuItem_Click);
            // 
            // reinitializeToolStripMenuItem
            // 
            this.reinitializeToolStripMenuItem.Name = "reinitializeToolStripMenuItem";
            this.reinitializeToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.reinitializeToolStripMenuItem.Text = "Reinitialize/reset 3d";
            this.reinitializeToolStripMenuItem.Click += new System.EventHandler(this.reinitializeToolStripMenuItem_Click);
            // 
            // dMFuEditorToolStripMenuItem
            // 
            this.dMFuEditorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.valueSnappingToolStripMenuItem});
            this.dMFuEditorToolStripMenuItem.Name = "dMFuEditorToolStripMenuItem";
            this.dMFuEditorToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.dMFuEditorToolStripMenuItem.Text = "2D MFu editor";
            // 
            // valueSnappingToolStripMenuItem
            // 
            this.valueSnappingToolStripMenuItem.Checked = true;
            this.valueSnappingToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.valueSnappingToolStripMenuItem.Name = "valueSnappingToolStripMenuItem";
            this.valueSnappingToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.valueSnappingToolStripMenuItem.Text = "Value snapping";
            this.valueSnappingToolStripMenuItem.Click += new System.EventHandler(this.valueSnappingToolStripMenuItem_Click);
            // 
            // takeScreenToolStripMenuItem
            // 
            this.takeScreenToolStripMenuItem.Name = "takeScreenToolStripMenuItem";
            this.takeScreenToolStripMenuItem.Size = new System.Drawing.Size(108, 20);
            this.takeScreenToolStripMenuItem.Text = "Make screenshot";
            this.takeScreenToolStripMenuItem.Click += new System.EventHandler(this.takeScreenToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripErrorLabel,
            this.toolStripStatusLabel1,
            this.toolStripSplitButton1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 551);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(792, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // stripErrorLabel
            // 
            this.stripErrorLabel.ForeColor = System.Drawing.Color.Red;
            this.stripErrorLabel.Name = "stripErrorLabel";
            this.stripErrorLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(708, 17);
            this.toolStripStatusLabel1.Spring = true;
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(38, 20);
            this.toolStripSplitButton1.Text = "CZ";
            this.toolStripSplitButton1.Click += new System.EventHandler(this.toolStripSplitButton1_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1000;
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 500;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel1MinSize = 200;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer5);
            this.splitContainer1.Size = new System.Drawing.Size(792, 527);
            this.splitContainer1.SplitterDistance = 319;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(468, 329);
            this.panel2.TabIndex = 17;
            // 
            // DXView
            // 
            this.DXView.BackColor = System.Drawing.Color.White;
            this.DXView.CanDraw = false;
            this.DXView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DXView.DrawWire = true;
            this.DXView.Enabled = false;
            this.DXView.Location = new System.Drawing.Point(0, 0);
            this.DXView.Name = "DXView";
            this.DXView.Panel2 = this.panel2;
            this.DXView.PolygonCount = 25;
            this.DXView.Rot_X = 0F;
            this.DXView.Rot_Y = 0F;
            this.DXView.Rot_Z = 0F;
            this.DXView.Scale_X = 1F;
            this.DXView.Scale_Y = 1F;
            this.DXView.Scale_Z = 1F;
            this.DXView.Size = new System.Drawing.Size(468, 329);
            this.DXView.TabIndex = 16;
            this.DXView.Visibility = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(311, 501);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Input U";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.funcInterfaceU);
            this.splitContainer2.Panel1MinSize = 60;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dataGrid_U);
            this.splitContainer2.Size = new System.Drawing.Size(305, 495);
            this.splitContainer2.SplitterDistance = 60;
            this.splitContainer2.TabIndex = 0;
            // 
            // funcInterfaceU
            // 
            this.funcInterfaceU.Dock = System.Windows.Forms.DockStyle.Fill;
            this.funcInterfaceU.Location = new System.Drawing.Point(0, 0);
            this.funcInterfaceU.Name = "funcInterfaceU";
            this.funcInterfaceU.Size = new System.Drawing.Size(305, 60);
            this.funcInterfaceU.TabIndex = 20;
            this.funcInterfaceU.AddEvent += new FuzzyGen.funcInterface.AddEventHandler(this.AddU);
            this.funcInterfaceU.ChangeMinEvent += new FuzzyGen.funcInterface.ChangeMinEventHandler(this.setMinU);
            this.funcInterfaceU.DelEvent += new FuzzyGen.funcInterface.DelEventHandler(this.DelU);
            this.funcInterfaceU.ChangeMaxEvent += new FuzzyGen.funcInterface.ChangeMaxEventHandler(this.setMaxU);
            // 
            // dataGrid_U
            // 
            this.dataGrid_U.AllowUserToAddRows = false;
            this.dataGrid_U.AllowUserToDeleteRows = false;
            this.dataGrid_U.AllowUserToResizeColumns = false;
            this.dataGrid_U.AllowUserToResizeRows = false;
            this.dataGrid_U.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGrid_U.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid_U.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGrid_U.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGrid_U.ColumnHeadersHeight = 30;
            this.dataGrid_U.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_U.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid_U.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid_U.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGrid_U.Location = new System.Drawing.Point(0, 0);
            this.dataGrid_U.MultiSelect = false;
            this.dataGrid_U.Name = "dataGrid_U";
            this.dataGrid_U.RowHeadersVisible = false;
            this.dataGrid_U.RowTemplate.ErrorText = "error";
            this.dataGrid_U.RowTemplate.Height = 20;
            this.dataGrid_U.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_U.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGrid_U.Size = new System.Drawing.Size(305, 431);
            this.dataGrid_U.TabIndex = 19;
            this.dataGrid_U.TabStop = false;
            this.dataGrid_U.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_U_CellMouseDown);
            this.dataGrid_U.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_U_CellEndEdit);
            this.dataGrid_U.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewU_DataBindingComplete);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(311, 501);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Input V";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.funcInterfaceV);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.dataGrid_V);
            this.splitContainer3.Size = new System.Drawing.Size(305, 495);
            this.splitContainer3.SplitterDistance = 57;
            this.splitContainer3.TabIndex = 1;
            // 
            // funcInterfaceV
            // 
            this.funcInterfaceV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.funcInterfaceV.Location = new System.Drawing.Point(0, 0);
            this.funcInterfaceV.Name = "funcInterfaceV";
            this.funcInterfaceV.Size = new System.Drawing.Size(305, 57);
            this.funcInterfaceV.TabIndex = 0;
            this.funcInterfaceV.AddEvent += new FuzzyGen.funcInterface.AddEventHandler(this.AddV);
            this.funcInterfaceV.ChangeMinEvent += new FuzzyGen.funcInterface.ChangeMinEventHandler(this.setMinV);
            this.funcInterfaceV.DelEvent += new FuzzyGen.funcInterface.DelEventHandler(this.DelV);
            this.funcInterfaceV.ChangeMaxEvent += new FuzzyGen.funcInterface.ChangeMaxEventHandler(this.setMaxV);
            // 
            // dataGrid_V
            // 
            this.dataGrid_V.AllowUserToAddRows = false;
            this.dataGrid_V.AllowUserToDeleteRows = false;
            this.dataGrid_V.AllowUserToResizeColumns = false;
            this.dataGrid_V.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGrid_V.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid_V.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGrid_V.ColumnHeadersHeight = 30;
            this.dataGrid_V.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_V.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGrid_V.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid_V.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGrid_V.Location = new System.Drawing.Point(0, 0);
            this.dataGrid_V.MultiSelect = false;
            this.dataGrid_V.Name = "dataGrid_V";
            this.dataGrid_V.RowHeadersVisible = false;
            this.dataGrid_V.RowTemplate.Height = 20;
            this.dataGrid_V.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_V.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGrid_V.ShowCellErrors = false;
            this.dataGrid_V.ShowCellToolTips = false;
            this.dataGrid_V.ShowRowErrors = false;
            this.dataGrid_V.Size = new System.Drawing.Size(305, 434);
            this.dataGrid_V.TabIndex = 19;
            this.dataGrid_V.TabStop = false;
            this.dataGrid_V.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_V_CellMouseDown);
            this.dataGrid_V.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_V_CellEndEdit);
            this.dataGrid_V.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewV_DataBindingComplete);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.splitContainer4);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(311, 501);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Output Y";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Location = new System.Drawing.Point(3, 3);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.funcInterfaceY);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.dataGrid_Y);
            this.splitContainer4.Size = new System.Drawing.Size(305, 495);
            this.splitContainer4.SplitterDistance = 57;
            this.splitContainer4.TabIndex = 1;
            // 
            // funcInterfaceY
            // 
            this.funcInterfaceY.Location = new System.Drawing.Point(0, 0);
            this.funcInterfaceY.Name = "funcInterfaceY";
            this.funcInterfaceY.Size = new System.Drawing.Size(268, 68);
            this.funcInterfaceY.TabIndex = 20;
            this.funcInterfaceY.AddEvent += new FuzzyGen.funcInterface.AddEventHandler(this.AddY);
            this.funcInterfaceY.ChangeMinEvent += new FuzzyGen.funcInterface.ChangeMinEventHandler(this.setMinY);
            this.funcInterfaceY.DelEvent += new FuzzyGen.funcInterface.DelEventHandler(this.DelY);
            this.funcInterfaceY.ChangeMaxEvent += new FuzzyGen.funcInterface.ChangeMaxEventHandler(this.setMaxY);
            // 
            // dataGrid_Y
            // 
            this.dataGrid_Y.AllowUserToAddRows = false;
            this.dataGrid_Y.AllowUserToDeleteRows = false;
            this.dataGrid_Y.AllowUserToResizeColumns = false;
            this.dataGrid_Y.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGrid_Y.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid_Y.ColumnHeadersHeight = 30;
            this.dataGrid_Y.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_Y.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGrid_Y.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid_Y.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGrid_Y.Location = new System.Drawing.Point(0, 0);
            this.dataGrid_Y.MultiSelect = false;
            this.dataGrid_Y.Name = "dataGrid_Y";
            this.dataGrid_Y.RowHeadersVisible = false;
            this.dataGrid_Y.RowTemplate.Height = 20;
            this.dataGrid_Y.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_Y.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGrid_Y.ShowCellErrors = false;
            this.dataGrid_Y.ShowCellToolTips = false;
            this.dataGrid_Y.ShowRowErrors = false;
            this.dataGrid_Y.Size = new System.Drawing.Size(305, 434);
            this.dataGrid_Y.TabIndex = 19;
            this.dataGrid_Y.TabStop = false;
            this.dataGrid_Y.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewY_CellMouseDown);
            this.dataGrid_Y.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_Y_CellEndEdit);
            this.dataGrid_Y.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewY_DataBindingComplete);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.ruleDelButton);
            this.tabPage4.Controls.Add(this.ruleAddButton);
            this.tabPage4.Controls.Add(this.dataGrid_R);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(311, 501);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Production rules";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ruleDelButton
            // 
            this.ruleDelButton.Location = new System.Drawing.Point(6, 34);
            this.ruleDelButton.Name = "ruleDelButton";
            this.ruleDelButton.Size = new System.Drawing.Size(75, 23);
            this.ruleDelButton.TabIndex = 22;
            this.ruleDelButton.Text = "Delete";
            this.ruleDelButton.UseVisualStyleBackColor = true;
            this.ruleDelButton.Click += new System.EventHandler(this.ruleDelButton_Click);
            // 
            // ruleAddButton
            // 
            this.ruleAddButton.Location = new System.Drawing.Point(6, 5);
            this.ruleAddButton.Name = "ruleAddButton";
            this.ruleAddButton.Size = new System.Drawing.Size(75, 23);
            this.ruleAddButton.TabIndex = 22;
            this.ruleAddButton.Text = "Add";
            this.ruleAddButton.UseVisualStyleBackColor = true;
            this.ruleAddButton.Click += new System.EventHandler(this.ruleAddButton_Click);
            // 
            // dataGrid_R
            // 
            this.dataGrid_R.AllowUserToAddRows = false;
            this.dataGrid_R.AllowUserToDeleteRows = false;
            this.dataGrid_R.AllowUserToResizeColumns = false;
            this.dataGrid_R.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrid_R.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGrid_R.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGrid_R.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGrid_R.ColumnHeadersHeight = 30;
            this.dataGrid_R.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGrid_R.Cursor = System.Windows.Forms.Cursors.Arrow;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_R.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrid_R.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dataGrid_R.Location = new System.Drawing.Point(3, 63);
            this.dataGrid_R.MultiSelect = false;
            this.dataGrid_R.Name = "dataGrid_R";
            this.dataGrid_R.RowHeadersVisible = false;
            this.dataGrid_R.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGrid_R.RowTemplate.Height = 23;
            this.dataGrid_R.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid_R.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGrid_R.ShowCellErrors = false;
            this.dataGrid_R.ShowCellToolTips = false;
            this.dataGrid_R.ShowRowErrors = false;
            this.dataGrid_R.Size = new System.Drawing.Size(305, 435);
            this.dataGrid_R.TabIndex = 20;
            this.dataGrid_R.TabStop = false;
            this.dataGrid_R.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_R_CellValueChanged);
            this.dataGrid_R.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGrid_R_DataError);
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.IsSplitterFixed = true;
            this.splitContainer5.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer5.Panel2.Controls.Add(this.panel2);
            this.splitContainer5.Panel2.Controls.Add(this.DXView);
            this.splitContainer5.Size = new System.Drawing.Size(468, 527);
            this.splitContainer5.SplitterDistance = 194;
            this.splitContainer5.TabIndex = 26;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.GDIView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(468, 194);
            this.panel1.TabIndex = 0;
            // 
            // GDIView
            // 
            this.GDIView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GDIView.BackColor = System.Drawing.Color.White;
            this.GDIView.Cursor = System.Windows.Forms.Cursors.Cross;
            this.GDIView.Location = new System.Drawing.Point(0, 0);
            this.GDIView.Name = "GDIView";
            this.GDIView.Size = new System.Drawing.Size(468, 194);
            this.GDIView.TabIndex = 24;
            this.GDIView.TabStop = false;
            this.GDIView.MouseLeave += new System.EventHandler(this.MyView_MouseLeave);
            this.GDIView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyView_MouseMove);
            this.GDIView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyView_MouseDown);
            this.GDIView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyView_MouseUp);
            this.GDIView.MouseEnter += new System.EventHandler(this.MyView_MouseEnter);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.MinimumSize = new System.Drawing.Size(279, 200);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(319, 527);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1280, 1024);
            this.MinimumSize = new System.Drawing.Size(700, 600);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FuzzyGen";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_U)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_V)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_Y)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_R)).EndInit();
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GDIView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
