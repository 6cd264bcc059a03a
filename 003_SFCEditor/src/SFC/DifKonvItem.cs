/*
 * A diagram element that joins two incoming branches into one outgoing path, drawn as two parallel
 * horizontal bars whose width can be resized. Its name depends on the target device and on a
 * counter shared by all instances. Validate walks the connections: the output must lead to a
 * transition, and each connected input must come from an allowed kind of item. The number of
 * unconnected inputs then decides between no message, a warning and an error.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.CodeDom.Compiler;
using Microsoft.CSharp;



#endregion

namespace SFC
{
    #region Editable Classes

    // Konvergence with &
    [Serializable]
    class DifKonvItem : Item
    {
        #region Data

        /// <summary>
        /// Shared by all instances and not advanced by the constructor, so items built between
        /// IncCount calls get the same number.
        /// </summary>
        private static int instanceCount;

        #endregion // Data		

        #region Constuctors
	
	    public DifKonvItem(Point l) : base(30, 5, l.X, l.Y, Enumerators.ItemType.KONVERGENCE_DIFFICULT)
	    {
            // Only these two devices set a name; for any other device the name stays as the base
            // constructor left it. Example: after two IncCount calls, an item created for ATMT is
            // named And_Konv2.
            if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.ATMT)
            {
                this.Name = "And_Konv" + instanceCount;
            }
            else if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.FULL)
            {
                this.Name = "AND_Konvergence" + instanceCount;
            }

            this.ItemSizeable = Enumerators.ItemSizeable.HORIZONTAL;
            this.FlowPins = true;
            this.PinCount(Enumerators.PinType.INPUT, 2);
            this.PinCount(Enumerators.PinType.OUTPUT, 1);
            this.ShowName = false;
	    }

	    #endregion // Constuctor

	    #region Methods

        public override void InvalidateArea()
        {
            base.InvalidateArea();

            // Also marks for repaint an area the size of the item, starting one unit past its
            // right edge and converted to pixels.
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(size)));
        }


		
	    // Overrides Paint
	    public override void PaintItem(Graphics g)
	    {
		    using (SolidBrush brush = new SolidBrush(this.Pen.Color))
		    {
			    // Each bar is one unit high, at rows Y+1 and Y+3, and is one pixel wider than the
			    // item.
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(this.Location.X, this.Location.Y + 1)), new Size(Canvas.Point2Px(this.Size.Width) + 1, Canvas.Point2Px(1))));
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(this.Location.X, this.Location.Y + 3)), new Size(Canvas.Point2Px(this.Size.Width) + 1, Canvas.Point2Px(1))));
		    }
	    }

	
		
	    // Overrides Validating methd
	    public override ValidatingMessage Validate()
	    {
            // An output with no path, or whose path is not connected, falls through to the final
            // error.
            if (Outputs[0].Path != null && Outputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT)
            {
                // A connected output whose next item cannot be found is also an error.
                Item temp = NextItem();
                if (temp == null)
                {
                    return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Simultaneous convergence is not connected.");
                }

                switch (temp.ItemType)
                {
                    case Enumerators.ItemType.TRANSITION:
                        {
                            Item p;
                            int conneted = 0;
                            // conneted counts the inputs without a connected path. A connected
                            // input is instead checked against the item before it, and the first
                            // disallowed kind returns its error at once.
                            foreach (Pin pin in this.Inputs)
                            {
                                if (pin.Path != null)
                                {
                                    if (pin.Path.PathStatus == Enumerators.PathStatus.CONNECT)
                                    {
                                        p = PreviousItem(pin);
                                        if (p == null) return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Simultaneous convergence is not connected.");
                                        switch (p.ItemType)
                                        {
                                            case Enumerators.ItemType.TRANSITION: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Input pin can not be connect with transition block.");
                                            case Enumerators.ItemType.KONVERGENCE_DIFFICULT: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Input pin can not be connect with simple convergence block.");
                                            case Enumerators.ItemType.DIVERGENCE_DIFFICULT: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Input pin can not be connect with simultaneous divergence block.");
                                            case Enumerators.ItemType.START: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Input pin can not be connect with start block.");
                                            case Enumerators.ItemType.DIVERGENCE_SIMPLE: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Input pin can not be connect with simple divergence blok.");
                                        }
                                    }
                                    else
                                    {
                                        conneted++;
                                    }
                                }
                                else
                                {
                                    conneted++;
                                }

                            }
                            // With two inputs: if both are connected and allowed, conneted is 0
                            // and null is returned with no message. If one is unconnected, it is 1
                            // and a warning is returned. If none is connected, it is 2 and the
                            // error below is returned.
                            if (conneted != this.Inputs.Count)
                            {
                                if (conneted == 0)
                                {
                                    return null;
                                }

                                return new ValidatingMessage(this, Enumerators.MessageType.WARNING, "Some input pins is not connected.");
                            }               
                                return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Simultaneous convergence is not connected.");


                        }
                    // Covers any next item other than a transition.
                    default: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Output pin must be connect with transition block.");
                }


            }
            return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Simultaneous convergence is not connected.");
	    }

	    // Increses instance count
	    public void IncCount() { instanceCount++; }
	
	    #endregion // Methods
    }

    #endregion // Editable Classes
}
