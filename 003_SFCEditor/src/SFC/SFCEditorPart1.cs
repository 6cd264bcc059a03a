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

        public static int instaceCount;

        #endregion // Data

        #region Constuctor
	
	    public TransitionItem(Point l) 
            : base(20, 5, l.X, l.Y, Enumerators.ItemType.TRANSITION)
	    {
            // The name depends on the target device at creation time. For any other target the
            // name set by the base class is kept. The counter is only read here; IncCout must be
            // called separately or every new item gets the same suffix.
            if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.ATMT)
            {
                this.Name = "C" + instaceCount;
            }
            else if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.FULL)
            {
                this.Name = "Transition" + instaceCount;
            }

            this.ItemSizeable = Enumerators.ItemSizeable.NONE;
            this.PinCout(Enumerators.PinType.OUTPUT, 1);
            this.PinCout(Enumerators.PinType.INPUT, 1);
	    }
	
	    #endregion // Constructor

	    #region Methods

        public override void InvalidateArea()
        {
            base.InvalidateArea();

            // Also repaints an area the size of the item just to the right of it, starting one
            // grid unit past its right edge, so drawing there is cleared on move or resize.
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(size)));
        }

	    // --------------------------
        public override void PaintItem(Graphics g)
	    {
		    // The horizontal bar sits at grid row Y+2, one grid unit thick, and is one pixel wider
		    // than 20 units so its right edge meets the next cell.
		    using (SolidBrush brush = new SolidBrush(this.Pen.Color))
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(Location.X, Location.Y + 2)), new Size(Canvas.Point2Px(20) + 1, Canvas.Point2Px(1))));
		
		    // The vertical line runs through the horizontal centre (X+10) across the full 5-unit
		    // height, joining the input and output pins.
		    g.DrawLine(this.Pen, 
				    Canvas.Point2Px(this.Location.X + 10), 
				    Canvas.Point2Px(this.Location.Y), 
				    Canvas.Point2Px(this.Location.X + 10), 
				    Canvas.Point2Px(this.Location.Y + 5));
	    }

	    public override ValidatingMessage Vaidate()
	    {
            // Both pin paths must exist and be VALID before neighbours are checked; otherwise the
            // final "not connected" error is returned.
            if (Inputs[0].Path != null && Outputs[0].Path != null && Inputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT && Outputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT)
            {
                // inItem holds the item reached through NextItem and outItem the one reached
                // through PreviousItem; each switch below applies to those items as named.
                Item inItem = NextItem();
                Item outItem = PreviousItem();
                if(inItem == null || outItem == null)
                {
                    return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition is not connected.");
                }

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

                // Null means no error or warning for this transition.
                return null;

            }
			return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Transition is not connected.");
	    }

	    public void IncCout() { instaceCount++; }
	
	    #endregion // Methods
    }


    // ----------------------------------------------------------------------------

    // Auxialuary strucrure for selection
    public struct Selection
    {
	    #region Data
	
	    private Point clickPoint;
	    private Point dragPoint;
	    private bool draw;

	    #endregion // Data
	
	
	    #region Constructors
	
	    public Selection(Point click) 
	    {
		    draw = false;
		    clickPoint = click;
		    dragPoint = click;		
	    }
	
	    #endregion // Constructors
	
	
	    #region Methods
	
	    public Point ClickPoint
	    {
		    get
		    {
			    return clickPoint;
		    }
		    // Setting the click point also resets the drag point, so a new selection starts as an
		    // empty rectangle.
		    set
		    {
			    clickPoint = value;
			    dragPoint = value;
		    }
	    }
	
	    public Point DragPoint
	    {
		    get
		    {
			    return dragPoint;
		    }
		    set
		    {
			    dragPoint = value;
		    }
	    }
	
	    public bool Draw
	    {
		    get
		    {
			    return draw;
		    }
		    set
		    {
			    draw = value;
		    }
	    }

	    /// <summary>
	    /// Builds the rubber-band rectangle from the click and drag points in grid units, whatever
	    /// the drag direction, then converts it to pixels. Example: click (10,10), drag (4,15)
	    /// gives size (6,5) and location (4,10).
	    /// </summary>
	    public Rectangle ComputeRectangle()
	    {
		    Size s = new Size();
		
		    // A width or height is only taken when the drag coordinate is non-negative. If the
		    // drag goes past the left or top edge, that dimension stays 0.
		    if (dragPoint.X >= 0)
		    {
			    s = new Size(Math.Abs(clickPoint.X - dragPoint.X), s.Height);
		    }

		    if (dragPoint.Y >= 0)
		    {
			    s = new Size(s.Width, Math.Abs(clickPoint.Y - dragPoint.Y));
		    }


		    Point loc;
		
		    // The top-left corner is chosen by the quadrant the drag point lies in relative to the
		    // click point. Dragging right and down keeps the click point as the corner.
		    if (dragPoint.X >= clickPoint.X && dragPoint.Y < clickPoint.Y)
		    {
			    loc = new Point(clickPoint.X, clickPoint.Y - s.Height);
		    }
		    else if (dragPoint.X < clickPoint.X && dragPoint.Y < clickPoint.Y)
		    {
			    loc = new Point(clickPoint.X - s.Width, clickPoint.Y - s.Height);					
		    }
		    else if (dragPoint.X < clickPoint.X && dragPoint.Y >= clickPoint.Y)
		    {
			    loc = new Point(clickPoint.X - s.Width, clickPoint.Y);					
		    }
		    else
		    {
			    loc = new Point(clickPoint.X, clickPoint.Y);
		    }

		    return new Rectangle(Canvas.Point2Px(loc), Canvas.Point2Px(s));
	    }
	
	    public void InvalidatedSelectionRectangle()
	    {
		    Rectangle r = ComputeRectangle();
		    // Grows the area by 2 pixels on each side so the rectangle's outline is repainted as
		    // well as its inside.
		    r.Inflate(2,2);
		    Canvas._canvas.Invalidate(r);
	    }
	
	    #endregion // Methods
    }

    // Konvergence with &
    [Serializable]
    class DifKonvItem : Item
    {
        #region Data

        private static int instaceCount;

        #endregion // Data		

        #region Constuctors
	
	    public DifKonvItem(Point l) : base(30, 5, l.X, l.Y, Enumerators.ItemType.KONVERGENCE_DIFFICULT)
	    {
            if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.ATMT)
            {
                this.Name = "And_Konv" + instaceCount;
            }
            else if (Canvas.Data.TargetDevice == Enumerators.TargetDevice.FULL)
            {
                this.Name = "AND_Konvergence" + instaceCount;
            }

            this.ItemSizeable = Enumerators.ItemSizeable.HORIZONTAL;
            // Starts with two inputs and one output. The name is hidden, so the area right of the
            // item is the one repainted in InvalidateArea.
            this.FlowPins = true;
            this.PinCout(Enumerators.PinType.INPUT, 2);
            this.PinCout(Enumerators.PinType.OUTPUT, 1);
            this.ShowName = false;
	    }

	    #endregion // Constuctor

	    #region Methods

        public override void InvalidateArea()
        {
            base.InvalidateArea();

            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(size)));
        }


		
	    // Overrides Paint
	    public override void PaintItem(Graphics g)
	    {
		    // Two full-width bars at rows Y+1 and Y+3 draw the double line of a simultaneous
		    // convergence. Their width follows Size, since the item can be resized horizontally.
		    using (SolidBrush brush = new SolidBrush(this.Pen.Color))
		    {
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(this.Location.X, this.Location.Y + 1)), new Size(Canvas.Point2Px(this.Size.Width) + 1, Canvas.Point2Px(1))));
			    g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(this.Location.X, this.Location.Y + 3)), new Size(Canvas.Point2Px(this.Size.Width) + 1, Canvas.Point2Px(1))));
		    }
	    }

	
		
	    // Overrides Validating methd
	    public override ValidatingMessage Vaidate()
	    {
            // The single output must have a VALID path, and the next item must be a transition;
            // any other next item is an error.
            if (Outputs[0].Path != null && Outputs[0].Path.PathStatus == Enumerators.PathStatus.CONNECT)
            {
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
                            // Despite its name, this counts input pins that have no path or whose
                            // path is not VALID. Every VALID input is checked against the type of
                            // the item before it, and the first bad type returns an error at once.
                            int conneted = 0;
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
                            // If every input is unconnected, an error is returned. If some are
                            // unconnected, only a warning is returned. If none are unconnected,
                            // the result is null, meaning no message.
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
                    default: return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Output pin must be connect with transition block.");
                }


            }
            return new ValidatingMessage(this, Enumerators.MessageType.ERROR, "Simultaneous convergence is not connected.");
	    }

	    // Increses instance count
	    public void IncCout() { instaceCount++; }
	
	    #endregion // Methods
    }


    #endregion // Editable Classes
}
