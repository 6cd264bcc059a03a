/*
 * Prints a chart's shapes as a multi-page document, with an optional final legend page. The
 * constructor brings every shape to scale 1 and measures the chart. BeginPrint resets the paging
 * state and clears the active document's list of page rectangles. Each PrintPage call draws a
 * footer and then does one of two things. It may draw one margin-sized tile of the chart, working
 * left to right and then top to bottom, and record that tile's rectangle. Or, with StretchToFit,
 * it may scale the shapes to fit one page first; or it may draw the legend. printClose later
 * rescales the shapes for the editor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
	public class PrintChart : PrintDocument
	{
		// Private Member Variables
		private ChartData _chartToPrint;
		private PrintSettings _printSettings;

		private Size _defaultSize = new Size(800, 600);   // Default chart size
		private int _origChartLocX;                       // Original left location of chart
		private int _origChartLocY;                       // Original top location of chart
		/// <summary>
		/// _pageCounter and _pageTotal are raised together on every extra page, so both end up
		/// equal to the number of pages printed.
		/// </summary>
		private int _pageCounter = 1;
		private int _pageTotal = 1;
		private int _width;                             // width of the control
		private int _height;                            // height of the control
		/// <summary>
		/// _printedwidth and _printedheight are the chart coordinates of the current page's
		/// top-left corner; each page advances them by the margin size.
		/// </summary>
		private int _printedwidth;
		private int _printedheight;
		private GraphicsPath _allShapes = new GraphicsPath();
		private GraphicsPath _whiteMargin = new GraphicsPath();
		private float _oldScale;
		/// <summary>
		/// legend marks that the next PrintPage call prints the legend table instead of a chart
		/// tile.
		/// </summary>
		private bool legend;

		// Container for designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		///  Constructor
		/// Inputs: chartToPrint is a collection of snapable shapes
		/// Initialize region and size
		/// </summary>
		public PrintChart(ChartData chartToPrint, PrintSettings printSettings)
		{
			InitializeComponent();
			this._chartToPrint = chartToPrint;
			this._printSettings = printSettings;


			// With no shapes there is nothing to rescale or measure, so _width and _height stay 0.
			if (_chartToPrint.ShapeList.Count < 1)
				return;

			// The first shape's scale stands for the whole chart; printClose compares against it
			// later.
			_oldScale = _chartToPrint.ShapeList[0].scaleFactor;

			foreach (Shape shape in _chartToPrint.ShapeList)
			{
				// Dividing by the old scale brings every shape to scale 1 before measuring, and
				// the settings scale is set to match.
				_printSettings.ScaleFactor = 1;
				shape.ScaleShape(1 / _oldScale);
			}

			// CalculateSize also stores the chart's top-left corner in _origChartLocX and
			// _origChartLocY, which the page offsets rely on.
			Size FullSize = CalculateSize();

			_width = FullSize.Width;
			_height = FullSize.Height;
			_printedheight = 0;
		}

		// Constructor
		public PrintChart(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public int PrintWidth
		{
			get { return _width; }
			set { _width = value; }
		}

		public int PrintHeight
		{
			get { return _height; }
			set { _height = value; }
		}

		public int PageTotal
		{
			get { return _pageTotal; }
			set { _pageTotal = value; }
		}

		private int OverlapArea
		{
			get { return _printSettings.OverlapArea; }
		}

		private bool StretchControl
		{
			get { return _printSettings.StretchToFit; }
		}

		/// <summary>
		/// Before the document begins printing
		/// </summary>
		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// Resetting here makes a second print or preview of the same document start again at
			// the chart's top-left with page 1.
			_printedwidth = 0;
			_printedheight = 0;
			_pageCounter = 1;
			_pageTotal = 1;
			legend = false;

			//Clear print page rect
			(MainForm.mainForm.dockPanel.ActiveDocument as Doc).gEngine.printViews.Clear();
		}

		/// <summary>
		/// When each page prints
		/// </summary>
		internal void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics graph = e.Graphics;

			// Each page gets a footer: the formatted time 40 px from the left and the page number
			// near the right edge, both 20 px above the bottom margin.
			string drawString = _printSettings.FormatDateTime(DateTime.Now);
			Font drawFont = _printSettings.DateFont;
			SolidBrush drawBrush = new SolidBrush(_printSettings.DateColor);

			float x = 40;
			float y = e.PageBounds.Height - _printSettings.Margins.Bottom - 20;
			graph.DrawString(drawString, drawFont, drawBrush, x, y);
			drawBrush.Dispose();

			Graphics graph2 = e.Graphics;

			string drawString2 = _pageCounter.ToString();
			Font drawFont2 = _printSettings.DateFont;
			SolidBrush drawBrush2 = new SolidBrush(_printSettings.DateColor);

			float x2 = e.PageBounds.Width - _printSettings.Margins.Left - 20;
			float y2 = e.PageBounds.Height - _printSettings.Margins.Bottom - 20;
			graph2.DrawString(drawString2, drawFont2, drawBrush2, x2, y2);
			drawBrush2.Dispose();

			if (_printSettings.StretchToFit)
			{
				// _fit keeps the stretch from being applied again on later pages or preview
				// passes; it is cleared when StretchToFit is turned off.
				if (!_printSettings._fit)
				{
					Size FullSize = CalculateSize();
					// Stretching to fit single page
					_width = FullSize.Width;
					_height = FullSize.Height;
					// Each axis scale is the room inside the margins, less 50 px, divided by the
					// chart size and cut down to a multiple of 0.1; the smaller one is used, e.g.
					// margins 750x1000 and chart 1400x700 give 0.5 and about 1.3, so 0.5.
					float Height = (e.MarginBounds.Height - 50f) / _height;
					float Width = (e.MarginBounds.Width - 50f) / _width;

					Height = (float)(Height - (Height % .1));
					Width = (float)(Width - (Width % .1));

					_printSettings.ScaleFactor = Math.Min(Height, Width);

					foreach (Shape shape in _chartToPrint.ShapeList)
					{
						shape.ScaleShape(_printSettings.ScaleFactor);
					}
					// Called again only to refresh the origin fields for the scaled shapes; the
					// returned size is not needed.
					CalculateSize();
					_printSettings._fit = true;
				}
			}

			// The footer is drawn before this clip is set, so it stays visible; the chart is
			// clipped to the margin box widened by 1 px on each side.
			e.Graphics.Clip = new Region(Rectangle.FromLTRB(_printSettings.Margins.Left - 1, _printSettings.Margins.Top - 1,
				e.PageBounds.Width - _printSettings.Margins.Right + 1, e.PageBounds.Height - _printSettings.Margins.Bottom + 1));

			// The legend page lists each Item whose Name or Description is non-empty, one 20 px
			// row per item under a header line, and it ends the document.
			if(legend)
            {
				using (Font legendFont = new Font("Arial", 10, FontStyle.Regular))
				{
					e.Graphics.DrawString("Type", legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 30, _printSettings.Margins.Top + 10));
					e.Graphics.DrawString("Tag", legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 110, _printSettings.Margins.Top + 10));
					e.Graphics.DrawString("Name", legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 180, _printSettings.Margins.Top + 10));
					e.Graphics.DrawString("Description", legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 280, _printSettings.Margins.Top + 10));
					e.Graphics.DrawLine(Pens.Black, _printSettings.Margins.Left + 30, _printSettings.Margins.Top + 30,
						e.PageBounds.Width - 2 * _printSettings.Margins.Left, _printSettings.Margins.Top + 30);
					
					// i counts only listed items, so skipped shapes leave no blank rows.
					int i = 0;
					foreach (Shape shape in _chartToPrint.ShapeList)
					{
						if ( shape is Item)
                        {
							if (!(shape as Item).Description.Equals("") || !(shape as Item).Name.Equals(""))
							{
								e.Graphics.DrawString(shape.GetType().Name, legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 30, _printSettings.Margins.Top + 35 + 20 * i));
								e.Graphics.DrawString(shape.Tag.ToString(), legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 110, _printSettings.Margins.Top + 35 + 20 * i));
								e.Graphics.DrawString((shape as Item).Name, legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 180, _printSettings.Margins.Top + 35 + 20 * i));
								e.Graphics.DrawString((shape as Item).Description.ToString(), legendFont, Brushes.Black, new Point(_printSettings.Margins.Left + 280, _printSettings.Margins.Top + 35 + 20 * i));
								i++;
							}
						}
						
					}
				}	
				e.HasMorePages = false;
				legend = false;
			}
            else
            {  
				(MainForm.mainForm.dockPanel.ActiveDocument as Doc).gEngine.printViews.Add(new PrintPageView(_printedwidth, _printedheight, e.MarginBounds.Width, e.MarginBounds.Height));

				// The page's chart rectangle has just been recorded in printViews; this shift puts
				// the chart point (_printedwidth, _printedheight) on the top-left margin corner.
				e.Graphics.TranslateTransform(_printSettings.Margins.Left - _printedwidth, _printSettings.Margins.Top - _printedheight);
				if (_printSettings.StretchToFit)
				{
					// A stretched chart is a single page, so its own top-left origin is also
					// subtracted to pull it to the margin.
					e.Graphics.TranslateTransform(_printSettings.Margins.Left - _origChartLocX - _printedwidth, _printSettings.Margins.Top - _origChartLocY - _printedheight);
				}

				// If StretchToFit was turned off after a stretched pass, the scale is undone so
				// tiled printing uses scale 1.
				if (!_printSettings.StretchToFit && _printSettings._fit)
				{
					foreach (Shape shape in _chartToPrint.ShapeList)
					{
						shape.ScaleShape(1 / _printSettings.ScaleFactor);
						CalculateSize();
					}
					_printSettings.ScaleFactor = 1;
					_printSettings._fit = false;
				}

				// Centering on a page
				if (_printSettings.HorizontalCenter)
				{
					if (!_printSettings.StretchToFit)
					{
						e.Graphics.TranslateTransform(_printSettings.Margins.Left - _origChartLocX - _printedwidth, 1);
					}
					// Moving it to center, but the scaled - first translate to top corner
					float horizontalMove = (e.MarginBounds.Width / 2) - (CalculateSize().Width / 2);
					if (horizontalMove > 0)
						e.Graphics.TranslateTransform(horizontalMove - _printSettings.Margins.Left, 1);
				}
				if (_printSettings.VerticalCenter)
				{
					if (!_printSettings.StretchToFit)
					{
						// MatrixOrder.Append applies the vertical shifts after the existing
						// transforms, in page units.
						e.Graphics.TranslateTransform(1, _printSettings.Margins.Top - _origChartLocY - _printedheight, MatrixOrder.Append);
					}
					// Moving it to center, but the scaled - first translate to top corner
					float verticalMove = (e.MarginBounds.Height / 2) - (CalculateSize().Height / 2);
					if (verticalMove > 0)
						e.Graphics.TranslateTransform(1, verticalMove - _printSettings.Margins.Top, MatrixOrder.Append);
				}
				// Draw the graph
				foreach (Shape s in _chartToPrint.ShapeList)
				{
					// Each shape paints itself with the current print scale.
					s.Paint(e.Graphics, _printSettings.ScaleFactor);
				}

				if (!_printSettings.StretchToFit)
				{
					// Example: a chart 1800 wide at x 0 with 700 px margins prints tiles at 0, 700
					// and 1400; after the third, 2100 passes the right edge, so the next row
					// starts.
					_printedwidth += e.MarginBounds.Width;
					// As for the rows, a chart that ends exactly on a page edge gets no more
					// columns.
					if (_width + _origChartLocX - _printedwidth > 0)
					{
						e.HasMorePages = true;
						_pageCounter++;
						_pageTotal++;
					}
					else
					{
						_printedheight += e.MarginBounds.Height;
						if (_height + _origChartLocY - _printedheight > 0)
						{
							e.HasMorePages = true;
							// The next row starts again at the first column.
							_printedwidth = 0;
							_pageCounter++;
							_pageTotal++;
						}
						else
						{
							// No more pages, all of the graph has been drawn
							if (_printSettings.PrintLegend)
                            {
								// A legend page follows the last tile only when PrintLegend is
								// set.
								legend = true;
								e.HasMorePages = true;
								_pageCounter++;
								_pageTotal++;
							}
                            else
                            {
								e.HasMorePages = false;
							}
						}
					}
				}
				else
				{
					// No more pages, all of the graph has been drawn
					if (_printSettings.PrintLegend)
					{
						legend = true;
						e.HasMorePages = true;
						_pageCounter++;
						_pageTotal++;
					}
					else
					{
						e.HasMorePages = false;
					}
				}
			}
			
		}

		/// <summary>
		///  When document ends printing
		/// </summary>
		private void OnEndPrint(object sender, PrintEventArgs e)
		{
		}

		/// <summary>
		/// Calculates the size of all the combined shapes in the collection
		/// </summary>
		public Size CalculateSize()
		{
			// The combined path is rebuilt from every shape and its dependent shapes; besides
			// returning the rounded size, the bounds' top-left is stored, truncated to int, in
			// _origChartLocX and _origChartLocY.
			_allShapes.Reset();
			for (int i = _chartToPrint.ShapeList.Count - 1; i >= 0; i--)
			{
				_allShapes.AddPath(_chartToPrint.ShapeList[i].ShapeProfile, false);
				foreach (Shape s in _chartToPrint.ShapeList[i].DependentShape)
				{
					_allShapes.AddPath(s.ShapeProfile, false);
				}
			}
			RectangleF TotalBounds = _allShapes.GetBounds();
			_origChartLocX = (int)TotalBounds.Location.X;
			_origChartLocY = (int)TotalBounds.Location.Y;
			return Rectangle.Round(TotalBounds).Size;
		}

		/// <summary>
		/// Returns shapes to the editor's scale: when the first shape's scale no longer equals
		/// _oldScale, each shape gets _oldScale / ScaleFactor, e.g. 2 / 0.5 = 4.
		/// </summary>
		public void printClose()
        {
			if (_chartToPrint.ShapeList.Count < 1)
				return;

			if (_oldScale != _chartToPrint.ShapeList[0].scaleFactor)
			{
				foreach (Shape shape in _chartToPrint.ShapeList)
				{
					shape.ScaleShape(_oldScale / _printSettings.ScaleFactor);
				}
			}
		}

		// Release all resources used by the control
		protected override void Dispose(bool disposing)
		{
			//If Disposing equals true, dispose the all managed and unmanaged resources.
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		// Required method for Designer support - do not modify the contents of this method
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			BeginPrint += new PrintEventHandler(OnBeginPrint);
			PrintPage += new PrintPageEventHandler(OnPrintPage);
			EndPrint += new PrintEventHandler(OnEndPrint);
		}
	}
}
