/*
 * Drives the FxEdit editor inside the FBeditor workbench, which is started with block arguments
 * such as "fb=cndr", "nmax=" and "ts=". Points are pushed straight into the shared
 * FxData.Instance. The tests check what a block exports to the host on close, how the points pad
 * and property pad apply edits, and how points files and menu conditions behave. Exports go
 * through a map that HostProcess creates before the start and reads after the close. Each
 * workbench a test starts is closed or disposed before the test ends, because the data instance is
 * static.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FBeditor.Base.Gui;
using FxEdit;
using ICSharpCode.Core;
using Xunit;

namespace Tests
{
    public class FxEditTests
    {
        private static void AddPoints(params double[] xy)
        {
            // Values are read as x,y pairs, so an odd count reaches past the end of the array and
            // throws.
            for (int i = 0; i < xy.Length; i += 2)
                FxData.Instance.DataPoints.AddCusp(new Cusp(xy[i], xy[i + 1]));
        }

        /// <summary>Starts FBeditor as the host does for a block, adds points and closes it; returns what the host reads.</summary>
        private static string ExportOnClose(string[] args, params double[] xy)
        {
            string map = "fx_" + Guid.NewGuid().ToString("N");
            HostProcess.RunHost("create", map);
            try
            {
                string[] all = new string[args.Length + 1];
                args.CopyTo(all, 0);
                // The map argument goes last and, unlike the FuzzyGen form, carries no leading
                // slash.
                all[args.Length] = "mmf=" + map;
                Workbench workbench = FBeditorTests.Start(all);
                AddPoints(xy);
                // Closing the workbench performs the export; the map's backing file is removed in
                // finally even when the read fails.
                workbench.Close();
                return HostProcess.RunHost("read", map);
            }
            finally
            {
                File.Delete(Path.Combine("/dev/shm", map));
            }
        }

        [Theory]
        [InlineData("cndr", "3[0.0000 1.0000 2.0000][0.0000 0.5000 2.0000]", 0, 0, 1, 0.5, 2, 2)]
        [InlineData("cndr", "2[0.0000 1000.0000][0.0000 2.0000]", 0, 0, 1000, 2)]
        [InlineData("prgm", "2[0.0000 1.0000 2.0000][0.0000 0.5000 2.0000]", 0, 0, 1, 0.5, 2, 2)]
        [InlineData("bis", "1;2[1.0000 2.0000]", 0, 0, 1, 0.5, 2, 2)]
        [InlineData("anls", "0.0000;3[1.0000 2.0000][0.5000 2.0000]", 0, 0, 1, 0.5, 2, 2)]
        [InlineData("anls", "5.0000;1[][]", 0, 5)]
        public void BlockExportsItsPointsToTheHost(string block, string expected, params double[] xy)
        {
            Assert.Equal(expected, ExportOnClose(new[] { "fb=" + block, "nmax=10" }, xy));
        }

        [Fact]
        public void PsmpcExportsSplineSamplesEveryTs()
        {
            string text = ExportOnClose(new[] { "fb=psmpc", "nmax=100", "ts=0.5" }, 0, 0, 1, 0.5, 2, 2);
            // With ts=0.5 over X from 0 to 2 there are five samples. Substring(6, length-7) strips
            // "0.5;5[" and the closing "]", and samples 0, 2 and 4 fall on the given points, so
            // they equal those Y values.
            Assert.StartsWith("0.5;5[", text);
            string[] samples = text.Substring(6, text.Length - 7).Split(' ');
            Assert.Equal(new[] { "0.0000", "0.5000", "2.0000" }, new[] { samples[0], samples[2], samples[4] });
        }

        [Fact]
        public void PsmpcExportKeepsAtMostNMaxSamples()
        {
            string text = null;
            // Five samples would exceed nmax=4, so one AlotOfPoints warning appears and the export
            // keeps four.
            var shown = Dialogs.Close(() => text = ExportOnClose(new[] { "fb=psmpc", "nmax=4", "ts=0.5" }, 0, 0, 1, 0.5, 2, 2));
            Assert.Equal(new[] { ResourceService.GetString("FxEdit.Warning.AlotOfPoints") }, shown);
            Assert.StartsWith("0.5;4[", text);
        }

        [Fact]
        public void ClampedSplineEndsWithTheGivenSlopes()
        {
            var spline = new FxEdit.Interpolations.Interpolation();
            // The end slopes are given as 0.5 at x=0 and 1 at x=3; forward and backward
            // differences with h = 1e-6 check them to three places, and the curve must still pass
            // through (1,1).
            spline.MakeCoefCubicSpline(new[] { new Cusp(0, 0), new Cusp(1, 1), new Cusp(3, 0) }, 0.5, 1);
            double h = 1e-6;
            Assert.Equal(1, spline.CubicEvaluate(1), 6);
            Assert.Equal(0.5, (spline.CubicEvaluate(h) - spline.CubicEvaluate(0)) / h, 3);
            Assert.Equal(1, (spline.CubicEvaluate(3) - spline.CubicEvaluate(3 - h)) / h, 3);
        }

        private static void Type(DataGridView grid, int column, int row, string text)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // EndEdit returns false for a refused value, and cancelling then ends the edit;
            // DoEvents lets the grid's queued handlers run before the data is checked.
            if (!grid.EndEdit())
                grid.CancelEdit();
            Application.DoEvents();
        }

        [Fact]
        public void ValueTypedInThePointsPadMovesThePointOnce()
        {
            Workbench workbench = FBeditorTests.Start("fb=psmpc", "nmax=100");
            try
            {
                AddPoints(0, 0, 1, 0.5, 2, 2);
                DataGridView grid = (DataGridView)PointsPad.Instance.Control.Controls[0];
                int edits = 0;
                // Typing 1.5 as Y of row 1 raises exactly one edit event, while "NaN" as X of row
                // 2 raises none and leaves X at 2.0.
                FxData.Instance.DataPoints.EditCuspEvent += delegate { edits++; };

                Type(grid, 1, 1, "1.5");
                Assert.Equal(1, edits);
                Assert.Equal(1.5, FxData.Instance.DataPoints.Cusps[1].Y);

                Type(grid, 0, 2, "NaN");
                Assert.Equal(1, edits);
                Assert.Equal(2.0, FxData.Instance.DataPoints.Cusps[2].X);

                // psmpc counts X from zero: a negative X is refused and its point dropped
                var shown = Dialogs.Close(() => Type(grid, 0, 1, "-1"));
                Assert.Equal(new[] { ResourceService.GetString("FxEdit.CuspOutOfRange") }, shown);
                // The refused point at X=1 is removed, leaving X values 0 and 2.
                Assert.Equal(new[] { 0.0, 2.0 }, FxData.Instance.DataPoints.ArrayXCoor);
            }
            finally { workbench.Dispose(); }
        }

        /// <summary>Starts FBeditor for a block with a points file, adds (1,2) and (3,4) and closes it, which writes the file.</summary>
        private static string WritePointsFile(params string[] args)
        {
            string spf = Path.Combine(Path.GetTempPath(), "fx" + Guid.NewGuid().ToString("N") + ".spf");
            string[] all = new string[args.Length + 1];
            args.CopyTo(all, 0);
            all[args.Length] = spf;
            Workbench first = FBeditorTests.Start(all);
            AddPoints(1, 2, 3, 4);
            first.Close();
            return spf;
        }

        [Fact]
        public void FileOpenedInAPlainWorkbenchBecomesTheEditorsData()
        {
            string spf = WritePointsFile("fb=psmpc", "nmax=100");

            Workbench workbench = FBeditorTests.Start();
            try
            {
                new ShowPanel().Run();
                // opened a second time, the editor replaces the first, which no longer answers the commands
                new ShowPanel().Run();
                FxData before = FxData.Instance;
                Control editor = workbench.ActiveViewContent.Control;
                // OpenFile is private, so it is called by reflection. It replaces FxData.Instance
                // with a new object whose painter is the PSMPC one, matching the block that wrote
                // the file, and whose points are the saved X values 1 and 3.
                editor.GetType().GetMethod("OpenFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { spf });
                Assert.NotSame(before, FxData.Instance);
                Assert.IsType<PSMPC.DataPaintPSMPC>(FxData.Instance.DataPaint);
                Assert.Equal(new[] { 1.0, 3.0 }, FxData.Instance.DataPoints.ArrayXCoor);
                Assert.Single(Dialogs.Close(() => new SaveCommand().Run()));
            }
            finally { workbench.Dispose(); }
        }

        [Fact]
        public void PointsFileIsWrittenOnCloseAndOpenedAtStart()
        {
            string spf = WritePointsFile("fb=cndr", "nmax=10");
            Assert.True(File.Exists(spf));

            Workbench second = FBeditorTests.Start("fb=cndr", "nmax=10", spf);
            try
            {
                Assert.Equal(2, FxData.Instance.DataPoints.Cusps.Count);
                Assert.Equal(3.0, FxData.Instance.DataPoints.Cusps[1].X);
                Assert.Equal(4.0, FxData.Instance.DataPoints.Cusps[1].Y);
            }
            finally { second.Dispose(); }
        }

        private static void Raise(object target, string method, EventArgs e)
        {
            // The method is looked up by the exact type of the event args, so a MouseEventArgs
            // selects OnMouseDown(MouseEventArgs).
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(target, new object[] { e });
        }

        private static GridItem Find(GridItem item, string property)
        {
            // Depth-first search for the first row whose property has the given name, returning
            // null when none matches.
            if (item.PropertyDescriptor != null && item.PropertyDescriptor.Name == property)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, property);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void PropertyChangedInThePadIsSavedUnderItsKey()
        {
            Workbench workbench = FBeditorTests.Start("fb=cndr");
            try
            {
                // a click in the chart makes the editor the active content, whose settings the pad shows
                Control chart = workbench.ActiveViewContent.Control.Controls["zdgWorkspace"];
                Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                PropertyGrid grid = PropertyPad.Grid;
                Assert.Same(FxData.Instance.DataPaint, grid.SelectedObjects[0]);

                GridItem root = grid.SelectedGridItem;
                // Starting from the root lets the search reach rows in every category, not only
                // the selected one.
                while (root.Parent != null)
                    root = root.Parent;
                GridItem showRaster = Find(root, "ShowRaster");
                bool before = FxData.Instance.DataPaint.ShowRaster;
                // as a user's edit does: the row is selected, then its entry takes the new value
                showRaster.Select();
                object[] args = { !before, null };
                // SetValue is invoked by reflection, and its out string parameter receives any
                // error; the new value must reach both the paint settings and the
                // FxEdit.Graph.ShowRaster key.
                showRaster.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(showRaster, args);

                Assert.Equal(!before, FxData.Instance.DataPaint.ShowRaster);
                Assert.Equal(!before, PropertyService.Get("FxEdit.Graph.ShowRaster", before));
            }
            finally { workbench.Dispose(); }
        }

        [Fact]
        public void MenuCommandsApplyOnlyWhileTheEditorIsOpen()
        {
            var evaluator = new FxEditAddInConditionEvaluator();
            var edit = new Properties();
            edit["name"] = "FxEdit";
            edit["states"] = "Edit";
            var view = new Properties();
            view["name"] = "FxEdit";
            view["states"] = "View";

            Workbench workbench = FBeditorTests.Start();
            try
            {
                // With the active add-in set to "None" the Edit condition is false. Once ShowPanel
                // opens the editor it holds, while the View state for the same name stays false.
                Workbench.ActiveAddIn = "None";
                Assert.False(evaluator.IsValid(null, new Condition(edit)));
                new ShowPanel().Run();
                Assert.True(evaluator.IsValid(null, new Condition(edit)));
                Assert.False(evaluator.IsValid(null, new Condition(view)));
            }
            finally { workbench.Dispose(); }
        }
    }
}
