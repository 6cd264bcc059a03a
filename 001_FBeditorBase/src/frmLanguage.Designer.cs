namespace FBeditor.Base
{
	public partial class frmLanguage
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
			if (disposing && (components != null)) {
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
            this.lblLng = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.lblHelp = new System.Windows.Forms.Label();
            this.lblChoose = new System.Windows.Forms.Label();
            this.lstvLng = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lblLng
            // 
            this.lblLng.AutoSize = true;
            this.lblLng.BackColor = System.Drawing.Color.Transparent;
            this.lblLng.Location = new System.Drawing.Point(12, 219);
            this.lblLng.Name = "lblLng";
            this.lblLng.Size = new System.Drawing.Size(58, 13);
            this.lblLng.TabIndex = 7;
            this.lblLng.Text = "Language:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(70, 281);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(177, 281);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(75, 23);
            this.btnStorno.TabIndex = 5;
            this.btnStorno.Text = "&Storno";
            this.btnStorno.UseVisualStyleBackColor = true;
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.BackColor = System.Drawing.Color.Transparent;
            this.lblHelp.Location = new System.Drawing.Point(12, 260);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(29, 13);
            this.lblHelp.TabIndex = 8;
            this.lblHelp.Text = "Help";
            // 
            // lblChoose
            // 
            this.lblChoose.AutoSize = true;
            this.lblChoose.BackColor = System.Drawing.Color.Transparent;
            this.lblChoose.Location = new System.Drawing.Point(12, 236);
            this.lblChoose.Name = "lblChoose";
            this.lblChoose.Size = new System.Drawing.Size(90, 13);
            this.lblChoose.TabIndex = 9;
            this.lblChoose.Text = "Choose language";
            this.lblChoose.Visible = false;
            // 
            // lstvLng
            // 
            this.lstvLng.Location = new System.Drawing.Point(12, 12);
            this.lstvLng.Name = "lstvLng";
            this.lstvLng.Size = new System.Drawing.Size(299, 204);
            this.lstvLng.TabIndex = 10;
            this.lstvLng.UseCompatibleStateImageBehavior = false;
            this.lstvLng.ItemActivate += new System.EventHandler(this.lstvLng_ItemActivate);
            // 
            // frmLanguage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 316);
            this.Controls.Add(this.lstvLng);
            this.Controls.Add(this.lblChoose);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.lblLng);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnStorno);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLanguage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmLanguage";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmLanguage_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblLng;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnStorno;
		private System.Windows.Forms.Label lblHelp;
		private System.Windows.Forms.Label lblChoose;
		private System.Windows.Forms.ListView lstvLng;
	}
}
