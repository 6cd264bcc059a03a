/*
 * Models a simple (alternative) divergence block: one input pin that must come from a start or
 * step block, two output pins, and a thin filled bar that can be resized only horizontally. The
 * constructor builds the name from the class-wide instanceCount according to
 * Canvas.Data.TargetDevice but leaves the counter unchanged, so IncCount has to be called to
 * advance numbering. Validate looks at the item before the input and then at each output in turn.
 * It returns the first problem found as a ValidatingMessage, or null when the block is fully and
 * correctly wired.
 */
using System;
using System.Linq;
using System.Drawing;
using SFC.Enumerators;

namespace SFC
{
    /// <summary>
    /// Class represents simple (alteranative) divergence block of SFC
    /// </summary>
    [Serializable]
    class SimpleDivItem: Item
    {
        //STATICS
        public static int instanceCount;

        //PUBLICS
        /// <summary>
        /// Create new instance of simple (alternative) divergence block
        /// </summary>
        /// <param name="l">Location of block</param>
        public SimpleDivItem(Point l)
            : base(30, 5, l.X, l.Y, ItemType.DIVERGENCE_SIMPLE)
        {
            if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
            {
                // The number is instanceCount itself, not plus one as in StepItem, so the first
                // divergence is numbered 0 if the counter starts at zero.
                this.Name = "Div" + (instanceCount);
            }
            else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
            {
                this.Name = "Divegence" + (instanceCount);
            }


            ItemSizeable = ItemSizeable.HORIZONTAL;
            
            // Two outputs and one input; Validate loops over all outputs, so the count set here
            // decides how many branches are checked.
            FlowPins = true;
            PinCount(PinType.OUTPUT, 2);
            PinCount(PinType.INPUT, 1);
            ShowName = false;
        }

        /// <summary>
        /// Besides the base area, repaints a strip the size of the block that starts one unit past
        /// its right edge; for a block at (10, 4) with size 30 by 5 that strip starts at (41, 4)
        /// before Point2Px converts it.
        /// </summary>
        public override void InvalidateArea()
        {
            base.InvalidateArea();
            Canvas._canvas.Invalidate(new System.Drawing.Rectangle(Canvas.Point2Px(new Point(location.X + size.Width+1, location.Y)), Canvas.Point2Px(this.size)));
        }

        public override void PaintItem(System.Drawing.Graphics g)
        {

            // The brush takes the pen colour and is disposed after the single fill. The bar is two
            // units tall, starts two units below the top and is one pixel wider than the converted
            // width, so in a block 5 high it covers rows 2 and 3.
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Pen.Color))
                g.FillRectangle(brush, new System.Drawing.Rectangle(Canvas.Point2Px(new System.Drawing.Point(Location.X, Location.Y + 2)), new System.Drawing.Size(Canvas.Point2Px(Size.Width) +1, Canvas.Point2Px(2))));
        }

        public override ValidatingMessage Validate()
        {
            if (Inputs[0].Path != null && Inputs[0].Path.PathStatus == PathStatus.CONNECT)
            {
                Item previousItem = PreviousItem();
                if (previousItem == null)
                    return new ValidatingMessage(this, MessageType.ERROR, "Simple divergence is not connected.");

                switch (previousItem.ItemType)
                {
                    case ItemType.START:
                    case ItemType.STEP:
                        // Counts outputs that have no path or whose path is not in CONNECT state;
                        // a forbidden target returns at once, so any later outputs are not looked
                        // at.
                        int nullOutputs = 0;
                        foreach (Pin item in Outputs)
                        {
                            if (item.Path != null)
                            {
                                if (item.Path.PathStatus == PathStatus.CONNECT)
                                {
                                    Item currentOutputItem = NextItem(item);
                                    if (currentOutputItem == null)
                                        return new ValidatingMessage(this, MessageType.ERROR, "Simple divergence is not connected.");
                                    switch (currentOutputItem.ItemType)
                                    {
                                        case ItemType.DIVERGENCE_SIMPLE:
                                        case ItemType.KONVERGENCE_SIMPLE:
                                        case ItemType.DIVERGENCE_DIFFICULT:
                                        case ItemType.START:
                                        case ItemType.STEP:
                                            return new ValidatingMessage(this, MessageType.ERROR, "Output can be connect with transition, simple divergence or simultaneous convergence block.");
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    nullOutputs++;
                                }
                            }
                            else
                            {
                                nullOutputs++;
                            }
                        }
                        // With the two outputs set in the constructor, no unconnected output gives
                        // null, meaning valid; one gives a warning; both give an error.
                        if (nullOutputs != this.Outputs.Count)
                            if (nullOutputs == 0) return null;
                            else return new ValidatingMessage(this, MessageType.WARNING, "Some output pins is not connected.");
                        else return new ValidatingMessage(this, MessageType.ERROR, "Simple divergence is not connected.");
                    case ItemType.TRANSITION:
                    default:
                        return new ValidatingMessage(this, MessageType.ERROR, "Input pin can be connect only with step or start block.");
                }
            }
            // Reached when the input has no path or its path is not in CONNECT state.
            return new ValidatingMessage(this, MessageType.ERROR, "Simple divergence is not connected.");
        }

        /// <summary>
        /// Must be called by whoever creates the block, since the constructor only reads the
        /// counter.
        /// </summary>
        public void IncCount()
        {
            instanceCount++;
        }
    }
}
