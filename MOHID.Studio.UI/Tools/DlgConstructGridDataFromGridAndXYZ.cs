/*
 * Builds a grid-data file by interpolating XYZ point layers onto a chosen grid, and shows the
 * result as a new map layer. On load, the window fills three lists from the map: grid layers,
 * polygonal layers that mark non-compute cells, and point layers. The process button reads every
 * setting on the UI thread, checks the license and the output names, and then runs the static
 * GenerateGridDataFromXYZ on a pool thread. That method reports progress back through an
 * IProgress, and the button handler loads the saved file as a layer afterwards. The output layer
 * from the last successful run is kept in a field, so a later run can remove it and overwrite the
 * same file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Studio.UI.Properties;
using SharpMap.Layers;
using System.Text;
using CalviNor.Utils.HDF;
using System.Threading.Tasks;
using System.Threading;
using CalviNor.LicenseManager;
using CalviNor.Utils.Progress;
using System.Data;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Creates grid data from grid and xyz data
    /// </summary>
    public class DlgConstructGridDataFromGridAndXYZ : GenericMapToolWindow
    {
        #region Designer Fields
        /// <summary>
        /// Source for the grid-layer combo box; at run time its Current item picks the grid to
        /// fill.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        private System.Windows.Forms.BindingSource iPolygonBindingSource;
        /// <summary>
        /// Lists the point layers shown in the XYZ grid; selectedXYZLayers reads this list by row
        /// index.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourceXYZ;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Lists the polygonal layers found in the Load handler; selectedPolygonLayers reads this
        /// list by row index.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourcePolys;
        private System.Windows.Forms.BindingSource namedGeometryBindingSource;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView presistableLayerKryptonDataGridViewXYZ;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFillValue;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonTriangulation;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonIWD;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonAverage;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonbtnProcess;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowseFolder;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxXYZOffSet;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowseTriangle;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxNonComputeDepth;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn UsePolygon;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn layerDisplayNameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn UseXYZ;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox fileNameTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxTriangleFile;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        /// <summary>
        /// Dialog for the triangle mesh file; it is used only when triangulation is chosen and the
        /// mesh is to be kept.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonRfd;
        /// <summary>
        /// Limited to 1 to 10 by the settings in InitializeComponent, so numberOfLayers always
        /// falls within that range.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDownLayers;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel13;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxRadius;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        /// <summary>
        /// Container that owns the binding sources; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties
        /// <summary>
        /// Output layer loaded after the last successful run. A new run removes it from the map
        /// first, and its FileName lets that run reuse the same output path without the name-clash
        /// error.
        /// </summary>
        private PresistableLayer presistableLayer = null;
        /// <summary>
        /// Start values that Load writes into the text boxes; each run overwrites them with the
        /// parsed text.
        /// </summary>
        private double fillValue = -99;
        private double offsetValue = 10;
        private double nonComputeValue = 0;
        /// <summary>
        /// Entered in metres. On geographic grids it is turned into degrees just before the run,
        /// and the converted value stays in this field.
        /// </summary>
        private double radiusValue = 100;
        private int numberOfLayers = 5;

        /// <summary>
        /// Returns the selected XYZ Layers.
        /// </summary>
        private IList<PresistableLayer> selectedXYZLayers
        {
            // Rows and the binding source list are walked by the same index, so this relies on the
            // grid never being sorted or filtered away from the list order. A cell with a null
            // value counts as unchecked.
            get
            {
                IList<PresistableLayer> b = new List<PresistableLayer>();
                int count = 0;
                DataGridViewCheckBoxCell cell;
                foreach (DataGridViewRow row in this.presistableLayerKryptonDataGridViewXYZ.Rows)
                {
                    // Column 0 is the check-box column, added first to the grid's columns in
                    // InitializeComponent.
                    cell = row.Cells[0] as DataGridViewCheckBoxCell;
                    if (cell.Value != null)
                        if ((bool)cell.Value) b.Add(presistableLayerBindingSourceXYZ.List[count] as PresistableLayer);
                    count++;
                }
                return b;
            }
        }


        /// <summary>
        /// Returns the layers used to define the non compute area of the grid.
        /// The layers must be any polygon layer
        /// </summary>
        private IList<PresistableLayer> selectedPolygonLayers
        {
            // Same index-matching rule as selectedXYZLayers. Unlike the XYZ grid, no row is ticked
            // on load, so the list is empty unless the user checks rows.
            get
            {
                IList<PresistableLayer> b = new List<PresistableLayer>();
                int count = 0;
                DataGridViewCheckBoxCell cell;
                foreach (DataGridViewRow row in this.kryptonDataGridView1.Rows)
                {
                    cell = row.Cells[0] as DataGridViewCheckBoxCell;
                    if (cell.Value != null)
                        if ((bool)cell.Value) b.Add(presistableLayerBindingSourcePolys.List[count] as PresistableLayer);
                    count++;
                }
                return b;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Controls are built and the Load handler is wired here; the layer lists are filled only
        /// when Load fires.
        /// </summary>
        public DlgConstructGridDataFromGridAndXYZ()
        {
            InitializeComponent();
        }

        #endregion

        #region Window Methods

        /// <summary>
        /// Validate the window
        /// this function must be overriden in the windows that inherents this dlg
        /// <returns>string with error</returns>
        /// </summary>
        public override string ValidateWindow()
        {
            //check if the map has grid layers
            if (LayerManager.GetLayerByType(typeof(FastGridLayer)).Count == 0)
            {
                // Both checks return a message from the resources; the first missing layer type
                // found is the one reported.
                return Resources.DlgConstructGridDataFromGridAndXYZ_ValidateWindow_1;
            }

            //check if the map has xyz layers
            if (LayerManager.GetLayerByType(typeof(FastPointLayer)).Count == 0)
            {
                return Resources.DlgConstructGridDataFromGridAndXYZ_ValidateWindow_2;
            }

            // An empty string means the window has what it needs.
            return "";
        }

        /// <summary>
        /// Handles the Load event of the DlgConstructGridDataFromGridAndXYZ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DlgConstructGridDataFromGridAndXYZ_Load(object sender, EventArgs e)
        {
            // The grid layers become the combo items; the one selected when Process is pressed
            // supplies the grid.
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridLayer));

            IList<PresistableLayer> lp = new List<PresistableLayer>();
            foreach (PresistableLayer geometryLayer in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Geometry))
            {
                VectorLayer vl = (VectorLayer)geometryLayer.Layer;

                // Only the first feature's geometry is checked, so a layer counts as polygonal
                // when its first feature is a polygon or multipolygon. The data source is opened
                // for this test and closed again. Empty layers are skipped.
                vl.DataSource.Open();
                if (vl.DataSource.GetFeatureCount() > 0 && (vl.DataSource.GetFeature(0).Geometry is IPolygon || vl.DataSource.GetFeature(0).Geometry is IMultiPolygon))
                    lp.Add(geometryLayer);
                vl.DataSource.Close();
            }

            //Add NetCDF
            foreach (var netCDFLayer in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.GeneralNetCDF))
            {
                // NetCDF layers are offered only when they are vector layers whose first feature
                // is a single polygon. Multipolygons are not accepted here, unlike the geometry
                // layers above.
                if (netCDFLayer.Layer is VectorLayer)
                {

                    VectorLayer vl = (VectorLayer)netCDFLayer.Layer;
                    // Unlike the geometry loop above, this loop does not open or close the data
                    // source before reading its features.
                    if (vl.DataSource.GetFeatureCount() > 0 && vl.DataSource.GetFeature(0).Geometry is IPolygon)
                        lp.Add(netCDFLayer);
                }
            }

            // Polygon rows start unchecked, because the check cells keep their default value.
            presistableLayerBindingSourcePolys.DataSource = lp;

            presistableLayerBindingSourceXYZ.DataSource = LayerManager.GetLayerByType(typeof(FastPointLayer));
            // With no point layers, the grid is disabled, and selectedXYZLayers then returns an
            // empty list.
            if (presistableLayerBindingSourceXYZ.List.Count == 0) presistableLayerKryptonDataGridViewXYZ.Enabled = false;

            // Every XYZ layer starts checked, so by default all point layers feed the
            // interpolation.
            foreach (DataGridViewRow row in presistableLayerKryptonDataGridViewXYZ.Rows)
            {
                DataGridViewCheckBoxCell cell = row.Cells[0] as DataGridViewCheckBoxCell;
                cell.Value = true;
            }

            // The temporary geometry layer is placed on top so its drawings stay visible above the
            // other layers.
            LayerManager.InsertTopLayer(geoTempLayer);

            fileNameTextBox.Text = "";
            // "N2" gives two decimals, so the default -99 shows as "-99.00".
            kryptonTextBoxFillValue.Text = fillValue.ToString("N2");
            kryptonTextBoxXYZOffSet.Text = offsetValue.ToString("N2");
            kryptonTextBoxNonComputeDepth.Text = nonComputeValue.ToString("N2");
            // Index 0 chooses the first of the three inverse-distance options; this index is
            // passed to the interpolation as iwdInterolation.
            kryptonComboBox1.SelectedIndex = 0;
            kryptonTextBoxRadius.Text = radiusValue.ToString("N2");
        }

        #endregion

        #region Aux Methods

        /// <summary>
        /// One button both starts and cancels. While a run is active, its image is the Cancel icon,
        /// and a second click takes the branch below.
        /// </summary>
        private async void kryptonButtonbtnProcess_Click(object sender, EventArgs e)
        {
            //Cancellation
            if (runningBackgroundTask)
            {
                // Signals the shared token and restores the Execute icon. The awaiting call below
                // then skips loading any output.
                cts.Cancel();
                kryptonButtonbtnProcess.Values.Image = Properties.Resources.Execute;
                return;
            }

            //Get the layer
            PresistableLayer pl = presistableLayerBindingSource.Current as PresistableLayer;
            // The grid layer behind the selected combo item; its Grid gives the size and spacing
            // used throughout.
            SharpMap.Layers.FastGridLayer fgl = pl.Layer as SharpMap.Layers.FastGridLayer;

            #region Validate license for this kind of operation
            //Calculate the number of grid points to validate the license
            string cgridError = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints(fgl.Grid.IUB * fgl.Grid.JUB);
            // The license is checked against the cell count IUB × JUB. For example, a 200 by 300
            // grid asks for 60,000 points. Any non-empty reply stops the run.
            if (!string.IsNullOrEmpty(cgridError))
            {
                MessageBox.Show(cgridError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                //Don't do anithing
                return;
            }
            #endregion

            // if the file name is empty...
            if (string.IsNullOrEmpty(fileNameTextBox.Text))
            {
                // asks for new name
                saveFileDialog1.FileName = fileNameTextBox.Text;
                // Cancelling the save dialog ends the click with nothing changed.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
                fileNameTextBox.Text = saveFileDialog1.FileName;
            }
            else
            {
                // Any answer other than Yes, including Cancel, stops the run.
                if (File.Exists(fileNameTextBox.Text))
                    if (MessageBox.Show(Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_1, Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes) return;

                if (LayerManager.GetLayerByName(Path.GetFileNameWithoutExtension(fileNameTextBox.Text)) != null)
                {
                    // A layer in the map with the output's base name blocks the run, except when
                    // it is the layer this window created last time with the same path, because
                    // that one is removed and reloaded further down.
                    if (presistableLayer == null || fileNameTextBox.Text != presistableLayer.FileName)
                    {
                        MessageBox.Show("Layer in map exists with same name as output grid data. \nPlease choose another file name for output grid data and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // The mesh-file checks below apply only when triangulation is selected.
            if (kryptonRadioButtonTriangulation.Checked)
            {
                if (this.kryptonCheckBox3.Checked)
                {
                    if (string.IsNullOrEmpty(kryptonTextBoxTriangleFile.Text))
                    {
                        // asks for new name                    
                        if (this.saveFileDialog2.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                        this.kryptonTextBoxTriangleFile.Text = this.saveFileDialog2.FileName;
                    }
                    else
                    {
                        // Replacing an existing triangle file also removes its layer from the map.
                        // The mesh layer is then reloaded from the new file after the run.
                        if (File.Exists(this.kryptonTextBoxTriangleFile.Text))
                        {
                            if (MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_, Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes) return;
                            // Looked up by the file's base name, for example "Mesh" for a path
                            // ending in "Mesh.shp".
                            if (LayerManager.GetLayerByName(Path.GetFileNameWithoutExtension(this.kryptonTextBoxTriangleFile.Text)) != null)
                                LayerManager.RemoveLayer(LayerManager.GetLayerByName(Path.GetFileNameWithoutExtension(this.kryptonTextBoxTriangleFile.Text)), true, true);
                        }
                    }
                }
                else
                {
                    // Clearing the name tells the triangulation not to write a mesh file.
                    this.kryptonTextBoxTriangleFile.Text = string.Empty;
                }


            }
            // The previous output layer is removed from the map before the new run, so the file
            // can be rewritten and the layer inserted again below without a duplicate.
            if (presistableLayer != null)
            {
                LayerManager.RemoveLayer(presistableLayer, true, true);
            }
            // Input panels are locked during the run; the process button stays enabled so it can
            // act as Cancel.
            kryptonHeaderGroup1.Enabled = false;
            kryptonHeaderGroup4.Enabled = false;
            fileNameTextBox.Enabled = false;
            // Text is parsed into the fields here, so values typed after the click do not affect
            // this run.
            fillValue = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBoxFillValue.Text);
            offsetValue = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBoxXYZOffSet.Text);
            // The combo index is read whatever the method, but only the inverse-distance branch
            // uses it.
            int interPolationMethodIWD = kryptonComboBox1.SelectedIndex;
            // The radio buttons are tested in order Average, IWD, Rfd. If none of these is
            // checked, Triangulation is taken.
            GridDataFactory.GridInterpolationMethods gridInterpolationMethod = kryptonRadioButtonAverage.Checked ? GridDataFactory.GridInterpolationMethods.Average :
                kryptonRadioButtonIWD.Checked ? GridDataFactory.GridInterpolationMethods.InverseWeightedDistance :
                kryptonRadioButtonRfd.Checked ? GridDataFactory.GridInterpolationMethods.ReferenceField :
                GridDataFactory.GridInterpolationMethods.Triangulation;

            // Non-compute cells are fed in as extra points only for inverse distance and
            // triangulation. Average and reference field ignore the check box. Extrapolation
            // likewise applies only to triangulation.
            bool useNonComputeDepth = kryptonCheckBox1.Checked && (gridInterpolationMethod == GridDataFactory.GridInterpolationMethods.InverseWeightedDistance || gridInterpolationMethod == GridDataFactory.GridInterpolationMethods.Triangulation);
            nonComputeValue = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBoxNonComputeDepth.Text);
            bool extraPolate = kryptonCheckBox2.Checked && gridInterpolationMethod == GridDataFactory.GridInterpolationMethods.Triangulation;
            radiusValue = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBoxRadius.Text);
            // The numeric value is a decimal within 1 to 10, so the conversion to int cannot
            // overflow.
            numberOfLayers = Convert.ToInt32(kryptonNumericUpDownLayers.Value);

            kryptonButtonbtnProcess.Values.Image = Properties.Resources.Cancel;

            // Sets the progress scale to 100, which matches the percentages reported by
            // GenerateGridDataFromXYZ.
            StartProgress(100);

            // The handler forwards each report to ReportProgressUpdate on the UI thread.
            progressIndicator.ProgressChanged += progressIndicator_ProgressChanged;

            //in geographic grids the radius is converted to degrees
            if (fgl.Grid.GeographicCoordinates)
            {
                // Geographic grids measure in degrees, so the radius typed in metres is divided by
                // the distance of one degree of longitude at the map centre. For example, 100 m at
                // a centre where one degree spans 111,000 m gives about 0.0009 degrees.
                radiusValue = radiusValue / GPSUtility.CalculateDistanceBetweenGPSCoordinates(LayerManager.Map.Center.X, LayerManager.Map.Center.Y, LayerManager.Map.Center.X + 1, LayerManager.Map.Center.Y);
            }

            try
            {
                // The work runs on a pool thread, so every control value it needs is read here on
                // the UI thread first, including both selected-layer lists and the two file-name
                // texts. Code inside GenerateGridDataFromXYZ must not touch controls; results
                // reach the UI only through the progress reports.
                IList<PresistableLayer> polygonLayers = selectedPolygonLayers;
                IList<PresistableLayer> xyzLayers = selectedXYZLayers;
                string triangleFileName = kryptonTextBoxTriangleFile.Text;
                string outputFileName = fileNameTextBox.Text;
                // The await resumes on the UI thread, so the code after it may touch controls. An
                // exception thrown inside the task is rethrown here and reaches the catch below.
                await Task.Factory.StartNew(() => GenerateGridDataFromXYZ(fgl, fillValue, polygonLayers, xyzLayers, offsetValue, gridInterpolationMethod, interPolationMethodIWD, triangleFileName, outputFileName, useNonComputeDepth, nonComputeValue, extraPolate, radiusValue, numberOfLayers, progressIndicator, cts.Token));

                // After a cancelled run nothing is loaded or recorded. The output file is added to
                // the map only if it exists on disk, so a run that saved nothing adds no layer.
                if (!cts.IsCancellationRequested)
                {
                    if (File.Exists(this.fileNameTextBox.Text))
                    {
                        // Storing the new layer lets the next run remove it and reuse this path.
                        presistableLayer = LayerFactory.GridDataLayer(this.fileNameTextBox.Text);
                        LayerManager.InsertLayer(1, presistableLayer);
                        MessageBox.Show(Resources.DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Grid_Data_created, Resources.DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The output is recorded in the recent-file list only when the file exists
                        // and the run was not cancelled.
                        RecentFileManager.Instance.AddFile(fileNameTextBox.Text, FileTypes.Hydrodynamic, FileSubTypes.Connectivity);

                        // The mesh is loaded only if triangulation ran, keeping the mesh was asked
                        // for, and the file was written.
                        if (gridInterpolationMethod == GridDataFactory.GridInterpolationMethods.Triangulation && this.kryptonCheckBox3.Checked && File.Exists(this.kryptonTextBoxTriangleFile.Text))
                        {
                            PresistableLayer pl2 = LayerFactory.GeometryLayer(this.kryptonTextBoxTriangleFile.Text, StyleManager.GetDefaultSimpleVectorStyle());
                            // If a layer with the same name is already in the map it is removed
                            // before the new mesh layer is inserted.
                            PresistableLayer pl3 = LayerManager.GetLayerByName(pl2.LayerName);
                            if (pl3 != null) LayerManager.RemoveLayer(pl3, true, true);
                            LayerManager.InsertLayer(1, pl2);
                        }
                    }
                    
                }

            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is shown to the user.
                MessageBox.Show("Error ocurred!\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // This and the lines below run after both success and error, because the catch does
            // not rethrow. They unlock the panels and restore the Execute icon.
            EndProgress();

            kryptonButtonbtnProcess.Values.Image = Properties.Resources.Execute;

            kryptonHeaderGroup1.Enabled = true;
            kryptonHeaderGroup4.Enabled = true;
            fileNameTextBox.Enabled = true;
        }

        /// <summary>
        /// Builds the grid data, marks land cells from the polygons, gathers the XYZ points clipped
        /// to the grid envelope and transformed to its projection, interpolates with the chosen
        /// method and saves to outputfileName. It runs off the UI thread and receives everything
        /// through parameters. The token is passed in but not checked here, so a cancel takes
        /// effect only in the caller.
        /// </summary>
        public static void GenerateGridDataFromXYZ(FastGridLayer gridLayer, double fillValue, IList<PresistableLayer> polygonLayers, IList<PresistableLayer> xyzLayers, double xyzOffset, GridDataFactory.GridInterpolationMethods interpolationMethod, int iwdInterolation, string triangleFile, string outputfileName, bool useNonComputeDepth, double nonComputeValue, bool extrapolate, double radius, int numberOfLayers, IProgress<System.Tuple<int, string>> progress, CancellationToken cts)
        {
            //create grid data
            GridData gridData = new GridData(gridLayer.Grid);
            // The fill value goes to the grid data and is also passed to the polygon step and to
            // the average and triangulation fills.
            gridData.FillValue = fillValue;
            // Save writes to this path at the end of the method.
            gridData.FileName = outputfileName;
            // Every cell starts as computed. SetNonComputePoints then clears the mapping for cells
            // covered by polygons, so it must run after this loop and before the non-compute depth
            // loop, which reads the mapping.
            for (int i = 0; i < gridData.Grid.IUB; i++)
                for (int j = 0; j < gridData.Grid.JUB; j++) gridData.Mapping[i, j] = true;

            //Get polygons coordinates
            progress.Report(new System.Tuple<int, string>(20, "Clipping and transforming polygons..."));
            // Only polygons inside the grid envelope are kept, converted to the grid's projection
            // so they can be compared with cell positions.
            IGeometryCollection gc = GeometryHandler.GetClippedAndTransformedPolygons(polygonLayers, gridLayer.Grid.Envelope, gridLayer.Proj4Projection);

            //check non compute points from polygons
            progress.Report(new System.Tuple<int, string>(30, "Filling non compute areas..."));
            
            // Clears the mapping of cells covered by these polygons; the fill value is passed
            // along as well.
            GridDataHandler.SetNonComputePoints(gridData, gc, fillValue);

            //get points coordinates from xyz files
            progress.Report(new System.Tuple<int, string>(40, "Filling and transforming points..."));
            // Point layers are clipped to the same envelope and reprojected the same way, with
            // xyzOffset passed along. The returned list is then extended below.
            IList<Coordinate> points = GeometryHandler.GetClippedAndTransformedCoordinates(xyzLayers, gridLayer.Grid.Envelope, gridLayer.Proj4Projection, xyzOffset);

            //if use non compute depth get the points
            if (useNonComputeDepth)
            {
                // Each non-compute cell centre becomes an extra point with Z set to
                // nonComputeValue. For example, a grid with 30 such cells adds 30 points to the
                // ones from the XYZ layers.
                for (int i = 0; i < gridData.Grid.IUB; i++)
                    for (int j = 0; j < gridData.Grid.JUB; j++)
                    {
                        if (!gridData.Mapping[i, j])
                        {
                            Coordinate cc = gridData.Grid.GetCenter(i, j);
                            cc.Z = nonComputeValue;
                            points.Add(cc);
                        }
                    }
            }


            //fill grid data
            progress.Report(new System.Tuple<int, string>(50, "Interpolating data..."));
            // Every branch fills the same gridData in place, using the merged point list.
            switch (interpolationMethod)
            {
                case GridDataFactory.GridInterpolationMethods.Average:
                    GridDataFactory.FillGridDataByAverage(gridData, points, fillValue);
                    break;
                case GridDataFactory.GridInterpolationMethods.InverseWeightedDistance:
                    // The combo index chooses the inverse-distance option.
                    GridDataFactory.FillGridDataByIWD(gridData, points, iwdInterolation, null);
                    break;
                case GridDataFactory.GridInterpolationMethods.Triangulation:
                    // Triangulation uses the grid's smallest spacing as its tolerance and writes
                    // the triangle mesh to triangleFile. An empty name is passed when the user did
                    // not ask to keep the mesh.
                    GridDataFactory.FillGridDataByTriangulation(gridData, points, fillValue, gridData.Grid.MinGridSpacing, triangleFile, extrapolate, null);
                    break;
                case GridDataFactory.GridInterpolationMethods.ReferenceField:
                    // Radius, in degrees after the earlier conversion on geographic grids, and
                    // layer count from the numeric control are used only by this method.
                    GridDataFactory.FillGridDataByRfd(gridData, points, radius, numberOfLayers, null);
                    break;
                default:
                    // Reaching this means a new interpolation method was added to the enum without
                    // a branch here.
                    throw new ArgumentOutOfRangeException("interpolationMethod");
            }

            //save the file
            progress.Report(new System.Tuple<int, string>(90, "Saving file..."));
            // Writes the grid data to the FileName set at the start. The button handler then
            // checks that this file exists before loading it.
            gridData.Save();

            // The final report is 99, not 100; the progress display is closed by the caller's
            // EndProgress.
            progress.Report(new System.Tuple<int, string>(99, "Finishing..."));
        }

        /// <summary>
        /// Receives the Tuple reports from the worker and passes them to the base window's progress
        /// display.
        /// </summary>
        private void progressIndicator_ProgressChanged(object sender, Tuple<int, string> value)
        {
            ReportProgressUpdate(value);
        }

        /// <summary>
        /// Browse handler for the output grid-data path; it starts from the current text.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = fileNameTextBox.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen file is deleted right away, before any run, so a later existence
                // check will not ask again about replacing it.
                if (File.Exists(saveFileDialog1.FileName))
                    File.Delete(saveFileDialog1.FileName);
                fileNameTextBox.Text = saveFileDialog1.FileName;
            }
        }

        private void kryptonRadioButtonIWD_CheckedChanged(object sender, EventArgs e)
        {
            // The inverse-distance option combo is usable only while that method is selected.
            kryptonComboBox1.Enabled = kryptonRadioButtonIWD.Checked;
        }

        private void kryptonRadioButtonTriangulation_CheckedChanged(object sender, EventArgs e)
        {
            // The mesh-file controls and the two triangulation check boxes follow the
            // triangulation radio button.
            kryptonButtonBrowseTriangle.Enabled = kryptonRadioButtonTriangulation.Checked;
            this.kryptonTextBoxTriangleFile.Enabled = kryptonRadioButtonTriangulation.Checked;
            this.kryptonCheckBox2.Enabled = kryptonRadioButtonTriangulation.Checked;
            this.kryptonCheckBox3.Enabled = kryptonRadioButtonTriangulation.Checked;
        }

        private void kryptonCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The non-compute depth box is editable only while its check box is ticked.
            kryptonTextBoxNonComputeDepth.Enabled = kryptonCheckBox1.Checked;
        }
        private void kryptonButtonBrowseTriangle_Click(object sender, EventArgs e)
        {
            // Like the output browse, this deletes an existing file as soon as it is picked.
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(saveFileDialog2.FileName))
                    File.Delete(saveFileDialog2.FileName);
                kryptonTextBoxTriangleFile.Text = saveFileDialog2.FileName;
            }
        }


        private void kryptonRadioButtonRfd_CheckedChanged(object sender, EventArgs e)
        {
            // The radius and layer-count controls, with their labels, are enabled only for the
            // reference-field method.
            kryptonLabel9.Enabled = kryptonRadioButtonRfd.Checked;
            kryptonLabel13.Enabled = kryptonRadioButtonRfd.Checked;
            kryptonNumericUpDownLayers.Enabled = kryptonRadioButtonRfd.Checked;
            kryptonTextBoxRadius.Enabled = kryptonRadioButtonRfd.Checked;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, and with it the binding sources created in it,
            // before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Most text, positions and sizes come from the form's
        /// resource file through ApplyResources and GetString. It also wires the click,
        /// checked-changed and Load handlers, and sets Average as the checked method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructGridDataFromGridAndXYZ));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.UsePolygon = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.layerDisplayNameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.presistableLayerBindingSourcePolys = new System.Windows.Forms.BindingSource(this.components);
            this.presistableLayerKryptonDataGridViewXYZ = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.UseXYZ = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn6 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.presistableLayerBindingSourceXYZ = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup5 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonbtnProcess = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonBrowseFolder = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.fileNameTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup4 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonNumericUpDownLayers = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxRadius = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRadioButtonRfd = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonCheckBox3 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonCheckBox2 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButtonBrowseTriangle = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxNonComputeDepth = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxXYZOffSet = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxTriangleFile = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxFillValue = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRadioButtonTriangulation = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRadioButtonIWD = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButtonAverage = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.iPolygonBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.namedGeometryBindingSource = new System.Windows.Forms.BindingSource(this.components);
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePolys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonDataGridViewXYZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceXYZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).BeginInit();
            this.kryptonHeaderGroup5.Panel.SuspendLayout();
            this.kryptonHeaderGroup5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iPolygonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup5);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonPanelToolDescription
            // 
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // progressBarForTools
            // 
            resources.ApplyResources(this.progressBarForTools, "progressBarForTools");
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OneNote;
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonDataGridViewXYZ);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AllowUserToResizeColumns = false;
            this.kryptonDataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UsePolygon,
            this.layerDisplayNameDataGridViewTextBoxColumn});
            this.kryptonDataGridView1.DataSource = this.presistableLayerBindingSourcePolys;
            this.kryptonDataGridView1.MultiSelect = false;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // UsePolygon
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            this.UsePolygon.DefaultCellStyle = dataGridViewCellStyle1;
            this.UsePolygon.FalseValue = null;
            resources.ApplyResources(this.UsePolygon, "UsePolygon");
            this.UsePolygon.IndeterminateValue = null;
            this.UsePolygon.Name = "UsePolygon";
            this.UsePolygon.TrueValue = null;
            // 
            // layerDisplayNameDataGridViewTextBoxColumn
            // 
            this.layerDisplayNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.layerDisplayNameDataGridViewTextBoxColumn.DataPropertyName = "LayerDisplayName";
            resources.ApplyResources(this.layerDisplayNameDataGridViewTextBoxColumn, "layerDisplayNameDataGridViewTextBoxColumn");
            this.layerDisplayNameDataGridViewTextBoxColumn.Name = "layerDisplayNameDataGridViewTextBoxColumn";
            this.layerDisplayNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // presistableLayerBindingSourcePolys
            // 
            this.presistableLayerBindingSourcePolys.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // presistableLayerKryptonDataGridViewXYZ
            // 
            this.presistableLayerKryptonDataGridViewXYZ.AllowUserToAddRows = false;
            this.presistableLayerKryptonDataGridViewXYZ.AllowUserToDeleteRows = false;
            this.presistableLayerKryptonDataGridViewXYZ.AllowUserToResizeColumns = false;
            this.presistableLayerKryptonDataGridViewXYZ.AllowUserToResizeRows = false;
            resources.ApplyResources(this.presistableLayerKryptonDataGridViewXYZ, "presistableLayerKryptonDataGridViewXYZ");
            this.presistableLayerKryptonDataGridViewXYZ.AutoGenerateColumns = false;
            this.presistableLayerKryptonDataGridViewXYZ.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UseXYZ,
            this.dataGridViewTextBoxColumn6});
            this.presistableLayerKryptonDataGridViewXYZ.DataSource = this.presistableLayerBindingSourceXYZ;
            this.presistableLayerKryptonDataGridViewXYZ.Name = "presistableLayerKryptonDataGridViewXYZ";
            this.presistableLayerKryptonDataGridViewXYZ.RowHeadersVisible = false;
            this.presistableLayerKryptonDataGridViewXYZ.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.presistableLayerKryptonDataGridViewXYZ.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // UseXYZ
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = false;
            this.UseXYZ.DefaultCellStyle = dataGridViewCellStyle2;
            this.UseXYZ.FalseValue = null;
            resources.ApplyResources(this.UseXYZ, "UseXYZ");
            this.UseXYZ.IndeterminateValue = null;
            this.UseXYZ.Name = "UseXYZ";
            this.UseXYZ.TrueValue = null;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "LayerDisplayName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // presistableLayerBindingSourceXYZ
            // 
            this.presistableLayerBindingSourceXYZ.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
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
            this.presistableLayerKryptonComboBox.ValueMember = "DataChanged";
            // 
            // presistableLayerBindingSource
            // 
            this.presistableLayerBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonHeaderGroup5
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5, "kryptonHeaderGroup5");
            this.kryptonHeaderGroup5.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup5.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup5.InitialStateCollapsed = false;
            this.kryptonHeaderGroup5.Name = "kryptonHeaderGroup5";
            // 
            // kryptonHeaderGroup5.Panel
            // 
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButtonbtnProcess);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButtonBrowseFolder);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.fileNameTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel7);
            resources.ApplyResources(this.kryptonHeaderGroup5.Panel, "kryptonHeaderGroup5.Panel");
            this.kryptonHeaderGroup5.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup5.ValuesPrimary.Heading");
            this.kryptonHeaderGroup5.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup5.ValuesPrimary.Image")));
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonButtonbtnProcess
            // 
            resources.ApplyResources(this.kryptonButtonbtnProcess, "kryptonButtonbtnProcess");
            this.kryptonButtonbtnProcess.Name = "kryptonButtonbtnProcess";
            this.kryptonButtonbtnProcess.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            this.kryptonButtonbtnProcess.Values.Text = resources.GetString("kryptonButtonbtnProcess.Values.Text");
            this.kryptonButtonbtnProcess.Click += new System.EventHandler(this.kryptonButtonbtnProcess_Click);
            // 
            // kryptonButtonBrowseFolder
            // 
            resources.ApplyResources(this.kryptonButtonBrowseFolder, "kryptonButtonBrowseFolder");
            this.kryptonButtonBrowseFolder.Name = "kryptonButtonBrowseFolder";
            this.kryptonButtonBrowseFolder.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButtonBrowseFolder.Values.Text = resources.GetString("kryptonButtonBrowseFolder.Values.Text");
            this.kryptonButtonBrowseFolder.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // fileNameTextBox
            // 
            resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
            this.fileNameTextBox.Name = "fileNameTextBox";
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup4.InitialStateCollapsed = false;
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonNumericUpDownLayers);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel13);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxRadius);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonRadioButtonRfd);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonCheckBox3);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonCheckBox2);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonCheckBox1);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButtonBrowseTriangle);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxNonComputeDepth);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxXYZOffSet);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxTriangleFile);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxFillValue);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonRadioButtonTriangulation);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonRadioButtonIWD);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonRadioButtonAverage);
            resources.ApplyResources(this.kryptonHeaderGroup4.Panel, "kryptonHeaderGroup4.Panel");
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonNumericUpDownLayers
            // 
            resources.ApplyResources(this.kryptonNumericUpDownLayers, "kryptonNumericUpDownLayers");
            this.kryptonNumericUpDownLayers.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.kryptonNumericUpDownLayers.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.kryptonNumericUpDownLayers.Name = "kryptonNumericUpDownLayers";
            this.kryptonNumericUpDownLayers.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(this.kryptonLabel13, "kryptonLabel13");
            this.kryptonLabel13.Name = "kryptonLabel13";
            this.kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // kryptonTextBoxRadius
            // 
            resources.ApplyResources(this.kryptonTextBoxRadius, "kryptonTextBoxRadius");
            this.kryptonTextBoxRadius.Name = "kryptonTextBoxRadius";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonRadioButtonRfd
            // 
            resources.ApplyResources(this.kryptonRadioButtonRfd, "kryptonRadioButtonRfd");
            this.kryptonRadioButtonRfd.Name = "kryptonRadioButtonRfd";
            this.kryptonRadioButtonRfd.Values.Text = resources.GetString("kryptonRadioButtonRfd.Values.Text");
            this.kryptonRadioButtonRfd.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonRfd_CheckedChanged);
            // 
            // kryptonCheckBox3
            // 
            resources.ApplyResources(this.kryptonCheckBox3, "kryptonCheckBox3");
            this.kryptonCheckBox3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonCheckBox3.Name = "kryptonCheckBox3";
            this.kryptonCheckBox3.Values.Text = resources.GetString("kryptonCheckBox3.Values.Text");
            // 
            // kryptonCheckBox2
            // 
            resources.ApplyResources(this.kryptonCheckBox2, "kryptonCheckBox2");
            this.kryptonCheckBox2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonCheckBox2.Name = "kryptonCheckBox2";
            this.kryptonCheckBox2.Values.Text = resources.GetString("kryptonCheckBox2.Values.Text");
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            this.kryptonCheckBox1.CheckedChanged += new System.EventHandler(this.kryptonCheckBox1_CheckedChanged);
            // 
            // kryptonButtonBrowseTriangle
            // 
            resources.ApplyResources(this.kryptonButtonBrowseTriangle, "kryptonButtonBrowseTriangle");
            this.kryptonButtonBrowseTriangle.Name = "kryptonButtonBrowseTriangle";
            this.kryptonButtonBrowseTriangle.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButtonBrowseTriangle.Values.Text = resources.GetString("kryptonButtonBrowseTriangle.Values.Text");
            this.kryptonButtonBrowseTriangle.Click += new System.EventHandler(this.kryptonButtonBrowseTriangle_Click);
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonTextBoxNonComputeDepth
            // 
            resources.ApplyResources(this.kryptonTextBoxNonComputeDepth, "kryptonTextBoxNonComputeDepth");
            this.kryptonTextBoxNonComputeDepth.Name = "kryptonTextBoxNonComputeDepth";
            // 
            // kryptonTextBoxXYZOffSet
            // 
            resources.ApplyResources(this.kryptonTextBoxXYZOffSet, "kryptonTextBoxXYZOffSet");
            this.kryptonTextBoxXYZOffSet.Name = "kryptonTextBoxXYZOffSet";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonTextBoxTriangleFile
            // 
            resources.ApplyResources(this.kryptonTextBoxTriangleFile, "kryptonTextBoxTriangleFile");
            this.kryptonTextBoxTriangleFile.Name = "kryptonTextBoxTriangleFile";
            // 
            // kryptonTextBoxFillValue
            // 
            resources.ApplyResources(this.kryptonTextBoxFillValue, "kryptonTextBoxFillValue");
            this.kryptonTextBoxFillValue.Name = "kryptonTextBoxFillValue";
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonRadioButtonTriangulation
            // 
            resources.ApplyResources(this.kryptonRadioButtonTriangulation, "kryptonRadioButtonTriangulation");
            this.kryptonRadioButtonTriangulation.Name = "kryptonRadioButtonTriangulation";
            this.kryptonRadioButtonTriangulation.Values.Text = resources.GetString("kryptonRadioButtonTriangulation.Values.Text");
            this.kryptonRadioButtonTriangulation.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonTriangulation_CheckedChanged);
            // 
            // kryptonComboBox1
            // 
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.DropDownWidth = 169;
            this.kryptonComboBox1.Items.AddRange(new object[] {
            resources.GetString("kryptonComboBox1.Items"),
            resources.GetString("kryptonComboBox1.Items1"),
            resources.GetString("kryptonComboBox1.Items2")});
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonRadioButtonIWD
            // 
            resources.ApplyResources(this.kryptonRadioButtonIWD, "kryptonRadioButtonIWD");
            this.kryptonRadioButtonIWD.Name = "kryptonRadioButtonIWD";
            this.kryptonRadioButtonIWD.Values.Text = resources.GetString("kryptonRadioButtonIWD.Values.Text");
            this.kryptonRadioButtonIWD.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonIWD_CheckedChanged);
            // 
            // kryptonRadioButtonAverage
            // 
            this.kryptonRadioButtonAverage.Checked = true;
            resources.ApplyResources(this.kryptonRadioButtonAverage, "kryptonRadioButtonAverage");
            this.kryptonRadioButtonAverage.Name = "kryptonRadioButtonAverage";
            this.kryptonRadioButtonAverage.Values.Text = resources.GetString("kryptonRadioButtonAverage.Values.Text");
            // 
            // iPolygonBindingSource
            // 
            this.iPolygonBindingSource.DataSource = typeof(GeoAPI.Geometries.IPolygon);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "NewGridData";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // namedGeometryBindingSource
            // 
            this.namedGeometryBindingSource.DataSource = typeof(CalviNor.Shared.Domain.NamedGeometry);
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.FileName = "TriangleFile";
            resources.ApplyResources(this.saveFileDialog2, "saveFileDialog2");
            // 
            // DlgConstructGridDataFromGridAndXYZ
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgConstructGridDataFromGridAndXYZ";
            this.Load += new System.EventHandler(this.DlgConstructGridDataFromGridAndXYZ_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePolys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonDataGridViewXYZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceXYZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).EndInit();
            this.kryptonHeaderGroup5.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup5.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).EndInit();
            this.kryptonHeaderGroup5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iPolygonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
