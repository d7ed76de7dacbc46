namespace MOHID.Studio.UI
{
    partial class DlgProjectAddOrEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgProjectAddOrEdit));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.projectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButtonBrowseExec = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.nameKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.dTMFileKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.rootDirectoryKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.executableKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.projectKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowseDTM = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.numericalModelKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.numericalModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButtonBrowseRootDirectory = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericalModelKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericalModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonPanel2);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonCheckBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonBrowseExec);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.nameKryptonTextBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.dTMFileKryptonTextBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.rootDirectoryKryptonTextBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.executableKryptonTextBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.projectKryptonComboBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonBrowseDTM);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.numericalModelKryptonComboBox);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonBrowseRootDirectory);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.projectBindingSource, "UseSpecificExecutable", true));
            this.kryptonCheckBox1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            this.kryptonCheckBox1.CheckedChanged += new System.EventHandler(this.kryptonCheckBox1_CheckedChanged);
            // 
            // projectBindingSource
            // 
            this.projectBindingSource.DataSource = typeof(MOHID.Studio.Domain.Project);
            // 
            // kryptonButtonBrowseExec
            // 
            resources.ApplyResources(this.kryptonButtonBrowseExec, "kryptonButtonBrowseExec");
            this.kryptonButtonBrowseExec.Name = "kryptonButtonBrowseExec";
            this.kryptonButtonBrowseExec.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowseExec.Values.Text = resources.GetString("kryptonButtonBrowseExec.Values.Text");
            this.kryptonButtonBrowseExec.Click += new System.EventHandler(this.kryptonButtonBrowseExec_Click);
            // 
            // nameKryptonTextBox
            // 
            this.nameKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "Name", true));
            resources.ApplyResources(this.nameKryptonTextBox, "nameKryptonTextBox");
            this.nameKryptonTextBox.Name = "nameKryptonTextBox";
            // 
            // dTMFileKryptonTextBox
            // 
            this.dTMFileKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "DTMFile", true));
            resources.ApplyResources(this.dTMFileKryptonTextBox, "dTMFileKryptonTextBox");
            this.dTMFileKryptonTextBox.Name = "dTMFileKryptonTextBox";
            // 
            // rootDirectoryKryptonTextBox
            // 
            this.rootDirectoryKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "RootDirectory", true));
            resources.ApplyResources(this.rootDirectoryKryptonTextBox, "rootDirectoryKryptonTextBox");
            this.rootDirectoryKryptonTextBox.Name = "rootDirectoryKryptonTextBox";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // executableKryptonTextBox
            // 
            this.executableKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "Executable", true));
            resources.ApplyResources(this.executableKryptonTextBox, "executableKryptonTextBox");
            this.executableKryptonTextBox.Name = "executableKryptonTextBox";
            // 
            // projectKryptonComboBox
            // 
            this.projectKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "FatherProject", true));
            this.projectKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.projectBindingSource, "FatherProject", true));
            this.projectKryptonComboBox.DisplayMember = "ID";
            this.projectKryptonComboBox.DropDownWidth = 279;
            resources.ApplyResources(this.projectKryptonComboBox, "projectKryptonComboBox");
            this.projectKryptonComboBox.Name = "projectKryptonComboBox";
            this.projectKryptonComboBox.ValueMember = "ID";
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonButtonBrowseDTM
            // 
            resources.ApplyResources(this.kryptonButtonBrowseDTM, "kryptonButtonBrowseDTM");
            this.kryptonButtonBrowseDTM.Name = "kryptonButtonBrowseDTM";
            this.kryptonButtonBrowseDTM.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowseDTM.Values.Text = resources.GetString("kryptonButtonBrowseDTM.Values.Text");
            this.kryptonButtonBrowseDTM.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // numericalModelKryptonComboBox
            // 
            this.numericalModelKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.projectBindingSource, "NumericalModelName", true));
            this.numericalModelKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "NumericalModelName", true));
            this.numericalModelKryptonComboBox.DataSource = this.numericalModelBindingSource;
            this.numericalModelKryptonComboBox.DisplayMember = "Name";
            this.numericalModelKryptonComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.numericalModelKryptonComboBox, "numericalModelKryptonComboBox");
            this.numericalModelKryptonComboBox.Name = "numericalModelKryptonComboBox";
            this.numericalModelKryptonComboBox.ValueMember = "Name";
            // 
            // numericalModelBindingSource
            // 
            this.numericalModelBindingSource.DataSource = typeof(CalviNor.Models.Base.INumericalModel);
            // 
            // kryptonButtonBrowseRootDirectory
            // 
            resources.ApplyResources(this.kryptonButtonBrowseRootDirectory, "kryptonButtonBrowseRootDirectory");
            this.kryptonButtonBrowseRootDirectory.Name = "kryptonButtonBrowseRootDirectory";
            this.kryptonButtonBrowseRootDirectory.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowseRootDirectory.Values.Text = resources.GetString("kryptonButtonBrowseRootDirectory.Values.Text");
            this.kryptonButtonBrowseRootDirectory.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.kryptonHeaderGroup2);
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // DlgProjectAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgProjectAddOrEdit";
            this.Load += new System.EventHandler(this.DlgProjectAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.projectBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericalModelKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericalModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
