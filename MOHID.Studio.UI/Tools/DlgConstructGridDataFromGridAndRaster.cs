/*
 * Builds a grid data file on the cells of an existing grid layer and adds it to the map. Cells
 * under the ticked polygon layers are marked non-compute, and the values are then filled from the
 * chosen XYZ layer. When the window loads, it fills three binding sources: grid layers, polygon
 * layers and XYZ layers. The process button gathers the current selections, file name and numeric
 * values on the UI thread. It hands them to a static generator that runs as a background task with
 * a progress reporter and a cancellation token. The layer produced by a run is kept in a field, so
 * the next run replaces it instead of adding another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using CalviNor.Generic.UI.Controls;
using CalviNor.GIS.LayerManager;
using CalviNor.LicenseManager;
using CalviNor.Models.Base;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.UI.Controls;
using SharpMap.Layers;
using CalviNor.Utils;
using MOHID.Studio.UI.Properties;
using ComponentFactory.Krypton.Toolkit;


namespace MOHID.Studio.UI.Tools
{
    public class DlgConstructGridDataFromGridAndRaster : GenericMapToolWindow
    {
        #region Private Auxiliar Variables
        /// <summary>
        /// Output layer of the last successful run, or null before the first one. The process
        /// handler removes it before building a new layer and reassigns it after a successful run.
        /// </summary>
        PresistableLayer presistableLayer = null;
        /// <summary>
        /// Default used only for the text box on load. Each run overwrites it from the text box,
        /// then uses it both as the grid's FillValue and as the value for cells inside the
        /// polygons.
        /// </summary>
        double fillValue = -99.0;
        /// <summary>
        /// Like fillValue, it is reloaded from its text box at the start of each run. It is handed
        /// to the raster fill step unchanged.
        /// </summary>
        double minimumValue = 0.0;
        #endregion

        #region Auxiliar Properties

        /// <summary>
        /// Rebuilt on every read by walking the grid rows. It returns the ticked polygon layers in
        /// row order, or an empty list when none are ticked. It reads controls, so it is evaluated
        /// once on the UI thread before the worker starts.
        /// </summary>
        private IList<PresistableLayer> selectedPolygonLayers
        {
            get
            {
                IList<PresistableLayer> _list = new List<PresistableLayer>();
                // Runs in step with the foreach over rows, so that the row at position n maps to
                // list item n.
                int _ctr = 0;
                // Row index is used as the index into presistableLayerBindingSourcePolys.List, so
                // this assumes grid rows stay in the same order as the bound list. Sorting or
                // filtering the grid would pick the wrong layers.
                foreach (DataGridViewRow _row in kryptonDataGridView1.Rows)
                {
                    DataGridViewCheckBoxCell cell = _row.Cells[0] as DataGridViewCheckBoxCell;
                    // The check column has null True/False values, so a ticked cell holds a boxed
                    // bool and a never-touched cell holds null. Both null and false count as not
                    // selected.
                    if (cell.Value != null && (bool)cell.Value)
                    {                        
                       _list.Add(presistableLayerBindingSourcePolys.List[_ctr] as PresistableLayer);                       
                    }
                    _ctr++;
                }
                
                return _list;
            }
        }
        #endregion


        #region Overrides
        /// <summary>
        /// Returns an empty string when the window can be used. Otherwise it returns the message
        /// for the first missing layer kind, checking grid layers before XYZ layers.
        /// </summary>
        public override string ValidateWindow()
        {
           
            //Must exist fast grid layers and raster layers
            if (LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridLayer)).Count == 0)
            {
                return Resources.DlgConstructGridDataFromGridAndXYZ_ValidateWindow_1;
                 
            }

            else if (LayerManager.GetLayerByType(PresistableLayer.LayerTypes.XYZ).Count == 0)
            {
                return Resources.DlgConstructGridDataFromGridAndRaster_ValidateWindow_1;

            }
          

            return "";
        }          


        #endregion

        public DlgConstructGridDataFromGridAndRaster()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Runs when the window loads. Each binding source it sets drives a control: the grid combo
        /// box, the polygon check grid or the XYZ combo box.
        /// </summary>
        private void DlgConstructGridDataFromGridAndXYZ_Load(object sender, EventArgs e)
        {
            //Populate fast gridlayers
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridLayer));

            //Get polygon layers
            IList<PresistableLayer> _polygonLayers = new List<PresistableLayer>();
            // A shapefile layer is classed as polygon data by looking only at its first feature.
            // The data source is opened just for this test and closed again afterwards.
            foreach (var l in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Shapefile))
            {
                PresistableLayer pl = l as PresistableLayer;
                VectorLayer vl = pl.Layer as VectorLayer;
                vl.DataSource.Open();
                // A shapefile with no features is never listed, because its first feature cannot
                // be checked.
                if (vl.DataSource.GetFeatureCount() > 0)
                {
                    if (vl.DataSource.GetFeature(0).Geometry is GeoAPI.Geometries.IPolygon || vl.DataSource.GetFeature(0).Geometry is GeoAPI.Geometries.IMultiPolygon)
                        _polygonLayers.Add(pl);
                }
                vl.DataSource.Close();
            }
            // Vector data layers are not opened or closed here, and only IPolygon counts for them,
            // not IMultiPolygon.
            foreach (PresistableLayer l in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.VectorData))
            {
                PresistableLayer pl = l as PresistableLayer;
                // Vector data layers whose Layer is not a VectorLayer are skipped without being
                // inspected.
                if (pl.Layer is VectorLayer)
                {
                    VectorLayer vl = pl.Layer as VectorLayer;
                    if (vl.DataSource.GetFeatureCount() > 0)
                    {
                        if (vl.DataSource.GetFeature(0).Geometry is GeoAPI.Geometries.IPolygon)
                            _polygonLayers.Add(pl);
                    }
                }
            }

            // Assigning a new list rebuilds the grid rows. The check column has no bound property,
            // so every row starts unticked after each load.
            presistableLayerBindingSourcePolys.DataSource = _polygonLayers;

            //XYZ layers
            presistableLayerBindingSourceXYZ.DataSource = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.XYZ);

            // Inserted on top, which is why the generated layer later goes in at index 1, just
            // below it.
            LayerManager.InsertTopLayer(geoTempLayer);

            // Cleared on each load, so unless the user browses first, the process button opens the
            // save dialog.
            fileNameTextBox.Text = "";

            // Shown with "N2", so the default fill value appears as "-99.00" and the minimum as
            // "0.00".
            kryptonTextBoxFillValue.Text = fillValue.ToString("N2");
            kryptonTextBoxMinValue.Text = minimumValue.ToString("N2");

        }        
       
       
        /// <summary>
        /// Acts as a start/cancel toggle. While a run is active, a click only requests cancellation
        /// and restores the Execute icon; the task itself finishes in the background and the rest
        /// of this handler then completes the cleanup.
        /// </summary>
        private async void kryptonButtonbtnProcess_Click(object sender, EventArgs e)
        {
            
            if (runningBackgroundTask)
            {
                #region if Processing, cancel task and change button text
                cts.Cancel();
                kryptonButtonbtnProcess.Values.Image = Resources.Execute;
                return;
                #endregion
            }

            #region Check Restrictions

            //Some Checks
            PresistableLayer fgl = presistableLayerBindingSource.Current as PresistableLayer;
            // Licence limit is checked against IUB * JUB points. For example, a 200 x 150 grid is
            // checked as 30000 points. A non-empty message blocks the run.
            var msg = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints((fgl.Layer as SharpMap.Layers.FastGridLayer).Grid.IUB * (fgl.Layer as SharpMap.Layers.FastGridLayer).Grid.JUB);
            if (!string.IsNullOrEmpty(msg))
            {
                MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            
            #region Validate file name
            // With no name given, the save dialog is shown. Cancelling it aborts the run before
            // anything is removed or disabled.
            if (string.IsNullOrEmpty(fileNameTextBox.Text))
            {
                saveFileDialog1.FileName = fileNameTextBox.Text;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    fileNameTextBox.Text = saveFileDialog1.FileName;
                else
                    return;

            }
            else
            {
                // A typed name for a file that does not exist yet is used as it stands, with no
                // dialog or prompt.
                if (File.Exists(fileNameTextBox.Text))
                {
                    // Anything other than Yes, including Cancel, aborts the run.
                    DialogResult _choice = MessageBox.Show(Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_1, Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (_choice != DialogResult.Yes)
                        return;

                    // A map layer named after the target file is removed before the file is
                    // overwritten, so the map does not keep showing or holding the old file.
                    if (LayerManager.GetLayerByName(Path.GetFileNameWithoutExtension(fileNameTextBox.Text)) != null)
                        LayerManager.RemoveLayer(LayerManager.GetLayerByName(Path.GetFileNameWithoutExtension(fileNameTextBox.Text)), true, true);

                }
            }
            #endregion

            // The layer produced by the previous run of this window is removed before a new one is
            // built, so repeated runs leave one output layer.
            if (presistableLayer != null)
            {
                // The removal uses the stored reference rather than a name, so it works even if
                // the user has since chosen a different output file.
                LayerManager.RemoveLayer(presistableLayer, true, true);
            }

            // Inputs are disabled for the duration of the run. Fill and minimum values are read
            // from the text boxes only at this point, so edits made while the window is open take
            // effect on the next run.
            kryptonHeaderGroup1.Enabled = false;
            kryptonHeaderGroup4.Enabled = false;
            fillValue = EnterData.ConvertToDouble(kryptonTextBoxFillValue.Text);
            minimumValue = EnterData.ConvertToDouble(kryptonTextBoxMinValue.Text);

            // The Cancel icon shows that the next click takes the cancel branch at the top of this
            // handler.
            kryptonButtonbtnProcess.Values.Image = Resources.Cancel;

         

            #endregion


            #region Background Task

            // The maximum of 100 matches the percentages that GenerateGridDataFromRaster reports,
            // from 20 up to 99.
            StartProgress(100);
            progressIndicator.ProgressChanged += progressIndicator_ProgressChanged;


            // The grid and raster layers are taken from the current items of their binding
            // sources, which follow the two combo boxes.
            var gridLayer = presistableLayerBindingSource.Current as PresistableLayer;
            // Cast here so the worker receives the FastGridLayer itself rather than the
            // PresistableLayer wrapper.
            var gdFGL = (gridLayer.Layer as SharpMap.Layers.FastGridLayer);
            var rasterLayer = presistableLayerBindingSourceXYZ.Current as PresistableLayer;
            // The checked polygons and the file name are captured now, before the await, because
            // the worker runs off the UI thread and must not read controls.
            var polygonLayers = selectedPolygonLayers;
            var outputFileName = fileNameTextBox.Text;
            try
            {
                // The lambda reads fillValue, minimumValue and cts when it runs, not when it is
                // created. This is consistent because the inputs are already disabled. The await
                // resumes on the UI thread, so the code after it can touch controls.
                await Task.Factory.StartNew(() => GenerateGridDataFromRaster(gdFGL, fillValue, polygonLayers,rasterLayer, outputFileName, minimumValue, progressIndicator, cts.Token));                            

                // The new layer is added only when the run was not cancelled and the output file
                // exists.
                if (!cts.IsCancellationRequested)
                {
                    // The text box sits in the disabled kryptonHeaderGroup4, so its text still
                    // equals outputFileName here.
                    if (File.Exists(fileNameTextBox.Text))
                    {
                        // The new layer is stored in presistableLayer, which lets the next run
                        // remove it.
                        presistableLayer = LayerFactory.GridDataLayer(fileNameTextBox.Text);
                        LayerManager.InsertLayer(1, presistableLayer);

                        MessageBox.Show(Resources.DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Grid_Data_created, Resources.DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Only successful runs that produced a file are added to the recent file
                        // list.
                        RecentFileManager.Instance.AddFile(fileNameTextBox.Text, FileTypes.File2D);
                    }
                }

            } catch(Exception ex)
            {
                // Any exception from the background work surfaces here after the await. Execution
                // then falls through to the same cleanup as a normal finish.
                MessageBox.Show("Error ocurred!\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
      
            // Reached on success, cancellation and error alike, so the progress bar is ended and
            // the panels and button icon are restored in every case.
            EndProgress();

           
            kryptonButtonbtnProcess.Values.Image = Resources.Execute;
            kryptonHeaderGroup1.Enabled = true;
            kryptonHeaderGroup4.Enabled = true;
            #endregion
        }

       
        
        /// <summary>
        /// Static and touches no form state, so it can run on a worker thread. Its steps run in a
        /// fixed order: mapping reset, polygon clipping, non-compute marking, raster fill, then
        /// save. Non-compute cells are set before the raster fill, with the raster applied last.
        /// The reported percentages rise 20, 30, 40, 90, 99; the window's EndProgress closes the
        /// bar.
        /// </summary>
        public static void GenerateGridDataFromRaster(FastGridLayer gridLayer, double fillValue, IList<PresistableLayer> polygonLayers, PresistableLayer rasterLayerGroup, string outputfileName, double minimumValue, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            //Create a new GridData that matches the grid in the fast grid layer
            GridData _gd = new GridData(gridLayer.Grid);
            //set the fill value
            _gd.FillValue = fillValue;
            //set filename
            _gd.FileName = outputfileName;
            //Set all mapping as true
            for (int i = 0; i < _gd.Grid.IUB; i++)
                for (int j = 0; j < _gd.Grid.JUB; j++)
                    _gd.Mapping[i, j] = true;

            // Polygons are clipped to the grid envelope and transformed using the grid layer's
            // Proj4 projection before being applied to the grid.
            progress.Report(new Tuple<int, string>(20, "Clipping and transforming polygons..."));

            //Group polygons into geometry collection and clip it wiht the envelope
            var _clippedPolygon = GeometryHandler.GetClippedAndTransformedPolygons(polygonLayers, gridLayer.Grid.Envelope, gridLayer.Proj4Projection);
                       
            // Marking reaches SetNonComputePoints with the same fillValue already set as the
            // grid's FillValue, so both steps share one value.
            progress.Report(new Tuple<int, string>(30, "Filling non compute areas..."));

            //Set grid as non compute in areas in the geometry collection
            GridDataHandler.SetNonComputePoints(_gd, _clippedPolygon, fillValue);
            

            //Fill new grid with raster values

            progress.Report(new Tuple<int, string>(40, "Filling data..."));
            // Receives the layer as a LayerGroup. If the selected layer is not a LayerGroup, the
            // argument is null.
            GridDataFactory.FillGridDataFromRaster(_gd, rasterLayerGroup.Layer as LayerGroup, minimumValue);
                       

            //Save grid
            
            progress.Report(new Tuple<int, string>(90, "Saving file..."));
            // Writes to the file name set above, so the file exists only after this step has
            // completed.
            _gd.Save();

            progress.Report(new Tuple<int, string>(99, "Finishing..."));
        }


        #region progressIndicator
        /// <summary>
        /// Invoked for each Report call made by the worker. It passes the percent and message tuple
        /// to ReportProgressUpdate, which updates the window's progress display.
        /// </summary>
        private void progressIndicator_ProgressChanged(object sender, Tuple<int, string> value)
        {
            ReportProgressUpdate(value);
        }
        #endregion

        /// <summary>
        /// Choosing a file that already exists deletes it straight away, before any run starts. A
        /// later run then skips the replace prompt because the file is gone.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Seeding the dialog with the current text makes browsing again start from the name
            // already chosen.
            saveFileDialog1.FileName = fileNameTextBox.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(saveFileDialog1.FileName))
                    File.Delete(saveFileDialog1.FileName);

                fileNameTextBox.Text = saveFileDialog1.FileName;
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container owns the binding sources that InitializeComponent creates with
        /// this.components, so disposing it releases them along with the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three panels. kryptonHeaderGroup1 holds the grid combo box, the XYZ combo box
        /// and the polygon check grid. kryptonHeaderGroup4 holds the file name, fill value and
        /// minimum value. kryptonHeaderGroup5 holds the process button. Because groups 1 and 4 are
        /// disabled during a run, every input is locked while the button stays usable for
        /// cancelling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructGridDataFromGridAndRaster));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.UsePolygon = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.layerDisplayNameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.presistableLayerBindingSourcePolys = new System.Windows.Forms.BindingSource(this.components);
            this.presistableLayerBindingSourceXYZ = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup5 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonbtnProcess = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup4 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonTextBoxMinValue = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowseFolder = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.fileNameTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxFillValue = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.iPolygonBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.namedGeometryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.kryptonComboBoxRasterLayer = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.iPolygonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxRasterLayer)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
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
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounding5;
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxRasterLayer);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridView1);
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
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxMinValue);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButtonBrowseFolder);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.fileNameTextBox);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonTextBoxFillValue);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel6);
            resources.ApplyResources(this.kryptonHeaderGroup4.Panel, "kryptonHeaderGroup4.Panel");
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonTextBoxMinValue
            // 
            resources.ApplyResources(this.kryptonTextBoxMinValue, "kryptonTextBoxMinValue");
            this.kryptonTextBoxMinValue.Name = "kryptonTextBoxMinValue";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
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
            // kryptonComboBoxRasterLayer
            // 
            resources.ApplyResources(this.kryptonComboBoxRasterLayer, "kryptonComboBoxRasterLayer");
            this.kryptonComboBoxRasterLayer.DataSource = this.presistableLayerBindingSourceXYZ;
            this.kryptonComboBoxRasterLayer.DisplayMember = "LayerName";
            this.kryptonComboBoxRasterLayer.DropDownWidth = 234;
            this.kryptonComboBoxRasterLayer.Name = "kryptonComboBoxRasterLayer";
            this.kryptonComboBoxRasterLayer.ValueMember = "DataChanged";
            // 
            // DlgConstructGridDataFromGridAndRaster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgConstructGridDataFromGridAndRaster";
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
            ((System.ComponentModel.ISupportInitialize)(this.iPolygonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxRasterLayer)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Drives the grid layer combo box. Its Current item is the grid used both for the licence
        /// point count and as the template for the output.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        private System.Windows.Forms.BindingSource iPolygonBindingSource;
        /// <summary>
        /// Drives kryptonComboBoxRasterLayer. Its Current item is the layer passed to the
        /// generator, which unwraps it as a LayerGroup.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourceXYZ;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Backs the polygon check grid. Its list order must match the row order for
        /// selectedPolygonLayers to pick the right layers.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourcePolys;
        private System.Windows.Forms.BindingSource namedGeometryBindingSource;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup4;
        /// <summary>
        /// Parsed into fillValue only at the start of a run. Edits made while a run is in progress
        /// are not possible, because the panel is disabled.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFillValue;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonbtnProcess;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowseFolder;
        /// <summary>
        /// Unbound check column. The tick state lives only in the grid cells and is lost whenever
        /// presistableLayerBindingSourcePolys gets a new list.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn UsePolygon;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn layerDisplayNameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        /// <summary>
        /// Holds the output path. The process handler reads it before the run to check for
        /// overwrites, and again after the run to load the file as a layer.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox fileNameTextBox;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        /// <summary>
        /// Parsed into minimumValue at the start of each run, at the same point as the fill value.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxMinValue;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxRasterLayer;

        #endregion
    }

}
