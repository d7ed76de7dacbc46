using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
	partial class Step3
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step3));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.mapControl1 = new CalviNor.GIS.UI.MapControl();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupUncheck = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupCheckAll = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.valleyDamedReservoirBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valleyDamedReservoirBindingSource)).BeginInit();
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
            this.buttonSpecHeaderGroupUncheck,
            this.buttonSpecHeaderGroupCheckAll});
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTreeView1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroupUncheck
            // 
            this.buttonSpecHeaderGroupUncheck.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Uncheck;
            this.buttonSpecHeaderGroupUncheck.UniqueName = "8AB5239761A04066128D9F3DA0D64673";
            this.buttonSpecHeaderGroupUncheck.Click += new System.EventHandler(this.buttonSpecHeaderGroupUncheck_Click);
            // 
            // buttonSpecHeaderGroupCheckAll
            // 
            this.buttonSpecHeaderGroupCheckAll.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Check;
            this.buttonSpecHeaderGroupCheckAll.UniqueName = "260F8792E1E140259297FB37C2F60C7F";
            this.buttonSpecHeaderGroupCheckAll.Click += new System.EventHandler(this.buttonSpecHeaderGroupCheckAll_Click);
            // 
            // kryptonTreeView1
            // 
            this.kryptonTreeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.kryptonTreeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            this.kryptonTreeView1.CheckBoxes = true;
            this.kryptonTreeView1.HideSelection = false;
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Form;
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterCheck);
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // valleyDamedReservoirBindingSource
            // 
            this.valleyDamedReservoirBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ValleyDamedReservoir);
            // 
            // Step3
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step3";
            this.NextStep = "Step301";
            this.PreviousStep = "Step2";
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.valleyDamedReservoirBindingSource)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        public CalviNor.GIS.LayerManager.LayerManager LayerManager;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private GIS.UI.MapControl mapControl1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private System.Windows.Forms.BindingSource valleyDamedReservoirBindingSource;
        private PT.FrameworkIntegration.DAL.ISessionScope scope;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupUncheck;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupCheckAll;
    }
}
