namespace CalviNor.HydraulicStructures.UI
{
    partial class DlgSynchronizeBD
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSynchronizeBD));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonCheckBoxBaseParameters = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonCheckBoxFiles = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBoxClearAreas = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.checkBoxIrrigationUnits = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxBaseParameters);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxFiles);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBoxClearAreas);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.checkBoxIrrigationUnits);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DropDownWidth = 204;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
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
            resources.ApplyResources(this.kryptonCheckBoxFiles, "kryptonCheckBoxFiles");
            this.kryptonCheckBoxFiles.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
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
            // kryptonCheckBoxClearAreas
            // 
            this.kryptonCheckBoxClearAreas.Checked = true;
            this.kryptonCheckBoxClearAreas.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxClearAreas.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxClearAreas, "kryptonCheckBoxClearAreas");
            this.kryptonCheckBoxClearAreas.Name = "kryptonCheckBoxClearAreas";
            this.kryptonCheckBoxClearAreas.Values.Text = resources.GetString("kryptonCheckBoxClearAreas.Values.Text");
            // 
            // checkBoxIrrigationUnits
            // 
            this.checkBoxIrrigationUnits.Checked = true;
            this.checkBoxIrrigationUnits.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxIrrigationUnits, "checkBoxIrrigationUnits");
            this.checkBoxIrrigationUnits.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.checkBoxIrrigationUnits.Name = "checkBoxIrrigationUnits";
            this.checkBoxIrrigationUnits.Values.Text = resources.GetString("checkBoxIrrigationUnits.Values.Text");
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
            this.openFileDialog1.FileName = "SetupFiles.zip";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DlgSynchronizeBD
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgSynchronizeBD";
            this.Load += new System.EventHandler(this.DlgSetupTorrenia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox checkBoxIrrigationUnits;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxBaseParameters;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxFiles;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxClearAreas;
    }
}
