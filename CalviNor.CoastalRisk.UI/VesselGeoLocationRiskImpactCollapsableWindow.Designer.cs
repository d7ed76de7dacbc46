namespace CalviNor.CoastalRisk.UI
{
    partial class VesselGeoLocationRiskImpactCollapsableWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VesselGeoLocationRiskImpactCollapsableWindow));
            this.kryptonDataGridViewVesselGeoLocationRisks = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.vesselGeoLocationRiskViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupExportToExcel = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.dateTimeOfRiskDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.latitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.longitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoLocationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MMSI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VesselRisk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoLocationIntegratedRiskModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoLocationSumOfIntegratedRiskNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoLocationSumOfIntegratedRiskModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskCollisionShipToShipModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskPortCollisionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskPortCollisionModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskGroundingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskGroundingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskFounderingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskFounderingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskDriftGroundingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoRiskGroundingDuringNavigationModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fcdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewVesselGeoLocationRisks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselGeoLocationRiskViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonDataGridViewVesselGeoLocationRisks
            // 
            this.kryptonDataGridViewVesselGeoLocationRisks.AllowUserToAddRows = false;
            this.kryptonDataGridViewVesselGeoLocationRisks.AllowUserToDeleteRows = false;
            this.kryptonDataGridViewVesselGeoLocationRisks.AllowUserToResizeRows = false;
            this.kryptonDataGridViewVesselGeoLocationRisks.AutoGenerateColumns = false;
            this.kryptonDataGridViewVesselGeoLocationRisks.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.kryptonDataGridViewVesselGeoLocationRisks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTimeOfRiskDataGridViewTextBoxColumn,
            this.latitudeDataGridViewTextBoxColumn,
            this.longitudeDataGridViewTextBoxColumn,
            this.geoLocationDataGridViewTextBoxColumn,
            this.MMSI,
            this.VesselRisk,
            this.geoRiskDataGridViewTextBoxColumn,
            this.GeoLocationIntegratedRiskModelled,
            this.GeoLocationSumOfIntegratedRiskNonModelled,
            this.GeoLocationSumOfIntegratedRiskModelled,
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn,
            this.GeoRiskCollisionShipToShipModelled,
            this.geoRiskPortCollisionDataGridViewTextBoxColumn,
            this.GeoRiskPortCollisionModelled,
            this.geoRiskGroundingDataGridViewTextBoxColumn,
            this.GeoRiskGroundingModelled,
            this.geoRiskFounderingDataGridViewTextBoxColumn,
            this.GeoRiskFounderingModelled,
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn,
            this.GeoRiskDriftGroundingModelled,
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn,
            this.GeoRiskGroundingDuringNavigationModelled,
            this.fcdDataGridViewTextBoxColumn});
            this.kryptonDataGridViewVesselGeoLocationRisks.DataSource = this.vesselGeoLocationRiskViewBindingSource;
            this.kryptonDataGridViewVesselGeoLocationRisks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonDataGridViewVesselGeoLocationRisks.Location = new System.Drawing.Point(0, 0);
            this.kryptonDataGridViewVesselGeoLocationRisks.Name = "kryptonDataGridViewVesselGeoLocationRisks";
            this.kryptonDataGridViewVesselGeoLocationRisks.ReadOnly = true;
            this.kryptonDataGridViewVesselGeoLocationRisks.RowHeadersVisible = false;
            this.kryptonDataGridViewVesselGeoLocationRisks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridViewVesselGeoLocationRisks.Size = new System.Drawing.Size(558, 292);
            this.kryptonDataGridViewVesselGeoLocationRisks.TabIndex = 0;
            // 
            // vesselGeoLocationRiskViewBindingSource
            // 
            this.vesselGeoLocationRiskViewBindingSource.DataSource = typeof(CalviNor.CoastalRisk.Business.VesselGeoLocationRiskView);
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupExportToExcel});
            this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridViewVesselGeoLocationRisks);
            this.kryptonHeaderGroup1.Size = new System.Drawing.Size(560, 322);
            this.kryptonHeaderGroup1.TabIndex = 1;
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = "List";
            this.kryptonHeaderGroup1.ValuesPrimary.Image = null;
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = "";
            // 
            // buttonSpecHeaderGroupExportToExcel
            // 
            this.buttonSpecHeaderGroupExportToExcel.Image = global::CalviNor.CoastalRisk.UI.Properties.Resources.Excel;
            this.buttonSpecHeaderGroupExportToExcel.ToolTipTitle = "Export data to CSV File";
            this.buttonSpecHeaderGroupExportToExcel.UniqueName = "C74FC2621B8244C2BFADBE61B1037504";
            this.buttonSpecHeaderGroupExportToExcel.Click += new System.EventHandler(this.buttonSpecHeaderGroupExportToExcel_Click);
            // 
            // dateTimeOfRiskDataGridViewTextBoxColumn
            // 
            this.dateTimeOfRiskDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dateTimeOfRiskDataGridViewTextBoxColumn.DataPropertyName = "DateTimeOfRisk";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm";
            dataGridViewCellStyle1.NullValue = null;
            this.dateTimeOfRiskDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.dateTimeOfRiskDataGridViewTextBoxColumn.HeaderText = "Date Time";
            this.dateTimeOfRiskDataGridViewTextBoxColumn.Name = "dateTimeOfRiskDataGridViewTextBoxColumn";
            this.dateTimeOfRiskDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // latitudeDataGridViewTextBoxColumn
            // 
            this.latitudeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.latitudeDataGridViewTextBoxColumn.DataPropertyName = "Latitude";
            dataGridViewCellStyle2.Format = "N5";
            this.latitudeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.latitudeDataGridViewTextBoxColumn.HeaderText = "Latitude";
            this.latitudeDataGridViewTextBoxColumn.Name = "latitudeDataGridViewTextBoxColumn";
            this.latitudeDataGridViewTextBoxColumn.ReadOnly = true;
            this.latitudeDataGridViewTextBoxColumn.Width = 70;
            // 
            // longitudeDataGridViewTextBoxColumn
            // 
            this.longitudeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.longitudeDataGridViewTextBoxColumn.DataPropertyName = "Longitude";
            dataGridViewCellStyle3.Format = "N5";
            this.longitudeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.longitudeDataGridViewTextBoxColumn.HeaderText = "Longitude";
            this.longitudeDataGridViewTextBoxColumn.Name = "longitudeDataGridViewTextBoxColumn";
            this.longitudeDataGridViewTextBoxColumn.ReadOnly = true;
            this.longitudeDataGridViewTextBoxColumn.Width = 70;
            // 
            // geoLocationDataGridViewTextBoxColumn
            // 
            this.geoLocationDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoLocationDataGridViewTextBoxColumn.DataPropertyName = "GeoLocation";
            this.geoLocationDataGridViewTextBoxColumn.HeaderText = "Geo Location";
            this.geoLocationDataGridViewTextBoxColumn.MinimumWidth = 50;
            this.geoLocationDataGridViewTextBoxColumn.Name = "geoLocationDataGridViewTextBoxColumn";
            this.geoLocationDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoLocationDataGridViewTextBoxColumn.Width = 150;
            // 
            // MMSI
            // 
            this.MMSI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MMSI.DataPropertyName = "MMSI";
            this.MMSI.HeaderText = "MMSI";
            this.MMSI.Name = "MMSI";
            this.MMSI.ReadOnly = true;
            this.MMSI.Width = 70;
            // 
            // VesselRisk
            // 
            this.VesselRisk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.VesselRisk.DataPropertyName = "VesselRisk";
            dataGridViewCellStyle4.Format = "N2";
            this.VesselRisk.DefaultCellStyle = dataGridViewCellStyle4;
            this.VesselRisk.HeaderText = "Vessel Risk";
            this.VesselRisk.MinimumWidth = 50;
            this.VesselRisk.Name = "VesselRisk";
            this.VesselRisk.ReadOnly = true;
            this.VesselRisk.Width = 150;
            // 
            // geoRiskDataGridViewTextBoxColumn
            // 
            this.geoRiskDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskDataGridViewTextBoxColumn.DataPropertyName = "GeoLocationIntegratedRiskNonModelled";
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.geoRiskDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.geoRiskDataGridViewTextBoxColumn.HeaderText = "Risk [NM]";
            this.geoRiskDataGridViewTextBoxColumn.Name = "geoRiskDataGridViewTextBoxColumn";
            this.geoRiskDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskDataGridViewTextBoxColumn.ToolTipText = "Integrated Risk (Non Modelled)";
            this.geoRiskDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoLocationIntegratedRiskModelled
            // 
            this.GeoLocationIntegratedRiskModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoLocationIntegratedRiskModelled.DataPropertyName = "GeoLocationIntegratedRiskModelled";
            dataGridViewCellStyle6.Format = "N2";
            this.GeoLocationIntegratedRiskModelled.DefaultCellStyle = dataGridViewCellStyle6;
            this.GeoLocationIntegratedRiskModelled.HeaderText = "Risk [M]";
            this.GeoLocationIntegratedRiskModelled.Name = "GeoLocationIntegratedRiskModelled";
            this.GeoLocationIntegratedRiskModelled.ReadOnly = true;
            this.GeoLocationIntegratedRiskModelled.ToolTipText = "Integrated Risk (Modelled)";
            this.GeoLocationIntegratedRiskModelled.Width = 75;
            // 
            // GeoLocationSumOfIntegratedRiskNonModelled
            // 
            this.GeoLocationSumOfIntegratedRiskNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoLocationSumOfIntegratedRiskNonModelled.DataPropertyName = "GeoLocationSumOfIntegratedRiskNonModelled";
            dataGridViewCellStyle7.Format = "N2";
            this.GeoLocationSumOfIntegratedRiskNonModelled.DefaultCellStyle = dataGridViewCellStyle7;
            this.GeoLocationSumOfIntegratedRiskNonModelled.HeaderText = "ΣRisk [NM]";
            this.GeoLocationSumOfIntegratedRiskNonModelled.Name = "GeoLocationSumOfIntegratedRiskNonModelled";
            this.GeoLocationSumOfIntegratedRiskNonModelled.ReadOnly = true;
            this.GeoLocationSumOfIntegratedRiskNonModelled.ToolTipText = "Integrated Sum Risk og GeoLocation (Non Modelled)";
            this.GeoLocationSumOfIntegratedRiskNonModelled.Width = 75;
            // 
            // GeoLocationSumOfIntegratedRiskModelled
            // 
            this.GeoLocationSumOfIntegratedRiskModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoLocationSumOfIntegratedRiskModelled.DataPropertyName = "GeoLocationSumOfIntegratedRiskModelled";
            dataGridViewCellStyle8.Format = "N2";
            this.GeoLocationSumOfIntegratedRiskModelled.DefaultCellStyle = dataGridViewCellStyle8;
            this.GeoLocationSumOfIntegratedRiskModelled.HeaderText = "ΣRisk [M]";
            this.GeoLocationSumOfIntegratedRiskModelled.Name = "GeoLocationSumOfIntegratedRiskModelled";
            this.GeoLocationSumOfIntegratedRiskModelled.ReadOnly = true;
            this.GeoLocationSumOfIntegratedRiskModelled.ToolTipText = "Integrated Sum Risk og GeoLocation (Modelled)";
            this.GeoLocationSumOfIntegratedRiskModelled.Width = 75;
            // 
            // geoRiskCollisionShipToShipDataGridViewTextBoxColumn
            // 
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskCollisionShipToShipNonModelled";
            dataGridViewCellStyle9.Format = "N2";
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.HeaderText = "RCSS [NM]";
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.Name = "geoRiskCollisionShipToShipDataGridViewTextBoxColumn";
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.ToolTipText = "Risk value for Collision Ship to Ship [Non Modelled]";
            this.geoRiskCollisionShipToShipDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskCollisionShipToShipModelled
            // 
            this.GeoRiskCollisionShipToShipModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskCollisionShipToShipModelled.DataPropertyName = "GeoRiskCollisionShipToShipModelled";
            dataGridViewCellStyle10.Format = "N2";
            this.GeoRiskCollisionShipToShipModelled.DefaultCellStyle = dataGridViewCellStyle10;
            this.GeoRiskCollisionShipToShipModelled.HeaderText = "RCSS [M]";
            this.GeoRiskCollisionShipToShipModelled.Name = "GeoRiskCollisionShipToShipModelled";
            this.GeoRiskCollisionShipToShipModelled.ReadOnly = true;
            this.GeoRiskCollisionShipToShipModelled.ToolTipText = "Risk value for Collision Ship to Ship [Modelled]";
            this.GeoRiskCollisionShipToShipModelled.Width = 75;
            // 
            // geoRiskPortCollisionDataGridViewTextBoxColumn
            // 
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskPortCollisionNonModelled";
            dataGridViewCellStyle11.Format = "N2";
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.HeaderText = "RPC [NM]";
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.Name = "geoRiskPortCollisionDataGridViewTextBoxColumn";
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.ToolTipText = "Risk value for Port Collision [Non Modelled]";
            this.geoRiskPortCollisionDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskPortCollisionModelled
            // 
            this.GeoRiskPortCollisionModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskPortCollisionModelled.DataPropertyName = "GeoRiskPortCollisionModelled";
            dataGridViewCellStyle12.Format = "N2";
            this.GeoRiskPortCollisionModelled.DefaultCellStyle = dataGridViewCellStyle12;
            this.GeoRiskPortCollisionModelled.HeaderText = "RPC [M]";
            this.GeoRiskPortCollisionModelled.Name = "GeoRiskPortCollisionModelled";
            this.GeoRiskPortCollisionModelled.ReadOnly = true;
            this.GeoRiskPortCollisionModelled.ToolTipText = "Risk value for Port Collision [Modelled]";
            this.GeoRiskPortCollisionModelled.Width = 75;
            // 
            // geoRiskGroundingDataGridViewTextBoxColumn
            // 
            this.geoRiskGroundingDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskGroundingDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskGroundingNonModelled";
            dataGridViewCellStyle13.Format = "N2";
            this.geoRiskGroundingDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.geoRiskGroundingDataGridViewTextBoxColumn.HeaderText = "RG [NM]";
            this.geoRiskGroundingDataGridViewTextBoxColumn.Name = "geoRiskGroundingDataGridViewTextBoxColumn";
            this.geoRiskGroundingDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskGroundingDataGridViewTextBoxColumn.ToolTipText = "Risk value for Grounding [Non Modelled]";
            this.geoRiskGroundingDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskGroundingModelled
            // 
            this.GeoRiskGroundingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskGroundingModelled.DataPropertyName = "GeoRiskGroundingModelled";
            dataGridViewCellStyle14.Format = "N2";
            this.GeoRiskGroundingModelled.DefaultCellStyle = dataGridViewCellStyle14;
            this.GeoRiskGroundingModelled.HeaderText = "RG [M]";
            this.GeoRiskGroundingModelled.Name = "GeoRiskGroundingModelled";
            this.GeoRiskGroundingModelled.ReadOnly = true;
            this.GeoRiskGroundingModelled.ToolTipText = "Risk value for Grounding [Modelled]";
            this.GeoRiskGroundingModelled.Width = 75;
            // 
            // geoRiskFounderingDataGridViewTextBoxColumn
            // 
            this.geoRiskFounderingDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskFounderingDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskFounderingNonModelled";
            dataGridViewCellStyle15.Format = "N2";
            this.geoRiskFounderingDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.geoRiskFounderingDataGridViewTextBoxColumn.HeaderText = "RF [NM]";
            this.geoRiskFounderingDataGridViewTextBoxColumn.Name = "geoRiskFounderingDataGridViewTextBoxColumn";
            this.geoRiskFounderingDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskFounderingDataGridViewTextBoxColumn.ToolTipText = "Risk value for Foundering [Non Modelled]";
            this.geoRiskFounderingDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskFounderingModelled
            // 
            this.GeoRiskFounderingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskFounderingModelled.DataPropertyName = "GeoRiskFounderingModelled";
            dataGridViewCellStyle16.Format = "N2";
            this.GeoRiskFounderingModelled.DefaultCellStyle = dataGridViewCellStyle16;
            this.GeoRiskFounderingModelled.HeaderText = "RF [M]";
            this.GeoRiskFounderingModelled.Name = "GeoRiskFounderingModelled";
            this.GeoRiskFounderingModelled.ReadOnly = true;
            this.GeoRiskFounderingModelled.ToolTipText = "Risk value for Foundering [Modelled]";
            this.GeoRiskFounderingModelled.Width = 75;
            // 
            // geoRiskDriftGroundingDataGridViewTextBoxColumn
            // 
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskDriftGroundingNonModelled";
            dataGridViewCellStyle17.Format = "N2";
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.HeaderText = "RDG [NM]";
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.Name = "geoRiskDriftGroundingDataGridViewTextBoxColumn";
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.ToolTipText = "Risk value for Drift Grounding [Non Modelled]";
            this.geoRiskDriftGroundingDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskDriftGroundingModelled
            // 
            this.GeoRiskDriftGroundingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskDriftGroundingModelled.DataPropertyName = "GeoRiskDriftGroundingModelled";
            dataGridViewCellStyle18.Format = "N2";
            this.GeoRiskDriftGroundingModelled.DefaultCellStyle = dataGridViewCellStyle18;
            this.GeoRiskDriftGroundingModelled.HeaderText = "RDG [M]";
            this.GeoRiskDriftGroundingModelled.Name = "GeoRiskDriftGroundingModelled";
            this.GeoRiskDriftGroundingModelled.ReadOnly = true;
            this.GeoRiskDriftGroundingModelled.ToolTipText = "Risk value for Drift Grounding [Modelled]";
            this.GeoRiskDriftGroundingModelled.Width = 75;
            // 
            // geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn
            // 
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.DataPropertyName = "GeoRiskGroundingDuringNavigationNonModelled";
            dataGridViewCellStyle19.Format = "N2";
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle19;
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.HeaderText = "RGDN [NM]";
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.Name = "geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn";
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.ReadOnly = true;
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.ToolTipText = "Risk value for Grounding During Navigation [Non Modelled]";
            this.geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoRiskGroundingDuringNavigationModelled
            // 
            this.GeoRiskGroundingDuringNavigationModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoRiskGroundingDuringNavigationModelled.DataPropertyName = "GeoRiskGroundingDuringNavigationModelled";
            dataGridViewCellStyle20.Format = "N2";
            this.GeoRiskGroundingDuringNavigationModelled.DefaultCellStyle = dataGridViewCellStyle20;
            this.GeoRiskGroundingDuringNavigationModelled.HeaderText = "RGDN [M]";
            this.GeoRiskGroundingDuringNavigationModelled.Name = "GeoRiskGroundingDuringNavigationModelled";
            this.GeoRiskGroundingDuringNavigationModelled.ReadOnly = true;
            this.GeoRiskGroundingDuringNavigationModelled.ToolTipText = "Risk value for Grounding During Navigation [Modelled]";
            this.GeoRiskGroundingDuringNavigationModelled.Width = 75;
            // 
            // fcdDataGridViewTextBoxColumn
            // 
            this.fcdDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fcdDataGridViewTextBoxColumn.DataPropertyName = "Fcd";
            dataGridViewCellStyle21.Format = "N2";
            dataGridViewCellStyle21.NullValue = null;
            this.fcdDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle21;
            this.fcdDataGridViewTextBoxColumn.HeaderText = "Fcd";
            this.fcdDataGridViewTextBoxColumn.Name = "fcdDataGridViewTextBoxColumn";
            this.fcdDataGridViewTextBoxColumn.ReadOnly = true;
            this.fcdDataGridViewTextBoxColumn.Width = 50;
            // 
            // VesselGeoLocationRiskImpactCollapsableWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(560, 322);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VesselGeoLocationRiskImpactCollapsableWindow";
            this.Text = "Vessel-GeoLocation Risk Impact";
            this.Load += new System.EventHandler(this.VesselGeoLocationRiskImpactCollapsableWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewVesselGeoLocationRisks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselGeoLocationRiskViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewVesselGeoLocationRisks;
        private System.Windows.Forms.BindingSource vesselGeoLocationRiskViewBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupExportToExcel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateTimeOfRiskDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn latitudeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn longitudeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoLocationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MMSI;
        private System.Windows.Forms.DataGridViewTextBoxColumn VesselRisk;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoLocationIntegratedRiskModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoLocationSumOfIntegratedRiskNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoLocationSumOfIntegratedRiskModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskCollisionShipToShipDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskCollisionShipToShipModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskPortCollisionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskPortCollisionModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskGroundingDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskGroundingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskFounderingDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskFounderingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskDriftGroundingDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskDriftGroundingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn geoRiskGroundingDuringNavigationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoRiskGroundingDuringNavigationModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn fcdDataGridViewTextBoxColumn;
    }
}
