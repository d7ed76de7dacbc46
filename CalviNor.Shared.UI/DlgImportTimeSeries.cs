/*
 * Imports values from a time series text file into one series through a small dialog. Browse fills
 * the path box, and Import reads the file into a station and picks its first non-empty series of
 * the same parameter. It then swaps the target's values inside that series' time span for the
 * imported ones. All outcomes, failures included, end in a message box and the dialog stays open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI.Properties;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.UI
{
    /// <summary>
    /// Imports a MOHID time series file into a series: the file's series of the same parameter
    /// replaces the series' values inside its time range. A series of a monitoring station takes
    /// only files of that station. The series is saved in the caller's scope, not committed.
    /// </summary>
    public class DlgImportTimeSeries : Form
    {
        /// <summary>
        /// The series that receives the values. It is changed in place.
        /// </summary>
        private readonly TimeSeries timeSeries;
        /// <summary>
        /// The caller's scope. It is used only to save the changed series.
        /// </summary>
        private readonly ISessionScope scope;
        private readonly KryptonTextBox kryptonTextBoxFile = new KryptonTextBox { Dock = DockStyle.Fill };
        private readonly KryptonButton kryptonButtonBrowse = new KryptonButton { Dock = DockStyle.Right, Text = "...", Width = 30 };
        /// <summary>
        /// The Import button.
        /// </summary>
        private readonly KryptonButton kryptonButton1 = new KryptonButton { Text = "Import" };
        private readonly KryptonButton kryptonButtonClose = new KryptonButton { Text = "Close", DialogResult = DialogResult.Cancel };

        public DlgImportTimeSeries(TimeSeries timeSeries, ISessionScope scope, string applicationName)
        {
            this.timeSeries = timeSeries;
            this.scope = scope;
            Text = applicationName + " - " + timeSeries.Name;
            ClientSize = new System.Drawing.Size(460, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var filePanel = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(4) };
            filePanel.Controls.AddRange(new Control[] { kryptonTextBoxFile, kryptonButtonBrowse });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // In a right-to-left flow the first control added sits rightmost, so Close is at the
            // right and Import to its left.
            buttons.Controls.AddRange(new Control[] { kryptonButtonClose, kryptonButton1 });
            Controls.AddRange(new Control[] { filePanel, buttons });
            CancelButton = kryptonButtonClose;
            kryptonButtonBrowse.Click += kryptonButtonBrowse_Click;
            kryptonButton1.Click += kryptonButton1_Click;
        }

        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Time series (*.srw;*.srh;*.srm;*.dat)|*.srw;*.srh;*.srm;*.dat|All files (*.*)|*.*" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    kryptonTextBoxFile.Text = dialog.FileName;
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // The path is checked first so that a missing file gives its own message rather than a
            // parse error.
            if (!File.Exists(kryptonTextBoxFile.Text))
            {
                MessageBox.Show(Resources.DlgImportTimeSeries_kryptonButton1_Click_File_not_found_, Resources.DlgImportTimeSeries_kryptonButton1_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                MonitoringStation station = TimeSeriesHandler.GetStationFromASCIIFile(kryptonTextBoxFile.Text);
                // The check applies only when the series belongs to a station. The match is by
                // name, and a series without a station accepts any file.
                if (timeSeries.MonitoringStation != null && station.Name != timeSeries.MonitoringStation.Name)
                {
                    MessageBox.Show(Resources.DlgImportTimeSeries_kryptonButton1_Click_Invalid_Monitoring_Station, Resources.DlgImportTimeSeries_kryptonButton1_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Series of the same parameter but without values are passed over. If the file has
                // none with values, nothing is changed.
                TimeSeries imported = station.TimeSeries.FirstOrDefault(t => t.ParameterName == timeSeries.ParameterName && t.Values.Count > 0);
                if (imported == null)
                {
                    MessageBox.Show(Resources.DlgImportTimeSeries_kryptonButton1_Click_No_Time_Series_found_on_file_, Resources.DlgImportTimeSeries_kryptonButton1_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DateTime start = imported.StartInstant.Value, end = imported.EndInstant.Value;
                // The matching values are copied to a list before removal, so the series' own
                // collection is not changed while it is enumerated. Both ends are inclusive.
                // Example: the target holds 1–10 Jan and the file holds 5–7 Jan, so 5, 6 and 7 Jan
                // are removed, 1–4 and 8–10 Jan stay, and the file's values are added.
                foreach (TimeSeriesValue value in timeSeries.Values.Where(v => v.Instant >= start && v.Instant <= end).ToList())
                    timeSeries.RemoveSeriesValues(value);
                timeSeries.AddSeriesValues(imported.Values.ToList());
                scope.SaveOrUpdate(timeSeries);
                MessageBox.Show(Resources.DlgImportTimeSeries_kryptonButton1_Click_Values_imported_with_success_, Resources.DlgImportTimeSeries_kryptonButton1_Click_Task_complete, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any exception from reading, replacing or saving ends here and is shown with its
                // message. Nothing is rethrown.
                MessageBox.Show(Resources.DlgImportTimeSeries_kryptonButton1_Click_ + ex.Message, Resources.DlgImportTimeSeries_kryptonButton1_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
