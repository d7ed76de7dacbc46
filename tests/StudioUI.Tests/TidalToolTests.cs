/*
 * Drives the tidal tool end to end. It builds a 3 by 3 geographic grid the way the constant spaced
 * grid tool does, saves it as grid data and loads it as the map's only layer. The tide program is
 * copied next to the test binaries and the dialog is opened from the main form. Then two map
 * points are picked, the input and output paths are filled in and Run is clicked. The output file
 * is read back afterwards and must hold one NAME entry per picked point, in pick order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Forms;
using Tests.Common;
using Xunit;

namespace StudioUI.Tests
{
    [Collection("StudioUI")]
    public class TidalToolTests
    {
        private readonly StudioUIFixture fixture;

        public TidalToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TidalTool_OpensOnGridDataOfAGeographicGridMadeAsTheConstantSpacedGridToolMakesItAndWritesAGaugePerPointPicked()
        {
            string file = Path.Combine(fixture.Folder, "Tide.dat");
            // Origin (-9, 38), spacing 0.01 in both directions, 3 by 3 cells, in WGS84 so the grid
            // is geographic.
            var grid = Grid.BuildConstantGrid(-9, 38, 0, 0.01, 0.01, 3, 3, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            new GridData(grid).SaveAs(file);
            // The tool runs the tide program from a TidalTool folder beside the program.
            string folder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TidalTool")).FullName;
            // Climbs four folders from the test binaries to the build folder, and overwrites any
            // earlier copy so reruns do not fail on an existing file.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build", "TidalTool", "mohid-tide.exe"), Path.Combine(folder, "mohid-tide.exe"), true);
            string tide = Path.Combine(fixture.Folder, "tide.nc"), output = Path.Combine(fixture.Folder, "Tide_1.dat");
            // The tide file is left empty; only the point names in the output are asserted.
            File.WriteAllText(tide, "");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                var map = new MapControl { LayerManager = layerManager };
                // A grid the tool refuses gets a message box instead of the window.
                StudioUIFixture.Answer(() => new TidalTool().InitializeTool(main, layerManager, map, null),
                    box => StudioUIFixture.Click(box, "OK"));
                var tool = main.dockPanelMain.Contents.OfType<CalviNor.Plugins.Modules.TidalTool.DlgTidalTool>().Single();
                // Select On Map, as a click on the check button does (it checks and then clicks).
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Forms.Descendants(tool).Single(c => c.Name == "kryptonCheckButtonSelectOnMap"), new object[] { EventArgs.Empty });
                // Two clicks at different screen positions, each expected to add one point, named
                // Point_1 and then Point_2.
                map.mapBox.ToolClick(new PointF(10, 10));
                map.mapBox.ToolClick(new PointF(200, 100));
                Forms.Descendants(tool).Single(c => c.Name == "kryptonTextBoxPathTideNc").Text = tide;
                Forms.Descendants(tool).Single(c => c.Name == "kryptonTextBoxPathOutputFile").Text = output;
                // Run ends with a message box; answering OK lets the call return.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(tool, "Run"), box => StudioUIFixture.Click(box, "OK"));
            }
            // Each NAME line is split at the colon and trimmed, so a line such as NAME : Point_1
            // yields Point_1.
            Assert.Equal(new[] { "Point_1", "Point_2" }, File.ReadAllLines(output).Where(l => l.StartsWith("NAME")).Select(l => l.Split(':')[1].Trim()));
        }
    }
}
