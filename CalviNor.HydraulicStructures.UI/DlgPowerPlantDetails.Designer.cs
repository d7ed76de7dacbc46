using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgPowerPlantDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPowerPlantDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxEnergyTariffs = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.powerPlantBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxTo = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.waterContainerBindingSourceTo = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxFrom = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.waterContainerBindingSourceFrom = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonLabelDescription = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonDataGridViewTurbine = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NominalFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TurbineStatusType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nominalFlowDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.turbineStatusTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonSplitContainerBackground = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonEditTurbine = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxEnergyTariffs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerPlantBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewTurbine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).BeginInit();
            this.kryptonSplitContainerBackground.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).BeginInit();
            this.kryptonSplitContainerBackground.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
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
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxEnergyTariffs);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxTo);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxFrom);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelDescription);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonComboBoxEnergyTariffs
            // 
            this.kryptonComboBoxEnergyTariffs.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.powerPlantBindingSource, "EnergyTariff", true));
            this.kryptonComboBoxEnergyTariffs.DropDownWidth = 202;
            resources.ApplyResources(this.kryptonComboBoxEnergyTariffs, "kryptonComboBoxEnergyTariffs");
            this.kryptonComboBoxEnergyTariffs.Name = "kryptonComboBoxEnergyTariffs";
            // 
            // powerPlantBindingSource
            // 
            this.powerPlantBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.PowerPlant);
            // 
            // kryptonComboBoxTo
            // 
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.powerPlantBindingSource, "To", true));
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.powerPlantBindingSource, "To", true));
            this.kryptonComboBoxTo.DataSource = this.waterContainerBindingSourceTo;
            this.kryptonComboBoxTo.DisplayMember = "Name";
            this.kryptonComboBoxTo.DropDownWidth = 121;
            resources.ApplyResources(this.kryptonComboBoxTo, "kryptonComboBoxTo");
            this.kryptonComboBoxTo.Name = "kryptonComboBoxTo";
            this.kryptonComboBoxTo.ValueMember = "ID";
            // 
            // waterContainerBindingSourceTo
            // 
            this.waterContainerBindingSourceTo.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // kryptonComboBoxFrom
            // 
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.powerPlantBindingSource, "From", true));
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.powerPlantBindingSource, "From", true));
            this.kryptonComboBoxFrom.DataSource = this.waterContainerBindingSourceFrom;
            this.kryptonComboBoxFrom.DisplayMember = "Name";
            this.kryptonComboBoxFrom.DropDownWidth = 202;
            resources.ApplyResources(this.kryptonComboBoxFrom, "kryptonComboBoxFrom");
            this.kryptonComboBoxFrom.Name = "kryptonComboBoxFrom";
            this.kryptonComboBoxFrom.ValueMember = "ID";
            // 
            // waterContainerBindingSourceFrom
            // 
            this.waterContainerBindingSourceFrom.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonRichTextBox1
            // 
            this.kryptonRichTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.powerPlantBindingSource, "Description", true));
            resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
            this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
            // 
            // kryptonLabelDescription
            // 
            resources.ApplyResources(this.kryptonLabelDescription, "kryptonLabelDescription");
            this.kryptonLabelDescription.Name = "kryptonLabelDescription";
            this.kryptonLabelDescription.Values.Text = resources.GetString("kryptonLabelDescription.Values.Text");
            // 
            // kryptonLabelName
            // 
            resources.ApplyResources(this.kryptonLabelName, "kryptonLabelName");
            this.kryptonLabelName.Name = "kryptonLabelName";
            this.kryptonLabelName.Values.Text = resources.GetString("kryptonLabelName.Values.Text");
            // 
            // kryptonTextBoxName
            // 
            this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.powerPlantBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
            this.kryptonTextBoxName.Name = "kryptonTextBoxName";
            // 
            // kryptonDataGridViewTurbine
            // 
            this.kryptonDataGridViewTurbine.AllowUserToAddRows = false;
            this.kryptonDataGridViewTurbine.AllowUserToDeleteRows = false;
            this.kryptonDataGridViewTurbine.AllowUserToResizeRows = false;
            this.kryptonDataGridViewTurbine.AutoGenerateColumns = false;
            this.kryptonDataGridViewTurbine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridViewTurbine.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.NominalFlow,
            this.TurbineStatusType,
            this.nominalFlowDataGridViewTextBoxColumn,
            this.turbineStatusTypeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn});
            this.kryptonDataGridViewTurbine.DataSource = this.subDomainBindingSource;
            resources.ApplyResources(this.kryptonDataGridViewTurbine, "kryptonDataGridViewTurbine");
            this.kryptonDataGridViewTurbine.Name = "kryptonDataGridViewTurbine";
            this.kryptonDataGridViewTurbine.ReadOnly = true;
            this.kryptonDataGridViewTurbine.RowHeadersVisible = false;
            this.kryptonDataGridViewTurbine.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridViewTurbine.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // columnName
            // 
            this.columnName.DataPropertyName = "Name";
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            // 
            // NominalFlow
            // 
            this.NominalFlow.DataPropertyName = "NominalFlow";
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = null;
            this.NominalFlow.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.NominalFlow, "NominalFlow");
            this.NominalFlow.Name = "NominalFlow";
            this.NominalFlow.ReadOnly = true;
            // 
            // TurbineStatusType
            // 
            this.TurbineStatusType.DataPropertyName = "TurbineStatusType";
            resources.ApplyResources(this.TurbineStatusType, "TurbineStatusType");
            this.TurbineStatusType.Name = "TurbineStatusType";
            this.TurbineStatusType.ReadOnly = true;
            // 
            // nominalFlowDataGridViewTextBoxColumn
            // 
            this.nominalFlowDataGridViewTextBoxColumn.DataPropertyName = "NominalFlow";
            resources.ApplyResources(this.nominalFlowDataGridViewTextBoxColumn, "nominalFlowDataGridViewTextBoxColumn");
            this.nominalFlowDataGridViewTextBoxColumn.Name = "nominalFlowDataGridViewTextBoxColumn";
            this.nominalFlowDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // turbineStatusTypeDataGridViewTextBoxColumn
            // 
            this.turbineStatusTypeDataGridViewTextBoxColumn.DataPropertyName = "TurbineStatusType";
            resources.ApplyResources(this.turbineStatusTypeDataGridViewTextBoxColumn, "turbineStatusTypeDataGridViewTextBoxColumn");
            this.turbineStatusTypeDataGridViewTextBoxColumn.Name = "turbineStatusTypeDataGridViewTextBoxColumn";
            this.turbineStatusTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            resources.ApplyResources(this.descriptionDataGridViewTextBoxColumn, "descriptionDataGridViewTextBoxColumn");
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // subDomainBindingSource
            // 
            this.subDomainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Turbine);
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
            this.kryptonSplitContainerBackground.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonHeaderGroup3
            // 
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonEditTurbine);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButtonEditTurbine
            // 
            resources.ApplyResources(this.kryptonButtonEditTurbine, "kryptonButtonEditTurbine");
            this.kryptonButtonEditTurbine.Name = "kryptonButtonEditTurbine";
            this.kryptonButtonEditTurbine.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Edit;
            this.kryptonButtonEditTurbine.Values.Text = resources.GetString("kryptonButtonEditTurbine.Values.Text");
            this.kryptonButtonEditTurbine.Click += new System.EventHandler(this.kryptonButtonEditTurbine_Click);
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridViewTurbine);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // DlgPowerPlantDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgPowerPlantDetails";
            this.Load += new System.EventHandler(this.DlgPowerPlantDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxEnergyTariffs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerPlantBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewTurbine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).EndInit();
            this.kryptonSplitContainerBackground.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).EndInit();
            this.kryptonSplitContainerBackground.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).EndInit();
            this.kryptonSplitContainerBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelDescription;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
        private System.Windows.Forms.BindingSource powerPlantBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxTo;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxFrom;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxEnergyTariffs;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewTurbine;
        private System.Windows.Forms.BindingSource subDomainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBackground;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.DataGridViewTextBoxColumn elevationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nominalPowerUnitaryDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalLoadLossnAConductForACertainFlowDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn turbineEfficiencyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn generatorEfficiencyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn transformerEfficiencyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn transformerPowerDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource waterContainerBindingSourceFrom;
        private System.Windows.Forms.BindingSource waterContainerBindingSourceTo;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonEditTurbine;
        private System.Windows.Forms.DataGridViewTextBoxColumn energyBalancesDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn startOperationNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn startOperationConditionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stopOperationNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stopOperationConditionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn powerPlantDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn NominalFlow;
        private System.Windows.Forms.DataGridViewTextBoxColumn TurbineStatusType;
        private System.Windows.Forms.DataGridViewTextBoxColumn nominalFlowDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn turbineStatusTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
    }
}
