/*
 * A docked map tool window that computes coastal risk on demand. The user edits a risk
 * configuration in a property grid, can load or save it as XML, and picks a start, an end and an
 * hour step. Clicking the run button walks each instant in that interval. For each one it can run
 * a drift model, then computes vessel risk and then shoreline risk in background tasks, collecting
 * the results. At the end it shows them in a table docked at the bottom and as temporary map
 * layers. The run and the load, save and browse handlers all share localCurrentConfiguration, and
 * the run also changes values on it. The Load handler must run before any of them, because that is
 * where the configuration is first assigned.
 */
using System;
using System.Collections.Generic;
using MOHID.Studio.UI.Tools;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager.MapForms;
using CalviNor.GIS.UI;
using WeifenLuo.WinFormsUI.Docking;
using CalviNor.GIS.LayerManager;
using SharpMap.Layers;
using CalviNor.CoastalRisk.Domain; 
using CalviNor.Generic.UI.Controls;
using CalviNor.CoastalRisk.Business;
using CalviNor.Utils;
using Common.Logging;
using System.ComponentModel;
using System.Threading.Tasks;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Forms.MDI;
using System.IO;
using System.Linq;
using Configuration = CalviNor.CoastalRisk.Business.Configuration;

namespace CalviNor.CoastalRisk.UI
{
    /// <summary>
    /// The split container, description panel, progress bar and main panel used in
    /// InitializeComponent are inherited from GenericMapToolWindow, since this class declares none
    /// of them.
    /// </summary>
    public class DlgRiskOnDemand : GenericMapToolWindow
    {
        /// <summary>
        /// Kept across runs so later results reuse the same table. It is recreated only when it is
        /// null or has been disposed.
        /// </summary>
        private VesselGeoLocationRiskImpactCollapsableWindow vesselGeoLocationRiskImpactCollapsableWindow;
        /// <summary>
        /// Built in the Load handler and deleted in FormClosing.
        /// </summary>
        private string tempFilename;
        /// <summary>
        /// The object shown in the property grid, saved by the save button and replaced by the
        /// browse button. A run also writes WorkingModelRootDirectory on it for each instant, and
        /// may set UseCustomStorageDirectory.
        /// </summary>
        private Configuration localCurrentConfiguration;    

        private System.Windows.Forms.OpenFileDialog openFileDialogBrowseFile;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroupConfiguration;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxLagrangianModel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonDetermineRisk;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerEndTime;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerStartDate;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelEndDate;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelStartDate;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerEndDate;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerStartTime;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupBrowseConfiguration;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupSaveConfigurationFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        /// <summary>
        /// Despite its name this is a numeric up-down holding the step in hours, with a maximum of
        /// 24 and a starting value of 12. A value of 0 makes the run use only the start instant.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonDateTimePickerRiskFrequencyPeriod;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        /// <summary>
        /// Dispose only disposes this container when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Only builds the controls; the configuration is picked up later, in the Load handler.
        /// </summary>
        public DlgRiskOnDemand()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Runs once, when the window is loaded, and sets up the state that the other handlers
        /// read.
        /// </summary>
        private void DlgRiskOnDemand_Load(object sender, EventArgs e)
        {
            // A unique temp path for this window, deleted again when the form closes.
            tempFilename = Path.GetTempPath() + Guid.NewGuid() + ".xml";

            //read configuration
            localCurrentConfiguration = Configuration.CurrentConfiguration;
            // Edits in the grid change the properties of this same object, so the run and the save
            // button see them without any copy step.
            propertyGrid1.SelectedObject = localCurrentConfiguration;
        }

