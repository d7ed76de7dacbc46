namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgSetupTorrenia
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupTorrenia));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonCheckBoxDeleteExiting = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonCheckBoxBaseParameters = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonCheckBoxFiles = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.checkBoxIrrigationUnits = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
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
            this.kryptonHeaderGroup1.HeaderStyleSecondary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxDeleteExiting);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxBaseParameters);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxFiles);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.checkBoxIrrigationUnits);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonCheckBoxDeleteExiting
            // 
            this.kryptonCheckBoxDeleteExiting.Checked = true;
            this.kryptonCheckBoxDeleteExiting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxDeleteExiting.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxDeleteExiting, "kryptonCheckBoxDeleteExiting");
            this.kryptonCheckBoxDeleteExiting.Name = "kryptonCheckBoxDeleteExiting";
            this.kryptonCheckBoxDeleteExiting.Values.Text = resources.GetString("kryptonCheckBoxDeleteExiting.Values.Text");
            // 
            // kryptonRichTextBox1
            // 
            resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
            this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
            // 
            // kryptonCheckBoxBaseParameters
            // 
            this.kryptonCheckBoxBaseParameters.Checked = true;
            this.kryptonCheckBoxBaseParameters.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.kryptonCheckBoxBaseParameters, "kryptonCheckBoxBaseParameters");
            this.kryptonCheckBoxBaseParameters.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonCheckBoxBaseParameters.Name = "kryptonCheckBoxBaseParameters";
            this.kryptonCheckBoxBaseParameters.Values.Text = resources.GetString("kryptonCheckBoxBaseParameters.Values.Text");
            // 
            // kryptonCheckBoxFiles
            // 
            this.kryptonCheckBoxFiles.Checked = true;
            this.kryptonCheckBoxFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxFiles.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxFiles, "kryptonCheckBoxFiles");
            this.kryptonCheckBoxFiles.Name = "kryptonCheckBoxFiles";
            this.kryptonCheckBoxFiles.Values.Text = resources.GetString("kryptonCheckBoxFiles.Values.Text");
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
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonTextBox1
            // 
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Folder;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // checkBoxIrrigationUnits
            // 
            this.checkBoxIrrigationUnits.Checked = true;
            this.checkBoxIrrigationUnits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIrrigationUnits.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.checkBoxIrrigationUnits, "checkBoxIrrigationUnits");
            this.checkBoxIrrigationUnits.Name = "checkBoxIrrigationUnits";
            this.checkBoxIrrigationUnits.Values.Text = resources.GetString("checkBoxIrrigationUnits.Values.Text");
            this.checkBoxIrrigationUnits.CheckedChanged += new System.EventHandler(this.checkBoxIrrigationUnits_CheckedChanged);
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.PropertiesMulti;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "TorreniaSetupFiles.zip";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DlgSetupTorrenia
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgSetupTorrenia";
            this.Load += new System.EventHandler(this.DlgSetupTorrenia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox checkBoxIrrigationUnits;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxBaseParameters;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxFiles;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxDeleteExiting;
    }
}
