/*
 * Collects a simulation, an output folder, thresholds and optional clipping polygons, checks them
 * along with the simulation's input files, then runs the flood-risk processing on a background
 * task while progress messages update the status label. Load subscribes to the explorer and
 * layer-manager events and FormClosing unsubscribes, so both handlers live only while the window
 * is open. The polygon grid is rebuilt when the layer list changes or when the clipping checkbox
 * is toggled. The Execute button also serves as Cancel while runningBackgroundTask is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalviNor.Generic.UI;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using SharpMap.Layers;
using MOHID.Studio.DAL;
using PT.FrameworkIntegration.DAL;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgProcessFloodRisk : GenericMapToolWindow
    {
        /// <summary>
        /// Builds a fresh list on every read by pairing each grid row with the binding-source item
        /// at the same position, so it depends on rows staying in binding-source order. The
        /// UsePolygon column is unbound, and a null cell value counts as unticked.
        /// </summary>
        private IList<PresistableLayer> selectedPolygonLayers
        {
            get
            {
                IList<PresistableLayer> selPolyLayers = new List<PresistableLayer>();

                // Runs alongside the foreach and holds the position of the current row in
                // presistableLayerBindingSourcePolys.
                int rowIndex = 0;

                //Itarate trough the datagrid
                foreach (DataGridViewRow row in this.presistableLayerKryptonDataGridViewPolygons.Rows)
                {
                    //Get checkbox cell
                    var chkboxCell = row.Cells[0] as DataGridViewCheckBoxCell;

                    //If checked then set
                    if (chkboxCell.Value != null && (bool)chkboxCell.Value) 
                        selPolyLayers.Add(this.presistableLayerBindingSourcePolys[rowIndex] as PresistableLayer);
                    rowIndex++;
                }

                return selPolyLayers;
            }
        }

        /// <summary>
        /// Only builds the controls; event subscriptions wait until Load, when ExplorerWindow and
        /// LayerManager are used.
        /// </summary>
        public DlgProcessFloodRisk()
        {
            InitializeComponent();
        }

        private void DlgProcessFloodRisk_Load(object sender, EventArgs e)
        {
            ExplorerWindow.CurrentNodeChanged += _explorerWindow_CurrentNodeChanged;

            // Called once directly, with null event args that the handler ignores, so the
            // simulation name and output folder reflect the node already selected when the window
            // opens.
            _explorerWindow_CurrentNodeChanged(this, null);

            LayerManager.LayerListChanged += LayerManager_LayerListChanged;

            // The "N2" format gives two decimals with the current culture's separator, e.g. "0.05"
            // or "0,05"; the same box is parsed again before a run.
            double minWaterColumn = 0.05;
            kryptonTextBox3.Text = minWaterColumn.ToString("N2");

            LoadLayersToList();

            // The polygon controls start disabled and follow kryptonCheckBox4 through its
            // CheckedChanged handler.
            this.kryptonCheckBox4.Enabled = true; // Enable polygon section 
            this.kryptonRadioPolygonRemove.Enabled = false;
            this.kryptonRadioPolygonSelect.Enabled = false;
            this.presistableLayerKryptonDataGridViewPolygons.Enabled = false; // Disable datagrid view of polygons layers
        }


        /// <summary>
        /// Fields layers are opened and closed around the test and count when their first feature
        /// is a polygon or multipolygon. For every other VectorLayer only a plain IPolygon first
        /// feature counts, and the data source is not opened. Only feature 0 is inspected, so a
        /// layer of mixed geometries is judged by its first feature.
        /// </summary>
        private void LoadLayersToList()
        {

            IList<PresistableLayer> probPresistableLayersPolys = new List<PresistableLayer>();
            IList<PresistableLayer> fieldslayers = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Fields);

            foreach (PresistableLayer currentLayer in fieldslayers)
            {
                VectorLayer currentFieldsLayer = (VectorLayer)currentLayer.Layer;

                currentFieldsLayer.DataSource.Open();
                if (currentFieldsLayer.DataSource.GetFeatureCount() > 0 && (currentFieldsLayer.DataSource.GetFeature(0).Geometry is IPolygon || currentFieldsLayer.DataSource.GetFeature(0).Geometry is IMultiPolygon)) probPresistableLayersPolys.Add(currentLayer);
                currentFieldsLayer.DataSource.Close();
            }

            IList<PresistableLayer> nonFieldsLayers = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.All);

            foreach (PresistableLayer currentLayer in nonFieldsLayers)
            {
                if (currentLayer.Layer is VectorLayer)
                {
                    VectorLayer currentNonFieldsLayer = (VectorLayer)currentLayer.Layer;
                    if (currentNonFieldsLayer.DataSource.GetFeatureCount() > 0 && currentNonFieldsLayer.DataSource.GetFeature(0).Geometry is IPolygon) probPresistableLayersPolys.Add(currentLayer);
                }
            }

            // Replacing the data source regenerates the rows, so ticks made earlier in the unbound
            // UsePolygon column are cleared.
            presistableLayerBindingSourcePolys.DataSource = probPresistableLayersPolys as IList<PresistableLayer>;

            // Fires only with clipping on. Because this method also runs on every layer-list
            // change and on each toggle of the checkbox, the message can reappear at those
            // moments.
            if (this.kryptonCheckBox4.Checked && probPresistableLayersPolys.Count == 0)
            {
                MessageBox.Show(Properties.Resources.DlgProcessFloodRisk_ValidateWindow_1, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LayerManager_LayerListChanged(object sender, LayerManagerEvent e)
        {
            LoadLayersToList();
            // ResetBindings(false) signals that the item values changed but not the schema, so the
            // grid redraws rows without rebuilding columns.
            this.presistableLayerBindingSourcePolys.ResetBindings(false);
        }


        /// <summary>
        /// The default output folder is the current project's ResDirectory plus "Run" and the
        /// simulation ID, e.g. ResDirectory "res" and ID 7 give "res\Run7". With no simulation
        /// selected, both boxes are emptied, and an empty name then blocks a run.
        /// </summary>
        void _explorerWindow_CurrentNodeChanged(object sender, EventArgs e)
        {
            if (ExplorerWindow.CurrentSimulation != null)
            {
                this.kryptonTextBox1.Text = ExplorerWindow.CurrentSimulation.Name;

                this.kryptonTextBox2.Text = Path.Combine(ExplorerWindow.CurrentProject.ResDirectory, "Run" + ExplorerWindow.CurrentSimulation.SimulationID);
            }
            else
            {
                this.kryptonTextBox1.Text = "";

                this.kryptonTextBox2.Text = "";
            }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Cancelling the folder dialog leaves the previous output folder in place.
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                this.kryptonTextBox2.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// The checks run in a fixed order and each failure returns before any file is touched: UI
        /// fields, numeric parsing, the database lookup of the DTM and input files, the open-layer
        /// check, then deletion of old output. Only after all of these pass is the UI disabled and
        /// the background work awaited.
        /// </summary>
        private async void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (this.runningBackgroundTask)
            {
                // Cancel only signals the token. This call returns at once, and the earlier
                // invocation, still suspended at its await, restores the controls when the task
                // ends.
                this.cts.Cancel();
                this.kryptonButton2.Values.Image = MOHID.Studio.UI.Properties.Resources.Execute;

                return;
            }


            if (string.IsNullOrEmpty(kryptonTextBox1.Text))
            {
                MessageBox.Show("No simulation selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (string.IsNullOrEmpty(kryptonTextBox3.Text))
            {
                MessageBox.Show("No minimum water column defined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (string.IsNullOrEmpty(kryptonTextBox4.Text))
            {
                MessageBox.Show("No min number of cells defined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (string.IsNullOrEmpty(kryptonTextBox5.Text))
            {
                MessageBox.Show("No reference water level defined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // kryptonCheckBox1 has AutoCheck off and starts checked in the designer, so the user
            // cannot clear it by clicking.
            if (!kryptonCheckBox1.Checked && !kryptonCheckBox2.Checked && !kryptonCheckBox3.Checked)
            {
                MessageBox.Show("No layer selected to Process.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!Directory.Exists(this.kryptonTextBox2.Text))
            {
                MessageBox.Show("Output Folder does not exist. Please change it", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (this.kryptonCheckBox4.Checked && this.selectedPolygonLayers.Count == 0)
            {
                MessageBox.Show("If clipping with polygon need to select a polygon layer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string dtmFile;
            string waterColumnFile = "";
            string velocityFile = "";
            string floodRiskFile = "";

            string waterColumnFileProcessed = "";
            string waterLevelFileProcessed = "";
            string velocityFileProcessed = "";
            string floodRiskFileProcessed = "";

            string outputShapeFile = "";

            bool IsMOHIDLandSimulation = true;

            double minWaterColumn, RefWaterLevel;
            int minAdjacentCells;
            try
            {
                // Any parse failure lands in the single message below. Convert.ToInt32 rejects a
                // decimal such as "3.5" for the cell count.
                minWaterColumn = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBox3.Text);
                minAdjacentCells = Convert.ToInt32(kryptonTextBox4.Text);
                RefWaterLevel = CalviNor.Utils.EnterData.ConvertToDouble(kryptonTextBox5.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Minimum water column and reference water level must be numbers, min number of cells an integer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The radio state and the polygon selection are read here on the UI thread, because
            // the background task must not touch controls.
            bool polygonsSelect = this.kryptonRadioPolygonSelect.Checked;
            IList<PresistableLayer> polygonLayers = this.selectedPolygonLayers;

            // The session is used only to read the simulation and project, and the using block
            // disposes it even on the early returns, before the long processing starts.
            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                MOHID.Studio.DAL.IStudioDAL DAL = new MOHID.Studio.DAL.StudioDAL(session);

                MOHID.Studio.Domain.Simulation sim = DAL.Simulation.GetByID(ExplorerWindow.CurrentSimulation.ID);

                // This is an exact, case-sensitive match on the model name, and any other name
                // treats the run as not MOHID Land.
                IsMOHIDLandSimulation = sim.Project.Model.ModelName.Equals("Mohid Land");

                // A simulation-specific DTM overrides the project DTM. A relative path such as
                // "dtm.dat" is resolved against the project's ExeDirectory.
                if (string.IsNullOrEmpty(sim.SpecificDtmFile) == false) 
                    dtmFile = sim.SpecificDtmFile;
                else 
                    dtmFile = sim.Project.DTMFile ;

                if (Path.IsPathRooted(dtmFile) == false)
                    dtmFile = Path.Combine(sim.Project.ExeDirectory, dtmFile);

                if (File.Exists(dtmFile) == false)
                {
                    MessageBox.Show("DTM defined in the project for this simulation does not exist. Define the correct DTM or choose another simulation in another project where DTM is correctly defined", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                MOHID.Studio.Domain.Project project = DAL.Project.GetByID(ExplorerWindow.CurrentProject.ID);

                // Each ticked output maps an input .dat file in Run<SimulationID> under
                // ResDirectory to a "_Processed" file in the output folder, and unticked outputs
                // keep empty paths. Water column also yields a processed water level file.
                if (kryptonCheckBox1.Checked)
                {
                    waterColumnFile = Path.Combine(project.ResDirectory, "Run" + sim.SimulationID, "MaxWaterColumn.dat");

                    if (!File.Exists(waterColumnFile))
                    {
                        MessageBox.Show("Max Water Column file (MaxWaterColumn.dat) does not exist in the selected simulation. Choose another simulation where this file exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    waterColumnFileProcessed = Path.Combine(this.kryptonTextBox2.Text, "MaxWaterColumn_Processed.dat");
                    waterLevelFileProcessed = Path.Combine(this.kryptonTextBox2.Text, "MaxWaterLevel_Processed.dat");
                }

                if (kryptonCheckBox2.Checked)
                {
                    velocityFile = Path.Combine(project.ResDirectory, "Run" + sim.SimulationID, "VelocityAtMaxWaterColumn.dat");

                    if (!File.Exists(velocityFile))
                    {
                        MessageBox.Show("Velocity at Max Water Column file (VelocityAtMaxWaterColumn.dat) does not exist in the selected simulation. Choose another simulation where this file exists or unselect this option", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    velocityFileProcessed = Path.Combine(this.kryptonTextBox2.Text, "VelocityAtMaxWaterColumn_Processed.dat");
                }

                if (kryptonCheckBox3.Checked)
                {
                    floodRiskFile = Path.Combine(project.ResDirectory, "Run" + sim.SimulationID, "MaxFloodRisk.dat");

                    if (!File.Exists(floodRiskFile))
                    {
                        MessageBox.Show("Max Flood Risk file (MaxFloodRisk.dat) does not exist in the selected simulation. Choose another simulation where this file exists or unselect this option", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    floodRiskFileProcessed = Path.Combine(this.kryptonTextBox2.Text, "MaxFloodRisk_Processed.dat");
                }

            }

            outputShapeFile = Path.Combine(this.kryptonTextBox2.Text, "FloodAnalysis.shp");

            // Check if has the file open in the layer manager
            if (this.LayerManager.Layers.Contains(this.LayerManager.GetLayerByName("FloodAnalysis")))
            {
                MessageBox.Show("Flood Analysis layer is open in MOHID Studio. Remove it before continuing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Every FloodAnalysis.* file is removed, not just the .shp, so the shapefile's
            // companion files from an earlier run cannot mix with the new ones.
            if (File.Exists(outputShapeFile))
            {
                string[] files = Directory.GetFiles(this.kryptonTextBox2.Text, "FloodAnalysis.*");

                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }

            //Disable GUI
            this.kryptonHeaderGroup1.Enabled = false;
            // The icon swap marks the button's second role; the click handler itself branches on
            // runningBackgroundTask.
            this.kryptonButton2.Values.Image = MOHID.Studio.UI.Properties.Resources.Cancel;


            //Set tools Progress indicator
            this.StartProgress(100);

            //Attach the progress changed event
            this.progressIndicator.ProgressChanged += progressIndicator_ProgressChanged;

            //Load the Data
            try
            {
                // The work runs on the thread pool. An exception thrown inside it surfaces at the
                // await and is shown below, and the layer refresh happens only on success.
                await Task.Factory.StartNew(() => ProcessFloodRisk(dtmFile, outputShapeFile, waterColumnFile, velocityFile, floodRiskFile, minWaterColumn, minAdjacentCells, RefWaterLevel, waterColumnFileProcessed, waterLevelFileProcessed, velocityFileProcessed, floodRiskFileProcessed, polygonLayers, polygonsSelect, IsMOHIDLandSimulation, this.progressIndicator));

                this.LayerManager.ForceRefresh(true, false);
            }
            catch (Exception E)
            {
                MessageBox.Show("Error ocurred!\n" + E, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //Finish the progress bar
            this.EndProgress();

            // This restore runs on success and on error alike, after EndProgress.
            this.kryptonButton2.Values.Image = MOHID.Studio.UI.Properties.Resources.Execute;
            //Enable GUI
            this.kryptonHeaderGroup1.Enabled = true;
        }

        /// <summary>
        /// Being static, the method can use only its arguments and not the form's controls. It
        /// loads the DTM grid, reports 20%, clips the selected polygon layers to the grid envelope
        /// in the grid's projection, and then hands everything to ShapefileHandler.
        /// </summary>
        private static void ProcessFloodRisk(string dtmFile, string outputShapeFile, string waterColumnFile, string velocityFile, string floodRiskFile,
                                                    double minWaterColumn, int minAdjacentCells, double RefWaterLevel, string waterColumnFileProcessed, string waterLevelFileProcessed,
                                                    string velocityFileProcessed, string floodRiskFileProcessed, IList<PresistableLayer> selectedPolygonLayers, bool polygonSelect, bool IsMOHIDLandSimulation, IProgress<Tuple<int, string>> progressIndicator)
        {

            GridData gridData = new GridData(dtmFile);

            progressIndicator.Report(new Tuple<int, string>(20, "Clipping and transforming polygons..."));
            IGeometryCollection polygons = GeometryHandler.GetClippedAndTransformedPolygons(selectedPolygonLayers, gridData.Grid.Envelope, gridData.Grid.ProjProjectionString);

            ShapefileHandler.ProcessFloodRisk(dtmFile, outputShapeFile, waterColumnFile, velocityFile, floodRiskFile, minWaterColumn, minAdjacentCells, RefWaterLevel, waterColumnFileProcessed, waterLevelFileProcessed, velocityFileProcessed, floodRiskFileProcessed, polygons, polygonSelect, IsMOHIDLandSimulation, progressIndicator);
        }


        /// <summary>
        /// Item1 is the percentage and Item2 the message; for example (20, "Clipping and
        /// transforming polygons...") advances the base progress and replaces the status label
        /// text.
        /// </summary>
        private void progressIndicator_ProgressChanged(object sender, Tuple<int, string> value)
        {
            ReportProgressUpdate(value);
            this.kryptonLabelStatus.Text = value.Item2;
        }

        /// <summary>
        /// Enables the radio pair and the grid together with the checkbox, then rebuilds the list,
        /// which also clears any ticks already made in the grid.
        /// </summary>
        private void kryptonCheckBox4_CheckedChanged(object sender, EventArgs e)
        {
            this.kryptonRadioPolygonRemove.Enabled = this.kryptonCheckBox4.Checked; 
            this.kryptonRadioPolygonSelect.Enabled = this.kryptonCheckBox4.Checked;

            this.presistableLayerKryptonDataGridViewPolygons.Enabled = this.kryptonCheckBox4.Checked;

            LoadLayersToList();
        }


        /// <summary>
        /// Unsubscribing removes this closed window's handlers from ExplorerWindow and
        /// LayerManager, so later node or layer changes no longer call into its controls. The base
        /// handler runs last.
        /// </summary>
        protected override void GenericMapToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            ExplorerWindow.CurrentNodeChanged -= _explorerWindow_CurrentNodeChanged;
            LayerManager.LayerListChanged -= LayerManager_LayerListChanged;

            base.GenericMapToolWindow_FormClosing(sender, e);
        }

    }
}
