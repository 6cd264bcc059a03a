/*
 * A dialog for editing the actions attached to a chart Step or Transition, and the chart-wide I/O
 * declarations and global variables. A Step's actions form a chain: the step's dependent shapes
 * hold the first Action, and each Action's dependent shapes hold the next one. The Item setter
 * walks that chain into _actions and the list view, and each list item's Tag points at the same
 * Action object. The add, remove and move buttons relink the chain, set GrabPoint and Location,
 * and then refill or update the list. The code editor works on one selected action's ActionCode at
 * a time. The declaration texts are read from the active Doc in the constructor and written back
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SFCEditor.DialogForms
{
    public partial class ActionEditor : Form
    {
        /// <summary>
        /// The Step or Transition being edited. The setter leaves it null for any other kind of
        /// Item.
        /// </summary>
        private Item _item;

        /// <summary>
        /// Actions in chain order. It is kept in step with the items of actionsLV, so the same
        /// Action sits at the same position in both.
        /// </summary>
        private List<Action> _actions;

        /// <summary>
        /// Builds the controls, sets up syntax highlighting for the action code editor, and loads
        /// the chart-wide declaration texts.
        /// </summary>
        public ActionEditor()
        {
            this.InitializeComponent();
            // Any edit enables the submit button. Its Enabled state is how the form tracks unsaved
            // action code.
            this.richTextBox1.TextChanged += this.RTB_TextChanged;

            // These words get KeywordColor once CompileKeyWords runs below. A word added after
            // that call is not included until it is compiled again.
            richTextBox1.Settings.Keywords.Add("abs");
            richTextBox1.Settings.Keywords.Add("atan");
            richTextBox1.Settings.Keywords.Add("sin");
            richTextBox1.Settings.Keywords.Add("cos");
            richTextBox1.Settings.Keywords.Add("exp");
            richTextBox1.Settings.Keywords.Add("log");
            richTextBox1.Settings.Keywords.Add("sqrt");
            richTextBox1.Settings.Keywords.Add("tan");
            richTextBox1.Settings.Keywords.Add("asin");
            richTextBox1.Settings.Keywords.Add("acos");
            richTextBox1.Settings.Keywords.Add("fabs");
            richTextBox1.Settings.Keywords.Add("fmod");
            richTextBox1.Settings.Keywords.Add("sinh");
            richTextBox1.Settings.Keywords.Add("cosh");
            richTextBox1.Settings.Keywords.Add("tanh");
            richTextBox1.Settings.Keywords.Add("pow");
            richTextBox1.Settings.Keywords.Add("atan2");
            richTextBox1.Settings.Keywords.Add("ceil");
            richTextBox1.Settings.Keywords.Add("floor");
            richTextBox1.Settings.Keywords.Add("max");
            richTextBox1.Settings.Keywords.Add("min");
            richTextBox1.Settings.Keywords.Add("poly");
            richTextBox1.Settings.Keywords.Add("scal");
            richTextBox1.Settings.Keywords.Add("conv");
            richTextBox1.Settings.Keywords.Add("sum");
            richTextBox1.Settings.Keywords.Add("Trace");
            richTextBox1.Settings.Keywords.Add("Suspend");
            richTextBox1.Settings.Keywords.Add("copyarray");
            richTextBox1.Settings.Keywords.Add("array");
            richTextBox1.Settings.Keywords.Add("GetPeriod");
            richTextBox1.Settings.Keywords.Add("CurrentTime");
            richTextBox1.Settings.Keywords.Add("ElapsedTime");
            richTextBox1.Settings.Keywords.Add("Random");
            richTextBox1.Settings.Keywords.Add("QGet");
            richTextBox1.Settings.Keywords.Add("QSet");
            richTextBox1.Settings.Keywords.Add("QPropag");
            richTextBox1.Settings.Keywords.Add("LoadValue");

            // The block comment delimiters (* and *) are given backslash-escaped, as pattern text.
            richTextBox1.Settings.BothSideCommentLeft = @"\(\*";
            richTextBox1.Settings.BothSideCommentRight = @"\*\)";

            richTextBox1.Settings.KeywordColor = Color.Blue;
            richTextBox1.Settings.CommentColor = Color.Green;
            richTextBox1.Settings.StringColor = Color.Maroon;
            richTextBox1.Settings.IntegerColor = Color.Red;

            richTextBox1.Settings.EnableStrings = true;
            richTextBox1.Settings.EnableIntegers = true;

            // Must come after every keyword and setting above, because it works from the settings
            // as they stand when called.
            richTextBox1.CompileKeyWords();

            // If the active document is not a Doc, the cast yields null and this line throws.
            this.globalRTB.Text = (MainForm.mainForm.dockPanel.ActiveDocument as Doc).ChartData.GlobalVariable;
            this.ioRTB.Text = (MainForm.mainForm.dockPanel.ActiveDocument as Doc).ChartData.InOutDeclaration;
        }

        /// <summary>
        /// Setting this rebuilds _actions and the list from the chart shapes. RefillAfterMove
        /// relies on that by assigning the property to itself.
        /// </summary>
        public Item Item
        {
            get => this._item;
            set
            {
                // On null only _item is cleared, and _actions keeps whatever the previous value
                // filled in.
                if (value is not null)
                {
                    this._actions = new List<Action>();

                    // Each pass looks in the current link's dependents for the first Action, then
                    // continues from that action. For a chain S -> A1 -> A2 this gives [A1, A2],
                    // and the loop stops at A2 because it has no Action dependent.
                    if (value is Step)
                    {
                        Item step = value;
                        do
                        {
                            step = step.DependentShape.Find(s => s is Action) as Item;
                            if (step is not null)
                            {
                                this._actions.Add(step as Action);
                            }
                        }
                        while (step is not null);

                        this._item = value;
                        this.actionButtonsP.Visible = true;

                        this.FillActionListView();
                    }
                    else if (value is Transition)
                    {
                        // A transition contributes only its first Action; the chain is not walked
                        // any further.
                        this._actions.Add(value.DependentShape.Find(s => s is Action) as Action);

                        this._item = value;
                        // Hiding the buttons means a transition's action cannot be added to,
                        // removed or moved.
                        this.actionButtonsP.Visible = false;

                        this.FillActionListView();
                    }
                    else
                    {
                        // For any other kind of Item, _actions is left empty and the list is not
                        // refilled.
                        this._item = null;
                    }
                }
                else
                {
                    this._item = value;
                }
            }
        }

        /// <summary>
        /// Marks the editor text as unsaved.
        /// </summary>
        private void RTB_TextChanged(object sender, EventArgs e)
        {
            this.submitTSMB.Enabled = true;
        }

        /// <summary>
        /// Appends a new Action at the end of the item's chain, places it next to the current last
        /// action, and selects it.
        /// </summary>
        private void addActionBT_Click(object sender, EventArgs e)
        {
            Item prevAction = null;
            // The name is the item's Tag plus the current action count, e.g. Tag "S1" with two
            // actions gives "S1_action2"; a number that an action still holds is passed over.
            int number = this._actions.Count;
            while (this._actions.Exists(a => a.Name == this.Item.Tag + "_action" + number))
                number++;
            string bcName = this.Item.Tag + "_action" + number;

            // Gets the last Action among the item's own dependents. The loop below then follows
            // each action's last Action dependent down to the end of the chain.
            prevAction = this.Item.DependentShape.FindLast(this.FindAction) as Item;

            Action newAction;

            if (prevAction is null)
            {
                // The first action goes 90 units to the right of the item, at the same Y.
                newAction = new Action(new PointF(this.Item.XML_Location.X + 90, this.Item.XML_Location.Y), bcName);

                if (this.minimizedCHB.Checked)
                {
                    // Minimized keeps the default width but uses the minimum height.
                    newAction.XML_Size = new SizeF(newAction.XML_Size.Width, newAction.MinSize.Height);
                }

                // GrabPoint is the owner's position minus the new action's position. For an item
                // at (10,20), the action at (100,20) gets (-90,0).
                newAction.GrabPoint = new PointF(this.Item.XML_Location.X - newAction.XML_Location.X, this.Item.XML_Location.Y - newAction.XML_Location.Y);

                this.Item.AddDependentShape(newAction);
            }
            else
            {
                while (prevAction.DependentShape.FindLast(this.FindAction) is Item prev)
                {
                    prevAction = prev;
                }

                if (this.columnAdd.Checked)
                {
                    // Column mode places the new action 10 below the last one. With the last
                    // action at (100,50) and size 80x40, column gives (100,100) and row gives
                    // (190,50).
                    newAction = new Action(new PointF(prevAction.XML_Location.X, prevAction.XML_Location.Y + prevAction.XML_Size.Height + 10), bcName);
                }
                else
                {
                    newAction = new Action(new PointF(prevAction.XML_Location.X + prevAction.XML_Size.Width + 10, prevAction.XML_Location.Y), bcName);
                }

                if (this.minimizedCHB.Checked)
                {
                    newAction.XML_Size = new SizeF(newAction.XML_Size.Width, newAction.MinSize.Height);
                }

                newAction.GrabPoint = new PointF(prevAction.XML_Location.X - newAction.XML_Location.X, prevAction.XML_Location.Y - newAction.XML_Location.Y);

                prevAction.AddDependentShape(newAction);
            }

            // Scaling uses the item's scaleFactor. Location is then assigned to itself so that its
            // setter runs again with the scaled shape.
            newAction.ScaleShape(this.Item.scaleFactor);
            newAction.Location = newAction.Location;

            ListViewItem a = new ListViewItem(bcName, 0) { Tag = newAction };
            this._actions.Add(newAction);
            this.actionsLV.Items.Add(a);
            this.actionsLV.EnsureVisible(a.Index);

            // Selecting the new last item raises SelectedIndexChanged, which loads the new action
            // into the editor and the property grid.
            this.selectLastAction();
        }

        /// <summary>
        /// Removes each selected action from the chain. The following action is linked straight to
        /// the removed action's owner, so the chain stays unbroken.
        /// </summary>
        private void removeActionBT_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.actionsLV.SelectedItems)
            {
                Action bce = item.Tag as Action;
                Item step = bce.Owner as Item;

                Action next = null;
                Item pre = null;

                next = bce.DependentShape.Find(this.FindAction) as Action;
                pre = bce.Owner as Item;

                // The next action takes over the removed action's GrabPoint, so it moves into the
                // removed action's place relative to the owner.
                if (next is not null)
                {
                    pre.AddDependentShape(next);
                    next.Owner = pre;
                    next.GrabPoint = bce.GrabPoint;

                    pre.DependentShape.Remove(bce);
                    bce.DependentShape.Remove(next);
                    bce.Remove();

                    this.actionsLV.Items.Remove(item);
                    this._actions.Remove(bce);
                    // Assigning the owner's Location to itself reruns its setter after the chain
                    // has changed.
                    step.Location = step.Location;
                }
                else
                {
                    pre.DependentShape.Remove(bce);
                    bce.Remove();

                    this.actionsLV.Items.Remove(item);
                    this._actions.Remove(bce);
                    step.Location = step.Location;
                }
            }
            // Afterwards the last remaining action is selected; if none are left, nothing is
            // selected.
            this.selectLastAction();
        }

        /// <summary>
        /// Predicate passed to Find and FindLast to pick Action dependents out of mixed shape
        /// lists.
        /// </summary>
        private bool FindAction(Shape s)
        {
            return s is Action;
        }

        /// <summary>
        /// Submit button. Stores the editor text into the first selected action and clears the
        /// unsaved mark.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (this.actionsLV.SelectedItems.Count > 0)
            {
                (this.actionsLV.SelectedItems[0].Tag as Action).ActionCode = this.richTextBox1.Text;
            }
            this.submitTSMB.Enabled = false;
        }

        /// <summary>
        /// Writes both declaration texts back to the active document. Deselecting lets
        /// ItemSelectionChanged offer to save pending code before the form goes away.
        /// </summary>
        private void ActionEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            (MainForm.mainForm.dockPanel.ActiveDocument as Doc).ChartData.InOutDeclaration = this.ioRTB.Text;
            (MainForm.mainForm.dockPanel.ActiveDocument as Doc).ChartData.GlobalVariable = this.globalRTB.Text;

            foreach (ListViewItem item in this.actionsLV.SelectedItems)
            {
                item.Selected = false;
            }

            // The result is OK however the form is closed.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Keeps the buttons, the code editor and the property grid in line with the current
        /// selection.
        /// </summary>
        private void actionsLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.actionsLV.SelectedItems.Count > 0 && this.actionsLV.SelectedItems[0] is not null)
            {
                if (this.actionsLV.Items.Count > 0)
                {
                    this.removeActionBT.Enabled = true;

                    // Move up is disabled when the topmost selection is the first item, and move
                    // down when the bottommost selection is the last item.
                    if (this.actionsLV.SelectedIndices[0] == 0)
                    {
                        this.moveUpAction.Enabled = false;
                    }
                    else
                    {
                        this.moveUpAction.Enabled = true;
                    }

                    if (this.actionsLV.SelectedIndices[this.actionsLV.SelectedIndices.Count - 1] == this.actionsLV.Items.Count - 1)
                    {
                        this.moveDownAction.Enabled = false;
                    }
                    else
                    {
                        this.moveDownAction.Enabled = true;
                    }
                }

                // The editor is cleared before its new contents are chosen.
                this.richTextBox1.RTB.Clear();

                // All selected actions go to the property grid together, so it can edit their
                // shared properties in one go.
                var a = new object[this.actionsLV.SelectedItems.Count];
                for (int i = 0; i < this.actionsLV.SelectedItems.Count; i++)
                {
                    a[i] = this.actionsLV.SelectedItems[i].Tag as Action;
                }

                // With several actions selected the code editor is hidden, because it only edits
                // one action's code.
                if (this.actionsLV.SelectedItems.Count > 1)
                {
                    this.richTextBox1.Visible = false;
                    this.select1actionL.Visible = true;
                    this.selectOrAddL.Visible = false;
                    this.toolStrip1.Enabled = false;
                    this.submitTSMB.Enabled = false;
                }
                else
                {
                    // Loading the text fires TextChanged, which enables submit. Disabling it
                    // afterwards means freshly loaded code does not count as unsaved.
                    this.richTextBox1.RTB.Text = (a[0] as Action).ActionCode;
                    this.richTextBox1.Visible = true;
                    this.select1actionL.Visible = false;
                    this.selectOrAddL.Visible = false;
                    this.toolStrip1.Enabled = true;
                    // Runs highlighting over the whole loaded text.
                    richTextBox1.ProcessAllLines();
                    this.submitTSMB.Enabled = false;
                }

                this.propertyGrid1.SelectedObjects = a;
            }
            else
            {
                this.select1actionL.Visible = false;
                this.selectOrAddL.Visible = true;
                this.toolStrip1.Enabled = false;
                this.submitTSMB.Enabled = false;
                this.richTextBox1.Visible = false;

                this.richTextBox1.Text = "";

                this.propertyGrid1.SelectedObject = null;

                this.removeActionBT.Enabled = false;
                this.moveDownAction.Enabled = false;
                this.moveUpAction.Enabled = false;
            }
        }

        /// <summary>
        /// When an item loses selection while submit is enabled, asks whether to store the current
        /// editor text into that item's action.
        /// </summary>
        private void actionsLV_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (this.submitTSMB.Enabled)
            {
                if (!e.IsSelected)
                {
                    if (MessageBox.Show("Save \"" + (e.Item.Tag as Action).Name + "\" action code?", "Save?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        (e.Item.Tag as Action).ActionCode = this.richTextBox1.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the list after a property grid edit.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.actionsLV.Invalidate();
        }

        /// <summary>
        /// Moves each selected action one place toward the start of the chain. Here "action" is the
        /// selected action's owner (its predecessor) and "step" is that predecessor's owner.
        /// </summary>
        private void moveUpAction_Click(object sender, EventArgs e)
        {
            List<Action> moved = this.SelectedActions();
            for (int i = 0; i < actionsLV.SelectedItems.Count; i++)
            {
                var actionItem = this.actionsLV.SelectedItems[i].Tag as Action;
                var action = actionItem.Owner as Item;
                var step = action.Owner as Item;
                var secAction = actionItem.DependentShape.Find(this.FindAction) as Action;

                // Stops when the predecessor has no owner, so nothing further is moved.
                if (step is null)
                {
                    break;
                }

                // Relinks step -> action -> actionItem -> secAction into step -> actionItem ->
                // action -> secAction. Each link is removed before it is added, so no shape is
                // ever held by two owners at once.
                if (secAction is not null)
                {
                    actionItem.RemoveDependentShape(secAction);
                    action.RemoveDependentShape(actionItem);
                    step.RemoveDependentShape(action);

                    step.AddDependentShape(actionItem);
                    actionItem.AddDependentShape(action);
                    action.AddDependentShape(secAction);
                    // The two shapes swap Location and GrabPoint, so their on-screen positions are
                    // exchanged as well.
                    var temp1 = actionItem.Location;
                    var temp2 = actionItem.GrabPoint;

                    actionItem.GrabPoint = action.GrabPoint;
                    actionItem.Location = action.Location;

                    action.GrabPoint = temp2;
                    action.Location = temp1;
                }
                else
                {
                    // Same relinking for the case where the selected action has no successor.
                    action.RemoveDependentShape(actionItem);
                    step.RemoveDependentShape(action);

                    step.AddDependentShape(actionItem);
                    actionItem.AddDependentShape(action);
                    var temp1 = actionItem.Location;
                    var temp2 = actionItem.GrabPoint;

                    actionItem.GrabPoint = action.GrabPoint;
                    actionItem.Location = action.Location;

                    action.GrabPoint = temp2;
                    action.Location = temp1;
                }
            }
            this.RefillAfterMove(moved);
        }

        /// <summary>
        /// Moves each selected action one place toward the end of the chain. It runs from the last
        /// selection back to the first.
        /// </summary>
        private void moveDownAction_Click(object sender, EventArgs e)
        {
            List<Action> moved = this.SelectedActions();
            for (int i = this.actionsLV.SelectedItems.Count - 1; i >= 0; i--)
            {
                var actionItem = this.actionsLV.SelectedItems[i].Tag as Action;
                var action = actionItem.Owner as Item;
                var firstAction = actionItem.DependentShape.Find(this.FindAction) as Action;
                // The selected action has no successor, so it is already at the chain's end and
                // the loop stops.
                if (firstAction is null)
                {
                    break;
                }

                var secondAction = firstAction.DependentShape.Find(this.FindAction) as Action;

                // Relinks action -> actionItem -> firstAction -> secondAction into action ->
                // firstAction -> actionItem -> secondAction.
                if (secondAction is not null)
                {
                    actionItem.RemoveDependentShape(firstAction);
                    action.RemoveDependentShape(actionItem);
                    firstAction.RemoveDependentShape(secondAction);

                    firstAction.AddDependentShape(actionItem);
                    actionItem.AddDependentShape(secondAction);
                    action.AddDependentShape(firstAction);
                    var temp1 = actionItem.Location;
                    var temp2 = actionItem.GrabPoint;

                    actionItem.GrabPoint = firstAction.GrabPoint;
                    actionItem.Location = firstAction.Location;

                    firstAction.GrabPoint = temp2;
                    firstAction.Location = temp1;
                }
                else
                {
                    // Same relinking for the case where the selected action's successor is the
                    // last in the chain.
                    action.RemoveDependentShape(actionItem);
                    actionItem.RemoveDependentShape(firstAction);

                    firstAction.AddDependentShape(actionItem);
                    action.AddDependentShape(firstAction);
                    var temp1 = actionItem.Location;
                    var temp2 = actionItem.GrabPoint;

                    actionItem.GrabPoint = firstAction.GrabPoint;
                    actionItem.Location = firstAction.Location;

                    firstAction.GrabPoint = temp2;
                    firstAction.Location = temp1;
                }
            }
            this.RefillAfterMove(moved);
        }

        /// <summary>
        /// Takes a copy of the selected actions before a move, because refilling the list clears
        /// its selection.
        /// </summary>
        private List<Action> SelectedActions()
        {
            List<Action> selected = new List<Action>();
            foreach (ListViewItem item in this.actionsLV.SelectedItems)
                selected.Add(item.Tag as Action);
            return selected;
        }

        /// <summary>
        /// After a move the list and _actions are filled again in chain order, with the moved
        /// actions still selected, so the buttons follow their new places.
        /// </summary>
        private void RefillAfterMove(List<Action> moved)
        {
            // Assigning the property to itself rebuilds _actions and the list from the relinked
            // chain. That selects the last item, so the selection is then cleared and the moved
            // actions are reselected.
            this.Item = this.Item;
            this.DeselectAllActions();
            foreach (ListViewItem item in this.actionsLV.Items)
                item.Selected = moved.Contains(item.Tag as Action);
        }

        /// <summary>
        /// The item must be set before the dialog is shown, so the list is filled when the form
        /// opens.
        /// </summary>
        public DialogResult ShowDialog(Item i)
        {
            this.Item = i;
            return this.ShowDialog();
        }

        /// <summary>
        /// Clears the selection, then selects the last list item, if there is one.
        /// </summary>
        private void selectLastAction()
        {
            this.DeselectAllActions();

            if (this.actionsLV.Items.Count > 0)
            {
                this.actionsLV.Items[this.actionsLV.Items.Count - 1].Selected = true;
            }
        }

        private void DeselectAllActions()
        {
            foreach (ListViewItem item in this.actionsLV.SelectedItems)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Rebuilds the list from _actions, using image 0 for each item and pointing each Tag at
        /// its Action.
        /// </summary>
        private void FillActionListView()
        {
            this.actionsLV.Clear();

            for (int i = 0; i < this._actions.Count; i++)
            {
                var item = new ListViewItem(this._actions[i].Name, 0)
                {
                    Tag = this._actions[i]
                };
                this.actionsLV.Items.Add(item);
                this.actionsLV.EnsureVisible(item.Index);
            }

            this.selectLastAction();
        }

        #region WindowsDesigner
        /// <summary>
        /// Designer-created controls. actionsLV items carry their Action in Tag, and actionButtonsP
        /// is hidden for transitions.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Button addActionBT;
        private ListView actionsLV;
        private System.Windows.Forms.Label actionsL;
        private Button removeActionBT;
        private Panel panel2;
        private ImageList imageList1;
        private StatusStrip statusStrip1;
        private ToolStrip toolStrip1;
        private ToolStripButton submitTSMB;
        private PropertyGrid propertyGrid1;
        private System.Windows.Forms.Label select1actionL;
        private System.Windows.Forms.Label selectOrAddL;
        private Button moveDownAction;
        private Button moveUpAction;
        private GroupBox groupBox1;
        /// <summary>
        /// When this is checked, new actions stack below the last one; otherwise they go to its
        /// right.
        /// </summary>
        private RadioButton columnAdd;
        private RadioButton rowAdd;
        /// <summary>
        /// When this is checked, new actions are created at their minimum height.
        /// </summary>
        private CheckBox minimizedCHB;
        private TableLayoutPanel tableLayoutPanel1;
        private TabControl tabControl1;
        private TabPage actionCodeTP;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label declarationExampleL;
        private PictureBox pictureBox2;
        private Panel panel4;
        /// <summary>
        /// This RichTextBox type provides Settings, RTB, CompileKeyWords and ProcessAllLines, which
        /// the code above uses for highlighting.
        /// </summary>
        private RichTextBox richTextBox1;
        private RichTextBox ioRTB;
        private RichTextBox globalRTB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private Panel actionButtonsP;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, and with it the components it holds, only on an
            // explicit dispose.
            if (disposing && (components is not null))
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
            this.components = new Container();
            SyntaxSettings syntaxSettings1 = new SyntaxSettings();
            SyntaxSettings syntaxSettings2 = new SyntaxSettings();
            SyntaxSettings syntaxSettings3 = new SyntaxSettings();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActionEditor));
            this.panel2 = new Panel();
            this.tabControl1 = new TabControl();
            this.actionCodeTP = new TabPage();
            this.richTextBox1 = new RichTextBox();
            this.select1actionL = new System.Windows.Forms.Label();
            this.selectOrAddL = new System.Windows.Forms.Label();
            this.tabPage2 = new TabPage();
            this.ioRTB = new RichTextBox();
            this.panel3 = new Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.declarationExampleL = new System.Windows.Forms.Label();
            this.pictureBox2 = new PictureBox();
            this.tabPage1 = new TabPage();
            this.globalRTB = new RichTextBox();
            this.panel4 = new Panel();
            this.toolStrip1 = new ToolStrip();
            this.submitTSMB = new ToolStripButton();
            this.propertyGrid1 = new PropertyGrid();
            this.panel1 = new Panel();
            this.actionButtonsP = new Panel();
            this.addActionBT = new Button();
            this.removeActionBT = new Button();
            this.moveUpAction = new Button();
            this.moveDownAction = new Button();
            this.groupBox1 = new GroupBox();
            this.minimizedCHB = new CheckBox();
            this.columnAdd = new RadioButton();
            this.rowAdd = new RadioButton();
            this.actionsLV = new ListView();
            this.imageList1 = new ImageList(this.components);
            this.actionsL = new System.Windows.Forms.Label();
            this.statusStrip1 = new StatusStrip();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.actionCodeTP.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.actionButtonsP.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(169, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(449, 414);
            this.panel2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.actionCodeTP);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(449, 389);
            this.tabControl1.TabIndex = 5;
            // 
            // actionCodeTP
            // 
            this.actionCodeTP.Controls.Add(this.richTextBox1);
            this.actionCodeTP.Controls.Add(this.select1actionL);
            this.actionCodeTP.Controls.Add(this.selectOrAddL);
            this.actionCodeTP.Location = new Point(4, 22);
            this.actionCodeTP.Name = "actionCodeTP";
            this.actionCodeTP.Padding = new Padding(3);
            this.actionCodeTP.Size = new Size(441, 363);
            this.actionCodeTP.TabIndex = 0;
            this.actionCodeTP.Text = "Action Code";
            this.actionCodeTP.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = BorderStyle.FixedSingle;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.LineNumberBackColor = SystemColors.Control;
            this.richTextBox1.LineNumberForeColor = SystemColors.WindowFrame;
            this.richTextBox1.Location = new Point(3, 3);
            this.richTextBox1.MinLineNumberWidth = 10;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.SeparatorColor = Color.Tomato;
            syntaxSettings1.BothSideCommentLeft = "";
            syntaxSettings1.BothSideCommentRight = "";
            syntaxSettings1.CommentColor = Color.Green;
            syntaxSettings1.EnableBothSideComments = true;
            syntaxSettings1.EnableIntegers = true;
            syntaxSettings1.EnableOneSideComments = true;
            syntaxSettings1.EnableStrings = true;
            syntaxSettings1.IntegerColor = Color.Black;
            syntaxSettings1.KeywordColor = Color.Empty;
            syntaxSettings1.OneSideComment = "";
            syntaxSettings1.ProtectedColor = Color.Gray;
            syntaxSettings1.StringColor = Color.Maroon;
            this.richTextBox1.Settings = syntaxSettings1;
            this.richTextBox1.Size = new Size(435, 357);
            this.richTextBox1.TabIndex = 5;
            this.richTextBox1.Visible = false;
            this.richTextBox1.VisibleSeparator = false;
            this.richTextBox1.TextChanged += new EventHandler(this.RTB_TextChanged);            // 
            // select1actionL
            // 
            this.select1actionL.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.select1actionL.AutoSize = true;
            this.select1actionL.Location = new Point(159, 227);
            this.select1actionL.Name = "select1actionL";
            this.select1actionL.Size = new Size(299, 13);
            this.select1actionL.TabIndex = 4;
            this.select1actionL.Text = "To change action source code, please select only one action.";
            this.select1actionL.Visible = false;
            // 
            // selectOrAddL
            // 
            this.selectOrAddL.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.selectOrAddL.AutoSize = true;
            this.selectOrAddL.Location = new Point(256, 227);
            this.selectOrAddL.Name = "selectOrAddL";
            this.selectOrAddL.Size = new Size(105, 13);
            this.selectOrAddL.TabIndex = 4;
            this.selectOrAddL.Text = "Select or add action.";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.ioRTB);
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(441, 363);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "I/O";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ioRTB
            // 
            this.ioRTB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ioRTB.BorderStyle = BorderStyle.FixedSingle;
            this.ioRTB.LineNumberBackColor = SystemColors.Control;
            this.ioRTB.LineNumberForeColor = SystemColors.WindowFrame;
            this.ioRTB.Location = new Point(3, 3);
            this.ioRTB.MinLineNumberWidth = 10;
            this.ioRTB.Name = "ioRTB";
            this.ioRTB.SeparatorColor = Color.Tomato;
            syntaxSettings2.BothSideCommentLeft = "";
            syntaxSettings2.BothSideCommentRight = "";
            syntaxSettings2.CommentColor = Color.Green;
            syntaxSettings2.EnableBothSideComments = true;
            syntaxSettings2.EnableIntegers = true;
            syntaxSettings2.EnableOneSideComments = true;
            syntaxSettings2.EnableStrings = true;
            syntaxSettings2.IntegerColor = Color.Black;
            syntaxSettings2.KeywordColor = Color.Empty;
            syntaxSettings2.OneSideComment = "";
            syntaxSettings2.ProtectedColor = Color.Gray;
            syntaxSettings2.StringColor = Color.Maroon;
            this.ioRTB.Settings = syntaxSettings2;
            this.ioRTB.Size = new Size(610, 174);
            this.ioRTB.TabIndex = 6;
            this.ioRTB.VisibleSeparator = false;
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel3.BackColor = SystemColors.Control;
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.declarationExampleL);
            this.panel3.Controls.Add(this.pictureBox2);
            this.panel3.Location = new Point(3, 183);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(610, 280);
            this.panel3.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(140, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(299, 26);
            this.label3.TabIndex = 2;
            this.label3.Text = "For further information please see Telretia System Function Block \r\ndocumentation";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(150, 65);
            this.label1.Name = "label1";
            this.label1.Size = new Size(242, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "<type> output(<output number>) <variable name>;";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(150, 39);
            this.label2.Name = "label2";
            this.label2.Size = new Size(228, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "<type> input(<input number>) <variable name>;";
            // 
            // declarationExampleL
            // 
            this.declarationExampleL.AutoSize = true;
            this.declarationExampleL.BackColor = Color.Transparent;
            this.declarationExampleL.Font = new Font("Tahoma", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(238)));
            this.declarationExampleL.Location = new Point(140, 8);
            this.declarationExampleL.Name = "declarationExampleL";
            this.declarationExampleL.Size = new Size(111, 13);
            this.declarationExampleL.TabIndex = 2;
            this.declarationExampleL.Text = "Declaration examples:";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = SystemColors.Control;
            this.pictureBox2.BackgroundImage = SFCEditor.Properties.Resources.rexlang;
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox2.Location = new Point(21, 1);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(91, 160);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.globalRTB);
            this.tabPage1.Controls.Add(this.panel4);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(441, 363);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Global Variables";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // globalRTB
            // 
            this.globalRTB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.globalRTB.BorderStyle = BorderStyle.FixedSingle;
            this.globalRTB.LineNumberBackColor = SystemColors.Control;
            this.globalRTB.LineNumberForeColor = SystemColors.WindowFrame;
            this.globalRTB.Location = new Point(3, 3);
            this.globalRTB.MinLineNumberWidth = 10;
            this.globalRTB.Name = "globalRTB";
            this.globalRTB.SeparatorColor = Color.Tomato;
            syntaxSettings3.BothSideCommentLeft = "";
            syntaxSettings3.BothSideCommentRight = "";
            syntaxSettings3.CommentColor = Color.Green;
            syntaxSettings3.EnableBothSideComments = true;
            syntaxSettings3.EnableIntegers = true;
            syntaxSettings3.EnableOneSideComments = true;
            syntaxSettings3.EnableStrings = true;
            syntaxSettings3.IntegerColor = Color.Black;
            syntaxSettings3.KeywordColor = Color.Empty;
            syntaxSettings3.OneSideComment = "";
            syntaxSettings3.ProtectedColor = Color.Gray;
            syntaxSettings3.StringColor = Color.Maroon;
            this.globalRTB.Settings = syntaxSettings3;
            this.globalRTB.Size = new Size(610, 357);
            this.globalRTB.TabIndex = 6;
            this.globalRTB.VisibleSeparator = false;
            // 
            // panel4
            // 
            this.panel4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel4.BackColor = SystemColors.Control;
            this.panel4.BorderStyle = BorderStyle.FixedSingle;
            this.panel4.Location = new Point(3, 364);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(610, 99);
            this.panel4.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.submitTSMB});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new Size(449, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // submitTSMB
            // 
            this.submitTSMB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.submitTSMB.Enabled = false;
            this.submitTSMB.Image = SFCEditor.Properties.Resources.tick_circle_frame;
            this.submitTSMB.ImageTransparentColor = Color.Magenta;
            this.submitTSMB.Name = "submitTSMB";
            this.submitTSMB.Size = new Size(23, 22);
            this.submitTSMB.Text = "toolStripButton2";
            this.submitTSMB.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.Location = new Point(624, 3);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new Size(157, 414);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.actionButtonsP);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.actionsLV);
            this.panel1.Controls.Add(this.actionsL);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(160, 414);
            this.panel1.TabIndex = 1;
            // 
            // actionButtonsP
            // 
            this.actionButtonsP.Controls.Add(this.addActionBT);
            this.actionButtonsP.Controls.Add(this.removeActionBT);
            this.actionButtonsP.Controls.Add(this.moveUpAction);
            this.actionButtonsP.Controls.Add(this.moveDownAction);
            this.actionButtonsP.Location = new Point(6, 280);
            this.actionButtonsP.Name = "actionButtonsP";
            this.actionButtonsP.Size = new Size(151, 28);
            this.actionButtonsP.TabIndex = 6;
            // 
            // addActionBT
            // 
            this.addActionBT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addActionBT.BackgroundImage = SFCEditor.Properties.Resources.add_action;
            this.addActionBT.BackgroundImageLayout = ImageLayout.Stretch;
            this.addActionBT.Location = new Point(3, 0);
            this.addActionBT.Name = "addActionBT";
            this.addActionBT.Size = new Size(25, 25);
            this.addActionBT.TabIndex = 2;
            this.addActionBT.UseVisualStyleBackColor = true;
            this.addActionBT.Click += new EventHandler(this.addActionBT_Click);
            // 
            // removeActionBT
            // 
            this.removeActionBT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeActionBT.BackgroundImage = SFCEditor.Properties.Resources.remove_action;
            this.removeActionBT.BackgroundImageLayout = ImageLayout.Stretch;
            this.removeActionBT.Enabled = false;
            this.removeActionBT.Location = new Point(34, 0);
            this.removeActionBT.Name = "removeActionBT";
            this.removeActionBT.Size = new Size(25, 25);
            this.removeActionBT.TabIndex = 2;
            this.removeActionBT.UseVisualStyleBackColor = true;
            this.removeActionBT.Click += new EventHandler(this.removeActionBT_Click);
            // 
            // moveUpAction
            // 
            this.moveUpAction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.moveUpAction.BackgroundImage = SFCEditor.Properties.Resources.moveUpAction;
            this.moveUpAction.BackgroundImageLayout = ImageLayout.Stretch;
            this.moveUpAction.Enabled = false;
            this.moveUpAction.Location = new Point(65, 0);
            this.moveUpAction.Name = "moveUpAction";
            this.moveUpAction.Size = new Size(25, 25);
            this.moveUpAction.TabIndex = 2;
            this.moveUpAction.UseVisualStyleBackColor = true;
            this.moveUpAction.Click += new EventHandler(this.moveUpAction_Click);
            // 
            // moveDownAction
            // 
            this.moveDownAction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.moveDownAction.BackgroundImage = SFCEditor.Properties.Resources.moveDownAction;
            this.moveDownAction.BackgroundImageLayout = ImageLayout.Stretch;
            this.moveDownAction.Enabled = false;
            this.moveDownAction.Location = new Point(96, 0);
            this.moveDownAction.Name = "moveDownAction";
            this.moveDownAction.Size = new Size(25, 25);
            this.moveDownAction.TabIndex = 2;
            this.moveDownAction.UseVisualStyleBackColor = true;
            this.moveDownAction.Click += new EventHandler(this.moveDownAction_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.minimizedCHB);
            this.groupBox1.Controls.Add(this.columnAdd);
            this.groupBox1.Controls.Add(this.rowAdd);
            this.groupBox1.Location = new Point(6, 314);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(149, 94);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add Options";
            // 
            // minimizedCHB
            // 
            this.minimizedCHB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.minimizedCHB.AutoSize = true;
            this.minimizedCHB.Location = new Point(67, 19);
            this.minimizedCHB.Name = "minimizedCHB";
            this.minimizedCHB.Size = new Size(72, 17);
            this.minimizedCHB.TabIndex = 2;
            this.minimizedCHB.Text = "Minimized";
            this.minimizedCHB.UseVisualStyleBackColor = true;
            // 
            // columnAdd
            // 
            this.columnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.columnAdd.AutoSize = true;
            this.columnAdd.Checked = true;
            this.columnAdd.Location = new Point(20, 44);
            this.columnAdd.Name = "columnAdd";
            this.columnAdd.Size = new Size(60, 17);
            this.columnAdd.TabIndex = 1;
            this.columnAdd.TabStop = true;
            this.columnAdd.Text = "Column";
            this.columnAdd.UseVisualStyleBackColor = true;
            // 
            // rowAdd
            // 
            this.rowAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.rowAdd.AutoSize = true;
            this.rowAdd.Location = new Point(20, 20);
            this.rowAdd.Name = "rowAdd";
            this.rowAdd.Size = new Size(47, 17);
            this.rowAdd.TabIndex = 0;
            this.rowAdd.Text = "Row";
            this.rowAdd.UseVisualStyleBackColor = true;
            // 
            // actionsLV
            // 
            this.actionsLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.actionsLV.BorderStyle = BorderStyle.FixedSingle;
            this.actionsLV.FullRowSelect = true;
            this.actionsLV.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.actionsLV.HideSelection = false;
            this.actionsLV.LargeImageList = this.imageList1;
            this.actionsLV.Location = new Point(6, 25);
            this.actionsLV.Name = "actionsLV";
            this.actionsLV.Size = new Size(149, 249);
            this.actionsLV.SmallImageList = this.imageList1;
            this.actionsLV.TabIndex = 1;
            this.actionsLV.TileSize = new Size(246, 30);
            this.actionsLV.UseCompatibleStateImageBehavior = false;
            this.actionsLV.View = View.Tile;
            this.actionsLV.SelectedIndexChanged += new EventHandler(this.actionsLV_SelectedIndexChanged);
            this.actionsLV.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.actionsLV_ItemSelectionChanged);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new Image[] { SFCEditor.Properties.Resources.action, SFCEditor.Properties.Resources.edit_action });
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "action.png");
            this.imageList1.Images.SetKeyName(1, "edit_action.png");
            // 
            // actionsL
            // 
            this.actionsL.AutoSize = true;
            this.actionsL.Location = new Point(3, 9);
            this.actionsL.Name = "actionsL";
            this.actionsL.Size = new Size(45, 13);
            this.actionsL.TabIndex = 0;
            this.actionsL.Text = "Actions:";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new Point(0, 420);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(784, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 21.28636F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58.07872F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.63492F));
            this.tableLayoutPanel1.Controls.Add(this.propertyGrid1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(784, 420);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // ActionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 442);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 480);
            this.Name = "ActionEditor";
            this.Text = "ActionEditor";
            this.FormClosing += new FormClosingEventHandler(this.ActionEditor_FormClosing);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.actionCodeTP.ResumeLayout(false);
            this.actionCodeTP.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.actionButtonsP.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
