namespace SFCEditor.Settings
{
    partial class FrmOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOptions));
            this._trvOptions = new System.Windows.Forms.TreeView();
            this._splcOptions = new System.Windows.Forms.SplitContainer();
            this._content = new System.Windows.Forms.Panel();
            this._lblCaption = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnApply = new System.Windows.Forms.Button();
            this._splcOptions.Panel1.SuspendLayout();
            this._splcOptions.Panel2.SuspendLayout();
            this._splcOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _trvOptions
            // 
            this._trvOptions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._trvOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this._trvOptions.FullRowSelect = true;
            this._trvOptions.Location = new System.Drawing.Point(6, 6);
            this._trvOptions.Name = "_trvOptions";
            this._trvOptions.Size = new System.Drawing.Size(202, 405);
            this._trvOptions.TabIndex = 0;
            this._trvOptions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._trvOptions_AfterSelect);
            // 
            // _splcOptions
            // 
            this._splcOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this._splcOptions.Location = new System.Drawing.Point(0, 0);
            this._splcOptions.Name = "_splcOptions";
            // 
            // _splcOptions.Panel1
            // 
            this._splcOptions.Panel1.Controls.Add(this._trvOptions);
            this._splcOptions.Panel1.Padding = new System.Windows.Forms.Padding(6, 6, 5, 4);
            this._splcOptions.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this._splcOptions_Panel1_Paint);
            // 
            // _splcOptions.Panel2
            // 
            this._splcOptions.Panel2.Controls.Add(this._content);
            this._splcOptions.Panel2.Controls.Add(this._lblCaption);
            this._splcOptions.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this._splcOptions_Panel2_Paint);
            this._splcOptions.Size = new System.Drawing.Size(694, 415);
            this._splcOptions.SplitterDistance = 213;
            this._splcOptions.TabIndex = 1;
            // 
            // _content
            // 
            this._content.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._content.BackColor = System.Drawing.Color.Transparent;
            this._content.Location = new System.Drawing.Point(10, 40);
            this._content.Name = "_content";
            this._content.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this._content.Size = new System.Drawing.Size(458, 370);
            this._content.TabIndex = 4;
            this._content.Paint += new System.Windows.Forms.PaintEventHandler(this._content_Paint);
            // 
            // _lblCaption
            // 
            this._lblCaption.AutoSize = true;
            this._lblCaption.BackColor = System.Drawing.Color.Transparent;
            this._lblCaption.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._lblCaption.ForeColor = System.Drawing.Color.DimGray;
            this._lblCaption.Location = new System.Drawing.Point(10, 10);
            this._lblCaption.Name = "_lblCaption";
            this._lblCaption.Size = new System.Drawing.Size(74, 24);
            this._lblCaption.TabIndex = 3;
            this._lblCaption.Text = "Caption";
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(440, 425);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "${res:Global.OKButtonText}";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(602, 425);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "${res:Global.CancelButtonText}";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnApply
            // 
            this._btnApply.Location = new System.Drawing.Point(521, 425);
            this._btnApply.Name = "_btnApply";
            this._btnApply.Size = new System.Drawing.Size(75, 23);
            this._btnApply.TabIndex = 3;
            this._btnApply.Text = "${res:Global.ApplyButtonText}";
            this._btnApply.UseVisualStyleBackColor = true;
            this._btnApply.Click += new System.EventHandler(this._btnApply_Click);
            // 
            // FrmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 456);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnApply);
            this.Controls.Add(this._splcOptions);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOptions";
            this.Text = "${res:Global.Options}";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmOptions_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmOptions_FormClosed);
            this._splcOptions.Panel1.ResumeLayout(false);
            this._splcOptions.Panel2.ResumeLayout(false);
            this._splcOptions.Panel2.PerformLayout();
            this._splcOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView _trvOptions;
        private System.Windows.Forms.SplitContainer _splcOptions;
        private System.Windows.Forms.Label _lblCaption;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnApply;
        private System.Windows.Forms.Panel _content;
    }
}
