/*
 * Keeps the anchor and the far corner of a drag selection and turns them into a rectangle,
 * whichever way the drag went. Setting ClickPoint starts a new, empty selection, and DragPoint is
 * then moved on its own. InvalidatedSelectionRectangle asks the canvas to repaint slightly more
 * than that rectangle.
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


    // Auxialuary strucrure for selection
    public struct Selection
    {
	    #region Data
	
	    private Point clickPoint;
	    private Point dragPoint;
	    private bool draw;

	    #endregion // Data
	
	
	    #region Constructors
	
	    /// <summary>
	    /// Both points start at the click, so the rectangle is empty, and Draw stays false until it
	    /// is set.
	    /// </summary>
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
		    // Moves the drag point as well, so the selection restarts with zero size.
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

	    public Rectangle ComputeRectangle()
	    {
		    Size s = new Size();
		
		    // A negative drag coordinate leaves that dimension at 0.
		    if (dragPoint.X >= 0)
		    {
			    s = new Size(Math.Abs(clickPoint.X - dragPoint.X), s.Height);
		    }

		    if (dragPoint.Y >= 0)
		    {
			    s = new Size(s.Width, Math.Abs(clickPoint.Y - dragPoint.Y));
		    }


		    Point loc;
		
		    // Picks the top-left corner from the quadrant of the drag. With click (10,10) and drag
		    // (4,20), the size is 6 by 10 and the third branch gives location (4,10).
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
		    r.Inflate(2,2);
		    Canvas._canvas.Invalidate(r);
	    }
	
	    #endregion // Methods
    }

    #endregion // Editable Classes
}
