namespace CalviNor.EnvironmentalMonitoring.UI
{
    partial class DlgTorreniaImportXlsChemestry
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTorreniaImportXlsChemestry));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonImport = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.fieldCampaignNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.monitoringStationNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameterNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesTypeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueFilteredDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesValuesParseFromExcelViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.fieldCampaignKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.fieldCampaignBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButtonAddFieldCampaign = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBoxFileToImport = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonImport);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.timeSeriesValuesParseFromExcelViewKryptonDataGridView);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonButtonImport
            // 
            resources.ApplyResources(this.kryptonButtonImport, "kryptonButtonImport");
            this.kryptonButtonImport.Name = "kryptonButtonImport";
            this.kryptonButtonImport.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Import;
            this.kryptonButtonImport.Values.Text = resources.GetString("kryptonButtonImport.Values.Text");
            this.kryptonButtonImport.Click += new System.EventHandler(this.kryptonButtonImport_Click);
            // 
            // timeSeriesValuesParseFromExcelViewKryptonDataGridView
            // 
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.AllowUserToAddRows = false;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.AllowUserToDeleteRows = false;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.AllowUserToResizeRows = false;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.AutoGenerateColumns = false;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fieldCampaignNameDataGridViewTextBoxColumn,
            this.monitoringStationNameDataGridViewTextBoxColumn,
            this.parameterNameDataGridViewTextBoxColumn,
            this.timeSeriesTypeNameDataGridViewTextBoxColumn,
            this.dateDataGridViewTextBoxColumn,
            this.valueFilteredDataGridViewTextBoxColumn});
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.DataSource = this.timeSeriesValuesParseFromExcelViewBindingSource;
            resources.ApplyResources(this.timeSeriesValuesParseFromExcelViewKryptonDataGridView, "timeSeriesValuesParseFromExcelViewKryptonDataGridView");
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.Name = "timeSeriesValuesParseFromExcelViewKryptonDataGridView";
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.ReadOnly = true;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.RowHeadersVisible = false;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.timeSeriesValuesParseFromExcelViewKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // fieldCampaignNameDataGridViewTextBoxColumn
            // 
            this.fieldCampaignNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fieldCampaignNameDataGridViewTextBoxColumn.DataPropertyName = "FieldCampaignName";
            resources.ApplyResources(this.fieldCampaignNameDataGridViewTextBoxColumn, "fieldCampaignNameDataGridViewTextBoxColumn");
            this.fieldCampaignNameDataGridViewTextBoxColumn.Name = "fieldCampaignNameDataGridViewTextBoxColumn";
            this.fieldCampaignNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // monitoringStationNameDataGridViewTextBoxColumn
            // 
            this.monitoringStationNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.monitoringStationNameDataGridViewTextBoxColumn.DataPropertyName = "MonitoringStationName";
            resources.ApplyResources(this.monitoringStationNameDataGridViewTextBoxColumn, "monitoringStationNameDataGridViewTextBoxColumn");
            this.monitoringStationNameDataGridViewTextBoxColumn.Name = "monitoringStationNameDataGridViewTextBoxColumn";
            this.monitoringStationNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // parameterNameDataGridViewTextBoxColumn
            // 
            this.parameterNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.parameterNameDataGridViewTextBoxColumn.DataPropertyName = "ParameterName";
            resources.ApplyResources(this.parameterNameDataGridViewTextBoxColumn, "parameterNameDataGridViewTextBoxColumn");
            this.parameterNameDataGridViewTextBoxColumn.Name = "parameterNameDataGridViewTextBoxColumn";
            this.parameterNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeSeriesTypeNameDataGridViewTextBoxColumn
            // 
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.DataPropertyName = "TimeSeriesTypeName";
            resources.ApplyResources(this.timeSeriesTypeNameDataGridViewTextBoxColumn, "timeSeriesTypeNameDataGridViewTextBoxColumn");
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.Name = "timeSeriesTypeNameDataGridViewTextBoxColumn";
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dateDataGridViewTextBoxColumn
            // 
            this.dateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
            resources.ApplyResources(this.dateDataGridViewTextBoxColumn, "dateDataGridViewTextBoxColumn");
            this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
            this.dateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // valueFilteredDataGridViewTextBoxColumn
            // 
            this.valueFilteredDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.valueFilteredDataGridViewTextBoxColumn.DataPropertyName = "ValueFiltered";
            resources.ApplyResources(this.valueFilteredDataGridViewTextBoxColumn, "valueFilteredDataGridViewTextBoxColumn");
            this.valueFilteredDataGridViewTextBoxColumn.Name = "valueFilteredDataGridViewTextBoxColumn";
            this.valueFilteredDataGridViewTextBoxColumn.ReadOnly = true;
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
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup2);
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.fieldCampaignKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonAddFieldCampaign);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonBrowse);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxFileToImport);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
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
            // kryptonButtonAddFieldCampaign
            // 
            resources.ApplyResources(this.kryptonButtonAddFieldCampaign, "kryptonButtonAddFieldCampaign");
            this.kryptonButtonAddFieldCampaign.Name = "kryptonButtonAddFieldCampaign";
            this.kryptonButtonAddFieldCampaign.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Add;
            this.kryptonButtonAddFieldCampaign.Values.Text = resources.GetString("kryptonButtonAddFieldCampaign.Values.Text");
            this.kryptonButtonAddFieldCampaign.Click += new System.EventHandler(this.kryptonButtonAddFieldCampaign_Click);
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
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DlgTorreniaImportXlsChemestry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgTorreniaImportXlsChemestry";
            this.Load += new System.EventHandler(this.DlgTorreniaImportXlsChemestry_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSeriesValuesParseFromExcelViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox fieldCampaignKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonAddFieldCampaign;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFileToImport;
        private System.Windows.Forms.BindingSource fieldCampaignBindingSource;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView timeSeriesValuesParseFromExcelViewKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonImport;
        private System.Windows.Forms.BindingSource timeSeriesValuesParseFromExcelViewBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldCampaignNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn monitoringStationNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn parameterNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeSeriesTypeNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueFilteredDataGridViewTextBoxColumn;
    }
}
