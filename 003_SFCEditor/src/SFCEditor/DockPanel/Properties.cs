/*
 * Shows one shape in a dockable property grid and reports edits back to it. SetGridObject swaps
 * the shown object, moves the Deleted subscription from the previous shape to the new one and sets
 * the tab caption from the MainForm resources. Deleting the shown shape or switching the active
 * document empties the grid. Each value edited in the grid is passed to the shape as a LogItem
 * carrying the old and new values.
 */
namespace SFCEditor.DockPanel
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Reflection;
    using System.Windows.Forms;
    using SFCEditor.Enumerators;
    using WeifenLuo.WinFormsUI.Docking;

    public class Properties : ToolWindow
    {
        private IContainer components;
        public PropertyGrid propertyGrid1;

        public Properties()
        {
            this.InitializeComponent();
        }

        public object SetGridObject
        {
            set
            {
                // The caption prefix comes from the MainForm resource set under the key
                // Properties.TabText.
                ResourceManager rm = new ResourceManager("SFCEditor.MainForm", Assembly.GetExecutingAssembly());
                // Only the shape shown is watched for its deletion.
                if (this.propertyGrid1.SelectedObject is Shape previous)
                    previous.Deleted -= this.Properties_Deleted;
                this.propertyGrid1.SelectedObject = value;
                if (value != null)
                {
                    // Non-null values are treated as shapes; one whose ToString gives "S1" yields
                    // the localized prefix, " - ", then "S1".
                    this.TabText = rm.GetString("Properties.TabText") + " - " + value.ToString();
                    (value as Shape).Deleted += new DeleteShapeHandler(this.Properties_Deleted);
                }
                else
                {
                    this.TabText = rm.GetString("Properties.TabText");
                }
            }
        }

        internal void Properties_Deleted(Shape sender)
        {
            // Going through the setter also unsubscribes from the deleted shape and resets the
            // caption.
            this.SetGridObject = null;
        }

        internal override void ActiveDocumentChanged(Doc activeDoc)
        {
            if (this.propertyGrid1.SelectedObject != null)
            {
                this.SetGridObject = null;
            }
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (this.propertyGrid1.SelectedObject != null)
            {
                Shape shp = (Shape)this.propertyGrid1.SelectedObject;
                // The changed attribute is not identified here, so UNKNOWN is passed with the
                // grid's old value and the item's new value.
                shp.ShapeAttributeChanged(new LogItem(shp, AttributeType.UNKNOWN, e.OldValue, e.ChangedItem.Value));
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Properties));
            this.propertyGrid1 = new PropertyGrid();
            base.SuspendLayout();
            this.propertyGrid1.BackColor = SystemColors.Control;
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.HelpBackColor = SystemColors.InactiveBorder;
            this.propertyGrid1.Location = new Point(0, 2);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new Size(0xdd, 0x169);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.ClientSize = new Size(0xdd, 0x16d);
            base.Controls.Add(this.propertyGrid1);
            base.HideOnClose = true;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "Properties";
            base.Padding = new Padding(0, 2, 0, 2);
            base.ShowHint = DockState.DockLeftAutoHide;
            base.TabText = "Properties";
            this.Text = "Properties";
            base.ResumeLayout(false);
        }
    }
}
