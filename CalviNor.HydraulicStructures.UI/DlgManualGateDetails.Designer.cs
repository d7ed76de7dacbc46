namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgManualGateDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgManualGateDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonComboBoxTo = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonComboBoxFrom = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox8 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.manualGateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox7 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.waterContainerBindingSourceFrom = new System.Windows.Forms.BindingSource(this.components);
            this.waterContainerBindingSourceTo = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manualGateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceTo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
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
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxTo);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxFrom);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonComboBoxTo
            // 
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.manualGateBindingSource, "To", true));
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.manualGateBindingSource, "To", true));
            this.kryptonComboBoxTo.DataSource = this.waterContainerBindingSourceTo;
            this.kryptonComboBoxTo.DropDownWidth = 202;
            resources.ApplyResources(this.kryptonComboBoxTo, "kryptonComboBoxTo");
            this.kryptonComboBoxTo.Name = "kryptonComboBoxTo";
            // 
            // kryptonComboBoxFrom
            // 
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.manualGateBindingSource, "From", true));
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.manualGateBindingSource, "From", true));
            this.kryptonComboBoxFrom.DataSource = this.waterContainerBindingSourceFrom;
            this.kryptonComboBoxFrom.DropDownWidth = 202;
            resources.ApplyResources(this.kryptonComboBoxFrom, "kryptonComboBoxFrom");
            this.kryptonComboBoxFrom.Name = "kryptonComboBoxFrom";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonTextBox8
            // 
            this.kryptonTextBox8.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.manualGateBindingSource, "MaxdQdT", true));
            resources.ApplyResources(this.kryptonTextBox8, "kryptonTextBox8");
            this.kryptonTextBox8.Name = "kryptonTextBox8";
            // 
            // manualGateBindingSource
            // 
            this.manualGateBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ManualGate);
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonTextBox7
            // 
            this.kryptonTextBox7.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.manualGateBindingSource, "MaximumFlow", true));
            resources.ApplyResources(this.kryptonTextBox7, "kryptonTextBox7");
            this.kryptonTextBox7.Name = "kryptonTextBox7";
            // 
            // kryptonLabelName
            // 
            resources.ApplyResources(this.kryptonLabelName, "kryptonLabelName");
            this.kryptonLabelName.Name = "kryptonLabelName";
            this.kryptonLabelName.Values.Text = resources.GetString("kryptonLabelName.Values.Text");
            // 
            // kryptonTextBoxName
            // 
            this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.manualGateBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
            this.kryptonTextBoxName.Name = "kryptonTextBoxName";
            // 
            // waterContainerBindingSourceFrom
            // 
            this.waterContainerBindingSourceFrom.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // waterContainerBindingSourceTo
            // 
            this.waterContainerBindingSourceTo.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // DlgManualGateDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgManualGateDetails";
            this.Load += new System.EventHandler(this.DlgAutomaticGateDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manualGateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerBindingSourceTo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox8;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
        private System.Windows.Forms.BindingSource manualGateBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxFrom;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private System.Windows.Forms.BindingSource waterContainerBindingSourceFrom;
        private System.Windows.Forms.BindingSource waterContainerBindingSourceTo;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxTo;
    }
}
