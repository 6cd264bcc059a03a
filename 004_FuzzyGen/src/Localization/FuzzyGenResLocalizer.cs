/*
 * Supplies the program's UI text by mapping StringId values to strings. A static Localizer.Active
 * holds the current localizer and starts as a FuzzyGenResLocalizer; assigning it fires
 * ActiveChanged so listeners can refresh their text. The resource-based localizer sets the current
 * thread's UI culture from the Language setting, then looks up each id's enum name in the
 * FuzzyGen.LocalizationRes resources. The base class instead returns fixed English names for the
 * first eleven menu ids.
 */
using System;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;


namespace FuzzyGen.Localization
{
    [global::System.ComponentModel.ToolboxItem(false)]
    public abstract class Localizer
    {
        /// <summary>
        /// The static initializer builds the default localizer, which also changes CurrentUICulture
        /// on whichever thread first touches Localizer.
        /// </summary>
        static Localizer active = CreateDefaultLocalizer();

        public static event EventHandler ActiveChanged;

        [global::System.ComponentModel.Browsable(false)]
        public static Localizer Active
        {
            get { return Localizer.active; }
            set
            {
                // Assigning null installs a fresh default instead of storing null, so Active stays
                // non-null after any assignment.
                if (value == null)
                {
                    Localizer.active = CreateDefaultLocalizer();
                }
                else
                {
                    Localizer.active = value;
                }
                // Raised on every assignment, even when the same instance is assigned again.
                RaiseActiveChanged();

            }
        }
        /// <summary>
        /// Public so callers can notify listeners without replacing Active; the sender is the
        /// current Active and the arguments are empty.
        /// </summary>
        public static void RaiseActiveChanged()
        {
            // Checking for null avoids invoking the event when no handler is subscribed.
            if (ActiveChanged != null)
            {
                ActiveChanged(Active, EventArgs.Empty);
            }
        }

        public static Localizer CreateDefaultLocalizer()
        {
            return new FuzzyGenResLocalizer();
        }

       

        #region Properties
        public virtual string Language { get { return "en"; } }
        #endregion

        #region GetLocalizedString
        public virtual string GetLocalizedString(StringId id)
        {
            String retVal = "";

            switch (id)
            {
                case StringId.FileToolStripMenuItem: return "FileTool";
                case StringId.OptionsToolStripMenuItem: return "OptionTool";
                case StringId.TakeScreenToolStripMenuItem: return "TakeScreenTool";
                case StringId.HelpToolStripMenuItem: return "HelpTool";
                case StringId.NewToolStripMenuItem: return "NewTool";
                case StringId.SaveDigToolStripMenuItem: return "SaveTool";
                case StringId.LoadToolStripMenuItem: return "LoadTool";
                case StringId.ExitToolStripMenuItem: return "ExitTool";
                case StringId.DViewToolStripMenuItem: return "ViewTool";
                case StringId.DMFuEditorToolStripMenuItem: return "EditTool";
                case StringId.AboutToolStripMenuItem: return "AboutTool";
                

                // Any id without a case, such as tabPage1 or UserWarning, yields an empty string
                // here.
                default:
                    retVal = "";
                    break;
            }

            return retVal;
        }
        #endregion
    }

   
    public class FuzzyGenResLocalizer : Localizer
    {
        private ResourceManager manager;

        public string OnErrorThrowExceptionString
        {
            get
            {
                return _onErrString;
            }
            set
            {
                _onErrString = value;
            }
        }
        private string _onErrString = "The localized string for {0} is not found";

        #region Constructors

        public FuzzyGenResLocalizer()
            : base()
        {
            CreateResourceManager();
        }



