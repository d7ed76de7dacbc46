namespace CalviNor.Shared.UI
{
    partial class DlgTimeSeriesAddOrEdit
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTimeSeriesAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonComboBoxTimeSeriesTypes = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.timeSeriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.sameMonitoringStationLocationKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.monitoringStationKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.locationLatitudeKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.locationLongitudeKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.parameterKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.parameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.timeSeriesValueKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dateTimeFilterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueFilterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesValueBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.btnImport_KryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnRemove_KryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnEdit_KryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnAdd_KryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTimeSeriesTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxTimeSeriesTypes);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.sameMonitoringStationLocationKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.monitoringStationKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.locationLatitudeKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.locationLongitudeKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.parameterKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.nameKryptonTextBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonComboBoxTimeSeriesTypes
            // 
            this.kryptonComboBoxTimeSeriesTypes.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.timeSeriesBindingSource, "TimeSeriesType", true));
            this.kryptonComboBoxTimeSeriesTypes.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.timeSeriesBindingSource, "TimeSeriesType", true));
            this.kryptonComboBoxTimeSeriesTypes.DropDownWidth = 206;
            resources.ApplyResources(this.kryptonComboBoxTimeSeriesTypes, "kryptonComboBoxTimeSeriesTypes");
            this.kryptonComboBoxTimeSeriesTypes.Name = "kryptonComboBoxTimeSeriesTypes";
            // 
            // timeSeriesBindingSource
            // 
            this.timeSeriesBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeries);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // sameMonitoringStationLocationKryptonCheckBox
            // 
            this.sameMonitoringStationLocationKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.timeSeriesBindingSource, "SameMonitoringStationLocation", true));
            this.sameMonitoringStationLocationKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.sameMonitoringStationLocationKryptonCheckBox, "sameMonitoringStationLocationKryptonCheckBox");
            this.sameMonitoringStationLocationKryptonCheckBox.Name = "sameMonitoringStationLocationKryptonCheckBox";
            this.sameMonitoringStationLocationKryptonCheckBox.Values.Text = resources.GetString("sameMonitoringStationLocationKryptonCheckBox.Values.Text");
            // 
            // monitoringStationKryptonComboBox
            // 
            this.monitoringStationKryptonComboBox.DropDownWidth = 206;
            resources.ApplyResources(this.monitoringStationKryptonComboBox, "monitoringStationKryptonComboBox");
            this.monitoringStationKryptonComboBox.Name = "monitoringStationKryptonComboBox";
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // locationLatitudeKryptonTextBox
            // 
            this.locationLatitudeKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.timeSeriesBindingSource, "Latitude", true));
            resources.ApplyResources(this.locationLatitudeKryptonTextBox, "locationLatitudeKryptonTextBox");
            this.locationLatitudeKryptonTextBox.Name = "locationLatitudeKryptonTextBox";
            // 
            // locationLongitudeKryptonTextBox
            // 
            this.locationLongitudeKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.timeSeriesBindingSource, "Longitude", true));
            resources.ApplyResources(this.locationLongitudeKryptonTextBox, "locationLongitudeKryptonTextBox");
            this.locationLongitudeKryptonTextBox.Name = "locationLongitudeKryptonTextBox";
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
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
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // parameterKryptonComboBox
            // 
            this.parameterKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.timeSeriesBindingSource, "Parameter", true));
            this.parameterKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.timeSeriesBindingSource, "ParameterName", true));
            this.parameterKryptonComboBox.DataSource = this.parameterBindingSource;
            this.parameterKryptonComboBox.DisplayMember = "DisplayName";
            this.parameterKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.parameterKryptonComboBox, "parameterKryptonComboBox");
            this.parameterKryptonComboBox.Name = "parameterKryptonComboBox";
            this.parameterKryptonComboBox.ValueMember = "DisplayName";
            // 
            // parameterBindingSource
            // 
            this.parameterBindingSource.DataSource = typeof(CalviNor.Shared.Domain.Parameter);
            // 
            // nameKryptonTextBox
            // 
            this.nameKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.timeSeriesBindingSource, "ModelDomainName", true));
            resources.ApplyResources(this.nameKryptonTextBox, "nameKryptonTextBox");
            this.nameKryptonTextBox.Name = "nameKryptonTextBox";
            this.nameKryptonTextBox.ReadOnly = true;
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.timeSeriesValueKryptonDataGridView);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // timeSeriesValueKryptonDataGridView
            // 
            this.timeSeriesValueKryptonDataGridView.AllowUserToAddRows = false;
            this.timeSeriesValueKryptonDataGridView.AllowUserToResizeRows = false;
            this.timeSeriesValueKryptonDataGridView.AutoGenerateColumns = false;
            this.timeSeriesValueKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.timeSeriesValueKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTimeFilterDataGridViewTextBoxColumn,
            this.valueFilterDataGridViewTextBoxColumn});
            this.timeSeriesValueKryptonDataGridView.DataSource = this.timeSeriesValueBindingSource;
            resources.ApplyResources(this.timeSeriesValueKryptonDataGridView, "timeSeriesValueKryptonDataGridView");
            this.timeSeriesValueKryptonDataGridView.Name = "timeSeriesValueKryptonDataGridView";
            this.timeSeriesValueKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.timeSeriesValueKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dateTimeFilterDataGridViewTextBoxColumn
            // 
            this.dateTimeFilterDataGridViewTextBoxColumn.DataPropertyName = "Instant";
            dataGridViewCellStyle1.Format = "g";
            dataGridViewCellStyle1.NullValue = null;
            this.dateTimeFilterDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dateTimeFilterDataGridViewTextBoxColumn, "dateTimeFilterDataGridViewTextBoxColumn");
            this.dateTimeFilterDataGridViewTextBoxColumn.Name = "dateTimeFilterDataGridViewTextBoxColumn";
            // 
            // valueFilterDataGridViewTextBoxColumn
            // 
            this.valueFilterDataGridViewTextBoxColumn.DataPropertyName = "ValueFilter";
            resources.ApplyResources(this.valueFilterDataGridViewTextBoxColumn, "valueFilterDataGridViewTextBoxColumn");
            this.valueFilterDataGridViewTextBoxColumn.Name = "valueFilterDataGridViewTextBoxColumn";
            // 
            // timeSeriesValueBindingSource
            // 
            this.timeSeriesValueBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeriesValue);
            this.timeSeriesValueBindingSource.CurrentChanged += new System.EventHandler(this.timeSeriesValueBindingSource_CurrentChanged_1);
            // 
            // monitoringStationBindingSource
            // 
            this.monitoringStationBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonitoringStation);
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnImport_KryptonButton);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnRemove_KryptonButton);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnEdit_KryptonButton);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnAdd_KryptonButton);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // btnImport_KryptonButton
            // 
            resources.ApplyResources(this.btnImport_KryptonButton, "btnImport_KryptonButton");
            this.btnImport_KryptonButton.Name = "btnImport_KryptonButton";
            this.btnImport_KryptonButton.Values.Image = global::CalviNor.Shared.UI.Properties.Resources.Import;
            this.btnImport_KryptonButton.Values.Text = resources.GetString("btnImport_KryptonButton.Values.Text");
            this.btnImport_KryptonButton.Click += new System.EventHandler(this.btnImport_KryptonButton_Click);
            // 
            // btnRemove_KryptonButton
            // 
            resources.ApplyResources(this.btnRemove_KryptonButton, "btnRemove_KryptonButton");
            this.btnRemove_KryptonButton.Name = "btnRemove_KryptonButton";
            this.btnRemove_KryptonButton.Values.Image = global::CalviNor.Shared.UI.Properties.Resources.Delete;
            this.btnRemove_KryptonButton.Values.Text = resources.GetString("btnRemove_KryptonButton.Values.Text");
            this.btnRemove_KryptonButton.Click += new System.EventHandler(this.btnRemove_KryptonButton_Click);
            // 
            // btnEdit_KryptonButton
            // 
            resources.ApplyResources(this.btnEdit_KryptonButton, "btnEdit_KryptonButton");
            this.btnEdit_KryptonButton.Name = "btnEdit_KryptonButton";
            this.btnEdit_KryptonButton.Values.Image = global::CalviNor.Shared.UI.Properties.Resources.Edit;
            this.btnEdit_KryptonButton.Values.Text = resources.GetString("btnEdit_KryptonButton.Values.Text");
            this.btnEdit_KryptonButton.Click += new System.EventHandler(this.btnEdit_KryptonButton_Click);
            // 
            // btnAdd_KryptonButton
            // 
            resources.ApplyResources(this.btnAdd_KryptonButton, "btnAdd_KryptonButton");
            this.btnAdd_KryptonButton.Name = "btnAdd_KryptonButton";
            this.btnAdd_KryptonButton.Values.Image = global::CalviNor.Shared.UI.Properties.Resources.Add;
            this.btnAdd_KryptonButton.Values.Text = resources.GetString("btnAdd_KryptonButton.Values.Text");
            this.btnAdd_KryptonButton.Click += new System.EventHandler(this.btnAdd_KryptonButton_Click);
            // 
            // DlgTimeSeriesAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgTimeSeriesAddOrEdit";
            this.Load += new System.EventHandler(this.DlgTimeSeriesAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTimeSeriesTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValueBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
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
            this.ResumeLayout(false);

        }

        #endregion
        
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private System.Windows.Forms.BindingSource timeSeriesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox nameKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox parameterKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox locationLatitudeKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox locationLongitudeKryptonTextBox;
        private System.Windows.Forms.BindingSource parameterBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private System.Windows.Forms.BindingSource monitoringStationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox monitoringStationKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sameMonitoringStationLocationKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView timeSeriesValueKryptonDataGridView;
        private System.Windows.Forms.BindingSource timeSeriesValueBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnImport_KryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnRemove_KryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnEdit_KryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnAdd_KryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxTimeSeriesTypes;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateTimeFilterDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueFilterDataGridViewTextBoxColumn;
    }
}
