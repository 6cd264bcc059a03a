/*
 * Defines the transition block of the chart: a small item that cannot be resized, with one input
 * and one output pin, painted as a horizontal bar crossed by a vertical line. Its name comes from
 * a counter shared by all transitions and from the target device. Validate first checks that both
 * pins lead over connected paths to neighbours. It then rejects neighbour kinds that may not sit
 * directly next to a transition, and a null result means no problem.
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

    // Transition block
    [Serializable]
    public class TransitionItem : Item
    {
        #region Data

        /// <summary>
        /// Shared by all transitions; in this class only IncCount changes it.
        /// </summary>
        public static int instanceCount;

        #endregion // Data

        #region Constuctor
	
	    public TransitionItem(Point l) 
            : base(20, 5, l.X, l.Y, Enumerators.ItemType.TRANSITION)
	    {
            // The name depends on the target device at creation time. For any other target the
            // name set by the base class is kept. The counter is only read here; IncCount must be
            // called separately or every new item gets the same suffix.
            if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.ATMT)
            {
                this.Name = "C" + instanceCount;
            }
            else if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.FULL)
            {
                this.Name = "Transition" + instanceCount;
            }

            this.ItemSizeable = Enumerators.ItemSizeable.NONE;
            this.PinCount(Enumerators.PinType.OUTPUT, 1);
            this.PinCount(Enumerators.PinType.INPUT, 1);
	    }
	
	    #endregion // Constructor

	    #region Methods

        public override void InvalidateArea()
        {
            base.InvalidateArea();

            // Besides the base area, repaints a block of the item's size that starts one unit to
            // the right of its right edge.
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(size)));
        }

	    // --------------------------
        public override void PaintItem(Graphics g)
	    {
		    // The bar is 1 unit high, placed 2 units below the top and one pixel wider than 20
		    // units. The brush is disposed after filling.
		    using (SolidBrush brush = new SolidBrush(this.Pen.Color))
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(Location.X, Location.Y + 2)), new Size(Canvas.Point2Px(20) + 1, Canvas.Point2Px(1))));
		
		    // The vertical line runs at X+10, the middle of the 20-unit bar, through the full
		    // height from Y to Y+5.
		    g.DrawLine(this.Pen, 
				    Canvas.Point2Px(this.Location.X + 10), 
				    Canvas.Point2Px(this.Location.Y), 
				    Canvas.Point2Px(this.Location.X + 10), 
				    Canvas.Point2Px(this.Location.Y + 5));
	    }

	    public override ValidatingMessage Validate()
	    {
            // Both paths must exist and be in the CONNECT state. Otherwise, and also when a
            // neighbour cannot be found, the result is the not-connected error.
            if (Inputs[0].Path != null && Outputs[0].Path != null && Inputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT && Outputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT)
            {
                Item inItem = NextItem();
                Item outItem = PreviousItem();
                if(inItem == null || outItem == null)
                {
                    return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition is not connected.");
                }

                // Only the first broken rule is reported. The item from NextItem is checked before
                // the one from PreviousItem, and each call returns at most one message.
                switch (inItem.ItemType)
                {
                        case Enumerators.ItemType.DIVERGENCE_SIMPLE:
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition can not be connect with simple divergence");
                    case Enumerators.ItemType.KONVERGENCE_DIFFICULT: 
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition can not be connect with simultaneous convergence");
                    case Enumerators.ItemType.TRANSITION: 
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Two transitions shall never be directly linked.");
                }

                switch (outItem.ItemType)
                {
                    case Enumerators.ItemType.KONVERGENCE_SIMPLE: 
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition can not be connect with simple convergence");
                    case Enumerators.ItemType.DIVERGENCE_DIFFICULT: 
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition can not be connect with simultaneous divergence");
                    case Enumerators.ItemType.TRANSITION: 
                        return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Two transitions shall never be directly linked.");
                }

                return null;

            }
			return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition is not connected.");
	    }

	    public void IncCount() { instanceCount++; }
	
	    #endregion // Methods
    }

    #endregion // Editable Classes
}
