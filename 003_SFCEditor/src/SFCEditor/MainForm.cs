/*
 * Main editor window, built in code rather than by a designer. Each open chart is a Doc shown as a
 * tab in a DockPanel, next to six tool windows. The file, edit and build commands act on the
 * active Doc, found through DockPanel.ActiveDocument. Charts are read from and written to XML with
 * XmlSerializer, and ReadChart is also used to open the chart being monitored. Localized texts
 * come from MainForm's resources, keyed by control and item names and applied recursively whenever
 * the language changes. RunMode switches the window between editing and monitoring by turning
 * toolbars and menus on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SFCEditor.Enumerators;
using WeifenLuo.WinFormsUI.Docking;

namespace SFCEditor
{
    /// <summary>
    /// Main window: menu, toolbar, the DockPanel with the charts (Doc) and the tool windows.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The window instance, set as the first step of the constructor so it is known before
        /// InitializeComponent runs.
        /// </summary>
        internal static MainForm mainForm;
        /// <summary>
        /// Resources are looked up for typeof(MainForm), so keys such as "Info.Succeeded" or
        /// "saveTSMI.Text" come from MainForm's resources and the culture's satellites.
        /// </summary>
        private static ComponentResourceManager resMgr = new ComponentResourceManager(typeof(MainForm));

        internal WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        internal DockPanel.ErrorList d_errorList;
        internal DockPanel.Output d_output;
        internal DockPanel.Toolbox d_toolbox;
        internal DockPanel.Console d_console;
        internal DockPanel.CodeEditor d_codeEditor;
        internal DockPanel.Properties d_properties;

        /// <summary>
        /// Appended to the window title on Load, and only when it is not empty.
        /// </summary>
        internal string telretia_f_name;

        /// <summary>
        /// Copied into each chart's engine when the chart is added; the ShowPrintedPages setter
        /// pushes changes to charts that are already open.
        /// </summary>
        private bool showPrintedPages;
        /// <summary>
        /// Created anew each time the options dialog opens; ApplySettings reads its value back.
        /// </summary>
        private Settings.CanvasOptionPage canvasOptions;

        private RunContext runContext = RunContext.WIN;
        private RunMode runMode = RunMode.EDITING;

        private MenuStrip mainMenu;
        private ToolStrip mainToolStrip;
        private ToolStrip monitorToolStrip;
        private ToolStripMenuItem fileTSMI, newTSMI, openTSMI, saveTSMI, saveAllTSMI, printTSMI, convertTSMI, exitTSMI;
        private ToolStripMenuItem editTSMI, copyTSMI, pasteTSMI, deleteTSMI, zoomInTSMI, zoomOutTSMI;
        private ToolStripMenuItem viewTSMI, toolboxTSMI, propertiesTSMI, codeEditorTSMI, errorListTSMI, outputTSMI, consoleTSMI;
        private ToolStripMenuItem buildTSMI, validateTSMI, buildChartTSMI;
        private ToolStripMenuItem toolsTSMI, optionsTSMI, languageTSMI;
        private ToolStripButton newTSB, openTSB, saveTSB, saveAllTSB, printTSB, copyTSB, pasteTSB, deleteTSB, validateTSB, buildTSB;

        public MainForm()
        {
            // Program opens charts before Application.Run, so the instance is known from here on.
            mainForm = this;
            // Must run before the following lines, because they use the menu items and toolbar
            // buttons it creates.
            InitializeComponent();
            RefreshUILanguage(this);
            // Copy, delete and paste start disabled until a shape is selected or copied.
            IsShapeSelected = false;
            IsShapeCopied = false;
            // Each time the options dialog is shown, it gets a canvas page seeded with the current
            // flag. ApplySettings writes the page's value back through the property, so open
            // charts redraw.
            Settings.WorkbenchOptions.OptionsShow += delegate (object sender, EventArgs e)
            {
                Settings.FrmOptions options = (Settings.FrmOptions)sender;
                canvasOptions = new Settings.CanvasOptionPage(showPrintedPages);
                options.AddNode(canvasOptions);
                options.ChangePage(canvasOptions);
            };
            Settings.WorkbenchOptions.ApplySettings += delegate { ShowPrintedPages = canvasOptions.ShowPrintedPages; };
        }

        /// <summary>
        /// Whether the borders of the printed pages are drawn on the charts' canvases.
        /// </summary>
        internal bool ShowPrintedPages
        {
            get { return showPrintedPages; }
            set
            {
                showPrintedPages = value;
                // Documents is a fresh list. Each chart gets the flag and is invalidated, so it
                // repaints with or without page borders.
                foreach (Doc doc in Documents)
                {
                    doc.gEngine.drawPrintedPages = value;
                    doc.canvas.Invalidate();
                }
            }
        }

        #region Static

        /// <summary>
        /// The text of key in the current UI language, or null when there is no such key.
        /// </summary>
        public static string GetLocalizableString(string key)
        {
            // GetString returns null for a key that does not exist, and callers guard against that
            // with ??.
            return resMgr.GetString(key, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Applies the current UI language to a form or control and everything in it, by the
        /// names of the controls and items (keys "name.Text" and the like).
        /// </summary>
        public static void RefreshUILanguage(object o)
        {
            // ToolStripItems are not Controls, so they are handled first: their own texts are
            // applied, then each drop-down item recursively, and the method returns.
            if (o is ToolStripItem)
            {
                ToolStripItem item = (ToolStripItem)o;
                Apply(item, item.Name);
                if (item is ToolStripDropDownItem)
                    foreach (ToolStripItem sub in ((ToolStripDropDownItem)item).DropDownItems)
                        RefreshUILanguage(sub);
                return;
            }
            Control c = o as Control;
            if (c == null)
                return;
            // Grid and list view columns are not in Controls, so their texts are applied here by
            // column name.
            Apply(c, c.Name);
            if (c is ToolStrip)
                foreach (ToolStripItem item in ((ToolStrip)c).Items)
                    RefreshUILanguage(item);
            else if (c is DataGridView)
                foreach (DataGridViewColumn column in ((DataGridView)c).Columns)
                    Apply(column, column.Name);
            else if (c is ListView)
                foreach (ColumnHeader column in ((ListView)c).Columns)
                    Apply(column, column.Name);
            // Children are walked after the parent, so nested panels, toolbars and their items are
            // reached too.
            foreach (Control child in c.Controls)
                RefreshUILanguage(child);
            // A dock content's tab context menu is not one of its child controls, so it is walked
            // separately.
            if (c is DockContent && ((DockContent)c).TabPageContextMenuStrip != null)
                RefreshUILanguage(((DockContent)c).TabPageContextMenuStrip);
            // After its texts change, the toolbox rebuilds its items.
            if (c is DockPanel.Toolbox)
                ((DockPanel.Toolbox)c).RefreshItems();
        }

        private static void Apply(object o, string name)
        {
            // Unnamed objects are skipped; ApplyResources sets only the properties that have a
            // "name.Property" key for this culture.
            if (!string.IsNullOrEmpty(name))
                resMgr.ApplyResources(o, name, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// A cursor made from a bitmap, with its hot spot, written as a .cur image (32-bit colour,
        /// empty mask) and read back.
        /// </summary>
        public static Cursor CreateCursorFromPng(Bitmap bmp, int hotX, int hotY)
        {
            // Each AND-mask row holds 1 bit per pixel, padded to 4 bytes: w=32 gives 63/32*4 = 4
            // bytes, w=20 gives 4, and w=48 gives 8.
            int w = bmp.Width, h = bmp.Height, maskRow = (w + 31) / 32 * 4;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // file header and the one directory entry
            bw.Write((short)0); bw.Write((short)2); bw.Write((short)1);
            // Width and height each take one byte, so the entry can only hold sizes up to 255,
            // with 0 read as 256.
            bw.Write((byte)w); bw.Write((byte)h); bw.Write((short)0);
            // In a cursor entry, the hot spot takes the place of the icon's planes and bit count.
            bw.Write((short)hotX); bw.Write((short)hotY);
            // The image data is the 40-byte header, the colour data and the mask; a 32x32 bitmap
            // gives 40+4096+128 = 4264 bytes. The data starts at 22, which is the 6-byte file
            // header plus the 16-byte entry.
            bw.Write(40 + w * h * 4 + maskRow * h); bw.Write(22);
            // bitmap header (height counts colour and mask), pixels bottom-up, then the mask
            bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((short)1); bw.Write((short)32);
            // Compression 0 means uncompressed RGB. Then come the colour data size and zero for
            // the resolutions and palette counts.
            bw.Write(0); bw.Write(w * h * 4); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            // Rows go bottom-up as the DIB needs, and ToArgb written little-endian lands as B, G,
            // R, A bytes.
            for (int y = h - 1; y >= 0; y--)
                for (int x = 0; x < w; x++)
                    bw.Write(bmp.GetPixel(x, y).ToArgb());
            // The mask is all zero bits, so the pixels' alpha channel alone shapes the cursor.
            bw.Write(new byte[maskRow * h]);
            // The stream is rewound so that Cursor reads it from the start.
            ms.Position = 0;
            return new Cursor(ms);
        }

        #endregion

        #region Properties

        internal RunContext RunContext
        {
            get { return runContext; }
            set { runContext = value; }
        }

        internal RunMode RunMode
        {
            get { return runMode; }
            set
            {
                runMode = value;
                // Monitoring shows the chart the host runs; it is not edited or built.
                bool editing = value == RunMode.EDITING;
                mainToolStrip.Enabled = editing;
                editTSMI.Enabled = editing;
                buildTSMI.Enabled = editing;
                monitorToolStrip.Visible = !editing;
            }
        }

        /// <summary>
        /// Write-only; the menu item and the matching toolbar button always change together.
        /// </summary>
        internal bool IsShapeSelected
        {
            set
            {
                copyTSMI.Enabled = copyTSB.Enabled = value;
                deleteTSMI.Enabled = deleteTSB.Enabled = value;
            }
        }

        internal bool IsShapeCopied
        {
            set { pasteTSMI.Enabled = pasteTSB.Enabled = value; }
        }

        #endregion

        #region Documents

        /// <summary>
        /// Null when no document is active or the active one is not a chart.
        /// </summary>
        internal Doc getActiveDocument()
        {
            return dockPanel.ActiveDocument as Doc;
        }

        /// <summary>
        /// Opens a saved chart. False when the file cannot be read as a chart; unless quiet, the
        /// user is told so.
        /// </summary>
        internal bool addDocument(string path, bool quiet)
        {
            // Any failure to read, whether I/O or XML, ends in false.
            ChartData cd;
            try
            {
                cd = ReadChart(path);
            }
            catch (Exception ex)
            {
                if (!quiet)
                    MessageBox.Show(GetLocalizableString("WFMB.canNotOpen") + path + "\n\n" + ex.Message,
                        GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            addDocument(cd);
            return true;
        }

        /// <summary>
        /// Reads a chart file (XML); it throws when the file is not a chart.
        /// </summary>
        internal static ChartData ReadChart(string path)
        {
            ChartData cd;
            // The stream is closed even when Deserialize throws; the exception goes to the caller.
            using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read))
                cd = (ChartData)new XmlSerializer(typeof(ChartData)).Deserialize(s);
            // Set after reading, so the path always matches the file that was just read.
            cd.FullPath = path;
            return cd;
        }

        internal void addDocument(ChartData cd)
        {
            // An empty name is taken from the file name, so "pump.sfc" gives "pump". A null Name
            // is left as it is.
            if (cd.Name == string.Empty && cd.FullPath != string.Empty)
                cd.Name = System.IO.Path.GetFileNameWithoutExtension(cd.FullPath);
            Doc doc = new Doc(cd);
            doc.gEngine.drawPrintedPages = showPrintedPages;
            doc.Show(dockPanel, DockState.Document);
        }

        /// <summary>
        /// Opens the chart that the host runs, for monitoring through the shared memory mmf.
        /// </summary>
        internal bool openMonitorChart(string mmf)
        {
            // False when the shared memory or the chart it names cannot be read, or when the
            // monitored Doc has no monitor.
            return Monitor.OpenChart(this, mmf, monitorToolStrip);
        }

        /// <summary>
        /// Writes a chart to its file, asking for one when it has none.
        /// </summary>
        internal bool Save(Doc doc)
        {
            // A chart without a path asks for one. Cancelling returns false and writes nothing,
            // and the chart's name is offered as the file name.
            if (doc.ChartData.FullPath == string.Empty)
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "SFC chart (*.sfc)|*.sfc|All files (*.*)|*.*";
                    dlg.FileName = doc.ChartData.Name;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return false;
                    // The path is kept even if the write below fails, so a later save does not ask
                    // again.
                    doc.ChartData.FullPath = dlg.FileName;
                }
            }
            try
            {
                // FileMode.Create replaces an existing file. isSave is set only after Serialize
                // completes.
                using (FileStream s = new FileStream(doc.ChartData.FullPath, FileMode.Create))
                    new XmlSerializer(typeof(ChartData)).Serialize(s, doc.ChartData);
                doc.isSave = true;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetLocalizableString("WFMB.chartWith") + " \"" + doc.ChartData.FullPath + "\"\n\n" + ex.Message,
                    GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// A snapshot in DockPanel order that skips contents that are not Doc. Closing charts while
        /// looping over it does not change the list being walked.
        /// </summary>
        private List<Doc> Documents
        {
            get
            {
                List<Doc> docs = new List<Doc>();
                foreach (IDockContent c in dockPanel.Documents)
                    if (c is Doc)
                        docs.Add((Doc)c);
                return docs;
            }
        }

        #endregion

        #region Menu and toolbar

        private void newTSMI_Click(object sender, EventArgs e)
        {
            using (NewChart nc = new NewChart())
            {
                if (nc.ShowDialog(this) != DialogResult.OK)
                    return;
                ChartData cd = new ChartData();
                cd.TargetDevice = nc.selectedItemType;
                cd.Name = nc.fileName;
                // The step and transition counts depend on the target device chosen in the dialog.
                cd.NSteps = chartSettingsParser.getNstep(cd.TargetDevice);
                cd.NTrasitions = chartSettingsParser.getNtr(cd.TargetDevice);
                addDocument(cd);
                // Relies on Show in addDocument having made the new chart the active one; a new
                // chart counts as unsaved.
                getActiveDocument().isSave = false;
            }
        }

        private void openTSMI_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "SFC chart (*.sfc)|*.sfc|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    addDocument(dlg.FileName, false);
            }
        }

        /// <summary>
        /// Saves the active chart. Before the window is shown there is no active chart yet, and the
        /// chart that was opened last is saved.
        /// </summary>
        public void saveTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc == null)
            {
                List<Doc> docs = Documents;
                if (docs.Count == 0)
                    return;
                // The last entry is the chart shown most recently.
                doc = docs[docs.Count - 1];
            }
            Save(doc);
        }

        /// <summary>
        /// A chart without a path opens a save dialog. Cancelling it skips only that chart, and the
        /// loop goes on.
        /// </summary>
        private void saveAllTSMI_Click(object sender, EventArgs e)
        {
            foreach (Doc doc in Documents)
                Save(doc);
        }

        private void printTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                using (DialogForms.PrintDialog.PrintDialog pd = new DialogForms.PrintDialog.PrintDialog(doc.ChartData))
                    pd.ShowDialog(this);
        }

        private void convertTSMI_Click(object sender, EventArgs e)
        {
            using (DialogForms.ConvertDialog.ConvertMain cm = new DialogForms.ConvertDialog.ConvertMain())
                if (cm.ShowDialog(this) == DialogResult.OK && !string.IsNullOrEmpty(cm.ConvertedFileName))
                    addDocument(cm.ConvertedFileName, false);
        }

        private void copyTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                doc.gEngine.CopyShapes();
        }

        private void pasteTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                doc.gEngine.PasteShapes(false);
        }

        private void deleteTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                doc.PressKey(Keys.Delete);
        }

        /// <summary>
        /// delta is +1 for Zoom in and -1 for Zoom out.
        /// </summary>
        private void zoom(int delta)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                doc.gEngine.Zoom(delta);
        }

        public void toolboxTSMI_Click(object sender, EventArgs e)
        {
            d_toolbox.Show(dockPanel);
        }

        public void propertiesTSMI_Click(object sender, EventArgs e)
        {
            d_properties.Show(dockPanel);
        }

        private void validateTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null)
                doc.ValidateChart();
        }

        /// <summary>
        /// ValidateChart returns whether the chart passed, and only then is it built.
        /// </summary>
        private void buildChartTSMI_Click(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            if (doc != null && doc.ValidateChart())
                doc.BuildChart();
        }

        private void languageItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the CultureInfo set in fillLanguages. After the thread's UI culture
            // changes, every open form and every dock content is relocalized.
            Thread.CurrentThread.CurrentUICulture = (CultureInfo)((ToolStripMenuItem)sender).Tag;
            foreach (Form f in Application.OpenForms)
                RefreshUILanguage(f);
            foreach (IDockContent c in dockPanel.Contents)
                RefreshUILanguage(c);
        }

        /// <summary>
        /// English (the neutral resources) and each culture with a satellite beside the program.
        /// </summary>
        private void fillLanguages()
        {
            List<CultureInfo> cultures = new List<CultureInfo>();
            // English comes first and is backed by the neutral resources, not a satellite.
            cultures.Add(new CultureInfo("en"));
            // A culture counts only if a folder named after it holds the satellite, for example
            // "de\SFCEditor.resources.dll"; the invariant culture (Name "") is skipped.
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
                if (ci.Name != "" && File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ci.Name), "SFCEditor.resources.dll")))
                    cultures.Add(ci);
            foreach (CultureInfo ci in cultures)
            {
                // The flag comes from a resource named like "de-flag". When there is none, "as"
                // yields null and the item has no icon.
                ToolStripMenuItem item = new ToolStripMenuItem(ci.NativeName, Properties.Resources.ResourceManager.GetObject(ci.Name + "-flag") as Image, languageItem_Click);
                item.Tag = ci;
                languageTSMI.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Each tool window learns the new active chart, which may be null, and the selection-based
        /// commands are disabled.
        /// </summary>
        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            Doc doc = getActiveDocument();
            foreach (DockPanel.ToolWindow tw in new DockPanel.ToolWindow[] { d_errorList, d_output, d_toolbox, d_console, d_codeEditor, d_properties })
                tw.ActiveDocumentChanged(doc);
            IsShapeSelected = false;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each chart asks about its unsaved changes; one that is kept open keeps the window.
            foreach (Doc doc in Documents)
            {
                // Close runs the chart's own closing logic. A chart that is still not disposed
                // afterwards was kept open, so the window stays open and the remaining charts are
                // not asked; charts closed before it stay closed.
                doc.Close();
                if (!doc.IsDisposed)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        #endregion

        #region Layout

        private ToolStripMenuItem Item(string name, string text, Image image, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, image, click);
            // The name is how RefreshUILanguage finds the item's resources; the given text shows
            // only when no resource exists for it.
            item.Name = name;
            return item;
        }

        private ToolStripButton Button(string name, string text, Image image, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text, image, click);
            b.Name = name;
            // Toolbar buttons show only the image; the text serves as the tooltip.
            b.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return b;
        }

        /// <summary>
        /// Builds the whole window in code. English texts are passed in as defaults and are
        /// replaced by the constructor's RefreshUILanguage call. The Language item must exist
        /// before fillLanguages fills it. Docked controls are laid out from the last one added to
        /// the first, so the menu takes the top, then the main and monitor toolbars, and the
        /// DockPanel, added first, fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            dockPanel.Theme = new DockTheme.PlainTheme();
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            dockPanel.Name = "dockPanel";
            dockPanel.ActiveDocumentChanged += dockPanel_ActiveDocumentChanged;

            d_errorList = new DockPanel.ErrorList();
            d_output = new DockPanel.Output();
            d_toolbox = new DockPanel.Toolbox();
            d_console = new DockPanel.Console();
            d_codeEditor = new DockPanel.CodeEditor();
            d_properties = new DockPanel.Properties();

            fileTSMI = Item("fileTSMI", "&File", null, null);
            newTSMI = Item("newTSMI", "&New...", Properties.Resources.new_24x24, newTSMI_Click);
            openTSMI = Item("openTSMI", "&Open...", Properties.Resources.open_24x24, openTSMI_Click);
            saveTSMI = Item("saveTSMI", "&Save", Properties.Resources.save_24x24, saveTSMI_Click);
            saveAllTSMI = Item("saveAllTSMI", "Save A&ll", Properties.Resources.saveAll_24x24, saveAllTSMI_Click);
            printTSMI = Item("printTSMI", "&Print...", Properties.Resources.printPreview_24x24, printTSMI_Click);
            convertTSMI = Item("convertTSMI", "&Convert ATMT to EATMT...", null, convertTSMI_Click);
            exitTSMI = Item("exitTSMI", "E&xit", null, delegate { Close(); });
            newTSMI.ShortcutKeys = Keys.Control | Keys.N;
            openTSMI.ShortcutKeys = Keys.Control | Keys.O;
            saveTSMI.ShortcutKeys = Keys.Control | Keys.S;
            fileTSMI.DropDownItems.AddRange(new ToolStripItem[] { newTSMI, openTSMI, saveTSMI, saveAllTSMI, new ToolStripSeparator(),
                printTSMI, new ToolStripSeparator(), convertTSMI, new ToolStripSeparator(), exitTSMI });

            // The chart reads Ctrl+C, Ctrl+V and Del itself, so these items only show the keys.
            editTSMI = Item("editTSMI", "&Edit", null, null);
            copyTSMI = Item("copyTSMI", "&Copy", Properties.Resources.copy_24x24, copyTSMI_Click);
            pasteTSMI = Item("pasteTSMI", "&Paste", Properties.Resources.paste_24x24, pasteTSMI_Click);
            deleteTSMI = Item("deleteTSMI", "&Delete", null, deleteTSMI_Click);
            zoomInTSMI = Item("zoomInTSMI", "Zoom &in", null, delegate { zoom(1); });
            zoomOutTSMI = Item("zoomOutTSMI", "Zoom &out", null, delegate { zoom(-1); });
            copyTSMI.ShortcutKeyDisplayString = "Ctrl+C";
            pasteTSMI.ShortcutKeyDisplayString = "Ctrl+V";
            deleteTSMI.ShortcutKeyDisplayString = "Del";
            editTSMI.DropDownItems.AddRange(new ToolStripItem[] { copyTSMI, pasteTSMI, deleteTSMI, new ToolStripSeparator(), zoomInTSMI, zoomOutTSMI });

            viewTSMI = Item("viewTSMI", "&View", null, null);
            toolboxTSMI = Item("toolboxTSMI", "&Toolbox", Properties.Resources.tool, toolboxTSMI_Click);
            propertiesTSMI = Item("propertiesTSMI", "&Properties", Properties.Resources.properties, propertiesTSMI_Click);
            codeEditorTSMI = Item("codeEditorTSMI", "&Code Editor", null, delegate { d_codeEditor.Show(dockPanel); });
            errorListTSMI = Item("errorListTSMI", "&Error List", Properties.Resources.errorList, delegate { d_errorList.Show(dockPanel); });
            outputTSMI = Item("outputTSMI", "&Output", Properties.Resources.output, delegate { d_output.Show(dockPanel); });
            consoleTSMI = Item("consoleTSMI", "Co&nsole", null, delegate { d_console.Show(dockPanel); });
            viewTSMI.DropDownItems.AddRange(new ToolStripItem[] { toolboxTSMI, propertiesTSMI, codeEditorTSMI, errorListTSMI, outputTSMI, consoleTSMI });

            buildTSMI = Item("buildTSMI", "&Build", null, null);
            validateTSMI = Item("validateTSMI", "&Validate", null, validateTSMI_Click);
            buildChartTSMI = Item("buildChartTSMI", "&Build", Properties.Resources.build_24x24, buildChartTSMI_Click);
            validateTSMI.ShortcutKeys = Keys.F6;
            buildChartTSMI.ShortcutKeys = Keys.F7;
            buildTSMI.DropDownItems.AddRange(new ToolStripItem[] { validateTSMI, buildChartTSMI });

            toolsTSMI = Item("toolsTSMI", "&Tools", null, null);
            optionsTSMI = Item("optionsTSMI", "&Options...", null, delegate { Settings.WorkbenchOptions.ShowOptions(); });
            languageTSMI = Item("languageTSMI", "&Language", null, null);
            toolsTSMI.DropDownItems.AddRange(new ToolStripItem[] { optionsTSMI, languageTSMI });
            fillLanguages();

            mainMenu = new MenuStrip();
            mainMenu.Name = "mainMenu";
            mainMenu.Items.AddRange(new ToolStripItem[] { fileTSMI, editTSMI, viewTSMI, buildTSMI, toolsTSMI });

            newTSB = Button("newTSB", "New", Properties.Resources.new_24x24, newTSMI_Click);
            openTSB = Button("openTSB", "Open", Properties.Resources.open_24x24, openTSMI_Click);
            saveTSB = Button("saveTSB", "Save", Properties.Resources.save_24x24, saveTSMI_Click);
            saveAllTSB = Button("saveAllTSB", "Save All", Properties.Resources.saveAll_24x24, saveAllTSMI_Click);
            printTSB = Button("printTSB", "Print", Properties.Resources.print_24x24, printTSMI_Click);
            copyTSB = Button("copyTSB", "Copy", Properties.Resources.copy_24x24, copyTSMI_Click);
            pasteTSB = Button("pasteTSB", "Paste", Properties.Resources.paste_24x24, pasteTSMI_Click);
            deleteTSB = Button("deleteTSB", "Delete", Properties.Resources.cross_circle_frame, deleteTSMI_Click);
            validateTSB = Button("validateTSB", "Validate", Properties.Resources.tick_circle_frame, validateTSMI_Click);
            buildTSB = Button("buildTSB", "Build", Properties.Resources.build_24x24, buildChartTSMI_Click);
            mainToolStrip = new ToolStrip();
            mainToolStrip.Name = "mainToolStrip";
            mainToolStrip.Items.AddRange(new ToolStripItem[] { newTSB, openTSB, saveTSB, saveAllTSB, new ToolStripSeparator(), printTSB,
                new ToolStripSeparator(), copyTSB, pasteTSB, deleteTSB, new ToolStripSeparator(), validateTSB, buildTSB });

            monitorToolStrip = new ToolStrip();
            monitorToolStrip.Name = "monitorToolStrip";
            monitorToolStrip.Visible = false;

            Controls.Add(dockPanel);
            Controls.Add(monitorToolStrip);
            Controls.Add(mainToolStrip);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            Icon = Properties.Resources.document_ico;
            Name = "MainForm";
            Text = "SFCEditor";
            Size = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += MainForm_FormClosing;
            Load += delegate
            {
                if (!string.IsNullOrEmpty(telretia_f_name))
                    Text = "SFCEditor - " + telretia_f_name;
            };
        }

        #endregion
    }
}
