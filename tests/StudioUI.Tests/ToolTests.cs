/*
 * Exercises four studio tools through their real code: the constant spaced grid dialog, the SNIRH
 * station viewer, the shapefile to grid data conversion and the project wizard's third step. Each
 * UI test shows a fresh main form or wizard and finds the docked dialog among the main form's dock
 * panel contents. It sets designer controls through the Field helper, because those fields are
 * private. Modal windows are answered through the fixture's Answer helper, which gets one callback
 * for each window the action is expected to open.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using Tests.Common;
using Xunit;

namespace StudioUI.Tests
{
    [Collection("StudioUI")]
    public class ToolTests
    {
        private readonly StudioUIFixture fixture;

        public ToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A missing field name gives a null FieldInfo, so the call throws and a renamed designer
        /// field shows up as a test failure.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ConstantSpacedGrid_WritesTheGridWithinTheRestrictedLicenceAndPutsItOnTheMap()
        {
            string file = Path.Combine(fixture.Folder, "Bay.grd");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                new ConstructConstantSpacedGridTool().InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, null);
                var tool = main.dockPanelMain.Contents.OfType<DlgConstructConstantSpacedGrid>().Single();
                Application.DoEvents();
                // Presetting the save dialog's file name means that answering it with Save writes
                // into the fixture folder.
                Field<SaveFileDialog>(tool, "saveFileDialog1").FileName = file;

                // The tool is expected to refuse 200 cells: OK dismisses its message and no file
                // may appear.
                Field<NumericUpDown>(tool, "iubkryptonNumericUpDown").Value = 200;
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save"), box => StudioUIFixture.Click(box, "OK"));
                Assert.False(File.Exists(file));

                Field<NumericUpDown>(tool, "iubkryptonNumericUpDown").Value = 20;
                Field<NumericUpDown>(tool, "jubkryptonNumericUpDown").Value = 10;
                // With 20 by 10 cells the save dialog opens first and a question follows, answered
                // No. The grid is then read back from disk and must be on the map under its file
                // name without extension.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save"), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "No"));
                var grid = new Grid(file);
                Assert.Equal(new[] { 20, 10 }, new[] { grid.IUB, grid.JUB });
                Assert.Equal(file, layerManager.GetLayerByName("Bay").FileName);
            }
        }

        [Fact]
        public void SnirhTool_ShowsTheStationsOfTheCheckedTypesFromTheStationFiles()
        {
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            // Builds one semicolon-separated record of 22 fields: eight leading fields, twelve
            // empty ones and two closing ones, with only the id and name varying between stations.
            string Line(string id, string name) => string.Join(";", new[] { "19J/01C", id, name, "-7,86", "38,02", "", "", "246,5" }.Concat(Enumerable.Repeat("", 12)).Concat(new[] { "NAO", "ACTIVA" }));
            // The station and parameter files are written beside the test binaries, where the tool
            // is expected to find them when it starts.
            File.WriteAllLines(Path.Combine(dir, "InagMeteoMonitoringStations.txt"), new[] { Line("1", "Beja") });
            File.WriteAllLines(Path.Combine(dir, "InagHidroMonitoringStations.txt"), new[] { Line("2", "Pisao") });
            File.WriteAllLines(Path.Combine(dir, "Parameters.txt"), new[] { "5;Nivel" });
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                new CalviNor.Plugins.Tools.Database.Snirh.SnirhDownloaderTool().InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, null);
                var tool = main.dockPanelMain.Contents.OfType<CalviNor.Plugins.Tools.Database.Snirh.DlgSnirh>().Single();
                Application.DoEvents();
                // The same collection is read after each checkbox change, so the layer is expected
                // to refill it in place rather than replace it.
                var stations = ((NamedGeometryProvider)((VectorLayer)layerManager.GetLayerByName("SNIRH").Layer).DataSource).NamedGeometryCollection.NamedGeometries;
                Assert.Equal(2, stations.Count);

                // Unchecking the meteorological type leaves only the hydrological station, Pisao;
                // swapping the two boxes then leaves only Beja.
                Field<CheckBox>(tool, "kryptonCheckBoxMeteorologicalStation").Checked = false;
                Assert.Equal("Pisao", stations.Single().Name);
                Field<CheckBox>(tool, "kryptonCheckBoxMeteorologicalStation").Checked = true;
                Field<CheckBox>(tool, "kryptonCheckBoxHydrologicalStation").Checked = false;
                Assert.Equal("Beja", stations.Single().Name);
            }
        }

        [Fact]
        public void ShapeToGridData_GivesEachCellTheMappedValueOfTheFeatureAtItsCentre()
        {
            string basePath = Path.Combine(fixture.Folder, "LandUse"), gridDataFile = Path.Combine(fixture.Folder, "LandUse.dat");
            // A single feature whose Use attribute is forest.
            string shapefile = Shapefile.Write(basePath, "Use", new[] { "forest" }, Shapefile.Box(0, 0, 2, 4));
            // A 4 by 4 grid of unit cells at the origin; the loop unmaps the last column, j = 3,
            // in every row.
            var depths = new GridData(Grid.BuildConstantGrid(0, 0, 0, 1, 1, 4, 4, 1, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    depths.Mapping[i, j] = j < 3;
            depths.SaveAs(gridDataFile);

            // Forest maps to 5, and cells outside every feature are expected to take the default
            // 1.
            var result = MOHID.Studio.Business.ShapefileHandler.ShapeFileToGridData(gridDataFile, shapefile, 0,
                new[] { new MOHID.Studio.Domain.ShapeFileMapping("forest", 5) }, 1, new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });

            // Row 0 traced: the centres at j = 0 and 1 fall in the feature and take 5, j = 2 lies
            // outside and takes 1, and j = 3 is unmapped, so the expression yields FillValue
            // there.
            Assert.Equal(new double[] { 5, 5, 1, depths.FillValue }, new[] { 0, 1, 2, 3 }.Select(j => result.Mapping[0, j] ? result.Values[0, j] : depths.FillValue));
        }

        /// <summary>
        /// Subclass that reaches the wizard's protected step panel and next button so the test can
        /// walk through its steps.
        /// </summary>
        private class Wizard : CalviNor.HydraulicStructures.UI.ProjectWizzard.DlgCreateProjectWizzard
        {
            public Control Step { get { return panelStep.Controls[0]; } }
            /// <summary>
            /// DoEvents lets the new step build its controls before the next lookup.
            /// </summary>
            public void Next() { next.PerformClick(); Application.DoEvents(); }
        }

        [Fact]
        public void SimulationWizard_Step3HeaderButtonsAtTheHeadersRightTickAndClearEveryReservoirAndChannel()
        {
            var upper = new ValleyDamedReservoir { Name = "Upper" };
            var lower = new ValleyDamedReservoir { Name = "Lower" };
            var canal = new Channel { Name = "Canal", InletContainer = upper, OutletContainer = lower };
            // Two reservoirs joined by one channel are stored first so the wizard has items to
            // list.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (var item in new object[] { upper, lower, canal })
                    scope.Save(item);
            using (var wizard = new Wizard())
            {
                wizard.Show();
                Application.DoEvents();
                wizard.Next();
                wizard.Next();
                // The header is found by its first item's text, and its buttons are then
                // hit-tested 12 and 35 pixels in from the right edge, at mid height.
                var header = Forms.Descendants(wizard.Step).OfType<ToolStrip>().Single(s => s.Items[0].Text == "Reservoirs and Channels");
                var tree = Forms.Descendants(wizard.Step).OfType<TreeView>().Single();
                ToolStripItem uncheck = header.GetItemAt(header.Width - 12, header.Height / 2), checkAll = header.GetItemAt(header.Width - 35, header.Height / 2);
                Assert.All(new[] { uncheck, checkAll }, b => Assert.IsType<ToolStripButton>(b));

                checkAll.PerformClick();
                // Every top node and every child must be ticked.
                Assert.All(tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Concat(new[] { n })), n => Assert.True(n.Checked));
                // The channel appears once under each of the two reservoirs it connects.
                Assert.Equal(new[] { "Canal", "Canal" }, tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
                uncheck.PerformClick();
                // After clearing, no top-level node may stay ticked.
                Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => n.Checked);
                wizard.Close();
            }
            // The other tests of the database list its reservoirs.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (var item in new object[] { canal, upper, lower })
                    scope.Delete(item);
        }
    }
}
