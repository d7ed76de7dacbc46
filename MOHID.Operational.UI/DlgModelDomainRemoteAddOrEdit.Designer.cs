namespace MOHID.Operational.UI
{
    partial class DlgModelDomainRemoteAddOrEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgModelDomainRemoteAddOrEdit));
            this.modelDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.modelDomain_ModelTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.showOnMapKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.kryptonLabel14 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton9 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton4 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.gridFileTextBox = new System.Windows.Forms.TextBox();
            this.modelTypeComboBox = new System.Windows.Forms.ComboBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.modelDomainNameTextBox = new System.Windows.Forms.TextBox();
            this.kryptonHeaderGroup6 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.extractTimeSeriesKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.fTPConnectionInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.insertIntoDataBaseKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.cronExpressionTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.enableSchedulingKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.spinUpHoursTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.fTPConnectionInfo_FTPConnectionTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fTPDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fTPHostTextBox = new System.Windows.Forms.TextBox();
            this.openFileDialogGridFile = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialogStorageDir = new System.Windows.Forms.FolderBrowserDialog();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).BeginInit();
            this.kryptonHeaderGroup5.Panel.SuspendLayout();
            this.kryptonHeaderGroup5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomain_ModelTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).BeginInit();
            this.kryptonHeaderGroup6.Panel.SuspendLayout();
            this.kryptonHeaderGroup6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfo_FTPConnectionTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
            // 
            // kryptonHeaderGroup5
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5, "kryptonHeaderGroup5");
            this.kryptonHeaderGroup5.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup5.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup5.Name = "kryptonHeaderGroup5";
            // 
            // kryptonHeaderGroup5.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5.Panel, "kryptonHeaderGroup5.Panel");
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.showOnMapKryptonCheckBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.textBox3);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel14);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton9);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton4);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.gridFileTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.modelTypeComboBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.modelDomainNameTextBox);
            this.kryptonHeaderGroup5.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup5.ValuesPrimary.Heading");
            this.kryptonHeaderGroup5.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup5.ValuesPrimary.Image")));
            // 
            // showOnMapKryptonCheckBox
            // 
            this.showOnMapKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.modelDomainBindingSource, "ShowOnMap", true));
            this.showOnMapKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.showOnMapKryptonCheckBox, "showOnMapKryptonCheckBox");
            this.showOnMapKryptonCheckBox.Name = "showOnMapKryptonCheckBox";
            this.showOnMapKryptonCheckBox.Values.Text = resources.GetString("showOnMapKryptonCheckBox.Values.Text");
            // 
            // modelDomainBindingSource
            // 
            this.modelDomainBindingSource.DataSource = typeof(MOHID.Operational.Domain.ModelDomain);
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "StorageDirectory", true));
            this.textBox3.Name = "textBox3";
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(this.kryptonLabel14, "kryptonLabel14");
            this.kryptonLabel14.Name = "kryptonLabel14";
            this.kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // kryptonButton9
            // 
            resources.ApplyResources(this.kryptonButton9, "kryptonButton9");
            this.kryptonButton9.Name = "kryptonButton9";
            this.kryptonButton9.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButton9.Values.Text = resources.GetString("kryptonButton9.Values.Text");
            this.kryptonButton9.Click += new System.EventHandler(this.kryptonButton9_Click);
            // 
            // kryptonButton4
            // 
            resources.ApplyResources(this.kryptonButton4, "kryptonButton4");
            this.kryptonButton4.Name = "kryptonButton4";
            this.kryptonButton4.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButton4.Values.Text = resources.GetString("kryptonButton4.Values.Text");
            this.kryptonButton4.Click += new System.EventHandler(this.kryptonButton4_Click);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // gridFileTextBox
            // 
            resources.ApplyResources(this.gridFileTextBox, "gridFileTextBox");
            this.gridFileTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "GridFile", true));
            this.gridFileTextBox.Name = "gridFileTextBox";
            // 
            // modelTypeComboBox
            // 
            this.modelTypeComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.modelDomainBindingSource, "ModelType", true));
            this.modelTypeComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "ModelType", true));
            this.modelTypeComboBox.DataSource = this.modelDomain_ModelTypesBindingSource;
            this.modelTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.modelTypeComboBox, "modelTypeComboBox");
            this.modelTypeComboBox.Name = "modelTypeComboBox";
            // 
            // modelDomain_ModelTypesBindingSource
            // 
            this.modelDomain_ModelTypesBindingSource.DataSource = typeof(MOHID.Operational.Domain.ModelDomain.ModelTypes);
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
            // modelDomainNameTextBox
            // 
            this.modelDomainNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "Name", true));
            resources.ApplyResources(this.modelDomainNameTextBox, "modelDomainNameTextBox");
            this.modelDomainNameTextBox.Name = "modelDomainNameTextBox";
            // 
            // kryptonHeaderGroup6
            // 
            resources.ApplyResources(this.kryptonHeaderGroup6, "kryptonHeaderGroup6");
            this.kryptonHeaderGroup6.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup6.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup6.Name = "kryptonHeaderGroup6";
            // 
            // kryptonHeaderGroup6.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup6.Panel, "kryptonHeaderGroup6.Panel");
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.extractTimeSeriesKryptonCheckBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.insertIntoDataBaseKryptonCheckBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel13);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.cronExpressionTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.enableSchedulingKryptonCheckBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.spinUpHoursTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup6.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup6.ValuesPrimary.Heading");
            this.kryptonHeaderGroup6.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup6.ValuesPrimary.Image")));
            // 
            // extractTimeSeriesKryptonCheckBox
            // 
            this.extractTimeSeriesKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.fTPConnectionInfoBindingSource, "ExtractTimeSeries", true));
            this.extractTimeSeriesKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.extractTimeSeriesKryptonCheckBox, "extractTimeSeriesKryptonCheckBox");
            this.extractTimeSeriesKryptonCheckBox.Name = "extractTimeSeriesKryptonCheckBox";
            this.extractTimeSeriesKryptonCheckBox.Values.Text = resources.GetString("extractTimeSeriesKryptonCheckBox.Values.Text");
            // 
            // fTPConnectionInfoBindingSource
            // 
            this.fTPConnectionInfoBindingSource.DataSource = typeof(MOHID.Operational.Domain.FTPConnectionInfo);
            // 
            // insertIntoDataBaseKryptonCheckBox
            // 
            this.insertIntoDataBaseKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.fTPConnectionInfoBindingSource, "InsertIntoDataBase", true));
            this.insertIntoDataBaseKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.insertIntoDataBaseKryptonCheckBox, "insertIntoDataBaseKryptonCheckBox");
            this.insertIntoDataBaseKryptonCheckBox.Name = "insertIntoDataBaseKryptonCheckBox";
            this.insertIntoDataBaseKryptonCheckBox.Values.Text = resources.GetString("insertIntoDataBaseKryptonCheckBox.Values.Text");
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(this.kryptonLabel13, "kryptonLabel13");
            this.kryptonLabel13.Name = "kryptonLabel13";
            this.kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // cronExpressionTextBox
            // 
            this.cronExpressionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "CronExpression", true));
            resources.ApplyResources(this.cronExpressionTextBox, "cronExpressionTextBox");
            this.cronExpressionTextBox.Name = "cronExpressionTextBox";
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // enableSchedulingKryptonCheckBox
            // 
            this.enableSchedulingKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.modelDomainBindingSource, "EnableScheduling", true));
            this.enableSchedulingKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.enableSchedulingKryptonCheckBox, "enableSchedulingKryptonCheckBox");
            this.enableSchedulingKryptonCheckBox.Name = "enableSchedulingKryptonCheckBox";
            this.enableSchedulingKryptonCheckBox.Values.Text = resources.GetString("enableSchedulingKryptonCheckBox.Values.Text");
            this.enableSchedulingKryptonCheckBox.CheckedChanged += new System.EventHandler(this.enableSchedulingKryptonCheckBox_CheckedChanged);
            // 
            // spinUpHoursTextBox
            // 
            this.spinUpHoursTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "SpinUpHours", true));
            resources.ApplyResources(this.spinUpHoursTextBox, "spinUpHoursTextBox");
            this.spinUpHoursTextBox.Name = "spinUpHoursTextBox";
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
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
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.fTPDirectoryTextBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.passwordTextBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.usernameTextBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.fTPHostTextBox);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // fTPConnectionInfo_FTPConnectionTypesKryptonComboBox
            // 
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.fTPConnectionInfoBindingSource, "FTPConnectionType", true));
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fTPConnectionInfoBindingSource, "FTPConnectionType", true));
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox.DataSource = this.fTPConnectionInfo_FTPConnectionTypesBindingSource;
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox.DropDownWidth = 206;
            resources.ApplyResources(this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox, "fTPConnectionInfo_FTPConnectionTypesKryptonComboBox");
            this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox.Name = "fTPConnectionInfo_FTPConnectionTypesKryptonComboBox";
            // 
            // fTPConnectionInfo_FTPConnectionTypesBindingSource
            // 
            this.fTPConnectionInfo_FTPConnectionTypesBindingSource.DataSource = typeof(MOHID.Operational.Domain.FTPConnectionInfo.FTPConnectionTypes);
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // fTPDirectoryTextBox
            // 
            this.fTPDirectoryTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fTPConnectionInfoBindingSource, "FTPDirectory", true));
            resources.ApplyResources(this.fTPDirectoryTextBox, "fTPDirectoryTextBox");
            this.fTPDirectoryTextBox.Name = "fTPDirectoryTextBox";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fTPConnectionInfoBindingSource, "Password", true));
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fTPConnectionInfoBindingSource, "Username", true));
            resources.ApplyResources(this.usernameTextBox, "usernameTextBox");
            this.usernameTextBox.Name = "usernameTextBox";
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // fTPHostTextBox
            // 
            this.fTPHostTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fTPConnectionInfoBindingSource, "FTPHost", true));
            resources.ApplyResources(this.fTPHostTextBox, "fTPHostTextBox");
            this.fTPHostTextBox.Name = "fTPHostTextBox";
            // 
            // openFileDialogGridFile
            // 
            resources.ApplyResources(this.openFileDialogGridFile, "openFileDialogGridFile");
            this.openFileDialogGridFile.RestoreDirectory = true;
            // 
            // folderBrowserDialogStorageDir
            // 
            resources.ApplyResources(this.folderBrowserDialogStorageDir, "folderBrowserDialogStorageDir");
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup5);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer2, "kryptonSplitContainer2");
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            // 
            // kryptonSplitContainer2.Panel1
            // 
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonHeaderGroup6);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // DlgModelDomainRemoteAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgModelDomainRemoteAddOrEdit";
            this.Load += new System.EventHandler(this.DlgModelDomainRemoteAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).EndInit();
            this.kryptonHeaderGroup5.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup5.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).EndInit();
            this.kryptonHeaderGroup5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomain_ModelTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).EndInit();
            this.kryptonHeaderGroup6.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup6.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).EndInit();
            this.kryptonHeaderGroup6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfo_FTPConnectionTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fTPConnectionInfo_FTPConnectionTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource modelDomainBindingSource;
        private System.Windows.Forms.BindingSource modelDomain_ModelTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup5;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox enableSchedulingKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private System.Windows.Forms.TextBox cronExpressionTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private System.Windows.Forms.TextBox gridFileTextBox;
        private System.Windows.Forms.ComboBox modelTypeComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private System.Windows.Forms.TextBox modelDomainNameTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup6;
        private System.Windows.Forms.TextBox textBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel14;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel13;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private System.Windows.Forms.TextBox spinUpHoursTextBox;
        private System.Windows.Forms.OpenFileDialog openFileDialogGridFile;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogStorageDir;
        private System.Windows.Forms.BindingSource fTPConnectionInfo_FTPConnectionTypesBindingSource;
        private System.Windows.Forms.BindingSource fTPConnectionInfoBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox fTPConnectionInfo_FTPConnectionTypesKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private System.Windows.Forms.TextBox fTPDirectoryTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private System.Windows.Forms.TextBox passwordTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        private System.Windows.Forms.TextBox usernameTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private System.Windows.Forms.TextBox fTPHostTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox extractTimeSeriesKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox insertIntoDataBaseKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox showOnMapKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;




    }
}
