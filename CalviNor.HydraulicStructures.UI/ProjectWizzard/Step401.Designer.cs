namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    partial class Step401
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step401));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonHeaderGroup6 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.irrigationWaterConsumptionDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.irrigationWaterConsumptionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabelValue = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxNewValue = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabelItem = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxItem = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelrrigation = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelCulture = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxIrrigation = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.irrigationMethodBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxCulture = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cropBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonNumericUpDownPerOfTotalEquipped = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabelPreviousYears = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBoxConsiderPreviousYears = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabelYear = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonNumericUpDownYear = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonButtonAddFromInscriptions = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).BeginInit();
            this.kryptonHeaderGroup6.Panel.SuspendLayout();
            this.kryptonHeaderGroup6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationWaterConsumptionDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationWaterConsumptionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).BeginInit();
            this.kryptonHeaderGroup5.Panel.SuspendLayout();
            this.kryptonHeaderGroup5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxIrrigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationMethodBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxCulture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cropBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup6);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup5);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            this.kryptonHeaderGroup2.Paint += new System.Windows.Forms.PaintEventHandler(this.kryptonHeaderGroup2_Paint);
            // 
            // kryptonHeaderGroup6
            // 
            this.kryptonHeaderGroup6.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup1});
            this.kryptonHeaderGroup6.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup6.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup6, "kryptonHeaderGroup6");
            this.kryptonHeaderGroup6.Name = "kryptonHeaderGroup6";
            // 
            // kryptonHeaderGroup6.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup6.Panel, "kryptonHeaderGroup6.Panel");
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.irrigationWaterConsumptionDataGridView);
            this.kryptonHeaderGroup6.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup6.ValuesPrimary.Heading");
            this.kryptonHeaderGroup6.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup6.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroup1
            // 
            this.buttonSpecHeaderGroup1.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Delete;
            resources.ApplyResources(this.buttonSpecHeaderGroup1, "buttonSpecHeaderGroup1");
            this.buttonSpecHeaderGroup1.UniqueName = "40C890D705C047E6B6B6847C02C47F17";
            this.buttonSpecHeaderGroup1.Click += new System.EventHandler(this.buttonSpecHeaderGroup1_Click);
            // 
            // irrigationWaterConsumptionDataGridView
            // 
            this.irrigationWaterConsumptionDataGridView.AllowUserToAddRows = false;
            this.irrigationWaterConsumptionDataGridView.AllowUserToDeleteRows = false;
            this.irrigationWaterConsumptionDataGridView.AutoGenerateColumns = false;
            this.irrigationWaterConsumptionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.irrigationWaterConsumptionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9});
            this.irrigationWaterConsumptionDataGridView.DataSource = this.irrigationWaterConsumptionBindingSource;
            resources.ApplyResources(this.irrigationWaterConsumptionDataGridView, "irrigationWaterConsumptionDataGridView");
            this.irrigationWaterConsumptionDataGridView.Name = "irrigationWaterConsumptionDataGridView";
            this.irrigationWaterConsumptionDataGridView.RowHeadersVisible = false;
            this.irrigationWaterConsumptionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.irrigationWaterConsumptionDataGridView.SelectionChanged += new System.EventHandler(this.irrigationWaterConsumptionDataGridView_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "BlockName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "SubBlockName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "CultureName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "IrrigationMethod";
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "AreaInHa";
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = null;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "AreaFactor";
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "PercentageTheoreticIrrigation";
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = "PercentageObservedIrrigation";
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DataPropertyName = "PercentageSelfSources";
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            // 
            // irrigationWaterConsumptionBindingSource
            // 
            this.irrigationWaterConsumptionBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationWaterConsumption);
            // 
            // kryptonHeaderGroup5
            // 
            this.kryptonHeaderGroup5.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup5.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup5, "kryptonHeaderGroup5");
            this.kryptonHeaderGroup5.Name = "kryptonHeaderGroup5";
            // 
            // kryptonHeaderGroup5.Panel
            // 
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabelValue);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonTextBoxNewValue);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabelItem);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonComboBoxItem);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton2);
            this.kryptonHeaderGroup5.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup5.ValuesPrimary.Heading");
            this.kryptonHeaderGroup5.ValuesPrimary.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Edit;
            // 
            // kryptonLabelValue
            // 
            resources.ApplyResources(this.kryptonLabelValue, "kryptonLabelValue");
            this.kryptonLabelValue.Name = "kryptonLabelValue";
            this.kryptonLabelValue.Values.Text = resources.GetString("kryptonLabelValue.Values.Text");
            // 
            // kryptonTextBoxNewValue
            // 
            resources.ApplyResources(this.kryptonTextBoxNewValue, "kryptonTextBoxNewValue");
            this.kryptonTextBoxNewValue.Name = "kryptonTextBoxNewValue";
            // 
            // kryptonLabelItem
            // 
            resources.ApplyResources(this.kryptonLabelItem, "kryptonLabelItem");
            this.kryptonLabelItem.Name = "kryptonLabelItem";
            this.kryptonLabelItem.Values.Text = resources.GetString("kryptonLabelItem.Values.Text");
            // 
            // kryptonComboBoxItem
            // 
            this.kryptonComboBoxItem.DisplayMember = "ID";
            this.kryptonComboBoxItem.DropDownWidth = 121;
            this.kryptonComboBoxItem.Items.AddRange(new object[] {
            resources.GetString("kryptonComboBoxItem.Items"),
            resources.GetString("kryptonComboBoxItem.Items1"),
            resources.GetString("kryptonComboBoxItem.Items2"),
            resources.GetString("kryptonComboBoxItem.Items3"),
            resources.GetString("kryptonComboBoxItem.Items4")});
            resources.ApplyResources(this.kryptonComboBoxItem, "kryptonComboBoxItem");
            this.kryptonComboBoxItem.Name = "kryptonComboBoxItem";
            this.kryptonComboBoxItem.ValueMember = "ID";
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.PropertiesMulti;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonHeaderGroup4
            // 
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabelrrigation);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabelCulture);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonComboBoxIrrigation);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonComboBoxCulture);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonNumericUpDownPerOfTotalEquipped);
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabelrrigation
            // 
            resources.ApplyResources(this.kryptonLabelrrigation, "kryptonLabelrrigation");
            this.kryptonLabelrrigation.Name = "kryptonLabelrrigation";
            this.kryptonLabelrrigation.Values.Text = resources.GetString("kryptonLabelrrigation.Values.Text");
            // 
            // kryptonLabelCulture
            // 
            resources.ApplyResources(this.kryptonLabelCulture, "kryptonLabelCulture");
            this.kryptonLabelCulture.Name = "kryptonLabelCulture";
            this.kryptonLabelCulture.Values.Text = resources.GetString("kryptonLabelCulture.Values.Text");
            // 
            // kryptonComboBoxIrrigation
            // 
            this.kryptonComboBoxIrrigation.DataSource = this.irrigationMethodBindingSource;
            this.kryptonComboBoxIrrigation.DisplayMember = "Name";
            this.kryptonComboBoxIrrigation.DropDownWidth = 121;
            resources.ApplyResources(this.kryptonComboBoxIrrigation, "kryptonComboBoxIrrigation");
            this.kryptonComboBoxIrrigation.Name = "kryptonComboBoxIrrigation";
            this.kryptonComboBoxIrrigation.ValueMember = "ID";
            // 
            // irrigationMethodBindingSource
            // 
            this.irrigationMethodBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationMethod);
            // 
            // kryptonComboBoxCulture
            // 
            this.kryptonComboBoxCulture.DataSource = this.cropBindingSource;
            this.kryptonComboBoxCulture.DisplayMember = "Name";
            this.kryptonComboBoxCulture.DropDownWidth = 121;
            resources.ApplyResources(this.kryptonComboBoxCulture, "kryptonComboBoxCulture");
            this.kryptonComboBoxCulture.Name = "kryptonComboBoxCulture";
            this.kryptonComboBoxCulture.ValueMember = "ID";
            // 
            // cropBindingSource
            // 
            this.cropBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Crop);
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonNumericUpDownPerOfTotalEquipped
            // 
            resources.ApplyResources(this.kryptonNumericUpDownPerOfTotalEquipped, "kryptonNumericUpDownPerOfTotalEquipped");
            this.kryptonNumericUpDownPerOfTotalEquipped.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.kryptonNumericUpDownPerOfTotalEquipped.Name = "kryptonNumericUpDownPerOfTotalEquipped";
            this.kryptonNumericUpDownPerOfTotalEquipped.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelPreviousYears);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxConsiderPreviousYears);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelYear);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonNumericUpDownYear);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonAddFromInscriptions);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabelPreviousYears
            // 
            resources.ApplyResources(this.kryptonLabelPreviousYears, "kryptonLabelPreviousYears");
            this.kryptonLabelPreviousYears.Name = "kryptonLabelPreviousYears";
            this.kryptonLabelPreviousYears.Values.Text = resources.GetString("kryptonLabelPreviousYears.Values.Text");
            // 
            // kryptonCheckBoxConsiderPreviousYears
            // 
            this.kryptonCheckBoxConsiderPreviousYears.Checked = true;
            this.kryptonCheckBoxConsiderPreviousYears.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxConsiderPreviousYears.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxConsiderPreviousYears, "kryptonCheckBoxConsiderPreviousYears");
            this.kryptonCheckBoxConsiderPreviousYears.Name = "kryptonCheckBoxConsiderPreviousYears";
            this.kryptonCheckBoxConsiderPreviousYears.Values.Text = resources.GetString("kryptonCheckBoxConsiderPreviousYears.Values.Text");
            // 
            // kryptonLabelYear
            // 
            resources.ApplyResources(this.kryptonLabelYear, "kryptonLabelYear");
            this.kryptonLabelYear.Name = "kryptonLabelYear";
            this.kryptonLabelYear.Values.Text = resources.GetString("kryptonLabelYear.Values.Text");
            // 
            // kryptonNumericUpDownYear
            // 
            resources.ApplyResources(this.kryptonNumericUpDownYear, "kryptonNumericUpDownYear");
            this.kryptonNumericUpDownYear.Maximum = new decimal(new int[] {
            2050,
            0,
            0,
            0});
            this.kryptonNumericUpDownYear.Minimum = new decimal(new int[] {
            1970,
            0,
            0,
            0});
            this.kryptonNumericUpDownYear.Name = "kryptonNumericUpDownYear";
            this.kryptonNumericUpDownYear.Value = new decimal(new int[] {
            1970,
            0,
            0,
            0});
            // 
            // kryptonButtonAddFromInscriptions
            // 
            resources.ApplyResources(this.kryptonButtonAddFromInscriptions, "kryptonButtonAddFromInscriptions");
            this.kryptonButtonAddFromInscriptions.Name = "kryptonButtonAddFromInscriptions";
            this.kryptonButtonAddFromInscriptions.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.kryptonButtonAddFromInscriptions.Values.Text = resources.GetString("kryptonButtonAddFromInscriptions.Values.Text");
            this.kryptonButtonAddFromInscriptions.Click += new System.EventHandler(this.kryptonButtonAddFromInscriptions_Click);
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTreeView1);
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonTreeView1
            // 
            this.kryptonTreeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            this.kryptonTreeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.GroupBoxContent;
            this.kryptonTreeView1.HideSelection = false;
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // Step401
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step401";
            this.NextStep = "Step403";
            this.PreviousStep = "Step4";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).EndInit();
            this.kryptonHeaderGroup6.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).EndInit();
            this.kryptonHeaderGroup6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.irrigationWaterConsumptionDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationWaterConsumptionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).EndInit();
            this.kryptonHeaderGroup5.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup5.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).EndInit();
            this.kryptonHeaderGroup5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxIrrigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationMethodBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxCulture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cropBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
