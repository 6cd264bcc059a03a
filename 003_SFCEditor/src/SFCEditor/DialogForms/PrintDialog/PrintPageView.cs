/*
 * Holds one printed page's rectangle in chart coordinates as left, top, width and height;
 * PrintChart adds one per chart page to printViews.
 */
using System.Drawing;

namespace SFCEditor.DialogForms.PrintDialog
{
    public class PrintPageView
    {
        public int _x, _y, _width, _height;

        public PrintPageView(int x, int y, int width, int height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public PrintPageView(Rectangle r)
        {
            _x = r.X;
            _y = r.Y;
            _width = r.Width;
            _height = r.Height;
        }
    }

}
