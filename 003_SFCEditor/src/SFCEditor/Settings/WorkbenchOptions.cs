using System;
using System.Windows.Forms;


namespace SFCEditor.Settings
{
    /// <summary>
    /// The class for holding the <c>options form</c> instance.
    /// </summary>
    public static class WorkbenchOptions
    {
        /// <summary>
        /// Holds the one open options form, or null while no form is open.
        /// </summary>
        private static FrmOptions _frmOptions;

        /// <summary>
        /// This event raised when the options are being showed.
        /// </summary>
        public static event EventHandler OptionsShow;

        /// <summary>
        /// This event raised when the settings should be applied.
        /// </summary>
        public static event EventHandler ApplySettings;

        #region Methods

        /// <summary>
        /// Show the options form.
        /// </summary>
        public static void ShowOptions()
        {
            if (_frmOptions == null)
            {
                _frmOptions = new FrmOptions();

                // This is raised before Show, with the form as sender and the field already set.
                // Listeners can therefore add pages through AddNode or AddNodes before the form
                // appears.
                RaiseShowOptions();

                //Add an eventhandler.
                _frmOptions.ApplySettings += new EventHandler(ApplySettingsMethod);
                _frmOptions.Show();

                //Set _frmOptions to null when it is closed.
                _frmOptions.CloseWindow += delegate { _frmOptions = null; };
            }
            else
            {
                _frmOptions.Activate();
            }
        }

        private static void ApplySettingsMethod(object sender, EventArgs e)
        {
            if (ApplySettings != null)
            {
                ApplySettings(sender, e);
            }
        }

        /// <summary>
        /// Activate the apply-button.
        /// </summary>
        public static void EnableApply()
        {
            // This may only be called while the form is open, because the field is null otherwise.
            _frmOptions.EnableApply();
        }



        private static void RaiseShowOptions()
        {
            if (OptionsShow != null)
            {
                OptionsShow(_frmOptions, EventArgs.Empty);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the options form.
        /// </summary>
        public static FrmOptions OptionsForm
        {
            get { return _frmOptions; }
        }

        #endregion

        
        /// <summary>
        /// Add a node which has no parent page
        /// </summary>
        /// <param name="page">The optionpage, which will be added.</param>
        public static void AddNode(IOptionPage page)
        {
            // Pages added while no form is open are dropped.
            if (_frmOptions == null)
            {
                return;
            }
            _frmOptions.AddNode(page);
        }

        /// <summary>
        /// Add more pages later.
        /// </summary>
        /// <param name="options"></param>
        public static void AddNodes(IOptions options)
        {
            if (_frmOptions == null || options.Pages == null)
            {
                return;
            }
            //check import pages and nodes
            foreach (IOptionPage page in options.Pages)
            {
                // A page that is its own root is top-level. Any other page is placed under its
                // parent, and a parent still missing from the tree is added first.
                if (page.Equals(page.RootPage))
                {
                    _frmOptions.AddNode(page);
                }
                else
                {
                    _frmOptions.AddNodeToRoot(page);
                }
            }
        }

        public static void ChangeCaption()
        {
            // Like EnableApply, this requires an open form.
            _frmOptions.RefreshCaption();
        }
    }
}
