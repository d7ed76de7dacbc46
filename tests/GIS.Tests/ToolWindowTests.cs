/*
 * A WinForms integration test that opens the main form and docks a map window showing a shapefile
 * layer. It then shows a generic map tool window beside the map and checks where it docked, which
 * map box it uses, and that the map drew the squares.
 */
using System.Drawing;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GIS.Tests
{
    public class ToolWindowTests
    {
        [Fact]
        public void ToolWindowOpensDockedBesideAMapWithAShapefileLayer()
        {
            using (var form = new GenericMainForm { Size = new Size(800, 600) })
            {
                form.Show();
                var layerManager = new LayerManager();
                var mapWindow = new MapWindow2 { LayerManager = layerManager };
                mapWindow.Show(form.dockPanelMain, DockState.Document);
                layerManager.AddLayer(new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer("squares", new ShapeFile(Shapefile.Squares("A", "B", "C")))));
                var tool = new GenericMapToolWindow();

                GenericMapToolWindow.ShowToolWindow(tool, layerManager, mapWindow.MapControl, form.dockPanelMain, null);
                // Pumps pending window messages so the docking and layout from ShowToolWindow have
                // taken effect before the checks.
                Application.DoEvents();

                Assert.Equal(DockState.DockLeft, tool.DockState);
                Assert.True(tool.Visible);
                Assert.Same(mapWindow.MapControl.mapBox, tool.MapBox);
                var box = mapWindow.MapControl.mapBox;
                using (var image = new Bitmap(box.Width, box.Height))
                {
                    box.DrawToBitmap(image, new Rectangle(0, 0, box.Width, box.Height));
                    // The pixel under world point (2.5, 0.5) must not be white, showing that the
                    // shapefile layer was drawn there.
                    var centre = box.Map.WorldToImage(new GeoAPI.Geometries.Coordinate(2.5, 0.5));
                    Assert.NotEqual(Color.White.ToArgb(), image.GetPixel((int)centre.X, (int)centre.Y).ToArgb());
                }
            }
        }
    }
}
