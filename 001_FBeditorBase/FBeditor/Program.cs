/*
 * Registers the string resources, then builds a Workbench and gives it File, program and Options
 * menus whose items run commands. Every menu item is created through Item, which records its
 * resource key so that a language change can re-read all captions. The program menu's edit items
 * get their visibility and enabled state again each time the menu opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FBeditor.Base;
using FBeditor.Base.Gui;
using ICSharpCode.Core;

namespace FBeditor
{
    /// <summary>
    /// Starts the workbench: the services, the arguments, the main window and its menus.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Holds the resource key of each menu item made by Item, and the LanguageChanged handler
        /// rewrites every caption from it. It is static, so it keeps the items of every workbench
        /// created.
        /// </summary>
        private static readonly Dictionary<ToolStripMenuItem, string> texts = new Dictionary<ToolStripMenuItem, string>();

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // These settings must be made before any window exists, because
            // SetCompatibleTextRenderingDefault throws once one has been created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateWorkbench(args));
        }

        /// <summary>The workbench with its menus, for the arguments the program was started with.</summary>
        public static Workbench CreateWorkbench(string[] args)
        {
            // The strings are registered before the Workbench is built, since its constructor
            // already reads the ready text. They also come before the filter line below, which
            // reads a string.
            ResourceService.RegisterStrings("FBeditor.Base.Resources.StringResources", typeof(Workbench).Assembly);
            ResourceService.RegisterStrings("FxEdit.Language.EditorResources", typeof(FxEdit.FxEdit).Assembly);
            // OpenCommand uses this filter only while Workbench.ActiveFilterPath equals this key.
            // Its label is read once, in the language current at this point.
            Workbench.FileFilters["/frmMain/FileFilter/FxEdit"] = ResourceService.GetString("Editor.PointsFile") + " (*.spf)|*.spf";
            Workbench.Arguments = args;
            Workbench workbench = new Workbench();
            workbench.MainMenuStrip.Items.Add(Menu("MainWindow.Menu.File",
                Command("MainWindow.Menu.Open", new OpenCommand()),
                Command("MainWindow.Menu.Save", new SaveCommand()),
                Command("MainWindow.Menu.SaveAs", new SaveAsCommand()),
                Item("MainWindow.Menu.Exit", delegate { workbench.Close(); })));
            // These items are kept in an array, apart from the ShowPanel item, so that the opening
            // handler below can update only them.
            ToolStripMenuItem[] fxEditItems = {
                Command("FxEdit.Menu.Refresh", new FxEdit.RefreshGraph()),
                Command("FxEdit.Menu.ZoomIn", new FxEdit.ZoomInGraph()),
                Command("FxEdit.Menu.ZoomOut", new FxEdit.ZoomOutGraph()),
                Command("FxEdit.Menu.DeleteAll", new FxEdit.DeleteAll()),
                Command("FxEdit.Menu.PointsPad", new FxEdit.ViewPointsPadMenuCommand()),
                Command("FxEdit.Menu.PropertyPad", new FxEdit.ViewPropertyPadMenuCommand()) };
            ToolStripMenuItem program = Menu("FxEdit.Menu.Program", Command("FxEdit.Menu.ShowPanel", new FxEdit.ShowPanel()));
            program.DropDownItems.AddRange(fxEditItems);
            Properties fxEditEdit = new Properties();
            fxEditEdit["name"] = "FxEdit";
            fxEditEdit["states"] = "Edit";
            IConditionEvaluator evaluator = new FxEdit.FxEditAddInConditionEvaluator();
            // Runs on every opening of the menu. Visibility follows the static flag, and enabled
            // state follows the evaluator's answer for the condition with name FxEdit and state
            // Edit, asked with no caller.
            program.DropDownOpening += delegate
            {
                foreach (ToolStripMenuItem item in fxEditItems)
                {
                    item.Visible = Workbench.ShowItemsInMenuProgram;
                    item.Enabled = evaluator.IsValid(null, new Condition(fxEditEdit));
                }
            };
            workbench.MainMenuStrip.Items.Add(program);
            // The dialog ends by hiding (OK) or disposing (Storno) itself, which under Mono does not end a
            // modal loop nor enable its owner again: it is shown owned, not modal.
            workbench.MainMenuStrip.Items.Add(Menu("MainWindow.Menu.Options",
                Item("MainWindow.Menu.Language", delegate { new frmLanguage().Show(Workbench.MainForm); })));
            ResourceService.LanguageChanged += delegate
            {
                foreach (KeyValuePair<ToolStripMenuItem, string> t in texts)
                    t.Key.Text = ResourceService.GetString(t.Value);
            };
            // started by the host with a block's arguments: the editor opens at once
            if (args.Length > 0)
                workbench.Shown += delegate { new FxEdit.ShowPanel().Run(); };
            return workbench;
        }

        /// <summary>
        /// A null click, as Menu passes, gives an item that only opens its drop-down.
        /// </summary>
        private static ToolStripMenuItem Item(string key, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(ResourceService.GetString(key), null, click);
            texts[item] = key;
            return item;
        }

        private static ToolStripMenuItem Command(string key, AbstractMenuCommand command)
        {
            // The same command object is run on every click.
            return Item(key, delegate { command.Run(); });
        }

        private static ToolStripMenuItem Menu(string key, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = Item(key, null);
            menu.DropDownItems.AddRange(items);
            return menu;
        }
    }
}
