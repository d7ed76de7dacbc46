namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    partial class Step4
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step4));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.mapControl1 = new CalviNor.GIS.UI.MapControl();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupUncheckAll = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupCheckAll = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kryptonHeaderGroupLosses = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.irrigationUnitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.simulationScenarioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLosses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLosses.Panel)).BeginInit();
            this.kryptonHeaderGroupLosses.Panel.SuspendLayout();
            this.kryptonHeaderGroupLosses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).BeginInit();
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.mapControl1);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // mapControl1
            // 
            this.mapControl1.Description = "Map Control";
            resources.ApplyResources(this.mapControl1, "mapControl1");
            this.mapControl1.LayerManager = null;
            this.mapControl1.Name = "mapControl1";
            this.mapControl1.PanToolContextMenuStrip = null;
            this.mapControl1.ShowLegendWindow = false;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupUncheckAll,
            this.buttonSpecHeaderGroupCheckAll});
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroupLosses);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTreeView1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroupUncheckAll
            // 
            this.buttonSpecHeaderGroupUncheckAll.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Uncheck;
            this.buttonSpecHeaderGroupUncheckAll.UniqueName = "15395A5D8FCE41BD97955F2786753BD3";
            this.buttonSpecHeaderGroupUncheckAll.Click += new System.EventHandler(this.buttonSpecHeaderGroupUncheckAll_Click);
            // 
            // buttonSpecHeaderGroupCheckAll
            // 
            this.buttonSpecHeaderGroupCheckAll.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Check;
            this.buttonSpecHeaderGroupCheckAll.UniqueName = "0F4D658098C547B9A79DB030EDD58122";
            this.buttonSpecHeaderGroupCheckAll.Click += new System.EventHandler(this.buttonSpecHeaderGroupCheckAll_Click);
            // 
            // kryptonHeaderGroupLosses
            // 
            this.kryptonHeaderGroupLosses.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroupLosses.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroupLosses, "kryptonHeaderGroupLosses");
            this.kryptonHeaderGroupLosses.Name = "kryptonHeaderGroupLosses";
            // 
            // kryptonHeaderGroupLosses.Panel
            // 
            this.kryptonHeaderGroupLosses.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroupLosses.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroupLosses.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroupLosses.ValuesPrimary.Heading");
            this.kryptonHeaderGroupLosses.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroupLosses.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.irrigationUnitBindingSource, "DistributionLoss", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // irrigationUnitBindingSource
            // 
            this.irrigationUnitBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationUnit);
            // 
            // kryptonTreeView1
            // 
            this.kryptonTreeView1.BackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(34));
            this.kryptonTreeView1.BorderStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBorderStyle)(34));
            this.kryptonTreeView1.CheckBoxes = true;
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ((ComponentFactory.Krypton.Toolkit.ButtonStyle)(12));
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterCheck);
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // simulationScenarioBindingSource
            // 
            this.simulationScenarioBindingSource.DataSource = typeof(CalviNor.Shared.Domain.SimulationScenario);
            // 
            // Step4
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step4";
            this.NextStep = "Step401";
            this.PreviousStep = "Step303";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLosses.Panel)).EndInit();
            this.kryptonHeaderGroupLosses.Panel.ResumeLayout(false);
            this.kryptonHeaderGroupLosses.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLosses)).EndInit();
            this.kryptonHeaderGroupLosses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.irrigationUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private CalviNor.GIS.UI.MapControl mapControl1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private System.Windows.Forms.BindingSource simulationScenarioBindingSource;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupUncheckAll;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupCheckAll;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroupLosses;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private System.Windows.Forms.BindingSource irrigationUnitBindingSource;
    }
}
