/*
 * Edits one TimeSeries domain object: its parameter, monitoring station, location, optional series
 * type and its list of time-stamped values. The constructor wraps the object in a
 * GenericObjectView together with the session scope and a validator. The Load handler fills the
 * parameter and station lists from SharedDAL, reconnects the object to the scope and binds it,
 * which in turn fills the value grid. Adding values and importing first go through saveObject,
 * which copies the chosen station onto the object and validates and saves it. Cancel drops values
 * whose ID is 0 before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI.Properties;
using CalviNor.Utils;
using CalviNor.Generic.UI.Controls;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.UI
{
    public partial class DlgTimeSeriesAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// Holds the edited TimeSeries with its scope and validator; every handler reads and writes
        /// the series through its BusinessObject.
        /// </summary>
        private GenericObjectView<TimeSeries> domainObjectOV;
        private bool showModelDomain;
        private bool showTimeSeriesTypes;
        private IList<Parameter> parameters;
        private IList<MonitoringStation> monitoringStations;
        /// <summary>
        /// Placeholder "None" entry put first in the station list; saveObject turns a selection of
        /// it into a null MonitoringStation, and selecting it disables the same-location checkbox.
        /// </summary>
        private MonitoringStation newMonitoringStation;
        /// <summary>
        /// Decides which controls are hidden: the import button for hydrology and sediments, and a
        /// label for hydrology.
        /// </summary>
        private CalviNorApplications app;

        #region Constructors

        /// <summary>
        /// The scope stored here is used by the DAL calls in Load, by the reconnect and by the
        /// object view built below.
        /// </summary>
        public DlgTimeSeriesAddOrEdit(ISessionScope scope, TimeSeries domainObject, bool showModelDomain, bool showTimeSeriesTypes, CalviNorApplications app)
        {
            InitializeComponent();

            this.scope = scope;
            this.showModelDomain = showModelDomain;
            this.showTimeSeriesTypes = showTimeSeriesTypes;
            this.app = app;
            this.domainObjectOV = new GenericObjectView<TimeSeries>(scope, domainObject, null, new GenericObjectView<TimeSeries>.ObjectValidatorDelegate(ObjectValidator.ValidateTimeSeries));

            if (app == CalviNorApplications.CalviNorHydrology)
            {
                this.kryptonLabel3.Visible = false;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Order matters: the lists are loaded and the CurrentChanged handlers attached before
        /// timeSeriesBindingSource gets its DataSource, so binding the series can fill the value
        /// grid through timeSeriesBindingSource_CurrentChanged.
        /// </summary>
        private void DlgTimeSeriesAddOrEdit_Load(object sender, EventArgs e)
        {
            if (app == CalviNorApplications.CalviNorHydrology) btnImport_KryptonButton.Visible = false;
            ISharedDAL sharedDAL = new SharedDAL(scope);

            btnEdit_KryptonButton.Enabled = false;
            btnRemove_KryptonButton.Enabled = false;

            parameters = sharedDAL.Parameter.GetSortByName();
            parameterBindingSource.DataSource = parameters;

            sameMonitoringStationLocationKryptonCheckBox.CheckedChanged += new EventHandler(this.sameMonitoringStationLocationKryptonCheckBox_CheckedChanged);
            monitoringStationKryptonComboBox.SelectedValueChanged += new EventHandler(this.monitoringStationKryptonComboBox_SelectedValueChanged);
            monitoringStations = sharedDAL.MonitoringStation.GetSortByName();
            newMonitoringStation = new MonitoringStation("None");
            // The "None" entry sits at index 0 of the list returned by the DAL, so a series
            // without a station shows it first.
            monitoringStations.Insert(0, newMonitoringStation);
            monitoringStationKryptonComboBox.DataSource = monitoringStations;

            // A nonzero ID marks a saved series: its parameter, station and location controls open
            // disabled. A new series keeps them enabled but has its value grid disabled until Add
            // saves it.
            if (domainObjectOV.BusinessObject.ID != 0)
            {
                EditMode(false);
            }
            else
            {
                timeSeriesValueKryptonDataGridView.Enabled = false;
                btnEdit_KryptonButton.Enabled = false;
            }

            if (!showModelDomain)
            {
                kryptonLabel3.Visible = false;
                nameKryptonTextBox.Visible = false;
            }

            if (showTimeSeriesTypes)
            {
                kryptonComboBoxTimeSeriesTypes.DataSource = Enum.GetValues(typeof(Shared.Domain.TimeSeries.TimeSeriesTypes));
            }
            else
            {
                kryptonLabel6.Visible = false;
                kryptonComboBoxTimeSeriesTypes.Visible = false;
            }

            // Reattaches the series to this scope before the binding below reads its Parameter and
            // Values, and before its MonitoringStation is read.
            scope.Reconnect(domainObjectOV.BusinessObject);

            timeSeriesValueBindingSource.CurrentChanged += new EventHandler(this.timeSeriesValueBindingSource_CurrentChanged);
            timeSeriesBindingSource.CurrentChanged += new EventHandler(this.timeSeriesBindingSource_CurrentChanged);
            timeSeriesBindingSource.DataSource = domainObjectOV.BusinessObject;

            // For a series with a station, the combo box is locked and selected by name, and the
            // checkbox is restored from the object; if that sets Checked, the CheckedChanged
            // handler copies the station's location.
            if (domainObjectOV.BusinessObject.MonitoringStation != null)
            {
                EnableMonitoringStationComboBox(false);
                monitoringStationKryptonComboBox.Text = domainObjectOV.BusinessObject.MonitoringStation.Name;
                sameMonitoringStationLocationKryptonCheckBox.Checked = domainObjectOV.BusinessObject.SameMonitoringStationLocation;
            }

            if (app == CalviNorApplications.CalviNorSediments) btnImport_KryptonButton.Visible = false;
        }
        /// <summary>
        /// Edit and Remove are usable only while a value row is current.
        /// </summary>
        private void timeSeriesValueBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (timeSeriesValueBindingSource.Current != null)
            {
                btnEdit_KryptonButton.Enabled = true;
                btnRemove_KryptonButton.Enabled = true;
            }
            else
            {
                btnEdit_KryptonButton.Enabled = false;
                btnRemove_KryptonButton.Enabled = false;
            }
        }
        /// <summary>
        /// The grid gets a fresh SortableBindingList built over the current Values each time,
        /// re-sorted with ReSort; with no current series the value list is cleared.
        /// </summary>
        private void timeSeriesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (timeSeriesBindingSource.Current != null)
            {
                this.timeSeriesValueBindingSource.DataSource = new SortableBindingList<TimeSeriesValue>(domainObjectOV.BusinessObject.Values);
                ReSort(timeSeriesValueKryptonDataGridView);
            }
            else
            {
                this.timeSeriesValueBindingSource.Clear();
            }
        }
        /// <summary>
        /// When the checkbox is checked, the selected station's Location is copied onto the series
        /// first. Choosing "None" then disables and unchecks the box, so with the box checked the
        /// None entry's Location is copied before it is unchecked. The text boxes are then
        /// refreshed from the series' Latitude and Longitude.
        /// </summary>
        private void monitoringStationKryptonComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (sameMonitoringStationLocationKryptonCheckBox.Checked)
            {
                domainObjectOV.BusinessObject.Location = ((MonitoringStation)monitoringStationKryptonComboBox.SelectedItem).Location;
            }

            if (monitoringStationKryptonComboBox.SelectedItem == newMonitoringStation)
            {
                sameMonitoringStationLocationKryptonCheckBox.Enabled = false;
                sameMonitoringStationLocationKryptonCheckBox.Checked = false;
            }
            else
            {
                sameMonitoringStationLocationKryptonCheckBox.Enabled = true;
            }

            locationLatitudeKryptonTextBox.Text = domainObjectOV.BusinessObject.Latitude.ToString();
            locationLongitudeKryptonTextBox.Text = domainObjectOV.BusinessObject.Longitude.ToString();
        }
        /// <summary>
        /// Checking locks the coordinate boxes and pulls the station's location through the
        /// selection handler; unchecking unlocks them for manual entry.
        /// </summary>
        private void sameMonitoringStationLocationKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (sameMonitoringStationLocationKryptonCheckBox.Checked)
            {
                 EnableLocationTextBoxs(!sameMonitoringStationLocationKryptonCheckBox.Checked);
                monitoringStationKryptonComboBox_SelectedValueChanged(sender, e);
            }
            else
            {
                EnableLocationTextBoxs(!sameMonitoringStationLocationKryptonCheckBox.Checked);
            }
        }
        /// <summary>
        /// Sets the coordinate boxes from the checkbox and, when checked, subscribes the selection
        /// handler and runs it once; when unchecked it unsubscribes that handler.
        /// </summary>
        private void localizationKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            locationLatitudeKryptonTextBox.Enabled = !sameMonitoringStationLocationKryptonCheckBox.Checked;
            locationLongitudeKryptonTextBox.Enabled = !sameMonitoringStationLocationKryptonCheckBox.Checked;
            if (sameMonitoringStationLocationKryptonCheckBox.Checked)
            {
                monitoringStationKryptonComboBox.SelectedValueChanged += new EventHandler(monitoringStationKryptonComboBox_SelectedValueChanged);
                monitoringStationKryptonComboBox_SelectedValueChanged(sender, e);
            }
            else monitoringStationKryptonComboBox.SelectedValueChanged -= new EventHandler(monitoringStationKryptonComboBox_SelectedValueChanged);
        }
        #endregion

        /// <summary>
        /// Enables or disables the labels and inputs that describe the series itself; the value
        /// grid and its buttons are left alone.
        /// </summary>
        private void EditMode(bool enabled)
        {
            kryptonLabel4.Enabled = enabled;
            kryptonLabel5.Enabled = enabled;
            kryptonLabel8.Enabled = enabled;
            kryptonLabel11.Enabled = enabled;
            kryptonLabel12.Enabled = enabled;
            sameMonitoringStationLocationKryptonCheckBox.Enabled = enabled;
            parameterKryptonComboBox.Enabled = enabled;
            monitoringStationKryptonComboBox.Enabled = enabled;

            EnableMonitoringStationComboBox(enabled);
            EnableLocationTextBoxs(enabled);
        }

        private void EnableLocationTextBoxs(bool enabled)
        {
            locationLongitudeKryptonTextBox.Enabled = enabled;
            locationLatitudeKryptonTextBox.Enabled = enabled;
        }
        private void EnableMonitoringStationComboBox(bool enabled)
        {
            monitoringStationKryptonComboBox.Enabled = enabled;
        }

        /// <summary>
        /// The dialog closes only when saveObject succeeds.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            if (!saveObject()) return;
            base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Values are copied to a list first because removing from Values while enumerating it
        /// would throw. Values with ID 0 are those not yet saved, so only values added in this
        /// session are dropped.
        /// </summary>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            IList<TimeSeriesValue> list = domainObjectOV.BusinessObject.Values.ToList();
            foreach (TimeSeriesValue x in list)
            {
                if (x.ID == 0)
                {
                    domainObjectOV.BusinessObject.Values.Remove(x);
                }
            }
            base.btnCancel_Click(sender, e);
        }

        /// <summary>
        /// Saving first gives a new series an identity before values are attached; the new value
        /// starts at DateTimeManager's PreviousFullMinute with value 0.
        /// </summary>
        private void btnAdd_KryptonButton_Click(object sender, EventArgs e)
        {
            if (!saveObject()) return;
            if (!timeSeriesValueKryptonDataGridView.Enabled) timeSeriesValueKryptonDataGridView.Enabled = true;
            TimeSeriesValue timeSeriesValue = new TimeSeriesValue(DateTimeManager.Instance.PreviousFullMinute, 0);
            domainObjectOV.BusinessObject.AddSeriesValue(timeSeriesValue);
            // The value goes both into the domain list and into the current binding list, which
            // is a copy of that domain list. Position then selects the last row, assuming the grid order
            // matches Values.
            timeSeriesValueBindingSource.Add(timeSeriesValue);
            timeSeriesValueBindingSource.Position = domainObjectOV.BusinessObject.Values.Count - 1;
            // Mono's binding source raises no CurrentChanged for the first value added, so Edit and Remove are set here.
            timeSeriesValueBindingSource_CurrentChanged(this, EventArgs.Empty);
        }

        private void btnEdit_KryptonButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Resources.DlgTimeSeriesAddOrEdit_btnEdit_KryptonButton_Click_1, Resources.DlgTimeSeriesAddOrEdit_btnEdit_KryptonButton_Click_Edit_values, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Each selected row's bound TimeSeriesValue is removed from the series through
        /// RemoveSeriesValues; the grid itself is refreshed afterwards.
        /// </summary>
        private void btnRemove_KryptonButton_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataGridViewRow row in timeSeriesValueKryptonDataGridView.SelectedRows)
            {
                domainObjectOV.BusinessObject.RemoveSeriesValues((TimeSeriesValue)row.DataBoundItem);
            }

            timeSeriesBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// The series is saved before DlgImportTimeSeries opens modally with the series, the scope
        /// and the application name; the bindings are reset afterwards so imported values appear.
        /// </summary>
        private void btnImport_KryptonButton_Click(object sender, EventArgs e)
        {
            if (!saveObject()) return;
            new DlgImportTimeSeries(domainObjectOV.BusinessObject, scope, ApplicationName.GetCalviNorApplicationName(app)).ShowDialog();
            timeSeriesBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Returns true when ValidateAndSaveObject gives an empty error string. On any other string
        /// the error is shown and DialogResult is set to None, so a click on OK leaves the dialog
        /// open; Add and Import simply stop.
        /// </summary>
        private bool saveObject()
        {
            domainObjectOV.BusinessObject.MonitoringStation = (MonitoringStation)monitoringStationKryptonComboBox.SelectedItem;
            if (domainObjectOV.BusinessObject.MonitoringStation == newMonitoringStation) domainObjectOV.BusinessObject.MonitoringStation = null;
            string error = domainObjectOV.ValidateAndSaveObject();
            if (error != string.Empty)
            {
                System.Windows.Forms.MessageBox.Show(error, Resources.DlgTimeSeriesAddOrEdit_saveObject_Invalid_Time_Series, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return false;
            }
            return true;
        }

        private void timeSeriesValueBindingSource_CurrentChanged_1(object sender, EventArgs e)
        {

        }
    }
}
