namespace CalviNor.RiskManagement.UI
{
    partial class DlgAreaAtRiskAddOrEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAreaAtRiskAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.riskType_RiskTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.areaAtRiskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.riskType_RiskTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.geoReferenceBaseBindingSourceArea = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riskType_RiskTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskType_RiskTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBaseBindingSourceArea)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.riskType_RiskTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // riskType_RiskTypesKryptonComboBox
            // 
            this.riskType_RiskTypesKryptonComboBox.DataSource = this.riskType_RiskTypesBindingSource;
            this.riskType_RiskTypesKryptonComboBox.DropDownWidth = 242;
            resources.ApplyResources(this.riskType_RiskTypesKryptonComboBox, "riskType_RiskTypesKryptonComboBox");
            this.riskType_RiskTypesKryptonComboBox.Name = "riskType_RiskTypesKryptonComboBox";
            // 
            // areaAtRiskBindingSource
            // 
            this.areaAtRiskBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.AreaAtRisk);
            // 
            // riskType_RiskTypesBindingSource
            // 
            this.riskType_RiskTypesBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.RiskType.RiskTypes);
            // 
            // geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox
            // 
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DataSource = this.geoReferenceBase_GeoReferenceBaseTypesBindingSource;
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DropDownWidth = 168;
            resources.ApplyResources(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox, "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox");
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.Name = "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox";
            // 
            // geoReferenceBase_GeoReferenceBaseTypesBindingSource
            // 
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = typeof(CalviNor.GeographicFeatures.Domain.GeoReferenceBase.GeoReferenceBaseTypes);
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
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.areaAtRiskBindingSource, "GeoReferenceBase", true));
            this.kryptonComboBox1.DataSource = this.geoReferenceBaseBindingSourceArea;
            this.kryptonComboBox1.DisplayMember = "DisplayName";
            this.kryptonComboBox1.DropDownWidth = 168;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            this.kryptonComboBox1.ValueMember = "ID";
            // 
            // geoReferenceBaseBindingSourceArea
            // 
            this.geoReferenceBaseBindingSourceArea.DataSource = typeof(CalviNor.GeographicFeatures.Domain.GeoReferenceBase);
            // 
            // DlgAreaAtRiskAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgAreaAtRiskAddOrEdit";
            this.Load += new System.EventHandler(this.DlgAreaAtRiskAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.riskType_RiskTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskType_RiskTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBaseBindingSourceArea)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private System.Windows.Forms.BindingSource geoReferenceBaseBindingSourceArea;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource geoReferenceBase_GeoReferenceBaseTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox riskType_RiskTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource riskType_RiskTypesBindingSource;
        private System.Windows.Forms.BindingSource areaAtRiskBindingSource;
    }
}
