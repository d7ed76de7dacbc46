using static CalviNor.Generic.UI.Controls.UCCollapsingPanel;

namespace CalviNor.XYGraph.UI
{
    partial class GraphWindow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphWindow));
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.seriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ucAxisControl1 = new UCAxisControl();
            this.ucSeriesControl1 = new UCSeriesControl();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupExport = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderExportDynamic = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.graphControl1 = new GraphControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.kryptonSplitContainer1.Panel1, "kryptonSplitContainer1.Panel1");
            this.kryptonSplitContainer1.Panel1.SizeChanged += new System.EventHandler(this.kryptonSplitContainer1_Panel1_SizeChanged);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            resources.ApplyResources(this.kryptonSplitContainer1.Panel2, "kryptonSplitContainer1.Panel2");
            this.kryptonSplitContainer1.Panel2.SizeChanged += new System.EventHandler(this.kryptonSplitContainer1_Panel2_SizeChanged);
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup1});
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.ucAxisControl1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.ucSeriesControl1);
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.SizeChanged += new System.EventHandler(this.kryptonHeaderGroup1_Panel_SizeChanged);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroup1
            // 
            resources.ApplyResources(this.buttonSpecHeaderGroup1, "buttonSpecHeaderGroup1");
            this.buttonSpecHeaderGroup1.UniqueName = "51767A3668494B6A51767A3668494B6A";
            this.buttonSpecHeaderGroup1.Click += new System.EventHandler(this.buttonSpecHeaderGroup1_Click);
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Enabled,
            this.nameDataGridViewTextBoxColumn});
            this.kryptonDataGridView1.DataSource = this.seriesBindingSource;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellValueChanged);
            this.kryptonDataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.kryptonDataGridView1_CurrentCellDirtyStateChanged);
            // 
            // Enabled
            // 
            this.Enabled.DataPropertyName = "Enabled";
            resources.ApplyResources(this.Enabled, "Enabled");
            this.Enabled.Name = "Enabled";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // seriesBindingSource
            // 
            this.seriesBindingSource.DataSource = typeof(System.Windows.Forms.DataVisualization.Charting.Series);
            // 
            // ucAxisControl1
            // 
            this.ucAxisControl1.Axises = null;
            this.ucAxisControl1.CollapseDirection = CollapseDirections.Up;
            this.ucAxisControl1.GraphWindow = null;
            resources.ApplyResources(this.ucAxisControl1, "ucAxisControl1");
            this.ucAxisControl1.Name = "ucAxisControl1";
            this.ucAxisControl1.UncollapsedHeight = 183;
            // 
            // ucSeriesControl1
            // 
            this.ucSeriesControl1.CollapseDirection = CollapseDirections.Up;
            resources.ApplyResources(this.ucSeriesControl1, "ucSeriesControl1");
            this.ucSeriesControl1.Name = "ucSeriesControl1";
            this.ucSeriesControl1.Series = null;
            this.ucSeriesControl1.UncollapsedHeight = 164;
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupExport,
            this.buttonSpecHeaderExportDynamic,
            this.buttonSpecHeaderGroup2});
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.graphControl1);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            this.kryptonHeaderGroup2.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesSecondary.Heading");
            // 
            // buttonSpecHeaderGroupExport
            // 
            this.buttonSpecHeaderGroupExport.Image = global::CalviNor.XYGraph.UI.Properties.Resources.Image;
            this.buttonSpecHeaderGroupExport.UniqueName = "F0636148725640DF308C371A9AE4A0CA";
            this.buttonSpecHeaderGroupExport.Click += new System.EventHandler(this.buttonSpecHeaderGroupExport_Click);
            // 
            // buttonSpecHeaderExportDynamic
            // 
            this.buttonSpecHeaderExportDynamic.Image = global::CalviNor.XYGraph.UI.Properties.Resources.Video;
            this.buttonSpecHeaderExportDynamic.UniqueName = "2C34AB9F35DA48C24AA4AA8CC02632F7";
            this.buttonSpecHeaderExportDynamic.Click += new System.EventHandler(this.buttonSpecHeaderExportDynamic_Click);
            // 
            // buttonSpecHeaderGroup2
            // 
            this.buttonSpecHeaderGroup2.Image = global::CalviNor.XYGraph.UI.Properties.Resources.Properties1;
            this.buttonSpecHeaderGroup2.UniqueName = "E957DC8090A4479099883BF768022062";
            this.buttonSpecHeaderGroup2.Click += new System.EventHandler(this.buttonSpecHeaderGroup2_Click);
            // 
            // graphControl1
            // 
            resources.ApplyResources(this.graphControl1, "graphControl1");
            this.graphControl1.Name = "graphControl1";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "GraphImage";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            // 
            // GraphWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.kryptonSplitContainer1);
            this.Name = "GraphWindow";
            this.Load += new System.EventHandler(this.MapWindow_Load);
            this.SizeChanged += new System.EventHandler(this.GraphWindow_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private GraphControl graphControl1;
        private System.Windows.Forms.BindingSource seriesBindingSource;
        private UCAxisControl ucAxisControl1;
        private UCSeriesControl ucSeriesControl1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupExport;
        private new System.Windows.Forms.DataGridViewCheckBoxColumn Enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderExportDynamic;
    }
}
