/*
 * A simple convergence block in a sequential function chart: a horizontal bar with two input pins
 * and one output pin. Its default name comes from the target device and a shared counter. Validate
 * follows the output pin to the next item and each input pin back to the previous item. It returns
 * null when everything is wired correctly, a warning when only some inputs are connected, and an
 * error in every other case.
 */
using System;
using System.Linq;
using System.Drawing;
using SFC.Enumerators;

namespace SFC
{
    [Serializable]
    class SimpleKonvItem : Item
    {
        /// <summary>
        /// Shared by every instance and used in the default name. The constructor reads it but does
        /// not advance it; only IncCount does.
        /// </summary>
        public static int instanceCount = 0;
     
        /// <summary>
        /// Passes the click point's X and Y to the base item and gives it the KONVERGENCE_SIMPLE
        /// type.
        /// </summary>
        public SimpleKonvItem(Point l)
            :base(30,5,l.X,l.Y,ItemType.KONVERGENCE_SIMPLE)
        {

            // With a counter of 3, ATMT gives "Conv3" and FULL gives "Convergence3". Other devices
            // leave the name unset here. The counter is not advanced, so blocks created between
            // IncCount calls get the same name.
            if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
            {
                Name = "Conv" + instanceCount.ToString();
            }
            else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
            {
                Name = "Convergence" + instanceCount.ToString();
            }

            ItemSizeable = Enumerators.ItemSizeable.HORIZONTAL;
            FlowPins = true;

            this.PinCount(PinType.OUTPUT, 1);
            // Validate compares its count of loose inputs with Inputs.Count, so its verdict
            // depends on these two inputs.
            this.PinCount(PinType.INPUT, 2);

            ShowName = false;
        }

        #region ItemMethods

        #region Metody pro výpis
        public override void InvalidateArea()
        {
            base.InvalidateArea();
            // Also repaints an area the size of the item, starting one unit to the right of its
            // right edge.
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)),Canvas.Point2Px(size)));
            
        }

        public override void PaintItem(Graphics g)
        {
            // Fills a bar 2 units tall, 2 units below Location, in the pen colour. It is one pixel
            // wider than the scaled width.
            g.FillRectangle(new SolidBrush(Pen.Color),new Rectangle(Canvas.Point2Px(new Point(Location.X,Location.Y+2)),new Size(Canvas.Point2Px(Size.Width)+1,Canvas.Point2Px(2))));
        }

        #endregion

        #region VALIDACE
        public override ValidatingMessage Validate()
        {

            // A missing output path and an output path that is not CONNECT both end in the same
            // "not connected" error.
            if (Outputs[0].Path != null)
            {
                if (Outputs[0].Path.PathStatus == PathStatus.CONNECT)
                {
                    Item next = this.NextItem();

                    if (next == null)
                    {

                        return new ValidatingMessage(this, MessageType.ERROR, "Simple convergence is not connected.");
                    }
                    else
                    {
                        // Only START or STEP may follow. Any other next item falls to the default
                        // error.
                        switch (next.ItemType)
                        {
                            case (ItemType.START):
                            case (ItemType.STEP):
                                {

                                    // Counts the inputs that have no path, or whose path is not in
                                    // CONNECT state.
                                    int connected = 0;

                                    foreach (Pin item in Inputs)
                                    {
                                        if (item.Path != null)
                                        {
                                            if (item.Path.PathStatus == SFC.Enumerators.PathStatus.CONNECT)
                                            {
                                                // A connected input must lead back to an existing
                                                // item that is not a start, a step, a simple
                                                // divergence or either kind of convergence. The
                                                // first input that breaks this rule returns an error
                                                // at once.
                                                Item prev = this.PreviousItem(item);

                                                if (prev == null)
                                                {
                                                    return new ValidatingMessage(this, MessageType.ERROR, "Simple convergence is not connected.");
                                                }
                                                else
                                                {
                                                    switch (prev.ItemType)
                                                    {
                                                        case ItemType.START:
                                                        case ItemType.STEP:
                                                        case ItemType.DIVERGENCE_SIMPLE:
                                                        case ItemType.KONVERGENCE_SIMPLE:
                                                        case ItemType.KONVERGENCE_DIFFICULT:
                                                            {
                                                                return new ValidatingMessage(this, MessageType.ERROR, "Input pin can be connect with transition, simple convergence or simultaneous divergence block.");
                                                            }
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                connected++;
                                            }



                                        }
                                        else
                                        {
                                            connected++;
                                        }


                                    }

                                    // With two inputs: both loose gives an error, none loose gives
                                    // null (valid), and one loose gives a warning.
                                    if (connected == this.Inputs.Count)
                                    {
                                        return new ValidatingMessage(this, MessageType.ERROR, "Simple convergence is not connected.");
                                    }
                                    else if (connected == 0)
                                    {
                                        return null;
                                    }
                                    else
                                    {
                                        return new ValidatingMessage(this, MessageType.WARNING, "Some input pins is not connected.");
                                    }

                                }
                            default:
                                {
                                    return new ValidatingMessage(this, MessageType.ERROR, "Output pin can be connect with Step, simple konvergence or start block.");
                                }
                        }

                    }
                }
                else
                {
                    return new ValidatingMessage(this, MessageType.ERROR, "Simple convergence is not connected.");
                }
            }
            else
            {
                return new ValidatingMessage(this, MessageType.ERROR, "Simple convergence is not connected.");
            }
        }
        #endregion

        #region InternPubicMetody

        /// <summary>
        /// The only place the shared counter moves. It is an instance method, but it changes the
        /// count used by every later block.
        /// </summary>
        public void IncCount()
        {
            instanceCount++;
        }

        #endregion


        #endregion
    }
}
