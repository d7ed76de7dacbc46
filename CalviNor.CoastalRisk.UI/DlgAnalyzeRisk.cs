using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.Domain;
using CalviNor.CoastalRisk.UI.Properties;
using CalviNor.GIS.LayerManager;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using PT.FrameworkIntegration.UI;

namespace CalviNor.CoastalRisk.UI
{
    /// <summary>
    /// Form designed to help the user analyse a specific risk
    /// You can analyse the chance of an oil spill affecting a vessel at a shoreline
    /// or the chance of a vessel damaging a shoreline with an oil leak
    /// </summary>
    public partial class DlgAnalyzeRisk : GenericMapToolWindow
    {

        /// <summary>
        /// These names are looked up in the LayerManager by exact string. They must equal the layer
        /// names for loadLayers and the risk methods to find the layers.
        /// </summary>
        private const string queryLayerNameGeoLocationNonModelled = "Shoreline Contamination Risk (non-modelled)";
        private const string queryLayerNameGeoLocationModelled = "Shoreline Contamination Risk (modelled)";
        private const string queryLayerNameVessel = "Vessel Accident Risk";

        private PresistableLayer layerSelected = null;
        
        private MapBox.Tools previousSelectedTool;
        
        private IBusinessObjectLayerDataActions previousLayerDataActionsVessels;
        private IBusinessObjectLayerDataActions previousLayerDataActionsGeoLocations;

        VesselGeoLocationRiskImpactCollapsableWindow vesselGeoLocationRiskImpactCollapsableWindow = null;

        private GeoLocationView selectedQueryGeoLocation = null;
        private VesselRiskView selectedQueryVessel = null;
        private string selectedVehicleMmsi = null;
        private string selectedGeoLocationId = null;

        public DlgAnalyzeRisk()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Initial setup for the tool window
        /// Loads layers to combobox
        /// Initializes datagridview
        /// Defines new panel for displaying results at bottom side of main window
        /// </summary>
        private void DlgAnalyzeRisk_Load(object sender, EventArgs e)
        {
            //Load layers to combobox
            this.loadLayers();

            //Map queryresult dgv to bindingsource associated with queried objects
            kryptonDataGridViewQueryResult.DataSource = this.bindingSourceBusinessObjectSelected;

            //Register event handler for pushbutton. This button defines whether queried objects are deleted after clicking on the map
            selectObjectKryptonCheckButton.CheckedChanged += new EventHandler(selectObjectKryptonCheckButton_CheckedChanged);

            //Create collapsable window for displaying query results
            vesselGeoLocationRiskImpactCollapsableWindow = new VesselGeoLocationRiskImpactCollapsableWindow();
            // Show attaches the window to the main dock panel so that later Show calls have a
            // place to appear. Hide keeps it out of sight until results exist.
            vesselGeoLocationRiskImpactCollapsableWindow.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            vesselGeoLocationRiskImpactCollapsableWindow.Show(this.DockPanelMain);
            // With HideOnClose, closing the panel only hides it, so this instance stays usable for
            // later runs.
            vesselGeoLocationRiskImpactCollapsableWindow.HideOnClose = true;
            vesselGeoLocationRiskImpactCollapsableWindow.Hide();

            //If tool window display time is changed, the queried objects are attributed values of the new display time and results are updated for the new time
            DateTimeManager.Instance.DisplayTimeChanged += Instance_DisplayTimeChanged;

            //Change visibility of execute buttom depending on if a result is being displayed or not
            this.bindingSourceBusinessObjectSelected.ListChanged += bindingSourceBusinessObjectSelected_ListChanged;

            
        }

