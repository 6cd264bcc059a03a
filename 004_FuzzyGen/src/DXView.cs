/*
 * Computes and draws a shaded 3D surface of the controller's output over the U and V ranges.
 * Setting Data or PolygonCount, and calling ClearDevice or Refresh, rebuild a square grid of
 * heights by summing every rule's numerator and denominator at each sample; the other setters only
 * store a value and invalidate the panel. The panel's Paint event projects the grid through three
 * rotations and fills the cells from farthest to nearest, so nearer cells cover farther ones.
 * Dragging on the panel changes the tilt and turn, and takeScreenshot renders the same picture
 * into a bitmap file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FuzzyGen
{
    /// <summary>
    /// 3D view of the controller's output surface y(u,v) = sum of rule numerators / sum of rule
    /// denominators over Bounds_U x Bounds_V. It was a DirectX view; here it draws with GDI+ into
    /// the panel it is given (panel2, which covers this control). Dragging with the mouse rotates.
    /// </summary>
    public class DXView : Control
    {
        /// <summary>
        /// Angles are in radians; with Rot_X at 0 the view is tilted by 0.6 radians, about 34
        /// degrees.
        /// </summary>
        private const float baseElevation = 0.6f;   // camera tilt and turn added to Rot_X and Rot_Z
        private const float baseAzimuth = -0.8f;

        private Panel panel;
        private FLCUData data;
        /// <summary>
        /// heights[i, j] is the output at the i-th U sample and j-th V sample; it is null when
        /// there is nothing to draw.
        /// </summary>
        private float[,] heights;
        /// <summary>
        /// Set by Build; they scale heights to -1..1 and pick the colours.
        /// </summary>
        private float minHeight, maxHeight;
        private int polygonCount = 25;
        private bool drawWire = true;
        private bool visibility = true;
        private bool canDraw;
        /// <summary>
        /// Non-null after Build failed; Render then shows only this text.
        /// </summary>
        private string error;
        private float rotX, rotY, rotZ;
        private float scaleX = 1, scaleY = 1, scaleZ = 1;
        private Point dragStart;
        /// <summary>
        /// Drags add to rotX and rotZ, the same fields that Rot_X and Rot_Z set.
        /// </summary>
        private bool dragging;

        public DXView(ref Panel panel)
        {
            Panel2 = panel;
        }

        /// <summary>The panel the surface is drawn on.</summary>
        public Panel Panel2
        {
            set
            {
                // Returns on the same panel, so its handlers are not added twice.
                if (panel == value)
                    return;
                if (panel != null)
                {
                    // Handlers come off the old panel, so it no longer draws or rotates this view.
                    panel.Paint -= panel_Paint;
                    panel.Resize -= panel_Resize;
                    panel.MouseDown -= panel_MouseDown;
                    panel.MouseMove -= panel_MouseMove;
                    panel.MouseUp -= panel_MouseUp;
                }
                panel = value;
                if (panel != null)
                {
                    panel.Paint += panel_Paint;
                    panel.Resize += panel_Resize;
                    panel.MouseDown += panel_MouseDown;
                    panel.MouseMove += panel_MouseMove;
                    panel.MouseUp += panel_MouseUp;
                }
            }
        }

        public FLCUData Data
        {
            // Each assignment recomputes the whole grid before repainting.
            set { data = value; Build(); Repaint(); }
        }

        /// <summary>Sample points per axis.</summary>
        public int PolygonCount
        {
            // Clamped to at least 2 because Build divides by n - 1; a value of 1 would divide by
            // zero.
            set { polygonCount = Math.Max(2, value); Build(); Repaint(); }
        }

        public bool DrawWire
        {
            set { drawWire = value; Repaint(); }
        }

        public float Rot_X { set { rotX = value; Repaint(); } }
        public float Rot_Y { set { rotY = value; Repaint(); } }
        public float Rot_Z { set { rotZ = value; Repaint(); } }
        public float Scale_X { set { scaleX = value; Repaint(); } }
        public float Scale_Y { set { scaleY = value; Repaint(); } }
        public float Scale_Z { set { scaleZ = value; Repaint(); } }

        public bool Visibility
        {
            set { visibility = value; Repaint(); }
        }

        /// <summary>True when the data define a surface: at least one rule whose functions exist.</summary>
        public bool CanDraw
        {
            // Overwritten by every Build.
            get { return canDraw; }
            set { canDraw = value; }
        }

        public bool DevicePresent
        {
            // True whenever a panel is attached.
            get { return panel != null; }
        }

        public void InitializeDevice()
        {
            if (panel == null)
            {
                MessageBox.Show(MainForm.GetLocalizedString("CannotUse3dGraphicDevice3dViewNotAvaible"));
                return;
            }
            try
            {
                // An exception from the rebuild or repaint shows a localized message instead of
                // propagating.
                ClearDevice();
            }
            catch
            {
                MessageBox.Show(MainForm.GetLocalizedString("CannotReinitialize3dDevice"));
            }
        }

        /// <summary>Rebuilds the surface from the stored data and shows the view again.</summary>
        public void ClearDevice()
        {
            Visible = true;
            Build();
            Repaint();
        }

        public void takeScreenshot(string file)
        {
            // Uses the panel's current size, at least 1 by 1 because a Bitmap cannot have zero
            // size, and the same Render as the screen; the file is written as BMP whatever its
            // extension.
            Size size = panel.ClientSize;
            using (Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    Render(g, bmp.Size);
                bmp.Save(file, ImageFormat.Bmp);
            }
        }

        private void Build()
        {
            // Clears the old result first, so any early return below leaves nothing to draw.
            heights = null;
            error = null;
            canDraw = false;
            if (data == null)
                return;
            try
            {
                // The data are drawable when at least one rule names U, V and Y functions that all
                // exist in their lists.
                foreach (ProductionRule rule in data.ProdRulesList)
                    if (Has(data.MsfList_U, rule.Uid) && Has(data.MsfList_V, rule.Vid) && Has(data.MsfList_Y, rule.Yid))
                        canDraw = true;
                if (!canDraw)
                    return;
                int n = polygonCount;
                heights = new float[n, n];
                minHeight = float.MaxValue;
                maxHeight = float.MinValue;
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                    {
                        // Samples cover each range including both ends. Bounds_U 0..10 with n 25
                        // gives u = 0, 0.4167, ..., 10 for i = 0..24.
                        float u = data.Bounds_U.Min + (data.Bounds_U.Max - data.Bounds_U.Min) * i / (n - 1);
                        float v = data.Bounds_V.Min + (data.Bounds_V.Max - data.Bounds_V.Min) * j / (n - 1);
                        float num = 0, den = 0;
                        foreach (ProductionRule rule in data.ProdRulesList)
                        {
                            num += rule.Numerator(u, v, data);
                            den += rule.Denominator(u, v, data);
                        }
                        // The output is the sum of numerators over the sum of denominators; where
                        // the denominators sum to 0 the output is taken as 0.
                        float y = den == 0 ? 0 : num / den;
                        heights[i, j] = y;
                        minHeight = Math.Min(minHeight, y);
                        maxHeight = Math.Max(maxHeight, y);
                    }
            }
            catch
            {
                // An exception from any rule call leaves no surface and a localized error for
                // Render to show.
                heights = null;
                canDraw = false;
                error = MainForm.GetLocalizedString("ErorInData");
            }
        }

        /// <summary>Whether a function of that id is in the list (functions print as their id).</summary>
        private static bool Has<T>(IEnumerable<T> list, string id)
        {
            // Items match when their ToString equals the id.
            foreach (T f in list)
                if (f.ToString() == id)
                    return true;
            return false;
        }

        private void Repaint()
        {
            if (panel != null)
                panel.Invalidate();
        }

        /// <summary>Draws the quads back to front, coloured by height, with their edges when DrawWire.</summary>
        private void Render(Graphics g, Size size)
        {
            g.Clear(Color.White);
            if (error != null)
            {
                g.DrawString(error, SystemFonts.DefaultFont, Brushes.Red, 5, 5);
                return;
            }
            // Hidden through Visibility or through the control's own Visible, which leaves only
            // the white background.
            if (!visibility || !Visible || heights == null)
                return;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                int n = heights.GetLength(0);
                // Zero for a flat surface; both uses below test for that and use a middle value
                // instead.
                float range = maxHeight - minHeight;
                // One model unit is the shorter side divided by 3.2; a 320 by 240 panel gives 75
                // pixels.
                float scale = Math.Min(size.Width, size.Height) / 3.2f;
                PointF centre = new PointF(size.Width / 2f, size.Height / 2f);
                float elevation = baseElevation + rotX, azimuth = baseAzimuth + rotZ;
                float ce = (float)Math.Cos(elevation), se = (float)Math.Sin(elevation);
                float ca = (float)Math.Cos(azimuth), sa = (float)Math.Sin(azimuth);
                float cy = (float)Math.Cos(rotY), sy = (float)Math.Sin(rotY);

                PointF[,] screen = new PointF[n, n];
                float[,] depth = new float[n, n];
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                    {
                        // model coordinates in -1..1, height 0 when the surface is flat
                        float x = (2f * i / (n - 1) - 1) * scaleX;
                        float y = (2f * j / (n - 1) - 1) * scaleY;
                        // Height is mapped from min..max to -1..1; with min 0 and max 10, a height
                        // of 5 gives z 0 before Scale_Z.
                        float z = (range == 0 ? 0 : 2 * (heights[i, j] - minHeight) / range - 1) * scaleZ;
                        // The rotations apply in turn: the azimuth about the vertical axis, Rot_Y
                        // about the new Y axis, then the elevation about X. y2 becomes the depth,
                        // and x2 and z2 the screen axes, with Z flipped because screen Y grows
                        // downward.
                        float x1 = x * ca - y * sa, y1 = x * sa + y * ca;
                        float x2 = x1 * cy + z * sy, z1 = -x1 * sy + z * cy;
                        float y2 = y1 * ce - z1 * se, z2 = y1 * se + z1 * ce;
                        screen[i, j] = new PointF(centre.X + x2 * scale, centre.Y - z2 * scale);
                        depth[i, j] = y2;
                    }

                // Each cell is keyed by the sum of its four corner depths, which orders cells the
                // same way as their mean depth.
                List<KeyValuePair<float, Point>> quads = new List<KeyValuePair<float, Point>>();
                for (int i = 0; i < n - 1; i++)
                    for (int j = 0; j < n - 1; j++)
                        quads.Add(new KeyValuePair<float, Point>(depth[i, j] + depth[i + 1, j] + depth[i + 1, j + 1] + depth[i, j + 1], new Point(i, j)));
                // Sorted by descending depth so the farthest cells are painted first.
                quads.Sort((a, b) => b.Key.CompareTo(a.Key));

                using (Pen wire = new Pen(Color.FromArgb(60, 60, 60)))
                    foreach (KeyValuePair<float, Point> q in quads)
                    {
                        int i = q.Value.X, j = q.Value.Y;
                        PointF[] poly = { screen[i, j], screen[i + 1, j], screen[i + 1, j + 1], screen[i, j + 1] };
                        // The cell's colour comes from the mean of its four corner heights, mapped
                        // to 0..1.
                        float h = (heights[i, j] + heights[i + 1, j] + heights[i + 1, j + 1] + heights[i, j + 1]) / 4;
                        using (Brush fill = new SolidBrush(HeightColor(range == 0 ? 0.5f : (h - minHeight) / range)))
                            g.FillPolygon(fill, poly);
                        if (drawWire)
                            g.DrawPolygon(wire, poly);
                    }
            }
            catch
            {
                // A drawing failure writes a localized red message at the top left.
                g.DrawString(MainForm.GetLocalizedString("ErrorWhenDrawing3dSurface"), SystemFonts.DefaultFont, Brushes.Red, 5, 5);
            }
        }

        /// <summary>Blue for the lowest output, through green, to red for the highest.</summary>
        private static Color HeightColor(float t)
        {
            // Clamps t, then blends in two linear halves: 0 is pure blue, 0.5 pure green and 1
            // pure red. t 0.25 gives (0, 127, 127) and t 0.75 gives (127, 127, 0).
            t = Math.Max(0, Math.Min(1, t));
            return t < 0.5f
                ? Color.FromArgb(0, (int)(510 * t), (int)(255 * (1 - 2 * t)))
                : Color.FromArgb((int)(510 * (t - 0.5f)), (int)(255 * (2 - 2 * t)), 0);
        }

        /// <summary>Rebuilds from the stored data (a rule may have been removed) and repaints.</summary>
        public override void Refresh()
        {
            // Build runs first so the panel's next paint uses the new heights.
            Build();
            Repaint();
            base.Refresh();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The drawing lives on the panel, not on this control, so a visibility change must
            // invalidate the panel.
            Repaint();
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            Render(e.Graphics, panel.ClientSize);
        }

        private void panel_Resize(object sender, EventArgs e)
        {
            Repaint();
        }

        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            dragging = true;
            dragStart = e.Location;
        }

        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!dragging)
                return;
            // Turns by 0.01 radians per pixel, so a drag of 100 pixels to the right turns by 1
            // radian; horizontal motion turns and vertical motion tilts. dragStart moves each
            // time, so each move adds only its own step.
            rotZ += (e.X - dragStart.X) * 0.01f;
            rotX += (e.Y - dragStart.Y) * 0.01f;
            dragStart = e.Location;
            Repaint();
        }

        private void panel_MouseUp(object sender, MouseEventArgs e)
        {
            dragging = false;
        }
    }
}
