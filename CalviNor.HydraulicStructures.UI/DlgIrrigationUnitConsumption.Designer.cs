#pragma warning disable 1591

namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgIrrigationUnitConsumption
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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIrrigationUnitConsumption));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonCheckAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.irrigationUnitKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.loadIrrigationUnitColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.irrigationUnitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.simulationScenarioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonPath = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxPathToFile = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonDateTimePickerEnd = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonDateTimePickerStart = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.kryptonSplitContainerBackground = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonButtonUncheckAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonGenerate = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).BeginInit();
            this.kryptonSplitContainerBackground.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).BeginInit();
            this.kryptonSplitContainerBackground.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainerBackground);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonUncheckAll);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonCheckAll);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.irrigationUnitKryptonDataGridView);
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonButtonCheckAll
            // 
            resources.ApplyResources(this.kryptonButtonCheckAll, "kryptonButtonCheckAll");
            this.kryptonButtonCheckAll.Name = "kryptonButtonCheckAll";
            this.kryptonButtonCheckAll.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Check;
            this.kryptonButtonCheckAll.Values.Text = resources.GetString("kryptonButtonCheckAll.Values.Text");
            this.kryptonButtonCheckAll.Click += new System.EventHandler(this.kryptonButtonCheckAll_Click);
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DataSource = this.simulationScenarioBindingSource;
            this.kryptonComboBox1.DisplayMember = "Name";
            this.kryptonComboBox1.DropDownWidth = 180;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            this.kryptonComboBox1.ValueMember = "Description";
            // 
            // irrigationUnitKryptonDataGridView
            // 
            this.irrigationUnitKryptonDataGridView.AllowUserToAddRows = false;
            this.irrigationUnitKryptonDataGridView.AllowUserToDeleteRows = false;
            this.irrigationUnitKryptonDataGridView.AllowUserToResizeRows = false;
            this.irrigationUnitKryptonDataGridView.AutoGenerateColumns = false;
            this.irrigationUnitKryptonDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.irrigationUnitKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.loadIrrigationUnitColumn,
            this.nameDataGridViewTextBoxColumn});
            this.irrigationUnitKryptonDataGridView.DataSource = this.irrigationUnitBindingSource;
            resources.ApplyResources(this.irrigationUnitKryptonDataGridView, "irrigationUnitKryptonDataGridView");
            this.irrigationUnitKryptonDataGridView.MultiSelect = false;
            this.irrigationUnitKryptonDataGridView.Name = "irrigationUnitKryptonDataGridView";
            this.irrigationUnitKryptonDataGridView.RowHeadersVisible = false;
            this.irrigationUnitKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.irrigationUnitKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // loadIrrigationUnitColumn
            // 
            this.loadIrrigationUnitColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            this.loadIrrigationUnitColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.loadIrrigationUnitColumn.FalseValue = null;
            resources.ApplyResources(this.loadIrrigationUnitColumn, "loadIrrigationUnitColumn");
            this.loadIrrigationUnitColumn.IndeterminateValue = null;
            this.loadIrrigationUnitColumn.Name = "loadIrrigationUnitColumn";
            this.loadIrrigationUnitColumn.TrueValue = null;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // irrigationUnitBindingSource
            // 
            this.irrigationUnitBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationUnit);
            // 
            // simulationScenarioBindingSource
            // 
            this.simulationScenarioBindingSource.DataSource = typeof(CalviNor.Shared.Domain.SimulationScenario);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonGenerate);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonPath);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxPathToFile);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonDateTimePickerEnd);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonDateTimePickerStart);
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonButtonPath
            // 
            resources.ApplyResources(this.kryptonButtonPath, "kryptonButtonPath");
            this.kryptonButtonPath.Name = "kryptonButtonPath";
            this.kryptonButtonPath.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Folder;
            this.kryptonButtonPath.Values.Text = resources.GetString("kryptonButtonPath.Values.Text");
            this.kryptonButtonPath.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonTextBoxPathToFile
            // 
            resources.ApplyResources(this.kryptonTextBoxPathToFile, "kryptonTextBoxPathToFile");
            this.kryptonTextBoxPathToFile.Name = "kryptonTextBoxPathToFile";
            // 
            // kryptonDateTimePickerEnd
            // 
            this.kryptonDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.kryptonDateTimePickerEnd, "kryptonDateTimePickerEnd");
            this.kryptonDateTimePickerEnd.Name = "kryptonDateTimePickerEnd";
            this.kryptonDateTimePickerEnd.ValueNullable = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            // 
            // kryptonDateTimePickerStart
            // 
            this.kryptonDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.kryptonDateTimePickerStart, "kryptonDateTimePickerStart");
            this.kryptonDateTimePickerStart.Name = "kryptonDateTimePickerStart";
            this.kryptonDateTimePickerStart.ValueNullable = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            // 
            // kryptonSplitContainerBackground
            // 
            this.kryptonSplitContainerBackground.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerBackground, "kryptonSplitContainerBackground");
            this.kryptonSplitContainerBackground.Name = "kryptonSplitContainerBackground";
            // 
            // kryptonSplitContainerBackground.Panel1
            // 
            this.kryptonSplitContainerBackground.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainerBackground.Panel2
            // 
            this.kryptonSplitContainerBackground.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonButtonUncheckAll
            // 
            resources.ApplyResources(this.kryptonButtonUncheckAll, "kryptonButtonUncheckAll");
            this.kryptonButtonUncheckAll.Name = "kryptonButtonUncheckAll";
            this.kryptonButtonUncheckAll.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Uncheck;
            this.kryptonButtonUncheckAll.Values.Text = resources.GetString("kryptonButtonUncheckAll.Values.Text");
            this.kryptonButtonUncheckAll.Click += new System.EventHandler(this.kryptonButtonUncheckAll_Click);
            // 
            // kryptonButtonGenerate
            // 
            resources.ApplyResources(this.kryptonButtonGenerate, "kryptonButtonGenerate");
            this.kryptonButtonGenerate.Name = "kryptonButtonGenerate";
            this.kryptonButtonGenerate.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.PropertiesMulti;
            this.kryptonButtonGenerate.Values.Text = resources.GetString("kryptonButtonGenerate.Values.Text");
            this.kryptonButtonGenerate.Click += new System.EventHandler(this.kryptonButtonGenerate_Click);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // DlgIrrigationUnitConsumption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgIrrigationUnitConsumption";
            this.Load += new System.EventHandler(this.DlgCreateConsumption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).EndInit();
            this.kryptonSplitContainerBackground.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).EndInit();
            this.kryptonSplitContainerBackground.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).EndInit();
            this.kryptonSplitContainerBackground.ResumeLayout(false);
            this.ResumeLayout(false);

		}

	    #endregion

        private System.Windows.Forms.BindingSource irrigationUnitBindingSource;
        private System.Windows.Forms.BindingSource simulationScenarioBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView irrigationUnitKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonPath;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxPathToFile;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerEnd;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerStart;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBackground;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonGenerate;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn loadIrrigationUnitColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonUncheckAll;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonCheckAll;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    }
}

#pragma warning restore 1591
