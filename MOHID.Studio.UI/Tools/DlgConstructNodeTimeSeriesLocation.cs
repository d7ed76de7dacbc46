/*
 * Lets the user build a list of named points over a network layer and save them as node time
 * series locations. Points come from two sources. Add snaps every point of a chosen point layer to
 * its nearest network node, and the query tool turns a picked map feature into its centroid. Each
 * path appends to timeSeriesPoints, rebinds the grid, and calls refreshTempLayerDataSource to
 * redraw the temporary layer in the map's coordinates. Load must run first: it fills both layer
 * combos, inserts the temporary layer and hooks the events, and FormClosing undoes the layer and
 * map hooks. Generate writes the list to a keyword file and, optionally, to an XML file beside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI.Forms;
using CalviNor.Models.Base.Domain;
using CalviNor.Models.Base.UI;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Studio.UI.Properties;
using NetTopologySuite.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using DotSpatial.Projections;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Derives from GenericMapToolWindow. The temporary layer geoTempLayer, the saved tool
    /// previousTool, and the LayerManager, MapBox and MapControl members used below are not
    /// declared here, so they come from that base class.
    /// </summary>
    public class DlgConstructNodeTimeSeriesLocation : GenericMapToolWindow
    {
        #region Variables

        /// <summary>
        /// Holds the chosen points in the order they were added, and that order is the order of the
        /// output blocks. Each geometry keeps the coordinates it was added with. The grid and the
        /// temporary layer show copies built from this list.
        /// </summary>
        IList<NamedGeometry> timeSeriesPoints = new List<NamedGeometry>();
        /// <summary>
        /// Its current item is the network layer used in four places: snapping in Add, the source
        /// projection in refreshTempLayerDataSource, the query layer, and the header of the output
        /// file.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
        private System.Windows.Forms.BindingSource namedGeometryBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonGenerate;
        /// <summary>
        /// Its current item is the point layer whose points Add snaps to the network. Its
        /// CurrentChanged event drives the enabled state of the Add button.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourcePoints;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonAddPoints;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton kryptonCheckButtonSelectOnMap;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn geometryWKTDataGridViewTextBoxColumn;

        #endregion

        /// <summary>
        /// Only builds the controls. The layer lists, the temporary layer and the event hooks are
        /// set up in the Load handler.
        /// </summary>
        public DlgConstructNodeTimeSeriesLocation(): base()
        {
            InitializeComponent();
        }

        #region Form Events

        private void DlgConstructNodeTimeSeriesLocation_Load(object sender, EventArgs e)
        {
            // The network combo lists only FastNetworkLayer layers; refreshTempLayerDataSource and
            // the point snapping cast the current item to that type.
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastNetworkLayer));
            
            // The temporary layer that draws the chosen points goes on top of the map and is
            // removed again when the window closes.
            LayerManager.InsertTopLayer(geoTempLayer);

            // Hooked before the data source is assigned below, so that assignment can already
            // update the Add button's state.
            presistableLayerBindingSourcePoints.CurrentChanged += presistableLayerBindingSourcePoints_CurrentChanged;

            IList<PresistableLayer> presistableLayers = new List<PresistableLayer>();
            // Only vector layers whose first feature is a point are offered as point sources.
            // Layers with no features are skipped, and the remaining features are not checked.
            foreach (PresistableLayer pl in this.LayerManager.GetLayerByType(PresistableLayer.LayerTypes.VectorLayer))
            {
                // A layer of polygons is skipped, and so is an empty layer. A layer whose first
                // feature is a point is accepted even if later features are lines.
                if (((VectorLayer)pl.Layer).DataSource.GetFeatureCount() > 0 && ((VectorLayer)pl.Layer).DataSource.GetFeature(0).Geometry is IPoint)
                    presistableLayers.Add(pl);
            }

            presistableLayerBindingSourcePoints.DataSource = presistableLayers;

            // With no point layer available the combo shows a placeholder text in place of a blank
            // entry.
            if (presistableLayers.Count == 0)
                presistableLayerKryptonComboBox1.Text = "(empty)";


            // Hooked before the point list is bound on the next line, for the same reason as the
            // Add button handler above.
            namedGeometryBindingSource.CurrentChanged += namedGeometryBindingSource_CurrentChanged;
            namedGeometryBindingSource.DataSource = timeSeriesPoints;

            // This hook is removed again in FormClosing, so a closed window stops reacting to tool
            // changes on the shared map.
            this.MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// The tool argument is not read; the check looks at MapBox.ActiveTool directly.
        /// </summary>
        void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // Keeps the toggle in step when the query tool is switched on or off from elsewhere.
            kryptonCheckButtonSelectOnMap.Checked = (MapBox.ActiveTool == MapBox.Tools.Query);
        }

        void presistableLayerBindingSourcePoints_CurrentChanged(object sender, EventArgs e)
        {
            // With no point layer in the list there is no current item, so Add stays disabled.
            kryptonButtonAddPoints.Enabled = (presistableLayerBindingSourcePoints.Current != null);
        }

        void namedGeometryBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Delete is enabled whenever any point exists, whatever row is selected.
            kryptonButton2.Enabled = !(timeSeriesPoints.Count == 0);
        }

        #endregion

        #region Map Events

        /// <summary>
        /// Called with the result of a map query. Only the first row is used, so a click that hits
        /// three features adds a single point, built from row 0.
        /// </summary>
        protected override void MapBox_MapQueried(FeatureDataTable data)
        {
            if (data.Count > 0)
            {
                FeatureDataRow fdr = (FeatureDataRow)data.Rows[0];

                string name = "";
                // Column 1 is used as the name. A DBNull value in that column gives an empty
                // string through ToString.
                if (fdr.ItemArray.Length > 1)
                    name = fdr.ItemArray[1].ToString();

                // The centroid turns any queried geometry into a point. The second column of the
                // row, when present, serves as both the display name and the external ID; with
                // only one column both stay empty.
                timeSeriesPoints.Add(new NamedGeometry(name, fdr.Geometry.Centroid, name));
                // The grid is rebound to a fresh sortable copy of the list, so timeSeriesPoints
                // remains the only list that edits go into and that the files are written from.
                namedGeometryBindingSource.DataSource = new SortableBindingList<NamedGeometry>(timeSeriesPoints);

                // Rebuilding the temporary layer does not redraw the map by itself; ForceRefresh
                // makes the new point visible.
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();

                // Re-selecting the network layer as the query layer after a pick keeps later
                // clicks querying that network.
                MapControl.SetQueryLayer((PresistableLayer)presistableLayerBindingSource.Current);
                    
            }

            // Holding Ctrl keeps the query tool active so several points can be picked in a row;
            // otherwise the tool reverts to the one saved when the button was checked.
            if (Control.ModifierKeys != Keys.Control)
                MapBox.ActiveTool = previousTool;

        }

        /// <summary>
        /// Reads the current network layer on every call. Choosing another network in the combo
        /// therefore changes the source projection the next time this runs.
        /// </summary>
        private void refreshTempLayerDataSource()
        {
            // The temporary layer is rebuilt from scratch on each call: all shapes are cleared and
            // every point in timeSeriesPoints is added again, so repeated calls never duplicate
            // shapes.
            NamedGeometryProvider myself = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
            myself.NamedGeometryCollection.NamedGeometries.Clear();

            string wkt = "";

            PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer;

            Network network = ((FastNetworkLayer)(layer.Layer)).Network;
            // The network's projection string is the source side of the transformation built
            // below.
            string networkProjection = network.ProjProjectionString;

            // Picks the target projection: WGS84 when mouse coordinates are shown in WGS84,
            // otherwise the map's projection; if neither applies the target string stays empty.
            if (LayerManager.TransformMouseCoordinatesToWGS84)
            {
                wkt = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
            }
            else
                if (LayerManager.ProjectionInfo != null)
                    wkt = LayerManager.ProjectionInfo.ToProj4String();


            // Built from the network projection to the target string chosen above.
            DotSpatial.Projections.CoordinateTransformation transformation = CalviNor.GIS.LayerManager.LayerManager.CreateCoordinateTransformationBetweenLayers(networkProjection, wkt);

            // With no transformation each point is drawn in network coordinates as stored;
            // otherwise a transformed copy is drawn and the stored point keeps its network
            // coordinates for the output file.
            foreach (NamedGeometry geom in timeSeriesPoints)
            {
                if (transformation == null)
                {
                    myself.AddNamedGeometry(geom);
                }
                else
                {
                    // The display copy keeps only the name. The output file is never written from
                    // these copies.
                    myself.AddNamedGeometry(new NamedGeometry(geom.Name,
                            GeometryTransform.TransformGeometry(geom.Geometry, transformation.Source, transformation.Target, NetTopologySuite.Geometries.GeometryFactory.Default)));
                }
            }


        }

        #endregion

        #region Button Events

        /// <summary>
        /// Removes the current point after the user confirms it.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            string warning = Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_the_selected_point_;

            // The wording switches to the plural only if more than one row is selected, but only
            // the current item is removed below.
            if (kryptonDataGridView1.SelectedRows.Count > 1)
                warning = warning.Replace(Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_point, Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_points);

            // Only Yes removes a point; both No and Cancel leave the list unchanged.
            if (MessageBox.Show(warning, Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_points, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {

                NamedGeometry geom = namedGeometryBindingSource.Current as NamedGeometry;

                // List Remove drops the first entry that matches geom. When nothing matches, for
                // example when no row is current and geom is null, the list stays as it was.
                timeSeriesPoints.Remove(geom);

                // Binding is suspended while the data source is swapped and the map redrawn, then
                // resumed, and the enable state of Delete is refreshed by hand because the swap
                // may not raise CurrentChanged.
                namedGeometryBindingSource.SuspendBinding();

                namedGeometryBindingSource.DataSource = new SortableBindingList<NamedGeometry>(timeSeriesPoints);

                refreshTempLayerDataSource();
                // The map is redrawn so the removed point disappears from the temporary layer.
                LayerManager.ForceRefresh();

                namedGeometryBindingSource.ResumeBinding();

                namedGeometryBindingSource_CurrentChanged(null, null);
            }
        }

        /// <summary>
        /// All of the saving runs inside one try block. Any exception shows its message in a box
        /// and leaves the window open with the list unchanged.
        /// </summary>
        private void kryptonButtonbtnProcess_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the save dialog writes nothing, and the window stays as it is.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer;

                    // The output is a keyword file: a comment header naming the network file, the
                    // two global settings taken as typed, then one Begin/End block per point in
                    // list order. An empty list still writes the header and settings.
                    EnterData saver = new EnterData(saveFileDialog1.FileName, FileAccess.Write, true);
                    // The file name of the network layer is recorded in this comment line, so a
                    // reader can tell which network the node IDs belong to.
                    saver.WriteLine("!Time Series Locations for " + layer.FileName);
                    saver.SetData("DT_OUTPUT_TIME", this.kryptonTextBox3.Text);
                    // Neither value is checked: empty text boxes are written as empty values.
                    saver.SetData("MAX_BUFFER_SIZE", this.kryptonTextBox2.Text);
                    
                    foreach (var item in timeSeriesPoints)
                    {
                        saver.WriteLine("<BeginNodeTimeSerie>");
                        // NODE_ID is the external ID: the network node ID for snapped points, or
                        // the queried name for map picks.
                        saver.WriteLine("NODE_ID", item.ExternalID);
                        saver.WriteLine("NAME", item.Name);
                        // The centroid of a point is the point itself. X and Y are therefore the
                        // stored coordinates, not the reprojected display copy: node coordinates
                        // for snapped points, and the pick's centroid for map picks.
                        saver.WriteLine("COORD_X", item.Geometry.Centroid.X);
                        saver.WriteLine("COORD_Y", item.Geometry.Centroid.Y);
                        saver.WriteLine("<EndNodeTimeSerie>");
                    }

                    // Save is called before Dispose. The XML step below runs only after both
                    // return, so a failure here skips the XML file.
                    saver.Save();
                    saver.Dispose();
                 
                    if (kryptonCheckBox1.Checked)
                    {
                        string xmlPath = "";

                        if (kryptonCheckBox1.Checked)
                        {
                            // The XML file takes the output file's name with a .xml extension in
                            // the same folder. For an output of NodeTimeSeriesLocation.dat it is
                            // NodeTimeSeriesLocation.xml.
                            xmlPath = Path.Combine(Path.GetDirectoryName(saveFileDialog1.FileName), Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + ".xml");

                            bool write = true;

                            if (File.Exists(xmlPath))
                            {
                                // An existing XML file is overwritten only on Yes; No or Cancel
                                // skips the XML but keeps the file already written above.
                                if (MessageBox.Show(string.Format(Resources.DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_1, 
                                    Path.GetFileNameWithoutExtension(saveFileDialog1.FileName)), Resources.DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_Existing_XML_File,
                                       MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                                {
                                    write = false;
                                }
                            }

                            if (write)
                            {
                                // The collection is filled from the same list in the same order as
                                // the keyword file, so the two files describe the same points.
                                NamedGeometryCollection collection = new NamedGeometryCollection();

                                foreach (var geom in timeSeriesPoints)
                                {
                                    collection.AddNamedGeometry(geom);
                                }

                                collection.SaveAs(xmlPath);
                            }
                        }

                    }


                    // The user may close the window after saving or stay to edit the points
                    // further.
                    if (MessageBox.Show(Resources.DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_2, Resources.DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_Node_Time_Series_Location, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                          this.Close();
                }

                
            }
            catch (Exception ex)
            {
                // The same title is used here as in the closing question, with the exception's
                // message as the text.
                MessageBox.Show(ex.Message, Resources.DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_Node_Time_Series_Location, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Removes the temporary layer from the shared map and unhooks the tool-change event that
        /// was added in Load.
        /// </summary>
        private void DlgConstructNodeTimeSeriesLocation_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.LayerManager.RemoveLayer(geoTempLayer, true, true);
            this.MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        public override string ValidateWindow()
        {
            // The tool needs at least one network layer; a non-empty result is a message
            // explaining why the window cannot be opened.
            if (this.LayerManager.GetLayerByType(typeof(FastNetworkLayer)).Count <= 0)
                return Resources.DlgConstructNodeTimeSeriesLocation_ValidateWindow_1;

            // An empty string means the window may open. For example, a map with one network layer
            // returns empty here, and a map with none returns the message above.
            return "";
        }

        private void kryptonButtonAddPoints_Click(object sender, EventArgs e)
        {
            // Add is enabled only when this current item is not null.
            PresistableLayer pointLayer = presistableLayerBindingSourcePoints.Current as PresistableLayer;
            // The point layer's data source is read as a NamedGeometryProvider. Only layers built
            // on that provider can be added this way, even though Load offers any vector layer
            // whose first feature is a point.
            NamedGeometryProvider myself = (NamedGeometryProvider)((VectorLayer)pointLayer.Layer).DataSource;

            PresistableLayer pln = presistableLayerBindingSource.Current as PresistableLayer;
            // Snapping uses the network chosen in the first combo, not the network the point layer
            // may sit on.
            Network network = ((FastNetworkLayer)(pln.Layer)).Network;
           
            // Every point of the source layer is snapped to the nearest network node, which makes
            // its coordinates and node ID the stored ones. A source point with no name is named
            // after the node ID. Points with no nearest node are dropped, and re-adding a layer
            // appends duplicates.
            foreach (var geom in myself.NamedGeometryCollection.NamedGeometries)
            {
                NetworkNode node = network.GetNearestNode(geom.Geometry as IPoint);

                if (node != null)
                {
                    // For example, an unnamed point that snaps to node 17 is stored with the name
                    // "17" and the external ID "17". A named point keeps its name and still gets
                    // the node ID.
                    string name = string.IsNullOrEmpty(geom.Name) ? node.ID.ToString() : geom.Name;

                    // The stored geometry is the node's coordinate, not the source point. A point
                    // added twice, or two points that snap to the same node, give two entries with
                    // equal coordinates.
                    timeSeriesPoints.Add(new NamedGeometry(name, node.CoordinateAsGeometry, node.ID.ToString()));
                }
            }

            // The grid is rebound once after the whole loop, not once per point.
            namedGeometryBindingSource.DataSource = new SortableBindingList<NamedGeometry>(timeSeriesPoints);

            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }

        /// <summary>
        /// Toggles point picking on the map. Checking it switches to the query tool; unchecking it
        /// restores the tool that was active before.
        /// </summary>
        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // The active tool is saved so that unchecking, or a single pick without Ctrl,
                // returns the map to it.
                previousTool = MapBox.ActiveTool;
                // Map clicks then query the current network layer, so the picked features are
                // network features.
                MapControl.SetQueryLayer((PresistableLayer)presistableLayerBindingSource.Current);
                MapBox.ActiveTool = MapBox.Tools.Query;
            }
            else
            {
                // Restores the tool saved when the button was checked. If the query tool was
                // switched off elsewhere, MapBox_ActiveToolChanged has already unchecked the
                // button.
                MapBox.ActiveTool = previousTool;
            }
        }

        #region Designer

        /// <summary>
        /// Owns the three binding sources created in InitializeComponent. Dispose releases them
        /// along with the container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, and only if
            // InitializeComponent created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three panels: the network combo, the point list with its Add, pick and Delete
        /// controls, and the output settings with Generate. It binds both combos to their layer
        /// binding sources, showing LayerName. The grid is bound to namedGeometryBindingSource with
        /// a Name column and a read-only GeometryWKT column; it generates no columns of its own,
        /// and the user cannot add, delete or multi-select rows. It wires Load, FormClosing and the
        /// button handlers, and gives the output dialog the default name
        /// NodeTimeSeriesLocation.dat.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructNodeTimeSeriesLocation));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonCheckButtonSelectOnMap = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonAddPoints = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.presistableLayerKryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSourcePoints = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.geometryWKTDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.namedGeometryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButtonGenerate = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox3 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBox2 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            this.kryptonSplitContainerBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
            this.kryptonPanelToolDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
            this.kryptonPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            resources.ApplyResources(this.kryptonPanelToolDescription, "kryptonPanelToolDescription");
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabHighProfile;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // presistableLayerKryptonComboBox
            // 
            resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            this.presistableLayerKryptonComboBox.DataSource = this.presistableLayerBindingSource;
            this.presistableLayerKryptonComboBox.DisplayMember = "LayerName";
            this.presistableLayerKryptonComboBox.DropDownWidth = 234;
            this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            this.presistableLayerKryptonComboBox.ValueMember = "LayerName";
            // 
            // presistableLayerBindingSource
            // 
            this.presistableLayerBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.InitialStateCollapsed = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckButtonSelectOnMap);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonAddPoints);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.presistableLayerKryptonComboBox1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButton2);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            this.kryptonHeaderGroup3.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesSecondary.Heading");
            // 
            // kryptonCheckButtonSelectOnMap
            // 
            resources.ApplyResources(this.kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
            this.kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
            this.kryptonCheckButtonSelectOnMap.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Location;
            this.kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
            this.kryptonCheckButtonSelectOnMap.Click += new System.EventHandler(this.kryptonCheckButtonSelectOnMap_Click);
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonButtonAddPoints
            // 
            resources.ApplyResources(this.kryptonButtonAddPoints, "kryptonButtonAddPoints");
            this.kryptonButtonAddPoints.Name = "kryptonButtonAddPoints";
            this.kryptonButtonAddPoints.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Add;
            this.kryptonButtonAddPoints.Values.Text = resources.GetString("kryptonButtonAddPoints.Values.Text");
            this.kryptonButtonAddPoints.Click += new System.EventHandler(this.kryptonButtonAddPoints_Click);
            // 
            // presistableLayerKryptonComboBox1
            // 
            resources.ApplyResources(this.presistableLayerKryptonComboBox1, "presistableLayerKryptonComboBox1");
            this.presistableLayerKryptonComboBox1.DataSource = this.presistableLayerBindingSourcePoints;
            this.presistableLayerKryptonComboBox1.DisplayMember = "LayerName";
            this.presistableLayerKryptonComboBox1.DropDownWidth = 234;
            this.presistableLayerKryptonComboBox1.Name = "presistableLayerKryptonComboBox1";
            this.presistableLayerKryptonComboBox1.ValueMember = "DataChanged";
            // 
            // presistableLayerBindingSourcePoints
            // 
            this.presistableLayerBindingSourcePoints.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.geometryWKTDataGridViewTextBoxColumn});
            this.kryptonDataGridView1.DataSource = this.namedGeometryBindingSource;
            this.kryptonDataGridView1.MultiSelect = false;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // geometryWKTDataGridViewTextBoxColumn
            // 
            this.geometryWKTDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.geometryWKTDataGridViewTextBoxColumn.DataPropertyName = "GeometryWKT";
            resources.ApplyResources(this.geometryWKTDataGridViewTextBoxColumn, "geometryWKTDataGridViewTextBoxColumn");
            this.geometryWKTDataGridViewTextBoxColumn.Name = "geometryWKTDataGridViewTextBoxColumn";
            this.geometryWKTDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // namedGeometryBindingSource
            // 
            this.namedGeometryBindingSource.DataSource = typeof(CalviNor.Shared.Domain.NamedGeometry);
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Delete;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.InitialStateCollapsed = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonCheckBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonGenerate);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox2);
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // kryptonButtonGenerate
            // 
            resources.ApplyResources(this.kryptonButtonGenerate, "kryptonButtonGenerate");
            this.kryptonButtonGenerate.Name = "kryptonButtonGenerate";
            this.kryptonButtonGenerate.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
            this.kryptonButtonGenerate.Values.Text = resources.GetString("kryptonButtonGenerate.Values.Text");
            this.kryptonButtonGenerate.Click += new System.EventHandler(this.kryptonButtonbtnProcess_Click);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonTextBox3
            // 
            resources.ApplyResources(this.kryptonTextBox3, "kryptonTextBox3");
            this.kryptonTextBox3.Name = "kryptonTextBox3";
            // 
            // kryptonTextBox2
            // 
            resources.ApplyResources(this.kryptonTextBox2, "kryptonTextBox2");
            this.kryptonTextBox2.Name = "kryptonTextBox2";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "NodeTimeSeriesLocation.dat";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.FileName = "TimeSeriesLocationPoints";
            resources.ApplyResources(this.saveFileDialog2, "saveFileDialog2");
            // 
            // DlgConstructNodeTimeSeriesLocation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgConstructNodeTimeSeriesLocation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgConstructNodeTimeSeriesLocation_FormClosing);
            this.Load += new System.EventHandler(this.DlgConstructNodeTimeSeriesLocation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
            this.kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
            this.kryptonPanelToolDescription.ResumeLayout(false);
            this.kryptonPanelToolDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).EndInit();
            this.kryptonPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
