/*
 * Builds the chart canvas's option page: a panel holding one check box set from the value passed
 * in, and a tree node captioned with localized text. Toggling the box marks the page changed and
 * enables the options dialog's Apply; the caller reads the choice back through ShowPrintedPages
 * and uses IsChange to see whether it was touched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SFCEditor.Settings
{
    /// <summary>
    /// The chart canvas's page of the options: whether the borders of the printed pages (from the
    /// last print preview) are drawn on the canvas.
    /// </summary>
    internal class CanvasOptionPage : IOptionPage
    {
        private readonly Panel panel = new Panel();
        private readonly CheckBox printedPagesCB = new CheckBox();
        private readonly TreeNode treeNode;
        private IOptionPage rootPage;
        /// <summary>
        /// Set on the first toggle and never cleared here, so IsChange stays true even after the
        /// box is put back.
        /// </summary>
        private bool changed;

        public CanvasOptionPage(bool showPrintedPages)
        {
            printedPagesCB.Name = "printedPagesCB";
            printedPagesCB.Text = MainForm.GetLocalizableString("printedPagesCB.Text");
            printedPagesCB.Checked = showPrintedPages;
            printedPagesCB.AutoSize = true;
            printedPagesCB.Location = new Point(10, 10);
            printedPagesCB.CheckedChanged += delegate
            {
                changed = true;
                WorkbenchOptions.EnableApply();
            };
            panel.Controls.Add(printedPagesCB);
            treeNode = new TreeNode(Caption);
            treeNode.Name = "canvasOptions";
            // The page is its own root until a caller sets RootPage.
            rootPage = this;
        }

        public bool ShowPrintedPages
        {
            get { return printedPagesCB.Checked; }
        }

        public Control Control { get { return panel; } }

        public IOptionPage RootPage { get { return rootPage; } set { rootPage = value; } }

        public IOptionPage Page { get { return this; } }

        public Image Image { get { return null; } }

        public bool IsSelected { get { return true; } }

        /// <summary>
        /// The setter ignores the value, so the node built in the constructor is always the one
        /// returned.
        /// </summary>
        public TreeNode TreeNode { get { return treeNode; } set { } }

        public bool IsChange { get { return changed; } }

        public string Caption { get { return MainForm.GetLocalizableString("Options.Canvas"); } }
    }
}
