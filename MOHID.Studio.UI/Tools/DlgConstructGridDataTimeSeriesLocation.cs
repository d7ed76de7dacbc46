/*
 * Lets the user build a list of grid cells from a chosen grid data layer and save them as time
 * series locations. Cells enter the shared timeSeriesPoints list by a box-identify click on the
 * map or by importing every point of a point vector layer, and leave it through the delete button.
 * After each change the list is rebound to the grid and redrawn in the temporary map layer by
 * refreshTempLayerDataSource. The generate button writes the list to a keyword text file and,
 * optionally, to an XML geometry file with the same base name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using MOHID.Studio.UI.Properties;
using NetTopologySuite.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using PT.FrameworkIntegration.UI.Forms;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgConstructGridDataTimeSeriesLocation : GenericMapToolWindow
    {
        public DlgConstructGridDataTimeSeriesLocation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a message when the map holds no FastGridDataLayer, since every later step reads
        /// GridData from the selected layer of that type; an empty string lets the window open.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(typeof(FastGridDataLayer)).Count == 0)
                return Resources.DlgConstructGridDataTimeSeriesLocation_ValidateWindow_1;
            return "";
        }

        private void DlgConstructGridDataTimeSeriesLocation_Load(object sender, EventArgs e)
        {
            // Binding before the CurrentChanged handler is attached keeps this first selection
            // from clearing the (still empty) point list; the query layer is set by hand instead.
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer));

            if (presistableLayerBindingSource.Current != null)
                MapControl.SetQueryLayer(presistableLayerBindingSource.Current as PresistableLayer);
            else
                MapControl.SetQueryLayer(null);

            presistableLayerBindingSource.CurrentChanged += presistableLayerBindingSource_CurrentChanged;
            // The temporary layer goes on top so the picked cell centres are drawn above the grid.
            LayerManager.InsertTopLayer(geoTempLayer);
            gridDataPointBindingSource.DataSource = new SortableBindingList<GridDataPoint>(timeSeriesPoints);
            gridDataPointBindingSource.CurrentChanged += gridDataPointBindingSource_CurrentChanged;

            // Attached before the DataSource assignment below so the add button and combo box are
            // enabled or disabled for the first current item.
            presistableLayerBindingSourcePoints.CurrentChanged += presistableLayerBindingSourcePoints_CurrentChanged;
            IList<PresistableLayer> list = new List<PresistableLayer>();
            // Only the first feature's geometry is tested, so a layer counts as a point layer when
            // feature 0 is an IPoint; layers with no features are skipped.
            foreach (PresistableLayer current in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.VectorLayer))
                if (((VectorLayer) current.Layer).DataSource.GetFeatureCount() > 0)
                    if (((VectorLayer) current.Layer).DataSource.GetFeature(0).Geometry is IPoint)
                        list.Add(current);
            presistableLayerBindingSourcePoints.DataSource = list;
            // With no point layer the combo box shows a placeholder text instead of staying blank.
            if (list.Count == 0)
                presistableLayerKryptonComboBox1.Text = Resources.DlgConstructGridDataTimeSeriesLocation_DlgConstructGridDataTimeSeriesLocation_Load__empty_;

            MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// Picked cells belong to the previously selected grid, so a grid change empties the list,
        /// redraws the empty temporary layer and re-evaluates the delete button.
        /// </summary>
        private void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (presistableLayerBindingSource.Current != null)
                MapControl.SetQueryLayer(presistableLayerBindingSource.Current as PresistableLayer);
            else
                MapControl.SetQueryLayer(null);

            timeSeriesPoints.Clear();
            // Binding is suspended while the data source is replaced and the map refreshed, then
            // resumed before the delete button state is recomputed from Current.
            gridDataPointBindingSource.SuspendBinding();
            gridDataPointBindingSource.DataSource = new SortableBindingList<GridDataPoint>(timeSeriesPoints);
            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
            gridDataPointBindingSource.ResumeBinding();
            gridDataPointBindingSource_CurrentChanged(null, null);
        }

        /// <summary>
        /// Keeps the toggle button in step when the active map tool is changed elsewhere, e.g.
        /// restored after a query.
        /// </summary>
        void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            kryptonCheckButtonSelectOnMap.Checked = (MapBox.ActiveTool == MapBox.Tools.BoxIdentify);
        }

        private void presistableLayerBindingSourcePoints_CurrentChanged(object sender, EventArgs e)
        {
            kryptonButtonAddPoints.Enabled = (presistableLayerBindingSourcePoints.Current != null);
            presistableLayerKryptonComboBox1.Enabled = (presistableLayerBindingSourcePoints.Current != null);
        }

        private void gridDataPointBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (gridDataPointBindingSource.Current != null)
                kryptonButton2.Enabled = true;
            else
                kryptonButton2.Enabled = false;
        }

        /// <summary>
        /// Checking the button stores the current tool in previousTool and switches to BoxIdentify
        /// on the selected grid; unchecking restores the stored tool.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                previousTool = MapBox.ActiveTool;
                MapControl.SetQueryLayer(presistableLayerBindingSource.Current as PresistableLayer);
                MapBox.ActiveTool = MapBox.Tools.BoxIdentify;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        protected override void MapBox_MapQueried(FeatureDataTable data)
        {
            PresistableLayer presistableLayer = presistableLayerBindingSource.Current as PresistableLayer;
            GridData gridData = ((FastGridDataLayer)presistableLayer.Layer).GridData;

            if (data.Rows.Count > 0)
            {
                FeatureDataRow fdr = data.Rows[0] as FeatureDataRow;

                CalviNor.Shared.Domain.GridDataPoint gridPoint = new GridDataPoint(gridData, Convert.ToInt32(fdr.ItemArray[1], EnterData.CultureInfoUS), Convert.ToInt32(fdr.ItemArray[2], EnterData.CultureInfoUS), EnterData.ConvertToDouble(fdr.ItemArray[0].ToString()));
                gridPoint.Name = gridPoint.I + "_" + gridPoint.J + "_" + gridPoint.K;
                timeSeriesPoints.Add(gridPoint);
                gridDataPointBindingSource.DataSource = new SortableBindingList<GridDataPoint>(timeSeriesPoints);
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
                MapControl.SetQueryLayer(presistableLayerBindingSource.Current as PresistableLayer);
            }
            // Holding Control keeps BoxIdentify active so several cells can be picked in a row;
            // otherwise the previous tool returns after one pick.
            if (ModifierKeys != Keys.Control)
                MapBox.ActiveTool = previousTool;
        }

        /// <summary>
        /// Rebuilds the temporary layer from scratch on every call, so it always mirrors
        /// timeSeriesPoints exactly.
        /// </summary>
        private void refreshTempLayerDataSource()
        {
            NamedGeometryProvider geomProvider = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
            geomProvider.NamedGeometryCollection.NamedGeometries.Clear();

            string newProjection = "";
            PresistableLayer pl = presistableLayerBindingSource.Current as PresistableLayer;
            GridData gridData = ((FastGridDataLayer)pl.Layer).GridData;
            string oldProjection = gridData.Grid.ProjProjectionString;
            // The target projection is WGS84 when mouse coordinates are shown in WGS84, otherwise
            // the map's projection, and stays empty when the map has none.
            if (LayerManager.TransformMouseCoordinatesToWGS84)
            {
                newProjection = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
            }
            else
            {
                if (LayerManager.ProjectionInfo != null) newProjection = LayerManager.ProjectionInfo.ToProj4String();
            }

            CoordinateTransformation transformation = CalviNor.GIS.LayerManager.LayerManager.CreateCoordinateTransformationBetweenLayers(oldProjection, newProjection);

            foreach (GridDataPoint gdp in timeSeriesPoints)
            {
                // Without a transformation the cell centre is drawn in the grid's own coordinates.
                if (transformation == null)
                {
                    geomProvider.AddNamedGeometry(new NamedGeometry(gdp.Name, gdp.Grid.CenterPoint(gdp.I - 1, gdp.J - 1)));
                }
                else
                {
                    geomProvider.AddNamedGeometry(new NamedGeometry(gdp.Name, GeometryTransform.TransformGeometry(gdp.Grid.CenterPoint(gdp.I - 1, gdp.J - 1), transformation.Source, transformation.Target, GeometryFactory.Default)));
                }
            }
        }

        /// <summary>
        /// Removes the selected row's point and refreshes grid, map and delete button in the same
        /// order as a grid change.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (gridDataPointBindingSource.Current != null)
            {
                CalviNor.Shared.Domain.GridDataPoint gridPoint = gridDataPointBindingSource.Current as CalviNor.Shared.Domain.GridDataPoint;
                timeSeriesPoints.Remove(gridPoint);
                gridDataPointBindingSource.SuspendBinding();
                gridDataPointBindingSource.DataSource = new SortableBindingList<GridDataPoint>(timeSeriesPoints);
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
                gridDataPointBindingSource.ResumeBinding();
                gridDataPointBindingSource_CurrentChanged(null, null);
            }
        }

        /// <summary>
        /// Both text boxes are written as typed, without checking that they hold numbers.
        /// </summary>
        private void kryptonButtonbtnProcess_Click(object sender, EventArgs e)
        {
            try
            {
                if (saveFileDialog2.ShowDialog() == DialogResult.OK)
                {
                    PresistableLayer pl = presistableLayerBindingSource.Current as PresistableLayer;

                    EnterData enterData = new EnterData(saveFileDialog2.FileName, FileAccess.Write, true);

                    // The header names the grid layer's file; each point then becomes one
                    // BeginTimeSerie/EndTimeSerie block with its name, centre coordinates and K
                    // layer.
                    enterData.WriteLine("!Time Series Locations for " + pl.FileName);
                    enterData.SetData("DT_OUTPUT_TIME", kryptonTextBox3.Text);
                    enterData.SetData("MAX_BUFFER_SIZE", kryptonTextBox2.Text);

                    enterData.WriteLine("");

                    foreach (GridDataPoint gdp in timeSeriesPoints)
                    {
                        enterData.WriteLine("");
                        enterData.WriteLine("<BeginTimeSerie>");
                        enterData.WriteLine("NAME", gdp.Name);
                        // Coordinates come from GetCenter with zero-based indices and are not
                        // reprojected, so they stay in the grid's own coordinate system even when
                        // the map shows them transformed.
                        enterData.WriteLine("COORD_X", gdp.Grid.GetCenter(gdp.I - 1, gdp.J - 1).X);
                        enterData.WriteLine("COORD_Y", gdp.Grid.GetCenter(gdp.I - 1, gdp.J - 1).Y);
                        enterData.WriteLine("LOCALIZATION_K", gdp.K);
                        enterData.WriteLine("<EndTimeSerie>");
                    }

                    enterData.Save();
                    enterData.Dispose();

                    // The XML file sits beside the text file with the extension swapped, e.g.
                    // "C:\run\ts.dat" gives "C:\run\ts.xml".
                    if (kryptonCheckBox1.Checked)
                    {
                        string fileName = "";
                        fileName = Path.Combine(Path.GetDirectoryName(saveFileDialog2.FileName),
                            Path.GetFileNameWithoutExtension(saveFileDialog2.FileName) + ".xml");

                        bool generateXML = true;

                        if (File.Exists(fileName))
                        {
                            // Only Yes overwrites an existing XML file; No and Cancel both skip
                            // the XML while keeping the text file already saved.
                            if (
                                MessageBox.Show(
                                    String.Format(Resources.DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_1, Path.GetFileNameWithoutExtension(saveFileDialog2.FileName)),
                                    Resources.DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_Existing_XML_File,
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                            {
                                generateXML = false;
                            }
                        }

                        if (generateXML)
                        {
                            NamedGeometryCollection xmlFile = new NamedGeometryCollection();
                            foreach (GridDataPoint gdp in timeSeriesPoints)
                            {
                                xmlFile.AddNamedGeometry(new NamedGeometry(gdp.Name, new Point(gdp.Grid.GetCenter(gdp.I - 1, gdp.J - 1).X, gdp.Grid.GetCenter(gdp.I - 1, gdp.J - 1).Y)));
                            }
                            xmlFile.SaveAs(fileName);
                        }
                    }

                    // After a successful save the user chooses whether to close the window or keep
                    // editing the list.
                    if (MessageBox.Show(Resources.DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_2, Resources.DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_Timeseries_Location, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure while writing either file is shown in an error box instead of ending
                // the click handler.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the temporary layer from the map and detaches the tool-change handler so it no
        /// longer runs after the window closes.
        /// </summary>
        private void DlgConstructGridDataTimeSeriesLocation_FormClosing(object sender, FormClosingEventArgs e)
        {
            LayerManager.RemoveLayer(geoTempLayer, true, true);
            MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// Each point of the chosen vector layer is located in the selected grid; points that fall
        /// outside it give no grid point and are skipped.
        /// </summary>
        private void kryptonButtonAddPoints_Click(object sender, EventArgs e)
        {
            PresistableLayer plpt = presistableLayerBindingSourcePoints.Current as PresistableLayer;

            NamedGeometryProvider geomProvider = (NamedGeometryProvider)((VectorLayer)plpt.Layer).DataSource;

            PresistableLayer pl = presistableLayerBindingSource.Current as PresistableLayer;
            GridData gridData = ((FastGridDataLayer)pl.Layer).GridData;

            foreach (NamedGeometry geom in geomProvider.NamedGeometryCollection.NamedGeometries)
            {
                var gridPoint = gridData.Grid.GetGridPoint(geom.Geometry as IPoint);
                if (gridPoint != null)
                {
                    GridDataPoint gdp = gridData.GetGridDataPoint(gridPoint);
                    gdp.I += 1;
                    gdp.J += 1;
                    // A geometry without a name gets the same I_J_K name as a map pick.
                    gdp.Name = string.IsNullOrEmpty(geom.Name) ? gdp.I + "_" + gdp.J + "_" + gdp.K : geom.Name;
                    timeSeriesPoints.Add(gdp);
                }
            }

            gridDataPointBindingSource.DataSource = new SortableBindingList<GridDataPoint>(timeSeriesPoints);
            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }
    }
}
