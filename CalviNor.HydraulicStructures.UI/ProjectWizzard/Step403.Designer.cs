namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    partial class Step403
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step403));
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle nameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle octoberCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle novemberCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle decemberCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle januaryCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle februaryCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle marchCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle aprilCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle mayCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle juneCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle julyCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle augustCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle septemberCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle globalCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonApplyToMonth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonNumericUpDownFactorValue = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonRadioButton2 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButton1 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.simulationScenarioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.octoberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.novemberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.decemberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.januaryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.februaryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.marchDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aprilDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.juneDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.julyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.augustDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.septemberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Global = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.monthlyCiclicTimeSeriesHelperBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthlyCiclicTimeSeriesHelperBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup1.ValuesPrimary.Description = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Description");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup3
            // 
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonApplyToMonth);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonNumericUpDownFactorValue);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonButtonApplyToMonth
            // 
            resources.ApplyResources(this.kryptonButtonApplyToMonth, "kryptonButtonApplyToMonth");
            this.kryptonButtonApplyToMonth.Name = "kryptonButtonApplyToMonth";
            this.kryptonButtonApplyToMonth.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Ticket;
            this.kryptonButtonApplyToMonth.Values.Text = resources.GetString("kryptonButtonApplyToMonth.Values.Text");
            this.kryptonButtonApplyToMonth.Click += new System.EventHandler(this.kryptonButtonApplyToMonth_Click);
            // 
            // kryptonNumericUpDownFactorValue
            // 
            resources.ApplyResources(this.kryptonNumericUpDownFactorValue, "kryptonNumericUpDownFactorValue");
            this.kryptonNumericUpDownFactorValue.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.kryptonNumericUpDownFactorValue.Name = "kryptonNumericUpDownFactorValue";
            this.kryptonNumericUpDownFactorValue.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButton2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButton1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonRadioButton2
            // 
            resources.ApplyResources(this.kryptonRadioButton2, "kryptonRadioButton2");
            this.kryptonRadioButton2.Name = "kryptonRadioButton2";
            this.kryptonRadioButton2.Values.Text = resources.GetString("kryptonRadioButton2.Values.Text");
            // 
            // kryptonRadioButton1
            // 
            this.kryptonRadioButton1.Checked = true;
            resources.ApplyResources(this.kryptonRadioButton1, "kryptonRadioButton1");
            this.kryptonRadioButton1.Name = "kryptonRadioButton1";
            this.kryptonRadioButton1.Values.Text = resources.GetString("kryptonRadioButton1.Values.Text");
            this.kryptonRadioButton1.CheckedChanged += new System.EventHandler(this.kryptonRadioButton1_CheckedChanged);
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Ticket;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DataSource = this.simulationScenarioBindingSource;
            this.kryptonComboBox1.DisplayMember = "Description";
            this.kryptonComboBox1.DropDownWidth = 180;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            this.kryptonComboBox1.ValueMember = "Description";
            // 
            // simulationScenarioBindingSource
            // 
            this.simulationScenarioBindingSource.DataSource = typeof(CalviNor.Shared.Domain.SimulationScenario);
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.octoberDataGridViewTextBoxColumn,
            this.novemberDataGridViewTextBoxColumn,
            this.decemberDataGridViewTextBoxColumn,
            this.januaryDataGridViewTextBoxColumn,
            this.februaryDataGridViewTextBoxColumn,
            this.marchDataGridViewTextBoxColumn,
            this.aprilDataGridViewTextBoxColumn,
            this.mayDataGridViewTextBoxColumn,
            this.juneDataGridViewTextBoxColumn,
            this.julyDataGridViewTextBoxColumn,
            this.augustDataGridViewTextBoxColumn,
            this.septemberDataGridViewTextBoxColumn,
            this.Global});
            this.kryptonDataGridView1.DataSource = this.monthlyCiclicTimeSeriesHelperBindingSource;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersVisible = false;
            rowsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.kryptonDataGridView1.RowsDefaultCellStyle = rowsCellStyle;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            nameCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = nameCellStyle;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // octoberDataGridViewTextBoxColumn
            // 
            this.octoberDataGridViewTextBoxColumn.DataPropertyName = "October";
            octoberCellStyle.Format = "N0";
            octoberCellStyle.NullValue = null;
            this.octoberDataGridViewTextBoxColumn.DefaultCellStyle = octoberCellStyle;
            resources.ApplyResources(this.octoberDataGridViewTextBoxColumn, "octoberDataGridViewTextBoxColumn");
            this.octoberDataGridViewTextBoxColumn.Name = "octoberDataGridViewTextBoxColumn";
            // 
            // novemberDataGridViewTextBoxColumn
            // 
            this.novemberDataGridViewTextBoxColumn.DataPropertyName = "November";
            novemberCellStyle.Format = "N0";
            this.novemberDataGridViewTextBoxColumn.DefaultCellStyle = novemberCellStyle;
            resources.ApplyResources(this.novemberDataGridViewTextBoxColumn, "novemberDataGridViewTextBoxColumn");
            this.novemberDataGridViewTextBoxColumn.Name = "novemberDataGridViewTextBoxColumn";
            // 
            // decemberDataGridViewTextBoxColumn
            // 
            this.decemberDataGridViewTextBoxColumn.DataPropertyName = "December";
            decemberCellStyle.Format = "N0";
            decemberCellStyle.NullValue = null;
            this.decemberDataGridViewTextBoxColumn.DefaultCellStyle = decemberCellStyle;
            resources.ApplyResources(this.decemberDataGridViewTextBoxColumn, "decemberDataGridViewTextBoxColumn");
            this.decemberDataGridViewTextBoxColumn.Name = "decemberDataGridViewTextBoxColumn";
            // 
            // januaryDataGridViewTextBoxColumn
            // 
            this.januaryDataGridViewTextBoxColumn.DataPropertyName = "January";
            januaryCellStyle.Format = "N0";
            this.januaryDataGridViewTextBoxColumn.DefaultCellStyle = januaryCellStyle;
            resources.ApplyResources(this.januaryDataGridViewTextBoxColumn, "januaryDataGridViewTextBoxColumn");
            this.januaryDataGridViewTextBoxColumn.Name = "januaryDataGridViewTextBoxColumn";
            // 
            // februaryDataGridViewTextBoxColumn
            // 
            this.februaryDataGridViewTextBoxColumn.DataPropertyName = "February";
            februaryCellStyle.Format = "N0";
            this.februaryDataGridViewTextBoxColumn.DefaultCellStyle = februaryCellStyle;
            resources.ApplyResources(this.februaryDataGridViewTextBoxColumn, "februaryDataGridViewTextBoxColumn");
            this.februaryDataGridViewTextBoxColumn.Name = "februaryDataGridViewTextBoxColumn";
            // 
            // marchDataGridViewTextBoxColumn
            // 
            this.marchDataGridViewTextBoxColumn.DataPropertyName = "March";
            marchCellStyle.Format = "N0";
            this.marchDataGridViewTextBoxColumn.DefaultCellStyle = marchCellStyle;
            resources.ApplyResources(this.marchDataGridViewTextBoxColumn, "marchDataGridViewTextBoxColumn");
            this.marchDataGridViewTextBoxColumn.Name = "marchDataGridViewTextBoxColumn";
            // 
            // aprilDataGridViewTextBoxColumn
            // 
            this.aprilDataGridViewTextBoxColumn.DataPropertyName = "April";
            aprilCellStyle.Format = "N0";
            this.aprilDataGridViewTextBoxColumn.DefaultCellStyle = aprilCellStyle;
            resources.ApplyResources(this.aprilDataGridViewTextBoxColumn, "aprilDataGridViewTextBoxColumn");
            this.aprilDataGridViewTextBoxColumn.Name = "aprilDataGridViewTextBoxColumn";
            // 
            // mayDataGridViewTextBoxColumn
            // 
            this.mayDataGridViewTextBoxColumn.DataPropertyName = "May";
            mayCellStyle.Format = "N0";
            this.mayDataGridViewTextBoxColumn.DefaultCellStyle = mayCellStyle;
            resources.ApplyResources(this.mayDataGridViewTextBoxColumn, "mayDataGridViewTextBoxColumn");
            this.mayDataGridViewTextBoxColumn.Name = "mayDataGridViewTextBoxColumn";
            // 
            // juneDataGridViewTextBoxColumn
            // 
            this.juneDataGridViewTextBoxColumn.DataPropertyName = "June";
            juneCellStyle.Format = "N0";
            this.juneDataGridViewTextBoxColumn.DefaultCellStyle = juneCellStyle;
            resources.ApplyResources(this.juneDataGridViewTextBoxColumn, "juneDataGridViewTextBoxColumn");
            this.juneDataGridViewTextBoxColumn.Name = "juneDataGridViewTextBoxColumn";
            // 
            // julyDataGridViewTextBoxColumn
            // 
            this.julyDataGridViewTextBoxColumn.DataPropertyName = "July";
            julyCellStyle.Format = "N0";
            this.julyDataGridViewTextBoxColumn.DefaultCellStyle = julyCellStyle;
            resources.ApplyResources(this.julyDataGridViewTextBoxColumn, "julyDataGridViewTextBoxColumn");
            this.julyDataGridViewTextBoxColumn.Name = "julyDataGridViewTextBoxColumn";
            // 
            // augustDataGridViewTextBoxColumn
            // 
            this.augustDataGridViewTextBoxColumn.DataPropertyName = "August";
            augustCellStyle.Format = "N0";
            this.augustDataGridViewTextBoxColumn.DefaultCellStyle = augustCellStyle;
            resources.ApplyResources(this.augustDataGridViewTextBoxColumn, "augustDataGridViewTextBoxColumn");
            this.augustDataGridViewTextBoxColumn.Name = "augustDataGridViewTextBoxColumn";
            // 
            // septemberDataGridViewTextBoxColumn
            // 
            this.septemberDataGridViewTextBoxColumn.DataPropertyName = "September";
            septemberCellStyle.Format = "N0";
            this.septemberDataGridViewTextBoxColumn.DefaultCellStyle = septemberCellStyle;
            resources.ApplyResources(this.septemberDataGridViewTextBoxColumn, "septemberDataGridViewTextBoxColumn");
            this.septemberDataGridViewTextBoxColumn.Name = "septemberDataGridViewTextBoxColumn";
            // 
            // Global
            // 
            this.Global.DataPropertyName = "GlobalValue";
            globalCellStyle.Format = "N0";
            globalCellStyle.NullValue = null;
            this.Global.DefaultCellStyle = globalCellStyle;
            resources.ApplyResources(this.Global, "Global");
            this.Global.Name = "Global";
            this.Global.ReadOnly = true;
            // 
            // monthlyCiclicTimeSeriesHelperBindingSource
            // 
            this.monthlyCiclicTimeSeriesHelperBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonthlyCiclicTimeSeriesHelper);
            // 
            // Step403
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step403";
            this.NextStep = "Step5";
            this.PreviousStep = "Step401";
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthlyCiclicTimeSeriesHelperBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource monthlyCiclicTimeSeriesHelperBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonApplyToMonth;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDownFactorValue;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private System.Windows.Forms.BindingSource simulationScenarioBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton2;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton1;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn octoberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn novemberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn decemberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn januaryDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn februaryDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn marchDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aprilDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mayDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn juneDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn julyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn augustDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn septemberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Global;
    }
}
