namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    partial class Step501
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step501));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupRemove = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupAdd = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonComboBoxWaterSource = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.reservoirReforceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.valleyDamedReservoirBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox2 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxVolume = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDateTimePickerStart = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonDateTimePickerEnd = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.mapControl2 = new CalviNor.GIS.UI.MapControl();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reservoirReforceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valleyDamedReservoirBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupRemove,
            this.buttonSpecHeaderGroupAdd});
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
            // buttonSpecHeaderGroupRemove
            // 
            this.buttonSpecHeaderGroupRemove.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Delete;
            this.buttonSpecHeaderGroupRemove.UniqueName = "35EF994596B646180B861DD2E4C3DDEA";
            this.buttonSpecHeaderGroupRemove.Click += new System.EventHandler(this.buttonSpecHeaderGroupRemove_Click);
            // 
            // buttonSpecHeaderGroupAdd
            // 
            this.buttonSpecHeaderGroupAdd.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.buttonSpecHeaderGroupAdd.UniqueName = "C8D35E1E295143A446B450F9BCC088C7";
            this.buttonSpecHeaderGroupAdd.Click += new System.EventHandler(this.buttonSpecHeaderGroupAdd_Click);
            // 
            // kryptonTreeView1
            // 
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.kryptonTreeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            this.kryptonTreeView1.HideSelection = false;
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.NavigatorStack;
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.kryptonTreeView1_AfterLabelEdit);
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // kryptonComboBoxWaterSource
            // 
            this.kryptonComboBoxWaterSource.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.reservoirReforceBindingSource, "Source", true));
            this.kryptonComboBoxWaterSource.DataSource = this.valleyDamedReservoirBindingSource;
            this.kryptonComboBoxWaterSource.DisplayMember = "Name";
            this.kryptonComboBoxWaterSource.DropDownWidth = 226;
            resources.ApplyResources(this.kryptonComboBoxWaterSource, "kryptonComboBoxWaterSource");
            this.kryptonComboBoxWaterSource.Name = "kryptonComboBoxWaterSource";
            this.kryptonComboBoxWaterSource.ValueMember = "Name";
            this.kryptonComboBoxWaterSource.SelectionChangeCommitted += new System.EventHandler(this.kryptonComboBoxWaterSource_SelectionChangeCommitted);
            // 
            // reservoirReforceBindingSource
            // 
            this.reservoirReforceBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ReservoirReforce);
            // 
            // valleyDamedReservoirBindingSource
            // 
            this.valleyDamedReservoirBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ValleyDamedReservoir);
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonComboBoxWaterSource);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBoxVolume);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePickerStart);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePickerEnd);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonTextBox2
            // 
            this.kryptonTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.reservoirReforceBindingSource, "TotalVolumeHm3", true));
            resources.ApplyResources(this.kryptonTextBox2, "kryptonTextBox2");
            this.kryptonTextBox2.Name = "kryptonTextBox2";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.reservoirReforceBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            this.kryptonTextBox1.TextChanged += new System.EventHandler(this.kryptonTextBox1_TextChanged);
            // 
            // kryptonTextBoxVolume
            // 
            this.kryptonTextBoxVolume.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.reservoirReforceBindingSource, "TotalVolume", true));
            resources.ApplyResources(this.kryptonTextBoxVolume, "kryptonTextBoxVolume");
            this.kryptonTextBoxVolume.Name = "kryptonTextBoxVolume";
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
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonDateTimePickerStart
            // 
            resources.ApplyResources(this.kryptonDateTimePickerStart, "kryptonDateTimePickerStart");
            this.kryptonDateTimePickerStart.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.reservoirReforceBindingSource, "StartDate", true));
            this.kryptonDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerStart.Name = "kryptonDateTimePickerStart";
            // 
            // kryptonDateTimePickerEnd
            // 
            resources.ApplyResources(this.kryptonDateTimePickerEnd, "kryptonDateTimePickerEnd");
            this.kryptonDateTimePickerEnd.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.reservoirReforceBindingSource, "EndDate", true));
            this.kryptonDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePickerEnd.Name = "kryptonDateTimePickerEnd";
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.mapControl2);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // mapControl2
            // 
            this.mapControl2.Description = "Map Control";
            resources.ApplyResources(this.mapControl2, "mapControl2");
            this.mapControl2.LayerManager = null;
            this.mapControl2.Name = "mapControl2";
            this.mapControl2.PanToolContextMenuStrip = null;
            this.mapControl2.ShowLegendWindow = false;
            // 
            // Step501
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup3);
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step501";
            this.NextStep = "Step6";
            this.PreviousStep = "Step5";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reservoirReforceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valleyDamedReservoirBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupRemove;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxWaterSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource valleyDamedReservoirBindingSource;
        private System.Windows.Forms.BindingSource reservoirReforceBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxVolume;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerStart;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker kryptonDateTimePickerEnd;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private CalviNor.GIS.UI.MapControl mapControl2;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
    }
}
