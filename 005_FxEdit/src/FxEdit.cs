/*
 * Provides a WinForms control that lets the user edit a set of points in a ZedGraph plot and draws
 * an interpolated curve through them. The points and the drawing options live in the shared
 * FxData.Instance, whose concrete data and paint classes are chosen from the startup block type.
 * Startup arguments set the block type, the step, the point limit, the target name and an optional
 * file. Mouse handlers add, select and drag points through a small state machine kept in
 * Cusp.StatusPoint, and point-change events from the data call MakeInterpolation to rebuild the
 * curves. For the psmpc block a second curve samples the spline at fixed steps, and on close the
 * data is written back to the argument file and to the mmfName target.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


using System.ComponentModel;

using System.Reflection;

using System.Drawing.Drawing2D;

using FBeditor.Base;
using FBeditor.Base.Gui;

using ZedGraph;
using ICSharpCode.Core;

using FxEdit.Interpolations;
using MathNet.Numerics.Interpolation;

namespace FxEdit
{
	/// <summary>
	/// The curves built in MakeLines are bound to the Cusps lists of whichever FxData instance is
	/// current at that time, so MakeLines has to run again whenever FxData.Instance is replaced by
	/// another object.
	/// </summary>
	public class FxEdit : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip tltEditor;
        private ZedGraphControl zdgWorkspace;

        private Color colorCorrect = Color.White;
        private Color colorInCorrect = Color.FromArgb(240, 58, 55);

        /// <summary>
        /// Set by LoadSettings once a block type is recognised. OpenFile then requires an opened
        /// file to match the data and paint types chosen for that block.
        /// </summary>
        private bool startWithArg = false;
        /// <summary>
        /// True from the first drag move until mouse up. While it is set, MakeInterpolation only
        /// redraws if OnlineInterpolation is on, and the NMax warning is not shown.
        /// </summary>
        private bool _dragPoint = false;
        /// <summary>
        /// Keeps the NMax warning to one message. It is cleared when a point is added by
        /// double-click or a drag begins.
        /// </summary>
        private bool _warningRaised = false;
        /// <summary>
        /// filePath is where Save writes and the name the SaveAs dialog starts with. OpenFile
        /// replaces it with the opened path, and pathFromArg holds a startup argument that matched
        /// no key.
        /// </summary>
        private string blockType, mmfName, filePath = "points1.spf", pathFromArg = String.Empty;
        /// <summary>
        /// Index returned by FindNearestPoint for the curve it found. The mouse handlers read
        /// points of dragCurve through it.
        /// </summary>
        private int dragIndex;

        private MasterPane _masterPane;
		private LineItem _lniPoints;
        private LineItem _curveInter;
        private LineItem _curveInterPsmpc;
        private LineItem _selPoints;
        private CurveItem dragCurve;
        private PointF _location;
        /// <summary>
        /// Drag anchors. startPair is the grabbed point's own coordinates and startX/startY the
        /// last mouse position in scale units. Each move passes the previous position to MoveCusps
        /// and then stores the new one, so successive calls chain, for example 1.0 to 1.2 and then
        /// 1.2 to 1.5.
        /// </summary>
        private PointF startPt;
        private PointPair startPair;
        private double startX, startY;
        /// <summary>
        /// Step from the "ts=" argument. A value of 0 means none was given, and LoadSettings then
        /// falls back to the stored property.
        /// </summary>
        private double ts;

        public ToolStripStatusLabel tsslCount = new ToolStripStatusLabel();
        public ToolStripStatusLabel tsslCoor;

        /// <summary>
        /// Point limit from the "nmax=" argument. The default of -1 and any value of 0 or less
        /// leave the data's own NMax unchanged.
        /// </summary>
        private int _nMax=-1;
        /// <summary>
        /// Helper that fills a curve from a MathNet IInterpolation and the point arrays;
        /// MakeInterpolation hands every spline method's result to it.
        /// </summary>
        private Interpolations.Interpolation _interpolation = new Interpolations.Interpolation();

        /// <summary>
        /// Raised after a file is opened so that listeners can reload properties of the new FxData
        /// instance.
        /// </summary>
        public event EventHandler RefreshPropertiesEvent;
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null)) {
                components.Dispose();
			}
            if (disposing) {
                // The commands' events outlive the editor; a closed editor must not answer them.
                ResourceService.LanguageChanged -= this.FxEditSetLanguage;
                OpenCommand.openFileRequest -= OpenFile;
                SaveCommand.SaveFileRequest -= Save;
                SaveAsCommand.SaveAsFileRequest -= SaveAs;
            }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tltEditor = new System.Windows.Forms.ToolTip(this.components);
            this.zdgWorkspace = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            // 
            // zdgWorkspace
            // 
            this.zdgWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zdgWorkspace.IsEnableSelection = true;
            this.zdgWorkspace.Location = new System.Drawing.Point(0, 0);
            this.zdgWorkspace.Name = "zdgWorkspace";
            this.zdgWorkspace.ScrollGrace = 0D;
            this.zdgWorkspace.ScrollMaxX = 0D;
            this.zdgWorkspace.ScrollMaxY = 0D;
            this.zdgWorkspace.ScrollMaxY2 = 0D;
            this.zdgWorkspace.ScrollMinX = 0D;
            this.zdgWorkspace.ScrollMinY = 0D;
            this.zdgWorkspace.ScrollMinY2 = 0D;
            this.zdgWorkspace.Size = new System.Drawing.Size(640, 480);
            this.zdgWorkspace.TabIndex = 5;
            this.zdgWorkspace.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.zdgWorkspace_MouseDoubleClick);
            this.zdgWorkspace.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zdgWorkspace_MouseDownEvent);
            this.zdgWorkspace.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zdgWorkspace_MouseUpEvent);
            this.zdgWorkspace.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zdgWorkspace_MouseMoveEvent);
            // 
            // FxEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zdgWorkspace);
            this.Name = "FxEdit";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

        }
        #endregion 

        #region Constructor and Start-up settings

        public FxEdit()
        {
			// The order matters. SetWorkspaceZedGraph creates the pane and the interpolation
			// curves that LoadSettings, OpenFile and MakeInterpolation use. LoadSettings must run
			// before OpenFile so that startWithArg and the expected data types are already set.
			this.BackColor = Workbench.Instance.BackgroundPanelColor;
            ResourceService.RegisterStrings("FxEdit.Language.EditorResources", typeof(FxEdit).Assembly);

            FxData.NewInstance += FxData_NewInstance;
            // The direct call hooks the events of the data that exists now. The NewInstance
            // subscription covers instances made later.
            FxData_NewInstance(this, EventArgs.Empty);

            InitializeComponent();
            // zdgWorkspace je generovano designerem
            SetWorkspaceZedGraph();
            // ReadArgument fills blockType, ts, _nMax, mmfName and pathFromArg. With no arguments they
            // keep their defaults and LoadSettings returns early.
            if (Workbench.Arguments.Length != 0) ReadArgument(Workbench.Arguments);
            LoadSettings(); //naplni data        
            // Done after LoadSettings, so the opened file is compared with the block type's data
            // classes rather than simply taking their place.
            if (pathFromArg != String.Empty) this.OpenFile(pathFromArg);
            // Called with null arguments because the handler ignores them; it only writes the
            // localized info text into the status bar.
            FxEditSetLanguage(null, null);

            tsslCount.Image = ResourceService.GetBitmap("Icons_32x32_Sume");
            Workbench.StatusBar.Items.Add(tsslCount);

            tsslCoor = new ToolStripStatusLabel("Coordinates");
            tsslCoor.Image = ResourceService.GetBitmap("Icons_32x32_Graph");
            Workbench.StatusBar.Items.Add(tsslCoor);
            
            ResourceService.LanguageChanged += new EventHandler(this.FxEditSetLanguage);
            OpenCommand.openFileRequest += OpenFile;
            SaveCommand.SaveFileRequest += Save;
			SaveAsCommand.SaveAsFileRequest += SaveAs;
            // On close, results go back through pathFromArg and mmfName.
            Workbench.Instance.OnClose += Instance_OnClose;
        }

        #endregion
        #region Funkce na pozadi

        /// <summary>
		/// Zobrazeni a skryti hlavnich carek
		/// </summary>
        public void ShowHideRaster()
        {
			// PaneList[0] is the single pane added in SetWorkspaceZedGraph, since the list is
			// cleared before that pane is added.
			_masterPane.PaneList[0].XAxis.MajorGrid.IsVisible = FxData.Instance.DataPaint.ShowRaster;
			_masterPane.PaneList[0].YAxis.MajorGrid.IsVisible = FxData.Instance.DataPaint.ShowRaster;
            zdgWorkspace.Invalidate();
        }

		private void chbXFrom0_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void chbYFrom0_CheckedChanged(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Povoleni automatickeho roztazeni 
        /// </summary>
        public void EnableDisableAutoscaleX()
        {
            // Minimum and maximum follow one flag. When it is off, the current range stays fixed
            // until it is set again, and Invalidate only repaints with that range.
            zdgWorkspace.GraphPane.XAxis.Scale.MaxAuto = FxData.Instance.DataPaint.AxesXAuto;
			zdgWorkspace.GraphPane.XAxis.Scale.MinAuto = FxData.Instance.DataPaint.AxesXAuto;
			zdgWorkspace.Invalidate();
		}

		public void EnableDisableAutoscaleY()
        {
            zdgWorkspace.MasterPane[0].YAxis.Scale.MinAuto = FxData.Instance.DataPaint.AxesYAuto;
			zdgWorkspace.MasterPane[0].YAxis.Scale.MaxAuto = FxData.Instance.DataPaint.AxesYAuto;
			zdgWorkspace.Invalidate();
		}

        public void EnableDisableAntialiasing()
        {
            // Only the main interpolation curve follows this option. The psmpc sample curve keeps
            // the anti-aliasing set when it was created.
            _curveInter.Line.IsAntiAlias = FxData.Instance.DataPaint.Antialias;
            zdgWorkspace.Invalidate();
        }

		private void FxEditSetLanguage(object sender,EventArgs e)
		{
            SetTextInToolStrip(ResourceService.GetString("FxEdit.Info"));
        }

        /// <summary>
		/// Nastaveni podle typu bloku
		/// </summary>
        private void LoadSettings()
        {
            // blockType is already lowercased by ArgumentRecognition. A null or unknown value
            // reaches default and returns, so startWithArg stays false and the existing data is
            // kept.
            switch (blockType) {
                case "cndr":
                    FxData.Instance.MakeFxData(new CNDR.DataCuspCNDR(), new CNDR.DataPaintCNDR());
                    break;
                case "prgm":
                    FxData.Instance.MakeFxData(new PRGM.DataCuspPRGM(), new PRGM.DataPaintPRGM());
                    break;
                case "psmpc":
                    FxData.Instance.MakeFxData(new PSMPC.DataCuspPSMPC(), new PSMPC.DataPaintPSMPC());
                    // The "ts=" argument wins. Otherwise the stored property "FxEdit.PSMPC.TS" is
                    // used, with 0.1 when it is unset.
                    if (ts != 0)  ((PSMPC.DataPaintPSMPC)FxData.Instance.DataPaint).TS = ts; 
                    else ((PSMPC.DataPaintPSMPC)FxData.Instance.DataPaint).TS = PropertyService.Get<double>("FxEdit.PSMPC.TS", 0.1);
                    if (_nMax > 0) FxData.Instance.DataPoints.NMax = _nMax;
                    break;
                case "bis":
                case "bins":
                    FxData.Instance.MakeFxData(new BIS.DataPointsBis(), new BIS.DataPaintBis());
                    break;
                case "anls":
                    FxData.Instance.MakeFxData(new ANLS.DataPointsANLS(), new ANLS.DataPaintANLS());
                    break;
                case "Set":
                    break;
                default:
                    return;
			}
            // Reached by every recognised case, including "Set", which does not replace the data.
            startWithArg = true;
            // MakeFxData has just replaced the data lists, so the point curves must be bound to
            // the new Cusps and SelectedCusps.
            this.MakeLines(zdgWorkspace.GraphPane);
            // Applies the argument limit to whatever data is now current, for every recognised
            // block type.
            if (_nMax > 0) FxData.Instance.DataPoints.NMax = _nMax;
        }

        /// <summary>
        /// Zakladni nastaveni zobrazovani grafu
        /// </summary>
        private void SetWorkspaceZedGraph()
        {
            zdgWorkspace.ZoomEvent += new ZedGraphControl.ZoomEventHandler(zdgWorkspace_ZoomEvent);

            // A fresh pane replaces the designer's default one. Because PaneList is cleared below,
            // this pane becomes the only one and is what zdgWorkspace.GraphPane returns elsewhere.
            GraphPane gpWorkspace = new GraphPane();
            gpWorkspace.Legend.IsVisible = false;
            gpWorkspace.Title.IsVisible = false;
            gpWorkspace.XAxis.MajorGrid.IsVisible = true;
            gpWorkspace.YAxis.MajorGrid.IsVisible = true;
            gpWorkspace.XAxis.Title.FontSpec = new FontSpec("Arial", 12, Color.Black, true, false, false);
            gpWorkspace.XAxis.Title.Text = "x";
            gpWorkspace.YAxis.Title.FontSpec = new FontSpec("Arial", 12, Color.Black, true, false, false);
            gpWorkspace.YAxis.Title.Text = "y";
            gpWorkspace.XAxis.Scale.MaxAuto = true;
            gpWorkspace.XAxis.Scale.MinAuto = true;
            gpWorkspace.YAxis.Scale.MaxAuto = true;
            gpWorkspace.YAxis.Scale.MinAuto = true;

            _masterPane = zdgWorkspace.MasterPane;
            _masterPane.PaneList.Clear();
            _masterPane.Title.IsVisible = false;
            _masterPane.Title.FontSpec.Size = 12.0f;
            _masterPane.Margin.All = 5.0f;
            MakeLines(gpWorkspace);
            // Both interpolation curves start empty and are created only here. MakeInterpolation
            // clears and refills them in place rather than making new ones.
            _curveInter = gpWorkspace.AddCurve("Interpolation",
                                                      new PointPairList(), Color.Red, SymbolType.None);
            _curveInter.Line.IsAntiAlias = true;
            _curveInter.Line.IsOptimizedDraw = true;

            _curveInterPsmpc = gpWorkspace.AddCurve("Inter. Psmpc",
                                                      new PointPairList(), Color.Green, SymbolType.None);
            _curveInterPsmpc.Line.IsAntiAlias = true;
            _curveInterPsmpc.Line.IsOptimizedDraw = true;            
            // Keeps font sizes fixed when the control is resized instead of scaling them with the
            // pane.
            gpWorkspace.IsFontsScaled = false;
            _masterPane.Add(gpWorkspace);
            // Computes axis scales from the current data before the first paint.
            zdgWorkspace.AxisChange();
            using(Graphics g = CreateGraphics())
                _masterPane.SetLayout(g, PaneLayout.ExplicitCol12);

        }

        /// <summary>
        /// DataSourcePointList reads the X and Y properties by name from the bound lists when the
        /// plot asks for points. The curves therefore follow later changes to Cusps and
        /// SelectedCusps without being refilled.
        /// </summary>
        private void MakeLines(GraphPane gpWorkspace)
        {
            var pairsA = new DataSourcePointList();
            {
                pairsA.DataSource = FxData.Instance.DataPoints.Cusps;
                pairsA.XDataMember = "X";
                pairsA.YDataMember = "Y";
            }
            var pairsB = new DataSourcePointList();
            {
                pairsB.DataSource = FxData.Instance.DataPoints.SelectedCusps;
                pairsB.XDataMember = "X";
                pairsB.YDataMember = "Y";
            }
            _lniPoints = gpWorkspace.AddCurve("Points",
                                pairsA, Color.DeepSkyBlue, SymbolType.Plus);
            // Points are drawn as markers only; the connecting line comes from the interpolation
            // curve.
            _lniPoints.Line.IsVisible = false;
            
            _selPoints = gpWorkspace.AddCurve("Selected Points",
                                pairsB, Color.DarkOrange, SymbolType.Circle);
            _selPoints.Line.IsVisible = false;
            // Selected points get larger circles over the plus markers, so a selected point stays
            // visible around its ordinary marker.
            _selPoints.Symbol.Size = 12;
            _selPoints.Symbol.Border.IsAntiAlias = true;
        }

        #endregion Zakladni Nastaveni

        #region OpenSaveMenu
        void zdgWorkspace_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
        }

		private void OpenFile(string filePath)
        {
            // A null result leaves everything unchanged, and a result with any count other than
            // one object is ignored as well.
            object[] obj = OperationsIO.ReadData(new[]{typeof(FxData)}, filePath);

            if (obj == null) return;
            if (obj.Length == 1) {
                FxData fxData = (FxData)obj[0];
                if (startWithArg)
                {
                    // When started for a block, the file's data and paint classes must equal the
                    // current ones. Only then is the whole instance replaced, after clearing the
                    // old instance's points.
                    if (fxData.DataPaint.GetType() == FxData.Instance.DataPaint.GetType() && fxData.DataPoints.GetType() == FxData.Instance.DataPoints.GetType())
                    {
                        FxData.Instance.DataPoints.DeleteAllCusps();
                        FxData.Instance = fxData;
                    }
                    else
                    {
						DialogResult dr = MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.Error.BlockTypeError"),
                                                          ResourceService.GetString("Global.WarningText"),
                                                          MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                          // On Yes only the points are copied into the current data, so the
                          // block's data and paint classes and settings stay. On No the current
                          // points stay as they were.
                          if(dr == DialogResult.Yes) FxData.Instance.DataPoints.SetList(fxData.DataPoints.Cusps);
                    }
                }
                else
                {
                    // Without a block from the host the opened data becomes the editor's data.
                    FxData.Instance = fxData;
                }
                // Reached in every branch, including after No, so a later Save writes to the
                // opened file.
                this.filePath = filePath;
                RefreshPropertiesMethod();
                if(PointsPad.Instance != null) PointsPad.Instance.MakeBindings();
                if (zdgWorkspace != null)
                {
                    // FxData.Instance may now be a different object, so the curves are bound again
                    // and the interpolation is redrawn for the new points.
                    MakeLines(zdgWorkspace.GraphPane);
                    MakeInterpolation();
                }
            }
		}

        /// <summary>
		/// Save file as
		/// </summary>
		public void SaveAs()
		{
            using (SaveFileDialog dlg = new SaveFileDialog()) {
				// The dialog starts at the current filePath. On OK the chosen path is stored
				// before writing, so later Save calls go to it without asking.
				dlg.FileName = filePath;
                dlg.Filter   = "" + ResourceService.GetString("Editor.PointsFile")+" (*.spf)|*.spf";
    			dlg.FilterIndex = 1;
				dlg.RestoreDirectory = true;
				if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    filePath = dlg.FileName;
                    Type[] types = {typeof(FxData)};
					object[] objekty = {FxData.Instance};
                    OperationsIO.SafeObjects(types, objekty, filePath);
				}
			}
		}

        /// <summary>
		/// Save file
		/// </summary>
		public void Save()
		{
            // The default file in the application root is never written silently. Save falls
            // through to SaveAs so the user picks a name, and any other path is written directly
            // with a success or error message.
            if (filePath != FileUtility.ApplicationRootPath + "\\points1.spf") {
                Type[] types = {typeof(FxData)};
                object[] objekty = {FxData.Instance};
                bool result = OperationsIO.SafeObjects(types, objekty, filePath);
                if (result)
                {
                    MessageBox.Show(
                        Workbench.MainForm,
                        ResourceService.GetString(
                            "FileUtilityService.SavingSuccessful"),
                        ResourceService.GetString("Global.InfoText"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                        MessageBox.Show(
                            Workbench.MainForm,
                            ResourceService.GetString(
                                "FileUtilityService.ErrorWhileSaving"),
                            ResourceService.GetString("Global.ErrorText"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);   
            }
		    else
		    {
                SaveAs();
            }
        }

        #endregion

        #region Predani parametru

        /// <summary>
        /// Zpracuje parametr z filestartup, ze ktereho se spousti editor
        /// </summary>
        /// 
        private void ReadArgument(string[] args)
        {
            // Arguments are handled in order, so a later argument with the same key, or a later
            // plain path, overwrites an earlier one.
            foreach (string arg in args) {
                ArgumentRecognition(arg);
            }
        }

        /// <summary>
        /// Rozpozna parametry
        /// </summary>
        private void ArgumentRecognition(string arg)
        {
            // en-US forces a dot as the decimal separator, so "ts=0.05" gives 0.05 whatever the
            // system culture is.
            CultureInfo
                ci = new CultureInfo("en-US"); //z duvodu desetinne tecky v double.Parse misto desetinne carky
            try {
                // Keys match case-insensitively anywhere in the argument. The value is everything
                // after the first match. For example, "fb=PSMPC" gives blockType "psmpc".
                if (arg.ToLower().IndexOf("fb=") != -1)
                {
                    blockType = arg.Substring(arg.ToLower().IndexOf("fb=") + 3).ToLower();
                } 
                else if (arg.ToLower().IndexOf("nmax=") != -1)
                {
                    // For example, "nmax=200" gives 200. A value that is not a whole number
                    // throws, and the catch below reports it while _nMax keeps its previous value.
                    _nMax = Convert.ToInt32(arg.Substring(arg.ToLower().IndexOf("nmax=") + 5));
                } 
                else if (arg.ToLower().IndexOf("mmf=") != -1)
                {
                    // The name is taken as written, without lowercasing. It selects where
                    // Instance_OnClose sends the exported data.
                    mmfName = arg.Substring(arg.ToLower().IndexOf("mmf=") + 4);
                } 
                else if (arg.ToLower().IndexOf("ts=") != -1)
                {
                    ts = Double.Parse(arg.Substring(arg.ToLower().IndexOf("ts=") + 3), ci.NumberFormat);
                } 
                else
                {
                    // Any argument containing none of the keys is taken as a file to open; keys
                    // are tested in the order fb, nmax, mmf, ts.
                    pathFromArg = arg;
                }

            } catch (Exception ex) {
                // A parse error only shows the exception text. ReadArgument goes on with the
                // remaining arguments.
                MessageBox.Show(ex.ToString());
            }
        }

        private void SetTextInToolStrip(string text)
        {
            // Does nothing when the status bar has fewer than two items, and otherwise overwrites
            // the text of the second item.
            if (Workbench.StatusBar.Items.Count >= 2) {
                Workbench.StatusBar.Items[1].Text = text;
            }
        }

        #endregion Predani Parametru

        #region
        /// <summary>
        /// Refreshnuti grafu (vykresleni os x az y)
        /// </summary>
        public void RefreshArea()
        {
            System.Drawing.Graphics g;
            g = zdgWorkspace.CreateGraphics();
            // Recomputes the automatic range of the X axis and of every Y and Y2 axis from the
            // current curve data, then repaints.
            zdgWorkspace.GraphPane.XAxis.ResetAutoScale(zdgWorkspace.GraphPane, g);
            foreach (YAxis ya in zdgWorkspace.GraphPane.YAxisList) ya.ResetAutoScale(zdgWorkspace.GraphPane, g);
            foreach (Y2Axis y2a in zdgWorkspace.GraphPane.Y2AxisList) y2a.ResetAutoScale(zdgWorkspace.GraphPane, g);
            zdgWorkspace.Invalidate();
        }
		
        public void ZoomIn()
        {
            // A factor of 0.9 narrows the visible range to 90% around the control's centre. A
            // width of 100 becomes 90, and ZoomOut's 1.1 makes it 110.
            zdgWorkspace.ZoomPane(zdgWorkspace.GraphPane, 0.9, new PointF(zdgWorkspace.Width / 2f, zdgWorkspace.Height / 2f), false);
            zdgWorkspace.Invalidate();
        }

        public void ZoomOut()
        {
            zdgWorkspace.ZoomPane(zdgWorkspace.GraphPane, 1.1, new PointF(zdgWorkspace.Width / 2f, zdgWorkspace.Height / 2f), false);
            zdgWorkspace.Invalidate();
        }

        /// <summary>
        /// Provadi interpolaci
        /// </summary>
        public void MakeInterpolation()
        {
            IInterpolation iiMethod;
            // Both curves are cleared first. If interpolation is hidden, or a drag is running
            // without OnlineInterpolation, they stay empty until the next full call, which mouse
            // up makes.
            if (_curveInter != null) _curveInter.Clear();
            if (_curveInterPsmpc != null) _curveInterPsmpc.Clear();
            if (FxData.Instance.DataPaint.ShowInterpolation) {
                if(FxData.Instance.DataPaint.OnlineInterpolation || !_dragPoint)
                {
                    // The coordinates come in the order DataPoints keeps its cusps. All methods
                    // below pair x[i] with y[i].
                    double[] x = FxData.Instance.DataPoints.ArrayXCoor;
                    double[] y = FxData.Instance.DataPoints.ArrayYCoor;
                    try
                    {
                        switch (FxData.Instance.DataPaint.Interpolation)
                        {
                            case TypeOfInterpolation.CubicSpline:
                                if (FxData.Instance.DataPoints.Cusps.Count > 1)
                                {
                                    // Clamped spline. The slope at the first point is DX1 and at
                                    // the last point DXn.
                                    iiMethod = CubicSpline.InterpolateBoundaries(x, y,
																				  SplineBoundaryCondition.FirstDerivative, FxData.Instance.DataPaint.DX1,
																				  SplineBoundaryCondition.FirstDerivative, FxData.Instance.DataPaint.DXn);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
									// For psmpc data with a positive step, the spline is sampled
									// from the first cusp's X to the last cusp's X. With X from 0
									// to 1 and TS 0.25 that gives samples at 0, 0.25, 0.5, 0.75
									// and 1.
									if (FxData.Instance.DataPaint is PSMPC.DataPaintPSMPC && ((PSMPC.DataPaintPSMPC)FxData.Instance.DataPaint).TS > 0)
									{
										double ts = ((PSMPC.DataPaintPSMPC)FxData.Instance.DataPaint).TS;
										double xCoor = 0;
										double yCoor = 0;
										for (int i = 0; (FxData.Instance.DataPoints.Cusps[0].X + i * ts) <= FxData.Instance.DataPoints.Cusps[FxData.Instance.DataPoints.Cusps.Count - 1].X; i++)
										{
											xCoor = FxData.Instance.DataPoints.Cusps[0].X + i * ts;
											yCoor = iiMethod.Interpolate(xCoor);

                                            // Points are added while the count is below NMax, so
                                            // up to NMax samples are kept. NMax 100 keeps 100.
                                            if (_curveInterPsmpc.NPts < FxData.Instance.DataPoints.NMax)
											{
                                                _curveInterPsmpc.AddPoint(xCoor, yCoor);
											} else if (!_dragPoint && !_warningRaised && ((PSMPC.DataPaintPSMPC) FxData.Instance.DataPaint).ReiseWarning)
											{
											    _warningRaised = true;
											    MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.Warning.AlotOfPoints"),
											        ResourceService.GetString("Global.WarningText"),
											        MessageBoxButtons.OK, MessageBoxIcon.Warning);
											    break;
											}
										}
									}
                                }
                                break;
                            case TypeOfInterpolation.Polynomial:
                                if (FxData.Instance.DataPoints.Cusps.Count > 1)
                                {
                                    iiMethod = MathNet.Numerics.Interpolate.Polynomial(x, y);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                }
                                break;
                            case TypeOfInterpolation.Rational:
                                if (FxData.Instance.DataPoints.Cusps.Count > 1)
                                {
                                    iiMethod = MathNet.Numerics.Interpolate.RationalWithPoles(x, y);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                }
                                break;
                            // Step curve: each point's Y is held until the next point's X. Points
                            // (0,1), (2,3) and (5,0) give (0,1), (2,1), (2,3), (5,3) and (5,0).
                            case TypeOfInterpolation.Binary:
                                if (FxData.Instance.DataPoints.Cusps.Count > 0)
                                {
                                    for (int i = 0; i < FxData.Instance.DataPoints.Cusps.Count - 1; i++)
                                    {
                                        _curveInter.AddPoint(FxData.Instance.DataPoints.Cusps[i].X,
                                            FxData.Instance.DataPoints.Cusps[i].Y);
                                        _curveInter.AddPoint(FxData.Instance.DataPoints.Cusps[i + 1].X,
                                            FxData.Instance.DataPoints.Cusps[i].Y);
                                    }
                                    _curveInter.AddPoint(FxData.Instance.DataPoints.Cusps[FxData.Instance.DataPoints.Cusps.Count - 1].X,
                                      FxData.Instance.DataPoints.Cusps[FxData.Instance.DataPoints.Cusps.Count - 1].Y);
                                }
                                break;
                            case TypeOfInterpolation.AkimaSpline:
                                // Unlike the cases above there is no point-count check here. An
                                // exception raised for too few points is logged by the catch
                                // below.
                                iiMethod = CubicSpline.InterpolateAkima(x, y);
                                _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                break;
                            case TypeOfInterpolation.LinearSpline:
                                iiMethod = LinearSpline.Interpolate(x, y);
                                _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                break;
                            // Only the first and last x are passed, as the interval ends. The y
                            // values are handed over without their own x positions.
                            case TypeOfInterpolation.ChebyshevFirstKind:
                                if (x.Length > 1)
                                {
                                    iiMethod = Interpolation.ChebyshevFirstKind(
                                                x[0], x[x.Length - 1], y);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                }
                                break;
                            case TypeOfInterpolation.ChebyshevSecondKind:
                                if (x.Length > 1)
                                {
                                    iiMethod = Interpolation.ChebyshevSecondKind(
                                                x[0], x[x.Length - 1], y);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                }
                                break;
                            case TypeOfInterpolation.EquidistantPolynomial:
                                if (x.Length > 1)
                                {
                                    // MathNet's equidistant polynomial treats the y values as
                                    // samples spaced evenly between x[0] and the last x, so the
                                    // interior x values do not affect the curve.
                                    iiMethod = Barycentric.InterpolatePolynomialEquidistant(
                                                x[0], x[x.Length - 1], y);
                                    _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                }
                                break;
                            case TypeOfInterpolation.NaturalCubicSpline:
                                iiMethod = CubicSpline.InterpolateNatural(x, y);
                                _interpolation.MathNetInterpolation(iiMethod, ref _curveInter, x, y);
                                break;
                        }
                    } catch (Exception ex)
                    {
                        // Errors are logged and drawing continues. A curve may be left empty or
                        // partly filled.
                        LoggingService.Error("Chyba MakeInterpolation: " + ex.ToString());
                    }
                }
            }
            // AxisChange recomputes scales for the new curve data, and Refresh repaints at once
            // instead of waiting for the next paint.
            zdgWorkspace.AxisChange();
            zdgWorkspace.Refresh();
            
        }

        #endregion Menu a funkce 
        #region Events implementation
        /// <summary>
        /// Mazani bodu
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key is not consumed, because the base call still runs. Redrawing follows from
            // the data's delete event, which is hooked to MakeInterpolation.
            if (keyData == Keys.Delete) FxData.Instance.DataPoints.DeleteCusp();
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Pridavani bodu
        /// </summary>
        private void zdgWorkspace_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GraphPane pane = ((ZedGraphControl) sender).GraphPane;
            PointF mousePt = new PointF(e.X, e.Y);
            double x, y;
            // A point is added only when no existing point lies near the click. Double-clicking on
            // a point therefore adds nothing.
            if (!pane.FindNearestPoint(mousePt, _lniPoints, out dragCurve, out dragIndex)) {
                pane.ReverseTransform(mousePt, out x, out y);
                // Clearing the flag lets the NMax warning appear again for the grown point set.
                _warningRaised = false;
                FxData.Instance.DataPoints.AddCusp(new Cusp(x, y));
            }
        }

        /// <summary>
        /// Mouse pressed
        /// </summary>
        private bool zdgWorkspace_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            PointF mousePt = new PointF(e.X, e.Y);
            GraphPane pane = sender.GraphPane;
            // Begins the state machine. The state is MouseDownFind when the press is near a point
            // on the main curve, otherwise MouseDown, and only the left button changes it.
            if (e.Button == MouseButtons.Left) {
                if (pane.FindNearestPoint(mousePt, _lniPoints, out dragCurve, out dragIndex) &&
                    dragCurve.Points is DataSourcePointList && dragCurve.YAxisIndex == 0) {
                    // Save the mouse location, and the currently selected point
                    startPt = mousePt;
                    startPair = dragCurve.Points[dragIndex];

                    // Convert the mouse location to X, Y scale values
                    pane.ReverseTransform(mousePt, out startX, out startY);
                    Cusp.StatusPoint = PointStatus.MouseDownFind;
                }
                else
                {
                    Cusp.StatusPoint = PointStatus.MouseDown;
                }
            }
            // Returning false lets ZedGraph continue its own handling of the press.
            return false;
        }

        /// <summary>
        /// Mouse moving
        /// </summary>
        private bool zdgWorkspace_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            PointF mousePt = new PointF(e.X, e.Y);
            _location = new PointF(e.X, e.Y);
            // The pane is looked up from the cursor, so the coordinate text is cleared whenever
            // the cursor is outside the chart area.
            GraphPane pane = sender.MasterPane.FindChartRect(mousePt);
            if (pane != null) {
                double x, y;
                pane.ReverseTransform(mousePt, out x, out y);
                tsslCoor.Text = sender.GraphPane.XAxis.Title.Text + " = " + x.ToString("f4") + " " + sender.GraphPane.YAxis.Title.Text + " = " + y.ToString("f4");
            } else {
                tsslCoor.Text = string.Empty;
            }
            // MouseDownFind becomes MouseDownFindMove on the first move. MouseMove, the state with
            // no button held, only sets the cursor. Any other state is reset to MouseMove.
            switch (Cusp.StatusPoint)
            {
                case PointStatus.MouseDown:
                    return false;
                case PointStatus.MouseDownFind:
                    Cusp.StatusPoint = PointStatus.MouseDownFindMove;
                    if (pane != null) {
                        _dragPoint = true;
                        _warningRaised = false;
                        double x, y;
                        pane.ReverseTransform(mousePt, out x, out y);
                        // The first move starts from the grabbed point's own coordinates, then
                        // records the cursor position. The fall-through below then starts from
                        // that same position.
                        FxData.Instance.DataPoints.MoveCusps(startPair.X, startPair.Y, x, y);
                        startX = x;
                        startY = y;
                        sender.Invalidate();
                    }
                    goto case PointStatus.MouseDownFindMove;
                case PointStatus.MouseDownFindMove:
                    if (pane != null) {
                        double x, y;
                        pane.ReverseTransform(mousePt, out x, out y);
                        FxData.Instance.DataPoints.MoveCusps(startX, startY, x, y);
                        startX = x;
                        startY = y;
                        sender.Invalidate();
                    }
                    // Returning true during a drag keeps ZedGraph from panning or zooming with the
                    // same movement.
                    return true;
                case PointStatus.MouseDownMove:
                    return false;
                case PointStatus.MouseMove:
                    if (pane != null) {
                        // The hand cursor shows over ordinary and selected points, and the cross
                        // cursor everywhere else in the chart.
                        if (pane.FindNearestPoint(mousePt, _lniPoints, out dragCurve, out dragIndex) &&
                            dragCurve.Points is DataSourcePointList && dragCurve.YAxisIndex == 0) {
                            zdgWorkspace.Cursor = Cursors.Hand;
                        } else if (pane.FindNearestPoint(mousePt, _selPoints, out dragCurve, out dragIndex) &&
                                   dragCurve.Points is DataSourcePointList && dragCurve.YAxisIndex == 0) {
                            zdgWorkspace.Cursor = Cursors.Hand;
                        } else {
                            zdgWorkspace.Cursor = Cursors.Cross;
                        }
                    }
                    return true;
                default:
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    return false;
            }
        }

        /// <summary>
		/// Mouse released
		/// </summary>
		private bool zdgWorkspace_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            PointF mousePt = new PointF(e.X, e.Y);
            GraphPane pane = sender.GraphPane;

            // Cleared before the switch, so the MakeInterpolation calls below rebuild the curves
            // fully and may show the NMax warning.
            _dragPoint = false;
            switch (Cusp.StatusPoint)
            {
                case PointStatus.MouseDown:
                    // A press and release away from any point clears the whole selection.
                    FxData.Instance.DataPoints.DeselectCusps();
                    MakeInterpolation();
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    return false;
                case PointStatus.MouseDownFind:
                    // A click without a drag toggles the selection of the nearest point. Selected
                    // points are searched first, so clicking one that is already selected finds it
                    // there.
                    if (pane.FindNearestPoint(mousePt, _selPoints, out dragCurve, out dragIndex) &&
                        dragCurve.Points is DataSourcePointList && dragCurve.YAxisIndex == 0) {
                        FxData.Instance.DataPoints.SelectDeselectCusp(_selPoints.Points[dragIndex].X,
                                                                      _selPoints.Points[dragIndex].Y);
                    }
                    else if (pane.FindNearestPoint(mousePt, _lniPoints, out dragCurve, out dragIndex) &&
                             dragCurve.Points is DataSourcePointList && dragCurve.YAxisIndex == 0) {
                        FxData.Instance.DataPoints.SelectDeselectCusp(dragCurve.Points[dragIndex].X,
                                                                      dragCurve.Points[dragIndex].Y);
                    }
                    else {
                        FxData.Instance.DataPoints.DeselectCusps();
                    }
                    MakeInterpolation();
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    return true;
                case PointStatus.MouseDownMove:
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    return false;
                case PointStatus.MouseDownFindMove:
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    // The drag may have been drawn without interpolation, so the curves are
                    // rebuilt once the point is released.
                    MakeInterpolation();
                    return true;
                default:
                    Cusp.StatusPoint = PointStatus.MouseMove;
                    return false;
            }
        }
        #endregion

        #region Data Events processing
        /// <summary>
		/// Registrovani pro reseni udalosti z DataPoints
		/// </summary>
		void FxData_NewInstance(object sender, EventArgs e)
		{
            // An editor that was closed stays subscribed to NewInstance; it must not take the
            // events of the data that a new editor makes.
            if (FxData.Instance != null && !IsDisposed) {
                // Adding, deleting and editing points rebuild the interpolation, while selection
                // and refresh requests only repaint.
                FxData.Instance.DataPoints.AddCuspEvent += DataPoints_RefreshInterpolation;
                FxData.Instance.DataPoints.DeleteCuspEvent += DataPoints_RefreshInterpolation;
                FxData.Instance.DataPoints.SelectCuspEvent += DataPoints_SelectPointsEvent;
                FxData.Instance.DataPoints.EditCuspEvent += DataPoints_RefreshInterpolation;
                FxData.Instance.DataPoints.NeedRefreshEvent += DataPoints_NeedRefreshEvent;

            }
		}

		/// <summary>
		/// volani eventhandleru pro refresh PropertyGroridu
		/// </summary>
		private void RefreshPropertiesMethod()
		{
			// Nothing is raised when no listener is attached.
			if (RefreshPropertiesEvent != null) RefreshPropertiesEvent(this, EventArgs.Empty);
		}
		/// <summary>
		/// Refreshuje interpolaci po pridani bodu
		/// </summary>
		void DataPoints_RefreshInterpolation(object sender, EventArgs e)
		{
			this.MakeInterpolation();
		}

		void DataPoints_NeedRefreshEvent(object sender, EventArgs e)
		{
			this.zdgWorkspace.Invalidate();
		}


        void DataPoints_SelectPointsEvent(object sender, EventArgs e)
		{
			this.zdgWorkspace.Invalidate();
		}

		#endregion
		
		
		#region Instance_OnClose
		/// <summary>
		/// Obsluha zavirani formulare instance WorkbechXP
		/// </summary>
		void Instance_OnClose()
		{
            // The layout is saved before the data is written.
            Workbench.Instance.SaveLayout();
            if (pathFromArg != String.Empty) {
                Type[] types = {typeof(FxData)};
                object[] objekty = {FxData.Instance};
                // The data goes back to the file named on the command line, including any edits
                // made after it was opened.
                OperationsIO.SafeObjects(types, objekty, pathFromArg);
            }
		    if (mmfName != null)
		    {
		        double[] psmpc = null;
                // The Y values of the psmpc samples are collected in order. psmpc stays null when
                // no samples were drawn.
                if(_curveInterPsmpc.NPts > 0)
                {
                    psmpc = new double[_curveInterPsmpc.NPts];
                    for (int i = 0; i < _curveInterPsmpc.NPts; i++) psmpc[i] = _curveInterPsmpc[i].Y;
                }
		        // Only psmpc data exports with the sample values, and every other data class uses
		        // its plain export.
		        if(FxData.Instance.DataPoints is PSMPC.DataCuspPSMPC)
                    OperationsIO.SafeToMMF(mmfName, FxData.Instance.DataPoints.ExportToString(psmpc));
				else
					OperationsIO.SafeToMMF(mmfName, FxData.Instance.DataPoints.ExportToString());
		    }
		}
		#endregion
	}
}
