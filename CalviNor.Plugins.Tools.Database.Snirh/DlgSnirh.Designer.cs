namespace CalviNor.Plugins.Tools.Database.Snirh
{
    partial class DlgSnirh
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSnirh));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBoxMeteorologicalStation = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonCheckBoxHydrologicalStation = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButtonRemoveAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonCheckButtonSelectOnMap = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.kryptonButtonRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonDataGridViewInagMonitoringStations = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StationTypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inagMonitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonDataGridViewInagParameters = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.inagNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inagParameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButtonDownload = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonTextBoxOffSet = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxFactor = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.endDateKryptonDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.startDateKryptonDateTimePicker = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            this.kryptonSplitContainerBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
            this.kryptonPanelToolDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
            this.kryptonPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewInagMonitoringStations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagMonitoringStationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewInagParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonPanelToolDescription
            // 
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OneNote;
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxMeteorologicalStation);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxHydrologicalStation);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonRemoveAll);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckButtonSelectOnMap);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonRemove);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridViewInagMonitoringStations);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonCheckBoxMeteorologicalStation
            // 
            this.kryptonCheckBoxMeteorologicalStation.Checked = true;
            this.kryptonCheckBoxMeteorologicalStation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxMeteorologicalStation.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxMeteorologicalStation, "kryptonCheckBoxMeteorologicalStation");
            this.kryptonCheckBoxMeteorologicalStation.Name = "kryptonCheckBoxMeteorologicalStation";
            this.kryptonCheckBoxMeteorologicalStation.Values.Text = resources.GetString("kryptonCheckBoxMeteorologicalStation.Values.Text");
            this.kryptonCheckBoxMeteorologicalStation.CheckedChanged += new System.EventHandler(this.kryptonCheckBoxMeteorologicalStation_CheckedChanged);
            // 
            // kryptonCheckBoxHydrologicalStation
            // 
            this.kryptonCheckBoxHydrologicalStation.Checked = true;
            this.kryptonCheckBoxHydrologicalStation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxHydrologicalStation.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxHydrologicalStation, "kryptonCheckBoxHydrologicalStation");
            this.kryptonCheckBoxHydrologicalStation.Name = "kryptonCheckBoxHydrologicalStation";
            this.kryptonCheckBoxHydrologicalStation.Values.Text = resources.GetString("kryptonCheckBoxHydrologicalStation.Values.Text");
            this.kryptonCheckBoxHydrologicalStation.CheckedChanged += new System.EventHandler(this.kryptonCheckBoxHydrologicalStation_CheckedChanged);
            // 
            // kryptonButtonRemoveAll
            // 
            resources.ApplyResources(this.kryptonButtonRemoveAll, "kryptonButtonRemoveAll");
            this.kryptonButtonRemoveAll.Name = "kryptonButtonRemoveAll";
            this.kryptonButtonRemoveAll.Values.Image = global::CalviNor.Plugins.Tools.Database.Snirh.Properties.Resources.Clean;
            this.kryptonButtonRemoveAll.Values.Text = resources.GetString("kryptonButtonRemoveAll.Values.Text");
            this.kryptonButtonRemoveAll.Click += new System.EventHandler(this.kryptonButtonRemoveAll_Click);
            // 
            // kryptonCheckButtonSelectOnMap
            // 
            resources.ApplyResources(this.kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
            this.kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
            this.kryptonCheckButtonSelectOnMap.Values.Image = global::CalviNor.Plugins.Tools.Database.Snirh.Properties.Resources.SelectPoint;
            this.kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
            this.kryptonCheckButtonSelectOnMap.Click += new System.EventHandler(this.kryptonCheckButtonSelectOnMap_Click);
            // 
            // kryptonButtonRemove
            // 
            resources.ApplyResources(this.kryptonButtonRemove, "kryptonButtonRemove");
            this.kryptonButtonRemove.Name = "kryptonButtonRemove";
            this.kryptonButtonRemove.Values.Image = global::CalviNor.Plugins.Tools.Database.Snirh.Properties.Resources.Delete;
            this.kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
            this.kryptonButtonRemove.Click += new System.EventHandler(this.kryptonButtonRemove_Click);
            // 
            // kryptonDataGridViewInagMonitoringStations
            // 
            this.kryptonDataGridViewInagMonitoringStations.AllowUserToAddRows = false;
            this.kryptonDataGridViewInagMonitoringStations.AllowUserToDeleteRows = false;
            this.kryptonDataGridViewInagMonitoringStations.AllowUserToResizeRows = false;
            resources.ApplyResources(this.kryptonDataGridViewInagMonitoringStations, "kryptonDataGridViewInagMonitoringStations");
            this.kryptonDataGridViewInagMonitoringStations.AutoGenerateColumns = false;
            this.kryptonDataGridViewInagMonitoringStations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.StationTypeName});
            this.kryptonDataGridViewInagMonitoringStations.DataSource = this.inagMonitoringStationBindingSource;
            this.kryptonDataGridViewInagMonitoringStations.Name = "kryptonDataGridViewInagMonitoringStations";
            this.kryptonDataGridViewInagMonitoringStations.ReadOnly = true;
            this.kryptonDataGridViewInagMonitoringStations.RowHeadersVisible = false;
            this.kryptonDataGridViewInagMonitoringStations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // StationTypeName
            // 
            this.StationTypeName.DataPropertyName = "StationTypeName";
            resources.ApplyResources(this.StationTypeName, "StationTypeName");
            this.StationTypeName.Name = "StationTypeName";
            this.StationTypeName.ReadOnly = true;
            // 
            // inagMonitoringStationBindingSource
            // 
            this.inagMonitoringStationBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.InagMonitoringStation);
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridViewInagParameters);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonDataGridViewInagParameters
            // 
            this.kryptonDataGridViewInagParameters.AllowUserToAddRows = false;
            this.kryptonDataGridViewInagParameters.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.kryptonDataGridViewInagParameters, "kryptonDataGridViewInagParameters");
            this.kryptonDataGridViewInagParameters.AutoGenerateColumns = false;
            this.kryptonDataGridViewInagParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.inagNameDataGridViewTextBoxColumn});
            this.kryptonDataGridViewInagParameters.DataSource = this.inagParameterBindingSource;
            this.kryptonDataGridViewInagParameters.Name = "kryptonDataGridViewInagParameters";
            this.kryptonDataGridViewInagParameters.ReadOnly = true;
            this.kryptonDataGridViewInagParameters.RowHeadersVisible = false;
            this.kryptonDataGridViewInagParameters.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridViewInagParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // inagNameDataGridViewTextBoxColumn
            // 
            this.inagNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.inagNameDataGridViewTextBoxColumn.DataPropertyName = "InagName";
            resources.ApplyResources(this.inagNameDataGridViewTextBoxColumn, "inagNameDataGridViewTextBoxColumn");
            this.inagNameDataGridViewTextBoxColumn.Name = "inagNameDataGridViewTextBoxColumn";
            this.inagNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // inagParameterBindingSource
            // 
            this.inagParameterBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.InagParameter);
            // 
            // kryptonButtonDownload
            // 
            resources.ApplyResources(this.kryptonButtonDownload, "kryptonButtonDownload");
            this.kryptonButtonDownload.Name = "kryptonButtonDownload";
            this.kryptonButtonDownload.Values.Image = global::CalviNor.Plugins.Tools.Database.Snirh.Properties.Resources.Download;
            this.kryptonButtonDownload.Values.Text = resources.GetString("kryptonButtonDownload.Values.Text");
            this.kryptonButtonDownload.Click += new System.EventHandler(this.kryptonButtonDownload_Click);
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxOffSet);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxFactor);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.endDateKryptonDateTimePicker);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.startDateKryptonDateTimePicker);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonTextBoxOffSet
            // 
            resources.ApplyResources(this.kryptonTextBoxOffSet, "kryptonTextBoxOffSet");
            this.kryptonTextBoxOffSet.Name = "kryptonTextBoxOffSet";
            this.kryptonTextBoxOffSet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.kryptonTextBoxOffSet_KeyPress);
            this.kryptonTextBoxOffSet.Leave += new System.EventHandler(this.kryptonTextBoxOffSet_Leave);
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonTextBoxFactor
            // 
            resources.ApplyResources(this.kryptonTextBoxFactor, "kryptonTextBoxFactor");
            this.kryptonTextBoxFactor.Name = "kryptonTextBoxFactor";
            this.kryptonTextBoxFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.kryptonTextBoxFactor_KeyPress);
            this.kryptonTextBoxFactor.Leave += new System.EventHandler(this.kryptonTextBoxFactor_Leave);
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
            // endDateKryptonDateTimePicker
            // 
            resources.ApplyResources(this.endDateKryptonDateTimePicker, "endDateKryptonDateTimePicker");
            this.endDateKryptonDateTimePicker.CalendarTodayDate = new System.DateTime(2009, 10, 13, 0, 0, 0, 0);
            this.endDateKryptonDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateKryptonDateTimePicker.Name = "endDateKryptonDateTimePicker";
            this.endDateKryptonDateTimePicker.ShowUpDown = true;
            // 
            // startDateKryptonDateTimePicker
            // 
            resources.ApplyResources(this.startDateKryptonDateTimePicker, "startDateKryptonDateTimePicker");
            this.startDateKryptonDateTimePicker.CalendarTodayDate = new System.DateTime(2009, 10, 13, 0, 0, 0, 0);
            this.startDateKryptonDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateKryptonDateTimePicker.Name = "startDateKryptonDateTimePicker";
            this.startDateKryptonDateTimePicker.ShowUpDown = true;
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButtonDownload);
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgSnirh";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSnirh_FormClosing);
            this.Load += new System.EventHandler(this.DlgSnirh_Load);
            this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
            this.kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
            this.kryptonPanelToolDescription.ResumeLayout(false);
            this.kryptonPanelToolDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).EndInit();
            this.kryptonPanelMain.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewInagMonitoringStations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagMonitoringStationBindingSource)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewInagParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterBindingSource)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewInagMonitoringStations;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton kryptonCheckButtonSelectOnMap;
        private System.Windows.Forms.BindingSource inagMonitoringStationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemoveAll;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonDownload;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxOffSet;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFactor;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker endDateKryptonDateTimePicker;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker startDateKryptonDateTimePicker;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewInagParameters;
        private System.Windows.Forms.BindingSource inagParameterBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn inagNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StationTypeName;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxMeteorologicalStation;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxHydrologicalStation;
    }
}
