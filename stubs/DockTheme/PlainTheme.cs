// Stand-in for the DockPanelSuite theme packages (ThemeVS2003/2005/2012/2013/2015), which are not
// served: DockPanel shows no content without a theme. A plain theme written for this project from
// the library's abstract members: pane caption, tab strips, auto-hide strip and window, dock window
// and splitters. It also works around Mono's quirks (see the comments at AutoHideStrip and Strip).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            Factory f = new Factory();
            Extender.DockPaneCaptionFactory = f;
            Extender.DockPaneStripFactory = f;
            Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f;
            Extender.DockWindowFactory = f;
            Extender.DockPaneSplitterControlFactory = f;
            Extender.WindowSplitterControlFactory = f;
            // drag-to-dock only, which Mono never starts
            Extender.DockOutlineFactory = f;
            Extender.DockIndicatorFactory = f;
            Extender.PaneIndicatorFactory = f;
            Extender.PanelIndicatorFactory = f;
        }
    }

    internal class Factory : DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockWindowFactory,
        DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IWindowSplitterControlFactory,
        DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockIndicatorFactory,
        DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory
    {
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Strip(pane); }
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new AutoHideWindow(panel); }
        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new PlainDockWindow(dockPanel, dockState); }
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
        public SplitterBase CreateSplitterControl(ISplitterHost host) { return new WindowSplitter(host); }
        /// <summary>
        /// Returns null here and in the three indicator factories below. The library's stock themes
        /// return the outline and dock indicators drawn while a window is dragged to dock.
        /// </summary>
        public DockOutlineBase CreateDockOutline() { return null; }
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) { return null; }
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return null; }
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return null; }
    }

    internal static class Draw
    {
        internal static void Cross(Graphics g, Rectangle r, Color color)
        {
            using (Pen pen = new Pen(color, 1.5f))
            {
                g.DrawLine(pen, r.Left + 3, r.Top + 3, r.Right - 3, r.Bottom - 3);
                g.DrawLine(pen, r.Left + 3, r.Bottom - 3, r.Right - 3, r.Top + 3);
            }
        }

        internal static void Text(Graphics g, string text, Font font, Rectangle r, Color color)
        {
            TextRenderer.DrawText(g, text, font, r, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter
                | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
        }
    }

    /// <summary>Title bar of a tool-window pane: its caption, an auto-hide pin and a close cross.</summary>
    internal class Caption : DockPaneCaptionBase
    {
        public Caption(DockPane pane) : base(pane) { }

        private Rectangle CloseBox { get { return new Rectangle(Width - Height, 0, Height, Height); } }
        private Rectangle PinBox { get { return new Rectangle(Width - 2 * Height, 0, Height, Height); } }

        protected override int MeasureHeight() { return Font.Height + 6; }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, ClientRectangle);
            Draw.Text(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - 2 * Height - 4, Height), SystemColors.ControlLightLight);
            Draw.Cross(e.Graphics, CloseBox, SystemColors.ControlLightLight);
            Rectangle pin = PinBox;
            pin.Inflate(-4, -4);
            using (Pen pen = new Pen(SystemColors.ControlLightLight))
                if (DockPane.IsAutoHide)
                    e.Graphics.DrawRectangle(pen, pin.X, pin.Y + pin.Height / 3, pin.Width, pin.Height / 3);
                else
                    e.Graphics.DrawRectangle(pen, pin.X + pin.Width / 3, pin.Y, pin.Width / 3, pin.Height);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (CloseBox.Contains(e.Location))
                DockPane.CloseActiveContent();
            else if (PinBox.Contains(e.Location) && DockPane.ActiveContent != null)
                DockPane.ActiveContent.DockHandler.DockState = DockHelper.ToggleAutoHideState(DockPane.DockState);
        }

        protected override void OnRefreshChanges() { Invalidate(); }
    }

    /// <summary>Tab strip of a pane: document tabs with a close cross, or tool-window tabs when there are several.</summary>
    internal class Strip : DockPaneStripBase
    {
        private IDockContent shown;

        public Strip(DockPane pane) : base(pane) { }

        private bool IsDocument { get { return Appearance == DockPane.AppearanceStyle.Document; } }

        protected override int MeasureHeight()
        {
            return IsDocument || Tabs.Count > 1 ? Font.Height + 8 : 0;
        }

        private void Arrange()
        {
            int x = 2;
            foreach (Tab tab in Tabs)
            {
                int w = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 12 + (IsDocument ? Height : 0);
                tab.Rectangle = new Rectangle(x, 2, w, Height - 2);
                x += w + 1;
            }
        }

        private Rectangle CloseBox(Rectangle tab) { return new Rectangle(tab.Right - tab.Height, tab.Top, tab.Height, tab.Height); }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            Arrange();
            return tab.Rectangle ?? Rectangle.Empty;
        }

        protected override int HitTest(Point point)
        {
            Arrange();
            for (int i = 0; i < Tabs.Count; i++)
                if (Tabs[i].Rectangle.HasValue && Tabs[i].Rectangle.Value.Contains(point))
                    return i;
            return -1;
        }

        /// <summary>
        /// Only repaints. The library's own strips shift their tabs here so that the given one is
        /// in view. Arrange always lays tabs out from the left with no scrolling, so tabs beyond
        /// the right edge stay cut off.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content) { Invalidate(); }

        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Arrange();
            e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            foreach (Tab tab in Tabs)
            {
                Rectangle r = tab.Rectangle.Value;
                bool active = DockPane.ActiveContent == tab.Content;
                e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                Rectangle text = new Rectangle(r.X + 6, r.Y, r.Width - 6 - (IsDocument ? r.Height : 0), r.Height);
                Draw.Text(e.Graphics, tab.Content.DockHandler.TabText, Font, text, SystemColors.ControlText);
                if (IsDocument)
                    Draw.Cross(e.Graphics, CloseBox(r), SystemColors.ControlDarkDark);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int index = HitTest(e.Location);
            if (e.Button == MouseButtons.Left && IsDocument && index >= 0 && CloseBox(Tabs[index].Rectangle.Value).Contains(e.Location))
                TryCloseTab(index);
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
            // Mono has no focus hooks: ActiveDocument follows a tab click only after a layout of the
            // whole DockPanel.
            if (IsDocument && DockPane.ActiveContent != shown && DockPane.DockPanel != null)
            {
                shown = DockPane.ActiveContent;
                DockPane.DockPanel.SuspendLayout(true);
                DockPane.DockPanel.ResumeLayout(false, true);
            }
        }
    }

    /// <summary>The tabs of auto-hidden windows along the edges of the DockPanel.</summary>
    internal class AutoHideStrip : AutoHideStripBase
    {
        private static readonly DockState[] states = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };
        private readonly Dictionary<Tab, Rectangle> bounds = new Dictionary<Tab, Rectangle>();

        public AutoHideStrip(DockPanel panel) : base(panel)
        {
            // The strip spans the whole DockPanel and Mono ignores the Region that should make its
            // middle see-through, so it is kept behind the dock windows after every layout.
            panel.Layout += delegate { SendToBack(); };
        }

        protected override int MeasureHeight() { return Font.Height + 8; }

        private void Arrange()
        {
            bounds.Clear();
            foreach (DockState state in states)
            {
                Rectangle strip = GetTabStripRectangle(state);
                bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                int offset = 4;
                foreach (Pane pane in GetPanes(state))
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 12;
                        bounds[tab] = vertical ? new Rectangle(strip.X, strip.Y + offset, strip.Width, length)
                                               : new Rectangle(strip.X + offset, strip.Y, length, strip.Height);
                        offset += length + 4;
                    }
            }
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            Arrange();
            Rectangle r;
            return bounds.TryGetValue(tab, out r) ? r : Rectangle.Empty;
        }

        protected override IDockContent HitTest(Point point)
        {
            Arrange();
            foreach (KeyValuePair<Tab, Rectangle> t in bounds)
                if (t.Value.Contains(point))
                    return t.Key.Content;
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Arrange();
            e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            foreach (KeyValuePair<Tab, Rectangle> t in bounds)
            {
                Rectangle r = t.Value;
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                string text = t.Key.Content.DockHandler.TabText;
                if (r.Height > r.Width)
                {
                    GraphicsState saved = e.Graphics.Save();
                    e.Graphics.TranslateTransform(r.Right, r.Top);
                    e.Graphics.RotateTransform(90);
                    e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, 6, (r.Width - Font.Height) / 2);
                    e.Graphics.Restore(saved);
                }
                else
                    Draw.Text(e.Graphics, text, Font, new Rectangle(r.X + 6, r.Y, r.Width - 6, r.Height), SystemColors.ControlText);
            }
        }

        protected override void OnRefreshChanges() { Invalidate(); }
    }

    /// <summary>The window an auto-hidden pane slides out in, with its splitter on the inner edge.</summary>
    internal class AutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public AutoHideWindow(DockPanel panel) : base(panel) { }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            switch (DockState)
            {
                case DockState.DockLeftAutoHide: m_splitter.Dock = DockStyle.Right; break;
                case DockState.DockRightAutoHide: m_splitter.Dock = DockStyle.Left; break;
                case DockState.DockTopAutoHide: m_splitter.Dock = DockStyle.Bottom; break;
                case DockState.DockBottomAutoHide: m_splitter.Dock = DockStyle.Top; break;
            }
            if (ActivePane != null)
                ActivePane.Bounds = DisplayingRectangle;
            base.OnLayout(levent);
        }
    }

    internal class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
    }

    /// <summary>The splitter between a dock window and the rest of the DockPanel.</summary>
    internal class WindowSplitter : SplitterBase
    {
        private readonly ISplitterHost host;

        public WindowSplitter(ISplitterHost host) { this.host = host; }

        protected override int SplitterSize { get { return host.DockPanel.Theme.Measures.SplitterSize; } }

        protected override void StartDrag()
        {
            host.DockPanel.BeginDrag(host, ((Control)host).RectangleToScreen(Bounds));
        }
    }
}
