/*
 * Shows a tree of option pages on the left and the chosen page's control in a rounded, bordered
 * panel on the right, with OK, Apply and Cancel buttons below. Selecting a tree node only raises
 * ChangeSelectedNode; listeners read SelectedTreeNode and call ChangePage, which swaps the hosted
 * control and updates the caption from the shared _actualPage. Pages enter the tree through
 * AddNode for top-level pages or AddNodeToRoot, which first adds any missing ancestors. Apply
 * raises ApplySettings and disables itself until EnableApply is called. OK, Cancel, Escape and
 * closing the form all run the cancel path, which raises CloseWindow and disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SFCEditor.Settings
{
    public partial class FrmOptions : Form
    {
        /// <summary>
        /// Raised after every tree selection, with the tree view as sender.
        /// </summary>
        public event EventHandler ChangeSelectedNode;
        public event EventHandler ApplySettings;
        /// <summary>
        /// Raised before the form is disposed; WorkbenchOptions uses it to clear its cached form so
        /// the next ShowOptions builds a new one.
        /// </summary>
        public event EventHandler CloseWindow;

        /// <summary>
        /// Page whose Control is currently hosted in _content; null until the first ChangePage, and
        /// RefreshCaption and _content_Paint do nothing while it is null.
        /// </summary>
        private IOptionPage _actualPage;

        #region Constructors

        public FrmOptions()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the fixed texts replace the designer's resource
            // placeholder texts.
            SetText(this, EventArgs.Empty);
            // Apply starts disabled and is re-enabled only through EnableApply.
            this._btnApply.Enabled = false;
        }

        #endregion

        #region Eventhandler

        void SetText(object sender, EventArgs e)
        {
            this.Text = "Nastavení";
            this._btnOK.Text = "OK";
            this._btnCancel.Text = "Zrušit";
            this._btnApply.Text = "Použít";
        }

        private void FrmOptions_Paint(object sender, PaintEventArgs e)
        {
            // The separator at y 420 lies between the split container (height 415) and the buttons
            // at y 425.
            e.Graphics.DrawLine(new Pen(Color.LightGray), 5, 420, 690, 420);
            BackColor = Control.DefaultBackColor;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            if (CloseWindow != null)
            {
                CloseWindow(sender, e);
            }
            // Disposing after raising CloseWindow lets handlers run while the form still exists.
            Dispose();
        }
      
        private void _splcOptions_Panel2_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;

            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // For a panel 477 wide and 415 high, b spans x 0..473, y 2..414 and is the outer
            // border; r1 (x 2..472) is filled white; r2 (x 1..474) takes the darker stroke.
            Rectangle b = Rectangle.FromLTRB(0, 2, p.Width - 4, p.Height - 1);
            Rectangle r1 = Rectangle.FromLTRB(2, 3, p.Width - 5, p.Height - 2);
            Rectangle r2 = Rectangle.FromLTRB(1, 3, p.Width - 4 + 1, p.Height - 2);

            GraphicsPath p1 = this.RenderRoundRectangle(b, 4, Corners.All);
            GraphicsPath p2 = this.RenderRoundRectangle(r1, 4, Corners.All);
            GraphicsPath p4 = this.RenderRoundRectangle(r2, 4, Corners.All);

            // Order matters: the white fill goes first, then the dark stroke, then the lighter
            // stroke on top, so later strokes cover earlier ones where they overlap.
            using (SolidBrush brOuter = new SolidBrush(Color.FromArgb(255, Color.White)))
            {
                g.FillPath(brOuter, p2);
            }
            using (Pen outer = new Pen(Color.FromArgb(255, 148, 156, 166)))
            {
                g.DrawPath(outer, p4);
            }
            using (Pen inner = new Pen(Color.FromArgb(255, 205, 208, 213)))
            {
                g.DrawPath(inner, p1);
            }

            p1.Dispose();
            p4.Dispose();
            // Rule at y 35 lies below the caption label (y 10, height 24) and above _content at y
            // 40.
            g.DrawLine(new Pen(Color.DimGray), 5, 35, _splcOptions.Panel2.Width - 15, 35);
        }

        private void _splcOptions_Panel1_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;

            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Same three-layer border as Panel2; Panel1's padding of 6, 6, 5, 4 keeps the tree
            // inside it.
            Rectangle b = Rectangle.FromLTRB(2, 2, p.Width - 2, p.Height - 1);
            Rectangle r1 = Rectangle.FromLTRB(3, 3, p.Width - 2 + 1, p.Height - 2);
            Rectangle r2 = Rectangle.FromLTRB(2, 3, p.Width - 3, p.Height - 2);

            GraphicsPath p1 = this.RenderRoundRectangle(b, 4, Corners.All);
            GraphicsPath p2 = this.RenderRoundRectangle(r1, 4, Corners.All);
            GraphicsPath p4 = this.RenderRoundRectangle(r2, 4, Corners.All);

            using (SolidBrush brOuter = new SolidBrush(Color.FromArgb(255, Color.White)))
            {
                g.FillPath(brOuter, p4);
            }
            using (Pen outer = new Pen(Color.FromArgb(255, 148, 156, 166)))
            {
                g.DrawPath(outer, p2);
            }
            using (Pen inner = new Pen(Color.FromArgb(255, 205, 208, 213)))
            {
                g.DrawPath(inner, p1);
            }

            p1.Dispose();
            p2.Dispose();
        }

        /// <summary>
        /// Builds a closed path clockwise from the top edge; for each corner in the flag set, the
        /// adjoining edges are shortened by the diameter and joined by a 90-degree arc inside a
        /// diameter-sized square. Example: r = (0,2)-(473,414), radius 4: the top line runs x
        /// 8..465, then an arc in the square 465..473 by 2..10 from -90 degrees.
        /// </summary>
        GraphicsPath RenderRoundRectangle(Rectangle r, int radius, Corners corners)
        {
            GraphicsPath gp = new GraphicsPath();
            // A negative radius gives an empty path; a radius of 0 gives diameter 0, so no arcs
            // and a plain rectangle.
            if (radius < 0) return gp;
            int diameter = radius * 2;

            // A corner absent from the flags gets 0 and stays square.
            int northwest = (corners & Corners.NorthWest) == Corners.NorthWest ? diameter : 0;
            int northeast = (corners & Corners.NorthEast) == Corners.NorthEast ? diameter : 0;
            int southeast = (corners & Corners.SouthEast) == Corners.SouthEast ? diameter : 0;
            int southwest = (corners & Corners.SouthWest) == Corners.SouthWest ? diameter : 0;

            gp.AddLine(r.Left + northwest, r.Top, r.Right - northeast, r.Top);
            if (northeast > 0)
                gp.AddArc(Rectangle.FromLTRB(r.Right - northeast, r.Top, r.Right, r.Top + northeast), -90, 90);
            gp.AddLine(r.Right, r.Top + northeast, r.Right, r.Bottom - southeast);
            if (southeast > 0)
                gp.AddArc(Rectangle.FromLTRB(r.Right - southeast, r.Bottom - southeast, r.Right, r.Bottom), 0, 90);
            gp.AddLine(r.Right - southeast, r.Bottom, r.Left + southwest, r.Bottom);
            if (southwest > 0)
                gp.AddArc(Rectangle.FromLTRB(r.Left, r.Bottom - southwest, r.Left + southwest, r.Bottom), 90, 90);
            gp.AddLine(r.Left, r.Bottom - southwest, r.Left, r.Top + northwest);
            if (northwest > 0)
                gp.AddArc(Rectangle.FromLTRB(r.Left, r.Top, r.Left + northwest, r.Top + northwest), 180, 90);
            // Closes the figure from the last arc's end back to the top edge's start.
            gp.CloseFigure();
            return gp;
        }
        private void _trvOptions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (ChangeSelectedNode != null)
            {
                ChangeSelectedNode(sender, EventArgs.Empty);
            }
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Get SelectedNode.
        /// </summary>
        public TreeNode SelectedTreeNode
        {
            get { return this._trvOptions.SelectedNode; }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Add a root-node at the TreeView
        /// </summary>
        /// <param name="page">OptionPage</param>
        public void AddNode(IOptionPage page)
        {
            // Adds only a non-null node that is not already a top-level node, so repeated calls
            // with the same page change nothing.
            if (_trvOptions.Nodes.IndexOf(page.TreeNode) == -1 && page.TreeNode != null)
            {
                AddImage(page);
                _trvOptions.Nodes.Add(page.TreeNode);
                // If the page is marked selected, selecting it raises AfterSelect and so
                // ChangeSelectedNode.
                SelectPage(page);
            }
        }

        /// <summary>
        /// Select the page.
        /// </summary>
        /// <param name="page">OptionPage</param>
        private void SelectPage(IOptionPage page)
        {
            if (page.IsSelected)
            {
                _trvOptions.SelectedNode = page.TreeNode;
            }
        }

        private void AddImage(IOptionPage page)
        {
        }

        /// <summary>
        /// Add a path node to the target.
        /// </summary>
        /// <param name="page">OptionPage</param>
        public void AddNodeToRoot(IOptionPage page)
        {
            //Shows all root pages
            TreeNode[] rootpage = _trvOptions.Nodes.Find(page.RootPage.TreeNode.Name, true);
            //Shows all pages
            TreeNode[] pages = _trvOptions.Nodes.Find(page.TreeNode.Name, true);

            // Find matches by Name at any depth. If the root is missing, it is added first, at top
            // level when it is its own root and recursively otherwise, and then this call repeats.
            // Example with A→B→C on an empty tree: C finds no B, recursion adds A, then B under A,
            // then C under B.
            if (rootpage.Length == 0)
            {
                //check if the page is alone ->no root page
                if (page.RootPage.Equals(page.RootPage.RootPage))
                {
                    AddNode(page.RootPage);
                }
                else
                {
                    AddNodeToRoot(page.RootPage);
                }
                AddNodeToRoot(page);
            }
            else
            {
                //check if page is a page of root
                if (pages.Length != 0)
                {
                    foreach (TreeNode pNode in pages)
                    {
                        // Find matches names only, so the exact node is compared before treating
                        // the page as already present.
                        if (pNode.Equals(page.TreeNode))
                            return;
                    }
                }
                AddImage(page);
                foreach (TreeNode root in rootpage)
                {
                    // Attaches only under the node that is the root page's own TreeNode, not under
                    // other nodes that share its name.
                    if (!root.Equals(page.RootPage.TreeNode) || page.TreeNode == null)
                        continue;

                    root.Nodes.Add(page.TreeNode);
                }
                SelectPage(page);
            }
        }

        /// <summary>
        /// Change the page.
        /// </summary>
        /// <param name="page">OptionPage</param>
        public void ChangePage(IOptionPage page)
        {
            // The previous page's control is only removed from _content, not disposed, so it can
            // be hosted again later.
            if (_actualPage != null && _actualPage.Control != null)
            {
                _content.Controls.Remove(_actualPage.Control);
            }
            _actualPage = page;
            // The caption is updated before the new control is added.
            RefreshCaption();

            if (page.Control != null)
            {
                // Fill docking sizes the page to _content minus its 5-pixel bottom padding.
                page.Control.Dock = DockStyle.Fill;
                _content.Controls.Add(page.Control);
            }
        }

        /// <summary>
        /// Refresh the caption.
        /// </summary>
        public void RefreshCaption()
        {
            // Until a page is set, the label keeps its designer text.
            if (_actualPage != null)
            {
                _lblCaption.Text = _actualPage.Caption;
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // OK applies first, so ApplySettings fires before CloseWindow and disposal.
            _btnApply_Click(sender, e);
            _btnCancel_Click(sender, e);
        }

        private void _btnApply_Click(object sender, EventArgs e)
        {
            if (ApplySettings != null)
            {
                ApplySettings(sender, EventArgs.Empty);
            }
            // Stays disabled after each apply until EnableApply is called again.
            _btnApply.Enabled = false;
        }

        internal void EnableApply()
        {
            _btnApply.Enabled = true;
        }

        internal void RootNodes()
        {
            TreeNode[] nodes = new TreeNode[_trvOptions.Nodes.Count];
            _trvOptions.Nodes.CopyTo(nodes, 0);
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
        {
            // Escape runs the cancel path, then the key still goes to the base handler.
            if (keyData == (Keys.Escape)) 
            {
                _btnCancel_Click(this, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void _content_Paint(object sender, PaintEventArgs e)
        {
            if (_actualPage == null)
                return;

                // A page without a control gets a centred italic hint drawn across the whole
                // _content area.
                if (_actualPage.Control == null)
                {
                    Graphics gfx = e.Graphics;
                    Rectangle rCell = _content.ClientRectangle;

                    using (Brush b = new SolidBrush(Color.Black))
                    {
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;

                        using (Font f = new Font("Arial", 12, FontStyle.Italic))
                        {
                            gfx.DrawString("Vyberte prosím ze seznamu jednu z nabízených položek.", f, b, rCell, sf);
                        }

                    }
                }
        }

        private void FrmOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing from the title bar runs the same cancel path, so CloseWindow listeners are
            // notified.
            _btnCancel_Click(sender, e);
        }

        
    }
}
