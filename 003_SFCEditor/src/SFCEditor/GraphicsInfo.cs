/*
 * Shows a short-lived notice label in the top-left corner of a canvas control and takes it away
 * again after the given number of milliseconds. The notice type picks the icon and the localized
 * text. A WinForms timer started here ends the notice on its first tick: it disposes itself,
 * removes the label from the canvas and disposes the label.
 */
using System.Drawing;
using System.Windows.Forms;
using SFCEditor.Enumerators;

namespace SFCEditor
{
    /// <summary>
    /// A short notice in the corner of a chart's canvas: succeeded, failed, succeeded with
    /// warnings, or information. It goes away by itself.
    /// </summary>
    public static class GraphicsInfo
    {
        public static void DrawInfo(InfoType type, Control canvas, int ms)
        {
            Image image;
            string text;
            switch (type)
            {
                case InfoType.SUCCEEDED: image = Properties.Resources.succeeded; text = MainForm.GetLocalizableString("Info.Succeeded"); break;
                case InfoType.FAILD: image = Properties.Resources.failed; text = MainForm.GetLocalizableString("Info.Failed"); break;
                case InfoType.SUCCEEDED_WARNING: image = Properties.Resources.warning; text = MainForm.GetLocalizableString("Info.Warning"); break;
                // Any other type gets the info icon and no text, so the label shows only the icon.
                default: image = Properties.Resources.info; text = ""; break;
            }
            System.Windows.Forms.Label notice = new System.Windows.Forms.Label();
            notice.Name = "GraphicsInfo";
            notice.Image = image;
            notice.ImageAlign = ContentAlignment.MiddleLeft;
            notice.TextAlign = ContentAlignment.MiddleRight;
            notice.Text = text;
            notice.AutoSize = false;
            // The width is the icon, an 8 px gap and the measured text, and the height is at least
            // 20 plus 4 for the border; a 16x16 icon with text 60 px wide gives 84x24. The text is
            // null when the key is missing, which is why MeasureText gets text ?? "".
            notice.Size = new Size(image.Width + 8 + TextRenderer.MeasureText(text ?? "", notice.Font).Width, System.Math.Max(image.Height, 20) + 4);
            notice.Location = new Point(8, 8);
            notice.BackColor = Color.FromArgb(255, 255, 225);
            notice.BorderStyle = BorderStyle.FixedSingle;
            canvas.Controls.Add(notice);
            notice.BringToFront();

            Timer timer = new Timer();
            timer.Interval = ms;
            // The timer is disposed before anything else, so it never ticks twice. ms must be at
            // least 1, or setting Interval throws.
            timer.Tick += delegate
            {
                timer.Dispose();
                canvas.Controls.Remove(notice);
                notice.Dispose();
            };
            timer.Start();
        }
    }
}