        #endregion
        #region CreateResourceManager
        /// <summary>
        /// Virtual so subclasses can change how the manager is built. Resources held by a previous
        /// manager are released before it is replaced.
        /// </summary>
        protected virtual void CreateResourceManager()
        {
            if (manager != null)
            {
                manager.ReleaseAllResources();
            }
            // GetString without a culture argument uses CurrentUICulture, so this line makes later
            // lookups follow the Language setting. The CultureInfo constructor throws if the
            // setting is not a recognised culture name.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(FuzzyGen.Properties.Settings.Default.Language);
            this.manager = new System.Resources.ResourceManager("FuzzyGen.LocalizationRes", typeof(FuzzyGenResLocalizer).Assembly);

        }
        #endregion

        #region Properties
        protected virtual ResourceManager Manager { get { return manager; } }

        /// <summary>
        /// Reads the setting on each call, so this value can differ from the culture applied at
        /// construction if the setting changes afterwards.
        /// </summary>
        public override string Language
        {
            get { return FuzzyGen.Properties.Settings.Default.Language; }

        }

        #endregion


        #region GetLocalizedString
        public override string GetLocalizedString(StringId id)
        {

            // The enum member name is the resource key; for example, StringId.UserWarning looks up
            // "UserWarning".
            String tmpId = id.ToString();
            String retVal = "";

            try
            {
                // ResourceManager.GetString returns null for a key that is absent, so callers can
                // receive null rather than "???".
                retVal = Manager.GetString(tmpId);
            }
            catch
            {
                // Any exception thrown during lookup, such as a missing resource set, is replaced
                // by "???" instead of being propagated.
                return "???";
            }

            return retVal;
        }

        #endregion
    }
    /// <summary>
    /// Member names double as resource keys, so renaming a member changes which resource entry is
    /// read.
    /// </summary>
    public enum StringId
    {
        FileToolStripMenuItem,
        OptionsToolStripMenuItem,
        TakeScreenToolStripMenuItem,
        HelpToolStripMenuItem,
        NewToolStripMenuItem,
        SaveDigToolStripMenuItem,
        LoadToolStripMenuItem,
        ExitToolStripMenuItem,
        DViewToolStripMenuItem,
        DMFuEditorToolStripMenuItem,
        AboutToolStripMenuItem,
        exportToREXFLCUToolStripMenuItem,
        tabPage1,
        tabPage2,
        tabPage3,
        tabPage4,
        qualityToolStripMenuItem,
        lowToolStripMenuItem,
        mediumToolStripMenuItem,
        highToolStripMenuItem,
        drawWireframeToolStripMenuItem,
        resetCameraToolStripMenuItem,
        reinitializeToolStripMenuItem,
        valueSnappingToolStripMenuItem,
        addButton,
        del,
        lblMin,
        lblMax,
        btnFit,
        ruleAddButton,
        ruleDelButton,
        NeedsToBeSaved,
        UserWarning,
        ExitConfirmQuestion,
        CannotTakeScreenshotToFile,
        DeviceNotPresentOrDataForSurfaceDefinitionNotComplete,
        ReachedMaximumAllowedCount,
        ErrorInTableCellRepairItBeforeNextOperation,
        OneOrMoreMembershipFuncUVAndYMustBeDefinedToCreateNewRule,
        ErrorInMembershipFunctionsDefinitionRepairIt,
        ImportedFileNotFoundCreatingCleanProject,
        FileLoadFromCommandLineNotFoundCreatingNewProject,
        ErrorCanTSaveTo,
        DataFromFile,
        UnsavedProject,
        IsntToBeNotValid,
        CannotUse3dGraphicDevice3dViewNotAvaible,
        CannotReinitialize3dDevice,
        ErorInData,
        ErrorWhenDrawing3dSurface,
        BoundsValueError,
        ValueCannotBeMaximumResetingToDefaultValue,
        MAXValueIsNotValidResetingToDefaultValue,
        MINValueIsNotValidResetingToDefaultValue,
        ValueCannotBeMinimumResetingToDefaultValue,
        ExporttedConfiguration,
        FailedInteractingWithFuzzyLogicControllerUnit,
        ExitAndExport
        
    };
}
