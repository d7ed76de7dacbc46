/*
 * Rendering tests that draw a grid layer into a 30 by 10 pixel bitmap and check single pixels. The
 * map zooms to the grid's extent, so the sampled x positions fall on particular cells of the
 * three-cell row.
 */
using System.Drawing;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using SharpMap;
using SharpMap.Layers;
using Xunit;

namespace GIS.Tests
{
    public class MapDrawingTests
    {
        [Fact]
        public void GridDataLayerFillsMappedCellsWithTheGradientOfTheirValues()
        {
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 3, 1, 4, null);
            var gridData = new GridData(grid);
            gridData.Values[0, 0] = 0;
            gridData.Values[0, 1] = 5;
            gridData.Mapping[0, 0] = gridData.Mapping[0, 1] = true;
            gridData.Mapping[0, 2] = false;
            var layer = new FastGridDataLayer("depth", gridData) { LayerStyle = new GradientLayerStyle("Depth", 0, 5) };
            var map = new Map(new Size(30, 10));
            map.Layers.Add(layer);
            map.ZoomToExtents();

            using (var image = new Bitmap(30, 10))
            {
                using (var g = Graphics.FromImage(image)) map.Render(g);
                // Value 0 takes the low end of the 0 to 5 gradient, blue, and value 5 the high
                // end, red; the unmapped third cell is left white.
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(15, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(25, 5).ToArgb());
            }
        }

        [Fact]
        public void GridLayerWithAFaceStyleDrawsTheOutlinesOfItsCells()
        {
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 3, 1, 4, null);
            var style = new SimpleVectorLayerStyle("Default Simple Style", SimpleVectorLayerStyle.GeometryTypes.Face);
            var map = new Map(new Size(30, 10));
            map.Layers.Add(new FastGridLayer("New Grid", grid) { LayerStyle = style });
            map.ZoomToExtents();

            using (var image = new Bitmap(30, 10))
            {
                using (var g = Graphics.FromImage(image)) map.Render(g);
                // Pixel 10 lies on the shared edge of the first two cells, where the face style
                // draws a black outline.
                Assert.Equal(Color.Black.ToArgb(), image.GetPixel(10, 5).ToArgb());
            }
        }
    }
}
