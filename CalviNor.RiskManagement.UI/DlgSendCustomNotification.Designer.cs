namespace CalviNor.RiskManagement.UI
{
    partial class DlgSendCustomNotification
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSendCustomNotification));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonRadioButton2 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButton1 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRichTextBoxMessage = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonCheckBoxSMS = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonCheckBoxEmail = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButtonSendNotification = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.riskInformationRecipientKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationRecipientKryptonComboBox)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRadioButton2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRadioButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBoxMessage);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxSMS);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxEmail);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonSendNotification);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.riskInformationRecipientKryptonComboBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonTextBox1
            // 
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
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
            // kryptonRichTextBoxMessage
            // 
            resources.ApplyResources(this.kryptonRichTextBoxMessage, "kryptonRichTextBoxMessage");
            this.kryptonRichTextBoxMessage.Name = "kryptonRichTextBoxMessage";
            // 
            // kryptonCheckBoxSMS
            // 
            this.kryptonCheckBoxSMS.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxSMS, "kryptonCheckBoxSMS");
            this.kryptonCheckBoxSMS.Name = "kryptonCheckBoxSMS";
            this.kryptonCheckBoxSMS.Values.Text = resources.GetString("kryptonCheckBoxSMS.Values.Text");
            // 
            // kryptonCheckBoxEmail
            // 
            this.kryptonCheckBoxEmail.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxEmail, "kryptonCheckBoxEmail");
            this.kryptonCheckBoxEmail.Name = "kryptonCheckBoxEmail";
            this.kryptonCheckBoxEmail.Values.Text = resources.GetString("kryptonCheckBoxEmail.Values.Text");
            // 
            // kryptonButtonSendNotification
            // 
            resources.ApplyResources(this.kryptonButtonSendNotification, "kryptonButtonSendNotification");
            this.kryptonButtonSendNotification.Name = "kryptonButtonSendNotification";
            this.kryptonButtonSendNotification.Values.Image = global::CalviNor.RiskManagement.UI.Properties.Resources.PropertiesMulti;
            this.kryptonButtonSendNotification.Values.Text = resources.GetString("kryptonButtonSendNotification.Values.Text");
            this.kryptonButtonSendNotification.Click += new System.EventHandler(this.kryptonButtonSendNotification_Click);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // riskInformationRecipientKryptonComboBox
            // 
            this.riskInformationRecipientKryptonComboBox.DisplayMember = "Description";
            this.riskInformationRecipientKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.riskInformationRecipientKryptonComboBox, "riskInformationRecipientKryptonComboBox");
            this.riskInformationRecipientKryptonComboBox.Name = "riskInformationRecipientKryptonComboBox";
            this.riskInformationRecipientKryptonComboBox.ValueMember = "Description";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DlgSendCustomNotification
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgSendCustomNotification";
            this.Load += new System.EventHandler(this.DlgRiskLevelAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.riskInformationRecipientKryptonComboBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBoxMessage;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox riskInformationRecipientKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonSendNotification;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxSMS;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxEmail;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton2;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
