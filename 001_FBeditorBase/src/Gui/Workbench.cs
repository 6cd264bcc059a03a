/*
 * Each view or pad gets exactly one dock window, created lazily by WindowOf and remembered in the
 * windows map. The same map answers which content a given dock window shows. Focus entering a
 * window, or a click inside one, updates ActiveContent and raises ActiveContentChanged. Layouts
 * are saved and restored as XML keyed by each window's persist string, which is a pad's Name or a
 * view's full type name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace FBeditor.Base.Gui
{
    public delegate void WorkbenchCloseHandler();

    /// <summary>
    /// The main window of FBeditor: a menu, a status bar and a DockPanel in which the add-ins' views
    /// are documents and their pads are tool windows.
    /// </summary>
    public class Workbench : Form, IWorkbenchLayout
    {
        /// <summary>
        /// Holds the last Workbench constructed. The static Instance, MainForm and StatusBar read
        /// it, so they need one to exist.
        /// </summary>
        private static Workbench instance;
        private static string activeAddIn = "None";

        private readonly DockPanel dockPanel;
        private readonly StatusStrip statusBar;
        private readonly PadCollection padContentCollection = new PadCollection();
        /// <summary>
        /// Maps each content object to its dock window. View windows are removed when they close,
        /// while pad windows stay until ClearCollections.
        /// </summary>
        private readonly Dictionary<object, DockContent> windows = new Dictionary<object, DockContent>();
        /// <summary>
        /// Set by ShowView or LoadWithLayout. SaveLayout uses it, and ActiveViewContent falls back
        /// to it.
        /// </summary>
        private AbstractViewContent currentView;
        private object activeContent;

        /// <summary>Raised when the workbench closes, before anything is disposed.</summary>
        public event WorkbenchCloseHandler OnClose;
        public event EventHandler ActiveContentChanged;

        /// <summary>The file filters of the add-ins, by the filter path they set in ActiveFilterPath.</summary>
        public static readonly Dictionary<string, string> FileFilters = new Dictionary<string, string>();

        public static string[] Arguments = new string[0];
        public static string ActiveFilterPath;
        public static bool ShowItemsInMenuProgram;

        public Workbench()
        {
            instance = this;
            Text = "FBeditor";
            Name = "Workbench";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;

            dockPanel = new DockPanel();
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.Theme = new DockTheme.PlainTheme();
            dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            dockPanel.ActiveDocumentChanged += delegate { SetActiveContent(ContentOf(dockPanel.ActiveDocument)); };

            statusBar = new StatusStrip();
            statusBar.Items.Add(new ToolStripStatusLabel());
            statusBar.Items.Add(new ToolStripStatusLabel());

            MainMenuStrip = new MenuStrip();
            // The Fill panel is added first so that it is docked last, into the space the menu and
            // the status bar leave.
            Controls.Add(dockPanel);
            Controls.Add(statusBar);
            Controls.Add(MainMenuStrip);
            ShowReady(null, EventArgs.Empty);
            ResourceService.LanguageChanged += ShowReady;
            // Unsubscribes from the static event so that the event no longer holds the disposed
            // form.
            Disposed += delegate { ResourceService.LanguageChanged -= ShowReady; };
        }

        public static Workbench Instance
        {
            get { return instance; }
        }

        public static Form MainForm
        {
            get { return instance; }
        }

        public static StatusStrip StatusBar
        {
            get { return instance.statusBar; }
        }

        /// <summary>The add-in whose view was opened last; menu conditions compare against it.</summary>
        public static string ActiveAddIn
        {
            get { return activeAddIn; }
            set { activeAddIn = value; }
        }

        public Color BackgroundPanelColor
        {
            get { return SystemColors.Control; }
        }

        public PadCollection PadContentCollection
        {
            get { return padContentCollection; }
        }

        public IWorkbenchLayout WorkbenchLayout
        {
            get { return this; }
        }

        /// <summary>The view or pad that has the focus.</summary>
        public object ActiveContent
        {
            get { return activeContent; }
        }

        public AbstractViewContent ActiveViewContent
        {
            // Prefers the view of the focused document; when no view document is active, it falls
            // back to currentView.
            get { return ContentOf(dockPanel.ActiveDocument) as AbstractViewContent ?? currentView; }
        }

        private void ShowReady(object sender, EventArgs e)
        {
            statusBar.Items[0].Text = ResourceService.GetString("Global.Ready");
        }

        private object ContentOf(IDockContent window)
        {
            // A linear reverse lookup that returns null for a window not in the map, such as when
            // no document is active.
            foreach (KeyValuePair<object, DockContent> w in windows)
                if (w.Value == window)
                    return w.Key;
            return null;
        }

        private void SetActiveContent(object content)
        {
            // Null is ignored, so losing the active document keeps the last content, and a
            // repeated value does not raise the event again.
            if (content == null || content == activeContent)
                return;
            activeContent = content;
            if (ActiveContentChanged != null)
                ActiveContentChanged(this, EventArgs.Empty);
        }

        /// <summary>The dock window of a view or pad, made on first use; its persist string is the pad's Name.</summary>
        private DockContent WindowOf(object content)
        {
            DockContent window;
            // A disposed window is replaced by a new one for the same content.
            if (windows.TryGetValue(content, out window) && !window.IsDisposed)
                return window;
            IPadContent pad = content as IPadContent;
            AbstractViewContent view = content as AbstractViewContent;
            Control control = pad != null ? pad.Control : view.Control;
            // The persist string is the pad's Name or the view's full type name, the same keys
            // LoadWithLayout matches against.
            window = new ContentWindow(pad != null ? pad.Name : view.GetType().FullName);
            window.Text = window.TabText = pad != null ? pad.Title : control.Name;
            if (pad != null && pad.Icon != null)
                window.Icon = pad.Icon;
            // Closing a pad only hides it, so its window is reused later. A view window really
            // closes, and FormClosed then drops it from the map and closes the view.
            window.HideOnClose = pad != null;
            window.DockAreas = pad != null ? DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float
                                          : DockAreas.Document;
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            // Mono has no focus hooks in the DockPanel: the focus entering a window, or a click in
            // it, makes its content active.
            window.Enter += delegate { SetActiveContent(content); };
            // Only the controls present at this moment are hooked, recursively; children added
            // later do not activate the content.
            Activates(control, content);
            if (view != null)
                window.FormClosed += delegate { windows.Remove(view); view.Close(); };
            windows[content] = window;
            return window;
        }

        private void Activates(Control control, object content)
        {
            control.Enter += delegate { SetActiveContent(content); };
            control.MouseDown += delegate { SetActiveContent(content); };
            foreach (Control child in control.Controls)
                Activates(child, content);
        }

        public void ShowView(AbstractViewContent view)
        {
            currentView = view;
            DockContent window = WindowOf(view);
            window.Show(dockPanel, DockState.Document);
            window.Activate();
            SetActiveContent(view);
        }

        public void ShowPad(IPadContent pad)
        {
            // A pad is recorded once, however often it is shown.
            if (!padContentCollection.Contains(pad))
                padContentCollection.Add(pad);
            // Each call docks the pad on the right, even if it was placed elsewhere before.
            WindowOf(pad).Show(dockPanel, DockState.DockRight);
        }

        public void ActivatePad(IPadContent pad)
        {
            DockContent window = WindowOf(pad);
            // A window with no DockPanel has never been shown, so it goes through ShowPad; a
            // hidden window is simply shown again.
            if (window.DockPanel == null)
                ShowPad(pad);
            else
                window.Show();
            window.Activate();
            SetActiveContent(pad);
        }

        /// <summary>Closes the open views and pads and forgets the pads.</summary>
        public void ClearCollections()
        {
            // Iterates over a copy because closing a view window removes it from windows.
            // HideOnClose is turned off so that pads really close instead of hiding.
            foreach (DockContent window in new List<DockContent>(windows.Values))
            {
                window.HideOnClose = false;
                window.Close();
            }
            windows.Clear();
            padContentCollection.Clear();
            currentView = null;
            activeContent = null;
        }

        /// <summary>Shows the view's pads as its saved layout places them; pads are matched by Name.</summary>
        public void LoadWithLayout(AbstractViewContent view)
        {
            currentView = view;
            try
            {
                // Pads to be placed must already be in PadContentCollection. A persist string that
                // matches no content returns null to the deserializer.
                dockPanel.LoadFromXml(view.PathToSaveLayout, delegate (string persistString)
                {
                    if (persistString == view.GetType().FullName)
                        return WindowOf(view);
                    foreach (IPadContent pad in padContentCollection)
                        if (pad.Name == persistString)
                            return WindowOf(pad);
                    return null;
                });
            }
            catch (Exception ex)
            {
                // On any failure, such as a missing layout file, the error is logged and every
                // known pad is docked on the right. The view itself is not shown on this path.
                LoggingService.Error(ex);
                foreach (IPadContent pad in padContentCollection)
                    ShowPad(pad);
            }
        }

        /// <summary>Saves where the current view's pads are to its PathToSaveLayout.</summary>
        public void SaveLayout()
        {
            if (currentView != null && currentView.PathToSaveLayout != null)
                dockPanel.SaveAsXml(currentView.PathToSaveLayout);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call runs the FormClosing handlers first, so OnClose is raised only when
            // none of them cancelled.
            base.OnFormClosing(e);
            if (!e.Cancel && OnClose != null)
                OnClose();
        }

        private class ContentWindow : DockContent
        {
            private readonly string persistString;

            public ContentWindow(string persistString)
            {
                this.persistString = persistString;
            }

            /// <summary>
            /// Every window is of this one type, so the default persist string could not tell them
            /// apart; the given key is returned instead.
            /// </summary>
            protected override string GetPersistString()
            {
                return persistString;
            }
        }
    }
}
