/*
 * Models a step block of the chart, which becomes the initial (start) block when the initial flag
 * is set; both roles have one input and one output pin. The role chosen in the constructor or
 * later through Initial sets ItemType and the display name, and PaintItem draws a second inner
 * frame for the start role. Step names are numbered from the class-wide instanceCount plus one,
 * and only IncCount advances that counter. Validate inspects the neighbours reached through
 * PreviousItem and NextItem and returns the first wiring problem as a ValidatingMessage, or null
 * when none is found.
 */
using SFC.Enumerators;
using System;

namespace SFC
{
    /// <summary>
    /// Class represents step block of SFC.
    /// </summary>
    [Serializable]
    public class StepItem: Item
    {
        //STATIC
        public static int instanceCount;

        //PUBLIC
        /// <summary>
        /// Create new instance of step block
        /// </summary>
        /// <param name="l">Location of block</param>
        /// <param name="initial">True - Use block as START else use as STEP</param>
        public StepItem(System.Drawing.Point l, bool initial)
            : base(20, 20, l.X, l.Y, initial ? ItemType.START : ItemType.STEP)
        {
            // The flag is stored before the branch so PaintItem and Validate see the same role the
            // base type was given.
            this.initial = initial;
            // The same flag also chose START or STEP for the base type, so the naming here matches
            // that type.
            if (initial == false)
            {
                // A target device other than ATMT or FULL leaves the name as set by the base
                // constructor.
                if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
                {
                    // Names are numbered from instanceCount + 1 but the counter is not changed
                    // here; IncCount must be called separately, otherwise every new step gets the
                    // same number.
                    this.Name = "Q" + (instanceCount + 1);
                }
                else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
                {
                    this.Name = "Step" + (instanceCount + 1);
                }
                
                // Ordinary steps can be resized in both directions, while the start block below
                // stays fixed in size.
                ItemSizeable = ItemSizeable.BOTH;
            }
            else
            {
                this.Name = "Start";
                ItemSizeable = Enumerators.ItemSizeable.NONE;
            }
            // Every step and start block has exactly one output and one input pin, so Validate can
            // index Outputs[0] and Inputs[0] without a count check.
            PinCount(PinType.OUTPUT, 1);
            PinCount(PinType.INPUT, 1);
        }

        /// <summary>
        /// Defaults to one; the TimeOut setter stores any value as given, with no range check.
        /// </summary>
        private double timeOut = 1.0;
        /// <summary>
        /// Holds the role flag read by PaintItem and Validate; change it through Initial so that
        /// ItemType and Name change with it.
        /// </summary>
        private bool initial;

        public double TimeOut
        {
            get { return timeOut; }
            set { timeOut = value;  }
        }

        public bool Initial
        {
            get { return initial; }
            set
            {
                initial = value;
                // ItemType is set to START before the STEP test below, so that test is never true
                // in this branch and instanceCount is not decremented here.
                if (initial)
                {
                    ItemType = ItemType.START;
                    this.Name = "Start";
                    if (ItemType == ItemType.STEP)
                    {
                        instanceCount--;
                    }
                }
                else
                {
                    // Switching back to a step takes the next number, instanceCount + 1, without
                    // advancing the counter. ItemSizeable and the pins keep the values set by the
                    // constructor.
                    this.ItemType = Enumerators.ItemType.STEP;
                    if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
                    {
                        this.Name = "Q" + (instanceCount + 1);
                    }
                    else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
                    {
                        this.Name = "Step" + (instanceCount + 1);
                    }
                }
                // Repaints the block so the inner frame drawn for the start role appears or
                // disappears.
                InvalidateArea();
            }
        }


        public override void PaintItem(System.Drawing.Graphics g)
        {
             // The background is filled first so the frame drawn after it stays visible on top.
             g.FillRectangle(this.Background, new System.Drawing.Rectangle(Canvas.Point2Px(this.Location), Canvas.Point2Px(this.Size)));
             g.DrawRectangle(this.Pen, new System.Drawing.Rectangle(Canvas.Point2Px(this.Location), Canvas.Point2Px(new System.Drawing.Size(this.Size.Width, this.Size.Height))));
             if (initial == true)
             {
                 // The inner frame is inset one unit on every side: a 20 by 20 block at (5, 5)
                 // gets a second frame at (6, 6) sized 18 by 18.
                 g.DrawRectangle(this.Pen, new System.Drawing.Rectangle(Canvas.Point2Px(new System.Drawing.Point(Location.X + 1, Location.Y + 1)), Canvas.Point2Px(new System.Drawing.Size(this.Size.Width - 2, this.Size.Height - 2))));
             }
        }