        /// <summary>
        /// Deletes the queried object and refreshed databinding collection
        /// </summary>
        private void clearObjectsKryptonButton_Click(object sender, EventArgs e)
        {
            if(selectedQueryGeoLocation != null)
            {
                this.selectedQueryGeoLocation = null;
                this.selectedGeoLocationId = null;
            }else if(selectedQueryVessel != null)
            {
                this.selectedQueryVessel = null;
                this.selectedVehicleMmsi = null;
            }
            // Emptying the binding source raises ListChanged, which disables the clear and execute
            // buttons.
            this.bindingSourceBusinessObjectSelected.DataSource = null;
            this.bindingSourceBusinessObjectSelected.ResetBindings(false);

        }
        /// <summary>
        /// Executes the selected analysis method (Vessel or GeoLocation)
        /// </summary>
        private async void executeKryptonButton_Click(object sender, EventArgs e)
        {

            // Leaving selection mode first restores the layer data actions and the previous map
            // tool before the analysis runs.
            if(this.selectObjectKryptonCheckButton.Checked) this.selectObjectKryptonCheckButton.Checked = false;
            // While a run is in progress a click cancels it instead of starting another.
            if (this.runningBackgroundTask)
            {
                this.cts.Cancel();
                this.executeKryptonButton.Values.Image = Resources.Execute;
            }
            else
            {
                if (this.selectedQueryGeoLocation != null || this.selectedQueryVessel != null)
                {
                    if(this.selectedQueryGeoLocation != null && this.selectedQueryVessel != null)
                    {
                        MessageBox.Show("First select the objects.", "Empty selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (this.selectObjectKryptonCheckButton.Checked) this.selectObjectKryptonCheckButton.Checked = false;

                        this.executeKryptonButton.Values.Image = Resources.Cancel;
                        
                        // The maximum is 100 so that the percentages reported by the worker map
                        // directly onto the bar.
                        this.StartProgress(100);

                        this.progressIndicator.ProgressChanged += progressIndicator_ProgressChanged;

                        //Calculate risk values for records in impact layer and generates display data
                        IList<VesselGeoLocationRiskView> displayVesselGeoLocationRisk = new List<VesselGeoLocationRiskView>();
                        // The background call replaces the captured list. After the await, this
                        // variable holds whatever determineRiskForSelectedLayer assigned, or null
                        // if the geolocation analysis failed.
                        await Task.Factory.StartNew(() => determineRiskForSelectedLayer(out displayVesselGeoLocationRisk, progressIndicator, cts.Token));

                        // A cancelled run leaves the results panel as it was.
                        if (cts.IsCancellationRequested == false)
                        {

                            //Show data grids
                            this.vesselGeoLocationRiskImpactCollapsableWindow.Show();
                            this.vesselGeoLocationRiskImpactCollapsableWindow.ClearDataGridView();
                            // The list is null when determineImpactRiskOnGeoLocations caught an
                            // exception. The panel is then shown cleared, with no values.
                            if (displayVesselGeoLocationRisk != null)
                            {
                                this.vesselGeoLocationRiskImpactCollapsableWindow.SetValues(displayVesselGeoLocationRisk);
                            }

                            this.executeKryptonButton.Values.Image = Resources.Execute;
                        }

                        this.EndProgress();
                    }
                }
            }
                
        }

        /// <summary>
        /// Handles the progress status change of a long running method, from a thread running on the backgorund to the GUI
        /// </summary>
        private void progressIndicator_ProgressChanged(object sender, Tuple<int, string> value)
        {
            this.ReportProgressUpdate(value);
        }

        /// <summary>
        /// Determines the risk for a vessel oil spill affecting a shoreline and viceversa
        /// Depends on the object that was queried on the map
        /// </summary>
        private void determineRiskForSelectedLayer(out IList<VesselGeoLocationRiskView> displayList, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            displayList = new List<VesselGeoLocationRiskView>();
            // Progress reported during a run goes 5, 10, 80 or 90..96, then 100. Values must stay
            // within the 100 passed to StartProgress.
            progress.Report(new Tuple<int, string>(5, "Executing"));

            if (cts.IsCancellationRequested)
            {
                return;
            }
            else
            {
                if (selectedQueryGeoLocation != null)
                {
                    // The queried shoreline determines which vessels are at risk. The result list
                    // comes back through the out parameter.
                    this.determineImpactRiskOnVessels(progress, cts, out displayList);
                }
                else if (selectedQueryVessel != null)
                {
                    // The queried vessel determines which shorelines are at risk.
                    determineImpactRiskOnGeoLocations(progress, cts, out displayList);
                }
                progress.Report(new Tuple<int, string>(100, "Executing"));
            }
        }

        /// <summary>
        /// Defines the actions necessary for removing or bypassing queried objects deletion from the map
        /// </summary>
        private void selectObjectKryptonCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.selectObjectKryptonCheckButton.Checked == true)
            {
                this.presistableLayerKryptonComboBox.Enabled = false;
                this.defineCurrentQueryLayer();
                // While picking objects, the map's own query-results dialog is suppressed so that
                // clicks only feed this tool.
                this.MapControl.AllowDlgQueryResults = false;
            }
            else
            {
                this.presistableLayerKryptonComboBox.Enabled = true;
                this.restoreQueryLayerInitialProperties();
                this.MapControl.AllowDlgQueryResults = true;
            }
        }

