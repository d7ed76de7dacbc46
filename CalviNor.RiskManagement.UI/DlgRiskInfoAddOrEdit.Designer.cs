namespace CalviNor.RiskManagement.UI
{
    partial class DlgRiskInfoAddOrEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRiskInfoAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.riskLevelKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.riskInformationRecipientKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.areaAtRiskKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.sendSMSKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.riskInformationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sendEmailKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.nameKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.descriptionKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riskLevelKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationRecipientKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.riskLevelKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.riskInformationRecipientKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.areaAtRiskKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.sendSMSKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.sendEmailKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.nameKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.descriptionKryptonTextBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesSecondary.Heading");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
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
            // riskLevelKryptonComboBox
            // 
            this.riskLevelKryptonComboBox.DisplayMember = "Color";
            this.riskLevelKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.riskLevelKryptonComboBox, "riskLevelKryptonComboBox");
            this.riskLevelKryptonComboBox.Name = "riskLevelKryptonComboBox";
            this.riskLevelKryptonComboBox.ValueMember = "Color";
            this.riskLevelKryptonComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.riskLevelKryptonComboBox_Validating);
            this.riskLevelKryptonComboBox.Validated += new System.EventHandler(this.riskLevelKryptonComboBox_Validated);
            // 
            // riskInformationRecipientKryptonComboBox
            // 
            this.riskInformationRecipientKryptonComboBox.DisplayMember = "Description";
            this.riskInformationRecipientKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.riskInformationRecipientKryptonComboBox, "riskInformationRecipientKryptonComboBox");
            this.riskInformationRecipientKryptonComboBox.Name = "riskInformationRecipientKryptonComboBox";
            this.riskInformationRecipientKryptonComboBox.ValueMember = "Description";
            this.riskInformationRecipientKryptonComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.riskInformationRecipientKryptonComboBox_Validating);
            this.riskInformationRecipientKryptonComboBox.Validated += new System.EventHandler(this.riskInformationRecipientKryptonComboBox_Validated);
            // 
            // areaAtRiskKryptonComboBox
            // 
            this.areaAtRiskKryptonComboBox.DisplayMember = "Area";
            this.areaAtRiskKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.areaAtRiskKryptonComboBox, "areaAtRiskKryptonComboBox");
            this.areaAtRiskKryptonComboBox.Name = "areaAtRiskKryptonComboBox";
            this.areaAtRiskKryptonComboBox.ValueMember = "Area";
            this.areaAtRiskKryptonComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.areaAtRiskKryptonComboBox_Validating);
            this.areaAtRiskKryptonComboBox.Validated += new System.EventHandler(this.areaAtRiskKryptonComboBox_Validated);
            // 
            // sendSMSKryptonCheckBox
            // 
            this.sendSMSKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.riskInformationBindingSource, "SendSMS", true));
            this.sendSMSKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.sendSMSKryptonCheckBox, "sendSMSKryptonCheckBox");
            this.sendSMSKryptonCheckBox.Name = "sendSMSKryptonCheckBox";
            this.sendSMSKryptonCheckBox.Values.Text = resources.GetString("sendSMSKryptonCheckBox.Values.Text");
            // 
            // riskInformationBindingSource
            // 
            this.riskInformationBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.RiskInformation);
            // 
            // sendEmailKryptonCheckBox
            // 
            this.sendEmailKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.riskInformationBindingSource, "SendEmail", true));
            this.sendEmailKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.sendEmailKryptonCheckBox, "sendEmailKryptonCheckBox");
            this.sendEmailKryptonCheckBox.Name = "sendEmailKryptonCheckBox";
            this.sendEmailKryptonCheckBox.Values.Text = resources.GetString("sendEmailKryptonCheckBox.Values.Text");
            // 
            // nameKryptonTextBox
            // 
            this.nameKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.riskInformationBindingSource, "Name", true));
            resources.ApplyResources(this.nameKryptonTextBox, "nameKryptonTextBox");
            this.nameKryptonTextBox.Name = "nameKryptonTextBox";
            this.nameKryptonTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nameKryptonTextBox_Validating);
            this.nameKryptonTextBox.Validated += new System.EventHandler(this.nameKryptonTextBox_Validated);
            // 
            // descriptionKryptonTextBox
            // 
            this.descriptionKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.riskInformationBindingSource, "Description", true));
            resources.ApplyResources(this.descriptionKryptonTextBox, "descriptionKryptonTextBox");
            this.descriptionKryptonTextBox.Name = "descriptionKryptonTextBox";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.riskInformationBindingSource, "EmailTemplate", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // DlgRiskInfoAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgRiskInfoAddOrEdit";
            this.Load += new System.EventHandler(this.DlgRiskInfoAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.riskLevelKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationRecipientKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox riskLevelKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox riskInformationRecipientKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox areaAtRiskKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sendSMSKryptonCheckBox;
        private System.Windows.Forms.BindingSource riskInformationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sendEmailKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox nameKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox descriptionKryptonTextBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
