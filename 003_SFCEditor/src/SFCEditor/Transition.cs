using System;
using System.Drawing;
using System.Windows.Forms;
using SFCEditor.Enumerators;

namespace SFCEditor
{
    /// <summary>
    /// Transition block: a bar across a vertical line, one input pin above and one output pin
    /// below. Its first dependent Action is its condition.
    /// </summary>
    [Serializable]
    public class Transition : Item
    {
        // As wide as a step, so that a transition placed at a step's X (as the Toolbox places
        // "Step and transition") has its pins under the step's.
        private const float _width = 50f;
        private const float _height = 10f;
        private const float _bar = 3f;

        public Transition() : base()
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.NONE;
        }

        public Transition(PointF l, string tag) : base(l, tag)
        {
            ShapeProfile.AddRectangle(new RectangleF(0, 0, _width, _height));
            Sizeable = Sizeable.NONE;
            AddPin(PinType.INPUT, false);
            AddPin(PinType.OUTPUT, false);
            Location = l;
            AddLabel();

            // When the target device has actions, a transition gets its action (the condition),
            // placed and named as the Action Editor places and names a step's first action.
            if (chartSettingsParser.visibleAction(((Doc)MainForm.mainForm.dockPanel.ActiveDocument).gEngine.data.TargetDevice))
            {
                ContextMenuItem.Add(new MenuItem("Edit Action...", new EventHandler(edit_action_MouseClick)));
                Action condition = new Action(new PointF(XML_Location.X + 90, XML_Location.Y), Tag + "_action0");
                condition.GrabPoint = new PointF(XML_Location.X - condition.XML_Location.X, XML_Location.Y - condition.XML_Location.Y);
                AddDependentShape(condition);
            }
        }

        public override void PaintItem(Graphics g)
        {
            RectangleF r = ShapeProfile.GetBounds();
            float middle = r.X + r.Width / 2;
            g.DrawLine(ForeColorPen, middle, r.Top, middle, r.Bottom);
            g.FillRectangle(ForeColorBrush, r.X, r.Y + (r.Height - _bar * scaleFactor) / 2, r.Width, _bar * scaleFactor);
        }

        public override Shape Clone()
        {
            return XmlClone();
        }

        /// <summary>
        /// A transition lies between a step (or a selection divergence, or a simultaneous
        /// convergence) and a step (or a selection convergence, or a simultaneous divergence).
        /// For a REXLANG chart it needs its condition.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            Item[] next = NextItems();
            Item[] previous = PreviousItems();
            if (next.Length == 0 || previous.Length == 0)
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err5"));
            if (next[0] is Transition || next[0] is DivS || next[0] is KonvD
                || previous[0] is Transition || previous[0] is KonvS || previous[0] is DivD)
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err3"));
            Doc d = (Doc)(MainForm.mainForm.dockPanel.ActiveDocument);
            if (d != null && d.gEngine.data.TargetDevice == TargetDevice.TELRETIA_LANG && DependentShape.Find(s => s is Action) == null)
                return new ValidatingMessage(this, MessageType.ERROR, MainForm.GetLocalizableString("Block.Err4"));
            return null;
        }

        public override void RefreshReference(ChartData cd)
        {
            base.RefreshReference(cd);
            if (chartSettingsParser.visibleAction(cd.TargetDevice))
            {
                ContextMenuItem.Add(new MenuItem("Edit Action...", new EventHandler(edit_action_MouseClick)));
            }
        }
    }
}
