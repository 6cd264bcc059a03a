/*
 * A jump-to block: a small pentagon with one input pin and no outputs, linked through Target to a
 * JumpFromItem. Item's NextItem methods step from it to whatever the target's output leads to. Its
 * default name combines a prefix chosen by Canvas.Data.TargetDevice with the shared counter, which
 * advances only through IncCount. Validate reports any missing connection, a jump-from predecessor
 * or an unset target.
 */
using System;
using System.Drawing;
using SFC.Enumerators;

namespace SFC
{
    /// <summary>
    /// Serializable with its base. The target reference is stored along with the item.
    /// </summary>
    [Serializable]
    class JumpToItem : Item
    {
        /// <summary>
        /// Shared by every instance and used to number default names. It grows only through
        /// IncCount, not in the constructor.
        /// </summary>
        public static int instanceCount;
        /// <summary>
        /// The jump-from block that the next-item walk jumps to.
        /// </summary>
        private JumpFromItem target;
        /// <summary>
        /// A fixed 10x10 block that cannot be resized. A device other than ATMT or FULL keeps the
        /// default name "Item". Width 10 allows up to 3 pins, and the single input lands at the
        /// center, x 5 and y -2.
        /// </summary>
        public JumpToItem(Point l) : base(10, 10, l.X, l.Y, SFC.Enumerators.ItemType.JUMP_TO)
        {
            if(Canvas.Data.TargetDevice == TargetDevice.ATMT)
            {
                this.Name = "JmpT" + instanceCount;
            }
            else if(Canvas.Data.TargetDevice == TargetDevice.FULL)
            {
                this.Name = "JumpTo" + instanceCount;
            }
            this.ItemSizeable = ItemSizeable.NONE;
            FlowPins = false;
            this.PinCount(PinType.INPUT, 1);
        }
        /// <summary>
        /// Defaults to true and is read and written only through ColorLink.
        /// </summary>
        private bool colorLink = true;
        public bool ColorLink
        {
            get
            {
                return this.colorLink;
            }
            set
            {
                this.colorLink = value;
                
            }
        }
        public JumpFromItem Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;

            }
        }
        /// <summary>
        /// The name label sits outside the item's bounds, so its 25x5 area to the right, the same
        /// rectangle PaintItemName draws in, is repainted as well.
        /// </summary>
        public override void InvalidateArea()
        {
            base.InvalidateArea();
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(new Size(25, 5))));
        }

        /// <summary>
        /// Fills and then outlines the same five points: top-left, top-right, right side at y+5, a
        /// bottom tip at x+5 and left side at y+5. At 10x10, this is a shape pointing down.
        /// </summary>
        public override void PaintItem(Graphics g)
        {
            g.FillPolygon(this.Background, new Point[]{
                    Canvas.Point2Px(this.location),
                    Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y)),
                    Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y + 5)),
                    Canvas.Point2Px(new Point(this.location.X + 5, this.location.Y + this.size.Height)),
                    Canvas.Point2Px(new Point(this.location.X, this.location.Y + 5))
                });
            g.DrawPolygon(this.Pen, new Point[]
                {
                    Canvas.Point2Px(this.location),
                    Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y)),
                    Canvas.Point2Px(new Point(this.location.X + this.size.Width, this.location.Y + 5)),
                    Canvas.Point2Px(new Point(this.location.X + 5, this.location.Y + this.size.Height)),
                    Canvas.Point2Px(new Point(this.location.X, this.location.Y + 5))
                });
        }

        public override ValidatingMessage Validate()
        {
            // Valid only when the input has a CONNECT link, the block before it is not a jump-from
            // block, and a target is chosen. Any other link status is reported as not connected.
            if (this.Inputs[0].Path != null)
            {
                if(this.Inputs[0].Path.PathStatus == PathStatus.CONNECT)
                {
                    Item prev;
                    // Either end of the link may be this block, so the other end's owner is its
                    // predecessor.
                    if (this.Inputs[0].Path.finalPin.Owner == this)
                    {
                        prev = this.Inputs[0].Path.startPin.Owner;
                    }
                    else
                    {
                        prev = this.Inputs[0].Path.finalPin.Owner;
                    }
                    if (prev.ItemType == ItemType.JUMP_FROM)
                    {
                        return new ValidatingMessage(this, MessageType.ERROR, "Block Jump TO can not by connect Jump FROM block.");
                    }
                                      
                    if(target == null)
                    {
                        return new ValidatingMessage(this, MessageType.ERROR, "Block have not selected target.");
                    }
                    // Null tells the caller that the block is valid.
                    return null;
                }
                
            }
            return new ValidatingMessage(this, MessageType.ERROR, "Block is not connected.");
        }

        /// <summary>
        /// Advances the counter shared by all instances. The caller decides when a number is used
        /// up.
        /// </summary>
        public void IncCount()
        {
            instanceCount++;
        }

        /// <summary>
        /// Shows the block by its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

    }
}
