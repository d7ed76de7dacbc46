/*
 * Drives the grid tools through their own windows in a shown main form. Each test writes a small
 * grid or terrain file into the shared fixture folder, loads it as a map layer, opens the tool
 * through its plug-in, and sets the tool's private controls by reflection. It then clicks buttons
 * by their labels, and the message boxes and save dialogs a click raises are handled by the
 * handlers passed to the fixture's Answer. Background work is awaited by pumping messages in
 * WaitFor, and results are checked by reading back the files the tools write, so every file name
 * is kept distinct within the shared folder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using MOHID.Studio.UI;
using MOHID.Studio.UI.ModuleProperties;
using MOHID.Studio.UI.Tools;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>
    /// Jobs of the grid tools run as a user runs them: the tool opened from its plug-in and its buttons clicked by their
    /// labels.
    /// </summary>
    [Collection("StudioUI")]
    public class GridToolTests
    {
        /// <summary>
        /// Shared by every class in the "StudioUI" collection; xUnit runs the tests of one
        /// collection one after another, so they can share its folder.
        /// </summary>
        private readonly StudioUIFixture fixture;

        public GridToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reads a private control or value straight from the tool window. Only fields the runtime
        /// type declares, or inherits as non-private, are found; a wrong name makes GetField return
        /// null and GetValue then throws. A field of another type fails the cast.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static T Open<T>(GenericMainForm main, LayerManager layerManager, IPlugInTool tool) where T : GenericMapToolWindow
        {
            // The map control shares the same layer manager, so the tool sees the layers the test
            // inserted. The last argument is null here; the flood tool needs a real explorer and
            // is opened by hand instead.
            tool.InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, null);
            // Lets the form dock the new window before the dock panel is searched.
            Application.DoEvents();
            // Single fails the test if the plug-in docked no window of this type or more than one.
            return main.dockPanelMain.Contents.OfType<T>().Single();
        }

        /// <summary>Pumps the window's messages until the condition holds (the tools run their searches in the background).</summary>
        private static void WaitFor(System.Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The 20-second limit keeps a tool that never finishes from hanging the run.
            while (!condition() && watch.ElapsedMilliseconds < 20000)
                Application.DoEvents();
            // Re-checked after the loop, so a timeout fails here with a plain assertion rather
            // than passing silently.
            Assert.True(condition());
        }

        [Fact]
        public void RemoveDepressions_FindsThePitRemovesItAndSavesTheNewTerrain()
        {
            string file = Path.Combine(fixture.Folder, "Hill.dat");
            var terrain = new GridData(Grid.BuildConstantGrid(0, 0, 0, 0.01, 0.01, 5, 5, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                {
                    terrain.Mapping[i, j] = true;
                    // Heights rise by one per row and per column, from 10 at [0,0] to 18 at [4,4].
                    terrain.Values[i, j] = 10 + i + j;
                }
            // Each neighbour of the centre is 12 or higher, so this cell at 1 is the only pit.
            terrain.Values[2, 2] = 1;
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var tool = Open<DlgRemoveDepressions>(main, layerManager, new WaterShedRemoveDepressionsTool());
                // The binding source holds the depressions the tool lists, so its count follows
                // each search and removal.
                var found = Field<BindingSource>(tool, "dTMDepressionBindingSource");
                StudioUIFixture.Click(tool, "Find");
                WaitFor(() => found.Count == 1);
                StudioUIFixture.Click(tool, "Remove All");
                // The list can empty before the removal has finished, so the hidden progress bar
                // is awaited as well.
                WaitFor(() => found.Count == 0 && !Field<ProgressBar>(tool, "progressBarForTools").Visible);
                StudioUIFixture.Click(tool, "Save And Close");
            }
            // Saving writes the edited terrain beside the source with "_ND" added to its name.
            var result = new GridData(Path.Combine(fixture.Folder, "Hill_ND.dat"));
            Assert.True(result.Values[2, 2] > 1);
            // Recomputing the drainage on the saved file confirms that no pit is left anywhere,
            // not just in the centre cell.
            Assert.Empty(CalviNor.Shared.Business.GridDataHandler.FindDepressions(result, CalviNor.Shared.Business.GridDataHandler.CalculateDrainageDirection(result)));
        }

        [Fact]
        public void ConstructFromPoints_AveragesThePointsOfEachCellIntoTheGridData()
        {
            string gridFile = Path.Combine(fixture.Folder, "Cove.grd"), xyzFile = Path.Combine(fixture.Folder, "Soundings.xyz"), output = Path.Combine(fixture.Folder, "CoveDepth.dat");
            var grid = Grid.BuildConstantGrid(0, 0, 0, 0.1, 0.1, 2, 2, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            grid.FileName = gridFile;
            grid.Save();
            // Cells are 0.1 wide from the origin. The first two points share cell [0,0] and
            // average to 5, and each other point falls alone into one cell.
            File.WriteAllLines(xyzFile, new[] { "<begin_xyz>", "0.02 0.05 4", "0.04 0.05 6", "0.15 0.05 10", "0.05 0.15 20", "0.15 0.15 30", "<end_xyz>" });
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridLayer(gridFile, CalviNor.GIS.LayerManager.StyleFactory.GetDefaultPolygonStyle()));
                layerManager.InsertTopLayer(LayerFactory.XYZLayer(xyzFile, LayerManager.WGS84_Proj4String));
                var tool = Open<DlgConstructGridDataFromGridAndXYZ>(main, layerManager, new ConstructGridDataFromGridTool());
                Field<TextBox>(tool, "fileNameTextBox").Text = output;
                StudioUIFixture.Answer(() =>
                {
                    StudioUIFixture.Click(tool, "Process");
                    // The progress bar hides when the run ends, and the box the run raises is
                    // answered OK.
                    WaitFor(() => !Field<ProgressBar>(tool, "progressBarForTools").Visible);
                }, box => StudioUIFixture.Click(box, "OK"));
            }
            var result = new GridData(output);
            // The cell's average plus the tool's default XYZ offset of 10.
            Assert.Equal(new double[] { 15, 20, 30, 40 }, new[] { result.Values[0, 0], result.Values[0, 1], result.Values[1, 0], result.Values[1, 1] });
        }

        [Fact]
        public void SoilData_WritesTheSlopeSoilDepthBottomAndWaterLevelOfTheTerrain()
        {
            string file = Path.Combine(fixture.Folder, "Valley.dat");
            var terrain = new GridData(Grid.BuildConstantGrid(0, 0, 0, 0.01, 0.01, 4, 4, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    terrain.Mapping[i, j] = true;
                    // Height climbs 20 per column, so every cell has the same nonzero slope.
                    terrain.Values[i, j] = 100 + 20 * j;
                }
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var tool = Open<DlgConstructSoilData>(main, layerManager, new WatershedPorousMediaTool());
                // One click writes all four outputs, named from the terrain file with a suffix
                // each.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save And Close"), box => StudioUIFixture.Click(box, "OK"));
            }
            var depth = new GridData(Path.Combine(fixture.Folder, "Valley_SoilDepth.dat"));
            var bottom = new GridData(Path.Combine(fixture.Folder, "Valley_Bottom.dat"));
            Assert.InRange(depth.Values[1, 1], 0.5, 3);
            // Terrain [1,1] is 120, so the bottom must be 120 minus the soil depth, to six
            // decimals.
            Assert.Equal(terrain.Values[1, 1] - depth.Values[1, 1], bottom.Values[1, 1], 6);
            Assert.True(File.Exists(Path.Combine(fixture.Folder, "Valley_Slope.dat")) && File.Exists(Path.Combine(fixture.Folder, "Valley_WaterLevel.dat")));
        }

        [Fact]
        public void Smooth_LowersAPeakOnceTheFilterFactorIsBetweenZeroAndOne()
        {
            string file = Path.Combine(fixture.Folder, "Peak.dat"), output = Path.Combine(fixture.Folder, "Peak_Smoothed.dat");
            var terrain = new GridData(Grid.BuildConstantGrid(0, 0, 0, 0.01, 0.01, 5, 5, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                {
                    terrain.Mapping[i, j] = true;
                    terrain.Values[i, j] = 10;
                }
            terrain.Values[2, 2] = 50;
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var tool = Open<DlgSmoothGridData>(main, layerManager, new SmoothGridData());
                var progress = Field<ProgressBar>(tool, "progressBarForTools");
                // A factor of 2 is outside the accepted range: the run is refused with a box and
                // writes no file.
                Field<TextBox>(tool, "kryptonTextBox1").Text = "2";
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Run"), box => StudioUIFixture.Click(box, "OK"));
                Assert.False(File.Exists(output));

                // Formatted in the current culture, so the decimal separator matches the one the
                // machine uses, rather than a fixed "0.5".
                Field<TextBox>(tool, "kryptonTextBox1").Text = (0.5).ToString();
                StudioUIFixture.Answer(() =>
                {
                    StudioUIFixture.Click(tool, "Run");
                    WaitFor(() => !progress.Visible);
                }, box => StudioUIFixture.Click(box, "OK"));
            }
            // Bounds one thousandth inside 10 and 50 rule out both the unchanged peak and a cell
            // fully levelled to its neighbours.
            Assert.InRange(new GridData(output).Values[2, 2], 10.001, 49.999);
        }

        [Theory]
        [InlineData("Peaks", false)]
        [InlineData("Atolls", true)]
        public void Smooth_InsideTheTickedShapefilePolygonsLeavesTheCellsOutside(string name, bool multiPolygon)
        {
            string file = Path.Combine(fixture.Folder, name + ".dat"), output = Path.Combine(fixture.Folder, name + "_Smoothed.dat");
            GeoAPI.Geometries.IGeometry reef = global::Tests.Common.Shapefile.Box(0, 0, 0.025, 0.025);
            // The multipolygon case checks that a shape made of several polygons is read as well
            // as a single one.
            if (multiPolygon)
                reef = NetTopologySuite.Geometries.GeometryFactory.Default.CreateMultiPolygon(new[] { (GeoAPI.Geometries.IPolygon)reef, global::Tests.Common.Shapefile.Box(0.04, 0, 0.01, 0.01) });
            string shapefile = global::Tests.Common.Shapefile.Write(Path.Combine(fixture.Folder, name + "Reef"), "Name", new[] { "reef" }, reef);
            var terrain = new GridData(Grid.BuildConstantGrid(0, 0, 0, 0.01, 0.01, 5, 5, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                {
                    terrain.Mapping[i, j] = true;
                    // Peaks of 50 sit only at [1,1] and [3,3]. The reef covers the centre of
                    // [1,1], at 0.015, but not the centre of [3,3], at 0.035.
                    terrain.Values[i, j] = i == j && i % 2 == 1 ? 50 : 10;
                }
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                layerManager.InsertTopLayer(new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer("Reef", new ShapeFile(shapefile)), StyleFactory.GetDefaultPolygonStyle()));
                var tool = Open<DlgSmoothGridData>(main, layerManager, new SmoothGridData());
                // Switches the tool to smoothing inside polygons, and the tick below chooses the
                // Reef layer, the only shapefile on the map.
                Field<RadioButton>(tool, "kryptonRadioButton2").Checked = true;
                Field<DataGridView>(tool, "kryptonDataGridView1").Rows[0].Cells[0].Value = true;
                StudioUIFixture.Answer(() =>
                {
                    StudioUIFixture.Click(tool, "Run");
                    WaitFor(() => !Field<ProgressBar>(tool, "progressBarForTools").Visible);
                }, box => StudioUIFixture.Click(box, "OK"));
            }
            var result = new GridData(output);
            Assert.InRange(result.Values[1, 1], 10.001, 49.999);
            // The peak outside the ticked polygons must come back exactly unchanged.
            Assert.Equal(50, result.Values[3, 3]);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(30)]
        public void NestedGrid_SplitsTheChosenCellsOfTheBaseGridAndSavesTheNestedGrid(double angle)
        {
            // Each angle gets its own folder, so the wildcard search below finds only this run's
            // nested grid.
            string folder = Path.Combine(fixture.Folder, "Nested" + angle), file = Path.Combine(folder, "Harbour.grd");
            Directory.CreateDirectory(folder);
            var grid = Grid.BuildConstantGrid(0, 0, angle, 0.1, 0.1, 4, 4, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            grid.FileName = file;
            grid.Save();
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridLayer(file, CalviNor.GIS.LayerManager.StyleFactory.GetDefaultPolygonStyle()));
                var tool = Open<DlgConstructNestedGrid>(main, layerManager, new ConstructNestedGridTool());
                // The window starts as 3..3 on both axes: widening one axis alone still leaves no rows, which is refused.
                StudioUIFixture.Answer(() => Field<NumericUpDown>(tool, "xMin").Value = 2, box => StudioUIFixture.Click(box, "OK"));
                Assert.Null(Field<Grid>(tool, "grd"));
                // With both minimums at 2, base cells 2 and 3 are chosen on each axis.
                Field<NumericUpDown>(tool, "yMin").Value = 2;
                Field<NumericUpDown>(tool, "dxSplit").Value = 3;
                Field<NumericUpDown>(tool, "dySplit").Value = 2;
                // The save dialog is accepted with Save, and the box that follows is answered No.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save And Close"), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "No"));
            }
            var nested = new Grid(Directory.GetFiles(folder, "Nested_Grid_*").Single());
            // Two base rows split in 2 give 4 rows, and two base columns split in 3 give 6
            // columns.
            Assert.Equal(new[] { 4, 6 }, new[] { nested.IUB, nested.JUB });
            // The nested grid's first corner is the base grid's node [1,1], the start of the
            // second row and column.
            Assert.Equal(grid.ConnectionX[1, 1], nested.ConnectionX[0, 0], 6);
            // Three nested columns and two nested rows span one cell of the base grid, turned or not.
            Assert.Equal(grid.ConnectionX[1, 2], nested.ConnectionX[0, 3], 6);
            Assert.Equal(grid.ConnectionY[1, 2], nested.ConnectionY[0, 3], 6);
            // Two nested rows bring the nested grid from row 0 to row 2, which meets the next base
            // row.
            Assert.Equal(grid.ConnectionY[2, 1], nested.ConnectionY[2, 0], 6);
        }

        [Fact]
        public void ProcessFloodRisk_WithItsDefaultResultsWritesTheFloodedCellsOfAStandInLandRun()
        {
            string root = Path.Combine(fixture.Folder, "Catchment"), terrain = Path.Combine(fixture.Folder, "Catchment.dat");
            var dtm = new GridData(Grid.BuildConstantGrid(0, 0, 0, 1, 1, 3, 2, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                {
                    // Only cell [0,0] is left out, so five cells are mapped.
                    dtm.Mapping[i, j] = i + j > 0;
                    // Terrain falls one unit per column: 20, 19 and 18.
                    dtm.Values[i, j] = 20 - j;
                }
            dtm.SaveAs(terrain);
            // The solution, project and simulation are stored through a database session scope
            // before the explorer loads them.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var project = new Project { Name = "Catchment", RootDirectory = root, DTMFile = terrain, Model = SolutionHandler.GetNumericalModelFromDB("Mohid Land"),
                    UseSpecificExecutable = true, Executable = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MohidEngine.exe") };
                SolutionHandler.CreateProjectDirectories(project);
                SolutionHandler.InsertProjectIntoSolution(scope, SolutionHandler.CreateNewSolution(scope, "Catchment"), project);
                SolutionHandler.CreateSimulation_v2(scope, project, null);
            }
            // Single requires exactly one run-off file in the project's data folder. The appended
            // keyword starts every cell with 0.4 of water.
            File.AppendAllText(Directory.GetFiles(Path.Combine(root, "data"), "RunOff_*.dat").Single(), "INITIAL_WATER_COLUMN : 0.4\r\n");
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            using (var main = new GenericMainForm())
            using (var explorer = new ExplorerWindow())
            {
                main.Show();
                explorer.Show(main.dockPanelMain);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Flood", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Catchment");
                var tree = Field<TreeView>(explorer, "treeView1");
                // Selects the one simulation node under the first project of the solution, and
                // that simulation is then run.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.OfType<SimulationTreeNode>().Single();
                var worker = Field<System.ComponentModel.BackgroundWorker>(explorer, "backgroundWorker1");
                // The run happens on the explorer's background worker, so it is awaited before the
                // flood tool reads its results.
                explorer.ExecuteSimulation(null, false);
                WaitFor(() => !worker.IsBusy);
                // Opened without Open because this tool takes the explorer as its last argument.
                new ProcessFloodRisk().InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, explorer);
                Application.DoEvents();
                var tool = main.dockPanelMain.Contents.OfType<DlgProcessFloodRisk>().Single();
                Field<TextBox>(tool, "kryptonTextBox4").Text = "2";
                Field<TextBox>(tool, "kryptonTextBox5").Text = "0";

                string error = null;
                // The handler keeps any box's text, so error stays null only when the click raised
                // no box.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Process"), box => { error = box.Text; box.Close(); });
                Assert.Null(error);
                // The status label reads "Done" before the progress bar hides, so both are awaited
                // in turn.
                WaitFor(() => Field<Label>(tool, "kryptonLabelStatus").Text == "Done");
                WaitFor(() => !Field<ProgressBar>(tool, "progressBarForTools").Visible);

                // Run again with the result's layer on the map: refused, and the result is left in place.
                string result = Directory.GetFiles(root, "FloodAnalysis.shp", SearchOption.AllDirectories).Single();
                layerManager.InsertTopLayer(new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer("FloodAnalysis", new ShapeFile(result))));
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Process"), box => { error = box.Text; box.Close(); });
                // A result layer on the map makes the tool refuse the run; the file check shows
                // the result was not overwritten.
                Assert.NotNull(error);
                Assert.True(File.Exists(result));
                // Closes the workspace without saving, so the result file is released before it is
                // reopened below.
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
            var flooded = new VectorLayer("flood", new ShapeFile(Directory.GetFiles(root, "FloodAnalysis.shp", SearchOption.AllDirectories).Single()));
            var ds = new FeatureDataSet();
            flooded.ExecuteIntersectionQuery(flooded.Envelope, ds);
            // Each feature becomes one line of its four attributes, turned to numbers so the
            // comparison ignores how the shapefile stores them.
            var rows = ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", new[] { "WaterCol", "WaterLev", "Velocity", "FloodRisk" }.Select(c => System.Convert.ToDouble(r[c])))).ToList();
            // Water level is the terrain height plus the 0.4 column: 20.4 for the one mapped cell
            // in column 0, then two cells each at 19.4 and at 18.4. No water is moving, so
            // velocity and risk are 0.
            Assert.Equal(new[] { "0.4 20.4 0 0", "0.4 19.4 0 0", "0.4 19.4 0 0", "0.4 18.4 0 0", "0.4 18.4 0 0" }, rows);
        }

        [Fact]
        public void VariableSpacedGrid_AddsGradedCellsToTheWidthsAndSavesTheGrid()
        {
            string file = Path.Combine(fixture.Folder, "Estuary.grd");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var tool = Open<DlgConstructVariableSpacedGrid>(main, new LayerManager(), new ConstructVariableSpacedGridTool());
                Field<TextBox>(tool, "originXkryptonTextBox").Text = "-9";
                Field<TextBox>(tool, "originYkryptonTextBox").Text = "38.6";
                Field<TextBox>(tool, "dXkryptonTextBox").Text = "0.01";
                // Two widths on this axis give the saved grid two rows.
                Field<TextBox>(tool, "dYkryptonTextBox").Text = "0.01 0.02";
                Field<NumericUpDown>(tool, "kryptonNumericUpDownNCells").Value = 2;
                Field<TextBox>(tool, "kryptonTextBoxRangeFrom").Text = "0.02";
                Field<TextBox>(tool, "kryptonTextBoxRangeTo").Text = "0.04";
                // The tool's question box is answered Yes, so two cells graded from 0.02 to 0.04
                // are added to the single 0.01 column.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Add cells"), box => StudioUIFixture.Click(box, "Yes"));

                Field<SaveFileDialog>(tool, "saveFileDialog1").FileName = file;
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save"), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "No"));
                var grid = new Grid(file);
                // One column plus two added cells gives three columns.
                Assert.Equal(new[] { 2, 3 }, new[] { grid.IUB, grid.JUB });
                // Two cells graded from 0.02 toward 0.04 are 0.02 and 0.03 wide.
                Assert.Equal(-8.94, grid.ConnectionX[0, 3], 6);
            }
        }
    }
}
