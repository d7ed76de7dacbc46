/*
 * Dockable window that computes risk rows linking selected vessels to geolocations and lists them
 * in a grid. The two query methods share one flow: they get vessel risks through
 * CoastalRiskHandler.GetVesselRisksFromMapWindow, then call DetermineRiskForGeoLocation, report
 * progress at fixed percentages and check the cancellation token between steps. Each returns the
 * items to highlight and gives the rows to show through an out parameter. SetValues binds a row
 * list to the grid and keeps it in _vesselGeoLocationRisks, which the CSV export reads. Closing
 * the window clears both the binding and that list.
 */
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace CalviNor.CoastalRisk.UI
{
    /// <summary>
    /// Window to show impact of Vessel Risk calculated against each GeoLocation in Map View Window
    /// </summary>
    public partial class VesselGeoLocationRiskImpactCollapsableWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region private fields

        /// <summary>
        /// Rows last given to SetValues. It is null before the first call and after closing, and
        /// then the export writes only the header line.
        /// </summary>
        IList<VesselGeoLocationRiskView> _vesselGeoLocationRisks;

        #endregion

        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public VesselGeoLocationRiskImpactCollapsableWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region DataGridView
        private void VesselGeoLocationRiskImpactCollapsableWindow_Load(object sender, EventArgs e)
        {
            // The Closing handler is attached only at run time and only in Load, so the cleanup
            // runs only for a window that has been loaded.
            if (!DesignMode)
            {
                this.Closing += new CancelEventHandler(VesselGeoLocationRiskImpactCollapsableWindow_Closing);
            }
        }

        private void VesselGeoLocationRiskImpactCollapsableWindow_Closing(object sender, CancelEventArgs e)
        {
            // The handler detaches itself and then drops the binding and the row list, so the
            // closed window no longer holds the data.
            this.Closing -= new System.ComponentModel.CancelEventHandler(VesselGeoLocationRiskImpactCollapsableWindow_Closing);

            vesselGeoLocationRiskViewBindingSource.DataSource = null;

            _vesselGeoLocationRisks = null;
        }

        #endregion

        #region methods

        /// <summary>
        /// Computes the risk of each selected vessel against a single geolocation. It returns the
        /// distinct vehicle positions found, and displayRiskList gets the first row for each of
        /// them. If cancelled before the calculation, both results are null. If cancelled after it,
        /// the method returns null but displayRiskList is an empty list.
        /// </summary>
        public IList<VehiclePosition> GetVesselsToHighlight(GeoLocationView geoLocationView, IList<VesselRiskView> vesselRiskSelectedOnTheMap, 
            IProgress<Tuple<int, string>> progress, CancellationToken cts, out IList<VesselGeoLocationRiskView> displayRiskList)
            {

            IList<VehiclePosition> vessels = vesselRiskSelectedOnTheMap.Select(v=>v.VehiclePosition).ToList();           
            progress.Report(new Tuple<int, string>(10, "Executing"));
            #region CONSUMING RISK ENGINE
            IList<VesselRisk> vesselRisks = CoastalRiskHandler.GetVesselRisksFromMapWindow(vesselRiskSelectedOnTheMap);
            progress.Report(new Tuple<int, string>(15, "Executing"));
            // DetermineRiskForGeoLocation takes a list, so the single geolocation is wrapped in
            // one.
            IList<GeoLocationView> geolocations = new List<GeoLocationView>();
            geolocations.Add(geoLocationView);

                   
            if (cts.IsCancellationRequested)
            {
                displayRiskList = null;
                return null;
            }
            IList<VesselGeoLocationRiskView> geolocationRisks = CoastalRiskHandler.DetermineRiskForGeoLocation(vessels, geolocations, vesselRisks, null, progress, cts);
            displayRiskList = new List<VesselGeoLocationRiskView>();

            if (cts.IsCancellationRequested)
            {
            // displayRiskList was already set to an empty list above, which satisfies the out
            // parameter here.
            return null;
            }
            progress.Report(new Tuple<int, string>(75, "Executing"));
            IList<VehiclePosition> vesselGeoLocationRiskVehiclePostion = new List<VehiclePosition>();
            // A null result from the handler leaves both the returned list and displayRiskList
            // empty.
            if (geolocationRisks != null)
            foreach (var v in geolocationRisks)
            {
                // Contains uses the VehiclePosition type's equality, so only the first row per
                // position is kept. For example, rows for positions A, A, B return [A, B], and
                // displayRiskList holds rows one and three.
                if (!(vesselGeoLocationRiskVehiclePostion.Contains(v.VehiclePosition)))
                {
                vesselGeoLocationRiskVehiclePostion.Add(v.VehiclePosition);
                displayRiskList.Add(v);
                }
            }

            #endregion
            return vesselGeoLocationRiskVehiclePostion;
        }


        /// <summary>
        /// Computes risk for all the given vessels, passing null in place of a geolocation list.
        /// Every resulting row is kept in displayRiskList, and the method returns one new
        /// GeoLocationView per distinct geolocation name.
        /// </summary>
        public IList<GeoLocationView> GetGeoLocationsToHighlight(IList<VesselRiskView> riskViews, IProgress<Tuple<int, string>> progress, CancellationToken cts,
            out IList<VesselGeoLocationRiskView> displayRiskList)
        {
            progress.Report(new Tuple<int, string>(15, "Executing"));
            IList<GeoLocationView> vesselRiskGeoLocationList = new List<GeoLocationView>();

            IList<VehiclePosition> vessels = riskViews.Select(v=>v.VehiclePosition).ToList();
            IList<VesselRisk> vesselRisks = CoastalRiskHandler.GetVesselRisksFromMapWindow(riskViews);
           
            if (cts.IsCancellationRequested)
            {
                displayRiskList = null;
                return null;
            }

            progress.Report(new Tuple<int, string>(17, "Executing"));
            displayRiskList = CoastalRiskHandler.DetermineRiskForGeoLocation(vessels, null, vesselRisks, null, progress, cts);
            // A null result is replaced by an empty list, so the loop below and the caller never
            // see null here.
            if (displayRiskList == null) displayRiskList = new List<VesselGeoLocationRiskView>();

            if (cts.IsCancellationRequested)
            {
                return null;
            }
            progress.Report(new Tuple<int, string>(82, "Executing"));
            foreach (var item in displayRiskList)
            {
                // Geolocations are matched by Name, not ID, so rows named X, X, Y give two views.
                // Each view is built from the first row's Geometry, ID and Name, with 0 and an
                // empty string for the other arguments.
                GeoLocationView geoLocationView =
                    vesselRiskGeoLocationList.Where(g => g.Name == item.GeoLocation.Name).FirstOrDefault();
                if (geoLocationView == null)
                    vesselRiskGeoLocationList.Add(new GeoLocationView(item.Geometry, 0, "", item.GeoLocation.ID, item.GeoLocation.Name));
            }

            if (cts.IsCancellationRequested)
            {
                return null;
            }
            progress.Report(new Tuple<int, string>(87, "Executing"));
            return vesselRiskGeoLocationList;
        }

        /// <summary>
        /// The list must not be null, because its Count is read for the heading, for example "12
        /// Lines". It is wrapped in a SortableBindingList so the grid can sort on its columns.
        /// </summary>
        public void SetValues(IList<VesselGeoLocationRiskView> vesselGeoLocationRisks)
        {
            _vesselGeoLocationRisks = vesselGeoLocationRisks;
            vesselGeoLocationRiskViewBindingSource.DataSource = new SortableBindingList<VesselGeoLocationRiskView>(_vesselGeoLocationRisks);
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = _vesselGeoLocationRisks.Count + " Lines";
            vesselGeoLocationRiskViewBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Only the binding is cleared. _vesselGeoLocationRisks and the heading count stay as they
        /// were, so the export still writes the previous rows.
        /// </summary>
        public void ClearDataGridView()
        {
            vesselGeoLocationRiskViewBindingSource.DataSource = null;
            this.vesselGeoLocationRiskViewBindingSource.ResetBindings(false);
        }
        #endregion

        /// <summary>
        /// Writes a semicolon-separated UTF-8 file. The header line holds the HeaderText of every
        /// grid column, and each data line holds the values of those columns' DataPropertyName
        /// properties, read by reflection from _vesselGeoLocationRisks. Every field, including the
        /// last one on a line, ends with a semicolon.
        /// </summary>
        private void buttonSpecHeaderGroupExportToExcel_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CSV Files|*.csv|All Files|*.*";

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The existing file is deleted first because FileMode.CreateNew fails when the
                // file exists. If the delete throws, a warning is shown and nothing is written.
                if (File.Exists(saveFileDialog1.FileName))
                {
                    try { File.Delete(saveFileDialog1.FileName); }
                    catch (Exception) { MessageBox.Show("Unable to save file\n.Please check if file is in use.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                }
                using (FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.CreateNew, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.AutoFlush = true;
                    var dataPropertyNames = new List<string>();

                    foreach (DataGridViewColumn c in kryptonDataGridViewVesselGeoLocationRisks.Columns)
                    {
                        sw.Write(c.HeaderText + ";");
                        dataPropertyNames.Add(c.DataPropertyName);
                    }
                    sw.WriteLine();

                    if (_vesselGeoLocationRisks != null)
                    foreach (var row in _vesselGeoLocationRisks)
                    {
                        foreach (var dataPropertyName in dataPropertyNames)
                        {
                            var dataProperty = row.GetType().GetProperty(dataPropertyName);
                            var value = dataProperty.GetValue(row, null);
                            // Values use ToString rather than the grid's cell formats such as N2
                            // or the date pattern, so numbers are written unrounded and null
                            // becomes an empty field.
                            var str = value == null ? string.Empty : value.ToString();
                            sw.Write(str + ";");
                        }
                        sw.WriteLine();
                    }
                    sw.Close();
                }
            }
            // Tries to open the file with its associated program. Any failure is only logged.
            try
            {
                System.Diagnostics.Process.Start(saveFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                var log = LogManager.GetLogger(typeof(VesselGeoLocationRiskImpactCollapsableWindow));
                log.Error("Error opening the file: " + saveFileDialog1.FileName, ex);
            }
        }

        /// <summary>
        /// Copies the visible, named columns into a DataTable, using the grid column's Name as the
        /// column name, its HeaderText as the caption and its ValueType as the type. Rows are then
        /// copied cell by cell by column name. It returns null when the grid has no columns, when
        /// no column qualifies, or when any step throws.
        /// </summary>
        public DataTable convertDataGridViewIntoDataTable(DataGridView dgv)
        {
            try
            {
                if (dgv.ColumnCount == 0) return null;
                DataTable dt = new DataTable();
                foreach (DataGridViewColumn column in dgv.Columns)
                {
                    if (column.Visible == false) continue;

                    if (column.Name == string.Empty)
                    {

                        continue;
                    }
                    dt.Columns.Add(column.Name, column.ValueType);
                    dt.Columns[column.Name].Caption = column.HeaderText;
                }
                if (dt.Columns.Count == 0) return null;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    DataRow dRow = dt.NewRow();
                    foreach (DataColumn column in dt.Columns)
                    {
                        dRow[column.ColumnName] = row.Cells[column.ColumnName].Value;
                    }
                    dt.Rows.Add(dRow);
                }
                return dt;
            }
            catch
            {
                return null;
            }
        }
    }
}
