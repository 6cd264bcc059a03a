using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Rennofen.IO.FileMap;
using SFCEditor.Enumerators;

namespace SFCEditor
{
    /// <summary>
    /// Watches the automaton that the host runs. The host writes one length-prefixed string at
    /// offset 0 of the shared memory named by /mmf=:
    ///     chart path;n=t n=t ...
    /// with the number of each active step (the initial step is 0) and the seconds it has been
    /// active (invariant culture). The active steps are highlighted with their time; a step with
    /// a breakpoint pauses the monitor; a recorded trace can be stepped through.
    /// </summary>
    public abstract class Monitor : IDisposable
    {
        private const int period = 200;

        /// <summary>Raised with the parts of each text read from the shared memory.</summary>
        public event MffReadHandler MffRead;

        private readonly ToolStrip toolStrip;
        private readonly GraphicsEngine engine;
        private readonly ChartData chart;
        private readonly string mmfName;
        private readonly Timer timer = new Timer();
        private readonly List<string> trace = new List<string>();
        private readonly List<ToolStripItem> buttons = new List<ToolStripItem>();
        private ToolStripButton recordTSB, highlightTSB;
        private string last;
        private int position = -1;
        private MonitorState state = MonitorState.RUN;

        protected Monitor(ToolStrip toolStrip, GraphicsEngine engine, ChartData chart, string mmfPref)
        {
            this.toolStrip = toolStrip;
            this.engine = engine;
            this.chart = chart;
            this.mmfName = mmfPref;
            CreateButtons();
            MffRead += Show;
            timer.Interval = period;
            timer.Tick += delegate { Poll(); };
            timer.Start();
        }

        /// <summary>
        /// The number under which the host reports a step: 0 for the initial step, else the
        /// number its tag gives.
        /// </summary>
        protected virtual int StepNumber(Step s)
        {
            return s.InitialBlock ? 0 : STTableRow.ComputeStepNumber(s.Tag);
        }

