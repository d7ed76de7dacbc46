namespace CalviNor.EnvironmentalMonitoring.UI
{
    partial class DlgTimeSeriesValuesInsert
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView timeSeriesKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox fieldCampaignKryptonComboBox;
        private System.Windows.Forms.BindingSource fieldCampaignBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxValue;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerDate;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox monitoringStationKryptonComboBox;
        private System.Windows.Forms.BindingSource monitoringStationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox parameterKryptonComboBox;
        private System.Windows.Forms.BindingSource parameterBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerTime;
        private System.Windows.Forms.BindingSource timeSeries_TimeSeriesTypesBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeSeriesTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource timeSeriesValueBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonSave;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.BindingSource timeSeriesValuesParseFromExcelViewBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldCampaignNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn monitoringStationNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn parameterNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeSeriesTypeNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueFilteredWithText;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxLimit;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTimeSeriesValuesInsert));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxLimit = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDateTimePickerTime = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxValue = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonDateTimePickerDate = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.timeSeries_TimeSeriesTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.monitoringStationKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.parameterKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.parameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fieldCampaignKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.fieldCampaignBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.timeSeriesKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.fieldCampaignNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.monitoringStationNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameterNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesTypeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueFilteredWithText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesValuesParseFromExcelViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonSave = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.timeSeriesValueBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxLimit);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerTime);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxValue);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDateTimePickerDate);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.monitoringStationKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.parameterKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.fieldCampaignKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnAdd);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonComboBoxLimit
            // 
            this.kryptonComboBoxLimit.DropDownWidth = 109;
            resources.ApplyResources(this.kryptonComboBoxLimit, "kryptonComboBoxLimit");
            this.kryptonComboBoxLimit.Name = "kryptonComboBoxLimit";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonDateTimePickerTime
            // 
            this.kryptonDateTimePickerTime.CalendarTodayDate = new System.DateTime(2010, 1, 15, 0, 0, 0, 0);
            resources.ApplyResources(this.kryptonDateTimePickerTime, "kryptonDateTimePickerTime");
            this.kryptonDateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerTime.Name = "kryptonDateTimePickerTime";
            this.kryptonDateTimePickerTime.ShowUpDown = true;
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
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
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonTextBoxValue
            // 
            resources.ApplyResources(this.kryptonTextBoxValue, "kryptonTextBoxValue");
            this.kryptonTextBoxValue.Name = "kryptonTextBoxValue";
            this.kryptonTextBoxValue.Validating += new System.ComponentModel.CancelEventHandler(this.kryptonTextBox1_Validating);
            this.kryptonTextBoxValue.Validated += new System.EventHandler(this.kryptonTextBox1_Validated);
            // 
            // kryptonDateTimePickerDate
            // 
            this.kryptonDateTimePickerDate.CalendarTodayDate = new System.DateTime(2010, 1, 15, 0, 0, 0, 0);
            this.kryptonDateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.kryptonDateTimePickerDate, "kryptonDateTimePickerDate");
            this.kryptonDateTimePickerDate.Name = "kryptonDateTimePickerDate";
            // 
            // timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes
            // 
            this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes.DataSource = this.timeSeries_TimeSeriesTypesBindingSource;
            this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes.DropDownWidth = 121;
            resources.ApplyResources(this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes, "timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes");
            this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes.Name = "timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes";
            // 
            // timeSeries_TimeSeriesTypesBindingSource
            // 
            this.timeSeries_TimeSeriesTypesBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeries.TimeSeriesTypes);
            // 
            // monitoringStationKryptonComboBox
            // 
            this.monitoringStationKryptonComboBox.DataSource = this.monitoringStationBindingSource;
            this.monitoringStationKryptonComboBox.DisplayMember = "Name";
            this.monitoringStationKryptonComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.monitoringStationKryptonComboBox, "monitoringStationKryptonComboBox");
            this.monitoringStationKryptonComboBox.Name = "monitoringStationKryptonComboBox";
            this.monitoringStationKryptonComboBox.ValueMember = "ID";
            // 
            // monitoringStationBindingSource
            // 
            this.monitoringStationBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonitoringStation);
            // 
            // parameterKryptonComboBox
            // 
            this.parameterKryptonComboBox.DataSource = this.parameterBindingSource;
            this.parameterKryptonComboBox.DisplayMember = "DisplayName";
            this.parameterKryptonComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.parameterKryptonComboBox, "parameterKryptonComboBox");
            this.parameterKryptonComboBox.Name = "parameterKryptonComboBox";
            this.parameterKryptonComboBox.ValueMember = "ID";
            // 
            // parameterBindingSource
            // 
            this.parameterBindingSource.DataSource = typeof(CalviNor.Shared.Domain.Parameter);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // fieldCampaignKryptonComboBox
            // 
            this.fieldCampaignKryptonComboBox.DataSource = this.fieldCampaignBindingSource;
            this.fieldCampaignKryptonComboBox.DisplayMember = "DateInterval";
            this.fieldCampaignKryptonComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.fieldCampaignKryptonComboBox, "fieldCampaignKryptonComboBox");
            this.fieldCampaignKryptonComboBox.Name = "fieldCampaignKryptonComboBox";
            this.fieldCampaignKryptonComboBox.ValueMember = "ID";
            // 
            // fieldCampaignBindingSource
            // 
            this.fieldCampaignBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.FieldCampaign);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Add;
            this.btnAdd.Values.Text = resources.GetString("btnAdd.Values.Text");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.timeSeriesKryptonDataGridView);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // timeSeriesKryptonDataGridView
            // 
            this.timeSeriesKryptonDataGridView.AllowUserToAddRows = false;
            this.timeSeriesKryptonDataGridView.AllowUserToDeleteRows = false;
            this.timeSeriesKryptonDataGridView.AllowUserToResizeRows = false;
            this.timeSeriesKryptonDataGridView.AutoGenerateColumns = false;
            this.timeSeriesKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.timeSeriesKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fieldCampaignNameDataGridViewTextBoxColumn,
            this.monitoringStationNameDataGridViewTextBoxColumn,
            this.parameterNameDataGridViewTextBoxColumn,
            this.timeSeriesTypeNameDataGridViewTextBoxColumn,
            this.dateDataGridViewTextBoxColumn,
            this.ValueFilteredWithText});
            this.timeSeriesKryptonDataGridView.DataSource = this.timeSeriesValuesParseFromExcelViewBindingSource;
            resources.ApplyResources(this.timeSeriesKryptonDataGridView, "timeSeriesKryptonDataGridView");
            this.timeSeriesKryptonDataGridView.MultiSelect = false;
            this.timeSeriesKryptonDataGridView.Name = "timeSeriesKryptonDataGridView";
            this.timeSeriesKryptonDataGridView.ReadOnly = true;
            this.timeSeriesKryptonDataGridView.RowHeadersVisible = false;
            this.timeSeriesKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.timeSeriesKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // fieldCampaignNameDataGridViewTextBoxColumn
            // 
            this.fieldCampaignNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fieldCampaignNameDataGridViewTextBoxColumn.DataPropertyName = "FieldCampaignName";
            this.fieldCampaignNameDataGridViewTextBoxColumn.FillWeight = 467.5679F;
            resources.ApplyResources(this.fieldCampaignNameDataGridViewTextBoxColumn, "fieldCampaignNameDataGridViewTextBoxColumn");
            this.fieldCampaignNameDataGridViewTextBoxColumn.Name = "fieldCampaignNameDataGridViewTextBoxColumn";
            this.fieldCampaignNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // monitoringStationNameDataGridViewTextBoxColumn
            // 
            this.monitoringStationNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.monitoringStationNameDataGridViewTextBoxColumn.DataPropertyName = "MonitoringStationName";
            this.monitoringStationNameDataGridViewTextBoxColumn.FillWeight = 15.22843F;
            resources.ApplyResources(this.monitoringStationNameDataGridViewTextBoxColumn, "monitoringStationNameDataGridViewTextBoxColumn");
            this.monitoringStationNameDataGridViewTextBoxColumn.Name = "monitoringStationNameDataGridViewTextBoxColumn";
            this.monitoringStationNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // parameterNameDataGridViewTextBoxColumn
            // 
            this.parameterNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.parameterNameDataGridViewTextBoxColumn.DataPropertyName = "ParameterName";
            this.parameterNameDataGridViewTextBoxColumn.FillWeight = 29.30092F;
            resources.ApplyResources(this.parameterNameDataGridViewTextBoxColumn, "parameterNameDataGridViewTextBoxColumn");
            this.parameterNameDataGridViewTextBoxColumn.Name = "parameterNameDataGridViewTextBoxColumn";
            this.parameterNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeSeriesTypeNameDataGridViewTextBoxColumn
            // 
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.DataPropertyName = "TimeSeriesTypeName";
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.FillWeight = 29.30092F;
            resources.ApplyResources(this.timeSeriesTypeNameDataGridViewTextBoxColumn, "timeSeriesTypeNameDataGridViewTextBoxColumn");
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.Name = "timeSeriesTypeNameDataGridViewTextBoxColumn";
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dateDataGridViewTextBoxColumn
            // 
            this.dateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
            this.dateDataGridViewTextBoxColumn.FillWeight = 29.30092F;
            resources.ApplyResources(this.dateDataGridViewTextBoxColumn, "dateDataGridViewTextBoxColumn");
            this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
            this.dateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ValueFilteredWithText
            // 
            this.ValueFilteredWithText.DataPropertyName = "ValueFilteredWithText";
            resources.ApplyResources(this.ValueFilteredWithText, "ValueFilteredWithText");
            this.ValueFilteredWithText.Name = "ValueFilteredWithText";
            this.ValueFilteredWithText.ReadOnly = true;
            // 
            // timeSeriesValuesParseFromExcelViewBindingSource
            // 
            this.timeSeriesValuesParseFromExcelViewBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesValuesParseFromExcelView);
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
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer2, "kryptonSplitContainer2");
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            // 
            // kryptonSplitContainer2.Panel1
            // 
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonSave);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnRemove);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButtonSave
            // 
            resources.ApplyResources(this.kryptonButtonSave, "kryptonButtonSave");
            this.kryptonButtonSave.Name = "kryptonButtonSave";
            this.kryptonButtonSave.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Save;
            this.kryptonButtonSave.Values.Text = resources.GetString("kryptonButtonSave.Values.Text");
            this.kryptonButtonSave.Click += new System.EventHandler(this.kryptonButtonImport_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Delete;
            this.btnRemove.Values.Text = resources.GetString("btnRemove.Values.Text");
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // timeSeriesValueBindingSource
            // 
            this.timeSeriesValueBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeriesValue);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DlgTimeSeriesValuesInsert
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgTimeSeriesValuesInsert";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgTimeSeriesValuesInsert_FormClosing);
            this.Load += new System.EventHandler(this.DlgTimeSeriesValuesInsert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeries_TimeSeriesTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
