/*
 * A tool window that lets the user pick a monitoring station from the database and one of its time
 * series, choose a date range, and write the series values in that range to a file through
 * MOHIDTimeSeriesReader.WriteTimeSeries. ValidateWindow refuses to open the window when there are
 * no stations. Load binds the stations through a session that stays open until FormClosing. One
 * handler serves both binding sources: it refills the series list when the station changes, seeds
 * the date pickers, and enables the date and save groups. The save button filters and sorts the
 * values, warns about a range or coverage problem, and writes the file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Shared.DAL;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.UI.Extensions;
using MOHID.Studio.Configuration;
using MOHID.Studio.UI.Properties;

namespace MOHID.Studio.UI.Tools
{
    public class DlgCreateTimeSeriesFromDB : GenericMapToolWindow
    {
        /// <summary>
        /// Opened in Load and closed and set to null in FormClosing, so it is non-null only between
        /// those two events.
        /// </summary>
        private ISessionScope scope;
        /// <summary>
        /// Assigned in both ValidateWindow and Load; after Load it is the one bound to scope.
        /// </summary>
        private ISharedDAL sharedDAL;
        /// <summary>
        /// Filled only by ValidateWindow for its count check; the bound list comes from a separate
        /// GetAll call in Load.
        /// </summary>
        private IList<MonitoringStation> monitoringStations;

        /// <summary>
        /// Returns the resource message when GetAll yields zero stations, and an empty string for
        /// one or more stations.
        /// </summary>
        public override string ValidateWindow()
        {
            // A short-lived session used only to check that at least one station exists. Load
            // opens its own session and replaces sharedDAL.
            using (var nsScope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                sharedDAL = new SharedDAL(nsScope);
                monitoringStations = sharedDAL.MonitoringStation.GetAll();
            }

            // An empty string means the window is valid; otherwise the returned text is the
            // message shown.
            return monitoringStations.Count == 0 ? Resources.DlgCreateTimeSeriesFromDB_ValidateWindow_1 : "";
        }

        /// <summary>
        /// Owns the two binding sources created in InitializeComponent; Dispose releases it.
        /// </summary>
        private IContainer components = null;

        public DlgCreateTimeSeriesFromDB()
        {
            InitializeComponent();
        }

        void DlgCreateTimeSeriesFromDB_Load(object sender, System.EventArgs e)
        {
            // N2 formats with two decimals in the current culture, e.g. "0.00".
            double val = 0;
            kryptonTextBox1.Text = val.ToString("N2");

            // This session stays open for the window's lifetime. The stations bound here, their
            // TimeSeries and Values, are read later through it. FormClosing closes it.
            scope = BDManagerBaseClass.Instance.NewISessionScope();
            sharedDAL = new SharedDAL(scope);
            monitoringStationBindingSource.DataSource = sharedDAL.MonitoringStation.GetAll();

            monitoringStationBindingSource.CurrentChanged += monitoringStationBindingSource_CurrentChanged;
            // A change of series alone checks the groups again, keeping the station's list.
            timeSeriesBindingSource.CurrentChanged += monitoringStationBindingSource_CurrentChanged;
            // Called once by hand so the first station's series and date range fill the controls
            // without waiting for a selection change. The handler ignores its null arguments.
            monitoringStationBindingSource_CurrentChanged(null, null);
        }

        /// <summary>
        /// The sender tells the handler which source moved. A station change, or the manual call
        /// from Load with a null sender, replaces the series list with the station's TimeSeries. A
        /// series change skips that step, so only the pickers and groups update.
        /// </summary>
        void monitoringStationBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            // The date and save groups stay disabled unless the current series has a start instant
            // to seed the pickers.
            kryptonHeaderGroup2.Enabled = false;
            kryptonHeaderGroup3.Enabled = false;
            if (monitoringStationBindingSource.Current != null)
            {
                MonitoringStation ms = monitoringStationBindingSource.Current as MonitoringStation;
                if (sender != timeSeriesBindingSource)
                    timeSeriesBindingSource.DataSource = ms.TimeSeries;
                if (timeSeriesBindingSource.Current != null)
                {
                    TimeSeries ts = timeSeriesBindingSource.Current as TimeSeries;
                    if (ts.StartInstant != null && ts.StartInstant.HasValue)
                    {
                        // Both pickers come from the same series, so by default the range spans
                        // the whole series.
                        kryptonDateTimePickerStart.Value = ts.StartInstant.Value;
                        kryptonDateTimePickerEnd.Value = ts.EndInstant.Value;

                        kryptonHeaderGroup2.Enabled = true;
                        kryptonHeaderGroup3.Enabled = true;
                    }
                }
            }
            else
                timeSeriesBindingSource.Clear();
        }

        /// <summary>
        /// Closes the session from Load before the base handler runs, because the bound stations
        /// and their series were read through it.
        /// </summary>
        protected override void GenericMapToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The null check and reset make a second close, or a close before Load, skip the
            // session.
            if (scope != null)
            {
                scope.CloseSession();
                scope.Dispose();
                scope = null;
            }

            base.GenericMapToolWindow_FormClosing(sender, e);
        }

        /// <summary>
        /// Reads the current series, asks for a target path, selects its values between the two
        /// pickers, and writes them. Each exit before WriteTimeSeries leaves the window open.
        /// </summary>
        private void kryptonButton2_Click(object sender, System.EventArgs e)
        {
            TimeSeries ts = timeSeriesBindingSource.Current as TimeSeries;

            // Replaced inside the OK branch; cancelling the dialog writes nothing and shows no
            // message.
            IList<TimeSeriesValue> selectedPeriod = new List<TimeSeriesValue>();

            saveFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;
            // The dialog opens in the projects folder with the series name as the suggested file
            // name.
            saveFileDialog1.FileName = ts.Name;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Both ends of the range are inclusive. The sort by Instant is required for the
                // first/last coverage check below.
                selectedPeriod = ts.Values.Where(tsv => tsv.Instant >= kryptonDateTimePickerStart.Value && tsv.Instant <= kryptonDateTimePickerEnd.Value).OrderBy(tsv => tsv.Instant).ToList();

                // With no values in range, no file is written and the window stays open.
                if (selectedPeriod.Count == 0)
                {
                    MessageBox.Show(Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Time_series_has_no_data_for_the_selected_period_, Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The coverage warning is informational only: the file is still written with the
                // values that fall inside the range. Because selectedPeriod is sorted, its first
                // and last items are the earliest and latest instants.
                if (selectedPeriod[0].Instant > kryptonDateTimePickerStart.Value || selectedPeriod[selectedPeriod.Count - 1].Instant < kryptonDateTimePickerEnd.Value)
                {
                    MessageBox.Show(Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_1, Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // The series' ToString text is the name passed. The location goes through an as
                // cast to IPoint, so a non-point geometry is passed as null. The selected values
                // are passed in ascending Instant order.
                MOHIDTimeSeriesReader.WriteTimeSeries(ts.ToString(), ts.Location as IPoint, ts.Parameter, null, selectedPeriod, saveFileDialog1.FileName);

                // Answering No keeps the window open for another export.
                if (MessageBox.Show(Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_2, Resources.DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Time_Series,
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Close();
            }
        }

        /// <summary>
        /// Disposes only the designer container and then the base form; the database session is
        /// released earlier, in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCreateTimeSeriesFromDB));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.timeSeriesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.timeSeriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDateTimePickerEnd = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonDateTimePickerStart = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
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
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // kryptonSplitContainerBasePanel
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            resources.ApplyResources(this.kryptonPanelToolDescription, "kryptonPanelToolDescription");
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // kryptonPanelMain
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabHigh;
            // kryptonHeaderGroup1
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // kryptonHeaderGroup1.Panel
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeSeriesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            resources.ApplyResources(this.kryptonHeaderGroup1.ValuesPrimary, "kryptonHeaderGroup1.ValuesPrimary");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // timeSeriesKryptonComboBox
            resources.ApplyResources(this.timeSeriesKryptonComboBox, "timeSeriesKryptonComboBox");
            this.timeSeriesKryptonComboBox.DataSource = this.timeSeriesBindingSource;
            this.timeSeriesKryptonComboBox.DisplayMember = "Name";
            this.timeSeriesKryptonComboBox.DropDownWidth = 200;
            this.timeSeriesKryptonComboBox.Name = "timeSeriesKryptonComboBox";
            this.timeSeriesKryptonComboBox.ValueMember = "DefaultFileName";
            // timeSeriesBindingSource
            this.timeSeriesBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeries);
            // kryptonLabel4
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // kryptonLabel1
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // presistableLayerKryptonComboBox
            resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            this.presistableLayerKryptonComboBox.DataSource = this.monitoringStationBindingSource;
            this.presistableLayerKryptonComboBox.DisplayMember = "LabelProperty";
            this.presistableLayerKryptonComboBox.DropDownWidth = 234;
            this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            this.presistableLayerKryptonComboBox.ValueMember = "Geometry";
            // monitoringStationBindingSource
            this.monitoringStationBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonitoringStation);
            // kryptonHeaderGroup2
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.InitialStateCollapsed = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // kryptonHeaderGroup2.Panel
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePickerEnd);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePickerStart);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            resources.ApplyResources(this.kryptonHeaderGroup2.ValuesPrimary, "kryptonHeaderGroup2.ValuesPrimary");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // kryptonTextBox1
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // kryptonLabel5
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // kryptonDateTimePickerEnd
            resources.ApplyResources(this.kryptonDateTimePickerEnd, "kryptonDateTimePickerEnd");
            this.kryptonDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerEnd.Name = "kryptonDateTimePickerEnd";
            // kryptonDateTimePickerStart
            resources.ApplyResources(this.kryptonDateTimePickerStart, "kryptonDateTimePickerStart");
            this.kryptonDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerStart.Name = "kryptonDateTimePickerStart";
            // kryptonLabel6
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // kryptonLabel2
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // kryptonHeaderGroup3
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.InitialStateCollapsed = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // kryptonHeaderGroup3.Panel
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButton2);
            resources.ApplyResources(this.kryptonHeaderGroup3.ValuesPrimary, "kryptonHeaderGroup3.ValuesPrimary");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // kryptonButton2
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // saveFileDialog1
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // kryptonLabel3
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // DlgCreateTimeSeriesFromDB
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgCreateTimeSeriesFromDB";
            this.Load += new System.EventHandler(this.DlgCreateTimeSeriesFromDB_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        /// <summary>
        /// Feeds the station combo box, which shows LabelProperty. Its CurrentChanged is subscribed
        /// in Load, not in InitializeComponent.
        /// </summary>
        private BindingSource monitoringStationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox timeSeriesKryptonComboBox;
        /// <summary>
        /// Feeds the series combo box, which shows Name. Its DataSource is the current station's
        /// TimeSeries, set by the shared handler.
        /// </summary>
        private BindingSource timeSeriesBindingSource;
        /// <summary>
        /// The start and end pickers set the inclusive bounds used by the save button's filter and
        /// coverage check.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerStart;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerEnd;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
        private SaveFileDialog saveFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
    }
}
