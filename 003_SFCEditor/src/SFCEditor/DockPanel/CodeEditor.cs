/*
 * Provides a dockable editor for the code text of one Action. Setting Action loads its ActionCode
 * into the rich text box and enables the toolbar and the box; setting null clears and disables
 * them. The tick button writes the box text back into the action, and the cross button reloads the
 * stored code, which drops unapplied edits. Hiding the window saves the text before detaching the
 * action, while a change of active document detaches it without saving.
 */
using System;

namespace SFCEditor.DockPanel
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SFCEditor.DialogForms;

    public class CodeEditor : ToolWindow
    {
        /// <summary>
        /// The action being edited; while it is null the toolbar and text box stay disabled.
        /// </summary>
        private Action _action;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private StatusStrip statusStrip1;
        private ToolStripButton cancelTSMB;
        private Panel panel1;
        private RichTextBox richTextBox1;

        public CodeEditor()
        {
            this.InitializeComponent();
        }

        public Action Action
        {
            get
            {
                return this._action;
            }
            set
            {
                this._action = value;
                if (value != null)
                {
                    this.toolStrip1.Enabled = true;
                    this.richTextBox1.Enabled = true;
                    this.richTextBox1.Text = this._action.ActionCode;
                }
                else
                {
                    this.toolStrip1.Enabled = false;
                    this.richTextBox1.Enabled = false;
                    this.richTextBox1.Text = "";
                }
            }
        }

        /// <summary>
        /// Detaches without copying the box text back, so edits not yet applied are lost when
        /// another document becomes active.
        /// </summary>
        internal override void ActiveDocumentChanged(Doc activeDoc)
        {
            this.Action = null;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (this.Action != null)
            {
                this._action.ActionCode = this.richTextBox1.Text;
            }
        }

        private void CodeEditor_VisibleChanged(object sender, EventArgs e)
        {
            // Unlike a document switch, hiding the window keeps pending edits by writing them into
            // the action first.
            if (this.IsHidden)
            {
                if (this.Action != null)
                {
                    this._action.ActionCode = this.richTextBox1.Text;
                }
                this.Action = null;
            }
        }

        private void cancelTSMB_Click(object sender, EventArgs e)
        {
            if (this.Action != null)
            {
                // Restores the last applied code, so anything typed since the tick button was
                // pressed is discarded.
                this.richTextBox1.Text = this._action.ActionCode;
            }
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
            SyntaxSettings settings = new SyntaxSettings();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CodeEditor));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.cancelTSMB = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.panel1 = new Panel();
            this.richTextBox1 = new RichTextBox();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Enabled = false;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.cancelTSMB });
            this.toolStrip1.Location = new Point(0, 2);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(330, 0x17);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = SFCEditor.Properties.Resources.tick_circle_frame;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(0x17, 20);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            this.cancelTSMB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cancelTSMB.Image = SFCEditor.Properties.Resources.cross_circle_frame;
            this.cancelTSMB.ImageTransparentColor = Color.Magenta;
            this.cancelTSMB.Name = "cancelTSMB";
            this.cancelTSMB.Size = new Size(0x17, 20);
            this.cancelTSMB.Text = "toolStripButton2";
            this.cancelTSMB.Click += new EventHandler(this.cancelTSMB_Click);
            this.statusStrip1.Location = new Point(0, 290);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new Size(330, 0x16);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0x19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(330, 0x109);
            this.panel1.TabIndex = 3;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.Location = new Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            settings.BothSideCommentLeft = "";
            settings.BothSideCommentRight = "";
            settings.CommentColor = Color.Green;
            settings.EnableBothSideComments = true;
            settings.EnableIntegers = true;
            settings.EnableOneSideComments = true;
            settings.EnableStrings = true;
            settings.IntegerColor = Color.Black;
            settings.KeywordColor = Color.Empty;
            settings.OneSideComment = "";
            settings.ProtectedColor = Color.Gray;
            settings.StringColor = Color.Maroon;
            this.richTextBox1.Size = new Size(0x148, 0x107);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScroll = true;
            base.ClientSize = new Size(330, 0x13a);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.statusStrip1);
            base.Controls.Add(this.toolStrip1);
            base.HideOnClose = true;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "CodeEditor";
            base.Padding = new Padding(0, 2, 0, 2);
            base.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.TabText = "Code Editor";
            this.Text = "Code Editor";
            base.VisibleChanged += new EventHandler(this.CodeEditor_VisibleChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
