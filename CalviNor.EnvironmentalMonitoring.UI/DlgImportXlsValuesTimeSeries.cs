/*
 * Implements a dialog that imports time-series values from a spreadsheet file chosen by the user.
 * Browse resets the form and then parses the file through OpenXMLHandler into the listView field,
 * which the read-only grid and count label show. Import asks for confirmation and checks, through
 * EnvironmentalMonitoringHandler, whether values exist for the selected parameter, station and
 * series type, asking again before replacing them. It then saves and resets the form. Load must
 * fill the three selection lists first, because the check and the save read their current items.
 */
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    public class DlgImportXlsValuesTimeSeries : GenericForm
    {
        /// <summary>
        /// Holds the rows from the last parsed file. parseXlsFile and clearForm replace it, and the
        /// save and close handlers read it. A non-zero Count is what marks values as loaded but not
        /// yet imported.
        /// </summary>
        IList<TimeSeriesImportedFromXLSView> listView = new List<TimeSeriesImportedFromXLSView>();

        public DlgImportXlsValuesTimeSeries()
        {
            // Builds the controls and wires the Load, Browse and Import handlers, all of which are
            // attached inside InitializeComponent.
            InitializeComponent();
            // This dialog saves through its own Import button, so the inherited OK/Cancel buttons
            // are hidden.
            ShowBtnOkCancel = false;
        }

        /// <summary>
        /// Replaces the designer's typeof placeholders with real lists. The combo boxes then offer
        /// actual items, and the binding sources' Current values become the targets of the import.
        /// </summary>
        private void DlgImportXlsTimeSeriesValues_Load(object sender, EventArgs e)
        {
            // The DAL is built on the form's scope, which is the same scope later passed to the
            // check and save calls.
            SharedDAL sharedDal = new SharedDAL(scope);
            // Parameters are sorted by display name and stations by name, matching the
            // DisplayMember each combo box uses.
            parameterBindingSource.DataSource = sharedDal.Parameter.GetSortByDisplayName();
            monitoringStationBindingSource.DataSource = sharedDal.MonitoringStation.GetSortByName();
            // The type list holds KeyValuePair entries; the save code casts Current to
            // KeyValuePair<TimeSeriesTypes, String> and maps its Value back, so the two must stay
            // in step.
            timeSeries_TimeSeriesTypesBindingSource.DataSource = TimeSeries.GetAllTypesValues();
            // Shows the text of each type pair instead of the pair's default string.
            timeSeries_TimeSeriesTypesKryptonComboBox.DisplayMember = "Value";
        }

        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            // Resets the preview before the dialog opens, so cancelling the file dialog leaves an
            // empty form with import disabled.
            clearForm(true);

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kryptonTextBoxFileToImport.Text = openFileDialog1.FileName;

                // Checks the chosen path again before parsing; a missing file ends with an error
                // message and no rows loaded.
                if (!File.Exists(kryptonTextBoxFileToImport.Text))
                {
                    MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_kryptonButtonBrowse_Click_1, Properties.Resources.DlgImportXlsValuesTimeSeries_kryptonButtonBrowse_Click_File_not_found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Also empties the path just written into the text box, so after the error no
                    // file appears selected.
                    clearForm(true);
                    kryptonButtonImport.Enabled = false;
                }
                else
                {
                    parseXlsFile();
                }
            }
        }

        /// <summary>
        /// The path is read from the read-only text box, so this relies on Browse having written it
        /// there. There are three outcomes: null gives an error and an empty list, an empty list
        /// gives a notice with a count of 0 and Import still disabled, and rows bind the grid and
        /// enable Import. For example, a file with 3 value rows shows "3" and allows importing.
        /// </summary>
        private void parseXlsFile()
        {
            OpenXMLHandler openXmlHandler = new OpenXMLHandler();

            listView = openXmlHandler.LoadFromXLSTimeSeriesValues(kryptonTextBoxFileToImport.Text);

            // Null from the loader is treated as a read failure, distinct from an empty list,
            // which means the file held no values.
            if (listView == null)
            {
                MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_parseXlsFile_1, Properties.Resources.DlgImportXlsValuesTimeSeries_parseXlsFile_File_reading_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Replacing null with an empty list keeps the later Count checks in the save and
                // close handlers working after a read failure.
                listView = new List<TimeSeriesImportedFromXLSView>();
            }
            else
            {
                if (listView.Count != 0)
                {
                    // The grid binds to the same list object that the save later sends, so what is
                    // shown is exactly what is imported.
                    timeSeriesImportedFromXLSViewBindingSource.DataSource = listView;
                    kryptonButtonImport.Enabled = true;
                    timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = true;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_parseXlsFile_2, Properties.Resources.DlgImportXlsValuesTimeSeries_parseXlsFile_File_empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                kryptonLabelValues.Visible = true;
                kryptonLabelValuesFound.Visible = true;
                // The counter is updated for both an empty and a filled list; only a read failure
                // leaves it as clearForm set it.
                kryptonLabelValuesFound.Text = listView.Count.ToString();
            }
        }

        /// <summary>
        /// The same save routine also runs from the close confirmation in btnOK_Click.
        /// </summary>
        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            saveValuesinDataGridView();
        }

        /// <summary>
        /// Order of steps: confirm, check for existing values, optionally confirm the replacement,
        /// save, then reset the form. Answering No or Cancel at the first prompt leaves the parsed
        /// rows loaded, so the user can still import them later.
        /// </summary>
        private void saveValuesinDataGridView()
        {
            // Uses a logger named after this dialog type for the replacement notice, the inserted
            // count and save errors.
            ILog log = LogManager.GetLogger(typeof(DlgImportXlsValuesTimeSeries));

            // Guards against importing with nothing parsed; no prompt is shown when the list is
            // empty.
            if (listView.Count > 0)
            {
                // Only Yes continues. Both No and Cancel return without clearing the form.
                if (MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Do_you_want_to_import_these_values_, Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Import_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // A true result from the check is treated as "values already exist for this
                    // parameter, station and type", so the user must confirm replacing them before
                    // the save runs.
                    if (EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, listView, (Parameter)parameterBindingSource.Current, (MonitoringStation)monitoringStationBindingSource.Current, TimeSeries.GetTypesValue(((KeyValuePair<TimeSeries.TimeSeriesTypes, String>)timeSeries_TimeSeriesTypesBindingSource.Current).Value)))
                    {
                        if (MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_1, Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Update_Time_Series_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            // DialogResult.None keeps the form open when this runs from
                            // btnOK_Click, so declining the replacement does not close the dialog.
                            DialogResult = DialogResult.None;
                            log.Info("Values to replace in database");
                            return;
                        }
                    }

                    // Exceptions from the save are logged together with the exception object and
                    // shown as a general error message. The form is reset afterwards anyway, so
                    // retrying means browsing to the file again.
                    try
                    {
                        // The parameter, station and series type are read again from the binding
                        // sources here, so they must match what was passed to the check above.
                        EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, listView, (Parameter)parameterBindingSource.Current, (MonitoringStation)monitoringStationBindingSource.Current, TimeSeries.GetTypesValue(((KeyValuePair<TimeSeries.TimeSeriesTypes, String>)timeSeries_TimeSeriesTypesBindingSource.Current).Value));
                        // Logs the count of values sent for saving, not a count returned by the
                        // database.
                        log.Info("Inserted " + listView.Count.ToString() + " values in database");
                        // Shown only when the save call returned without throwing.
                        MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Import_complete_, Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Task_complete, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        log.Error(Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Error_on_importing_values_to_database_, ex);
                        MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Error_on_importing_values_to_database_, Properties.Resources.DlgImportXlsValuesTimeSeries_saveValuesinDataGridView_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //Clear form after import
                    clearForm(true);
                }
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // When the user closes with parsed values still loaded, Yes saves them first, No
            // closes without saving, and Cancel keeps the form open.
            if (listView.Count != 0)
            {
                DialogResult dialogResult = MessageBox.Show(Properties.Resources.DlgImportXlsValuesTimeSeries_btnOK_Click_1, Properties.Resources.DlgImportXlsValuesTimeSeries_btnOK_Click_Close_form, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                // Yes goes through the full save routine, so the user still sees its own import
                // prompt and, if needed, the replacement prompt.
                if (dialogResult == DialogResult.Yes)
                {
                    saveValuesinDataGridView();
                }

                if (dialogResult == DialogResult.Cancel)
                {
                    // Keeps the dialog open and leaves the loaded rows untouched.
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // Reached on Yes and No alike; on Yes the close happens even if the save was declined
            // at the replacement prompt, unless saveValuesinDataGridView reset DialogResult.
            base.btnOK_Click(sender, e);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting the list to null means any later handler that reads listView.Count on this
            // instance would throw; only the base cancel behaviour runs after this.
            listView = null;
            base.btnCancel_Click(sender, e);
        }

        /// <summary>
        /// With clear set to false the file path is kept and only the preview, import button and
        /// counter are reset.
        /// </summary>
        private void clearForm(bool clear)
        {
            if (clear)
            {
                kryptonTextBoxFileToImport.Text = "";
            }

            kryptonButtonImport.Enabled = false;
            // Detaches the grid before the list is replaced, so the grid no longer shows the old
            // rows.
            this.timeSeriesImportedFromXLSViewBindingSource.DataSource = null;
            // A fresh empty list drops Count to 0, so closing afterwards asks no question and
            // Import has nothing to send.
            listView = new List<TimeSeriesImportedFromXLSView>();
            timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = false;
            kryptonLabelValues.Visible = true;
            kryptonLabelValuesFound.Visible = true;
            // Mirrors the empty list, the same way parseXlsFile writes listView.Count into this
            // label.
            kryptonLabelValuesFound.Text = "0";
        }

        /// <summary>
        /// Disposes the designer container, which owns the four binding sources created with it in
        /// InitializeComponent.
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
        /// Container passed to each BindingSource constructor, so that they are disposed together
        /// with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private KryptonSplitContainer kryptonSplitContainer1;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonButton kryptonButtonImport;
        private KryptonLabel kryptonLabel3;
        private KryptonButton kryptonButtonBrowse;
        private KryptonTextBox kryptonTextBoxFileToImport;
        private KryptonDataGridView timeSeriesImportedFromXLSViewKryptonDataGridView;
        private System.Windows.Forms.BindingSource timeSeriesImportedFromXLSViewBindingSource;
        private KryptonLabel kryptonLabel5;
        private KryptonComboBox parameterKryptonComboBox;
        private System.Windows.Forms.BindingSource parameterBindingSource;
        private KryptonLabel kryptonLabel4;
        private KryptonComboBox monitoringStationKryptonComboBox;
        private System.Windows.Forms.BindingSource monitoringStationBindingSource;
        private System.Windows.Forms.BindingSource timeSeries_TimeSeriesTypesBindingSource;
        private OpenFileDialog openFileDialog1;
        private KryptonComboBox timeSeries_TimeSeriesTypesKryptonComboBox;
        private KryptonLabel kryptonLabel6;
        /// <summary>
        /// Bound to the rows' Date property and formatted as year-month-day with 24-hour time, down
        /// to seconds.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        /// <summary>
        /// Bound to the rows' ValueFiltered property. Like the date column it is read-only, because
        /// the grid is only a preview.
        /// </summary>
        private DataGridViewTextBoxColumn ValueFiltered;
        /// <summary>
        /// Shows listView.Count as text. It is set to "0" by clearForm and to the parsed count by
        /// parseXlsFile.
        /// </summary>
        private KryptonLabel kryptonLabelValuesFound;
        /// <summary>
        /// Caption for the count label. Both clearForm and parseXlsFile make it visible together
        /// with the count.
        /// </summary>
        private KryptonLabel kryptonLabelValues;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportXlsValuesTimeSeries));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.timeSeries_TimeSeriesTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.timeSeries_TimeSeriesTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.parameterKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.parameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.monitoringStationKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBoxFileToImport = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabelValuesFound = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelValues = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.timeSeriesImportedFromXLSViewKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueFiltered = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesImportedFromXLSViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButtonImport = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeSeries_TimeSeriesTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.parameterKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.monitoringStationKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonBrowse);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxFileToImport);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // timeSeries_TimeSeriesTypesKryptonComboBox
            // 
            this.timeSeries_TimeSeriesTypesKryptonComboBox.DataSource = this.timeSeries_TimeSeriesTypesBindingSource;
            this.timeSeries_TimeSeriesTypesKryptonComboBox.DropDownWidth = 198;
            resources.ApplyResources(this.timeSeries_TimeSeriesTypesKryptonComboBox, "timeSeries_TimeSeriesTypesKryptonComboBox");
            this.timeSeries_TimeSeriesTypesKryptonComboBox.Name = "timeSeries_TimeSeriesTypesKryptonComboBox";
            this.timeSeries_TimeSeriesTypesBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeries.TimeSeriesTypes);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // parameterKryptonComboBox
            // 
            this.parameterKryptonComboBox.DataSource = this.parameterBindingSource;
            this.parameterKryptonComboBox.DisplayMember = "DisplayName";
            this.parameterKryptonComboBox.DropDownWidth = 270;
            resources.ApplyResources(this.parameterKryptonComboBox, "parameterKryptonComboBox");
            this.parameterKryptonComboBox.Name = "parameterKryptonComboBox";
            this.parameterKryptonComboBox.ValueMember = "ID";
            this.parameterBindingSource.DataSource = typeof(CalviNor.Shared.Domain.Parameter);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // monitoringStationKryptonComboBox
            // 
            this.monitoringStationKryptonComboBox.DataSource = this.monitoringStationBindingSource;
            this.monitoringStationKryptonComboBox.DisplayMember = "Name";
            this.monitoringStationKryptonComboBox.DropDownWidth = 270;
            resources.ApplyResources(this.monitoringStationKryptonComboBox, "monitoringStationKryptonComboBox");
            this.monitoringStationKryptonComboBox.Name = "monitoringStationKryptonComboBox";
            this.monitoringStationKryptonComboBox.ValueMember = "ID";
            this.monitoringStationBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonitoringStation);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonButtonBrowse
            // 
            resources.ApplyResources(this.kryptonButtonBrowse, "kryptonButtonBrowse");
            this.kryptonButtonBrowse.Name = "kryptonButtonBrowse";
            this.kryptonButtonBrowse.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowse.Values.Text = resources.GetString("kryptonButtonBrowse.Values.Text");
            this.kryptonButtonBrowse.Click += new System.EventHandler(this.kryptonButtonBrowse_Click);
            // 
            // kryptonTextBoxFileToImport
            // 
            resources.ApplyResources(this.kryptonTextBoxFileToImport, "kryptonTextBoxFileToImport");
            this.kryptonTextBoxFileToImport.Name = "kryptonTextBoxFileToImport";
            this.kryptonTextBoxFileToImport.ReadOnly = true;
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabelValuesFound);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabelValues);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.timeSeriesImportedFromXLSViewKryptonDataGridView);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonImport);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabelValuesFound
            // 
            resources.ApplyResources(this.kryptonLabelValuesFound, "kryptonLabelValuesFound");
            this.kryptonLabelValuesFound.Name = "kryptonLabelValuesFound";
            this.kryptonLabelValuesFound.Values.Text = resources.GetString("kryptonLabelValuesFound.Values.Text");
            // 
            // kryptonLabelValues
            // 
            resources.ApplyResources(this.kryptonLabelValues, "kryptonLabelValues");
            this.kryptonLabelValues.Name = "kryptonLabelValues";
            this.kryptonLabelValues.Values.Text = resources.GetString("kryptonLabelValues.Values.Text");
            // 
            // timeSeriesImportedFromXLSViewKryptonDataGridView
            // 
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToAddRows = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToDeleteRows = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToResizeRows = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.AutoGenerateColumns = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.ValueFiltered});
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.DataSource = this.timeSeriesImportedFromXLSViewBindingSource;
            resources.ApplyResources(this.timeSeriesImportedFromXLSViewKryptonDataGridView, "timeSeriesImportedFromXLSViewKryptonDataGridView");
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.MultiSelect = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.Name = "timeSeriesImportedFromXLSViewKryptonDataGridView";
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.ReadOnly = true;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.RowHeadersVisible = false;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Date";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm:ss";
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // ValueFiltered
            // 
            this.ValueFiltered.DataPropertyName = "ValueFiltered";
            resources.ApplyResources(this.ValueFiltered, "ValueFiltered");
            this.ValueFiltered.Name = "ValueFiltered";
            this.ValueFiltered.ReadOnly = true;
            // 
            // timeSeriesImportedFromXLSViewBindingSource
            // 
            this.timeSeriesImportedFromXLSViewBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView);
            // 
            // kryptonButtonImport
            // 
            resources.ApplyResources(this.kryptonButtonImport, "kryptonButtonImport");
            this.kryptonButtonImport.Name = "kryptonButtonImport";
            this.kryptonButtonImport.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Import;
            this.kryptonButtonImport.Values.Text = resources.GetString("kryptonButtonImport.Values.Text");
            this.kryptonButtonImport.Click += new System.EventHandler(this.kryptonButtonImport_Click);
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DlgImportXlsValuesTimeSeries
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "DlgImportXlsValuesTimeSeries";
            this.Load += new System.EventHandler(this.DlgImportXlsTimeSeriesValues_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
