using System;
using System.Windows.Forms;

namespace SFCEditor
{
    public abstract class Monitor : IDisposable
    {
        protected Monitor(ToolStrip toolStrip, GraphicsEngine engine, ChartData chart, string mmfPref)
        {
        }

        internal static bool OpenChart(MainForm mainForm, string mmf, ToolStrip toolStrip)
        {
            return false;
        }

        public virtual void Dispose()
        {
        }
    }

    public class Monitor_EATMT : Monitor
    {
        public Monitor_EATMT(ToolStrip toolStrip, GraphicsEngine engine, ChartData chart, string mmfPref)
            : base(toolStrip, engine, chart, mmfPref)
        {
        }
    }
}

namespace SFCEditor.Monitors
{
    public class Monitor_ATMT : Monitor
    {
        public Monitor_ATMT(ToolStrip toolStrip, GraphicsEngine engine, ChartData chart, string mmfPref)
            : base(toolStrip, engine, chart, mmfPref)
        {
        }
    }
}
