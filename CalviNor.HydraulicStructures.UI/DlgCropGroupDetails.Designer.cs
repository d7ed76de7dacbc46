namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgCropGroupDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCropGroupDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox2 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.domainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonSplitContainerBackground = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainerBackgroundBottom = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainerSubDomain = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonDataGridViewSubDomain = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonSplitContainerBottom = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonViewTimeSeries = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.subDomainKkryptonDataGridViewWaterNeeds = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.simulationScenarioDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.waterNeedsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.graphControl1 = new CalviNor.XYGraph.UI.GraphControl();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).BeginInit();
            this.kryptonSplitContainerBackground.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).BeginInit();
            this.kryptonSplitContainerBackground.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom.Panel1)).BeginInit();
            this.kryptonSplitContainerBackgroundBottom.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom.Panel2)).BeginInit();
            this.kryptonSplitContainerBackgroundBottom.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackgroundBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain.Panel1)).BeginInit();
            this.kryptonSplitContainerSubDomain.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain.Panel2)).BeginInit();
            this.kryptonSplitContainerSubDomain.Panel2.SuspendLayout();
            this.kryptonSplitContainerSubDomain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewSubDomain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel1)).BeginInit();
            this.kryptonSplitContainerBottom.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel2)).BeginInit();
            this.kryptonSplitContainerBottom.Panel2.SuspendLayout();
            this.kryptonSplitContainerBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKkryptonDataGridViewWaterNeeds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterNeedsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).BeginInit();
            this.kryptonHeaderGroup5.Panel.SuspendLayout();
            this.kryptonHeaderGroup5.SuspendLayout();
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
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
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
            // kryptonTextBox2
            // 
            this.kryptonTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "CultureGroup", true));
            resources.ApplyResources(this.kryptonTextBox2, "kryptonTextBox2");
            this.kryptonTextBox2.Name = "kryptonTextBox2";
            // 
            // domainBindingSource
            // 
            this.domainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.CropGroup);
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "RepresentativeCulture", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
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
            this.kryptonSplitContainerBackground.Panel2.Controls.Add(this.kryptonSplitContainerBackgroundBottom);
            // 
            // kryptonSplitContainerBackgroundBottom
            // 
            this.kryptonSplitContainerBackgroundBottom.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerBackgroundBottom, "kryptonSplitContainerBackgroundBottom");
            this.kryptonSplitContainerBackgroundBottom.Name = "kryptonSplitContainerBackgroundBottom";
            // 
            // kryptonSplitContainerBackgroundBottom.Panel1
            // 
            this.kryptonSplitContainerBackgroundBottom.Panel1.Controls.Add(this.kryptonSplitContainerSubDomain);
            // 
            // kryptonSplitContainerBackgroundBottom.Panel2
            // 
            this.kryptonSplitContainerBackgroundBottom.Panel2.Controls.Add(this.kryptonSplitContainerBottom);
            // 
            // kryptonSplitContainerSubDomain
            // 
            this.kryptonSplitContainerSubDomain.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerSubDomain, "kryptonSplitContainerSubDomain");
            this.kryptonSplitContainerSubDomain.Name = "kryptonSplitContainerSubDomain";
            // 
            // kryptonSplitContainerSubDomain.Panel1
            // 
            this.kryptonSplitContainerSubDomain.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonSplitContainerSubDomain.Panel2
            // 
            this.kryptonSplitContainerSubDomain.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonDataGridViewSubDomain);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonDataGridViewSubDomain
            // 
            this.kryptonDataGridViewSubDomain.AllowUserToAddRows = false;
            this.kryptonDataGridViewSubDomain.AllowUserToDeleteRows = false;
            this.kryptonDataGridViewSubDomain.AllowUserToResizeRows = false;
            this.kryptonDataGridViewSubDomain.AutoGenerateColumns = false;
            this.kryptonDataGridViewSubDomain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridViewSubDomain.ColumnHeadersVisible = false;
            this.kryptonDataGridViewSubDomain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn});
            this.kryptonDataGridViewSubDomain.DataSource = this.subDomainBindingSource;
            resources.ApplyResources(this.kryptonDataGridViewSubDomain, "kryptonDataGridViewSubDomain");
            this.kryptonDataGridViewSubDomain.Name = "kryptonDataGridViewSubDomain";
            this.kryptonDataGridViewSubDomain.RowHeadersVisible = false;
            this.kryptonDataGridViewSubDomain.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridViewSubDomain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // subDomainBindingSource
            // 
            this.subDomainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Crop);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemove);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonAdd);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonButtonRemove
            // 
            resources.ApplyResources(this.kryptonButtonRemove, "kryptonButtonRemove");
            this.kryptonButtonRemove.Name = "kryptonButtonRemove";
            this.kryptonButtonRemove.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Delete;
            this.kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
            this.kryptonButtonRemove.Click += new System.EventHandler(this.kryptonButtonRemove_Click);
            // 
            // kryptonButtonAdd
            // 
            resources.ApplyResources(this.kryptonButtonAdd, "kryptonButtonAdd");
            this.kryptonButtonAdd.Name = "kryptonButtonAdd";
            this.kryptonButtonAdd.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.kryptonButtonAdd.Values.Text = resources.GetString("kryptonButtonAdd.Values.Text");
            this.kryptonButtonAdd.Click += new System.EventHandler(this.kryptonButtonAdd_Click);
            // 
            // kryptonSplitContainerBottom
            // 
            this.kryptonSplitContainerBottom.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerBottom, "kryptonSplitContainerBottom");
            this.kryptonSplitContainerBottom.Name = "kryptonSplitContainerBottom";
            // 
            // kryptonSplitContainerBottom.Panel1
            // 
            this.kryptonSplitContainerBottom.Panel1.Controls.Add(this.kryptonHeaderGroup4);
            // 
            // kryptonSplitContainerBottom.Panel2
            // 
            this.kryptonSplitContainerBottom.Panel2.Controls.Add(this.kryptonHeaderGroup5);
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButtonViewTimeSeries);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.subDomainKkryptonDataGridViewWaterNeeds);
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonButtonViewTimeSeries
            // 
            resources.ApplyResources(this.kryptonButtonViewTimeSeries, "kryptonButtonViewTimeSeries");
            this.kryptonButtonViewTimeSeries.Name = "kryptonButtonViewTimeSeries";
            this.kryptonButtonViewTimeSeries.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Edit;
            this.kryptonButtonViewTimeSeries.Values.Text = resources.GetString("kryptonButtonViewTimeSeries.Values.Text");
            this.kryptonButtonViewTimeSeries.Click += new System.EventHandler(this.kryptonButtonEditTimeSeries_Click);
            // 
            // subDomainKkryptonDataGridViewWaterNeeds
            // 
            this.subDomainKkryptonDataGridViewWaterNeeds.AllowUserToAddRows = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.AllowUserToDeleteRows = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.AllowUserToResizeRows = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.AutoGenerateColumns = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.subDomainKkryptonDataGridViewWaterNeeds.ColumnHeadersVisible = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.simulationScenarioDataGridViewTextBoxColumn});
            this.subDomainKkryptonDataGridViewWaterNeeds.DataSource = this.waterNeedsBindingSource;
            resources.ApplyResources(this.subDomainKkryptonDataGridViewWaterNeeds, "subDomainKkryptonDataGridViewWaterNeeds");
            this.subDomainKkryptonDataGridViewWaterNeeds.MultiSelect = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.Name = "subDomainKkryptonDataGridViewWaterNeeds";
            this.subDomainKkryptonDataGridViewWaterNeeds.ReadOnly = true;
            this.subDomainKkryptonDataGridViewWaterNeeds.RowHeadersVisible = false;
            this.subDomainKkryptonDataGridViewWaterNeeds.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.subDomainKkryptonDataGridViewWaterNeeds.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.subDomainKkryptonDataGridViewWaterNeeds.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged);
            this.subDomainKkryptonDataGridViewWaterNeeds.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged);
            // 
            // simulationScenarioDataGridViewTextBoxColumn
            // 
            this.simulationScenarioDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.simulationScenarioDataGridViewTextBoxColumn.DataPropertyName = "SimulationScenario";
            this.simulationScenarioDataGridViewTextBoxColumn.FillWeight = 150F;
            resources.ApplyResources(this.simulationScenarioDataGridViewTextBoxColumn, "simulationScenarioDataGridViewTextBoxColumn");
            this.simulationScenarioDataGridViewTextBoxColumn.Name = "simulationScenarioDataGridViewTextBoxColumn";
            this.simulationScenarioDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // waterNeedsBindingSource
            // 
            this.waterNeedsBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterNeeds);
            // 
            // kryptonHeaderGroup5
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5, "kryptonHeaderGroup5");
            this.kryptonHeaderGroup5.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup5.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup5.Name = "kryptonHeaderGroup5";
            // 
            // kryptonHeaderGroup5.Panel
            // 
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.graphControl1);
            this.kryptonHeaderGroup5.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup5.ValuesPrimary.Heading");
            this.kryptonHeaderGroup5.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup5.ValuesPrimary.Image")));
            // 
            // graphControl1
            // 
            resources.ApplyResources(this.graphControl1, "graphControl1");
            this.graphControl1.Name = "graphControl1";
            // 
            // DlgCropGroupDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgCropGroupDetails";
            this.Load += new System.EventHandler(this.DlgCropGroupDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).EndInit();
            this.kryptonSplitContainerBackground.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).EndInit();
            this.kryptonSplitContainerBackground.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).EndInit();
            this.kryptonSplitContainerBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom.Panel1)).EndInit();
            this.kryptonSplitContainerBackgroundBottom.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom.Panel2)).EndInit();
            this.kryptonSplitContainerBackgroundBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackgroundBottom)).EndInit();
            this.kryptonSplitContainerBackgroundBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain.Panel1)).EndInit();
            this.kryptonSplitContainerSubDomain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain.Panel2)).EndInit();
            this.kryptonSplitContainerSubDomain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSubDomain)).EndInit();
            this.kryptonSplitContainerSubDomain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewSubDomain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel1)).EndInit();
            this.kryptonSplitContainerBottom.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel2)).EndInit();
            this.kryptonSplitContainerBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom)).EndInit();
            this.kryptonSplitContainerBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKkryptonDataGridViewWaterNeeds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterNeedsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).EndInit();
            this.kryptonHeaderGroup5.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).EndInit();
            this.kryptonHeaderGroup5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CalviNor.Utils.GenericObjectView<Domain.CropGroup> domainObjectOV;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox2;
        private System.Windows.Forms.BindingSource domainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBackground;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerSubDomain;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewSubDomain;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonAdd;
        private System.Windows.Forms.BindingSource subDomainBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBackgroundBottom;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView subDomainKkryptonDataGridViewWaterNeeds;
        private System.Windows.Forms.BindingSource waterNeedsBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonViewTimeSeries;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBottom;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup4;
        private System.Windows.Forms.DataGridViewTextBoxColumn simulationScenarioDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup5;
        private XYGraph.UI.GraphControl graphControl1;
    }
}
