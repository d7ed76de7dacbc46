/*
 * Tests studio map tools against layers loaded from files the tests write into the fixture folder:
 * grid data, ASCII rasters, HDF5 results and drainage networks, plus database records. Each test
 * builds a main form, a LayerManager and a MapControl in code and opens one tool through its
 * InitializeTool. It drives the tool's private controls, reached by reflection. Map clicks are
 * given in world coordinates, so expected cells follow from the 1 x 1 cell grids. Dialogs a button
 * raises are answered through StudioUIFixture.Answer, and results are read back from written
 * files, layers or the database.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using MOHID.Studio.Business.Views;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using Tests.Common;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>
    /// The studio tools that work by clicking on the map or on layers that other tools make, and the map's own
    /// navigation, each opened as the ribbon opens it on a map of layers made for the test.
    /// </summary>
    [Collection("StudioUI")]
    public class MapToolTests
    {
        /// <summary>
        /// Supplies Folder, where every file the tests write goes.
        /// </summary>
        private readonly StudioUIFixture fixture;

        public MapToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reaches a form's private designer controls by name; for a name with no such field
        /// GetField returns null and the call throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Clicks a check button as the mouse does: it toggles and raises Click.</summary>
        private static void Toggle(CheckBox button)
        {
            // OnClick is protected, hence reflection; on a CheckBox it flips Checked when
            // AutoCheck is on and then raises Click, which setting Checked alone does not raise.
            typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { System.EventArgs.Empty });
        }

        /// <summary>Raises a mouse event of a control (OnMouseDown, OnMouseUp) as the left button does.</summary>
        private static void Mouse(Control control, string onEvent)
        {
            // A single left click at the control's top-left pixel, with no wheel movement, raised
            // on that control only.
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        private static void ClickAt(MapControl map, double x, double y)
        {
            // WorldToImage depends on the map's current view and size, so a world point is
            // converted only at click time, after any zoom.
            map.mapBox.ToolClick(map.mapBox.Map.WorldToImage(new Coordinate(x, y)));
        }

        /// <summary>A columns x rows grid data of 1 x 1 cells from (x, y), every cell mapped with the value 10 i + j.</summary>
        private string GridDataFile(string name, double x, double y, int columns, int rows)
        {
            // Cells are 1 x 1 from (x, y), so a world point lies in column floor(px - x) and row
            // floor(py - y). For example, (2.5, 1.5) on a grid at the origin is row 1, column 2,
            // value 12.
            var gridData = new GridData(Grid.BuildConstantGrid(x, y, 0, 1, 1, columns, rows, 1, LayerManager.WGS84_Proj4String));
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                {
                    gridData.Mapping[i, j] = true;
                    gridData.Values[i, j] = 10 * i + j;
                }
            string file = Path.Combine(fixture.Folder, name + ".dat");
            gridData.SaveAs(file);
            return file;
        }

        private static T OpenTool<T>(PT.FrameworkIntegration.UI.Interfaces.IPlugInTool tool, GenericMainForm main, LayerManager layerManager, MapControl map) where T : Form
        {
            // The tool gets the main form, layer manager and map; DoEvents lets it dock its
            // window, and Single fails unless exactly one window of type T is docked.
            tool.InitializeTool(main, layerManager, map, null);
            Application.DoEvents();
            return main.dockPanelMain.Contents.OfType<T>().Single();
        }

        [Fact]
        public void NamedPolygons_DigitisesAPolygonClickByClickAndLetsGoOfTheMapWhenClosed_AlsoOnAShapefileLayer()
        {
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                // Fixes the view to 0..10 in both axes so the world clicks below land on known
                // pixels.
                map.mapBox.Map.ZoomToBox(new Envelope(0, 10, 0, 10));
                var tool = OpenTool<DlgConstructNamedPolygons>(new ConstructNamedPoligonsTool(), main, layerManager, map);

                // Arms picking on the map; each click adds a vertex and FinishSketch closes the
                // polygon.
                Toggle(Field<CheckBox>(tool, "kryptonCheckButtonSelectOnMap"));
                ClickAt(map, 1, 1);
                ClickAt(map, 5, 1);
                ClickAt(map, 5, 4);
                map.mapBox.FinishSketch();
                // The vertices (1, 1), (5, 1), (5, 4) form a right triangle with legs 4 and 3,
                // area 4 * 3 / 2 = 6.
                Assert.Equal(6, Field<IList<NamedPolygon>>(tool, "polygons").Single().Polygon.Area, 3);

                tool.Close();
                // Once the tool is closed, a click with another map tool leaves its list at the
                // one polygon.
                map.mapBox.ActiveTool = MapBox.Tools.ShowCoordinates;
                ClickAt(map, 2, 2);
                Assert.Single(Field<IList<NamedPolygon>>(tool, "polygons"));

                // A shapefile layer holding one 2 x 2 box named coast, written by the shared
                // Shapefile helper.
                var coast = new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer("Coast", new ShapeFile(Shapefile.Write(Path.Combine(fixture.Folder, "Coast"), "Name", new[] { "coast" }, Shapefile.Box(0, 0, 2, 2)))));
                layerManager.AddLayer(coast);
                // Built on the layer and shown as a tool window, so the sketch goes into that
                // layer.
                var onLayer = new DlgConstructNamedPolygons(coast);
                GenericMapToolWindow.ShowToolWindow(onLayer, layerManager, map, main.dockPanelMain, null);
                Application.DoEvents();
                Toggle(Field<CheckBox>(onLayer, "kryptonCheckButtonSelectOnMap"));
                ClickAt(map, 1, 1);
                ClickAt(map, 5, 1);
                ClickAt(map, 5, 4);
                map.mapBox.FinishSketch();
                // The cast shows the layer's data source is a NamedGeometryProvider once the
                // sketch is finished, and the new triangle of area 6 is its only named geometry.
                Assert.Equal(6, ((NamedGeometryProvider)((VectorLayer)coast.Layer).DataSource).NamedGeometryCollection.NamedGeometries.Single().Geometry.Area, 3);
            }
        }

        [Fact]
        public void EditGridData_PicksTheClickedCellAndSavesItsNewValue()
        {
            string output = Path.Combine(fixture.Folder, "Edited.dat");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                // A 4-column, 3-row grid at the origin whose cells hold 10 i + j.
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Depths", 0, 0, 4, 3)));
                var tool = OpenTool<DlgEditGridData>(new EditGridDataTool(), main, layerManager, map);

                // (2.5, 1.5) lies in row 1, column 2, whose value is 12 before the edit.
                ClickAt(map, 2.5, 1.5);
                Field<TextBox>(tool, "valueTextBox").Text = "7";
                // Set writes the typed 7 into the picked cell; Save then writes the whole grid to
                // the output path.
                StudioUIFixture.Click(tool, "Set");
                Field<TextBox>(tool, "outputTextBox").Text = output;
                StudioUIFixture.Click(tool, "Save");

                var saved = new GridData(output);
                // Only cell [1, 2] changes, to 7; its neighbour [1, 1] keeps 11 and [0, 0] keeps
                // 0.
                Assert.Equal(new double[] { 7, 11, 0 }, new[] { saved.Values[1, 2], saved.Values[1, 1], saved.Values[0, 0] });
            }
        }

        [Fact]
        public void EditGridData_PicksCellsAgainWhenChosenAfterGridLocationAndThePanTool()
        {
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Shoals", 0, 0, 4, 3)));
                var tool = OpenTool<DlgEditGridData>(new EditGridDataTool(), main, layerManager, map);
                // A second tool that also picks cells is opened after the edit tool and armed, and
                // then Pan is chosen; the edit tool must take the clicks back when activated.
                var location = OpenTool<DlgConstructGridDataTimeSeriesLocation>(new ConstructGridDataTimeSeriesLocation(), main, layerManager, map);
                Toggle(Field<CheckBox>(location, "kryptonCheckButtonSelectOnMap"));
                // Pan is found by its text on the map's own tool strip.
                var pan = map.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(b => b.Text == "Pan");
                pan.PerformClick();

                tool.Activate();
                ClickAt(map, 2.5, 1.5);
                // (2.5, 1.5) is row 1, column 2: 10 + 2 = 12.
                Assert.Equal("12", Field<TextBox>(tool, "valueTextBox").Text);

                // Chosen all along: Pan, then a click into its value box or on its own tab.
                pan.PerformClick();
                Mouse(Field<TextBox>(tool, "valueTextBox"), "OnMouseDown");
                ClickAt(map, 1.5, 0.5);
                // After Pan and a mouse-down in the value box, (1.5, 0.5) is row 0, column 1,
                // value 1.
                Assert.Equal("1", Field<TextBox>(tool, "valueTextBox").Text);
                pan.PerformClick();
                Mouse(tool.Pane.TabStripControl, "OnMouseUp");
                ClickAt(map, 3.5, 2.5);
                // After Pan and a mouse-up on the window's tab strip, (3.5, 2.5) is row 2, column
                // 3, value 23.
                Assert.Equal("23", Field<TextBox>(tool, "valueTextBox").Text);
            }
        }

        [Fact]
        public void Map_ZoomsToAllItsLayersAndIdentifiesTheCellUnderAClick()
        {
            var layerManager = new LayerManager();
            using (var map = new MapControl { LayerManager = layerManager })
            {
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("West", 0, 0, 4, 3)));
                // East covers x 10 to 12 and y 0 to 2; the first view does not reach it.
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("East", 10, 0, 2, 2)));
                var buttons = map.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().ToDictionary(b => b.Text);
                Assert.False(map.mapBox.Map.Envelope.Contains(11.5, 0.5));

                buttons["Zoom to All"].PerformClick();
                // Zoom to All spans both grids: (11.5, 0.5) in East and (0.5, 2.5) in West.
                Assert.True(map.mapBox.Map.Envelope.Contains(11.5, 0.5) && map.mapBox.Map.Envelope.Contains(0.5, 2.5));

                buttons["Identify"].PerformClick();
                object[] row = null;
                // The click opens a form; the handler copies the first row of its grid's DataTable
                // and closes it.
                StudioUIFixture.Answer(() => ClickAt(map, 11.5, 1.5), dlg =>
                {
                    row = ((DataTable)Forms.Descendants(dlg).OfType<DataGridView>().Single().DataSource).Rows[0].ItemArray;
                    dlg.Close();
                });
                // (11.5, 1.5) is row 1, column 1 of East, value 10 + 1 = 11. The first cell is
                // compared as a double and the next two as integers, whatever the table's column
                // types.
                Assert.Equal(new object[] { 11.0, 2, 2 }, row.Select(v => (object)System.Convert.ToDouble(v)).Take(1).Concat(row.Skip(1).Select(v => (object)System.Convert.ToInt32(v))));
            }
        }

        [Fact]
        public void Map_IdentifiesTheValueOfTheRasterCellUnderAClick()
        {
            string raster = Path.Combine(fixture.Folder, "Heights.asc");
            // ASCII grids list the top row first, so 1 2 3 covers y 1 to 2 and 4 5 6 covers y 0 to
            // 1.
            File.WriteAllLines(raster, new[] { "ncols 3", "nrows 2", "xllcorner 0", "yllcorner 0", "cellsize 1", "1 2 3", "4 5 6" });
            // The .prj beside the raster gives it WGS 84, the coordinate system of the grid data
            // layers.
            File.WriteAllText(Path.ChangeExtension(raster, ".prj"), "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]");
            var layerManager = new LayerManager();
            using (var map = new MapControl { LayerManager = layerManager })
            {
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Under", 0, 0, 3, 2)));
                // The raster goes above a grid data layer over the same cells, and the expected
                // value is the raster's.
                layerManager.InsertTopLayer(LayerFactory.RasterLayer(raster));
                map.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(b => b.Text == "Identify").PerformClick();
                DataTable table = null;
                StudioUIFixture.Answer(() => ClickAt(map, 1.5, 0.5), dlg =>
                {
                    table = (DataTable)Forms.Descendants(dlg).OfType<DataGridView>().Single().DataSource;
                    dlg.Close();
                });
                // (1.5, 0.5) falls in the bottom row, second column, value 5, while the grid data
                // below holds 1 there.
                Assert.Equal(5.0, table.Rows[0]["Value"]);
            }
        }

        [Fact]
        public void PumpingStations_DrawsTheStationsSymbolWhereAClickOpensItsDetails()
        {
            // Two stations stored with point geometries inside the view used below; the layer is
            // built from these records.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new PumpingStation("Lift North") { ConnectorType = WaterObjectConnector.ConnectorTypes.PumpingStation, Geometry = new NetTopologySuite.Geometries.Point(-7.8, 38.25) });
                scope.Save(new PumpingStation("Lift South") { ConnectorType = WaterObjectConnector.ConnectorTypes.PumpingStation, Geometry = new NetTopologySuite.Geometries.Point(-7.6, 38.1) });
            }
            var layerManager = new LayerManager();
            // A fixed size gives the map a known image to render and to map clicks into.
            using (var map = new MapControl { LayerManager = layerManager, Size = new Size(400, 300) })
            {
                // The pumping-station layer tool runs with no main form.
                new HydraulicLayerTools().PumpingStations.InitializeTool(null, layerManager, map, null);
                // Longitude -8 to -7.4 and latitude 38 to 38.4 frame both stations.
                map.mapBox.Map.ZoomToBox(new Envelope(-8, -7.4, 38, 38.4));

                var south = map.mapBox.Map.WorldToImage(new Coordinate(-7.6, 38.1));
                using (var image = new Bitmap(map.mapBox.Map.Size.Width, map.mapBox.Map.Size.Height))
                {
                    using (var g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.White);
                        map.mapBox.Map.Render(g);
                    }
                    // A non-white pixel at the south station's position shows its symbol was
                    // drawn.
                    Assert.NotEqual(Color.White.ToArgb(), image.GetPixel((int)south.X, (int)south.Y).ToArgb());
                }
                string title = null;
                StudioUIFixture.Answer(() => ClickAt(map, -7.6, 38.1), details =>
                {
                    title = details.Text;
                    details.Close();
                });
                // The details form a click on the south station opens names it in its title.
                Assert.Contains("Lift South", title);
            }
        }

        [Fact]
        public void GridLocation_NumbersThePickedCellAsTheGridDataFileDoesAndMarksItsCentre()
        {
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Stations", 0, 0, 4, 3)));
                var tool = OpenTool<DlgConstructGridDataTimeSeriesLocation>(new ConstructGridDataTimeSeriesLocation(), main, layerManager, map);

                Toggle(Field<CheckBox>(tool, "kryptonCheckButtonSelectOnMap"));
                // (2.4, 1.6) lies in row 1, column 2, counted from 0.
                ClickAt(map, 2.4, 1.6);

                var point = Field<IList<GridDataPoint>>(tool, "timeSeriesPoints").Single();
                Assert.Equal(new[] { 2, 3 }, new[] { point.I, point.J });
                Assert.Equal(12, point.Value);
                // The pick is drawn in the layer at index 0, at the cell centre (2.5, 1.5) rather
                // than where the click fell.
                var marker = (IPoint)((NamedGeometryProvider)((VectorLayer)layerManager.Layers[0].Layer).DataSource).NamedGeometryCollection.NamedGeometries.Single().Geometry;
                Assert.Equal(new[] { 2.5, 1.5 }, new[] { marker.X, marker.Y });
            }
        }

        [Fact]
        public void GridLocation_GetsThePicksWhileAnotherToolWindowIsOpen()
        {
            // This 4 x 4 grid, saved and inserted above the grid data, and the nested-grid tool
            // opened first put another layer and another tool window between the click and the
            // location tool.
            var grid = Grid.BuildConstantGrid(0, 0, 0, 1, 1, 4, 4, (int)Grid.HeightComputation.CONSTANT, LayerManager.WGS84_Proj4String);
            grid.FileName = Path.Combine(fixture.Folder, "Bay.grd");
            grid.Save();
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Gauges", 0, 0, 4, 3)));
                layerManager.InsertTopLayer(LayerFactory.GridLayer(grid.FileName, StyleFactory.GetDefaultPolygonStyle()));
                OpenTool<DlgConstructNestedGrid>(new ConstructNestedGridTool(), main, layerManager, map);
                var tool = OpenTool<DlgConstructGridDataTimeSeriesLocation>(new ConstructGridDataTimeSeriesLocation(), main, layerManager, map);

                Toggle(Field<CheckBox>(tool, "kryptonCheckButtonSelectOnMap"));
                ClickAt(map, 1.5, 0.5);

                var point = Field<IList<GridDataPoint>>(tool, "timeSeriesPoints").Single();
                // (1.5, 0.5) is row 0, column 1 of the grid data, so I = 1 and J = 2.
                Assert.Equal(new[] { 1, 2 }, new[] { point.I, point.J });
            }
        }

        [Fact]
        public void ConstructFromRaster_ListsOnlyRastersAndFillsTheGridDataWithTheirValuesAtTheCellCentres()
        {
            string grid = Path.Combine(fixture.Folder, "Coarse.grd"), raster = Path.Combine(fixture.Folder, "Relief.asc"), output = Path.Combine(fixture.Folder, "FromRaster.dat");
            // Target grid of 3 columns by 2 rows of 1 m, centres at x 0.5, 1.5, 2.5 and y 0.5,
            // 1.5.
            var coarse = Grid.BuildConstantGrid(0, 0, 0, 1, 1, 3, 2, 1, LayerManager.WGS84_Proj4String);
            coarse.FileName = grid;
            coarse.Save();
            // A 6 x 4 raster of 0.5 m cells over the same 3 x 2 m area; row r, counted from the
            // top, and column c hold 10 r + c.
            File.WriteAllLines(raster, new[] { "ncols 6", "nrows 4", "xllcorner 0", "yllcorner 0", "cellsize 0.5" }
                .Concat(Enumerable.Range(0, 4).Select(r => string.Join(" ", Enumerable.Range(0, 6).Select(c => 10 * r + c)))));
            File.WriteAllText(Path.ChangeExtension(raster, ".prj"), "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridLayer(grid, StyleFactory.GetDefaultLineStyle()));
                layerManager.AddLayer(LayerFactory.RasterLayer(raster));
                layerManager.AddLayer(LayerFactory.XYZLayer(XYZFile(), LayerManager.WGS84_Proj4String));
                var tool = OpenTool<DlgConstructGridDataFromGridAndRaster>(new ConstructGridDataFromRasterTool(), main, layerManager, map);
                // Of the grid, raster and XYZ layers, only the raster is offered as a source.
                Assert.Equal(new[] { "Relief" }, Field<BindingSource>(tool, "presistableLayerBindingSourceXYZ").List.Cast<PresistableLayer>().Select(l => l.LayerName));

                Field<TextBox>(tool, "fileNameTextBox").Text = output;
                bool done = false;
                // Events are pumped after the click until the handler has answered the box the
                // work raises with OK.
                StudioUIFixture.Answer(() =>
                {
                    Field<Button>(tool, "kryptonButtonbtnProcess").PerformClick();
                    while (!done) Application.DoEvents();
                }, box => { done = true; StudioUIFixture.Click(box, "OK"); });

                var gridData = new GridData(output);
                // The expected values match sampling each centre at column floor(x / 0.5) and row
                // from the top floor((2 - y) / 0.5). So (0.5, 0.5) gives row 3, column 1, 31;
                // (2.5, 0.5) gives 35; (1.5, 1.5) gives row 1, column 3, 13.
                Assert.Equal(new double[] { 31, 35, 13 }, new[] { gridData.Values[0, 0], gridData.Values[0, 2], gridData.Values[1, 1] });
            }
        }

        [Fact]
        public void DelineateWatershed_RunsTheDelineatorAndPutsTheNetworkAndTheBasinOfTheOutletOnTheMap()
        {
            // 1 km cells rising by 1 m a cell away from the cell (0, 0), to which all the others drain.
            var terrain = new GridData(Grid.BuildConstantGrid(0, 0, 0, 1000, 1000, 4, 3, 2, "+proj=utm +zone=29 +datum=WGS84 +units=m +no_defs", 29));
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                {
                    terrain.Mapping[i, j] = true;
                    terrain.Values[i, j] = i + j;
                }
            terrain.SaveAs(Path.Combine(fixture.Folder, "Hills.dat"));
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridDataLayer(terrain.FileName));
                var tool = OpenTool<DlgDelineateBasin>(new DelineateWatershedTool(), main, layerManager, map);

                // Threshold area and basin delineation are set before the outlet is picked.
                Field<TextBox>(tool, "kryptonTextBoxTresholdArea").Text = "2";
                Field<CheckBox>(tool, "kryptonCheckBoxDelineateBasin").Checked = true;
                // Arms the outlet pick; (500, 500) is the centre of cell (0, 0), the lowest cell.
                Toggle(Field<CheckBox>(tool, "kryptonCheckButton1"));
                ClickAt(map, 500, 500);
                Field<Button>(tool, "kryptonButton5").PerformClick();

                var network = ((FastNetworkLayer)layerManager.GetLayerByName("Drainage Network").Layer).Network;
                Assert.Equal(new[] { 6, 5 }, new[] { network.Nodes.Count, network.Reaches.Count });
                // The outlet drains all 12 cells of 1e6 m2 each, so the largest drained area is
                // 12e6.
                Assert.Equal(12e6, network.Nodes.Max(n => n.DrainedArea), 6);
                var basin = ((NamedGeometryProvider)((VectorLayer)layerManager.GetLayerByName("Delineation").Layer).DataSource).NamedGeometryCollection.NamedGeometries.Single();
                // The outlet's basin polygon covers the whole grid, 4000 * 3000 = 12e6 m2.
                Assert.Equal(12e6, basin.Geometry.Area, 0);
            }
        }

        [Fact]
        public void VerticalCut_OpensAWindowWithTheSectionOfTheThreeDimensionalResults()
        {
            string file = Path.Combine(fixture.Folder, "Currents.hdf5");
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 4, 3, 5, null);
            // Two layers, salinity 30 at the bottom (k = 0) and 31 on top, over faces at 10, 5 and
            // 0 m.
            var salinity = new GridData3D(grid, 2) { Instant = new System.DateTime(2020, 1, 1) };
            var verticalZ = new GridData3D(grid, 3);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 3; k++)
                    {
                        verticalZ.Values[i, j, k] = 10 - 5 * k;
                        // k = 2 is only the surface face; the salinity field has no third layer.
                        if (k == 2) continue;
                        salinity.Values[i, j, k] = 30 + k;
                        salinity.Mapping[i, j, k] = true;
                    }
            var bathymetry = new GridData(grid);
            HDFFileHandler.WriteGridBasedHDFFile(file, new Dictionary<Parameter, IList<GridData>>(), new Dictionary<Parameter, IList<GridData3D>> { { new Parameter("salinity"), new[] { salinity } } }, bathymetry, new[] { verticalZ });
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                // The results enter the map as an animation layer of salinity, the layer the cut
                // tool works from.
                layerManager.AddLayer(new PresistableLayer(PresistableLayer.LayerTypes.GridDataHDF5Animation,
                    new HDFGridDataAnimation("Currents", file, "salinity", "WaterPoints3D", 0, false, "/Results", false)) { FileName = file });
                var tool = OpenTool<DlgVerticalCut_v2>(new HDFFilesVerticalCutToolAxis(), main, layerManager, map);
                var distortion = Field<TextBox>(tool, "kryptonTextBox3");
                Assert.Equal("1", distortion.Text);
                // The distortion is typed into a focused box and focus then moves on, so the box's
                // leave and validation handlers run before the cut, as for a user.
                distortion.Focus();
                distortion.Text = "2";
                Field<Button>(tool, "kryptonButtonDoCut").Focus();

                Field<Button>(tool, "kryptonButtonDoCut").PerformClick();
                // Messages are pumped for up to 100 * 50 ms = 5 s until a MapWindow2 is docked.
                for (int n = 0; n < 100 && main.dockPanelMain.Contents.OfType<MapWindow2>().Count() == 0; n++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }

                var section = main.dockPanelMain.Contents.OfType<MapWindow2>().Single().LayerManager.Layers.Single();
                Assert.Equal(new[] { 30.0, 31.0 }, ((FastGridDataLayer)section.Layer).GridData.MappedGridDataPoints.Select(p => p.Value).Distinct().OrderBy(v => v));
                // The 10 m water column drawn with distortion 2 gives a section 20 units tall.
                Assert.Equal(20, ((FastGridDataLayer)section.Layer).GridData.Grid.Envelope.Height);
            }
        }

        /// <summary>
        /// Salinity 30, 32 and 34 (surface) in 3 layers on 4 x 3 cells of 10 m, column j 10 + 4j m deep, VerticalZ as
        /// depths; /Grid holds only WaterPoints3D.
        /// </summary>
        private string Salinity3DFile(string name)
        {
            string file = Path.Combine(fixture.Folder, name + ".hdf5");
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 4, 3, 5, null);
            var salinity = new GridData3D(grid, 3) { Instant = new System.DateTime(2020, 1, 1) };
            var verticalZ = new GridData3D(grid, 4);
            foreach (int n in Enumerable.Range(0, 48))
            {
                // n runs over 3 rows * 4 columns * 4 faces; for example n = 21 gives i = 1, j = 1,
                // k = 1.
                int i = n / 16, j = n / 4 % 4, k = n % 4;
                // Face k of column j sits at (10 + 4 j) (3 - k) / 3 m, from the full depth at k =
                // 0 to 0 at k = 3; column 1, 14 m deep, has faces at 14, 9.33, 4.67 and 0.
                verticalZ.Values[i, j, k] = (10 + 4 * j) * (3 - k) / 3.0;
                // k = 3 is the surface face only; the three layers take 30, 32 and 34.
                if (k == 3) continue;
                salinity.Values[i, j, k] = 30 + 2 * k;
                salinity.Mapping[i, j, k] = true;
            }
            HDFFileHandler.WriteGridBasedHDFFile(file, new Dictionary<Parameter, IList<GridData>>(), new Dictionary<Parameter, IList<GridData3D>> { { new Parameter("salinity"), new[] { salinity } } }, new GridData(grid), new[] { verticalZ });
            return file;
        }

        [Fact]
        public void AxisVerticalCut_OfDepthsShowsTheSurfaceOnTopAndDeeperColumnsLower()
        {
            string file = Salinity3DFile("Depths");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                // The results file goes on the map through the add-layer dialog, answered with OK.
                using (var dlg = new MOHID.Studio.UI.DlgAddHDFPolygonLayer(layerManager, new StyleManager(), MOHID.Studio.UI.DlgAddHDFPolygonLayer.LayerTypes.POLYGON) { FileName = file })
                    StudioUIFixture.Answer(() => dlg.ShowDialog(), form => StudioUIFixture.Click(form, "OK"));
                // The cut runs with the tool's default settings.
                Field<Button>(OpenTool<DlgVerticalCut_v2>(new HDFFilesVerticalCutToolAxis(), main, layerManager, map), "kryptonButtonDoCut").PerformClick();
                for (int n = 0; n < 100 && main.dockPanelMain.Contents.OfType<MapWindow2>().Count() == 0; n++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }

                var section = ((FastGridDataLayer)main.dockPanelMain.Contents.OfType<MapWindow2>().Single().LayerManager.Layers.Single().Layer).GridData;
                var first = section.MappedGridDataPoints.Where(p => p.J == 0).OrderBy(p => section.Grid.GetCenter(p.I, p.J).Y);
                // In column 0, ordering by height puts the bottom layer's 30 first and the
                // surface's 34 last.
                Assert.Equal(new[] { 30.0, 32, 34 }, first.Select(p => p.Value));
                var bottoms = section.MappedGridDataPoints.Where(p => p.Value == 30).OrderBy(p => p.J).Select(p => section.Grid.GetCenter(p.I, p.J).Y).ToList();
                // The bottom layer's centre drops from column to column, each column being 4 m
                // deeper than the one before.
                Assert.Equal(bottoms.OrderByDescending(y => y), bottoms);
            }
        }

        /// <summary>A drainage network of three nodes along y = 0.5 draining west, with one reach of Strahler order 2.</summary>
        private string NetworkFile()
        {
            string file = Path.Combine(fixture.Folder, "River.dnt");
            // Node n sits at (n - 0.5, 0.5); reach 1 runs 3 to 2 with order 1 and reach 2 runs 2
            // to 1 with order 2, so node 1 is the outlet.
            File.WriteAllLines(file, new[] { 1, 2, 3 }.SelectMany(n => new[] { "<BeginNode>", "ID : " + n, "COORDINATES : " + (n - 0.5) + " 0.5", "<EndNode>" })
                .Concat(new[] { "<BeginReach>", "ID : 1", "UPSTREAM_NODE : 3", "DOWNSTREAM_NODE : 2", "STRAHLER_ORDER : 1", "<EndReach>",
                    "<BeginReach>", "ID : 2", "UPSTREAM_NODE : 2", "DOWNSTREAM_NODE : 1", "STRAHLER_ORDER : 2", "<EndReach>" }));
            return file;
        }

        [Fact]
        public void NodeLocation_WritesTheNodesPickedOnTheNetwork()
        {
            string output = Path.Combine(fixture.Folder, "NodeLocations.dat");
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.DrainageNetworkLayer(NetworkFile(), StyleFactory.GetDefaultNetworkStyle()));
                var tool = OpenTool<DlgConstructNodeTimeSeriesLocation>(new NetworkLocationTimeseriesTool(), main, layerManager, map);

                foreach (double x in new[] { 0.5, 2.5 })
                {
                    // The pick button is armed again for every click; (0.5, 0.5) and (2.5, 0.5)
                    // are nodes 1 and 3.
                    Toggle(Field<CheckBox>(tool, "kryptonCheckButtonSelectOnMap"));
                    ClickAt(map, x, 0.5);
                }
                // This value comes out as DT_OUTPUT_TIME.
                Field<TextBox>(tool, "kryptonTextBox3").Text = "900";
                Field<SaveFileDialog>(tool, "saveFileDialog1").FileName = output;
                // Generate shows the save dialog, answered Save with the preset path, then a box
                // answered No.
                StudioUIFixture.Answer(() => Field<Button>(tool, "kryptonButtonGenerate").PerformClick(), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "No"));

                // Spaces are stripped so the checks do not depend on the spacing around the
                // colons.
                var lines = File.ReadAllLines(output).Select(l => l.Replace(" ", "")).ToList();
                Assert.Contains("DT_OUTPUT_TIME:900", lines);
                Assert.Equal(new[] { "NODE_ID:1", "NODE_ID:3" }, lines.Where(l => l.StartsWith("NODE_ID")));
            }
        }

        [Fact]
        public void DefaultCrossSections_GiveEachNodeTheSectionOfItsStrahlerOrder()
        {
            string file = NetworkFile();
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.DrainageNetworkLayer(file, StyleFactory.GetDefaultNetworkStyle()));
                var tool = OpenTool<DlgDefaultCrossSections>(new WatershedCrossSectionTool(), main, layerManager, map);

                // Order 1 gets top width 10 and bottom 5, order 2 top 20 and bottom 10, both 2 m
                // high.
                foreach (int order in new[] { 1, 2 })
                {
                    Field<TextBox>(tool, "topWidthKryptonTextBox").Text = (10 * order).ToString();
                    Field<TextBox>(tool, "bottomWidthKryptonTextBox").Text = (5 * order).ToString();
                    Field<TextBox>(tool, "heightKryptonTextBox").Text = "2";
                    Field<NumericUpDown>(tool, "kryptonNumericUpDown1").Value = order;
                    Field<Button>(tool, "kryptonButtonAdd").PerformClick();
                }
                // The sections are written to the network file, reread below; the box is answered
                // OK.
                StudioUIFixture.Answer(() => Field<Button>(tool, "kryptonButton1").PerformClick(), box => StudioUIFixture.Click(box, "OK"));

                // Nodes 1 and 2 lie on the order-2 reach and get its width 20; node 3, only on the
                // order-1 reach, gets 10.
                Assert.Equal(new double[] { 20, 20, 10 }, new Network(file).Nodes.OrderBy(n => n.ID).Select(n => n.CrossSection.TopWidth));
            }
        }

        [Fact]
        public void DefaultCrossSections_ByDrainedAreaAreSavedAndLoadedBack()
        {
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.DrainageNetworkLayer(NetworkFile(), StyleFactory.GetDefaultNetworkStyle()));
                var tool = OpenTool<DlgDefaultCrossSections>(new WatershedCrossSectionTool(), main, layerManager, map);

                // Switches the table to sections keyed by drained area.
                Field<RadioButton>(tool, "kryptonRadioCrossSectionDrainedArea").Checked = true;
                foreach (int area in new[] { 1, 3 })
                {
                    Field<TextBox>(tool, "topWidthKryptonTextBox").Text = (10 * area).ToString();
                    Field<TextBox>(tool, "bottomWidthKryptonTextBox").Text = "5";
                    Field<TextBox>(tool, "heightKryptonTextBox").Text = "2";
                    Field<TextBox>(tool, "areakryptonTextBox1").Text = area.ToString();
                    Field<Button>(tool, "kryptonButtonAdd").PerformClick();
                }
                // Save goes through a save dialog and a box; Load then reads
                // CrossSectionDefinitions.xml from the templates folder, where Save is expected to
                // have written it.
                StudioUIFixture.Answer(() => Field<Button>(tool, "kryptonButtonSave").PerformClick(), save => StudioUIFixture.Click(save, "Save"), box => StudioUIFixture.Click(box, "OK"));
                Field<OpenFileDialog>(tool, "openFileDialog1").FileName = Path.Combine(CalviNor.Utils.ConfigurationBase.ApplicationTemplatesFolder, "CrossSectionDefinitions.xml");
                StudioUIFixture.Answer(() => Field<Button>(tool, "kryptonButtonLoad").PerformClick(), open => StudioUIFixture.Click(open, "Open"), box => StudioUIFixture.Click(box, "OK"));

                var loaded = Field<BindingSource>(tool, "drainageAreaCrossSectionBindingSource").List.Cast<DrainageAreaCrossSection>();
                // Areas typed as 1 and 3 come back as 1e6 and 3e6, a factor of 1e6, with their top
                // widths 10 and 30.
                Assert.Equal(new[] { 1e6, 3e6, 10, 30 }, loaded.Select(x => x.DrainageArea).Concat(loaded.Select(x => x.CrossSection.TopWidth)));
            }
        }

        /// <summary>
        /// Both inputs hold the same rectangle from (0.5, 0.5) to (2.5, 1.5), one as an .xy polygon
        /// and one as a named geometry.
        /// </summary>
        [Theory]
        [InlineData("Zones.xy", "<beginpolygon>\n0.5 0.5\n2.5 0.5\n2.5 1.5\n0.5 1.5\n<endpolygon>")]
        // A layer of a polygon and a line: the line is no box.
        [InlineData("Fields.xml", "<NamedGeometryCollection><NamedGeometry Name='Zone'>POLYGON ((0.5 0.5, 2.5 0.5, 2.5 1.5, 0.5 1.5, 0.5 0.5))</NamedGeometry>"
            + "<NamedGeometry Name='Ditch'>LINESTRING (0.5 0.5, 3.5 2.5)</NamedGeometry></NamedGeometryCollection>")]
        public void Boxes_WriteThePolygonsAsTheCellsOfTheirCorners(string name, string content)
        {
            string polygons = Path.Combine(fixture.Folder, name), output = Path.ChangeExtension(polygons, ".boxes");
            File.WriteAllText(polygons, content);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Basin", 0, 0, 4, 3)));
                layerManager.AddLayer(LayerFactory.GeometryLayer(polygons, StyleFactory.GetDefaultPolygonStyle()));
                var tool = OpenTool<DlgConstructBoxes>(new GridDataCreateBoxesTool(), main, layerManager, map);

                Field<TextBox>(tool, "kryptonTextBox1").Text = "3600";
                Field<TextBox>(tool, "fileNameTextBox").Text = output;
                bool done = false;
                StudioUIFixture.Answer(() =>
                {
                    Field<Button>(tool, "kryptonButtonbtnProcess").PerformClick();
                    // Pumps events until the handler has answered the final box with No, giving up
                    // after 20 s.
                    for (var watch = System.Diagnostics.Stopwatch.StartNew(); !done && watch.ElapsedMilliseconds < 20000; )
                        Application.DoEvents();
                }, box => { done = true; StudioUIFixture.Click(box, "No"); });

                var lines = File.ReadAllLines(output).Select(l => l.Trim()).ToList();
                // Corners fall in columns 0 and 2 and rows 0 and 1, written one-based as column
                // then row: (0.5, 0.5) becomes 1 1 and (2.5, 1.5) becomes 3 2, closing on the
                // first corner.
                Assert.Equal(new[] { "1 1", "3 1", "3 2", "1 2", "1 1" }, lines.SkipWhile(l => l != "<<beginvertix>>").Skip(1).TakeWhile(l => l != "<<endvertix>>"));
            }
        }

        [Fact]
        public void HdfResults_AddedToTheMapAreInterpolatedToAGridData()
        {
            string results = Path.Combine(fixture.Folder, "Levels.hdf5"), output = Path.Combine(fixture.Folder, "FineLevels.hdf5");
            // Reuses the grid of a saved 4 x 3 grid data at the origin; every cell of the single
            // instant is 2.
            var level = new GridData(new GridData(GridDataFile("Coarse", 0, 0, 4, 3)).Grid) { Instant = new System.DateTime(2020, 1, 1) };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                {
                    level.Mapping[i, j] = true;
                    level.Values[i, j] = 2;
                }
            HDFFileHandler.WriteGridBasedHDFFile(results, new Parameter("water level"), new[] { level }, level);
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var map = new MapControl { LayerManager = layerManager };
                // Fine is a 2 x 2 grid from (1, 1), inside the coarse one.
                layerManager.AddLayer(LayerFactory.GridDataLayer(GridDataFile("Fine", 1, 1, 2, 2)));
                using (var dlg = new MOHID.Studio.UI.DlgAddHDFPolygonLayer(layerManager, new StyleManager(), MOHID.Studio.UI.DlgAddHDFPolygonLayer.LayerTypes.POLYGON) { FileName = results })
                    StudioUIFixture.Answer(() => dlg.ShowDialog(), form => StudioUIFixture.Click(form, "OK"));
                // The HDF layer goes first in the layer list.
                Assert.IsType<HDFGridDataAnimation>(layerManager.Layers[0].Layer);
                var tool = OpenTool<DlgInterpolateHDF>(new InterpolateHDFFilesTool(), main, layerManager, map);

                var targets = Field<BindingSource>(tool, "presistableLayerBindingSourceDTM");
                // Picks Fine as the target grid and ticks the first entry of the results list.
                targets.Position = targets.List.Cast<PresistableLayer>().ToList().FindIndex(l => l.LayerName == "Fine");
                Field<CheckedListBox>(tool, "kryptonCheckedListBox1").SetItemChecked(0, true);
                Field<TextBox>(tool, "fileNameTextBox").Text = output;
                bool done = false;
                StudioUIFixture.Answer(() =>
                {
                    Field<Button>(tool, "kryptonButton5").PerformClick();
                    while (!done) Application.DoEvents();
                }, box => { done = true; StudioUIFixture.Click(box, "No"); });

                using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", true))
                {
                    var interpolated = hdf.GetGridData(hdf.HDFDataSets.Single(d => d.Parameter.Name == "water level").FullDataSetPath, "WaterPoints2D");
                    Assert.Equal(new[] { 2, 2 }, new[] { interpolated.Grid.JUB, interpolated.Grid.IUB });
                    // A field of 2 everywhere stays 2 on a grid with Fine's 2 x 2 cells.
                    Assert.All(interpolated.MappedGridDataPoints, p => Assert.Equal(2, p.Value, 6));
                }
            }
        }

        [Fact]
        public void HdfResults_OfOnlyThreeDimensionsGoOnTheMapWithTheirSurface()
        {
            string results = Salinity3DFile("Salinity3D");
            var layerManager = new LayerManager();
            using (var dlg = new MOHID.Studio.UI.DlgAddHDFPolygonLayer(layerManager, new StyleManager(), MOHID.Studio.UI.DlgAddHDFPolygonLayer.LayerTypes.POLYGON) { FileName = results })
                StudioUIFixture.Answer(() => dlg.ShowDialog(), form => StudioUIFixture.Click(form, "OK"));
            // Only the top layer's 34 appears, so the layer shows the surface of the 3D field.
            Assert.Equal(new[] { 34.0 }, ((FastGridDataLayer)layerManager.Layers.Single().Layer).GridData.MappedGridDataPoints.Select(p => p.Value).Distinct());
        }

        [Fact]
        public void TimeSeriesFromDb_WritesTheValuesOfTheChosenPeriodOfAStationSeries()
        {
            var day = new System.DateTime(2021, 3, 1);
            var level = new Parameter("tide level", "Tide level");
            Directory.CreateDirectory(MOHID.Studio.Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder);
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(level);
                var station = new MonitoringStation("Cascais", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(-9.4, 38.7));
                var series = new TimeSeries(level, station.Location, TimeSeries.TimeSeriesTypes.Hourly);
                // Hourly values equal to the hour, from 0 up to 47.
                for (int h = 0; h < 48; h++)
                    series.AddSeriesValue(new TimeSeriesValue(day.AddHours(h), h));
                station.AddTimeSeries(series);
                scope.Save(station);
            }
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var tool = OpenTool<DlgCreateTimeSeriesFromDB>(new ConstructTimeSeriesFromDbTool(), main, layerManager, new MapControl { LayerManager = layerManager });

                Field<DateTimePicker>(tool, "kryptonDateTimePickerStart").Value = day.AddHours(10);
                Field<DateTimePicker>(tool, "kryptonDateTimePickerEnd").Value = day.AddHours(20);
                // The picker shows day, month and two-digit year, then hours and minutes.
                Assert.Equal("01-03-21 10:00", Field<DateTimePicker>(tool, "kryptonDateTimePickerStart").Text);
                string output = Path.Combine(fixture.Folder, "Cascais.srh");
                StudioUIFixture.Answer(() => Field<Button>(tool, "kryptonButton2").PerformClick(), save =>
                {
                    // The save dialog's name box starts with the station name; it is overwritten
                    // with the output path.
                    Forms.Descendants(save).OfType<ComboBox>().First(c => c.Text.StartsWith("Cascais")).Text = output;
                    StudioUIFixture.Click(save, "Save");
                }, box => StudioUIFixture.Click(box, "No"));

                // Hours 10 to 20 inclusive, 11 values, are written.
                using (var written = new MOHIDTimeSeriesReader(output, FileAccess.Read))
                    Assert.Equal(Enumerable.Range(10, 11).Select(v => (double)v), written.GetTimeSeries().Single().Values.Select(v => v.Value));
            }
        }

        [Fact]
        public void TimeSeriesFromDb_ChoosingASeriesWithValuesOfAStationWhoseFirstIsEmptyEnablesItsPeriod()
        {
            var day = new System.DateTime(2021, 6, 1);
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var station = new MonitoringStation("Sines", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(-8.9, 37.9));
                foreach (var name in new[] { "rain", "wind" })
                {
                    var parameter = new Parameter(name, name);
                    scope.Save(parameter);
                    station.AddTimeSeries(new TimeSeries(parameter, station.Location, TimeSeries.TimeSeriesTypes.Hourly));
                }
                // Only wind gets a value; rain, the station's first series, stays empty.
                station.TimeSeries[1].AddSeriesValue(new TimeSeriesValue(day, 1));
                scope.Save(station);
            }
            using (var main = new GenericMainForm())
            {
                main.Show();
                var layerManager = new LayerManager();
                var tool = OpenTool<DlgCreateTimeSeriesFromDB>(new ConstructTimeSeriesFromDbTool(), main, layerManager, new MapControl { LayerManager = layerManager });
                var stations = Field<BindingSource>(tool, "monitoringStationBindingSource");
                stations.Position = stations.List.Cast<MonitoringStation>().ToList().FindIndex(s => s.Name == "Sines");
                var series = Field<BindingSource>(tool, "timeSeriesBindingSource");
                var period = Field<Control>(tool, "kryptonHeaderGroup2");

                series.Position = series.List.Cast<TimeSeries>().ToList().FindIndex(t => t.ParameterName == "rain");
                // An empty series leaves the period group disabled; one with values enables it and
                // sets the start to its first instant.
                Assert.False(period.Enabled);
                series.Position = series.List.Cast<TimeSeries>().ToList().FindIndex(t => t.ParameterName == "wind");
                Assert.True(period.Enabled);
                Assert.Equal(day, Field<DateTimePicker>(tool, "kryptonDateTimePickerStart").Value);
            }
        }

        private string XYZFile()
        {
            string file = Path.Combine(fixture.Folder, "Soundings.xyz");
            // One sounding of depth 3 at (0.5, 0.5); the layer made from it is not offered as a
            // raster source.
            File.WriteAllLines(file, new[] { "<begin_xyz>", "0.5 0.5 3", "<end_xyz>" });
            return file;
        }
    }
}
