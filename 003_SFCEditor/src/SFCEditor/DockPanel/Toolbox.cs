/*
 * Shows the chart items in the current language and lets them be dragged out as their key strings.
 * Three buttons switch the list between large icons, small icons and tiles.
 */
namespace SFCEditor.DockPanel
{
    using System.Drawing;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The chart items; an item dragged onto a chart's canvas carries its key (TRANS, STEP, ...).
    /// </summary>
    public class Toolbox : ToolWindow
    {
        /// <summary>
        /// A key's position is also its image index in both image lists, so keys and images must
        /// stay in the same order.
        /// </summary>
        private static readonly string[] keys = { "STEP", "INIT", "TRANS", "DIVS", "DIVD", "KONVS", "KONVD", "GOTO", "TEXT", "STEPTRANS", "TRANSSTEP" };

        private ListView itemsLV;
        private ToolStrip viewTS;

        public Toolbox()
        {
            InitializeComponent();
            RefreshItems();
        }

        /// <summary>
        /// Fills the list with the items in the current language.
        /// </summary>
        internal void RefreshItems()
        {
            itemsLV.Items.Clear();
            for (int i = 0; i < keys.Length; i++)
            {
                // A missing localised caption falls back to the key itself, and a missing
                // description to an empty string.
                SFCListViewItem item = new SFCListViewItem(MainForm.GetLocalizableString("TB." + keys[i]) ?? keys[i], i,
                    MainForm.GetLocalizableString("TB." + keys[i] + ".Description") ?? "");
                item.Name = keys[i];
                item.ToolTipText = item.Description;
                itemsLV.Items.Add(item);
            }
        }

        private void itemsLV_ItemDrag(object sender, ItemDragEventArgs e)
        {
            itemsLV.DoDragDrop(((ListViewItem)e.Item).Name, DragDropEffects.Copy);
        }

        private ToolStripButton ViewButton(Image image, View view)
        {
            // The anonymous method captures this call's view, so each button sets its own view.
            ToolStripButton b = new ToolStripButton(null, image, delegate { itemsLV.View = view; });
            b.DisplayStyle = ToolStripItemDisplayStyle.Image;
            b.ToolTipText = view.ToString();
            return b;
        }

        private void InitializeComponent()
        {
            itemsLV = new ListView();
            viewTS = new ToolStrip();
            ImageList large = new ImageList();
            ImageList small = new ImageList();
            large.ImageSize = new Size(32, 32);
            small.ImageSize = new Size(16, 16);
            // item art is a blank placeholder
            foreach (string key in keys)
            {
                large.Images.Add(new Bitmap(32, 32));
                small.Images.Add(new Bitmap(16, 16));
            }
            viewTS.Items.AddRange(new ToolStripItem[] {
                ViewButton(SFCEditor.Properties.Resources.view_large, View.LargeIcon),
                ViewButton(SFCEditor.Properties.Resources.view_small, View.SmallIcon),
                ViewButton(SFCEditor.Properties.Resources.view_tail, View.Tile) });
            itemsLV.Dock = DockStyle.Fill;
            itemsLV.LargeImageList = large;
            itemsLV.SmallImageList = small;
            itemsLV.View = View.Tile;
            itemsLV.MultiSelect = false;
            itemsLV.ShowItemToolTips = true;
            itemsLV.Name = "itemsLV";
            itemsLV.ItemDrag += itemsLV_ItemDrag;
            Controls.Add(itemsLV);
            Controls.Add(viewTS);
            HideOnClose = true;
            Icon = SFCEditor.Properties.Resources.tool_ico;
            Name = "Toolbox";
            ShowHint = DockState.DockLeft;
            TabText = Text = "Toolbox";
        }
    }
}