        /// <summary>
        /// Changes visibility of the execute button depending on the BindingSource current state
        /// </summary>
        void bindingSourceBusinessObjectSelected_ListChanged(object sender, ListChangedEventArgs e)
        {
            // A count of zero means no object has been queried yet, so there is nothing to clear
            // or analyse.
            if (this.bindingSourceBusinessObjectSelected.Count == 0)
            {
                this.clearObjectsKryptonButton.Enabled = false;
                this.executeKryptonButton.Enabled = false;
            }
            else
            {
                this.clearObjectsKryptonButton.Enabled = true;
                this.executeKryptonButton.Enabled = true;
            }
        }

        /// <summary>
        /// If display time changes, all valid layers are reloaded
        /// If there are any queried features the results are also refreshed
        /// </summary>
        void Instance_DisplayTimeChanged(object sender, EventArgs e)
        {
            // The clock raises the event on its timer thread; the handler runs again on the window's thread.
            if (InvokeRequired) { BeginInvoke((MethodInvoker)(() => Instance_DisplayTimeChanged(sender, e))); return; }
            // The old layer list is detached first so the combobox rebinds to the freshly loaded
            // layers for the new display time.
            presistableLayerBindingSource.DataSource = null;
            
            this.loadLayers();

            //Updates query results for the new layer and display time
            if(selectedQueryGeoLocation != null || selectedQueryVessel != null)
            {
                // The analysis is rerun through the click handler. If a run is still in progress,
                // this call cancels it rather than start a new one.
                this.executeKryptonButton_Click(sender, e);
                this.MapBox.Refresh();
                executeKryptonButton.Enabled = true;
            }
        }

        #region Specific Determine Risk methods

        /// <summary>
        /// Executes method for selected point and all vessels available on the impact layer at selected display time
        /// Gets a list of vessels in risk
        /// Sets the selected attribute to true for the selected vessels. This triggers the renderization of the features by the theme
        /// </summary>
        private void determineImpactRiskOnVessels(IProgress<Tuple<int, string>> progress, CancellationToken cts, out IList<VesselGeoLocationRiskView> displayVesselGeoLocationRisk)
        {
            PresistableLayer layer = base.LayerManager.GetLayerByName(queryLayerNameVessel);
            // The vessel layer must be a BusinessObjectLayer<VesselRiskView> backed by a
            // BusinessObjectProvider. Any other type makes the casts yield null and the member
            // access throw.
            IProvider dataSource = (layer.Layer as BusinessObjectLayer<VesselRiskView>).DataSource;
            BusinessObjectProvider<VesselRiskView> provider = dataSource as BusinessObjectProvider<VesselRiskView>;

            progress.Report(new Tuple<int, string>(10, "Executing"));

            IList<VehiclePosition> vesselsList = this.vesselGeoLocationRiskImpactCollapsableWindow.GetVesselsToHighlight(selectedQueryGeoLocation, provider.BusinessObjects, progress, cts, out displayVesselGeoLocationRisk);
            
            //Cancels the actions for further progress
            if (cts.IsCancellationRequested)
            {
                return;
            }

            progress.Report(new Tuple<int, string>(80, "Executing"));

            foreach (VesselRiskView vesselRisk in provider.BusinessObjects)
            {
                // IsSelected is assigned for every vessel, so highlights from a previous run are
                // reset as well as new ones set. The theme renders features from this flag.
                vesselRisk.IsSelected = vesselsList.Contains(vesselRisk.VehiclePosition);
            }

            progress.Report(new Tuple<int, string>(90, "Executing"));
        }