        /// <summary>
        /// Returns at most one message, for the first rule broken in the order checked; null means
        /// the block is wired correctly.
        /// </summary>
        public override ValidatingMessage Validate()
        {
            if (Initial == true)
            {
                // For the start role the output is checked before the input. An unconnected output
                // gives the error at the end even when the input is fine.
                if (Outputs[0].Path != null && Outputs[0].Path.PathStatus == PathStatus.CONNECT)
                {
                    // NextItem is called here with no argument, unlike SimpleDivItem, which passes
                    // the pin; a null result is reported as unconnected.
                    Item nextItem = NextItem();
                    if (nextItem == null)
                        return new ValidatingMessage(this, MessageType.ERROR, "Start block is not connected.");

                    switch (nextItem.ItemType)
                    {
                        case ItemType.START:
                            return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with another start block.");
                        case ItemType.STEP:
                            return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with another step block.");
                        case ItemType.KONVERGENCE_SIMPLE:
                            return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simple convergence block.");
                        case ItemType.DIVERGENCE_DIFFICULT:
                            return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simultaneous divergence block.");
                        case ItemType.KONVERGENCE_DIFFICULT:
                            return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simultaneous convergence block.");
                        // Any next item without a case above, such as TRANSITION or
                        // DIVERGENCE_SIMPLE, lets the check move on to the input.
                        default:
                            // An input pin with no path, or with a path not in CONNECT state, is
                            // only a warning for the start block.
                            if (Inputs[0].Path != null && Inputs[0].Path.PathStatus == PathStatus.CONNECT)
                            {
                                Item previousItem = PreviousItem();
                                if (previousItem == null)
                                    return new ValidatingMessage(this, MessageType.ERROR, "Start block is not connected.");


                                switch (previousItem.ItemType)
                                {
                                    case ItemType.START:
                                        return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with another start block.");
                                    case ItemType.STEP:
                                        return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with another step block.");
                                    case ItemType.DIVERGENCE_SIMPLE:
                                        return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simple divergence block.");
                                    case ItemType.DIVERGENCE_DIFFICULT:
                                        return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simultaneous divergence block.");
                                    case ItemType.KONVERGENCE_DIFFICULT:
                                        return new ValidatingMessage(this, MessageType.ERROR, "Start block can not be connected with simultaneous convergence block.");
                                    // Any previous item type not rejected above passes, and the
                                    // start block is reported as valid.
                                    default:
                                        break;
                                }

                                return null;
                            }
                            else
                            {
                                return new ValidatingMessage(this, MessageType.WARNING, "Input pin is not connected.");
                            }
                    }
                }
                return new ValidatingMessage(this, MessageType.ERROR, "START block is not connected.");

            }
            else
            {
                // For an ordinary step the input is checked first, and without a connected input
                // the step is an error whatever its output does.
                if ( Inputs[0].Path != null && Inputs[0].Path.PathStatus == PathStatus.CONNECT)
                {
                    Item previousItem = PreviousItem();
                    if (previousItem == null)
                        return new ValidatingMessage(this, MessageType.ERROR, "Step block is not connected.");

                    switch (previousItem.ItemType)
                    {
                        case ItemType.STEP:
                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with another step block.");
                        case ItemType.START:
                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with start block.");
                        case ItemType.KONVERGENCE_DIFFICULT:
                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with simultaneous convergence");
                        case ItemType.DIVERGENCE_SIMPLE:
                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with simple divergence");
                        // Previous item types without a case above, such as TRANSITION, go on to
                        // the output check.
                        default:
                            // Only a missing path gives the warning; a path that exists but is not
                            // in CONNECT state skips the next-item check and reaches return null.
                            if (Outputs[0].Path != null)
                            {
                                if (Outputs[0].Path.PathStatus == PathStatus.CONNECT)
                                {
                                    Item nextItem = NextItem();
                                    if (nextItem == null)
                                        return new ValidatingMessage(this, MessageType.ERROR, "Step block is not connected.");
                                    // TRANSITION is accepted. Types with no case here, such as
                                    // KONVERGENCE_DIFFICULT or DIVERGENCE_SIMPLE, also leave the
                                    // switch and reach return null.
                                    switch (nextItem.ItemType)
                                    {
                                        case ItemType.TRANSITION:
                                            break;
                                        case ItemType.STEP:
                                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with another step block.");
                                        case ItemType.START:
                                            return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with start block.");
                                         case ItemType.KONVERGENCE_SIMPLE:
                                             return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with simple convergence");
                                        case ItemType.DIVERGENCE_DIFFICULT:
                                             return new ValidatingMessage(this, MessageType.ERROR, "Step block can not be connected with simultaneous divergence");
                                    }
                                }
                            }
                            else
                            {
                                return new ValidatingMessage(this, MessageType.WARNING, "Output pin is not connected.");
                            }
                            return null;
                    }
                }
                return new ValidatingMessage(this, MessageType.ERROR, "STEP block is not connected.");
            }
        }

        /// <summary>
        /// Must be called by the code that creates a step, since neither the constructor nor
        /// Initial changes the counter.
        /// </summary>
        public void IncCount()
        {
            instanceCount++;
        }
    }
}
