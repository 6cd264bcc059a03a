/*
 * Edits a two-input, one-output fuzzy controller: trapezoidal membership functions (X1..X4) for
 * inputs U and V, singleton output functions for Y, and production rules that link a U id, a V id
 * and a Y id with a weight, all held in the FLCUData object `data`. The constructor finds the UI
 * translations and reads the command line, which sets the run context and the project path.
 * MainForm_Load then builds the grid columns, creates or loads a project, and only at the end
 * hooks DrawView to GDIView's drawing event. After that, the funcInterface panels, the grids and
 * mouse drags on GDIView all change the same lists in `data`. Each change refreshes the 2D graph
 * and hands `data` back to DXView for the 3D surface. Projects are read and written as XML with
 * XmlSerializer, and in the TELRETIA and SIMULINK contexts closing the form exports without
 * asking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace FuzzyGen
{
    public partial class MainForm : Form
    {
        #region Constants
        /// <summary>
        /// Polygon count given to DXView by the High menu item; the Low and Medium items use the
        /// next two constants, and Medium's 25 equals the PolygonCount set at design time, where
        /// Medium starts checked.
        /// </summary>
        private const int highPolygonCount = 40;
        private const int mediumPolygonCount = 25;
        private const int lowPolygonCount = 5;
        /// <summary>
        /// Upper limit on the count of U, V and Y membership functions, each list counted on its
        /// own; ruleAddButton_Click also uses it as the limit on production rules.
        /// </summary>
        private const int MaxMsfCount = 25;
        /// <summary>
        /// Pixel margin between the GDIView edges and the axes. Graph x is mapped as pixel = (x -
        /// min) * scaleX + axisOffset, and the baseline (membership 0) lies at GDIView.Height -
        /// axisOffset.
        /// </summary>
        private const int axisOffset = 25;
        /// <summary>
        /// Extra pixels below the top margin at which membership 1 is drawn: the "one" line sits at
        /// axisOffset + oneOffset = 35 px from the top.
        /// </summary>
        private const int oneOffset = 10;
        /// <summary>
        /// Selection radius used while a point is being dragged. It is wide enough that the dragged
        /// node stays selected even when the mouse runs well ahead of it.
        /// </summary>
        private const int dragSelectionRadius = 800;
        /// <summary>
        /// Value getMaxRules returns when no /nmax= argument is present.
        /// </summary>
        private const int defaultMaxRules = 100;
        #endregion
        #region Private Fields
        /// <summary>
        /// Backing field of IsDirty. Edits set it, and saving or loading clears it. The New, Load
        /// and Exit handlers read it to decide whether to ask about unsaved changes.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Set by MyView_MouseDown when the press lands near a node and cleared by MyView_MouseUp.
        /// While it is true, isNearPoint always answers true and MouseMove moves the node named by
        /// selectedPoint, which includes the output singleton (0).
        /// </summary>
        private bool movingPoint;         // movement flag for input membership function nodes 
        /// <summary>
        /// During a drag, MyView_MouseMove overwrites mouseX with the converted graph coordinate
        /// before snapping. The next mouse move stores the pixel position again.
        /// </summary>
        private float mouseX, mouseY;     // coordinates of mouse pointer inside the form 
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave; DrawView draws the green cross only while
        /// it is true.
        /// </summary>
        private bool mouseIn;
        /// <summary>
        /// Set from the Min of the bounds of the current tab by the tab change, the setMin
        /// handlers, createNew and loadFromXml.
        /// </summary>
        private float min;								// minimum of x coordinate in graph to which fits graphic area of form
        /// <summary>
        /// Pixels per graph unit along x. SetScaleMatrix recomputes it, and every pixel/coordinate
        /// conversion divides or multiplies by it.
        /// </summary>
        private float scaleX;               // current scale X
        /// <summary>
        /// The U or V function drawn in red with guides and open to dragging. It is null on the Y
        /// and rules tabs and after a load or createNew until a row is chosen.
        /// </summary>
        public MembershipFunction actualInput;   // pointer to membership function actually drawn
        /// <summary>
        /// The Y singleton highlighted and dragged on the output tab; it is cleared whenever an
        /// input tab becomes current.
        /// </summary>
        public OutputFunction actualOutput;
        /// <summary>
        /// Holds the membership function most recently created by addItem; newOutputFunction and
        /// newRule below play the same part for Y functions and rules.
        /// </summary>
        private MembershipFunction newBelongFunc;
        private OutputFunction newOutputFunction;
        private ProductionRule newRule;
        /// <summary>
        /// The whole project. loadFromXml replaces this reference with a freshly deserialized
        /// object, so the grids, the funcInterface panels and DXView are all pointed at the new
        /// instance there.
        /// </summary>
        private FLCUData data;
        /// <summary>
        /// The three rule-grid combo columns are created anew each time dataGridLoad_R runs. Their
        /// DataSource is one of the msfUstrings, msfVstrings or msfYstrings lists.
        /// </summary>
        private DataGridViewComboBoxColumn combo_U;
        private DataGridViewComboBoxColumn combo_V;
        private DataGridViewComboBoxColumn combo_Y;
        /// <summary>
        /// Static, so the static RefreshUILanguage and GetLocalizedString can reach it. The
        /// constructor creates it before InitializeComponent and before any localized string is
        /// requested.
        /// </summary>
        public static ComponentResourceManager resMgr;
        /// <summary>
        /// Set by the command-line parsers when an option has an empty or non-integer value, or
        /// when no file name is found. The constructor then stops reading the arguments.
        /// </summary>
        private bool err;
        /// <summary>
        /// Guards exitApp so that the export in the external contexts runs only once, even when the
        /// form is closed a second time.
        /// </summary>
        private bool exporting;
        private bool unreadableFile;      // the project file given at the start could not be read
        #endregion
        #region Public Properties
        /// <summary>
        /// True while the project has changes that were not saved.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
        /// <summary>
        /// Internal constant alias of RunContext.SIMULINK.
        /// </summary>
        internal const RunContext ContextSimulinkEnum = RunContext.SIMULINK;
        /// <summary>
        /// Static wrapper around the `context` field, which starts as RunContext.WIN. The
        /// constructor sets it from the command line, and MainForm_Load and exitApp branch on it.
        /// </summary>
        public static RunContext Context
        {
            get { return MainForm.context; }
            set { MainForm.context = value; }
        }
        #endregion
        #region ctors/dtors
        //Konstruktor formulare
        public MainForm(string[] args)
        {
            // Created before InitializeComponent, because the handlers wired there read `data`.
            data = new FLCUData();
          
            // checks available translations 
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                // A culture counts as translated when a folder named after it under the start-up
                // path holds FuzzyGen.resources.dll. For example, a "cs" folder containing that
                // DLL adds the "cs" culture.
                if (Directory.Exists(Application.StartupPath + @"\" + ci.Name)
                   && File.Exists(Application.StartupPath + @"\" + ci.Name + @"\FuzzyGen.resources.dll"))
                {
                    supportedLanguages.Add(ci);
                }
            }

            resMgr = new ComponentResourceManager(typeof(MainForm));

            // Builds all controls. The language button and DXView used below exist only after this
            // call.
            InitializeComponent();

            if (supportedLanguages.Count > 0)
            {
                // Keeps the current UI culture if it is one of the translated ones, otherwise
                // switches to the first culture found.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(supportedLanguages.Contains(Thread.CurrentThread.CurrentUICulture) ? Thread.CurrentThread.CurrentUICulture.Name : supportedLanguages[0].Name);
            }
            else
            {
                // With no translations there is nothing to switch to, so the language button is
                // hidden. That also keeps its click handler from taking a modulo by zero.
                this.toolStripSplitButton1.Visible = false;
            }
           
            // The button shows the name of the active UI culture.
            toolStripSplitButton1.Text = Thread.CurrentThread.CurrentUICulture.DisplayName;

            // Flag images are read from the project resources under the key "<culture name>-flag".
            ResourceManager rm = new ResourceManager("FuzzyGen.Properties.Resource", Assembly.GetExecutingAssembly());

            foreach (CultureInfo ci in supportedLanguages)
            {
            
                // A missing flag resource gives null here, and the menu item is then shown without
                // an image.
                Image img = rm.GetObject(ci.Name + "-flag") as Image;
                ToolStripMenuItem tsi = new ToolStripMenuItem(ci.DisplayName,
                  img,
                  new EventHandler(languageToolStripMenuItem_Click));
                // The LCID stored here is read back by languageToolStripMenuItem_Click to rebuild
                // the CultureInfo.
                tsi.Tag = ci.LCID;
                toolStripSplitButton1.DropDownItems.Add(tsi);
            }

            // DXView needs panel2; it is assigned again after construction because the DXView
            // constructor also received panel2 by ref.
            this.DXView.Panel2 = panel2;

            // Reapplies the form's resources in the culture chosen above, since
            // InitializeComponent applied them before the culture was set.
            RefreshUILanguage(this);

            // Get commandline arguments
            if (args.Length > 0)
            {
                // /fb= names the block type. With FLCU, /mmf= gives the MMF name and the first
                // argument without an option marker is the project file; /s selects SIMULINK,
                // otherwise TELRETIA applies. Any other block type runs in WIN with the given file.
                string blockType = getBlockType(args);
                // err is set here only when /fb= is given with an empty value. A missing /fb=
                // returns "" and falls into the default branch.
                if (!err)
                {
                    switch (blockType)
                    {
                        case "FLCU":
                            {
                                // Static name used later by data.writeMMF. When /mmf= is absent it
                                // becomes "FuzzyGen_MMF_0".
                                FLCUData.MMFileName = getMMFName(args);
                                if (err)
                                {
                                    // An early return leaves Context at its static start value,
                                    // WIN unless changed before.
                                    return;
                                }
                                // Example: for the arguments "/fb=FLCU /mmf=M1 proj.xml /s", the
                                // MMF name is "M1", the path is "proj.xml" and Context becomes
                                // SIMULINK.
                                commandLineFilePath = getFileName(args);
                                if (err)
                                {
                                    return;
                                }
                                if (isSimulink(args))
                                {
                                    Context = RunContext.SIMULINK;
                                }
                                else
                                {
                                    Context = RunContext.TELRETIA;
                                }
                                break;
                            }

                        default:
                            {
                                // Here err from getFileName is not checked, so with no file
                                // argument the path stays "" and MainForm_Load starts a new
                                // project.
                                commandLineFilePath = getFileName(args);
                                Context = RunContext.WIN;
                                break;
                            }
                    }
                }
            }
            else
            {
                //no cmd line arguments, run in win context
                Context = RunContext.WIN;
            }


        }
        #endregion
        #region Private fields
        /// <summary>
        /// -1 means no node is selected, 0 the output singleton, and 1 to 4 the input nodes X1 to
        /// X4. setCurrentCell uses 1 to 4 directly as grid column indices, because column 0 is Id
        /// and columns 1 to 4 are x1 to x4.
        /// </summary>
        private int selectedPoint = -1;			// flag for selecting points
        /// <summary>
        /// Passed as drawGuides for every Y singleton, so all output functions show their value
        /// label, not only the selected one.
        /// </summary>
        private bool drawText = true;         // draw texts of output function
        /// <summary>
        /// Mirrors the "Value snapping" menu check; snapValue returns the raw coordinate when it is
        /// false.
        /// </summary>
        private bool valueSnapping = true;
        /// <summary>
        /// Half-width in pixels of the square around a node in which a press selects it. MouseDown
        /// widens it for a drag, and MouseUp sets it back to this value.
        /// </summary>
        private int selectionZoneRadius = 10;  // radius in pix for mouse manipulations
        private bool drawCross = true;
        /// <summary>
        /// Right end of the visible x range, set together with min from the bounds of the current
        /// tab.
        /// </summary>
        private float max = 1f;						// maximum of x coordinate in graph to which fits graphic area of form
        #endregion
        #region Public Methods & Events
        //Refresh of graphical representation
        public void DrawView(System.Drawing.Graphics graphics)
        {
            // Called through GDIView's drawing event with the paint Graphics. Any exception ends
            // the frame quietly, because of the empty catch.
            try
            {

                // The axes are drawn even when the grids are locked.
                Axis(graphics);

                // While any grid is in lockEditMode, no functions or node highlights are drawn.
                // This is the same flag under which addItem refuses with the table-cell error
                // message.
                if (!dataGrid_U.lockEditMode && !dataGrid_V.lockEditMode && !dataGrid_Y.lockEditMode)
                {

                    // Tab indices: 0 is input U, 1 is input V, 2 is output Y and 3 is the rules
                    // tab. Every function of the tab is drawn blue at width 1, then the selected
                    // one is drawn red at width 2 with guides on top.
                    if (tabControl1.SelectedIndex == 0)
                    {
                        foreach (MembershipFunction func in data.MsfList_U)
                            DrawFunc(graphics, GDIView, 1, false, Color.Blue, func);

                        if (actualInput != null)
                            DrawFunc(graphics, GDIView, 2, true, Color.Red, actualInput);
                    }

                    if (tabControl1.SelectedIndex == 1)
                    {
                        foreach (MembershipFunction func in data.MsfList_V)
                            DrawFunc(graphics, GDIView, 1, false, Color.Blue, func);

                        if (actualInput != null)
                            DrawFunc(graphics, GDIView, 2, true, Color.Red, actualInput);
                    }

                    if (tabControl1.SelectedIndex == 2)
                    {
                        foreach (OutputFunction func in data.MsfList_Y)
                            DrawFunc(graphics, GDIView, 1, drawText, Color.Blue, func);

                        if (actualOutput != null)
                            DrawFunc(graphics, GDIView, 2, drawText, Color.Red, actualOutput);
                    }

                    if (actualInput != null)
                    {
                        // isNearPoint also sets selectedPoint, so the switch below knows which
                        // node the mouse is near. While dragging, the circle is left out.
                        if (isNearPoint() && !movingPoint)
                        {
                            PointF point = new PointF();

                            // Nodes X1 and X4 lie on the baseline (membership 0) and X2 and X3 on
                            // the one-line. CoordToPix maps any non-zero Y to the one-line.
                            switch (selectedPoint)
                            {
                                case 1: point.X = actualInput.X1;
                                    point.Y = 0;
                                    break;
                                case 2: point.X = actualInput.X2;
                                    point.Y = 1;
                                    break;
                                case 3: point.X = actualInput.X3;
                                    point.Y = 1;
                                    break;
                                case 4: point.X = actualInput.X4;
                                    point.Y = 0;
                                    break;
                            }

                            IsDirty = true;
                            // The east-west resize cursor tells the user that the node can be
                            // dragged sideways.
                            GDIView.Cursor = System.Windows.Forms.Cursors.SizeWE;
                            DrawPoint(graphics, Color.Red, CoordToPix(point));
                        }
                    }


                    // An output singleton only changes the cursor; no circle is drawn for it.
                    if (actualOutput != null)
                    {
                        if (isNearPoint() && !movingPoint)
                        {
                            GDIView.Cursor = System.Windows.Forms.Cursors.SizeWE;
                        }
                    }
                    // Back to the crosshair cursor when neither hovering nor dragging.
                    if (!isNearPoint() && !movingPoint)
                    {
                        GDIView.Cursor = System.Windows.Forms.Cursors.Cross;
                    }
                }
                // stats cross                
                if (mouseIn && drawCross)
                    DrawMouseCross(graphics);
            }
            catch (Exception exc) { };

        }
        #endregion
        #region Private Methods 
        //draw form axis
        private void Axis(Graphics graphics)
        {
            try
            {
                // Example for a 468 x 194 view: the y axis runs at x = 25 from y = 25 to 174, the
                // x axis at y = 169 from x = 20 to 443, and the dotted membership-1 line at y =
                // 35.
                Pen p = new Pen(Color.Black);
                graphics.DrawLine(p, axisOffset, axisOffset, axisOffset, GDIView.Height - axisOffset + 5);
                graphics.DrawLine(p, axisOffset - 5, GDIView.Height - axisOffset, GDIView.Width - axisOffset, GDIView.Height - axisOffset);
                p.Color = Color.LightGray;
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                graphics.DrawLine(p, axisOffset, (axisOffset + oneOffset), GDIView.Width - axisOffset, (axisOffset + oneOffset));
                p.Dispose();
            }
            catch (Exception exc) { };
        }

        //Draw mouse cross if mouse is situated in form draw area
        private void DrawMouseCross(Graphics graphics)
        {
            try
            {
                Pen p = new Pen(Color.LightGreen);
                // Green crosshair lines spanning the view with a 5 px inset at each end.
                graphics.DrawLine(p, mouseX, 5, mouseX, GDIView.Height - 5);
                graphics.DrawLine(p, 5, mouseY, GDIView.Width - 5, mouseY);
                int textWidth = 30;
                PointF point = new PointF(mouseX, mouseY);
                StringFormat stringFormat = new StringFormat();
                stringFormat.Trimming = StringTrimming.Character;
                Font font = new Font("Arial", 7);
                SolidBrush brush = new SolidBrush(Color.Black);

                // Negative x values get a 2 px wider label to make room for the minus sign.
                if (XpixToCoord(mouseX) < 0)
                {
                    textWidth = 32;
                }
                else
                {
                    textWidth = 30;
                }

                //numbers of coordinates shown in axes 
                if (mouseX < GDIView.Width - textWidth)
                    graphics.DrawString(XpixToCoord(mouseX).ToString(), font, brush, new RectangleF(mouseX, GDIView.Height - 12, textWidth, 10), stringFormat);
                else
                    graphics.DrawString(XpixToCoord(mouseX).ToString(), font, brush, new RectangleF(GDIView.Width - textWidth, GDIView.Height - 12, textWidth, 10), stringFormat);

                if (YpixToCoord(mouseY, GDIView) < 0)
                {
                    textWidth = 20;
                }
                else
                {
                    textWidth = 20;
                }

                // The y value label sits at the right edge and follows the mouse down to the
                // membership-1 line level measured from the bottom, Height - 35; below that it
                // stays pinned there.
                if (mouseY < GDIView.Height - axisOffset - oneOffset)
                    graphics.DrawString(YpixToCoord(mouseY, GDIView).ToString(), font, brush, new RectangleF(GDIView.Width - textWidth, mouseY, textWidth, 10), stringFormat);
                else
                    graphics.DrawString(YpixToCoord(mouseY, GDIView).ToString(), font, brush, new RectangleF(GDIView.Width - textWidth, GDIView.Height - axisOffset - oneOffset, textWidth, 10), stringFormat);
                p.Dispose();
            }
            catch (Exception exc) { };
        }

        //draw core point of output membership function
        private void DrawPoint(Graphics graphics, Color penColor, PointF point)
        {
            try
            {
                Pen p = new Pen(penColor, 1);
                // A 10 px circle centred on the point.
                graphics.DrawEllipse(p, point.X - 5, point.Y - 5, 10, 10);
                p.Dispose();
            }
            catch (Exception exc) { };
        }

        //draw input membership functions
        private void DrawFunc(Graphics graphics, PictureBox target, int penWidth, bool drawGuides, Color penColor, MembershipFunction func)
        {
            try
            {
                // Six points form a polyline from (min, 0) through the trapezoid to (max, 0), so
                // the flat zero segments reach across the whole visible range. Example with min 0,
                // max 1 and scaleX 418: X2 = 0.5 maps to pixel x 234.
                PointF[] p = { new PointF(min, 0), new PointF(func.X1, 0), new PointF(func.X2, 1), new PointF(func.X3, 1), new PointF(func.X4, 0), new PointF(max, 0) };
                for (int i = 0; i < 6; i++)
                    p[i] = CoordToPix(p[i]);

                Pen pen = new Pen(penColor, penWidth);
                // Dotted vertical guides under the top nodes X2 and X3, from the one-line down to
                // the baseline.
                if (drawGuides == true)
                {
                    pen.Color = Color.LightGray;
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    pen.Width = 1;
                    graphics.DrawLine(pen, p[2].X, (axisOffset + oneOffset), p[2].X, GDIView.Height - axisOffset);
                    graphics.DrawLine(pen, p[3].X, (axisOffset + oneOffset), p[3].X, GDIView.Height - axisOffset);
                }
                // Width, colour and dash style are restored after the guides so that the trapezoid
                // uses the caller's pen.
                pen.Width = penWidth;
                pen.Color = penColor;
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawLines(pen, p);

                // The values of X1 to X4 are written just below the x axis, each starting at the
                // pixel x of its own node.
                if (drawGuides)
                {
                    //draw x values of points X1 to X4
                    int textWidth = 30;
                    PointF point = new PointF(mouseX, mouseY);
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Trimming = StringTrimming.Character;
                    Font font = new Font("Arial", 7);
                    SolidBrush brush = new SolidBrush(Color.Black);
                    graphics.DrawString(func.X1.ToString(), font, brush, new RectangleF(p[1].X, GDIView.Height - axisOffset + 5, textWidth, 10), stringFormat);
                    graphics.DrawString(func.X2.ToString(), font, brush, new RectangleF(p[2].X, GDIView.Height - axisOffset + 5, textWidth, 10), stringFormat);
                    graphics.DrawString(func.X3.ToString(), font, brush, new RectangleF(p[3].X, GDIView.Height - axisOffset + 5, textWidth, 10), stringFormat);
                    graphics.DrawString(func.X4.ToString(), font, brush, new RectangleF(p[4].X, GDIView.Height - axisOffset + 5, textWidth, 10), stringFormat);
                    brush.Dispose();
                }
                pen.Dispose();
            }
            catch (Exception exc) { };
        }
        //draw output singleton functions to graph
        private void DrawFunc(Graphics graphics, PictureBox target, int penWidth, bool drawGuides, Color penColor, OutputFunction func)
        {
            try
            {
                // A singleton is drawn as a vertical line from the baseline to the one-line at
                // FunctionValue.
                PointF[] p = { new PointF(func.FunctionValue, 0), new PointF(func.FunctionValue, 1) };
                for (int i = 0; i < 2; i++)
                    p[i] = CoordToPix(p[i]);
                Pen pen = new Pen(penColor, penWidth);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                graphics.DrawLines(pen, p);

                if (drawGuides)
                {
                    //draw x value text
                    int textWidth = 30;
                    PointF point = new PointF(mouseX, mouseY);
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Trimming = StringTrimming.Character;
                    Font font = new Font("Arial", 7);
                    SolidBrush brush = new SolidBrush(Color.Black);
                    // The label goes below the axis at the singleton's x.
                    graphics.DrawString(func.FunctionValue.ToString(), font, brush, new RectangleF(p[1].X, GDIView.Height - axisOffset + 5, textWidth, 10), stringFormat);
                    brush.Dispose();
                }
                pen.Dispose();
            }
            catch (Exception exc) { };
        }
        //test if mouse is near output or input function points singleton functions
        private bool isNearPoint() //find out selected point of input/output memership function
        {
            // Reports whether the mouse is near a node of the selected input or output function
            // and, as a side effect, stores which node in selectedPoint.
            try
            {
                // While a grid is locked, control falls to the final return false.
                if (!dataGrid_U.lockEditMode && !dataGrid_V.lockEditMode && !dataGrid_Y.lockEditMode)
                {
                    // During a drag the answer stays true and selectedPoint keeps its value, so
                    // the drag is not lost when the pointer moves away from the node.
                    if (movingPoint == true)
                    {
                        return true;
                    }

                    // input MF
                    float X1, X2, X3, X4;

                    // Node positions are compared in pixels, not graph units.
                    if (actualInput != null)
                    {
                        X1 = XCoordToPix(actualInput.X1);
                        X2 = XCoordToPix(actualInput.X2);
                        X3 = XCoordToPix(actualInput.X3);
                        X4 = XCoordToPix(actualInput.X4);

                        // if the points are far enough apart, their selection zones don't overlap
                        if (Math.Abs(X2 - X3) >= 2 * selectionZoneRadius)
                        {
                            // Each test is a square of ±selectionZoneRadius around the node on the
                            // one-line (y = 35); X2 is tried before X3.
                            if (mouseX >= X2 - selectionZoneRadius && mouseX <= X2 + selectionZoneRadius && mouseY >= axisOffset + oneOffset - selectionZoneRadius && mouseY <= axisOffset + oneOffset + selectionZoneRadius)
                            { selectedPoint = 2; return true; }

                            if (mouseX >= X3 - selectionZoneRadius && mouseX <= X3 + selectionZoneRadius && mouseY >= axisOffset + oneOffset - selectionZoneRadius && mouseY <= axisOffset + oneOffset + selectionZoneRadius)
                            { selectedPoint = 3; return true; }
                        }
                        else
                        {
                            // When X2 and X3 are closer than 2 * radius, their squares would
                            // overlap. X2 is then only reachable from its left side and X3 only
                            // from its right. Example with X2 at 200 px and X3 at 210 px: x 195
                            // selects 2, x 215 selects 3, and x 205 selects neither.
                            if (mouseX >= X2 - selectionZoneRadius && mouseX < X2 && mouseY >= axisOffset + oneOffset - selectionZoneRadius && mouseY <= axisOffset + oneOffset + selectionZoneRadius)
                            { selectedPoint = 2; return true; }

                            if (mouseX <= X3 + selectionZoneRadius && mouseX > X3 && mouseY >= axisOffset + oneOffset - selectionZoneRadius && mouseY <= axisOffset + oneOffset + selectionZoneRadius)
                            { selectedPoint = 3; return true; }
                        }


                        // The same rule for X1 and X4, with the squares centred on the baseline at
                        // Height - axisOffset.
                        if (Math.Abs(X1 - X4) >= 2 * selectionZoneRadius)
                        {
                            if (mouseX >= X1 - selectionZoneRadius && mouseX <= X1 + selectionZoneRadius && mouseY >= GDIView.Height - axisOffset - selectionZoneRadius && mouseY <= GDIView.Height - axisOffset + selectionZoneRadius)
                            { selectedPoint = 1; return true; }

                            if (mouseX >= X4 - selectionZoneRadius && mouseX <= X4 + selectionZoneRadius && mouseY >= GDIView.Height - axisOffset - selectionZoneRadius && mouseY <= GDIView.Height - axisOffset + selectionZoneRadius)
                            { selectedPoint = 4; return true; }
                        }
                        else
                        {
                            if (mouseX >= X1 - selectionZoneRadius && mouseX < X1 && mouseY >= GDIView.Height - axisOffset - selectionZoneRadius && mouseY <= GDIView.Height - axisOffset + selectionZoneRadius)
                            { selectedPoint = 1; return true; }

                            if (mouseX <= X4 + selectionZoneRadius && mouseX > X4 && mouseY >= GDIView.Height - axisOffset - selectionZoneRadius && mouseY <= GDIView.Height - axisOffset + selectionZoneRadius)
                            { selectedPoint = 4; return true; }
                        }
                    }


                    float X;
                    if (actualOutput != null)
                    {
                        // For a singleton the zone is a vertical band of ±radius around its x,
                        // running from just above the one-line to just below the baseline.
                        X = XCoordToPix(actualOutput.FunctionValue);
                        if (mouseX >= X - selectionZoneRadius && mouseX <= X + selectionZoneRadius && mouseY <= GDIView.Height - axisOffset + selectionZoneRadius && mouseY >= axisOffset + oneOffset - selectionZoneRadius)
                        { selectedPoint = 0; return true; }
                    }
                    // Nothing is near, so any earlier selection is cleared.
                    selectedPoint = -1; return false;
                }
            }
            catch (Exception exc)
            {
                // On an exception the selection is cleared and false is returned.
                selectedPoint = -1;
                return false;
            }
            selectedPoint = -1; return false;
        }

        // set selected cell in grid to oversee selected MF
        private void setCurrentCell()
        {
            // Moves the grid's current cell to the column of the node being dragged in the current
            // row and repaints that cell, so the table shows the new value while dragging.
            try
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        dataGrid_U.CurrentCell = dataGrid_U[selectedPoint, dataGrid_U.CurrentCell.RowIndex];
                        dataGrid_U.UpdateCellValue(selectedPoint, dataGrid_U.CurrentCell.RowIndex);
                        break;
                    case 1:
                        dataGrid_V.CurrentCell = dataGrid_V[selectedPoint, dataGrid_V.CurrentCell.RowIndex];
                        dataGrid_V.UpdateCellValue(selectedPoint, dataGrid_V.CurrentCell.RowIndex);
                        break;
                    case 2:
                        // Output grids always use column 1, the "y" column bound to FunctionValue.
                        dataGrid_Y.CurrentCell = dataGrid_Y[1, dataGrid_Y.CurrentCell.RowIndex];
                        dataGrid_Y.UpdateCellValue(1, dataGrid_Y.CurrentCell.RowIndex);
                        break;
                }
            }
            catch (Exception exc) { };
        }

        /// <summary>
        /// When snapping is on, clamps a graph x to the bounds of the current tab and rounds it
        /// according to the span of the axis.
        /// </summary>
        private float snapValue(float coordinates)
        {
            try
            {
                float magnitudeOfAxis = 0;
                if (valueSnapping == false)
                    return coordinates;
                // The clamp uses the stored bounds of the variable shown on the current tab. On
                // the rules tab (default case) there is no clamp and the span is treated as 1.
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        magnitudeOfAxis = Math.Abs(data.Bounds_U.Max - data.Bounds_U.Min);
                        if (coordinates <= data.Bounds_U.Min)
                            return data.Bounds_U.Min;
                        if (coordinates >= data.Bounds_U.Max)
                            return data.Bounds_U.Max;
                        break;
                    case 1:
                        magnitudeOfAxis = Math.Abs(data.Bounds_V.Max - data.Bounds_V.Min);
                        if (coordinates <= data.Bounds_V.Min)
                            return data.Bounds_V.Min;
                        if (coordinates >= data.Bounds_V.Max)
                            return data.Bounds_V.Max;
                        break;
                    case 2:
                        magnitudeOfAxis = Math.Abs(data.Bounds_Y.Max - data.Bounds_Y.Min);
                        if (coordinates <= data.Bounds_Y.Min)
                            return data.Bounds_Y.Min;
                        if (coordinates >= data.Bounds_Y.Max)
                            return data.Bounds_Y.Max;
                        break;
                    default:
                        magnitudeOfAxis = 1;
                        break;
                }
                // A span of 4 or more rounds to whole numbers, a span above 1 and below 4 to one
                // decimal, otherwise to two. Examples: bounds 0..10 turn 3.46 into 3, bounds 0..2
                // turn 1.234 into 1.2, and bounds 0..1 turn 0.4567 into 0.46.
                if (magnitudeOfAxis >= 4)
                    return Convert.ToSingle(Math.Round(coordinates));
                else if (magnitudeOfAxis < 4 && magnitudeOfAxis > 1)
                    return Convert.ToSingle(Math.Round(coordinates, 1));
                else
                    return Convert.ToSingle(Math.Round(coordinates, 2));
            }
            catch (Exception exc) { return coordinates; }

        }
        private void MyView_MouseEnter(object sender, EventArgs e)
        {
            mouseIn = true;
        }
        private void MyView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The pixel position is stored on every move, since the crosshair and isNearPoint
                // read it.
                mouseX = e.X;
                mouseY = e.Y;

                // Nodes only move while a drag is active.
                if (movingPoint)
                {
                    IsDirty = true;
                    if (actualInput != null || actualOutput != null)
                    {
                        // A new position is accepted only when the mouse coordinate lies between
                        // the node's neighbours: X1 in [min, X2], X2 in [X1, X3], X3 in [X2, X4],
                        // X4 in [X3, max], and the singleton in [min, max]. Otherwise the node
                        // stays where it was.
                        switch (selectedPoint)
                        {
                            case 0:
                                if (XpixToCoord(mouseX) >= (min) && XpixToCoord(mouseX) <= max)
                                {
                                    mouseX = XpixToCoord(mouseX);
                                    actualOutput.FunctionValue = snapValue(mouseX);
                                    setCurrentCell();
                                }
                                break;
                            case 1:
                                if (XpixToCoord(mouseX) >= (min) && XpixToCoord(mouseX) <= actualInput.X2)
                                {
                                    mouseX = XpixToCoord(mouseX);
                                    actualInput.X1 = snapValue(mouseX);
                                    setCurrentCell();
                                }
                                break;
                            case 2:
                                if (XpixToCoord(mouseX) <= actualInput.X3 && XpixToCoord(mouseX) >= actualInput.X1)
                                {
                                    mouseX = XpixToCoord(mouseX);
                                    actualInput.X2 = snapValue(mouseX);
                                    setCurrentCell();
                                }
                                break;
                            case 3:
                                if (XpixToCoord(mouseX) <= actualInput.X4 && XpixToCoord(mouseX) >= actualInput.X2)
                                {
                                    mouseX = XpixToCoord(mouseX);
                                    actualInput.X3 = snapValue(mouseX);
                                    setCurrentCell();
                                }
                                break;
                            case 4:
                                if (XpixToCoord(mouseX) <= max && XpixToCoord(mouseX) >= actualInput.X3)
                                {
                                    mouseX = XpixToCoord(mouseX);
                                    actualInput.X4 = snapValue(mouseX);
                                    setCurrentCell();
                                }
                                break;
                        }
                        // DXView gets `data` again after each move so that the 3D view uses the
                        // changed values.
                        DXView.Data = data;
                    }
                }
            }
            catch (Exception exc) { };

            // Repaint after every move so the crosshair, labels and highlights follow the mouse.
            GDIView.Refresh();

        }


        private void MyView_MouseDown(object sender, MouseEventArgs e)
        {
            // isNearPoint picks selectedPoint. Only a press near a node starts a drag.
            if (isNearPoint())
            {
                // user takes a selected point
                movingPoint = true;
                IsDirty = true;
                // The crosshair is hidden during the drag and comes back on MouseUp.
                drawCross = false;
                // The zone is widened to dragSelectionRadius (800 px) for the drag and set back to 10 on
                // MouseUp.
                selectionZoneRadius = dragSelectionRadius;
                // The grid jumps to the cell of the grabbed node before the first move.
                setCurrentCell();
            }
        }


        private void MyView_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag, restores the radius of 10 px and the crosshair, and recomputes the
            // function ranges shown by all three funcInterface panels.
            if (movingPoint)
            {
                // end moving selected point
                movingPoint = false;
                drawCross = true;
                selectionZoneRadius = 10;
                funcRangeSet_U();
                funcRangeSet_V();
                funcRangeSet_Y();

            }
        }

        private void MyView_MouseLeave(object sender, EventArgs e)
        {
            // Clearing mouseIn and repainting removes the crosshair once the pointer has left.
            mouseIn = false;
            GDIView.Refresh();
        }
        //convert x coordinate from pix in draw area to graph
        private float XpixToCoord(float x)
        {
            try
            {
                // Inverse of XCoordToPix. Example with scaleX 418 and min 0: pixel 234 gives (234
                // - 25) / 418 = 0.5.
                x = (x - axisOffset) / scaleX + min;
                return x;
            }
            catch (Exception exc) { return 1; };
        }
        //convert y coordinate from pix in draw area to graph
        private float YpixToCoord(float y, PictureBox Sender)
        {
            try
            {
                // Maps the baseline (Height - 25) to 0 and the one-line (35 px from the top) to 1.
                // Example for a height of 194: y = 169 gives 0, and y = 102 gives 67 / 134 = 0.5.
                y = (Sender.Height - y - axisOffset) / (Sender.Height - 2 * axisOffset - oneOffset);
                return y;
            }
            catch (Exception exc) { return 1; };
        }
        //convert x coordinate from graph to pix in draw area
        private float XCoordToPix(float x)
        {
            try
            {
                // Graph x to pixel: (x - min) * scaleX + axisOffset.
                x = x * scaleX + axisOffset - (min * scaleX);
                return x;
            }
            catch (Exception exc) { return 1; };
        }
        //convert point from graph to pix in draw area
        private PointF CoordToPix(PointF point)
        {
            try
            {
                // Only x is scaled. y is snapped to one of two levels: 0 goes to the baseline and
                // every other value to the one-line.
                point.X = point.X * scaleX + axisOffset - (min * scaleX);
                if (point.Y == 0)
                    point.Y = GDIView.Height - axisOffset;
                else
                    point.Y = axisOffset + oneOffset;
                return point;
            }
            catch (Exception exc) { return point; };
        }
        private float SetScaleMatrix()
        {
            try
            {
                // Pixels per unit = (view width - two margins) / (max - min), times zoom. Example:
                // width 468 with range 0..1 gives 418. With max equal to min the float division
                // yields infinity or NaN, not an exception.
                scaleX = ((GDIView.Width - 2 * axisOffset) / (max - min) * zoom);
                scaleMatrix.Reset();
                scaleMatrix.Scale(scaleX, 1, System.Drawing.Drawing2D.MatrixOrder.Append);
                // Repaints so the graph uses the new scale at once.
                GDIView.Refresh();
                return scaleX;
            }
            catch (Exception exc) { return scaleX; };
        }

        float findxMaxU()
        {
            try
            {
                float xmax = float.MinValue;

                for (int i = 0; i < data.MsfList_U.Count; i++)
                {
                    xmax = data.MsfList_U[i].X4;
                }
                return xmax;
            }
            catch (Exception exc) { return 1; }
        }

        float findXMinU()
        {
            try
            {
                float xmin = float.MaxValue;

                for (int i = 0; i < data.MsfList_U.Count; i++)
                {
                    xmin = data.MsfList_U[i].X1;
                }
                return xmin;
            }
            catch (Exception exc) { return -1; }
        }
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With unsaved changes the user picks Yes, No or Cancel: No discards and starts anew,
            // Yes starts anew only if saveDlg succeeds, and Cancel does nothing.
            if (IsDirty == true)
            {
                String message = GetLocalizedString("NeedsToBeSaved");
                String caption = GetLocalizedString("UserWarning");
                MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
                DialogResult result;

                result = MessageBox.Show(message, caption, buttons);
                switch (result)
                {
                    case System.Windows.Forms.DialogResult.No:
                        createNew();
                        break;

                    case System.Windows.Forms.DialogResult.Yes:
                        if (saveDlg() == true)
                        {
                            createNew();
                        }
                        break;

                    case System.Windows.Forms.DialogResult.Cancel:
                        break;
                }
            }
            else
            {
                createNew();
            }
        }

        /// <summary>
        /// Same Yes/No/Cancel flow as New, but it ends in loadDlg.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsDirty == true)
            {
                String message = GetLocalizedString("NeedsToBeSaved");
                String caption = GetLocalizedString("UserWarning");
                MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
                DialogResult result;

                result = MessageBox.Show(message, caption, buttons);
                switch (result)
                {
                    case DialogResult.No:
                        loadDlg();
                        break;

                    case DialogResult.Yes:
                        if (saveDlg() == true)
                        {
                            loadDlg();
                        }
                        break;

                    case DialogResult.Cancel:
                        break;
                }
            }
            else
            {
                loadDlg();
            }
        }

        private void saveDigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Its boolean result is not needed here; saveDlg shows its own error message.
            saveDlg();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, so exitApp decides whether to save, export or cancel.
            Close();
        }

        /// <summary>
        /// The three quality items act as a radio group: the chosen one is checked, the other two
        /// are unchecked, and DXView gets the matching polygon count.
        /// </summary>
        private void mediumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediumToolStripMenuItem.Checked = true;
            highToolStripMenuItem.Checked = false;
            lowToolStripMenuItem.Checked = false;

            DXView.PolygonCount = mediumPolygonCount;
        }

        private void lowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediumToolStripMenuItem.Checked = false;
            highToolStripMenuItem.Checked = false;
            lowToolStripMenuItem.Checked = true;

            DXView.PolygonCount = lowPolygonCount;
        }

        private void highToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediumToolStripMenuItem.Checked = false;
            highToolStripMenuItem.Checked = true;
            lowToolStripMenuItem.Checked = false;

            DXView.PolygonCount = highPolygonCount;
        }

        private void drawWireframeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles both the menu check and DXView.DrawWire, keeping the two in step.
            if (drawWireframeToolStripMenuItem.Checked == true)
            {
                drawWireframeToolStripMenuItem.Checked = false;
                DXView.DrawWire = false;
            }
            else
            {
                drawWireframeToolStripMenuItem.Checked = true;
                DXView.DrawWire = true;
            }
        }

        private void resetCameraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the Z rotation is reset; the other rotations and the scales stay as they are.
            DXView.Rot_Z = 0;
        }

        private void reinitializeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Recreates the 3D device and then resets the Z rotation as Reset camera does.
            DXView.InitializeDevice();
            DXView.Rot_Z = 0;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main form waits until it is closed.
            Form box = new AboutBox();
            box.ShowDialog();
        }

        private void valueSnappingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles both the menu check and the valueSnapping flag that snapValue reads.
            if (valueSnappingToolStripMenuItem.Checked)
            {
                valueSnappingToolStripMenuItem.Checked = false;
                valueSnapping = false;
            }
            else
            {
                valueSnappingToolStripMenuItem.Checked = true;
                valueSnapping = true;
            }
        }

        private void takeScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A screenshot needs a DXView device and a surface that can be drawn; otherwise only a
            // message is shown.
            if (DXView.DevicePresent && DXView.CanDraw)
            {
                SaveFileDialog sfd = new SaveFileDialog();

                sfd.Filter = "bitmap files(*.bmp)|*.bmp|All files (*.*)|*.*";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;

                if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != null)
                {
                    try
                    {
                        // Any exception from the capture is turned into a message naming the
                        // chosen file.
                        DXView.takeScreenshot(sfd.FileName);
                    }
                    catch
                    {
                        MessageBox.Show(GetLocalizedString("CannotTakeScreenshotToFile") + sfd.FileName);
                    }
                }
            }
            else
            {
                MessageBox.Show(GetLocalizedString("DeviceNotPresentOrDataForSurfaceDefinitionNotComplete"));
            }
        }

        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the LCID stored by the constructor for this language item.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo((int)((ToolStripMenuItem)sender).Tag);
            toolStripSplitButton1.Text = Thread.CurrentThread.CurrentUICulture.DisplayName;
            RefreshUILanguage(this);
        }

        /// <summary>
        /// Deletes the function in the grid's current row from the given U or V list. It picks a
        /// new current function and refreshes the 3D view.
        /// </summary>
        private void delItem(MyDataGridView dg, BindingList<MembershipFunction> List)
        {
            try
            {
                // Marked dirty even when nothing ends up removed.
                IsDirty = true;
                if (!dg.lockEditMode)
                {
                    // Needs at least one function and a current cell; otherwise nothing is
                    // removed.
                    if (List.Count > 0 && dg.CurrentCell != null)
                    {
                        if (dg.Name == "dataGrid_U")
                        {
                            for (int i = 0; i < data.ProdRulesList.Count; i++)
                            {
                                // Rules that refer to the deleted id (read from column 0 of the
                                // current row) are removed: by Uid for the U grid and by Vid for
                                // the V grid. i is decreased after each RemoveAt so the rule that
                                // moved into slot i is checked too. Example: matches at 0 and 1
                                // give RemoveAt(0), i back to 0, and then the former rule 1 is
                                // removed.
                                if (dg[0, dg.CurrentCell.RowIndex].Value.ToString() == data.ProdRulesList[i].Uid)
                                {
                                    data.ProdRulesList.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                        if (dg.Name == "dataGrid_V")
                        {
                            for (int i = 0; i < data.ProdRulesList.Count; i++)
                            {
                                if (dg[0, dg.CurrentCell.RowIndex].Value.ToString() == data.ProdRulesList[i].Vid)
                                {
                                    data.ProdRulesList.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                        // The list is bound to the grid, so the row disappears from the table as
                        // well.
                        List.RemoveAt(dg.CurrentCell.RowIndex);
                        actualInput = null;
                        // After a deletion the first remaining function becomes current and
                        // selected.
                        if (List.Count > 0)
                        {
                            dg.CurrentCell = dg[0, 0];
                            actualInput = List[0];
                            dg.selectCell();
                        }
                    }
                }
                else
                {
                    // In lock mode the row is removed without touching the rules. The lock is then
                    // cleared and the 3D device emptied.
                    if (List.Count > 0 && dg.CurrentCell != null)
                        List.RemoveAt(dg.CurrentCell.RowIndex);
                    else
                    {
                        DXView.Visibility = false;
                    }
                    if (List.Count > 0)
                    {
                        dg.CurrentCell = dg[0, 0];
                        actualInput = List[0];
                        dg.selectCell();
                    }
                    dg.lockEditMode = false;
                    DXView.ClearDevice();

                }

                // With no functions left the 3D view is hidden.
                if (List.Count == 0)
                {
                    DXView.Visibility = false;
                }

                DXView.Data = data;
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Output counterpart of the previous method: removes the Y singleton in the current row
        /// and every rule whose Yid matches its id.
        /// </summary>
        private void delItem(MyDataGridView dg, BindingList<OutputFunction> List)
        {
            try
            {
                IsDirty = true;
                // The lock checked is dataGrid_Y's, the grid DelY passes in.
                if (!dataGrid_Y.lockEditMode)
                {

                    if (List.Count > 0 && dg.CurrentCell != null && dg.Rows.Count > 0)
                    {
                        for (int i = 0; i < data.ProdRulesList.Count; i++)
                        {
                            if (dg[0, dg.CurrentCell.RowIndex].Value.ToString() == data.ProdRulesList[i].Yid)
                            {
                                data.ProdRulesList.RemoveAt(i);
                                i--;
                            }
                        }
                        List.RemoveAt(dg.CurrentCell.RowIndex);
                        actualOutput = null;
                        if (List.Count > 0)
                        {
                            dg.CurrentCell = dg[0, 0];
                            dg.selectCell();
                            actualOutput = List[0];
                        }
                    }
                    else
                    {
                        // With no row to remove, the 3D view is hidden.
                        DXView.Visibility = false;
                    }
                }
                else
                {
                    if (List.Count > 0 && dg.CurrentCell != null)
                        List.RemoveAt(dg.CurrentCell.RowIndex);
                    else
                    {
                        DXView.Visibility = false;
                    }
                    if (List.Count > 0)
                    {
                        dg.CurrentCell = dg[0, 0];
                        actualOutput = List[0];
                        dg.selectCell();
                    }
                    dg.lockEditMode = false;
                    DXView.ClearDevice();

                }

                if (List.Count == 0)
                {
                    DXView.Visibility = false;
                }

                DXView.Data = data;

            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Appends a new function to the list behind the given grid, gives it an unused id, spans
        /// it over the variable's bounds, selects it and refreshes the rule combo choices.
        /// </summary>
        private void addItem(MyDataGridView dg)
        {
            try
            {
                IsDirty = true;
                // No new functions can be added while the grid is locked; a message is shown
                // instead.
                if (!dg.lockEditMode)
                {
                    Bounds ax;
                    string id;
                    bool idUnique = true;

                    if (dg.Name == "dataGrid_U")
                    {

                        ax = data.Bounds_U;
                        
                        // At MaxMsfCount (25) functions the add is refused with a message.
                        if (data.MsfList_U.Count >= MaxMsfCount)
                        {
                            MessageBox.Show(GetLocalizedString("ReachedMaximumAllowedCount"));
                            return;
                        }   

                        // Finds an unused id "msfU<n>". Each pass over the list bumps count_U for
                        // every id equal to the current candidate, and passes repeat until one
                        // finds no match. Example: with msfU1 and msfU2 present and count_U at 1,
                        // the first pass bumps to 2 and then to 3, the second pass finds no msfU3,
                        // so the id is msfU3.
                        do
                        {
                            idUnique = false;

                            foreach (MembershipFunction msf in data.MsfList_U)
                            {
                                if (msf.Id == "msfU" + count_U.ToString())
                                {
                                    idUnique = true;
                                    count_U++;
                                }
                            }

                        } while (idUnique == true);

                        // The new function starts as a triangle over the whole bounds with its
                        // peak in the middle: bounds 0..1 give X1 0, X2 0.5, X3 0.5, X4 1.
                        id = "msfU" + count_U.ToString();
                        //create new instance of MembershipFunction object 
                        newBelongFunc = new MembershipFunction(id, ax.Min, (ax.Max - ax.Min) / 2 + ax.Min, (ax.Max - ax.Min) / 2 + ax.Min, ax.Max);
                        //Add new object of MembershipFunction to list
                        data.MsfList_U.Add(newBelongFunc);

                        // set smallest and biggest values of function to X_axis boundaries
                        funcRangeSet_U();

                        // show and set current cell to new values
                        dg.CurrentCell = dataGrid_U[0, dataGrid_U.Rows.Count - 1];
                        // The new row is last in the grid, so its row index is also its index in
                        // MsfList_U.
                        actualInput = data.MsfList_U[dataGrid_U.CurrentCell.RowIndex];
                        SetScaleMatrix();
                        GDIView.Refresh();

                        // The rules grid is bound again to the rule list; this happens only for U.
                        dataGrid_R.DataSource = data.ProdRulesList;
                    }



                    if (dg.Name == "dataGrid_V")
                    {


                        ax = data.Bounds_V;
                        if (data.MsfList_V.Count >= MaxMsfCount)
                        {
                            MessageBox.Show(GetLocalizedString("ReachedMaximumAllowedCount"));
                            return;
                        }


                        do
                        {
                            idUnique = false;

                            foreach (MembershipFunction msf in data.MsfList_V)
                            {
                                if (msf.Id == "msfV" + count_V.ToString())
                                {
                                    idUnique = true;
                                    count_V++;
                                }
                            }

                        } while (idUnique == true);


                        // Same id search and triangle shape as for U, using count_V and Bounds_V.
                        id = "msfV" + count_V.ToString();
                        //create new instance of MembershipFunction object 
                        newBelongFunc = new MembershipFunction(id, ax.Min, (ax.Max - ax.Min) / 2 + ax.Min, (ax.Max - ax.Min) / 2 + ax.Min, ax.Max);
                        //Add new object of MembershipFunction to list
                        data.MsfList_V.Add(newBelongFunc);

                        // set smallest and biggest values of function to X_axis boundaries
                        funcRangeSet_V();

                        // show and set current cell to new values
                        dg.CurrentCell = dataGrid_V[0, dg.Rows.Count - 1];
                        actualInput = data.MsfList_V[dg.CurrentCell.RowIndex];
                        SetScaleMatrix();

                    }

                    if (dg.Name == "dataGrid_Y")
                    {

                        // starting positions of new memberships
                        ax = data.Bounds_Y;
                        if (data.MsfList_Y.Count >= MaxMsfCount)
                        {
                            MessageBox.Show(GetLocalizedString("ReachedMaximumAllowedCount"));
                            return;
                        }
                        do
                        {
                            idUnique = false;

                            foreach (OutputFunction msf in data.MsfList_Y)
                            {
                                if (msf.Id == "msfY" + count_Y.ToString())
                                {
                                    idUnique = true;
                                    count_Y++;
                                }
                            }

                        } while (idUnique == true);
                        // Output ids take the form "msfY<n>", with the same search loop. The
                        // singleton starts in the middle of the Y bounds, e.g. 0.5 for 0..1.
                        id = "msfY" + count_Y.ToString();
                        //create new instance of OutputFunction object 
                        newOutputFunction = new OutputFunction(id, (ax.Max - ax.Min) / 2 + ax.Min);
                        //Add new object of OutputFunction to list
                        data.MsfList_Y.Add(newOutputFunction);

                        // set smallest and biggest values of function to X_axis boundaries
                        funcRangeSet_Y();

                        // show and set current cell to new values
                        dg.CurrentCell = dg[0, dg.Rows.Count - 1];
                        // The new Y function becomes the current output.
                        actualOutput = data.MsfList_Y[dg.CurrentCell.RowIndex];
                        SetScaleMatrix();
                    }

                    // The new id is added to the rule combo choices, which also rebuilds the rules
                    // grid.
                    populateComboColumn(dg);
                }
                else
                {
                    MessageBox.Show(GetLocalizedString("ErrorInTableCellRepairItBeforeNextOperation"));
                }
            }
            catch (Exception exc) { };
        }
        #endregion

        #region DataGridView Events
        //after each cell is edited, DataGridView sets edited membership Function to memory class
        private void dataGrid_U_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // After an edit the combo choices are refreshed. Every rule whose Uid equals
            // dataGrid_U.historyId is then pointed at the Id now in the edited row, so renaming a
            // function keeps its rules linked.
            IsDirty = true;
            if (!dataGrid_U.lockEditMode)
            {
                populateComboColumn(dataGrid_U);
                string tempId = dataGrid_U.historyId;
                string newUId = dataGrid_U["Id", e.RowIndex].Value.ToString();
                foreach (ProductionRule rule in data.ProdRulesList)
                {
                    if (rule.Uid == tempId)
                    {
                        rule.Uid = newUId;
                    }
                }
                funcRangeSet_U();
                GDIView.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the id list for the variable behind the grid, rebinds its combo column and then
        /// rebuilds the whole rules grid.
        /// </summary>
        private void populateComboColumn(DataGridView sender)
        {
            try
            {
                // The grid is recognised by its Name, so the designer names must remain
                // dataGrid_U, dataGrid_V and dataGrid_Y.
                switch (sender.Name)
                {
                    case "dataGrid_U":
                        // The lists are cleared and refilled in place. dataGridLoad_R binds its
                        // new combo columns to these same list objects.
                        msfUstrings.Clear();
                        foreach (MembershipFunction x in data.MsfList_U)
                        {
                            msfUstrings.Add(x.Id);
                        }
                        combo_U.DataSource = msfUstrings;
                        combo_U.DataPropertyName = "Uid";
                        break;
                    case "dataGrid_V":
                        msfVstrings.Clear();
                        foreach (MembershipFunction y in data.MsfList_V)
                        {
                            msfVstrings.Add(y.Id);
                        }
                        combo_V.DataSource = msfVstrings;
                        combo_V.DataPropertyName = "Vid";
                        break;
                    case "dataGrid_Y":
                        msfYstrings.Clear();
                        foreach (OutputFunction z in data.MsfList_Y)
                        {
                            msfYstrings.Add(z.Id);
                        }

                        combo_Y.DataSource = msfYstrings;
                        combo_Y.DataPropertyName = "Yid";
                        break;
                }
                // If this runs before dataGridLoad_R has created the combo columns, the null combo
                // throws. The catch swallows it and the rules grid is not rebuilt.
                dataGridLoad_R();
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Binds an input grid to its list with fixed columns: Id and then x1 to x4. The order
        /// matters, because setCurrentCell uses node numbers 1 to 4 as column indices and the
        /// CellEndEdit handlers read the column named "Id".
        /// </summary>
        private void dataGridLoad(MyDataGridView myDG, BindingList<MembershipFunction> myMsf)
        {
            try
            {
                // MyDataGridView gets its own reference to `data`; the setMin and setMax handlers
                // pass it again after a bounds change.
                myDG.setData(data);
                myDG.SelectionMode = DataGridViewSelectionMode.CellSelect;
                myDG.MultiSelect = false;
                // Columns are not generated from the properties, so only the columns added here
                // appear.
                myDG.AutoGenerateColumns = false;
                myDG.DataSource = myMsf;

                DataGridViewTextBoxColumn txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "id";
                txt_Id.Name = "Id";
                txt_Id.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                txt_Id.MinimumWidth = 40;
                myDG.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "x1";
                txt_Id.Name = "x1";
                txt_Id.MinimumWidth = 40;
                myDG.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "x2";
                txt_Id.Name = "x2";
                txt_Id.MinimumWidth = 40;
                myDG.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "x3";
                txt_Id.Name = "x3";
                txt_Id.MinimumWidth = 40;
                myDG.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "x4";
                txt_Id.Name = "x4";
                txt_Id.MinimumWidth = 40;
                myDG.Columns.Add(txt_Id);
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// After binding completes, for example once a loaded list is assigned, the combo choices,
        /// graph and function range are refreshed to match.
        /// </summary>
        private void dataGridViewU_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            populateComboColumn(dataGrid_U);
            GDIView.Refresh();
            funcRangeSet_U();
        }

        private void dataGridView_U_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on a header has index -1 and is ignored. A cell click makes the function of
            // that row the selected input for the graph.
            if (data.MsfList_U.Count > 0 && e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                dataGrid_U.CurrentCell = dataGrid_U[e.ColumnIndex, e.RowIndex];
                actualInput = data.MsfList_U[dataGrid_U.CurrentCell.RowIndex];
                GDIView.Refresh();
            }
        }



        /// <summary>
        /// Binds the output grid with columns Id, y (FunctionValue), a and b. Column 1 is the one
        /// setCurrentCell updates during a drag.
        /// </summary>
        private void dataGridLoad_Y()
        {
            try
            {
                dataGrid_Y.setData(data);
                dataGrid_Y.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dataGrid_Y.MultiSelect = false;
                dataGrid_Y.AutoGenerateColumns = false;
                dataGrid_Y.DataSource = data.MsfList_Y;

                DataGridViewTextBoxColumn txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "id";
                txt_Id.Name = "Id";
                txt_Id.MinimumWidth = 100;
                dataGrid_Y.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "FunctionValue";
                txt_Id.Name = "y";
                dataGrid_Y.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "A";
                txt_Id.Name = "a";
                dataGrid_Y.Columns.Add(txt_Id);

                txt_Id = new DataGridViewTextBoxColumn();
                txt_Id.DataPropertyName = "B";
                txt_Id.Name = "b";
                dataGrid_Y.Columns.Add(txt_Id);
            }
            catch (Exception exc) { }
        }
        /// <summary>
        /// Drops all rule-grid columns and creates them again. Three combo columns show the U, V
        /// and Y ids bound to each rule's Uid, Vid and Yid, followed by a Weight text column.
        /// </summary>
        private void dataGridLoad_R()
        {
            // Clearing happens outside the try, so the old columns are gone even if the rebuild
            // fails.
            dataGrid_R.Columns.Clear();
            try
            {
                dataGrid_R.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dataGrid_R.MultiSelect = false;
                dataGrid_R.AutoGenerateColumns = false;
                dataGrid_R.DataSource = data.ProdRulesList;


                combo_U = new DataGridViewComboBoxColumn();
                combo_U.DataSource = msfUstrings;
                combo_U.DataPropertyName = "Uid";
                // Column names come from localized header strings, so they change with the UI
                // language.
                combo_U.Name = GetLocalizedString("input_U.HeaderText");
                combo_U.MinimumWidth = 60;
                combo_U.DropDownWidth = 120;
                combo_U.FlatStyle = FlatStyle.Flat;


                dataGrid_R.Columns.Add(combo_U);

                combo_V = new DataGridViewComboBoxColumn();
                combo_V.DataSource = msfVstrings;
                combo_V.DataPropertyName = "Vid";
                combo_V.Name = GetLocalizedString("input_V.HeaderText");
                combo_V.MinimumWidth = 60;
                combo_V.DropDownWidth = 120;
                combo_V.FlatStyle = FlatStyle.Flat;
                dataGrid_R.Columns.Add(combo_V);

                combo_Y = new DataGridViewComboBoxColumn();
                combo_Y.DataSource = msfYstrings;
                combo_Y.DataPropertyName = "Yid";
                combo_Y.Name = GetLocalizedString("output_Y.HeaderText");
                combo_Y.MinimumWidth = 60;
                combo_Y.DropDownWidth = 120;
                combo_Y.FlatStyle = FlatStyle.Flat;

                dataGrid_R.Columns.Add(combo_Y);

                DataGridViewTextBoxColumn txt_q = new DataGridViewTextBoxColumn();
                txt_q = new DataGridViewTextBoxColumn();
                txt_q.DataPropertyName = "Weight";
                txt_q.Name = GetLocalizedString("weight.HeaderText");
                dataGrid_R.Columns.Add(txt_q);

            }
            catch (Exception exc) { };
        }

        #region function panel events
        /// <summary>
        /// Finds the smallest X1 and the largest X4 over all U functions and hands them to the U
        /// panel; the panel gets null when the list is empty. Example: (0, .5, .5, 1) and (-2, 0,
        /// 1, 3) give Min -2 and Max 3.
        /// </summary>
        private void funcRangeSet_U()
        {
            try
            {
                if (data.MsfList_U.Count == 0)
                {
                    funcInterfaceU.functionBounds = null;
                    return;
                }
                else
                {
                    float Min = data.MsfList_U[0].X1;
                    float Max = data.MsfList_U[0].X4;
                    foreach (MembershipFunction msf in data.MsfList_U)
                    {
                        if (msf.X1 < Min)
                            Min = msf.X1;
                        if (msf.X4 > Max)
                            Max = msf.X4;
                    }
                    // An existing Bounds object is changed in place rather than replaced, so
                    // anything holding that reference sees the new values.
                    if (funcInterfaceU.functionBounds == null)
                        funcInterfaceU.functionBounds = new Bounds(Min, Max);
                    else
                    {
                        funcInterfaceU.functionBounds.Min = Min;
                        funcInterfaceU.functionBounds.Max = Max;
                    }
                    return;
                }
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Same calculation for the V functions and the V panel.
        /// </summary>
        private void funcRangeSet_V()
        {
            try
            {
                if (data.MsfList_V.Count == 0)
                {
                    funcInterfaceV.functionBounds = null;
                    return;
                }
                else
                {
                    float Min = data.MsfList_V[0].X1;
                    float Max = data.MsfList_V[0].X4;
                    foreach (MembershipFunction msf in data.MsfList_V)
                    {
                        if (msf.X1 < Min)
                            Min = msf.X1;
                        if (msf.X4 > Max)
                            Max = msf.X4;
                    }
                    if (funcInterfaceV.functionBounds == null)
                        funcInterfaceV.functionBounds = new Bounds(Min, Max);
                    else
                    {
                        funcInterfaceV.functionBounds.Min = Min;
                        funcInterfaceV.functionBounds.Max = Max;
                    }
                    return;
                }
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// For the Y singletons the range is the lowest and highest FunctionValue. The start values
        /// are the float extremes so the first singleton always replaces them. Example: 0.2 and 0.8
        /// give 0.2..0.8.
        /// </summary>
        private void funcRangeSet_Y()
        {
            try
            {
                if (data.MsfList_Y.Count == 0)
                {
                    funcInterfaceY.functionBounds = null;
                    return;
                }
                else
                {
                    float Min = float.MaxValue;
                    float Max = float.MinValue;
                    foreach (OutputFunction msf in data.MsfList_Y)
                    {
                        if (msf.FunctionValue < Min)
                            Min = msf.FunctionValue;
                        if (msf.FunctionValue > Max)
                            Max = msf.FunctionValue;
                    }
                    if (funcInterfaceY.functionBounds == null)
                    {
                        funcInterfaceY.functionBounds = new Bounds(Min, Max);
                    }
                    else
                    {
                        funcInterfaceY.functionBounds.Min = Min;
                        funcInterfaceY.functionBounds.Max = Max;
                    }
                    return;
                }
            }
            catch (Exception exc) { }
        }
        #endregion

        #region methods for membership functions modification


        /// <summary>
        /// Raised by the U panel: sets both the visible right end of the graph and the stored U
        /// bound, rescales, and hands `data` to the grid again.
        /// </summary>
        private void setMaxU(float x)
        {
            max = x; data.Bounds_U.Max = x;
            SetScaleMatrix(); dataGrid_U.setData(data);
        }

        /// <summary>
        /// Same for the left end: the graph's min and Bounds_U.Min change together.
        /// </summary>
        private void setMinU(float x)
        {
            min = x; data.Bounds_U.Min = x;
            SetScaleMatrix(); dataGrid_U.setData(data);
        }

        private void AddU()
        {
            addItem(dataGrid_U);
        }

        private void DelU()
        {
            delItem(dataGrid_U, data.MsfList_U);
        }
        #endregion
        /// <summary>
        /// V counterparts of the U bound handlers, writing Bounds_V.
        /// </summary>
        private void setMaxV(float x)
        {
            max = x; data.Bounds_V.Max = x;
            SetScaleMatrix(); dataGrid_V.setData(data);
        }

        private void setMinV(float x)
        {
            min = x; data.Bounds_V.Min = x;
            SetScaleMatrix(); dataGrid_V.setData(data);
        }

        private void AddV()
        {
            addItem(dataGrid_V);
        }
        private void DelV()
        {
            delItem(dataGrid_V, data.MsfList_V);
        }
        /// <summary>
        /// Clicking a V cell makes that row's function the selected input and repaints.
        /// </summary>
        private void dataGridView_V_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (data.MsfList_V.Count > 0 && e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                dataGrid_V.CurrentCell = dataGrid_V[e.ColumnIndex, e.RowIndex];
                actualInput = data.MsfList_V[dataGrid_V.CurrentCell.RowIndex];
                GDIView.Refresh();
            }
        }
        /// <summary>
        /// After the V binding completes, the combos, graph and V range are refreshed.
        /// </summary>
        private void dataGridViewV_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            populateComboColumn(dataGrid_V);
            GDIView.Refresh();
            funcRangeSet_V();
        }

        /// <summary>
        /// Renames rule references for V: every rule whose Vid equals dataGrid_V.historyId takes
        /// the Id now in the edited row.
        /// </summary>
        private void dataGrid_V_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            IsDirty = true;
            if (!dataGrid_V.lockEditMode)
            {
                populateComboColumn(dataGrid_V);
                string tempId = dataGrid_V.historyId;
                string newVId = dataGrid_V["Id", e.RowIndex].Value.ToString();
                foreach (ProductionRule rule in data.ProdRulesList)
                {
                    if (rule.Vid == tempId)
                    {
                        rule.Vid = newVId;
                    }
                }
                funcRangeSet_V();
                GDIView.Refresh();
            }
        }
        /// <summary>
        /// Y counterparts of the bound handlers, writing Bounds_Y.
        /// </summary>
        private void setMaxY(float x)
        {
            max = x; data.Bounds_Y.Max = x;
            SetScaleMatrix(); dataGrid_Y.setData(data);
        }

        private void setMinY(float x)
        {
            min = x; data.Bounds_Y.Min = x;
            SetScaleMatrix(); dataGrid_Y.setData(data);
        }

        private void AddY()
        {
            addItem(dataGrid_Y);
        }
        private void DelY()
        {
            delItem(dataGrid_Y, data.MsfList_Y);
        }

        /// <summary>
        /// Clicking a Y cell makes that row's singleton the selected output and repaints.
        /// </summary>
        private void dataGridViewY_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (data.MsfList_Y.Count > 0 && e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                dataGrid_Y.CurrentCell = dataGrid_Y[e.ColumnIndex, e.RowIndex];
                actualOutput = data.MsfList_Y[dataGrid_Y.CurrentCell.RowIndex];
                GDIView.Refresh();
            }
        }
        /// <summary>
        /// After the Y binding completes, the combos, graph and Y range are refreshed.
        /// </summary>
        private void dataGridViewY_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            populateComboColumn(dataGrid_Y);
            GDIView.Refresh();
            funcRangeSet_Y();
        }

        /// <summary>
        /// Same renaming for Yid. The new id is read from column 0, which holds Id in the Y grid.
        /// </summary>
        private void dataGrid_Y_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            IsDirty = true;
            if (!dataGrid_Y.lockEditMode)
            {
                populateComboColumn(dataGrid_Y);
                string tempId = dataGrid_Y.historyId;
                string newYId = dataGrid_Y[0, e.RowIndex].Value.ToString();
                foreach (ProductionRule rule in data.ProdRulesList)
                {
                    if (rule.Yid == tempId)
                    {
                        rule.Yid = newYId;
                    }
                }

                funcRangeSet_Y();
                GDIView.Refresh();
            }
        }

        private void ruleAddButton_Click(object sender, EventArgs e)
        {
            // Rules are capped at MaxMsfCount (25), the same limit as the function lists.
            if (data.ProdRulesList.Count >= MaxMsfCount)
            {
                MessageBox.Show(GetLocalizedString("ReachedMaximumAllowedCount"));
                return;
            }
            // No rules can be added while any function grid is locked.
            if (!dataGrid_U.lockEditMode && !dataGrid_V.lockEditMode && !dataGrid_Y.lockEditMode)
            {
                if (data.MsfList_U.Count > 0 && data.MsfList_V.Count > 0 && data.MsfList_Y.Count > 0)
                {
                    // A new rule links the first id of each combo list. These lists hold the ids
                    // as of the last populateComboColumn call.
                    newRule = new ProductionRule(msfUstrings[0].ToString(), msfVstrings[0].ToString(), msfYstrings[0].ToString());
                    data.ProdRulesList.Add(newRule);
                    DXView.Data = data;
                    // The device is initialized once. If one is present, the view is made visible
                    // and initialized again.
                    DXView.InitializeDevice();

                    if (DXView.DevicePresent)
                    {
                        DXView.Visibility = true;
                        DXView.InitializeDevice();
                    }
                    DXView.Invalidate();

                }
                else
                {
                    MessageBox.Show(GetLocalizedString("OneOrMoreMembershipFuncUVAndYMustBeDefinedToCreateNewRule"));
                }

            }
            else
            {
                MessageBox.Show(GetLocalizedString("ErrorInMembershipFunctionsDefinitionRepairIt"));
            }
        }

        private void ruleDelButton_Click(object sender, EventArgs e)
        {
            // Removes the rule in the row of the first selected cell, then moves the current cell
            // to the top row if any rules are left.
            if (data.ProdRulesList.Count > 0 && dataGrid_R.Rows.Count > 0)
            {
                data.ProdRulesList.RemoveAt(dataGrid_R.SelectedCells[0].RowIndex);
                if (data.ProdRulesList.Count > 0)
                {
                    dataGrid_R.CurrentCell = dataGrid_R[0, 0];
                }
            }
            DXView.Refresh();
            if (data.ProdRulesList.Count == 0)
            {
                // With no rules left the 3D view is hidden through Visible.
                DXView.Visible = false;
                DXView.Invalidate();
            }
        }

        private void dataGrid_R_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any rule edit marks the project dirty and hands `data` to the 3D view.
            IsDirty = true;
            DXView.Data = data;
        }

        /// <summary>
        /// With a DataError handler attached, DataGridView shows no default error dialog, so
        /// invalid cell values, such as a combo value missing from its list, pass without a
        /// message.
        /// </summary>
        private void dataGrid_R_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }



        #endregion

        #region GUI Events
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            // A new width changes the pixels per unit, so the scale is recomputed after resizing.
            SetScaleMatrix();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On a tab change, the selected function is taken from the current row of that tab's
            // grid and the graph range from that variable's bounds, then the graph is rescaled. An
            // empty list clears the selection.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    if (data.MsfList_U.Count != 0)
                    {
                        actualInput = data.MsfList_U[dataGrid_U.CurrentRow.Index];
                        actualOutput = null;
                        max = data.Bounds_U.Max;
                        min = data.Bounds_U.Min;
                        SetScaleMatrix();
                    }
                    else
                    {
                        actualInput = null;
                        actualOutput = null;
                    }
                    break;
                case 1:
                    if (data.MsfList_V.Count != 0)
                    {
                        actualInput = data.MsfList_V[dataGrid_V.CurrentRow.Index];
                        actualOutput = null;
                        max = data.Bounds_V.Max;
                        min = data.Bounds_V.Min;
                        SetScaleMatrix();
                    }
                    else
                    {
                        actualInput = null;
                        actualOutput = null;
                    }
                    break;
                case 2:
                    if (data.MsfList_Y.Count != 0)
                    {
                        actualOutput = data.MsfList_Y[dataGrid_Y.CurrentRow.Index];
                        actualInput = null;
                        max = data.Bounds_Y.Max;
                        min = data.Bounds_Y.Min; ;
                        SetScaleMatrix();
                    }
                    else
                    {
                        actualInput = null;
                        actualOutput = null;
                    }
                    break;
                // On the rules tab nothing is drawn as selected. The combo choices for all three
                // variables are refreshed; each call also rebuilds the rules grid.
                case 3:
                    actualInput = null;
                    actualOutput = null;
                    populateComboColumn(dataGrid_U);
                    populateComboColumn(dataGrid_V);
                    populateComboColumn(dataGrid_Y);
                    break;
            }
            GDIView.Refresh();
        }

        private void toolStripSplitButton1_Click(object sender, EventArgs e)
        {
            // A click on the arrow part opens the drop-down; only a click on the button part
            // cycles the language.
            if (toolStripSplitButton1.DropDownButtonPressed)
            {
                return;
            }
            else
            {
                int idx = 0;
                CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
                // The next language in the list, wrapping round. Example with 3 languages: index 2
                // moves to 0. A culture not in the list gives IndexOf -1, so the first language is
                // used.
                idx = (supportedLanguages.IndexOf(ci) + 1) % supportedLanguages.Count;
                Thread.CurrentThread.CurrentUICulture = supportedLanguages[idx];
                toolStripSplitButton1.Text = Thread.CurrentThread.CurrentUICulture.DisplayName;
                RefreshUILanguage(this);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Columns are built here, after InitializeComponent. The rules grid comes last, so the
            // combo columns exist before createNew refreshes them.
            dataGridLoad(dataGrid_U, data.MsfList_U);
            dataGridLoad(dataGrid_V, data.MsfList_V);
            dataGridLoad_Y();
            dataGridLoad_R();

            SetScaleMatrix();
            // The U and V panels show their bounds; createNew below sets all three panels.
            funcInterfaceU.setEditBoxValues(data.Bounds_U);
            funcInterfaceV.setEditBoxValues(data.Bounds_V);
            
            try
            {
                // The TELRETIA branch always loads from the command-line path. WIN loads it only when a
                // path was given.
                createNew();
                // Stays true when no file is loaded, so no error message is shown.
                bool loaded = true;
                if (Context == RunContext.TELRETIA)
                {
                    // In TELRETIA the Exit item is renamed to show that leaving also exports.
                    exitToolStripMenuItem.Text = GetLocalizedString("ExitAndExport");
                    loaded = loadFromXml(commandLineFilePath);
                }
                else
                {
                    if (commandLineFilePath != "")
                    {
                     
                        // SIMULINK and WIN take this branch: a file is loaded only when a path was
                        // given.
                        loaded = loadFromXml(commandLineFilePath);
                    }
                    else
                    {
                        createNew();
                    }
                }
                // A file that exists but cannot be read is reported, and the exit does not
                // overwrite it with the fresh project unless that project is changed.
                if (!loaded && File.Exists(commandLineFilePath))
                {
                    // This flag makes exitApp skip the XML write unless the project was changed
                    // after this point.
                    unreadableFile = true;
                    IsDirty = false;
                    MessageBox.Show(GetLocalizedString("DataFromFile") + commandLineFilePath + GetLocalizedString("IsntToBeNotValid"));
                }

            }
            catch
            {
                // Any exception during start-up loading ends in a message and a new project.
                MessageBox.Show(GetLocalizedString("ImportedFileNotFoundCreatingCleanProject"));
                createNew();
            }

            // DrawView is hooked only now, after the grids and data are ready, so earlier paints
            // do not call it.
            GDIView.drawing += new View.draw(DrawView);

        }

        #endregion
        #region file accroding functions
        private bool saveDlg()
        {
            // Writes `data` as XML to a file the user picks, after an overwrite prompt. It returns
            // true only when the file was written, and callers go ahead with New, Load or Exit
            // only then.
            SaveFileDialog odlg = new SaveFileDialog();
            odlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            odlg.FilterIndex = 1;
            odlg.RestoreDirectory = true;
            odlg.OverwritePrompt = true;


            if (odlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (odlg.FileName != null)
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(FLCUData));
                        StreamWriter writer = new StreamWriter(odlg.FileName);
                        serializer.Serialize(writer, data);
                        writer.Close();
                        // A successful save clears the dirty flag and shows the file name in the
                        // title.
                        IsDirty = false;
                        this.Text = "FuzzyGen - " + odlg.FileName;
                        return true;
                    }
                    catch (Exception exc)
                    {
                        // The message contains the full exception text after the file name.
                        MessageBox.Show(GetLocalizedString("ErrorCanTSaveTo") + odlg.FileName + exc.ToString());
                        return false;
                    }

                }
                else return false;
            }
            else return false;
        }

        private bool loadDlg()
        {
            // Lets the user pick an XML file and loads it. A file that cannot be read gives a
            // message and false.
            OpenFileDialog odlg = new OpenFileDialog();
            odlg.Filter = "XML (*.xml)|*.xml| All (*.*)|*.*";
            odlg.FilterIndex = 1;
            odlg.RestoreDirectory = true;

            if (odlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (odlg.FileName != null)
                {
                    if (loadFromXml(odlg.FileName))
                    {
                        this.Text = "FuzzyGen - " + odlg.FileName;
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(GetLocalizedString("DataFromFile") + odlg.FileName + GetLocalizedString("IsntToBeNotValid"));
                        return false;
                    }
                }
                else return false;
            }
            else return false;
        }

        private bool loadFromXml(string fileName)
        {
            try
            {
                // The current project is reset first, so a file that fails to read leaves a fresh
                // project rather than the old one.
                createNew();
                // Switching to tab 0 makes U the graphed variable; the range below is taken from
                // the U bounds to match.
                tabControl1.SelectedIndex = 0;
                XmlSerializer serializer = new XmlSerializer(typeof(FLCUData));
                FileStream stream = new FileStream(fileName, FileMode.Open);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are rejected and no external resources are resolved while reading the file.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                // `data` now refers to a new object, so every consumer below is pointed at it: the
                // grids, the panels and DXView.
                data = (FLCUData)serializer.Deserialize(XmlReader.Create(stream, settings));
                stream.Close();
                dataGrid_U.DataSource = data.MsfList_U;
                dataGrid_V.DataSource = data.MsfList_V;
                dataGrid_Y.DataSource = data.MsfList_Y;
                dataGrid_R.DataSource = data.ProdRulesList;
                funcInterfaceU.setEditBoxValues(data.Bounds_U);
                funcInterfaceV.setEditBoxValues(data.Bounds_V);
                funcInterfaceY.setEditBoxValues(data.Bounds_Y);
                dataGrid_U.lockEditMode = false;
                dataGrid_V.lockEditMode = false;
                dataGrid_Y.lockEditMode = false;
                max = data.Bounds_U.Max;
                min = data.Bounds_U.Min;
                SetScaleMatrix();
                // The id counters restart at 1; addItem's search skips ids already taken in the
                // loaded lists.
                count_U = 1;
                count_V = 1;
                count_Y = 1;
                IsDirty = false;
                actualInput = null;
                actualOutput = null;
                GDIView.Refresh();
                DXView.Data = data;
                // The old 3D content is cleared before the new data is shown.
                DXView.ClearDevice();
                DXView.Visibility = true;
                return true;
            }
            catch
            {
                // Any failure, whether opening, parsing or binding, is reported to the caller only
                // as false.
                return false;
            }

        }


        private void createNew()
        {

            // Passed as the event arguments of ruleAddButton_Click below.
            EventArgs e = null;
            try
            {
                Bounds initialBounds = new Bounds(0, 1);
                // The lists are cleared in place, so the grids stay bound to the same BindingList
                // objects.
                data.MsfList_U.Clear();
                data.MsfList_V.Clear();
                data.MsfList_Y.Clear();
                max = 1;
                min = 0;
                data.Bounds_U = initialBounds;
                data.Bounds_V = new Bounds(0, 1);
                data.Bounds_Y = new Bounds(0, 1);
                funcInterfaceU.setEditBoxValues(initialBounds);
                funcInterfaceY.setEditBoxValues(initialBounds);
                funcInterfaceV.setEditBoxValues(initialBounds);
                data.ProdRulesList.Clear();
                // Locks from earlier cell errors are dropped so that addItem below is allowed.
                dataGrid_U.lockEditMode = false;
                dataGrid_V.lockEditMode = false;
                dataGrid_Y.lockEditMode = false;
                count_U = 1;
                count_V = 1;
                count_Y = 1;
                IsDirty = false;
                SetScaleMatrix();
                actualInput = null;
                actualOutput = null;
                GDIView.Refresh();
                DXView.Visibility = true;
                DXView.Visibility = false;
                DXView.Data = data;
                // A new project starts with one U, one V and one Y function spanning 0..1, and one
                // rule linking them.
                addItem(dataGrid_U);
                addItem(dataGrid_V);
                addItem(dataGrid_Y);
                ruleAddButton_Click(ruleAddButton, e);
                // The title no longer names a file.
                this.Text = "FuzzyGen";
            }
            catch
            {

            }

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            exitApp(e);
        }

        private void exitApp(FormClosingEventArgs e)
        {
            // In the external contexts, closing writes the MMF definitions, saves the project to
            // the command-line path and exits without asking.
            if (Context == RunContext.TELRETIA || Context == RunContext.SIMULINK)
            {
                // Application.Exit below closes this form again (under Mono, from inside this
                // handler), so the export is written only once.
                if (exporting)
                    return;
                exporting = true;
                // write MMF definitions							
                data.writeMMF();
                
                // This if governs the whole try: the XML is written unless the start-up file was
                // unreadable and left unchanged.
                if (!unreadableFile || IsDirty)
                try
                {
                    // data are saved to xml layout
                    XmlSerializer serializer = new XmlSerializer(typeof(FLCUData));
                    StreamWriter writer = new StreamWriter(commandLineFilePath);
                    serializer.Serialize(writer, data);
                    writer.Close();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(GetLocalizedString("ErrorCanTSaveTo") + commandLineFilePath + exc.ToString());
                }


                // application ends
                Application.Exit();
            }
            else
            {
                // In WIN with unsaved changes: No closes without saving, Yes closes only if the
                // save succeeds, and Cancel keeps the form open.
                if (IsDirty == true)
                {

                    String message = GetLocalizedString("NeedsToBeSaved");
                    String caption = GetLocalizedString("UserWarning");
                    MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
                    DialogResult result;

                    result = MessageBox.Show(message, caption, buttons);
                    switch (result)
                    {
                        // latest changes are not saved and application ends
                        case System.Windows.Forms.DialogResult.No:
                            break;

                        // latest changes are saved and application ends
                        case System.Windows.Forms.DialogResult.Yes:
                            if (saveDlg() == true)
                            {
                            }
                            else
                            {
                                // A save that fails or is cancelled also stops the close.
                                e.Cancel = true;
                            }
                            break;

                        case System.Windows.Forms.DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
                else
                {
                    // user is asked if exit is desired
                    string message = GetLocalizedString("ExitConfirmQuestion");
                    // Without changes the user still confirms the exit; Cancel keeps the form
                    // open.
                    string caption = GetLocalizedString("UserWarning");
                    MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
                    DialogResult result;
                    result = MessageBox.Show(message, caption, buttons);
                    switch (result)
                    {
                        case DialogResult.OK:
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }

        #endregion
        #region Language Handling
        private char decimalCharacter = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
        /// <summary>
        /// Filled by the constructor with every culture that has a satellite resource DLL, in the
        /// order CultureInfo.GetCultures returns them. It is shared by the language menu and the
        /// cycling button.
        /// </summary>
        private List<CultureInfo> supportedLanguages = new List<CultureInfo>();

        /// <summary>
        /// Walks the control tree and reapplies resources for the current UI culture. Each object
        /// is looked up under its Name, so a renamed control loses its translation.
        /// </summary>
        public static void RefreshUILanguage(object o)
        {
            if (o is Form)
            {
                resMgr.ApplyResources(o, ((Form)o).Name);
                foreach (Control cnt in ((Form)o).Controls)
                    RefreshUILanguage(cnt);
            }
            if (o is SplitContainer)
            {
                // A SplitContainer's two panels are visited separately because their controls sit
                // in Panel1 and Panel2.
                resMgr.ApplyResources(o, ((SplitContainer)o).Name);
                foreach (Control cnt in ((SplitContainer)o).Panel1.Controls)
                    RefreshUILanguage(cnt);
                foreach (Control cnt in ((SplitContainer)o).Panel2.Controls)
                    RefreshUILanguage(cnt);
            }
            if (o is Panel)
            {
                // Children of a panel get their resources applied directly and are then visited in
                // turn.
                resMgr.ApplyResources(o, ((Panel)o).Name);
                foreach (Control cnt in ((Panel)o).Controls)
                {
                    resMgr.ApplyResources(cnt, cnt.Name);
                    RefreshUILanguage(cnt);
                }
                resMgr.ApplyResources(o, ((Control)o).Name);
                return;
            }
            // MenuStrip derives from ToolStrip, so it must be tested before the ToolStrip branch
            // to get the recursion into submenus.
            if (o is MenuStrip)
            {
                foreach (ToolStripMenuItem tsmi in ((MenuStrip)o).Items)
                {
                    resMgr.ApplyResources(tsmi, tsmi.Name);
                    RefreshUILanguage(tsmi);
                }
                resMgr.ApplyResources(o, ((Control)o).Name);
                return;
            }
            if (o is ToolStripMenuItem)
            {
                // Every drop-down item is localized, separators included, and nested submenus are
                // visited in turn.
                foreach (ToolStripItem tsb in ((ToolStripMenuItem)o).DropDownItems)
                {
                    resMgr.ApplyResources(tsb, tsb.Name);
                    RefreshUILanguage(tsb);
                }
                return;
            }
            if (o is ToolStrip)
            {
                // Other tool strips, such as the status strip, get their items localized without
                // recursion into them.
                foreach (ToolStripItem tsb in ((ToolStrip)o).Items)
                {
                    resMgr.ApplyResources(tsb, tsb.Name);
                }
                resMgr.ApplyResources(o, ((Control)o).Name);
                return;
            }
            if (o is ListView)
            {
                foreach (ListViewItem lvi in ((ListView)o).Items)
                {
                    resMgr.ApplyResources(lvi, lvi.Name);
                }
                foreach (ListViewGroup lvg in ((ListView)o).Groups)
                {
                    resMgr.ApplyResources(lvg, lvg.Name);
                }
                resMgr.ApplyResources(o, ((Control)o).Name);
                return;
            }
            if (o is DataGridView)
            {
                // Each grid column is localized under its Name.
                foreach (DataGridViewColumn dgvc in ((DataGridView)o).Columns)
                {
                    resMgr.ApplyResources(dgvc, dgvc.Name);
                }
                resMgr.ApplyResources(o, ((Control)o).Name);
                return;
            }
            if (o is PropertyGrid)
            {
                ((PropertyGrid)o).Refresh();
                return;
            }
            // Fallback for any other control: its children first, then the control itself.
            if (o is Control)
            {
                foreach (Control cnt in ((Control)o).Controls)
                    RefreshUILanguage(cnt);
                resMgr.ApplyResources(o, ((Control)o).Name);
            }
        }


        public static string GetLocalizedString(string s)
        {
            // Looks the key up in the MainForm resources for the current UI culture;
            // ResourceManager.GetString returns null when no resource has that key.
            return resMgr.GetString(s, Thread.CurrentThread.CurrentUICulture);
        }

        #endregion
        #region command line operations
        private string getBlockType(string[] args)
        {
            // The first argument containing "/fb=" decides. The value is the text between the
            // first and second '=', e.g. "/fb=FLCU" gives "FLCU".
            foreach (string name in args)
            {
                if (name.Contains("/fb="))
                {
                    string blockType = name.Split('=')[1];
                    if (blockType.Equals(""))
                    {
                        // An empty value sets err and returns "".
                        err = true;
                        break;
                    }
                    else
                    {
                        return blockType;
                    }

                }
            }

            // With no /fb= argument the block type is "", which the constructor treats as the
            // default case.
            return "";
        }

        private string getMMFName(string[] args)
        {
            foreach (string name in args)
            {
                // Same parsing as getBlockType, for "/mmf=".
                if (name.Contains("/mmf="))
                {
                    string mmfName = name.Split('=')[1];
                    if (mmfName.Equals(""))
                    {
                        err = true;
                        break;
                    }
                    else
                    {
                        return mmfName;
                    }

                }
            }
            // Returned when /mmf= is absent, and also after an empty value has set err.
            return "FuzzyGen_MMF_0";
        }

        /// <summary>
        /// Falls back to defaultMaxRules (100) when /nmax= is absent. A non-integer value sets err.
        /// </summary>
        private int getMaxRules(string[] args)
        {
            // The first "/nmax=" argument decides.
            foreach (string name in args)
            {
                if (name.Contains("/nmax="))
                {
                    string maxRules = name.Split('=')[1];
                    try
                    {
                        return int.Parse(maxRules);
                    }
                    catch (Exception exc)
                    {
                        err = true;
                        break;
                    }
                }
            }
            return defaultMaxRules;
        }

        /// <summary>
        /// Takes the first argument that is none of the switches /nmax=, /fb=, /mmf= and /s. If no
        /// argument is left, err is set and "" is returned.
        /// </summary>
        private string getFileName(string[] args)
        {
            // A switch is recognised by its prefix, except /s, which must match exactly. Example:
            // "/fb=FLCU", "/s", "proj.xml" gives "proj.xml".
            foreach (string name in args)
            {
                if (!name.StartsWith("/nmax")
                   && !name.StartsWith("/fb")
                   && !name.StartsWith("/mmf")
                   && name != "/s")
                    return name;
            }
            err = true;
            return "";
        }

        private static bool isSimulink(string[] args)
        {
            // Only the exact argument "/s" selects SIMULINK.
            foreach (string arg in args)
            {
                if (arg.Equals("/s"))
                    return true;
            }
            return false;
        }
        #endregion

    }
}