        /// <summary>Reads the host's shared memory; null when it cannot be read.</summary>
        internal static string Read(string mmfName)
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.Open(MapAccess.FileMapRead, mmfName))
                    return new BinaryReader(mmf.MapView(MapAccess.FileMapRead, 0, 8192), Encoding.ASCII).ReadString();
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the chart named in the host's shared memory in a monitored document. False when
        /// the memory or the chart cannot be read.
        /// </summary>
        internal static bool OpenChart(MainForm mainForm, string mmfName, ToolStrip toolStrip)
        {
            string text = Read(mmfName);
            if (text == null)
                return false;
            string path = text.Split(';')[0];
            ChartData cd;
            try
            {
                cd = MainForm.ReadChart(path);
            }
            catch (Exception)
            {
                return false;
            }
            cd.Name = System.IO.Path.GetFileNameWithoutExtension(path);
            Doc doc = new Doc(cd, mmfName, toolStrip);
            doc.Show(mainForm.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            return doc.monitor != null;
        }

        /// <summary>Reads the host's state once and, while running, shows it.</summary>
        internal void Poll()
        {
            string text = Read(mmfName);
            if (text == null)
            {
                state = MonitorState.DISCONNECT;
                return;
            }
            if (state == MonitorState.DISCONNECT)
                state = MonitorState.RUN;
            if (state != MonitorState.RUN || text == last)
                return;
            last = text;
            if (recordTSB.Checked)
            {
                trace.Add(text);
                position = trace.Count - 1;
            }
            if (MffRead != null)
                MffRead(text.Split(';'));
        }

        /// <summary>Highlights the active steps of one state with their times.</summary>
        private void Show(string[] parts)
        {
            Dictionary<int, double> active = new Dictionary<int, double>();
            if (parts.Length > 1)
                foreach (string pair in parts[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] nt = pair.Split('=');
                    active[int.Parse(nt[0], CultureInfo.InvariantCulture)] = nt.Length > 1 ? double.Parse(nt[1], CultureInfo.InvariantCulture) : 0;
                }
            bool atBreak = false;
            foreach (Shape s in chart.ShapeList)
                if (s is Step)
                {
                    Step step = (Step)s;
                    double time;
                    bool on = active.TryGetValue(StepNumber(step), out time);
                    // see-through, so that the step and its time stay readable
                    step.HighLightColor = Color.FromArgb(120, Color.Red);
                    step.Highlight = on && highlightTSB.Checked;
                    step.TimeSpend = on ? time : 0;
                    if (on && step.MarkedAsBreak == 1)
                        atBreak = true;
                }
            engine.InvalidateCanvas(RectangleF.Empty);
            if (atBreak && state == MonitorState.RUN)
                state = MonitorState.BREAK;
        }

        internal void Run()
        {
            state = MonitorState.RUN;
            last = null;
        }

        internal void Pause()
        {
            state = MonitorState.PAUSE;
        }

        /// <summary>Moves through the recorded trace; the monitor pauses to show it.</summary>
        internal void Debug(DebugOperation operation)
        {
            if (trace.Count == 0)
                return;
            if (state == MonitorState.RUN)
                state = MonitorState.PAUSE;
            switch (operation)
            {
                case DebugOperation.STEP_BACK: position = Math.Max(0, position - 1); break;
                case DebugOperation.STEP_FORWARD: position = Math.Min(trace.Count - 1, position + 1); break;
                case DebugOperation.STEP_BEGIN: position = 0; break;
                case DebugOperation.STEP_END: position = trace.Count - 1; break;
            }
            Show(trace[position].Split(';'));
        }

        private List<Step> SelectedSteps
        {
            get
            {
                List<Step> steps = new List<Step>();
                foreach (Shape s in engine.selectedShapes)
                    if (s is Step)
                        steps.Add((Step)s);
                return steps;
            }
        }

        /// <summary>0 clears, 1 sets and 2 disables the breakpoints of the given steps.</summary>
        internal void MarkBreak(IEnumerable<Step> steps, int mark)
        {
            foreach (Step s in steps)
                s.MarkedAsBreak = mark;
            engine.InvalidateCanvas(RectangleF.Empty);
        }

        private IEnumerable<Step> Marked(int mark)
        {
            foreach (Shape s in chart.ShapeList)
                if (s is Step && ((Step)s).MarkedAsBreak == mark)
                    yield return (Step)s;
        }

        private ToolStripButton Button(string name, Image image, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(MainForm.GetLocalizableString("Monitor." + name) ?? name, image, click);
            b.Name = name;
            b.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return b;
        }

        private void CreateButtons()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            items.Add(Button("runTSB", Properties.Resources.control, delegate { Run(); }));
            items.Add(Button("pauseTSB", Properties.Resources.control_pause, delegate { Pause(); }));
            items.Add(new ToolStripSeparator());
            items.Add(Button("breakTSB", Properties.Resources.control_record, delegate { MarkBreak(SelectedSteps, 1); }));
            items.Add(Button("clearBreakTSB", Properties.Resources.control_record_del, delegate { MarkBreak(SelectedSteps, 0); }));
            items.Add(Button("clearAllTSB", Properties.Resources.control_record_delall, delegate { MarkBreak(new List<Step>(Marked(1)), 0); MarkBreak(new List<Step>(Marked(2)), 0); }));
            items.Add(Button("disableAllTSB", Properties.Resources.control_record_disall, delegate { MarkBreak(new List<Step>(Marked(1)), 2); }));
            items.Add(Button("enableAllTSB", Properties.Resources.control_record_enall, delegate { MarkBreak(new List<Step>(Marked(2)), 1); }));
            items.Add(new ToolStripSeparator());
            recordTSB = Button("traceTSB", Properties.Resources.trace, null);
            recordTSB.CheckOnClick = true;
            recordTSB.Checked = true;
            items.Add(recordTSB);
            items.Add(Button("beginTSB", Properties.Resources.arrow_stop_090, delegate { Debug(DebugOperation.STEP_BEGIN); }));
            items.Add(Button("backTSB", Properties.Resources.arrow_090, delegate { Debug(DebugOperation.STEP_BACK); }));
            items.Add(Button("forwardTSB", Properties.Resources.arrow_270, delegate { Debug(DebugOperation.STEP_FORWARD); }));
            items.Add(Button("endTSB", Properties.Resources.arrow_stop_270, delegate { Debug(DebugOperation.STEP_END); }));
            items.Add(new ToolStripSeparator());
            // A change of the highlighting shows on the next state read.
            highlightTSB = Button("highlightTSB", Properties.Resources.highlight_15x15, delegate { last = null; });
            highlightTSB.CheckOnClick = true;
            highlightTSB.Checked = true;
            items.Add(highlightTSB);
            buttons.AddRange(items);
            toolStrip.Items.AddRange(items.ToArray());
            toolStrip.Visible = true;
        }

        public virtual void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            foreach (ToolStripItem item in buttons)
            {
                toolStrip.Items.Remove(item);
                item.Dispose();
            }
        }
    }

    /// <summary>Monitor of an EATMT automaton (steps q1..q255 or qH.L).</summary>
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
    /// <summary>Monitor of an ATMT automaton (steps Q1..Q15).</summary>
    public class Monitor_ATMT : Monitor
    {
        public Monitor_ATMT(ToolStrip toolStrip, GraphicsEngine engine, ChartData chart, string mmfPref)
            : base(toolStrip, engine, chart, mmfPref)
        {
        }
    }
}
