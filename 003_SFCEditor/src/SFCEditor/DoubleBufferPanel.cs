/*
 * A panel that paints through an off-screen buffer, only in WM_PAINT, to reduce flicker.
 */
using System.Windows.Forms;

namespace SFCEditor
{
    public class DoubleBufferPanel : Panel
    {
        public DoubleBufferPanel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
