/*
 * Provides a dockable, read-only output window. Text is appended through Write and Writeln and
 * cleared through Erase, both by its erase button and whenever the active document changes.
 */
namespace SFCEditor.DockPanel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Console : SFCEditor.DockPanel.ToolWindow
    {
        private IContainer components;
        private RichTextBox consoleRTB;
        private ToolStripLabel toolStripLabel1;
        private ToolStrip toolStrip1;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripButton findBT;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton eraseConsoleBT;
        private ToolStripButton wordWrapBT;

        public Console()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Output belongs to one document, so it is wiped when a different one becomes active.
        /// </summary>
        internal override void ActiveDocumentChanged(Doc activeDoc)
        {
            this.Erase();
        }

        public void Writeln(string s)
        {
            // The line break goes before s, so two calls with "a" and "b" on an empty console give
            // "\na\nb", leaving the first line blank.
            this.consoleRTB.AppendText("\n" + s);
        }

        public void Write(string s)
        {
            // Appends with no line break, so consecutive calls continue the same line.
            this.consoleRTB.AppendText(s);
        }

        public void Erase()
        {
            this.consoleRTB.Clear();
        }

        private void eraseConsoleBT_Click(object sender, EventArgs e)
        {
            this.Erase();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SFCEditor.DockPanel.Console));
            this.consoleRTB = new RichTextBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripTextBox1 = new ToolStripTextBox();
            this.findBT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.eraseConsoleBT = new System.Windows.Forms.ToolStripButton();
            this.wordWrapBT = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            this.consoleRTB.BackColor = SystemColors.Control;
            this.consoleRTB.Dock = DockStyle.Fill;
            this.consoleRTB.Location = new Point(0, 0x1b);
            this.consoleRTB.Name = "consoleRTB";
            this.consoleRTB.ReadOnly = true;
            this.consoleRTB.Size = new Size(0x1ba, 0xcc);
            this.consoleRTB.TabIndex = 0;
            this.consoleRTB.Text = "";
            this.consoleRTB.WordWrap = false;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel1, this.toolStripTextBox1, this.findBT, this.toolStripSeparator1, this.eraseConsoleBT, this.wordWrapBT });
            this.toolStrip1.Location = new Point(0, 2);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(0x1ba, 0x19);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(0x3e, 0x16);
            this.toolStripLabel1.Text = "Find what:";
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new Size(100, 0x19);
            this.findBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.findBT.Image = (Image)resources.GetObject("findBT.Image");
            this.findBT.ImageTransparentColor = Color.Magenta;
            this.findBT.Name = "findBT";
            this.findBT.Size = new Size(0x17, 0x16);
            this.findBT.Text = "toolStripButton1";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 0x19);
            this.eraseConsoleBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eraseConsoleBT.Image = SFCEditor.Properties.Resources.cross_circle_frame;
            this.eraseConsoleBT.ImageTransparentColor = Color.Magenta;
            this.eraseConsoleBT.Name = "eraseConsoleBT";
            this.eraseConsoleBT.Size = new Size(0x17, 0x16);
            this.eraseConsoleBT.Text = "toolStripButton2";
            this.eraseConsoleBT.Click += new EventHandler(this.eraseConsoleBT_Click);
            this.wordWrapBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wordWrapBT.Image = (Image)resources.GetObject("wordWrapBT.Image");
            this.wordWrapBT.ImageTransparentColor = Color.Magenta;
            this.wordWrapBT.Name = "wordWrapBT";
            this.wordWrapBT.Size = new Size(0x17, 0x16);
            this.wordWrapBT.Text = "toolStripButton3";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.ClientSize = new Size(0x1ba, 0xe9);
            base.Controls.Add(this.consoleRTB);
            base.Controls.Add(this.toolStrip1);
            base.HideOnClose = true;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "Console";
            base.Padding = new Padding(0, 2, 0, 2);
            base.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            base.TabText = "Console";
            this.Text = "Console";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