        /// <summary>
        /// Executes method for selected vessel and all point shorelines available at selected display time
        /// Gets a list of riks for all geolocations in the impact layer
        /// Sets the selected attribute to true for the selected geolocations. This triggers the renderization of the features by the theme
        /// </summary>
        private void determineImpactRiskOnGeoLocations(IProgress<Tuple<int, string>> progress, CancellationToken cts, out IList<VesselGeoLocationRiskView> displayVesselGeoLocationRisk)
        {
            try
            {
                ILog log = LogManager.GetLogger(typeof(DlgAnalyzeRisk));


                //Find active layers with this particular vgl attribute
                IList<VesselRiskView> vesselRiskList = CoastalRiskHandler.GetVesselRiskViewList(selectedQueryVessel);
                progress.Report(new Tuple<int, string>(10, "Executing"));
                log.Debug("%% Coastal Risk UI: 10%");
                // Indexing [0] requires at least one vessel risk entry. An empty list throws here
                // and ends up in the catch below, which makes the result null.
                log.Debug("%% Coastal Risk UI: Vessel MMSI - "+ vesselRiskList[0].MMSI);
                IList<GeoLocationView> geoList = this.vesselGeoLocationRiskImpactCollapsableWindow.GetGeoLocationsToHighlight(vesselRiskList, progress, cts, out displayVesselGeoLocationRisk);

                PresistableLayer layerNonModelled = base.LayerManager.GetLayerByName(queryLayerNameGeoLocationNonModelled);
                PresistableLayer layerModelled = base.LayerManager.GetLayerByName(queryLayerNameGeoLocationModelled);
                 

                //Cancels the actions for further progress
                if (cts.IsCancellationRequested)
                {
                    return;
                }

                progress.Report(new Tuple<int, string>(90, "Executing"));
                log.Debug("%% Coastal Risk UI: 90%");
                IProvider dataSourceNonModelled = (layerNonModelled.Layer as BusinessObjectLayer<GeoLocationView>).DataSource;
                BusinessObjectProvider<GeoLocationView> providerNonModelled = dataSourceNonModelled as BusinessObjectProvider<GeoLocationView>;

                IProvider dataSourceModelled = (layerModelled.Layer as BusinessObjectLayer<GeoLocationView>).DataSource;
                BusinessObjectProvider<GeoLocationView> providerModelled = dataSourceModelled as BusinessObjectProvider<GeoLocationView>;

                //Cancels the actions for further progress
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                
                progress.Report(new Tuple<int, string>(93, "Executing"));
                log.Debug("%% Coastal Risk UI: 93%");
                GeoLocationView geoSelected = null;

                foreach(GeoLocationView geo in providerNonModelled.BusinessObjects)
                {
                    // Shorelines are matched by name: a layer feature's LabelProperty against a
                    // result's Name. IsSelected is assigned for every feature, so highlights from a
                    // previous run are reset as well as new ones set.
                    geoSelected = geoList.Where(g => geo.LabelProperty == g.Name).FirstOrDefault();
                    geo.IsSelected = geoSelected != null;
                }

                progress.Report(new Tuple<int, string>(96, "Executing"));

                // The modelled and non-modelled layers are matched separately, because the same
                // shoreline can appear in both.
                foreach (GeoLocationView geo in providerModelled.BusinessObjects)
                {
                    geoSelected = geoList.Where(g => geo.LabelProperty == g.Name).FirstOrDefault();
                    geo.IsSelected = geoSelected != null;
                }

            }
            catch (Exception e)
            {
                ILog log = LogManager.GetLogger(typeof(DlgAnalyzeRisk));
                log.Error("%% Coastal Risk UI: Error on Dlg Analyze Risk",e);

                // Null tells the caller that the analysis failed, as opposed to an empty result.
                displayVesselGeoLocationRisk = null;
            }

        }

