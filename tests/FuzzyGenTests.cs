/*
 * Exercises the FuzzyGen main form by starting it from command-line arguments, reaching its
 * private data and controls by reflection or by name, and checking what it computes, shows and
 * exports. WriteProject serializes a small project with XmlSerializer so that a test can load it
 * by path. The host tests create a shared map through HostProcess, start the form with "/fb=FLCU"
 * and "/mmf=", and read the export back after the form closes. Dialogs.Close catches the message
 * boxes the form raises so they can be compared with localized strings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using FuzzyGen;
using Xunit;

namespace Tests
{
    public class FuzzyGenTests
    {
        internal static T Field<T>(object o, string name)
        {
            // Walks from the runtime type up through its base types until a field of that name
            // appears; a name that no type declares ends in a null BaseType and a null reference
            // failure.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
        }

        /// <summary>A project of two U functions, one V function, two outputs and two rules, in a folder "src".</summary>
        private static string WriteProject()
        {
            var data = new FLCUData();
            data.Bounds_U = new Bounds(0, 10);
            data.Bounds_V = new Bounds(-1, 1);
            data.Bounds_Y = new Bounds(0, 100);
            data.MsfList_U.Add(new MembershipFunction("u1", 0, 5, 5, 10));
            data.MsfList_U.Add(new MembershipFunction("u2", 2, 3, 4, 6));
            data.MsfList_V.Add(new MembershipFunction("v1", -1, 0, 0, 1));
            data.MsfList_Y.Add(new OutputFunction("y1", 50));
            data.MsfList_Y.Add(new OutputFunction("y2", 20.5f));
            data.ProdRulesList.Add(new ProductionRule("u1", "v1", "y1"));
            data.ProdRulesList.Add(new ProductionRule("u2", "v1", "y2"));
            string dir = Path.Combine(Path.GetTempPath(), "fg" + Guid.NewGuid().ToString("N"), "src");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "project.xml");
            using (var w = new StreamWriter(file))
                new XmlSerializer(typeof(FLCUData)).Serialize(w, data);
            return file;
        }

        private static MainForm Open(params string[] args)
        {
            var form = new MainForm(args);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void HostContextExportsTheLoadedProjectOnExit()
        {
            string project = WriteProject();
            string map = "fuzzy_" + Guid.NewGuid().ToString("N");
            // The host creates the named map before the form starts, and the finally block removes
            // its backing file under /dev/shm whether or not the assertions pass.
            HostProcess.RunHost("create", map);
            try
            {
                MainForm form = Open("/fb=FLCU", "/mmf=" + map, project);
                Assert.Equal(RunContext.TELRETIA, MainForm.Context);
                form.Close();

                // The export is one semicolon-separated line whose bracketed groups hold the U
                // trapezoids, the V trapezoid, the outputs and the rules in the order the project
                // stores them; the Simulink test expects the same string.
                Assert.Equal("10;0;2;1;-1;1;2;2;[0 5 5 10;2 3 4 6];[-1 0 0 1];[50 0 0;20.5 0 0];[1 1 1 100;2 1 2 100]",
                    HostProcess.RunHost("read", map));
            }
            finally
            {
                File.Delete(Path.Combine("/dev/shm", map));
            }
        }

        [Fact]
        public void HostContextKeepsAProjectFileItCannotRead()
        {
            string project = WriteProject();
            // Overwriting the project with text that is not XML makes loading fail, so the form
            // reports the file by name and, once closed, leaves its content unchanged.
            File.WriteAllText(project, "no project");
            MainForm form = null;
            var shown = Dialogs.Close(() => form = Open("/fb=FLCU", "/mmf=fuzzy_none", project));
            Assert.Equal(new[] { MainForm.GetLocalizedString("DataFromFile") + project + MainForm.GetLocalizedString("IsntToBeNotValid") }, shown);
            Dialogs.Close(form.Close);
            Assert.Equal("no project", File.ReadAllText(project));
        }

        [Fact]
        public void SimulinkContextWritesTheExportToTheFile()
        {
            // The culture belongs to the test thread, so it is saved here and restored in finally
            // to keep it from reaching later tests.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string project = WriteProject();
            string output = Path.Combine(Path.GetDirectoryName(project), "flcu.txt");
            MainForm form;
            try
            {
                // a decimal comma in the user's culture does not reach the export
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("cs-CZ");
                // With "/s" the form runs in the Simulink context and "/mmf=" names an output
                // file, which is written on close with decimal points even though the culture is
                // cs-CZ.
                form = Open("/fb=FLCU", "/mmf=" + output, "/s", project);
                Assert.Equal(RunContext.SIMULINK, MainForm.Context);
                form.Close();
                Assert.Equal("10;0;2;1;-1;1;2;2;[0 5 5 10;2 3 4 6];[-1 0 0 1];[50 0 0;20.5 0 0];[1 1 1 100;2 1 2 100]",
                    File.ReadAllText(output));
                Assert.Equal("cs-CZ", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

            // a file that cannot be written is reported
            form = Open("/fb=FLCU", "/mmf=" + Path.Combine(output, "none", "flcu.txt"), "/s", project);
            // The output path treats the file flcu.txt as a folder, so the write fails and exactly
            // one message is shown, starting with the WFMB.sendingTSimulink string.
            var shown = Dialogs.Close(form.Close);
            Assert.StartsWith(MainForm.GetLocalizedString("WFMB.sendingTSimulink"), Assert.Single(shown));
        }

        [Fact]
        public void AddingARuleAddsARowAndKeepsTheSurfaceDrawable()
        {
            MainForm form = Open();
            try
            {
                FLCUData data = Field<FLCUData>(form, "data");
                Assert.Single(data.ProdRulesList);
                // A new form holds one rule, and the rule added after selecting tab 3 has the Uid
                // msfU1.
                Find<TabControl>(form, "tabControl1").SelectedIndex = 3;
                Find<Button>(form, "ruleAddButton").PerformClick();
                Assert.Equal(2, data.ProdRulesList.Count);
                Assert.Equal("msfU1", data.ProdRulesList[1].Uid);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void GridRefusesAnInvalidValueAndPointsOutOfOrder()
        {
            MainForm form = Open();
            try
            {
                MyDataGridView grid = Find<MyDataGridView>(form, "dataGrid_U");
                FLCUData data = Field<FLCUData>(form, "data");

                // Text that is not a number is refused with the MDV.notvalval message, and X2 of
                // the first U function keeps 0.5.
                grid.CurrentCell = grid[2, 0];
                var shown = Dialogs.Close(() => { grid.BeginEdit(true); grid.EditingControl.Text = "abc"; grid.EndEdit(); });
                Assert.Contains(MainForm.GetLocalizedString("MDV.notvalval"), shown);
                Assert.Equal(0.5f, data.MsfList_U[0].X2);

                // CancelEdit discards the refused edit before the second try; 0.9 parses as a
                // number yet is still reported with MDV.inside2, and lockEditMode stays set.
                grid.CancelEdit();
                grid.CurrentCell = grid[2, 0];
                shown = Dialogs.Close(() => { grid.BeginEdit(true); grid.EditingControl.Text = "0.9"; grid.EndEdit(); });
                Assert.StartsWith(MainForm.GetLocalizedString("MDV.inside2"), Assert.Single(shown));
                Assert.True(grid.lockEditMode);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void MinAndMaxAreCheckedBeforeTheBoundsChange()
        {
            MainForm form = Open();
            try
            {
                funcInterface fi = Find<funcInterface>(form, "funcInterfaceU");
                FLCUData data = Field<FLCUData>(form, "data");

                // These steps run in order against one funcInterface: a text that is not a number
                // resets the min to "0", and with the max at 1 a min of 1 is refused.
                fi.txtMin.Text = "abc";
                Assert.Equal(new[] { MainForm.GetLocalizedString("MINValueIsNotValidResetingToDefaultValue") }, Dialogs.Close(fi.minChanged));
                Assert.Equal("0", fi.txtMin.Text);

                fi.txtMin.Text = "1";
                Assert.Equal(new[] { MainForm.GetLocalizedString("ValueCannotBeMinimumResetingToDefaultValue") }, Dialogs.Close(fi.minChanged));

                // A max of 0.5 is refused with BoundsValueError and Bounds_U.Max stays 1, while a
                // max of 10 passes silently and changes only the U bounds, leaving V and Y at 1.
                fi.txtMax.Text = "0.5";
                Assert.Equal(new[] { MainForm.GetLocalizedString("BoundsValueError") }, Dialogs.Close(fi.maxChanged));
                Assert.Equal(1f, data.Bounds_U.Max);

                fi.txtMax.Text = "10";
                Assert.Empty(Dialogs.Close(fi.maxChanged));
                Assert.Equal(10f, data.Bounds_U.Max);
                Assert.Equal(1f, data.Bounds_V.Max);
                Assert.Equal(1f, data.Bounds_Y.Max);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void SurfaceIsTheWeightedAverageOfTheRules()
        {
            string project = WriteProject();
            MainForm form = Open(project);
            try
            {
                // a rule whose output is missing adds nothing, to the numerator or the weights
                Field<FLCUData>(form, "data").ProdRulesList.Add(new ProductionRule("u1", "v1", "y9"));
                DXView view = Find<DXView>(form, "DXView");
                // With 5 samples over U from 0 to 10 the step is 2.5, so first indexes 0, 1 and 2
                // are u = 0, 2.5 and 5, and index 2 over V from -1 to 1 is v = 0.
                view.PolygonCount = 5;
                float[,] h = Field<float[,]>(view, "heights");
                Assert.Equal(0f, h[0, 2]);                       // u=0: no rule fires
                // At u=2.5, u1 and u2 are both 0.5 and v1 is 1, so (0.5*50 + 0.5*20.5) / 1 =
                // 35.25; at u=5, u1 is 1 and u2 is 0.5, so (50 + 10.25) / 1.5 = 6025/150.
                Assert.Equal(35.25f, h[1, 2], 3);                // u=2.5, v=0
                Assert.Equal(6025f / 150f, h[2, 2], 3);          // u=5, v=0

                string bmp = Path.Combine(Path.GetDirectoryName(project), "surface.bmp");
                view.takeScreenshot(bmp);
                // The screenshot file must begin with the two bitmap header bytes "BM".
                Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(bmp), 0, 2));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void LanguageSwitchTranslatesTheWindowAndMessages()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            MainForm form = Open();
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("cs");
                // RefreshUILanguage retranslates the open form in place after the culture switch,
                // and GetLocalizedString follows the same culture.
                MainForm.RefreshUILanguage(form);
                Assert.Equal("Soubor", Find<MenuStrip>(form, "menuStrip1").Items["fileToolStripMenuItem"].Text);
                Assert.Equal("Přidat", Find<Button>(form, "addButton").Text);
                Assert.Equal("Upozornění", MainForm.GetLocalizedString("UserWarning"));

                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                MainForm.RefreshUILanguage(form);
                Assert.Equal("File", Find<MenuStrip>(form, "menuStrip1").Items["fileToolStripMenuItem"].Text);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                form.Dispose();
            }
        }

        [Fact]
        public void ScreenshotIsRefusedWithoutRules()
        {
            MainForm form = Open();
            try
            {
                Find<TabControl>(form, "tabControl1").SelectedIndex = 3;
                DataGridView rules = Find<DataGridView>(form, "dataGrid_R");
                rules.CurrentCell = rules[0, 0];
                // Deleting the only rule of a new form leaves the surface without rules, so the
                // screenshot command shows just the
                // DeviceNotPresentOrDataForSurfaceDefinitionNotComplete message.
                Find<Button>(form, "ruleDelButton").PerformClick();
                var shown = Dialogs.Close(() => ((ToolStripMenuItem)Find<MenuStrip>(form, "menuStrip1").Items["takeScreenToolStripMenuItem"]).PerformClick());
                Assert.Equal(new[] { MainForm.GetLocalizedString("DeviceNotPresentOrDataForSurfaceDefinitionNotComplete") }, shown);
            }
            finally { form.Dispose(); }
        }
    }
}