        /// <summary>
        /// Validates the interval and the storage folder, then builds the list of instants and
        /// processes them one by one. Vessel risks and shoreline results are merged across
        /// instants, then published to the table and the map layers. Every exit after the caption
        /// changes to "Cancel" restores the caption and the image. Exits after a working directory
        /// has been created also delete it.
        /// </summary>
        private async void kryptonButtonDetermineRisk_Click(object sender, EventArgs e)
        {
            // One button both starts and cancels. Its caption is the state flag: while a run is in
            // progress it reads "Cancel", and every exit path sets it back to "Determine Risk".
            if (kryptonButtonDetermineRisk.Text == "Cancel")
            {
                // Cancel only raises the flag on the token. The loop that is still running sees it
                // at its next check, then restores the button and removes its own files.
                cts.Cancel();
                return;
            }

            // The date comes from the date picker and the time of day from the time picker, so the
            // two controls are read separately and combined here.
            DateTime startInstant = new DateTime(kryptonDateTimePickerStartDate.Value.Year, kryptonDateTimePickerStartDate.Value.Month, kryptonDateTimePickerStartDate.Value.Day, kryptonDateTimePickerStartTime.Value.Hour, kryptonDateTimePickerStartTime.Value.Minute, kryptonDateTimePickerStartTime.Value.Second);
            // Only the year, month and day come from the date picker, and only the hour, minute
            // and second come from the time picker. Picking a date with the time 06:30 therefore
            // gives that day at 06:30:00.
            DateTime endInstant = new DateTime(kryptonDateTimePickerEndDate.Value.Year, kryptonDateTimePickerEndDate.Value.Month, kryptonDateTimePickerEndDate.Value.Day, kryptonDateTimePickerEndTime.Value.Hour, kryptonDateTimePickerEndTime.Value.Minute, kryptonDateTimePickerEndTime.Value.Second);
            
            //check interval
            if (DateTime.Compare(startInstant, endInstant) >= 0)
            {
                // Equal instants are rejected as well, since the comparison uses >= 0. The button
                // has not changed yet, so only EndProgress is needed here.
                MessageBox.Show("The start instant must be earlier than end instant!\n", "Date time configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EndProgress();
                return;
            }

            // From here on the caption acts as the running flag, so every later return must set it
            // back.
            kryptonButtonDetermineRisk.Text = "Cancel";
            kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Cancel;

            if(kryptonCheckBoxLagrangianModel.Checked)
            {
                // Checking the drift option also turns on the custom storage directory in the
                // configuration, and that setting stays on after the run.
                localCurrentConfiguration.UseCustomStorageDirectory = true;
            
                //if we were going to use a custom folder to store the files...
                if (string.IsNullOrEmpty(localCurrentConfiguration.CustomStorageDirectory))
                {
                    // Checked before any background work, so nothing has to be cleaned up when
                    // this fails.
                    MessageBox.Show("The Custom Storage Directory was not defined!", "Missing Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    kryptonButtonDetermineRisk.Text = "Determine Risk";
                    kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                    EndProgress();
                    return;
                }
                if (!Directory.Exists(localCurrentConfiguration.CustomStorageDirectory))
                {
                    // The message includes the configured path so the user can see which folder is
                    // missing.
                    MessageBox.Show("The Custom Storage Directory was not found!\n" + localCurrentConfiguration.CustomStorageDirectory + "\nPlease choose a valid directory!", "Missing Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    kryptonButtonDetermineRisk.Text = "Determine Risk";
                    kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                    EndProgress();
                    return;
                }
            }
            
            // The progress updates that follow report a percentage up to 100, computed from the
            // instant index.
            StartProgress(100);



            //results
            IList<VesselGeoLocationRiskView> coastalRiskPerLocation = new List<VesselGeoLocationRiskView>();
            IList<VesselRisk> allVesselRisks = new List<VesselRisk>();


            //get the instants to determine the vessel risk
            IList<DateTime> instantsToDetermineVesselRisk = getListOfInstantsToDetermineTheRisk(startInstant, endInstant, (double)kryptonDateTimePickerRiskFrequencyPeriod.Value);
            

            // Shows a small non-zero value before the first instant finishes.
            ReportProgressUpdate(new Tuple<int, string>(1, "Calculating Risk"));
            // Each instant runs in order: optional drift model, then vessel risk, then shoreline
            // impact, each awaited so the UI thread stays free between steps. The lambdas capture
            // the loop variable i, which is safe here only because every task is awaited before i
            // advances.
            for (int i = 0; i < instantsToDetermineVesselRisk.Count; i++)
            {
                // Both actions are declared inside the loop, so each iteration builds its own
                // lambdas around the current instant.
                Action taskCalculatingAction = null;
                Action taskGeoLocationCalculatingAction = null;
                //if the objects are local scope variables, they are not garbage collected by the time the task finishes...
                IList<VesselGeoLocationRiskView> vesselGeoLocationRiskViewFromRun = null;
                IList<VesselRisk> vesselRisksFromRun = null;
                try
                {
                    //run the calculation of the vessel risks inside an async task
                    if (cts.IsCancellationRequested)
                    {
                        kryptonButtonDetermineRisk.Text = "Determine Risk";
                        kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                        EndProgress();
                        return; //stop
                    }


                    // Each instant gets a new temporary working directory, which is deleted
                    // after the instant finishes and on every cancel or error path.
                    localCurrentConfiguration.WorkingModelRootDirectory = FileHandler.GetTempDirectory();

                    //tasks to be executed in the background..
                    if (kryptonCheckBoxLagrangianModel.Checked)
                    {
                        if (string.IsNullOrEmpty(localCurrentConfiguration.CustomStorageDirectory))
                        {
                            MessageBox.Show("Error creating the custom storage folder!\n", "Invalif Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            kryptonButtonDetermineRisk.Text = "Determine Risk";
                            kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                            EndProgress();
                            return;
                        }

                        //.Cancel gets activated. Therefore, check is required.
                        if (cts.IsCancellationRequested)
                        {
                            kryptonButtonDetermineRisk.Text = "Determine Risk";
                            kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                            EndProgress();
                            return;
                        }

                        // The drift model runs only when both the checkbox and the configuration
                        // flag are set. With the checkbox alone, only the storage folder checks
                        // apply.
                        if(localCurrentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            string outputFromLagrangian = "";
                            // The drift model writes its error text into outputFromLagrangian; any
                            // non-empty text stops the whole run before vessel risk is computed
                            // for this instant.
                            await System.Threading.Tasks.Task.Factory.StartNew(() => { CoastalRiskHandler.RunLagrangianModel(instantsToDetermineVesselRisk[i], localCurrentConfiguration, progressIndicator, cts.Token, out outputFromLagrangian); });
                            if (!string.IsNullOrEmpty(outputFromLagrangian))
                            {
                                MessageBox.Show(outputFromLagrangian, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                kryptonButtonDetermineRisk.Text = "Determine Risk";
                                kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                                EndProgress();
                                return;
                            }
                        }
                    }               

                    // Leaving the loop here, rather than returning, lets the cancel check after
                    // the loop reset the button and delete the working directory.
                    if (cts.IsCancellationRequested)
                        break;

                    // vesselRisksFromRun is set inside the background task. It is read only after
                    // the await, so the value the task wrote is visible here.
                    taskCalculatingAction = () => { CoastalRiskHandler.DetermineVesselRisk(instantsToDetermineVesselRisk[i], false, localCurrentConfiguration, progressIndicator, cts.Token, out vesselRisksFromRun ); };
                    await System.Threading.Tasks.Task.Factory.StartNew(taskCalculatingAction);

                    if (cts.IsCancellationRequested)
                    {
                        kryptonButtonDetermineRisk.Text = "Determine Risk";
                        kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                        // The working directory of the cancelled instant is removed here because
                        // this return skips the deletion further down.
                        FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);
                        EndProgress();
                        return;
                    }

                    // Reports partial progress once vessel risk is done for instant i, counted as
                    // 30% of that instant. For example, with 4 instants and i = 1 this reports
                    // (1.3 / 4) * 100 = 32.
                    ReportProgressUpdate(new Tuple<int, string>((int)((i + 0.3) / instantsToDetermineVesselRisk.Count * 100), "Calculating Risk"));

                    // Shoreline impact is computed only when this instant produced vessel risks;
                    // otherwise vesselGeoLocationRiskViewFromRun stays null and the instant adds
                    // nothing to the table.
                    if (vesselRisksFromRun != null && vesselRisksFromRun.Count > 0)
                    {
                        //overwhelm task (finish the task), create another task immediately
                        taskGeoLocationCalculatingAction = () => { CoastalRiskHandler.DetermineRiskForGeoLocation(instantsToDetermineVesselRisk[i], false, vesselRisksFromRun, false, localCurrentConfiguration, out vesselGeoLocationRiskViewFromRun, progressIndicator, cts.Token); };
                        await System.Threading.Tasks.Task.Factory.StartNew(taskGeoLocationCalculatingAction);
                    }

                    // Vessel risks are kept even if the shoreline step produced no rows for this
                    // instant.
                    if (vesselRisksFromRun != null && vesselRisksFromRun.Count > 0)
                        allVesselRisks = allVesselRisks.Union(vesselRisksFromRun).ToList();

                    // Removes the working directory of the finished instant. Its path stays in the
                    // configuration until the next instant replaces it.
                    FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);
                    
                    if (cts.IsCancellationRequested)
                    {
                        kryptonButtonDetermineRisk.Text = "Determine Risk";
                        kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                        // Deleting the path a second time here goes through the same call that
                        // already ran just above.
                        FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);
                        EndProgress();
                        return; //stop
                    }
                }
                catch (Exception ex)
                {
                    // This catches errors thrown on the UI thread and errors from the background
                    // tasks, which await throws again here. Results gathered before the error are
                    // discarded, and nothing is published.
                    MessageBox.Show("Error ocurred!\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    kryptonButtonDetermineRisk.Text = "Determine Risk";
                    kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;

                    // Checked first because the error may come after the directory was already
                    // deleted or before it was created.
                    if (Directory.Exists(localCurrentConfiguration.WorkingModelRootDirectory))
                        FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);

                    EndProgress();
                    return;
                }

                // Done outside the try block, so a failure in this instant never adds its partial
                // rows.
                if (vesselGeoLocationRiskViewFromRun != null && vesselGeoLocationRiskViewFromRun.Count > 0)
                    coastalRiskPerLocation = coastalRiskPerLocation.Union(vesselGeoLocationRiskViewFromRun).ToList();

                // Reports full progress for instant i. With 4 instants, i = 3 gives 100.
                ReportProgressUpdate(new Tuple<int, string>((int)((i + 1d) / instantsToDetermineVesselRisk.Count * 100), "Calculating Risk"));
            }            

            // The progress bar is closed before the cancel check, so cancelling after the last
            // instant still clears it.
            EndProgress();       
            
            // Reached after the break at the cancel check inside the loop. The working directory
            // of the instant that was cut short still exists and is removed here.
            if (cts.IsCancellationRequested)
            {
                kryptonButtonDetermineRisk.Text = "Determine Risk";
                kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
                FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);
                return;
            }

            ///////results
            if ((vesselGeoLocationRiskImpactCollapsableWindow == null) || (vesselGeoLocationRiskImpactCollapsableWindow.IsDisposed))
            {
                vesselGeoLocationRiskImpactCollapsableWindow = (new VesselGeoLocationRiskImpactCollapsableWindow());
                vesselGeoLocationRiskImpactCollapsableWindow.DockAreas = DockAreas.DockBottom;
                vesselGeoLocationRiskImpactCollapsableWindow.Show(DockPanelMain);
                // With HideOnClose false, closing the window disposes it, which is why the check
                // above looks at IsDisposed.
                vesselGeoLocationRiskImpactCollapsableWindow.HideOnClose = false;     
            }
            // Clearing first makes the table show only this run's merged rows.
            vesselGeoLocationRiskImpactCollapsableWindow.ClearDataGridView();
            vesselGeoLocationRiskImpactCollapsableWindow.SetValues(coastalRiskPerLocation);

            //load new layers to the LayerManager on top. Vessel Risks   
            PresistableLayer vesselRiskLayer = LayerFactory.CreateBusinessObjectLayer<VesselRiskView>("On Demand - Vessel Risks", new RiskSpillAccidentBOActions(allVesselRisks), null, LayerManager.WGS84_Proj4String);
            vesselRiskLayer.TemporaryLayer = true;  //so that the data will not be persisted to the XML file
            PresistableLayer existingVesselRiskLayer = LayerManager.GetLayerByName("On Demand - Vessel Risks");
            // Layers are found by name, so a layer from an earlier run with the same name is
            // removed before the new one is inserted.
            if (existingVesselRiskLayer != null) //do not duplicate the layers!
                LayerManager.RemoveLayer(existingVesselRiskLayer, true, true);
            LayerManager.InsertTopLayer(vesselRiskLayer);


            //load new layers to the LayerManager on top. Coastal Risk Non-Modelled
            PresistableLayer coastalRiskPerLocationLayerNonModelled = LayerFactory.CreateBusinessObjectLayer<GeoLocationView>("On Demand - Coastal Risk Non-Modelled", new CoastalRiskCalculationNonModelledBOActions(coastalRiskPerLocation), null, LayerManager.WGS84_Proj4String);
            coastalRiskPerLocationLayerNonModelled.TemporaryLayer = true;  //so that the data will not be persisted to the XML file
            PresistableLayer existingCoastalRiskLayerNonModelled = LayerManager.GetLayerByName("On Demand - Coastal Risk Non-Modelled");
            if (existingCoastalRiskLayerNonModelled != null) //do not duplicate the layers!
                LayerManager.RemoveLayer(existingCoastalRiskLayerNonModelled, true, true);
            LayerManager.InsertTopLayer(coastalRiskPerLocationLayerNonModelled);

            
            // The modelled layer is added only when the configuration asks for drift-model risk; a
            // modelled layer from an earlier run is not removed otherwise.
            if (localCurrentConfiguration.DetermineRiskUsingLagrangian)
            {
                //load new layers to the LayerManager on top. Coastal Risk Modelled
                PresistableLayer coastalRiskPerLocationLayerModelled = LayerFactory.CreateBusinessObjectLayer<GeoLocationView>("On Demand - Coastal Risk Modelled", new CoastalRiskCalculationModelledBOActions(coastalRiskPerLocation), null, LayerManager.WGS84_Proj4String);
                coastalRiskPerLocationLayerModelled.TemporaryLayer = true;  //so that the data will not be persisted to the XML file
                PresistableLayer existingCoastalRiskLayerModelled = LayerManager.GetLayerByName("On Demand - Coastal Risk Modelled");
                if (existingCoastalRiskLayerModelled != null) //do not duplicate the layers!
                    LayerManager.RemoveLayer(existingCoastalRiskLayerModelled, true, true);
                LayerManager.InsertTopLayer(coastalRiskPerLocationLayerModelled);
            }
            
            // The normal finish restores the button so the next click starts a new run.
            kryptonButtonDetermineRisk.Text = "Determine Risk";
            kryptonButtonDetermineRisk.Values.Image = Properties.Resources.Execute;
            // Deletes the working directory path left by the last instant.
            FileHandler.DeleteDirectory(localCurrentConfiguration.WorkingModelRootDirectory);
        }




        /// <summary>
        /// Builds the instants from start to end, stepping by hourFrequency hours, with the end
        /// included when it falls exactly on a step. For example, 00:00 to 12:00 at 6 h gives
        /// 00:00, 06:00 and 12:00. A step of zero or less yields only the start instant, which also
        /// keeps the while loop from never ending.
        /// </summary>
        private IList<DateTime> getListOfInstantsToDetermineTheRisk(DateTime startInstant, DateTime endInstant, double hourFrequency)
        {
            DateTime instantBeingLooped = startInstant;
            IList<DateTime> instantsToDetermineVesselRisk = new List<DateTime>();

            // Returns early so that AddHours never gets a zero or negative step.
            if (hourFrequency <= 0)
            {
                instantsToDetermineVesselRisk.Add(instantBeingLooped);
                return instantsToDetermineVesselRisk;
            }

            // Loops while the instant is not later than the end, so an end that matches a step is
            // still computed.
            while (!(DateTime.Compare(instantBeingLooped, endInstant) > 0))
            {
                instantsToDetermineVesselRisk.Add(instantBeingLooped);
                // The step is added to the last instant, not to the start times a counter. With 6
                // h the list grows as start, start+6, start+12 and so on.
                instantBeingLooped = instantBeingLooped.AddHours(hourFrequency);
            }

            return instantsToDetermineVesselRisk;
        }

        /// <summary>
        /// Writes the configuration as it stands, including any values a run has set on it, to a
        /// file the user chooses.
        /// </summary>
        private void buttonSpecHeaderGroupSaveConfigurationFile_Click(object sender, EventArgs e)
        {
            //dialog to save a file
            saveFileDialog.Filter = "XML Files|*.xml";            
            if (saveFileDialog.ShowDialog() == DialogResult.OK) 
            {
                try
                {
                    // If the user cancels the dialog, nothing is written and nothing is logged.
                    Configuration.Serialize(saveFileDialog.FileName, localCurrentConfiguration);
                }
                catch (Exception ex)
                {
                    // A failed save is only logged; the user sees no message.
                    LogManager.GetLogger(typeof(DlgRiskOnDemand)).Error("Error saving configuration file: " + saveFileDialog.FileName, ex);
                }
            }
        }

        /// <summary>
        /// Lets the user pick an XML configuration file. The file replaces the window's working
        /// configuration only if it can be read.
        /// </summary>
        private void buttonSpecHeaderGroupBrowseConfiguration_Click(object sender, EventArgs e)
        {
            //dialog to open a file
            openFileDialogBrowseFile.Title = "Browse Configuration File";
            // "All Files" is offered too. A file that does not parse lands in the catch below.
            openFileDialogBrowseFile.Filter = "XML Files|*.xml|All Files|*.*";
            if (openFileDialogBrowseFile.ShowDialog() == DialogResult.OK)
            {
                Configuration loadedConfiguration;
                try
                {
                    loadedConfiguration = Configuration.Deserialize(openFileDialogBrowseFile.FileName);                   
                }
                catch(Exception ex)
                {
                    // As with saving, a parse error shows no message; only the log records it.
                    LogManager.GetLogger(typeof(DlgRiskOnDemand)).Error("Error parsing configuration file: " + openFileDialogBrowseFile.FileName, ex);
                    return;
                }

                // The loaded configuration replaces the local one only when parsing succeeds; on
                // failure the error is logged and the current settings stay.
                localCurrentConfiguration = loadedConfiguration;
                // Pointing the grid at the new object makes later edits and runs use the loaded
                // settings.
                propertyGrid1.SelectedObject = localCurrentConfiguration;
                
            }
        }

        

        /// <summary>
        /// Removes the temporary file whose name was built in the Load handler.
        /// </summary>
        private void DlgRiskOnDemand_FormClosing(object sender, FormClosingEventArgs e)
        {
            FileHandler.DeleteFileSafe(tempFilename);           
        }

        /// <summary>
        /// Disposes the component container, then lets the base window dispose its own parts.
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
        /// Builds the layout: a horizontal split with the configuration grid on top and, below it,
        /// the date pickers, step box, drift checkbox and run button. The browse and save buttons
        /// sit in the configuration header. This method also wires the Click, Load and FormClosing
        /// handlers. Begin/EndInit and Suspend/ResumeLayout wrap the changes so layout runs once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRiskOnDemand));
            this.openFileDialogBrowseFile = new System.Windows.Forms.OpenFileDialog();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonDateTimePickerRiskFrequencyPeriod = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonCheckBoxLagrangianModel = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButtonDetermineRisk = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDateTimePickerEndTime = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonDateTimePickerStartDate = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabelEndDate = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelStartDate = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDateTimePickerEndDate = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonDateTimePickerStartTime = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonHeaderGroupConfiguration = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupBrowseConfiguration = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupSaveConfigurationFile = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupConfiguration.Panel)).BeginInit();
            this.kryptonHeaderGroupConfiguration.Panel.SuspendLayout();
            this.kryptonHeaderGroupConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonSplitContainer1);
            this.kryptonSplitContainerBasePanel.Size = new System.Drawing.Size(303, 465);
            this.kryptonSplitContainerBasePanel.SplitterDistance = 435;
            // 
            // kryptonPanelToolDescription
            // 
            this.kryptonPanelToolDescription.Size = new System.Drawing.Size(303, 24);
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // progressBarForTools
            // 
            this.progressBarForTools.Size = new System.Drawing.Size(139, 10);
            // 
            // kryptonPanelMain
            // 
            this.kryptonPanelMain.Size = new System.Drawing.Size(303, 465);
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = (ComponentFactory.Krypton.Toolkit.PaletteColorStyle)16;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(295, 243);
            this.propertyGrid1.TabIndex = 0;
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Location = new System.Drawing.Point(3, 3);
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerRiskFrequencyPeriod);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxLagrangianModel);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonDetermineRisk);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerEndTime);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerStartDate);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelEndDate);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelStartDate);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerEndDate);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerStartTime);
            this.kryptonHeaderGroup1.Size = new System.Drawing.Size(297, 148);
            this.kryptonHeaderGroup1.TabIndex = 11;
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = "Data Time Interval";
            this.kryptonHeaderGroup1.ValuesPrimary.Image = null;
            // 
            // kryptonDateTimePickerRiskFrequencyPeriod
            // 
            this.kryptonDateTimePickerRiskFrequencyPeriod.Location = new System.Drawing.Point(194, 65);
            this.kryptonDateTimePickerRiskFrequencyPeriod.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.kryptonDateTimePickerRiskFrequencyPeriod.Name = "kryptonDateTimePickerRiskFrequencyPeriod";
            this.kryptonDateTimePickerRiskFrequencyPeriod.Size = new System.Drawing.Size(54, 22);
            this.kryptonDateTimePickerRiskFrequencyPeriod.TabIndex = 44;
            this.kryptonDateTimePickerRiskFrequencyPeriod.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // kryptonCheckBoxLagrangianModel
            // 
            this.kryptonCheckBoxLagrangianModel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonCheckBoxLagrangianModel.Location = new System.Drawing.Point(22, 97);
            this.kryptonCheckBoxLagrangianModel.Name = "kryptonCheckBoxLagrangianModel";
            this.kryptonCheckBoxLagrangianModel.Size = new System.Drawing.Size(108, 20);
            this.kryptonCheckBoxLagrangianModel.TabIndex = 43;
            this.kryptonCheckBoxLagrangianModel.Text = "Use Lagrangian";
            this.kryptonCheckBoxLagrangianModel.Values.Text = "Use Lagrangian";
            // 
            // kryptonButtonDetermineRisk
            // 
            this.kryptonButtonDetermineRisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonButtonDetermineRisk.Location = new System.Drawing.Point(142, 95);
            this.kryptonButtonDetermineRisk.Name = "kryptonButtonDetermineRisk";
            this.kryptonButtonDetermineRisk.Size = new System.Drawing.Size(130, 25);
            this.kryptonButtonDetermineRisk.TabIndex = 34;
            this.kryptonButtonDetermineRisk.Values.Image = global::CalviNor.CoastalRisk.UI.Properties.Resources.Execute;
            this.kryptonButtonDetermineRisk.Values.Text = "Determine Risk";
            this.kryptonButtonDetermineRisk.Click += new System.EventHandler(this.kryptonButtonDetermineRisk_Click);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(20, 67);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(176, 20);
            this.kryptonLabel1.TabIndex = 41;
            this.kryptonLabel1.Values.Text = "Risk Calculation Frequency (h):";
            // 
            // kryptonDateTimePickerEndTime
            // 
            this.kryptonDateTimePickerEndTime.CustomFormat = "HH:mm";
            this.kryptonDateTimePickerEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerEndTime.Location = new System.Drawing.Point(194, 40);
            this.kryptonDateTimePickerEndTime.Name = "kryptonDateTimePickerEndTime";
            this.kryptonDateTimePickerEndTime.ShowUpDown = true;
            this.kryptonDateTimePickerEndTime.Size = new System.Drawing.Size(54, 21);
            this.kryptonDateTimePickerEndTime.TabIndex = 40;
            this.kryptonDateTimePickerEndTime.ValueNullable = new System.DateTime(2013, 10, 1, 0, 0, 0, 0);
            // 
            // kryptonDateTimePickerStartDate
            // 
            this.kryptonDateTimePickerStartDate.CustomFormat = "yyyy-MM-dd";
            this.kryptonDateTimePickerStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerStartDate.Location = new System.Drawing.Point(95, 13);
            this.kryptonDateTimePickerStartDate.Name = "kryptonDateTimePickerStartDate";
            this.kryptonDateTimePickerStartDate.Size = new System.Drawing.Size(93, 21);
            this.kryptonDateTimePickerStartDate.TabIndex = 35;
            // 
            // kryptonLabelEndDate
            // 
            this.kryptonLabelEndDate.Location = new System.Drawing.Point(20, 40);
            this.kryptonLabelEndDate.Name = "kryptonLabelEndDate";
            this.kryptonLabelEndDate.Size = new System.Drawing.Size(63, 20);
            this.kryptonLabelEndDate.TabIndex = 39;
            this.kryptonLabelEndDate.Values.Text = "End Date:";
            // 
            // kryptonLabelStartDate
            // 
            this.kryptonLabelStartDate.Location = new System.Drawing.Point(20, 14);
            this.kryptonLabelStartDate.Name = "kryptonLabelStartDate";
            this.kryptonLabelStartDate.Size = new System.Drawing.Size(68, 20);
            this.kryptonLabelStartDate.TabIndex = 36;
            this.kryptonLabelStartDate.Values.Text = "Start Date:";
            // 
            // kryptonDateTimePickerEndDate
            // 
            this.kryptonDateTimePickerEndDate.CustomFormat = "yyyy-MM-dd";
            this.kryptonDateTimePickerEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerEndDate.Location = new System.Drawing.Point(95, 40);
            this.kryptonDateTimePickerEndDate.Name = "kryptonDateTimePickerEndDate";
            this.kryptonDateTimePickerEndDate.Size = new System.Drawing.Size(93, 21);
            this.kryptonDateTimePickerEndDate.TabIndex = 38;
            // 
            // kryptonDateTimePickerStartTime
            // 
            this.kryptonDateTimePickerStartTime.CustomFormat = "HH:mm";
            this.kryptonDateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerStartTime.Location = new System.Drawing.Point(194, 13);
            this.kryptonDateTimePickerStartTime.Name = "kryptonDateTimePickerStartTime";
            this.kryptonDateTimePickerStartTime.ShowUpDown = true;
            this.kryptonDateTimePickerStartTime.Size = new System.Drawing.Size(54, 21);
            this.kryptonDateTimePickerStartTime.TabIndex = 37;
            this.kryptonDateTimePickerStartTime.ValueNullable = new System.DateTime(2013, 10, 1, 0, 0, 0, 0);
            // 
            // kryptonHeaderGroupConfiguration
            // 
            this.kryptonHeaderGroupConfiguration.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupBrowseConfiguration,
            this.buttonSpecHeaderGroupSaveConfigurationFile});
            this.kryptonHeaderGroupConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroupConfiguration.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroupConfiguration.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroupConfiguration.Location = new System.Drawing.Point(3, 3);
            this.kryptonHeaderGroupConfiguration.Name = "kryptonHeaderGroupConfiguration";
            // 
            // kryptonHeaderGroupConfiguration.Panel
            // 
            this.kryptonHeaderGroupConfiguration.Panel.Controls.Add(this.propertyGrid1);
            this.kryptonHeaderGroupConfiguration.Size = new System.Drawing.Size(297, 270);
            this.kryptonHeaderGroupConfiguration.TabIndex = 12;
            this.kryptonHeaderGroupConfiguration.ValuesPrimary.Heading = "Configurations";
            this.kryptonHeaderGroupConfiguration.ValuesPrimary.Image = null;
            // 
            // buttonSpecHeaderGroupBrowseConfiguration
            // 
            this.buttonSpecHeaderGroupBrowseConfiguration.Image = global::CalviNor.CoastalRisk.UI.Properties.Resources.Folder;
            this.buttonSpecHeaderGroupBrowseConfiguration.ToolTipBody = "Browse for Configuration File";
            this.buttonSpecHeaderGroupBrowseConfiguration.ToolTipTitle = "Browse for Configuration File";
            this.buttonSpecHeaderGroupBrowseConfiguration.UniqueName = "03EA32A399C04BDF99B3D7A1C0C12D53";
            this.buttonSpecHeaderGroupBrowseConfiguration.Click += new System.EventHandler(this.buttonSpecHeaderGroupBrowseConfiguration_Click);
            // 
            // buttonSpecHeaderGroupSaveConfigurationFile
            // 
            this.buttonSpecHeaderGroupSaveConfigurationFile.Image = global::CalviNor.CoastalRisk.UI.Properties.Resources.Save;
            this.buttonSpecHeaderGroupSaveConfigurationFile.ToolTipBody = "Save Configuration File";
            this.buttonSpecHeaderGroupSaveConfigurationFile.ToolTipTitle = "Save Configuration File";
            this.buttonSpecHeaderGroupSaveConfigurationFile.UniqueName = "92EBE8C18504426049BA7B9CABB0424D";
            this.buttonSpecHeaderGroupSaveConfigurationFile.Click += new System.EventHandler(this.buttonSpecHeaderGroupSaveConfigurationFile_Click);
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.kryptonSplitContainer1.IsSplitterFixed = true;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            this.kryptonSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroupConfiguration);
            this.kryptonSplitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(3);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup1);
            this.kryptonSplitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(3);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(303, 435);
            this.kryptonSplitContainer1.SplitterDistance = 276;
            this.kryptonSplitContainer1.TabIndex = 13;
            // 
            // DlgRiskOnDemand
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(303, 465);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DlgRiskOnDemand";
            this.Text = "Risk On Demand";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgRiskOnDemand_FormClosing);
            this.Load += new System.EventHandler(this.DlgRiskOnDemand_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupConfiguration.Panel)).EndInit();
            this.kryptonHeaderGroupConfiguration.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupConfiguration)).EndInit();
            this.kryptonHeaderGroupConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
