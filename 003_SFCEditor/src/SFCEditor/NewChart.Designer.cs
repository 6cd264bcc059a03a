namespace SFCEditor
{
    partial class NewChart
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("TELRETIA blocks", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("ATMT", 0);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("REXLANG", 2);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Blank", 1);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("EATMT", 3);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewChart));
            this.targetLabel = new System.Windows.Forms.Label();
            this.nameNCD = new System.Windows.Forms.Label();
            this.descriptionNCD = new System.Windows.Forms.RichTextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.cancelNCD = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.newChartILB = new System.Windows.Forms.ImageList(this.components);
            this.newChartILS = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.bigIcoNCD = new System.Windows.Forms.Button();
            this.smallIconNCD = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // targetLabel
            // 
            this.targetLabel.AutoSize = true;
            this.targetLabel.Location = new System.Drawing.Point(12, 9);
            this.targetLabel.Name = "targetLabel";
            this.targetLabel.Size = new System.Drawing.Size(78, 13);
            this.targetLabel.TabIndex = 0;
            this.targetLabel.Text = "Target Device:";
            // 
            // nameNCD
            // 
            this.nameNCD.AutoSize = true;
            this.nameNCD.Location = new System.Drawing.Point(10, 268);
            this.nameNCD.Name = "nameNCD";
            this.nameNCD.Size = new System.Drawing.Size(38, 13);
            this.nameNCD.TabIndex = 1;
            this.nameNCD.Text = "Name:";
            // 
            // descriptionNCD
            // 
            this.descriptionNCD.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionNCD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionNCD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionNCD.Location = new System.Drawing.Point(0, 0);
            this.descriptionNCD.Name = "descriptionNCD";
            this.descriptionNCD.Size = new System.Drawing.Size(262, 195);
            this.descriptionNCD.TabIndex = 3;
            this.descriptionNCD.Text = "";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(60, 265);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(490, 20);
            this.textBox1.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(394, 291);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cancelNCD
            // 
            this.cancelNCD.Location = new System.Drawing.Point(475, 291);
            this.cancelNCD.Name = "cancelNCD";
            this.cancelNCD.Size = new System.Drawing.Size(75, 23);
            this.cancelNCD.TabIndex = 6;
            this.cancelNCD.Text = "Cancel";
            this.cancelNCD.UseVisualStyleBackColor = true;
            this.cancelNCD.Click += new System.EventHandler(this.button2_Click);
            // 
            // listView1
            // 
            this.listView1.GridLines = true;
            listViewGroup3.Header = "TELRETIA blocks";
            listViewGroup3.Name = "rexblocksLVG";
            listViewGroup3.Tag = "TELRETIA blocks";
            this.listView1.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup3});
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewItem7.Group = listViewGroup3;
            listViewItem7.Name = "atmtLVI";
            listViewItem7.IndentCount = 200;
            listViewItem7.StateImageIndex = 0;
            listViewItem7.Tag = "TELRETIA_ATMT";
            listViewItem8.Group = listViewGroup3;
            listViewItem8.Name = "rexlangLVI";
            listViewItem8.IndentCount = 100;
            listViewItem8.StateImageIndex = 0;
            listViewItem8.Tag = "TELRETIA_LANG";
            listViewItem9.Name = "blancLVI";
            listViewItem9.IndentCount = 50;
            listViewItem9.StateImageIndex = 0;
            listViewItem9.Tag = "Blank";
            listViewItem10.Group = listViewGroup3;
            listViewItem10.Name = "eatmtLVI";
            listViewItem10.Tag = "TELRETIA_EATMT";
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10});
            this.listView1.LargeImageList = this.newChartILB;
            this.listView1.Location = new System.Drawing.Point(13, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(267, 229);
            this.listView1.SmallImageList = this.newChartILS;
            this.listView1.TabIndex = 7;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // newChartILB
            // 
            this.newChartILB.Images.AddRange(new System.Drawing.Image[] { Properties.Resources.sfc_atmt_file_small, Properties.Resources.sfc_blank_file_small, Properties.Resources.sfc_rexlang_file_small, Properties.Resources.sfc_eatmt_file_small });
            this.newChartILB.TransparentColor = System.Drawing.Color.Transparent;
            this.newChartILB.Images.SetKeyName(0, "sfc_atmt_file_large.png");
            this.newChartILB.Images.SetKeyName(1, "sfc_blank_file_large.png");
            this.newChartILB.Images.SetKeyName(2, "sfc_rexlang_file_large.png");
            this.newChartILB.Images.SetKeyName(3, "sfc_eatmt_file_large.png");
            // 
            // newChartILS
            // 
            this.newChartILS.Images.AddRange(new System.Drawing.Image[] { Properties.Resources.sfc_atmt_file_small, Properties.Resources.sfc_blank_file_small, Properties.Resources.sfc_rexlang_file_small, Properties.Resources.sfc_eatmt_file_small });
            this.newChartILS.TransparentColor = System.Drawing.Color.Transparent;
            this.newChartILS.Images.SetKeyName(0, "sfc_atmt_file_small.png");
            this.newChartILS.Images.SetKeyName(1, "sfc_blank_file_small.png");
            this.newChartILS.Images.SetKeyName(2, "sfc_rexlang_file_small.png");
            this.newChartILS.Images.SetKeyName(3, "sfc_eatmt_file_small.png");
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.descriptionNCD);
            this.panel1.Location = new System.Drawing.Point(286, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 197);
            this.panel1.TabIndex = 8;
            // 
            // bigIcoNCD
            // 
            this.bigIcoNCD.Image = ((System.Drawing.Image)(resources.GetObject("bigIcoNCD.Image")));
            this.bigIcoNCD.Location = new System.Drawing.Point(316, 25);
            this.bigIcoNCD.Name = "bigIcoNCD";
            this.bigIcoNCD.Size = new System.Drawing.Size(23, 23);
            this.bigIcoNCD.TabIndex = 9;
            this.bigIcoNCD.UseVisualStyleBackColor = true;
            this.bigIcoNCD.Click += new System.EventHandler(this.button4_Click);
            // 
            // smallIconNCD
            // 
            this.smallIconNCD.Image = ((System.Drawing.Image)(resources.GetObject("smallIconNCD.Image")));
            this.smallIconNCD.Location = new System.Drawing.Point(286, 25);
            this.smallIconNCD.Name = "smallIconNCD";
            this.smallIconNCD.Size = new System.Drawing.Size(23, 23);
            this.smallIconNCD.TabIndex = 9;
            this.smallIconNCD.UseVisualStyleBackColor = true;
            this.smallIconNCD.Click += new System.EventHandler(this.button3_Click);
            // 
            // NewChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 320);
            this.Controls.Add(this.bigIcoNCD);
            this.Controls.Add(this.smallIconNCD);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.cancelNCD);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.nameNCD);
            this.Controls.Add(this.targetLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewChart";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Add New Chart";
            this.Load += new System.EventHandler(this.NewChart_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameNCD;
        private System.Windows.Forms.RichTextBox descriptionNCD;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button cancelNCD;
        private System.Windows.Forms.Label targetLabel;
        private System.Windows.Forms.ImageList newChartILB;
        internal System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList newChartILS;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button smallIconNCD;
        private System.Windows.Forms.Button bigIcoNCD;


    }
}
