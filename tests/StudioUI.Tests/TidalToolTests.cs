using System.IO;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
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
        public void TidalTool_OpensOnGridDataOfAGeographicGridMadeAsTheConstantSpacedGridToolMakesIt()
        {
            string file = Path.Combine(fixture.Folder, "Tide.dat");
            var grid = Grid.BuildConstantGrid(-9, 38, 0, 0.01, 0.01, 3, 3, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            new GridData(grid).SaveAs(file);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                layerManager.InsertTopLayer(LayerFactory.GridDataLayer(file));
                // A grid the tool refuses gets a message box instead of the window.
                StudioUIFixture.Answer(() => new TidalTool().InitializeTool(main, layerManager, new MapControl { LayerManager = layerManager }, null),
                    box => StudioUIFixture.Click(box, "OK"));
                Assert.Single(main.dockPanelMain.Contents.OfType<CalviNor.Plugins.Modules.TidalTool.DlgTidalTool>());
            }
        }
    }
}
