/*
 * A settings dialog that edits the shared Configuration.CurrentConfiguration in place. Text boxes
 * and check boxes are bound to its properties through one BindingSource, so user edits go straight
 * into that object. The Cancel handler saves it before closing, and the folder button writes a
 * chosen log file path into it and refreshes the bindings.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.Domain;
using ComponentFactory.Krypton.Toolkit;
using System;

namespace CalviNor.RiskManagement.UI
{
    public class DlgConfigurations : GenericForm
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource configurationBindingSource;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonTextBox timeToFetchFTPFilesKryptonTextBox;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel27;
        /// <summary>
        /// Despite its name, this box is bound to the TimeToSendSMSToOutbox property.
        /// </summary>
        private KryptonTextBox outdoorUpdateIntervalKryptonTextBox;
        private KryptonTextBox reportPhoneNumberKryptonTextBox;
        private KryptonTextBox timeToCheckOutdoorsKryptonTextBox;
        private KryptonLabel kryptonLabel23;
        private KryptonLabel kryptonLabel22;
        private KryptonLabel kryptonLabel25;
        private KryptonLabel kryptonLabel21;
        private KryptonCheckBox reportBySMSKryptonCheckBox;
        private KryptonLabel kryptonLabel5;
        private KryptonTextBox reportMailKryptonTextBox;
        private KryptonLabel kryptonLabel6;
        private KryptonCheckBox reportByEmailKryptonCheckBox;
        private KryptonLabel kryptonLabel7;
        private KryptonTextBox checkOutdoorsInopIntervalKryptonTextBox;
        private KryptonLabel kryptonLabel8;
        private KryptonTextBox timeToSendRiskInformationKryptonTextBox;
        private KryptonTextBox logStorageDirectoryKryptonTextBox;
        private KryptonTextBox timeToSendLogByEmailKryptonTextBox;
        private KryptonLabel kryptonLabel9;
        private KryptonButton kryptonButton1;
        private KryptonLabel kryptonLabel11;
        private KryptonLabel kryptonLabel10;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private KryptonLabel kryptonLabel12;
        private KryptonCheckBox sendEmailLogKryptonCheckBox;
        private KryptonLabel kryptonLabel13;
        private KryptonTextBox kryptonTextBox1; 
        #endregion

        #region Construtor
        public DlgConfigurations()
        {
            this.ShowBtnOkCancel = false;
            InitializeComponent();

            this.CreateScope = false;
        } 
        #endregion

        #region Eventos
        private void DlgConfiguration_Load(object sender, EventArgs e)
        {
            // At design time the source holds only typeof(Configuration), which gives the bindings
            // their property list. Here the live shared instance replaces it, so edits change the
            // global configuration itself rather than a copy.
            configurationBindingSource.DataSource = Configuration.CurrentConfiguration;
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // This relies on Load having already put a Configuration instance in the source; the
            // design-time type object would make the cast yield null.
            Configuration config = configurationBindingSource.DataSource as Configuration;
            // Saving happens before the base handler closes the form, so edits are kept even on
            // the Cancel path.
            config.Save();
            base.btnCancel_Click(sender, e);
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            // The stored value is a full file path, not only a folder.
            fileDialog.InitialDirectory = Configuration.CurrentConfiguration.LogStorageDirectoryAndFile;
            fileDialog.Multiselect = false;

            if (!fileDialog.CheckPathExists)
                fileDialog.FileName = "C:\\";

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Configuration.CurrentConfiguration.LogStorageDirectoryAndFile = fileDialog.FileName;
                // The property was set on the object, not through a control, so the current item
                // is re-read to refresh the bound path text box.
                configurationBindingSource.ResetCurrentItem();
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// The components container owns configurationBindingSource, so disposing it here releases
        /// the binding source too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/SuspendLayout at the start and EndInit/ResumeLayout at the end bracket all the
        /// setup, so layout runs once after every control is added and bound.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConfigurations));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.configurationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sendEmailLogKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.logStorageDirectoryKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.timeToSendLogByEmailKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.timeToSendRiskInformationKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.checkOutdoorsInopIntervalKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.reportByEmailKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.reportMailKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.reportBySMSKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.timeToFetchFTPFilesKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel27 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.outdoorUpdateIntervalKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.reportPhoneNumberKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.timeToCheckOutdoorsKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel23 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel22 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel25 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel21 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configurationBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel13);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.sendEmailLogKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.logStorageDirectoryKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeToSendLogByEmailKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeToSendRiskInformationKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.checkOutdoorsInopIntervalKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.reportByEmailKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.reportMailKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.reportBySMSKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeToFetchFTPFilesKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel27);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.outdoorUpdateIntervalKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.reportPhoneNumberKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.timeToCheckOutdoorsKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel23);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel22);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel25);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel21);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesSecondary.Heading");
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(this.kryptonLabel13, "kryptonLabel13");
            this.kryptonLabel13.Name = "kryptonLabel13";
            this.kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "LogMailReport", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // configurationBindingSource
            // 
            this.configurationBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.Configuration);
            // 
            // sendEmailLogKryptonCheckBox
            // 
            this.sendEmailLogKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.configurationBindingSource, "SendEmailLog", true));
            this.sendEmailLogKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.sendEmailLogKryptonCheckBox, "sendEmailLogKryptonCheckBox");
            this.sendEmailLogKryptonCheckBox.Name = "sendEmailLogKryptonCheckBox";
            this.sendEmailLogKryptonCheckBox.Values.Text = resources.GetString("sendEmailLogKryptonCheckBox.Values.Text");
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::CalviNor.RiskManagement.UI.Properties.Resources.Folder;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // logStorageDirectoryKryptonTextBox
            // 
            this.logStorageDirectoryKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "LogStorageDirectoryAndFile", true));
            resources.ApplyResources(this.logStorageDirectoryKryptonTextBox, "logStorageDirectoryKryptonTextBox");
            this.logStorageDirectoryKryptonTextBox.Name = "logStorageDirectoryKryptonTextBox";
            this.logStorageDirectoryKryptonTextBox.TabStop = false;
            // 
            // timeToSendLogByEmailKryptonTextBox
            // 
            this.timeToSendLogByEmailKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "TimeToSendLogByEmail", true));
            resources.ApplyResources(this.timeToSendLogByEmailKryptonTextBox, "timeToSendLogByEmailKryptonTextBox");
            this.timeToSendLogByEmailKryptonTextBox.Name = "timeToSendLogByEmailKryptonTextBox";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // timeToSendRiskInformationKryptonTextBox
            // 
            this.timeToSendRiskInformationKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "TimeToSendRiskInformation", true));
            resources.ApplyResources(this.timeToSendRiskInformationKryptonTextBox, "timeToSendRiskInformationKryptonTextBox");
            this.timeToSendRiskInformationKryptonTextBox.Name = "timeToSendRiskInformationKryptonTextBox";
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
            // checkOutdoorsInopIntervalKryptonTextBox
            // 
            this.checkOutdoorsInopIntervalKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "CheckOutdoorsInopInterval", true));
            resources.ApplyResources(this.checkOutdoorsInopIntervalKryptonTextBox, "checkOutdoorsInopIntervalKryptonTextBox");
            this.checkOutdoorsInopIntervalKryptonTextBox.Name = "checkOutdoorsInopIntervalKryptonTextBox";
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // reportByEmailKryptonCheckBox
            // 
            this.reportByEmailKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.configurationBindingSource, "ReportByEmail", true));
            this.reportByEmailKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.reportByEmailKryptonCheckBox, "reportByEmailKryptonCheckBox");
            this.reportByEmailKryptonCheckBox.Name = "reportByEmailKryptonCheckBox";
            this.reportByEmailKryptonCheckBox.Values.Text = resources.GetString("reportByEmailKryptonCheckBox.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // reportMailKryptonTextBox
            // 
            this.reportMailKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "ReportMail", true));
            resources.ApplyResources(this.reportMailKryptonTextBox, "reportMailKryptonTextBox");
            this.reportMailKryptonTextBox.Name = "reportMailKryptonTextBox";
            // 
            // reportBySMSKryptonCheckBox
            // 
            this.reportBySMSKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.configurationBindingSource, "ReportBySMS", true));
            this.reportBySMSKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.reportBySMSKryptonCheckBox, "reportBySMSKryptonCheckBox");
            this.reportBySMSKryptonCheckBox.Name = "reportBySMSKryptonCheckBox";
            this.reportBySMSKryptonCheckBox.Values.Text = resources.GetString("reportBySMSKryptonCheckBox.Values.Text");
            // 
            // timeToFetchFTPFilesKryptonTextBox
            // 
            this.timeToFetchFTPFilesKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "TimeToFetchFTPFiles", true));
            resources.ApplyResources(this.timeToFetchFTPFilesKryptonTextBox, "timeToFetchFTPFilesKryptonTextBox");
            this.timeToFetchFTPFilesKryptonTextBox.Name = "timeToFetchFTPFilesKryptonTextBox";
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel27
            // 
            resources.ApplyResources(this.kryptonLabel27, "kryptonLabel27");
            this.kryptonLabel27.Name = "kryptonLabel27";
            this.kryptonLabel27.Values.Text = resources.GetString("kryptonLabel27.Values.Text");
            // 
            // outdoorUpdateIntervalKryptonTextBox
            // 
            this.outdoorUpdateIntervalKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "TimeToSendSMSToOutbox", true));
            resources.ApplyResources(this.outdoorUpdateIntervalKryptonTextBox, "outdoorUpdateIntervalKryptonTextBox");
            this.outdoorUpdateIntervalKryptonTextBox.Name = "outdoorUpdateIntervalKryptonTextBox";
            // 
            // reportPhoneNumberKryptonTextBox
            // 
            this.reportPhoneNumberKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "ReportPhoneNumber", true));
            resources.ApplyResources(this.reportPhoneNumberKryptonTextBox, "reportPhoneNumberKryptonTextBox");
            this.reportPhoneNumberKryptonTextBox.Name = "reportPhoneNumberKryptonTextBox";
            // 
            // timeToCheckOutdoorsKryptonTextBox
            // 
            this.timeToCheckOutdoorsKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationBindingSource, "TimeToCheckOutdoors", true));
            resources.ApplyResources(this.timeToCheckOutdoorsKryptonTextBox, "timeToCheckOutdoorsKryptonTextBox");
            this.timeToCheckOutdoorsKryptonTextBox.Name = "timeToCheckOutdoorsKryptonTextBox";
            // 
            // kryptonLabel23
            // 
            resources.ApplyResources(this.kryptonLabel23, "kryptonLabel23");
            this.kryptonLabel23.Name = "kryptonLabel23";
            this.kryptonLabel23.Values.Text = resources.GetString("kryptonLabel23.Values.Text");
            // 
            // kryptonLabel22
            // 
            resources.ApplyResources(this.kryptonLabel22, "kryptonLabel22");
            this.kryptonLabel22.Name = "kryptonLabel22";
            this.kryptonLabel22.Values.Text = resources.GetString("kryptonLabel22.Values.Text");
            // 
            // kryptonLabel25
            // 
            resources.ApplyResources(this.kryptonLabel25, "kryptonLabel25");
            this.kryptonLabel25.Name = "kryptonLabel25";
            this.kryptonLabel25.Values.Text = resources.GetString("kryptonLabel25.Values.Text");
            // 
            // kryptonLabel21
            // 
            resources.ApplyResources(this.kryptonLabel21, "kryptonLabel21");
            this.kryptonLabel21.Name = "kryptonLabel21";
            this.kryptonLabel21.Values.Text = resources.GetString("kryptonLabel21.Values.Text");
            // 
            // DlgConfigurations
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgConfigurations";
            this.ShowBtnOkCancel = false;
            this.Load += new System.EventHandler(this.DlgConfiguration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.configurationBindingSource)).EndInit();
            this.ResumeLayout(false);

        } 
        #endregion
    }
}
