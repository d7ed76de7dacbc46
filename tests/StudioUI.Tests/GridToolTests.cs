using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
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
        private readonly StudioUIFixture fixture;

        public GridToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static T Open<T>(GenericMainForm main, LayerManager layerManager, IPlugInTool tool) where T : GenericMapToolWindow
        {
            tool.InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, null);
            Application.DoEvents();
            return main.dockPanelMain.Contents.OfType<T>().Single();
        }

        /// <summary>Pumps the window's messages until the condition holds (the tools run their searches in the background).</summary>
        private static void WaitFor(System.Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 20000)
                Application.DoEvents();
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
                    terrain.Values[i, j] = 10 + i + j;
                }
            terrain.Values[2, 2] = 1;
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var tool = Open<DlgRemoveDepressions>(main, layerManager, new WaterShedRemoveDepressionsTool());
                var found = Field<BindingSource>(tool, "dTMDepressionBindingSource");
                StudioUIFixture.Click(tool, "Find");
                WaitFor(() => found.Count == 1);
                StudioUIFixture.Click(tool, "Remove All");
                WaitFor(() => found.Count == 0 && !Field<ProgressBar>(tool, "progressBarForTools").Visible);
                StudioUIFixture.Click(tool, "Save And Close");
            }
            var result = new GridData(Path.Combine(fixture.Folder, "Hill_ND.dat"));
            Assert.True(result.Values[2, 2] > 1);
            Assert.Empty(CalviNor.Shared.Business.GridDataHandler.FindDepressions(result, CalviNor.Shared.Business.GridDataHandler.CalculateDrainageDirection(result)));
        }

        [Fact]
        public void ConstructFromPoints_AveragesThePointsOfEachCellIntoTheGridData()
        {
            string gridFile = Path.Combine(fixture.Folder, "Cove.grd"), xyzFile = Path.Combine(fixture.Folder, "Soundings.xyz"), output = Path.Combine(fixture.Folder, "CoveDepth.dat");
            var grid = Grid.BuildConstantGrid(0, 0, 0, 0.1, 0.1, 2, 2, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            grid.FileName = gridFile;
            grid.Save();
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
                    terrain.Values[i, j] = 100 + 20 * j;
                }
            terrain.SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var tool = Open<DlgConstructSoilData>(main, layerManager, new WatershedPorousMediaTool());
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save And Close"), box => StudioUIFixture.Click(box, "OK"));
            }
            var depth = new GridData(Path.Combine(fixture.Folder, "Valley_SoilDepth.dat"));
            var bottom = new GridData(Path.Combine(fixture.Folder, "Valley_Bottom.dat"));
            Assert.InRange(depth.Values[1, 1], 0.5, 3);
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
                Field<TextBox>(tool, "kryptonTextBox1").Text = "2";
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Run"), box => StudioUIFixture.Click(box, "OK"));
                Assert.False(File.Exists(output));

                Field<TextBox>(tool, "kryptonTextBox1").Text = (0.5).ToString();
                StudioUIFixture.Answer(() =>
                {
                    StudioUIFixture.Click(tool, "Run");
                    WaitFor(() => !progress.Visible);
                }, box => StudioUIFixture.Click(box, "OK"));
            }
            Assert.InRange(new GridData(output).Values[2, 2], 10.001, 49.999);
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
                Field<TextBox>(tool, "dYkryptonTextBox").Text = "0.01 0.02";
                Field<NumericUpDown>(tool, "kryptonNumericUpDownNCells").Value = 2;
                Field<TextBox>(tool, "kryptonTextBoxRangeFrom").Text = "0.02";
                Field<TextBox>(tool, "kryptonTextBoxRangeTo").Text = "0.04";
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Add cells"), box => StudioUIFixture.Click(box, "Yes"));

                Field<SaveFileDialog>(tool, "saveFileDialog1").FileName = file;
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Save"), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "No"));
                var grid = new Grid(file);
                Assert.Equal(new[] { 2, 3 }, new[] { grid.IUB, grid.JUB });
                // Two cells graded from 0.02 toward 0.04 are 0.02 and 0.03 wide.
                Assert.Equal(-8.94, grid.ConnectionX[0, 3], 6);
            }
        }
    }
}
