/*
 * Models a jump source: a small pentagon with one output pin, linked to a JumpToItem through
 * Target. Default names come from a counter shared by all instances. Validate requires the output
 * to be connected to something other than a jump target, and it requires a target to be chosen.
 */
using System;
using System.Drawing;
using SFC.Enumerators;

namespace SFC
{
    [Serializable]
    class JumpFromItem:Item
    {
        /// <summary>
        /// Shared by all instances and used only to number default names; it grows only through
        /// IncCount, never in the constructor.
        /// </summary>
        public static int instanceCount;

        /// <summary>
        /// The jump destination is set from outside, and Validate only checks that it is not null.
        /// </summary>
        private JumpToItem target;
        /// <summary>
        /// Starts true and is only stored and returned here.
        /// </summary>
        private bool colorLink = true;

        /// <summary>
        /// Fixed 10 by 10 size, not resizable, with one output and no input pin.
        /// </summary>
        public JumpFromItem(Point l)
            : base(10, 10, l.X, l.Y, SFC.Enumerators.ItemType.JUMP_FROM)
        {
            // По умолчанию выбираем имя ов зависимости от выбранного шаблона
            if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
                this.Name = "JmpF" + JumpFromItem.instanceCount;
            else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
                this.Name = "JumpFrom" + JumpFromItem.instanceCount;
            this.ItemSizeable = ItemSizeable.NONE;
            this.FlowPins = false;
            this.PinCount(SFC.Enumerators.PinType.OUTPUT, 1);
        }

        public JumpToItem Target
        {
            get { return target; }
            set { target = value; }
        }

        public bool ColorLink
        {
            get { return colorLink; }
            set { colorLink = value; }
        }

        public override void InvalidateArea()
        {
            base.InvalidateArea();
            // Also repaints a strip 25 by 5 units to the right of the block.
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(new Size(15 + 10, 5))));
        }

        public override void PaintItem(Graphics g)
        {
            // With size 10 the corners are (0,0), (10,0), (10,5), (5,10) and (0,5) relative to
            // location, a box with a point at the bottom centre; the fill and the outline use the
            // same points.
            g.FillPolygon(Background, new Point[]{          
                Canvas.Point2Px(this.location),  
                Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y)),
                Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y+5)),             
                Canvas.Point2Px(new Point(this.location.X + 5, this.location.Y + this.size.Height)),                        
                Canvas.Point2Px(new Point(this.location.X, this.location.Y+5)),      
                });

            g.DrawPolygon(Pen, new Point[]{         
                Canvas.Point2Px(this.location),  
                Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y)),
                Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y+5)),             
                Canvas.Point2Px(new Point(this.location.X + 5, this.location.Y + this.size.Height)),                        
                Canvas.Point2Px(new Point(this.location.X, this.location.Y+5)),      
                });
        }

        public override ValidatingMessage Validate()
        {
            if (Outputs[0].Path != null && Outputs[0].Path.PathStatus == PathStatus.CONNECT)
            {
                Item owner;
                // A path can be stored in either direction, so the other end is whichever pin this
                // block does not own.
                if (Outputs[0].Path.finalPin.Owner == this)
                    owner = Outputs[0].Path.startPin.Owner;
                else owner = Outputs[0].Path.finalPin.Owner;
                if (owner.ItemType == ItemType.JUMP_TO)
                    return new ValidatingMessage(this, SFC.Enumerators.MessageType.ERROR, "Block Jump FROM can not by connect Jump TO block.");
                if (target == null)
                    return new ValidatingMessage(this, SFC.Enumerators.MessageType.ERROR, "Block have not selected target.");
                else return null;
            }
            else return new ValidatingMessage(this, SFC.Enumerators.MessageType.ERROR, "Block is not connected.");
        }


        public void IncCount()
        {
            JumpFromItem.instanceCount++;
        }

        /// <summary>
        /// Returns the name, so anything that formats the item as text shows its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
