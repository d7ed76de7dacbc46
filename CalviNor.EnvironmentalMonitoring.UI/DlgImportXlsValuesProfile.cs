/*
 * A Windows Forms dialog that loads profile values from a spreadsheet picked by the user, previews
 * them in a read-only grid, and saves them under a parameter and a monitoring station chosen from
 * two combo boxes. Browsing clears the form, opens the file dialog and then calls parseXlsFile,
 * which fills listView and binds it to the grid. The Import button, or OK answered with Yes, runs
 * saveValuesinDataGridView, which asks for confirmation, checks for existing values, saves and
 * then clears the form. listView and the inherited scope are the state these steps share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Generic.UI.Controls;
using CalviNor.EnvironmentalMonitoring.Configuration;
using GeoAPI;
using CalviNor.Shared;


namespace CalviNor.EnvironmentalMonitoring.UI
{
    public partial class DlgImportXlsValuesProfile : GenericForm
    {
        /// <summary>
        /// Holds the rows parsed from the chosen file; bound to the preview grid and passed
        /// unchanged to the overwrite check and the save. It is set to null by Cancel; a parse
        /// returning null and clearing the form leave it empty.
        /// </summary>
        private IList<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>
            listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();

        #region GUI Events
        public DlgImportXlsValuesProfile()
        {
            // Creates the designer controls and binding sources and wires the Load, Browse and
            // Import handlers; nothing else in this class runs until this has been called.
            InitializeComponent();
            // The inherited OK/Cancel buttons are hidden; the Import button drives the save, and
            // btnOK_Click/btnCancel_Click only act if the base form still invokes them.
            this.ShowBtnOkCancel = false;
        }


        private void DlgImportXlsTimeSeriesValues_Load(object sender, EventArgs e)
        {
            // Both lists are sorted for display; the combo boxes bind DisplayName and Name and use
            // ID as the value, and the save reads the current objects, not the IDs.
            SharedDAL sharedDAL = new SharedDAL(this.scope);
            // Assigning a real list replaces the designer's typeof(Parameter) schema source; after
            // this, Current is the first parameter, or null if the list is empty.
            this.parameterBindingSource.DataSource = sharedDAL.Parameter.GetSortByDisplayName();
            // The same applies here: with no stations, Current is null and the save casts receive
            // null.
            this.monitoringStationBindingSource.DataSource = sharedDAL.MonitoringStation.GetSortByName();
        }

        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            // Clears the path, grid and Import button before the dialog opens, so a cancelled
            // browse leaves the form empty rather than showing the previous file's rows.
            this.clearForm(true);

            if (this.openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // parseXlsFile reads the path from this read-only text box, so it must be set before
            // the parse.
            this.kryptonTextBoxFileToImport.Text = this.openFileDialog1.FileName;

            
            // Checked again after the dialog so a path that vanished between picking and parsing
            // gets a message instead of a reader exception.
            if (!File.Exists(this.kryptonTextBoxFileToImport.Text))
            {
                MessageBox.Show("File not found.\n",
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_kryptonButtonBrowse_Click_File_not_found,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                // Clears the path again so the missing file's name is no longer displayed.
                this.clearForm(true);
                this.kryptonButtonImport.Enabled = false;
                return;
            }

            // The parse runs only after both the dialog result and the existence check have
            // passed.
            this.parseXlsFile();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the file named in the path text box into listView, then either binds the rows to
        /// the grid or reports an unreadable or empty file.
        /// </summary>
        private void parseXlsFile()
        {
            OpenXMLHandler openXMLHandler = new OpenXMLHandler();

            // Replaces the empty list set by clearForm; the grid is not yet bound to this new
            // list.
            this.listView = openXMLHandler.LoadFromXLSProfileValues(this.kryptonTextBoxFileToImport.Text);
            
            // A null result means the reader failed. Returning here skips the count labels, and
            // listView becomes an empty list.
            if (this.listView == null)
            {
                MessageBox.Show(global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_parseXlsFile_1,
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_parseXlsFile_File_reading_error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                this.listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();
                return;
            }

            // Import is enabled only when at least one row was found; an empty file still updates
            // the count label to 0 below.
            if (this.listView.Count != 0)
            {
                // The grid is bound to the same list instance that is later checked and saved, so
                // the preview shows exactly the rows that will be imported.
                this.timeSeriesImportedFromXLSViewBindingSource.DataSource = listView;
                
                this.kryptonButtonImport.Enabled = true;
                this.timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = true;
            }
            else
            {
                // For an empty file the grid stays unbound and disabled from the earlier clearForm
                // call, and Import stays disabled.
                MessageBox.Show(global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_parseXlsFile_2,
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_parseXlsFile_File_empty,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }

            this.kryptonLabelValues.Visible = true;
            this.kryptonLabelValuesFound.Visible = true;
            // For example, a file that yields 12 rows shows 12; an empty file shows 0.
            this.kryptonLabelValuesFound.Text = listView.Count.ToString();
        }

        /// <summary>
        /// This is the Import button path; btnOK_Click runs the same save when the user answers
        /// Yes.
        /// </summary>
        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            this.saveValuesinDataGridView();
        }

        /// <summary>
        /// Confirms, checks for an overwrite, saves listView under the selected parameter and
        /// station, then clears the form.
        /// </summary>
        private void saveValuesinDataGridView()
        {
            // Nothing happens on an empty list, so calling this from btnOK_Click with no rows is
            // harmless.
            if (this.listView.Count > 0)
            {
                DialogResult res = MessageBox.Show(
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Do_you_want_to_import_these_values_,
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Import_values,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Exclamation);
                // No and Cancel both return before clearForm, so the parsed rows stay loaded and
                // can still be imported.
                if (res != DialogResult.Yes)
                    return;

                // True when the selected parameter and station already hold values for these rows;
                // a second confirmation is required before they are overwritten.
                if(EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(this.scope, this.listView, (Parameter)this.parameterBindingSource.Current, (MonitoringStation)this.monitoringStationBindingSource.Current))
                {
                    DialogResult overwriteResult = MessageBox.Show(
                        global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_1,
                        global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Update_Time_Series_values,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation);
                    if (overwriteResult != DialogResult.Yes)
                    {
                        // Resets DialogResult so that when this runs from btnOK_Click the form is
                        // not closed by declining the overwrite.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }

                // Any exception from the save is reported with a generic message and swallowed;
                // the form is cleared either way.
                try
                {
                    // The parameter and station are read from the binding sources at save time, so
                    // changing a combo box after parsing changes where the rows are stored.
                    EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(this.scope, this.listView, (Parameter)this.parameterBindingSource.Current, (MonitoringStation)this.monitoringStationBindingSource.Current);
                    
                    // This success message is shown only when the save returns without throwing.
                    MessageBox.Show(global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Import_complete_,
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Task_complete,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                }
                catch (Exception)
                {
                    MessageBox.Show(global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Error_on_importing_values_to_database_,
                    global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_saveValuesinDataGridView_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                }
                // Clears the grid, the parsed rows and disables Import.
                this.clearForm(true);
            }
        }

        /// <summary>
        /// Overrides the base OK handler so that unsaved parsed rows prompt before the form closes.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // Only asks when parsed rows exist. Yes saves first and then closes, No closes without
            // saving, Cancel keeps the form open.
            if (this.listView.Count != 0)
            {
                DialogResult res = MessageBox.Show(
                        global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_btnOK_Click_1,
                        global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.DlgImportXlsValuesProfile_btnOK_Click_Close_form,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation);

                // After the save, clearForm has emptied listView, so the rows cannot be saved
                // twice.
                if (res == DialogResult.Yes)
                    this.saveValuesinDataGridView();

                if (res == DialogResult.Cancel)
                {
                    // DialogResult.None stops the base handler's close from taking effect for this
                    // click.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            // Reached for No, for Yes after the save has run, and when no rows were parsed.
            base.btnOK_Click(sender, e);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Drops the parsed rows so nothing from this dialog can be saved after Cancel.
            this.listView = null;
            // The base handler runs after listView is dropped.
            base.btnCancel_Click(sender, e);
        }


        /// <summary>
        /// The argument only controls whether the file path text is cleared; the grid binding and
        /// Import button are always reset.
        /// </summary>
        private void clearForm(bool clear)
        {
            // Passing false keeps the path text while still resetting everything else.
            if (clear)
            {
                this.kryptonTextBoxFileToImport.Text = "";
            }
            // Import stays disabled until the next parse that yields at least one row.
            this.kryptonButtonImport.Enabled = false;

            // Unbinding empties the preview grid; the parsed rows are dropped too.
            this.timeSeriesImportedFromXLSViewBindingSource.DataSource = null;
            // A fresh empty list rather than null, so the Count checks in saveValuesinDataGridView
            // and btnOK_Click can run after a clear.
            this.listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();
            this.timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = false;
        }
        #endregion
    }

#region Designer code

partial class DlgImportXlsValuesProfile
{
    /// <summary>
    /// The container that owns the three binding sources; Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
    private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
    private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
    private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonImport;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
    private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
    private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFileToImport;
    private ComponentFactory.Krypton.Toolkit.KryptonDataGridView timeSeriesImportedFromXLSViewKryptonDataGridView;
    /// <summary>
    /// Bound to listView by parseXlsFile and unbound by clearForm.
    /// </summary>
    private System.Windows.Forms.BindingSource timeSeriesImportedFromXLSViewBindingSource;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
    /// <summary>
    /// Shows DisplayName and uses ID as its value; the save reads the bound object through
    /// parameterBindingSource.Current, not the ID.
    /// </summary>
    private ComponentFactory.Krypton.Toolkit.KryptonComboBox parameterKryptonComboBox;
    private System.Windows.Forms.BindingSource parameterBindingSource;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    /// <summary>
    /// Shows Name and uses ID as its value, in the same way as the parameter combo box.
    /// </summary>
    private ComponentFactory.Krypton.Toolkit.KryptonComboBox monitoringStationKryptonComboBox;
    private System.Windows.Forms.BindingSource monitoringStationBindingSource;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    /// <summary>
    /// The preview's Date column, formatted as yyyy-MM-dd HH:mm:ss.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn DepthFilter;
    private System.Windows.Forms.DataGridViewTextBoxColumn ValueFiltered;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelValuesFound;
    private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelValues;
    
    /// <summary>
    /// Disposes the components container and its binding sources before the base form's own
    /// disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Builds the layout: the selection controls in the first split panel and the preview in the
    /// second. AutoGenerateColumns is off, so only the Date, DepthFilter and ValueFiltered columns
    /// appear. The grid allows no adding or deleting, and the path box is read-only, so a path can
    /// only come from the file dialog.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportXlsValuesProfile));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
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
            this.DepthFilter = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            // 
            // parameterBindingSource
            // 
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
            // 
            // monitoringStationBindingSource
            // 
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
            this.DepthFilter,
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
            // DepthFilter
            // 
            this.DepthFilter.DataPropertyName = "DepthFilter";
            resources.ApplyResources(this.DepthFilter, "DepthFilter");
            this.DepthFilter.Name = "DepthFilter";
            this.DepthFilter.ReadOnly = true;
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
            // DlgImportXlsValuesProfile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "DlgImportXlsValuesProfile";
            this.Load += new System.EventHandler(this.DlgImportXlsTimeSeriesValues_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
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

    #endregion Designer code
}
}
