/*
 * Drives the FBeditor workbench end to end. Each test builds it through the program's own start
 * path over a fresh temporary configuration folder, shows it and lets pending messages run before
 * asserting. UseConfig swaps the property service's private static folder and drops its loaded
 * properties, so the next read loads that folder as a new start would. The layout test relies on
 * this to open a second workbench over the files the first one saved. Workbenches are disposed,
 * and the language is restored, in finally blocks because that state is static and outlives the
 * test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FBeditor.Base;
using FBeditor.Base.Gui;
using ICSharpCode.Core;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    public class FBeditorTests
    {
        /// <summary>Points the property service at a configuration folder, read anew as at a start.</summary>
        private static void UseConfig(string folder)
        {
            typeof(PropertyService).GetField("configDirectory", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, folder);
            typeof(PropertyService).GetField("properties", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>The workbench as the FBeditor start makes it, with a fresh configuration folder.</summary>
        internal static Workbench Start(params string[] args)
        {
            // A new GUID-named folder per start keeps each test's settings and saved layout apart.
            UseConfig(Path.Combine(Path.GetTempPath(), "fbe" + Guid.NewGuid().ToString("N")));
            ResourceService.Language = "en";
            Workbench workbench = FBeditor.Program.CreateWorkbench(args);
            workbench.Show();
            // DoEvents runs the messages queued by Show before the test reads the window.
            Application.DoEvents();
            return workbench;
        }

        internal static DockPanel Docking(Workbench workbench)
        {
            // Only direct children are searched; null means no dock panel sits at the top level.
            foreach (Control c in workbench.Controls)
                if (c is DockPanel)
                    return (DockPanel)c;
            return null;
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void LanguageDialogSwitchesTheWorkbenchStrings()
        {
            Workbench workbench = Start();
            try
            {
                var dialog = new frmLanguage();
                dialog.Show();
                ListView list = (ListView)dialog.Controls.Find("lstvLng", true)[0];
                // Two languages are listed, and pressing OK with the default selection leaves
                // English in place.
                Assert.Equal(2, list.Items.Count);

                Click(dialog, "btnOK");
                Assert.Equal("en", ResourceService.Language);

                dialog = new frmLanguage();
                dialog.Show();
                list = (ListView)dialog.Controls.Find("lstvLng", true)[0];
                // Selects only the row whose second column reads "cs", so OK applies Czech and the
                // status bar and first menu take their Czech texts at once.
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.SubItems[1].Text == "cs";
                Click(dialog, "btnOK");
                Assert.Equal("cs", ResourceService.Language);
                Assert.Equal("Připraven", Workbench.StatusBar.Items[0].Text);
                Assert.Equal("&Soubor", workbench.MainMenuStrip.Items[0].Text);
            }
            finally
            {
                ResourceService.Language = "en";
                workbench.Dispose();
            }
        }

        [Fact]
        public void LayoutSavedOnCloseIsRestoredInANewWorkbench()
        {
            Workbench first = Start("fb=cndr");
            string config = PropertyService.ConfigDirectory;
            DockContent points = null;
            foreach (IDockContent c in Docking(first).Contents)
                if (((DockContent)c).TabText == ResourceService.GetString("FxEdit.PointsPad.Title"))
                    points = (DockContent)c;
            Assert.NotNull(points);
            // Closing the first workbench writes its layout, including this dock state, to
            // FxEdit.Layout.xml in its configuration folder.
            points.DockState = DockState.DockBottom;
            first.Close();
            Assert.True(File.Exists(Path.Combine(config, "FxEdit.Layout.xml")));

            // The second workbench is made without Start, which would pick a new folder, so it
            // reads the layout the first one saved and comes back with the pad at the bottom and
            // three contents.
            UseConfig(config);
            Workbench second = FBeditor.Program.CreateWorkbench(new[] { "fb=cndr" });
            second.Show();
            Application.DoEvents();
            try
            {
                DockState state = DockState.Unknown;
                foreach (IDockContent c in Docking(second).Contents)
                    if (((DockContent)c).TabText == ResourceService.GetString("FxEdit.PointsPad.Title"))
                        state = c.DockHandler.DockState;
                Assert.Equal(DockState.DockBottom, state);
                Assert.Equal(3, Docking(second).Contents.Count);
            }
            finally { second.Dispose(); }
        }
    }
}