        #endregion

        #region MapBox Events

        /// <summary>
        /// Once a shoreline segment is queried, displays the name on the dataview
        /// </summary>
        void mapBox_MapQueriedGeoLocations(SharpMap.Data.FeatureDataTable data)
        {
            // Only the first row of the query result is used. The "Object" column holds the
            // business object. The as cast yields null for any other type, and then no ID is
            // stored. A click on no feature gives no row and changes nothing.
            if (data.Rows.Count == 0) return;
            this.selectedQueryGeoLocation = data.Rows[0]["Object"] as GeoLocationView;
            if (selectedQueryGeoLocation != null) selectedGeoLocationId = this.selectedQueryGeoLocation.ID.ToString();
            this.bindingSourceBusinessObjectSelected.DataSource = this.selectedQueryGeoLocation;
            this.bindingSourceBusinessObjectSelected.ResetBindings(false);
            this.kryptonDataGridViewQueryResult.Refresh();

            this.kryptonDataGridViewQueryResult.RowHeadersVisible = false;
            this.kryptonDataGridViewQueryResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (DataGridViewColumn column in this.kryptonDataGridViewQueryResult.Columns)
            {
                if (column.Name == "LabelProperty")
                {
                    column.Visible = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// Once a vessel is queried, displays the name on the dataview
        /// </summary>
        void mapBox_MapQueriedAnalyzeVessels(SharpMap.Data.FeatureDataTable data)
        {
            // Same pattern as for shorelines. A non-vessel object leaves selectedQueryVessel null
            // and the MMSI unchanged.
            if (data.Rows.Count == 0) return;
            this.selectedQueryVessel = data.Rows[0]["Object"] as VesselRiskView;
            if (this.selectedQueryVessel != null) selectedVehicleMmsi = this.selectedQueryVessel.MMSI;
            this.bindingSourceBusinessObjectSelected.DataSource = this.selectedQueryVessel;
            this.bindingSourceBusinessObjectSelected.ResetBindings(false);

            this.kryptonDataGridViewQueryResult.Refresh();

            this.kryptonDataGridViewQueryResult.RowHeadersVisible = false;
            this.kryptonDataGridViewQueryResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (DataGridViewColumn column in this.kryptonDataGridViewQueryResult.Columns)
            {
                if (column.Name == "VesselName")
                {
                    column.Visible = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    column.Visible = false;
                }
            }
        }

        #endregion

        #region Query Layers and Selection Mode

        /// <summary>
        /// Only loads the layers for Accident Risk, Shoreline Biological and Economical Risk
        /// </summary>
        private void loadLayers()
        {
            //Select visible layers that are associated to this tool
            IList<PresistableLayer> inRange = base.LayerManager.GetLayerByType(PresistableLayer.LayerTypes.BusinessObjectLayer);
            IList<PresistableLayer> queryLayers = new List<PresistableLayer>();
            foreach (PresistableLayer item in inRange)
            {
                // Only the three risk layers are offered in the combobox; every other business
                // object layer is skipped.
                if (item.LayerName == queryLayerNameGeoLocationNonModelled || item.LayerName == queryLayerNameGeoLocationModelled || item.LayerName == queryLayerNameVessel) queryLayers.Add(item);
            }

            //Populate layer combobox
            this.presistableLayerBindingSource.DataSource = queryLayers;
        }

        /// <summary>
        /// Sets the current query layer and activates the query mode on the map
        /// </summary>
        private void defineCurrentQueryLayer()
        {
            //If the user has already queried a layer and then changes the layer to be queried, the one from last query has to be removed from the dgv - call delete objects
            if (this.layerSelected != null && this.layerSelected != base.LayerManager.GetLayerByName(((PresistableLayer)this.presistableLayerBindingSource.Current).LayerName))
            {
                this.deleteSelectedObjects();
            }

            //Loads the current layer from the layer manager once again - can have been updated
            this.layerSelected = base.LayerManager.GetLayerByName(((PresistableLayer)this.presistableLayerBindingSource.Current).LayerName);
            base.MapControl.SetQueryLayer(layerSelected);
            
            //Changes current tool to Query tool
            previousSelectedTool = base.MapControl.mapBox.ActiveTool;
            base.MapControl.mapBox.ActiveTool = SharpMap.Forms.MapBox.Tools.Query;

            //Select query layer requires a calculation of the risk for the selected object -> property with db calls for each record - disables the layer's ILayerDataActions
            if(this.layerSelected.LayerName ==
                queryLayerNameGeoLocationNonModelled || this.layerSelected.LayerName == queryLayerNameGeoLocationModelled)
            {
                // The data actions are saved before being removed, so they can be restored later.
                // Querying with them in place would trigger database calls for every record.
                this.previousLayerDataActionsGeoLocations = (this.layerSelected.Layer as BusinessObjectLayer<GeoLocationView>).LayerDataActions;
                (this.layerSelected.Layer as BusinessObjectLayer<GeoLocationView>).LayerDataActions = null;
                //onMapQueried event methods cannot be anonymous because they must be unsubscribed to enable using other tools on the map
                base.MapControl.mapBox.MapQueried += new MapBox.MapQueryHandler(mapBox_MapQueriedGeoLocations);
            }
            else if(this.layerSelected.LayerName == queryLayerNameVessel)
            {
                this.previousLayerDataActionsVessels = (this.layerSelected.Layer as BusinessObjectLayer<VesselRiskView>).LayerDataActions;
                (this.layerSelected.Layer as BusinessObjectLayer<VesselRiskView>).LayerDataActions = null;
                //onMapQueried event methods cannot be anonymous because they must be unsubscribed to enable using other tools on the map
                base.MapControl.mapBox.MapQueried += new MapBox.MapQueryHandler(mapBox_MapQueriedAnalyzeVessels);
            }
        }

        /// <summary>
        /// Deletes all objects from the dgv
        /// </summary>
        private void deleteSelectedObjects()
        {
            this.selectedQueryVessel = null;
            this.selectedVehicleMmsi = null;
            this.selectedGeoLocationId = null;
            this.selectedQueryGeoLocation = null;
            this.clearBusinessObjectLayerSelection();
            //Map queryresult dgv to bindingsource associated with queried objects
            this.bindingSourceBusinessObjectSelected.DataSource = null;
            this.bindingSourceBusinessObjectSelected.ResetBindings(false);
            if (this.vesselGeoLocationRiskImpactCollapsableWindow != null) this.vesselGeoLocationRiskImpactCollapsableWindow.Hide();
        }

        /// <summary>
        /// Sets IsSelected parameter to false for all features in the layer so they are not displayed 
        /// with highlight symbol defined at the theme
        /// </summary>
        private void clearBusinessObjectLayerSelection()
        {
            if (this.selectedQueryGeoLocation != null)
            {
                // A queried shoreline means the vessel layer holds the highlights, so the vessel
                // flags are reset. A queried vessel resets both shoreline layers.
                PresistableLayer layer = base.LayerManager.GetLayerByName(queryLayerNameVessel);
                IProvider dataSource = (layer.Layer as BusinessObjectLayer<VesselRiskView>).DataSource;
                BusinessObjectProvider<VesselRiskView> provider = dataSource as BusinessObjectProvider<VesselRiskView>;

                foreach (VesselRiskView vesselRisk in provider.BusinessObjects)
                {
                    vesselRisk.IsSelected = false;
                }
            }else if (this.selectedQueryVessel != null)
            {
                this.selectedQueryVessel = null;
                foreach (string layerName in new[] { queryLayerNameGeoLocationNonModelled, queryLayerNameGeoLocationModelled })
                {
                    PresistableLayer layer = base.LayerManager.GetLayerByName(layerName);
                    IProvider dataSource = (layer.Layer as BusinessObjectLayer<GeoLocationView>).DataSource;
                    BusinessObjectProvider<GeoLocationView> provider = dataSource as BusinessObjectProvider<GeoLocationView>;

                    foreach (GeoLocationView geoLocation in provider.BusinessObjects)
                    {
                        geoLocation.IsSelected = false;
                    }
                }
            }
            // The map is redrawn so that the reset flags take effect immediately.
            this.MapBox.Refresh();
            // All four selection fields end up null whichever branch ran.
            this.selectedQueryGeoLocation = null;
            this.selectedGeoLocationId = null;
            this.selectedQueryVessel = null;
            this.selectedVehicleMmsi = null;
        }

        /// <summary>
        /// Restores initial values for query layer and map defining settings
        /// </summary>
        private void restoreQueryLayerInitialProperties()
        {
            //Restore layer settings
            if (this.layerSelected != null)
            {
                if (this.layerSelected.LayerName == queryLayerNameGeoLocationNonModelled || this.layerSelected.LayerName == queryLayerNameGeoLocationModelled)
                {
                    (this.layerSelected.Layer as BusinessObjectLayer<GeoLocationView>).LayerDataActions = this.previousLayerDataActionsGeoLocations;
                    // The handler is removed so that map queries made with other tools are no
                    // longer routed into this window.
                    this.MapBox.MapQueried -= mapBox_MapQueriedGeoLocations;
                }
                else if (this.layerSelected.LayerName == queryLayerNameVessel)
                {
                    (this.layerSelected.Layer as BusinessObjectLayer<VesselRiskView>).LayerDataActions = this.previousLayerDataActionsVessels;
                    this.MapBox.MapQueried -= mapBox_MapQueriedAnalyzeVessels;
                }
                //Restore previous map symbology - select tool
                base.MapBox.ActiveTool = previousSelectedTool;
            }
        }

        private void selectObjectKryptonCheckButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When form is closed, subscribed event handlers are removed
        /// Callse selected layer restore initial properties method
        /// </summary>
        private void DlgAnalyzeRisk_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Unregister event handler
            DateTimeManager.Instance.DisplayTimeChanged -= new EventHandler<EventArgs>(Instance_DisplayTimeChanged);

            selectObjectKryptonCheckButton.CheckedChanged -= new EventHandler(selectObjectKryptonCheckButton_CheckedChanged);

            this.bindingSourceBusinessObjectSelected.ListChanged -= new ListChangedEventHandler(bindingSourceBusinessObjectSelected_ListChanged);

            // Layer settings are restored only while selection mode is still on. Otherwise the
            // CheckedChanged handler has already restored them.
            if (this.selectObjectKryptonCheckButton.Checked == true) this.restoreQueryLayerInitialProperties();
        }

        /// <summary>
        /// Handles the event where form is closed by using the close window button on top right corner
        /// </summary>
        protected override void GenericMapToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Highlights and the results panel are cleared before the base close logic runs, so
            // the map is not left with selected features.
            this.deleteSelectedObjects();

            base.GenericMapToolWindow_FormClosing(sender, e);
        }


        #endregion

    }
}
