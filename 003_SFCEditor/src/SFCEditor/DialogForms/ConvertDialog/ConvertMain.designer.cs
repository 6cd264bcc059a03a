namespace SFCEditor.DialogForms.ConvertDialog
{
    partial class ConvertMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button browseCD;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label fileCD;
        private System.Windows.Forms.Button convertCD;
        private System.Windows.Forms.Button cancelCD;
        private System.Windows.Forms.RichTextBox textCD;
        private System.Windows.Forms.GroupBox convertToCD;
        private System.Windows.Forms.RadioButton atmtRB;
        private System.Windows.Forms.GroupBox descriptionCD;
        private System.Windows.Forms.CheckBox overrideCD;
        private System.Windows.Forms.Panel convertP1;
        private System.Windows.Forms.Panel convertP2;
        private System.Windows.Forms.Label filewasCD;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox openCD;
        private System.Windows.Forms.Button finishCD;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel loadFailed;
        private System.Windows.Forms.Panel loadedSucceeded;

        private System.Windows.Forms.RadioButton rexlangRB;
        private System.Windows.Forms.RadioButton eatmtRB;
        private System.Windows.Forms.RichTextBox loadedFile;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label saveAsCD;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.browseCD = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.fileCD = new System.Windows.Forms.Label();
            this.convertCD = new System.Windows.Forms.Button();
            this.cancelCD = new System.Windows.Forms.Button();
            this.textCD = new System.Windows.Forms.RichTextBox();
            this.convertToCD = new System.Windows.Forms.GroupBox();
            this.rexlangRB = new System.Windows.Forms.RadioButton();
            this.eatmtRB = new System.Windows.Forms.RadioButton();
            this.atmtRB = new System.Windows.Forms.RadioButton();
            this.descriptionCD = new System.Windows.Forms.GroupBox();
            this.overrideCD = new System.Windows.Forms.CheckBox();
            this.convertP1 = new System.Windows.Forms.Panel();
            this.loadedFile = new System.Windows.Forms.RichTextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.saveAsCD = new System.Windows.Forms.Label();
            this.loadFailed = new System.Windows.Forms.Panel();
            this.loadedSucceeded = new System.Windows.Forms.Panel();
            this.convertP2 = new System.Windows.Forms.Panel();
            this.finishCD = new System.Windows.Forms.Button();
            this.openCD = new System.Windows.Forms.CheckBox();
            this.filewasCD = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.convertToCD.SuspendLayout();
            this.convertP1.SuspendLayout();
            this.convertP2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Location = new System.Drawing.Point(12, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(494, 1);
            this.panel1.TabIndex = 0;
            // 
            // browseCD
            // 
            this.browseCD.Location = new System.Drawing.Point(422, 44);
            this.browseCD.Name = "browseCD";
            this.browseCD.Size = new System.Drawing.Size(86, 23);
            this.browseCD.TabIndex = 1;
            this.browseCD.Text = "Browse...";
            this.browseCD.UseVisualStyleBackColor = true;
            this.browseCD.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(88, 46);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(328, 20);
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // fileCD
            // 
            this.fileCD.AutoSize = true;
            this.fileCD.Location = new System.Drawing.Point(22, 49);
            this.fileCD.Name = "fileCD";
            this.fileCD.Size = new System.Drawing.Size(26, 13);
            this.fileCD.TabIndex = 3;
            this.fileCD.Text = "File:";
            // 
            // convertCD
            // 
            this.convertCD.Location = new System.Drawing.Point(350, 287);
            this.convertCD.Name = "convertCD";
            this.convertCD.Size = new System.Drawing.Size(75, 23);
            this.convertCD.TabIndex = 4;
            this.convertCD.Text = "Convert";
            this.convertCD.UseVisualStyleBackColor = true;
            this.convertCD.Click += new System.EventHandler(this.button2_Click);
            // 
            // cancelCD
            // 
            this.cancelCD.Location = new System.Drawing.Point(431, 287);
            this.cancelCD.Name = "cancelCD";
            this.cancelCD.Size = new System.Drawing.Size(75, 23);
            this.cancelCD.TabIndex = 4;
            this.cancelCD.Text = "Cancel";
            this.cancelCD.UseVisualStyleBackColor = true;
            this.cancelCD.Click += new System.EventHandler(this.button3_Click);
            // 
            // textCD
            // 
            this.textCD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textCD.Font = new System.Drawing.Font("Tahoma", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textCD.Location = new System.Drawing.Point(15, 10);
            this.textCD.Name = "textCD";
            this.textCD.ReadOnly = true;
            this.textCD.Size = new System.Drawing.Size(493, 31);
            this.textCD.TabIndex = 5;
            this.textCD.Text = "Converter is a tool for converting various types of SFC files to the specified SFC" +
                " file type.\n";
            // 
            // convertToCD
            // 
            this.convertToCD.Controls.Add(this.rexlangRB);
            this.convertToCD.Controls.Add(this.eatmtRB);
            this.convertToCD.Controls.Add(this.atmtRB);
            this.convertToCD.Location = new System.Drawing.Point(13, 168);
            this.convertToCD.Name = "convertToCD";
            this.convertToCD.Size = new System.Drawing.Size(180, 106);
            this.convertToCD.TabIndex = 6;
            this.convertToCD.TabStop = false;
            this.convertToCD.Text = "Convert To:";
            // 
            // rexlangRB
            // 
            this.rexlangRB.Enabled = false;
            this.rexlangRB.Image = global::SFCEditor.Properties.Resources.sfc_rexlang_file_small;
            this.rexlangRB.Location = new System.Drawing.Point(18, 71);
            this.rexlangRB.Name = "rexlangRB";
            this.rexlangRB.Size = new System.Drawing.Size(129, 30);
            this.rexlangRB.TabIndex = 0;
            this.rexlangRB.Text = "REXLANG";
            this.rexlangRB.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.rexlangRB.UseVisualStyleBackColor = true;
            // 
            // eatmtRB
            // 
            this.eatmtRB.Checked = true;
            this.eatmtRB.Image = global::SFCEditor.Properties.Resources.sfc_eatmt_file_small;
            this.eatmtRB.Location = new System.Drawing.Point(18, 43);
            this.eatmtRB.Name = "eatmtRB";
            this.eatmtRB.Size = new System.Drawing.Size(141, 30);
            this.eatmtRB.TabIndex = 0;
            this.eatmtRB.TabStop = true;
            this.eatmtRB.Text = "EATMT";
            this.eatmtRB.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.eatmtRB.UseVisualStyleBackColor = true;
            this.eatmtRB.CheckedChanged += new System.EventHandler(this.eatmtRB_CheckedChanged);
            // 
            // atmtRB
            // 
            this.atmtRB.Enabled = false;
            this.atmtRB.Image = global::SFCEditor.Properties.Resources.sfc_atmt_file_small;
            this.atmtRB.Location = new System.Drawing.Point(18, 15);
            this.atmtRB.Name = "atmtRB";
            this.atmtRB.Size = new System.Drawing.Size(147, 30);
            this.atmtRB.TabIndex = 0;
            this.atmtRB.Text = "ATMT";
            this.atmtRB.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.atmtRB.UseVisualStyleBackColor = true;
            // 
            // descriptionCD
            // 
            this.descriptionCD.Location = new System.Drawing.Point(199, 168);
            this.descriptionCD.Name = "descriptionCD";
            this.descriptionCD.Size = new System.Drawing.Size(307, 106);
            this.descriptionCD.TabIndex = 7;
            this.descriptionCD.TabStop = false;
            this.descriptionCD.Text = "Description";
            // 
            // overrideCD
            // 
            this.overrideCD.AutoSize = true;
            this.overrideCD.Location = new System.Drawing.Point(25, 72);
            this.overrideCD.Name = "overrideCD";
            this.overrideCD.Size = new System.Drawing.Size(122, 17);
            this.overrideCD.TabIndex = 8;
            this.overrideCD.Text = "Override Source File";
            this.overrideCD.UseVisualStyleBackColor = true;
            this.overrideCD.CheckedChanged += new System.EventHandler(this.overrideSource_CheckedChanged);
            // 
            // convertP1
            // 
            this.convertP1.Controls.Add(this.loadedFile);
            this.convertP1.Controls.Add(this.textBox2);
            this.convertP1.Controls.Add(this.saveAsCD);
            this.convertP1.Controls.Add(this.browseCD);
            this.convertP1.Controls.Add(this.textBox1);
            this.convertP1.Controls.Add(this.fileCD);
            this.convertP1.Controls.Add(this.convertToCD);
            this.convertP1.Controls.Add(this.descriptionCD);
            this.convertP1.Controls.Add(this.loadFailed);
            this.convertP1.Controls.Add(this.textCD);
            this.convertP1.Controls.Add(this.cancelCD);
            this.convertP1.Controls.Add(this.overrideCD);
            this.convertP1.Controls.Add(this.panel1);
            this.convertP1.Controls.Add(this.convertCD);
            this.convertP1.Controls.Add(this.loadedSucceeded);
            this.convertP1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.convertP1.Location = new System.Drawing.Point(0, 0);
            this.convertP1.Name = "convertP1";
            this.convertP1.Size = new System.Drawing.Size(520, 317);
            this.convertP1.TabIndex = 9;
            // 
            // loadedFile
            // 
            this.loadedFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.loadedFile.Location = new System.Drawing.Point(51, 120);
            this.loadedFile.Name = "loadedFile";
            this.loadedFile.ReadOnly = true;
            this.loadedFile.Size = new System.Drawing.Size(451, 46);
            this.loadedFile.TabIndex = 12;
            this.loadedFile.Text = "";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(88, 94);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(328, 20);
            this.textBox2.TabIndex = 13;
            // 
            // saveAsCD
            // 
            this.saveAsCD.AutoSize = true;
            this.saveAsCD.Location = new System.Drawing.Point(22, 97);
            this.saveAsCD.Name = "saveAsCD";
            this.saveAsCD.Size = new System.Drawing.Size(50, 13);
            this.saveAsCD.TabIndex = 14;
            this.saveAsCD.Text = "Save As:";
            // 
            // loadFailed
            // 
            this.loadFailed.BackgroundImage = global::SFCEditor.Properties.Resources.cross_circle_frame;
            this.loadFailed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.loadFailed.Location = new System.Drawing.Point(22, 120);
            this.loadFailed.Name = "loadFailed";
            this.loadFailed.Size = new System.Drawing.Size(22, 22);
            this.loadFailed.TabIndex = 10;
            this.loadFailed.Visible = false;
            // 
            // loadedSucceeded
            // 
            this.loadedSucceeded.BackgroundImage = global::SFCEditor.Properties.Resources.results;
            this.loadedSucceeded.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.loadedSucceeded.Location = new System.Drawing.Point(22, 120);
            this.loadedSucceeded.Name = "loadedSucceeded";
            this.loadedSucceeded.Size = new System.Drawing.Size(22, 22);
            this.loadedSucceeded.TabIndex = 11;
            this.loadedSucceeded.Visible = false;
            // 
            // convertP2
            // 
            this.convertP2.Controls.Add(this.finishCD);
            this.convertP2.Controls.Add(this.openCD);
            this.convertP2.Controls.Add(this.filewasCD);
            this.convertP2.Controls.Add(this.panel5);
            this.convertP2.Controls.Add(this.panel4);
            this.convertP2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.convertP2.Location = new System.Drawing.Point(0, 0);
            this.convertP2.Name = "convertP2";
            this.convertP2.Size = new System.Drawing.Size(520, 317);
            this.convertP2.TabIndex = 10;
            // 
            // finishCD
            // 
            this.finishCD.Location = new System.Drawing.Point(431, 284);
            this.finishCD.Name = "finishCD";
            this.finishCD.Size = new System.Drawing.Size(75, 23);
            this.finishCD.TabIndex = 4;
            this.finishCD.Text = "Finish";
            this.finishCD.UseVisualStyleBackColor = true;
            this.finishCD.Click += new System.EventHandler(this.button5_Click);
            // 
            // openCD
            // 
            this.openCD.AutoSize = true;
            this.openCD.Checked = true;
            this.openCD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.openCD.Location = new System.Drawing.Point(73, 97);
            this.openCD.Name = "openCD";
            this.openCD.Size = new System.Drawing.Size(123, 17);
            this.openCD.TabIndex = 8;
            this.openCD.Text = "Open Converted File";
            this.openCD.UseVisualStyleBackColor = true;
            // 
            // filewasCD
            // 
            this.filewasCD.AutoSize = true;
            this.filewasCD.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.filewasCD.Location = new System.Drawing.Point(11, 18);
            this.filewasCD.Name = "filewasCD";
            this.filewasCD.Size = new System.Drawing.Size(252, 20);
            this.filewasCD.TabIndex = 10;
            this.filewasCD.Text = "File was successfully converted ";
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = global::SFCEditor.Properties.Resources.succeeded;
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel5.Location = new System.Drawing.Point(254, 9);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(254, 162);
            this.panel5.TabIndex = 9;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Location = new System.Drawing.Point(12, 277);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(494, 1);
            this.panel4.TabIndex = 0;
            // 
            // ConvertMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 317);
            this.Controls.Add(this.convertP1);
            this.Controls.Add(this.convertP2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ConvertMain";
            this.Text = "Convert";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ConvertMain_Load);
            this.convertToCD.ResumeLayout(false);
            this.convertP1.ResumeLayout(false);
            this.convertP1.PerformLayout();
            this.convertP2.ResumeLayout(false);
            this.convertP2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
