/*
 * Tests of workspace persistence in the layer manager, of shapefile queries through SharpMap
 * layers, and of the flood-risk step that turns depth grids into a shapefile. Each test builds its
 * inputs on disk, runs the code under test and reads the result back through fresh objects rather
 * than the ones it wrote.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using Tests.Common;
using Xunit;

namespace GIS.Tests
{
    public class LayerManagerTests
    {
        [Fact]
        public void StyledShapefileLayerIsSavedAndLoadedWithItsWorkspaceFile()
        {
            string shapefile = Shapefile.Squares("A", "B", "C");
            var manager = new LayerManager();
            var layer = new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer("squares", new ShapeFile(shapefile)),
                new SimpleVectorLayerStyle("Blue", SimpleVectorLayerStyle.GeometryTypes.Polygon) { LineColor = Color.Blue, BaseLineWidth = 3 })
            { ProjectionInfoString = LayerManager.WGS84_Proj4String };
            manager.AddLayer(layer);
            // The temporary layer is not written to the workspace, so the loaded manager holds
            // only the shapefile layer.
            manager.InsertTopLayer(new PresistableLayer(PresistableLayer.LayerTypes.Geometry, new LayerGroup("temporary")) { TemporaryLayer = true });

            string file = Path.Combine(Path.GetDirectoryName(shapefile), "Workspace_LayerManager.xml");
            manager.Save(file);
            var loaded = new LayerManager();
            loaded.LoadLayerManagerFromXML(file);

            var back = Assert.Single(loaded.Layers);
            Assert.Equal("squares", back.LayerName);
            Assert.Equal(PresistableLayer.LayerTypes.ShapeFile, back.LayerType);
            Assert.Equal(shapefile, ((ShapeFile)((VectorLayer)back.Layer).DataSource).ConnectionID);
            var style = Assert.IsType<SimpleVectorLayerStyle>(back.LayerStyle);
            // Colors are compared as ARGB because a color read back matches Color.Blue in value
            // but is not the named color.
            Assert.Equal(Color.Blue.ToArgb(), style.LineColor.ToArgb());
            // BaseLineWidth 3 becomes the line width of the rebuilt SharpMap layer, and the
            // projection string is restored on the manager.
            Assert.Equal(3, ((VectorLayer)back.Layer).Style.Line.Width);
            Assert.Equal(LayerManager.WGS84_Proj4String, loaded.ProjectionInfoString);
            Assert.Same(back.Layer, Assert.Single(loaded.Map.Layers));
        }

        [Fact]
        public void ShapefileLayerAnswersTheFeaturesInAnEnvelope()
        {
            var layer = new VectorLayer("squares", new ShapeFile(Shapefile.Squares("A", "B", "C")));
            var ds = new FeatureDataSet();

            // The envelope spans x 1.5 to 3.5 and y 0.2 to 0.8; B is the only square it meets, and
            // its bounding box starts at x = 2.
            layer.ExecuteIntersectionQuery(new GeoAPI.Geometries.Envelope(1.5, 3.5, 0.2, 0.8), ds);

            var row = (FeatureDataRow)Assert.Single(ds.Tables[0].Rows);
            Assert.Equal(new object[] { 1u, "B" }, row.ItemArray);
            Assert.Equal(2, row.Geometry.EnvelopeInternal.MinX);
            // The shapefile is closed again once the query returns.
            Assert.False(layer.DataSource.IsOpen);
        }
        [Fact]
        public void FloodRiskKeepsTheFloodedCellsOfGroupsLargeEnoughAsShapes()
        {
            string dir = Temp.Folder(), dtm = Path.Combine(dir, "Terrain.dat"), column = Path.Combine(dir, "MaxWaterColumn.dat"), shapes = Path.Combine(dir, "FloodAnalysis.shp");
            var terrain = new CalviNor.Shared.Domain.GridData(CalviNor.Shared.Domain.Grid.BuildConstantGrid(0, 0, 0, 1, 1, 4, 1, 5, null));
            var water = new CalviNor.Shared.Domain.GridData(terrain.Grid);
            // One row of four cells, all at terrain height 10, with these water depths.
            double[] depths = { 1, 0.5, 0.01, 2 };
            for (int j = 0; j < 4; j++)
            {
                terrain.Mapping[0, j] = water.Mapping[0, j] = true;
                terrain.Values[0, j] = 10;
                water.Values[0, j] = depths[j];
            }
            terrain.SaveAs(dtm);
            water.SaveAs(column);

            ShapefileHandler.ProcessFloodRisk(dtm, shapes, column, "", "", 0.05, 2, 0, Path.Combine(dir, "Column.dat"), Path.Combine(dir, "Level.dat"), "", "", null, false, true,
                new System.Progress<System.Tuple<int, string>>());

            var layer = new VectorLayer("flood", new ShapeFile(shapes));
            var ds = new FeatureDataSet();
            layer.ExecuteIntersectionQuery(layer.Envelope, ds);
            // Only the first two cells come back as shapes, with depths 1 and 0.5; the 0.01 cell
            // drops out, and the depth-2 cell, left alone after it, is not kept either.
            Assert.Equal(new[] { 1.0, 0.5 }, ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => System.Convert.ToDouble(r["WaterCol"])));
            // The level grid holds terrain plus water column: 10 + 1 = 11 at the first cell.
            Assert.Equal(11, new CalviNor.Shared.Domain.GridData(Path.Combine(dir, "Level.dat")).Values[0, 0], 6);
        }
    }
}
