namespace SFCEditor.UIEditor
{
    partial class TextBox
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.textRTB = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.fontCB = new System.Windows.Forms.ToolStripComboBox();
            this.sizeCB = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.boldBT = new System.Windows.Forms.ToolStripButton();
            this.italicBT = new System.Windows.Forms.ToolStripButton();
            this.underlineBT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.textColorBT = new System.Windows.Forms.ToolStripButton();
            this.backColorBT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.leftBT = new System.Windows.Forms.ToolStripButton();
            this.centerBT = new System.Windows.Forms.ToolStripButton();
            this.rightBT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.okBT = new System.Windows.Forms.ToolStripButton();
            this.cancel_BT = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textRTB
            // 
            this.textRTB.AcceptsTab = true;
            this.textRTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textRTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textRTB.HideSelection = false;
            this.textRTB.Location = new System.Drawing.Point(0, 0);
            this.textRTB.Name = "textRTB";
            this.textRTB.Size = new System.Drawing.Size(455, 249);
            this.textRTB.TabIndex = 1;
            this.textRTB.Text = "";
            this.textRTB.WordWrap = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.textRTB);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(457, 251);
            this.panel1.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontCB,
            this.sizeCB,
            this.toolStripSeparator1,
            this.boldBT,
            this.italicBT,
            this.underlineBT,
            this.toolStripSeparator2,
            this.textColorBT,
            this.backColorBT,
            this.toolStripSeparator3,
            this.leftBT,
            this.centerBT,
            this.rightBT,
            this.toolStripSeparator4,
            this.okBT,
            this.cancel_BT});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(457, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // fontCB
            // 
            this.fontCB.Name = "fontCB";
            this.fontCB.Size = new System.Drawing.Size(151, 25);
            this.fontCB.SelectedIndexChanged += new System.EventHandler(this.fontCB_SelectedIndexChanged);
            // 
            // sizeCB
            // 
            this.sizeCB.AutoSize = false;
            this.sizeCB.Name = "sizeCB";
            this.sizeCB.Size = new System.Drawing.Size(45, 23);
            this.sizeCB.SelectedIndexChanged += new System.EventHandler(this.sizeCB_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // boldBT
            // 
            this.boldBT.CheckOnClick = true;
            this.boldBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.boldBT.Image = global::SFCEditor.Properties.Resources.bold;
            this.boldBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.boldBT.Name = "boldBT";
            this.boldBT.Size = new System.Drawing.Size(23, 22);
            this.boldBT.Text = "toolStripButton1";
            this.boldBT.Click += new System.EventHandler(this.boldBT_Click);
            // 
            // italicBT
            // 
            this.italicBT.CheckOnClick = true;
            this.italicBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.italicBT.Image = global::SFCEditor.Properties.Resources.italic;
            this.italicBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.italicBT.Name = "italicBT";
            this.italicBT.Size = new System.Drawing.Size(23, 22);
            this.italicBT.Text = "toolStripButton3";
            this.italicBT.Click += new System.EventHandler(this.italicBT_Click);
            // 
            // underlineBT
            // 
            this.underlineBT.CheckOnClick = true;
            this.underlineBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.underlineBT.Image = global::SFCEditor.Properties.Resources.underscore;
            this.underlineBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.underlineBT.Name = "underlineBT";
            this.underlineBT.Size = new System.Drawing.Size(23, 22);
            this.underlineBT.Text = "toolStripButton2";
            this.underlineBT.Click += new System.EventHandler(this.underlineBT_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // textColorBT
            // 
            this.textColorBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.textColorBT.Image = global::SFCEditor.Properties.Resources.color;
            this.textColorBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textColorBT.Name = "textColorBT";
            this.textColorBT.Size = new System.Drawing.Size(23, 22);
            this.textColorBT.Text = "toolStripButton4";
            this.textColorBT.Click += new System.EventHandler(this.textColorBT_Click);
            // 
            // backColorBT
            // 
            this.backColorBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.backColorBT.Image = global::SFCEditor.Properties.Resources.backcolor;
            this.backColorBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.backColorBT.Name = "backColorBT";
            this.backColorBT.Size = new System.Drawing.Size(23, 22);
            this.backColorBT.Text = "toolStripButton5";
            this.backColorBT.Click += new System.EventHandler(this.backColorBT_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // leftBT
            // 
            this.leftBT.Checked = true;
            this.leftBT.CheckOnClick = true;
            this.leftBT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.leftBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.leftBT.Image = global::SFCEditor.Properties.Resources.lj;
            this.leftBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.leftBT.Name = "leftBT";
            this.leftBT.Size = new System.Drawing.Size(23, 22);
            this.leftBT.Text = "toolStripButton6";
            this.leftBT.Click += new System.EventHandler(this.leftBT_Click);
            // 
            // centerBT
            // 
            this.centerBT.CheckOnClick = true;
            this.centerBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.centerBT.Image = global::SFCEditor.Properties.Resources.cj;
            this.centerBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.centerBT.Name = "centerBT";
            this.centerBT.Size = new System.Drawing.Size(23, 22);
            this.centerBT.Text = "toolStripButton7";
            this.centerBT.Click += new System.EventHandler(this.centerBT_Click);
            // 
            // rightBT
            // 
            this.rightBT.CheckOnClick = true;
            this.rightBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rightBT.Image = global::SFCEditor.Properties.Resources.rj;
            this.rightBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rightBT.Name = "rightBT";
            this.rightBT.Size = new System.Drawing.Size(23, 22);
            this.rightBT.Text = "toolStripButton8";
            this.rightBT.Click += new System.EventHandler(this.rightBT_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // okBT
            // 
            this.okBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.okBT.Image = global::SFCEditor.Properties.Resources.tick_circle_frame;
            this.okBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.okBT.Name = "okBT";
            this.okBT.Size = new System.Drawing.Size(23, 22);
            this.okBT.Text = "toolStripButton9";
            this.okBT.Click += new System.EventHandler(this.okBT_Click);
            // 
            // cancel_BT
            // 
            this.cancel_BT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cancel_BT.Image = global::SFCEditor.Properties.Resources.cross_circle_frame;
            this.cancel_BT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cancel_BT.Name = "cancel_BT";
            this.cancel_BT.Size = new System.Drawing.Size(23, 20);
            this.cancel_BT.Text = "toolStripButton10";
            this.cancel_BT.Click += new System.EventHandler(this.cancel_BT_Click);
            // 
            // TextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TextBox";
            this.Size = new System.Drawing.Size(457, 276);
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox textRTB;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox fontCB;
        private System.Windows.Forms.ToolStripComboBox sizeCB;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton boldBT;
        private System.Windows.Forms.ToolStripButton underlineBT;
        private System.Windows.Forms.ToolStripButton italicBT;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton textColorBT;
        private System.Windows.Forms.ToolStripButton backColorBT;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton leftBT;
        private System.Windows.Forms.ToolStripButton centerBT;
        private System.Windows.Forms.ToolStripButton rightBT;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton okBT;
        private System.Windows.Forms.ToolStripButton cancel_BT;
    }
}
