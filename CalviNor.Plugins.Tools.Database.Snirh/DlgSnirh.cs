/*
 * Loads the station and parameter lists from files and shows the stations as a map layer, filtered
 * by two check boxes. The user picks stations by querying that layer, which adds them to a grid,
 * and picks parameters in a second grid. A background worker then downloads a time series for each
 * station and parameter pair and saves the results through one database session. DlgSnirh_Load
 * must run first, because checkedChanged and stationSymbolProvider rely on snirhLayer and
 * inagMSfromFile. The bw field doubles as the busy flag that stops the form from closing
 * mid-download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.GIS.LayerManager;
using MOHID.Studio.UI.Tools;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using CalviNor.Plugins.Tools.Database.Snirh.Properties;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Shared.DAL;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Point = NetTopologySuite.Geometries.Point;

namespace CalviNor.Plugins.Tools.Database.Snirh
{
    public partial class DlgSnirh : GenericMapToolWindow
    {
        /// <summary>
        /// Full station list read once at load; map feature rows are mapped back to these entries
        /// by comparing InagID.ToString() with the row's third item.
        /// </summary>
        private IList<InagMonitoringStation> inagMSfromFile;
        private IList<InagParameter> inagParameters;

        /// <summary>
        /// Stations shown in the grid; every add and remove updates both this list and
        /// inagMonitoringStationBindingSource, so the two stay in step.
        /// </summary>
        private IList<InagMonitoringStation> selectedStations = new List<InagMonitoringStation>();
        private IList<InagParameter> selectedParameters = new List<InagParameter>();

        /// <summary>
        /// Built at load and inserted as the top map layer, removed again when the form closes;
        /// checkedChanged rebuilds the geometries of its provider in place.
        /// </summary>
        private PresistableLayer snirhLayer;

        /// <summary>
        /// Non-null only while a download runs: it is created on the Download click and reset to
        /// null on completion, and DlgSnirh_FormClosing reads it to refuse closing.
        /// </summary>
        private BackgroundWorker bw;

        public DlgSnirh()
        {
            InitializeComponent();
        }
        
        private void DlgSnirh_Load(object sender, EventArgs e)
        {
            endDateKryptonDateTimePicker.Value = DateTime.Today.Date;
            // The default range is the month before today; AddMonths clamps the day when the
            // previous month is shorter.
            startDateKryptonDateTimePicker.Value = endDateKryptonDateTimePicker.Value.AddMonths(-1);


            inagMSfromFile = INAGImportFiles.LoadInagMonitoringStationFromFile();
            inagParameters = INAGImportFiles.LoadInagParametersFromFile();

            var namedGeometryCollection = new NamedGeometryCollection();

            // Each station becomes a point at (Longitude, Latitude) keyed by its InagID string,
            // which is what the query and symbol lookups later match on.
            foreach (var inagMonitoringStation in inagMSfromFile)
                namedGeometryCollection.AddNamedGeometry(
                    new NamedGeometry(inagMonitoringStation.Name,
                        new Point(inagMonitoringStation.Longitude, inagMonitoringStation.Latitude),
                        Convert.ToString(inagMonitoringStation.InagID)));

            namedGeometryCollection.Proj4String = LayerManager.WGS84_Proj4String;

            // CustomTheme calls stationSymbolProvider for each feature to pick its marker.
            var layer = new VectorLayer("SNIRH")
            {
                DataSource = new NamedGeometryProvider(namedGeometryCollection),
                Theme = new CustomTheme(stationSymbolProvider)
            };

            snirhLayer = new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, layer)
            {
                ProjectionInfoString = namedGeometryCollection.Proj4String
            };

            LayerManager.InsertTopLayer(snirhLayer, true);

            // Both check boxes start checked, so this rebuild keeps the full station set, but it
            // keeps the layer in step with the check box state from the start.
            checkedChanged();

            MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
            // Called once by hand before subscribing, so the Remove buttons start disabled while
            // the selection list is still empty.
            inagMonitoringStationBindingSource_CurrentChanged(null, null);
            inagMonitoringStationBindingSource.CurrentChanged += inagMonitoringStationBindingSource_CurrentChanged;
            inagMonitoringStationBindingSource.DataSource = new SortableBindingList<InagMonitoringStation>(selectedStations);
            inagParameterBindingSource.DataSource=new SortableBindingList<InagParameter>(inagParameters);
        }
        
        private void inagMonitoringStationBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Both buttons depend on there being a current row, so they turn off as soon as the
            // grid becomes empty.
            kryptonButtonRemove.Enabled = inagMonitoringStationBindingSource.Current != null;
            kryptonButtonRemoveAll.Enabled = inagMonitoringStationBindingSource.Current != null;
        }

        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow selectedRow in kryptonDataGridViewInagMonitoringStations.SelectedRows)
            {
                var inagms = selectedRow.DataBoundItem as InagMonitoringStation;
                selectedStations.Remove(inagms);
                inagMonitoringStationBindingSource.Remove(inagms);
            }
        }

        private void kryptonButtonRemoveAll_Click(object sender, EventArgs e)
        {
            // Rebinding to a fresh wrapper over the now-empty list clears the grid in one step.
            selectedStations.Clear();
            inagMonitoringStationBindingSource.DataSource = new SortableBindingList<InagMonitoringStation>(selectedStations);
        }

        /// <summary>
        /// Each feature returned by the map query is looked up by its ID string; stations already
        /// in the list are skipped, so querying the same point twice adds it once. Restoring
        /// previousTool afterwards fires ActiveToolChanged, which unchecks the Select on map
        /// button.
        /// </summary>
        protected override void MapBox_MapQueried(SharpMap.Data.FeatureDataTable data)
        {
            InagMonitoringStation ims;
            foreach (SharpMap.Data.FeatureDataRow row in data.Rows)
            {
                ims = inagMSfromFile.Where(ms =>
                    ms.InagID.ToString() == (string)row.ItemArray[2]).SingleOrDefault();

                if (selectedStations.Contains(ims))
                    continue;

                selectedStations.Add(ims);
                inagMonitoringStationBindingSource.Add(ims);
            }
            MapBox.ActiveTool = previousTool;
        }

        private void MapBox_ActiveToolChanged(SharpMap.Forms.MapBox.Tools tool)
        {
            // Keeps the toggle button in step when the active tool is changed from anywhere else,
            // not just from this dialog.
            kryptonCheckButtonSelectOnMap.Checked = MapBox.ActiveTool == SharpMap.Forms.MapBox.Tools.QueryFeatures;
        }

        private VectorStyle stationSymbolProvider(SharpMap.Data.FeatureDataRow row)
        {
            var style = new VectorStyle();

            var inagms = inagMSfromFile
                .Where(ms =>
                    ms.InagID.ToString() == (string) row.ItemArray[2]).SingleOrDefault();

            // Hidro stations get a blue marker, QualityStationWithMeteo stations a yellow one, and
            // every other type a grey one; the offset is zero in all three cases.
            if (inagms.StationType == MonitoringStation.MonitoringStationTypes.Hidro)
            {
                style.SymbolOffset = new PointF(0f, 0f);
                style.Symbol = Resources.BlueMarker;
            }
            else if (inagms.StationType == MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo)
            {
                style.SymbolOffset = new PointF(0f, 0f);
                style.Symbol = Resources.YellowMarker;
            }
            else
            {
                style.SymbolOffset = new PointF(0f, 0f);
                style.Symbol = Resources.MarkerGrey;
            }

            return style;
        }

        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // The current tool is saved so that MapBox_MapQueried or unchecking the button can
                // restore it; the query targets snirhLayer only, with a grow factor of 20.
                previousTool = MapBox.ActiveTool;
                MapBox.QueryGrowFactor = 20;
                MapControl.SetQueryLayer(snirhLayer);
                MapBox.ActiveTool = SharpMap.Forms.MapBox.Tools.QueryFeatures;
            }
            else
                MapBox.ActiveTool = previousTool;
        }

        private void kryptonButtonDownload_Click(object sender, EventArgs e)
        {
            // The button is disabled at once to block a second click; the early return turns it
            // back on when no station is listed or no parameter row is selected.
            kryptonButtonDownload.Enabled = false;

            if (selectedStations.Count == 0 || kryptonDataGridViewInagParameters.SelectedRows.Count == 0)
            {
                kryptonButtonDownload.Enabled = true;
                return;
            }

            progressBarForTools.Style = ProgressBarStyle.Marquee;
            progressBarForTools.Value = 0;

            progressBarForTools.Visible = true;

            // Because bw_RunWorkerCompleted sets bw to null, a new worker with fresh handlers is
            // created on every run.
            if (bw == null)
            {
                bw = new BackgroundWorker();
                bw.DoWork += bw_DoWork;
                bw.WorkerReportsProgress = true;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            }

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. Grid selections are read, and the station list copied, inside
        /// Invoke on the UI thread, so later edits in the dialog do not change this run.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            IList<InagMonitoringStation> stations = null;
            Invoke((MethodInvoker)delegate
            {
                selectedParameters.Clear();

                foreach (DataGridViewRow selectedRow in kryptonDataGridViewInagParameters.SelectedRows)
                {
                    var inagParameter = selectedRow.DataBoundItem as InagParameter;
                    selectedParameters.Add(inagParameter);
                }

                stations = selectedStations.ToList();
            });

            IList<TimeSeries> timeSerieses = new List<TimeSeries>();

            // One download per pair: 3 stations and 2 parameters give 6 calls. Null or empty
            // series are dropped.
            foreach (var station in stations)
            {
                foreach (var paramater in selectedParameters)
                {
                    var ts = downloadTimeSeries(station, paramater);

                    if (ts == null || ts.Values.Count == 0)
                        continue;

                    ts.MonitoringStation = station;
                    ts.Parameter = new Parameter(paramater.InagName);
                    timeSerieses.Add(ts);
                }
            }

            //time series save to database
            using (var session = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                var sharedDao = new SharedDAL(session);
                // Existing stations are loaded once; new ones are saved and added to this list, so
                // later series for the same station name reuse that record instead of saving it
                // again.
                var ms = sharedDao.MonitoringStation.GetAll();

                foreach (var ts in timeSerieses)
                    try
                    {
                        var monitoringStation = ms.Where(m => m.Name == ts.MonitoringStationName).SingleOrDefault();

                        if (monitoringStation == null)
                        {
                            monitoringStation = ts.MonitoringStation;

                            session.Save(monitoringStation);
                            ms.Add(monitoringStation);
                        }

                        ParameterManager.Instance.GetByName(ts.ParameterName);

                        TimeSeriesHandler.BestTimeSeriesToDataBase(session, monitoringStation, ts);

                        // Each series is committed on its own, and a failure shows a message and
                        // moves on to the next series, so the series that saved stay stored.
                        session.CommitWithoutClose();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Resources.DlgSnirh_bw_DoWork_Failed_to_save_in_database, Resources.DlgSnirh_bw_DoWork_Error,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first so the form may close again; e.Error carries any exception that
            // escaped bw_DoWork, such as a download failure.
            bw = null;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, Resources.DlgSnirh_bw_DoWork_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            kryptonButtonDownload.Enabled = true;
            progressBarForTools.Visible = false;
            progressBarForTools.Value = 0;
        }


        private TimeSeries downloadTimeSeries(InagMonitoringStation inagStation, InagParameter inagParameter)
        {
            double factor = 0, offset = 0;
            DateTime startDate = DateTime.MinValue, endDate = DateTime.MinValue;
            Invoke((MethodInvoker)delegate
            {
                factor = Convert.ToDouble(kryptonTextBoxFactor.Text);
                offset = Convert.ToDouble(kryptonTextBoxOffSet.Text);
                startDate = startDateKryptonDateTimePicker.Value;
                endDate = endDateKryptonDateTimePicker.Value;
            });

            return INAGDownloader.DownloadTimeSeries(inagStation, inagParameter, startDate,
                endDate, factor, offset);
        }

        /// <summary>
        /// Closing is cancelled while a download runs; otherwise the station layer is taken off the
        /// map.
        /// </summary>
        private void DlgSnirh_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bw != null)
            {
                e.Cancel = true;
                MessageBox.Show(Resources.DlgSnirh_DlgSnirh_FormClosing_This_tool_can_not_be_closed_,
                    Resources.DlgSnirh_DlgSnirh_FormClosing_Work_in_progress, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                LayerManager.RemoveLayer(
                    snirhLayer, true, true);
            }
        }

        private void kryptonTextBoxFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = isNumberFormat(e);
        }

        private void kryptonTextBoxOffSet_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = isNumberFormat(e);
        }

        /// <summary>
        /// Returns true, meaning the key is swallowed, for anything other than a digit, a control
        /// key, the culture's decimal separator or its negative sign. With a comma separator, ','
        /// is accepted and '.' is rejected. Position and repetition are not checked, so text such
        /// as "1,,2" can still be typed.
        /// </summary>
        private bool isNumberFormat(KeyPressEventArgs e)
        {
            var numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;

            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar)
             && e.KeyChar.ToString().Equals(decimalSeparator) == false
             && e.KeyChar.ToString().Equals(negativeSign) == false
             && e.KeyChar != (char)8)
            {
                return true;
            }

            return false;
        }

        private void kryptonTextBoxFactor_Leave(object sender, EventArgs e)
        {
            double retrn = 0;
            if (double.TryParse(kryptonTextBoxFactor.Text, out retrn) == false)
            {
                kryptonTextBoxFactor.Text = "1";
            }
        }

        /// <summary>
        /// Unparseable text is reset to "0" when focus leaves.
        /// </summary>
        private void kryptonTextBoxOffSet_Leave(object sender, EventArgs e)
        {
            double retrn = 0;
            if (double.TryParse(kryptonTextBoxOffSet.Text, out retrn) == false)
            {
                kryptonTextBoxOffSet.Text = "0";
            }
        }

        private void kryptonCheckBoxHydrologicalStation_CheckedChanged(object sender, EventArgs e)
        {
            checkedChanged();
        }

        private void kryptonCheckBoxMeteorologicalStation_CheckedChanged(object sender, EventArgs e)
        {
            checkedChanged();
        }

        /// <summary>
        /// Clears the layer's geometries and refills them from inagMSfromFile: both boxes checked
        /// gives every station, including types neither filter selects alone; one box gives only
        /// Hidro or only QualityStationWithMeteo stations; neither box leaves the layer empty.
        /// ForceRefresh then redraws the map.
        /// </summary>
        private void checkedChanged()
        {
            var ngp = (NamedGeometryProvider)((VectorLayer)snirhLayer.Layer).DataSource;
            ngp.NamedGeometryCollection.NamedGeometries.Clear();

            if (kryptonCheckBoxHydrologicalStation.Checked && kryptonCheckBoxMeteorologicalStation.Checked)
            {
                foreach (var inagMonitoringStation in inagMSfromFile)
                    ngp.NamedGeometryCollection.AddNamedGeometry(
                        new NamedGeometry(inagMonitoringStation.Name,
                            new Point(inagMonitoringStation.Longitude, inagMonitoringStation.Latitude),
                            inagMonitoringStation.InagID.ToString()));

            }
            else if (kryptonCheckBoxHydrologicalStation.Checked)
            {
                var hydorlogicalStation =
                    inagMSfromFile.Where(ms => ms.StationType == MonitoringStation.MonitoringStationTypes.Hidro).ToList();

                foreach (var inagMonitoringStation in hydorlogicalStation)
                    ngp.NamedGeometryCollection.AddNamedGeometry(
                        new NamedGeometry(inagMonitoringStation.Name,
                            new Point(inagMonitoringStation.Longitude, inagMonitoringStation.Latitude),
                            inagMonitoringStation.InagID.ToString()));
            }
            else if (kryptonCheckBoxMeteorologicalStation.Checked)
            {
                var qualimetricStation =
                    inagMSfromFile.Where(ms => ms.StationType == MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo).ToList();

                foreach (var inagMonitoringStation in qualimetricStation)
                    ngp.NamedGeometryCollection.AddNamedGeometry(
                        new NamedGeometry(inagMonitoringStation.Name,
                            new Point(inagMonitoringStation.Longitude, inagMonitoringStation.Latitude),
                            inagMonitoringStation.InagID.ToString()));
            }

            LayerManager.ForceRefresh();
        }
    }
}
