namespace MOHID.Studio.UI.Tools
{
	partial class DlgShapeToGridData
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgShapeToGridData));
			this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
			this.kryptonTextBoxDefault = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonButton4 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.shapeFileMappingKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
			this.shapeFileFeatureDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
			this.valueDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
			this.shapeFileMappingBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
			this.featureColumnKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.featureColumnBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.presistableLayerBindingSourceShape = new System.Windows.Forms.BindingSource(this.components);
			this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.presistableLayerBindingSourceDTM = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
			this.kryptonHeaderGroup4 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
			this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonButtonProcess = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.fileNameTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
			this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
			this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
			this.kryptonSplitContainerBasePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
			this.kryptonPanelToolDescription.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
			this.kryptonPanelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
			this.kryptonHeaderGroup2.Panel.SuspendLayout();
			this.kryptonHeaderGroup2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.shapeFileMappingKryptonDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shapeFileMappingBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.featureColumnKryptonComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.featureColumnBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceShape)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceDTM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
			this.kryptonHeaderGroup4.Panel.SuspendLayout();
			this.kryptonHeaderGroup4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
			this.kryptonHeaderGroup3.Panel.SuspendLayout();
			this.kryptonHeaderGroup3.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonSplitContainerBasePanel
			// 
			this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
			this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup4);
			this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
			this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
			resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
			// 
			// kryptonPanelToolDescription
			// 
			this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
			// 
			// kryptonPanelMain
			// 
			resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
			this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
			this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
			this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OneNote;
			// 
			// kryptonHeaderGroup2
			// 
			resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
			this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup2.InitialStateCollapsed = false;
			this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
			// 
			// kryptonHeaderGroup2.Panel
			// 
			resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBoxDefault);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel7);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel5);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButton2);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButton4);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.shapeFileMappingKryptonDataGridView);
			this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
			this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
			this.kryptonHeaderGroup2.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesSecondary.Heading");
			// 
			// kryptonTextBoxDefault
			// 
			resources.ApplyResources(this.kryptonTextBoxDefault, "kryptonTextBoxDefault");
			this.kryptonTextBoxDefault.Name = "kryptonTextBoxDefault";
			// 
			// kryptonLabel7
			// 
			resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
			this.kryptonLabel7.Name = "kryptonLabel7";
			this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
			// 
			// kryptonLabel5
			// 
			resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
			// 
			// kryptonButton2
			// 
			resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
			this.kryptonButton2.Name = "kryptonButton2";
			this.kryptonButton2.Values.Image = Studio.UI.Properties.Resources.Open;
			this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
			this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
			// 
			// kryptonButton4
			// 
			resources.ApplyResources(this.kryptonButton4, "kryptonButton4");
			this.kryptonButton4.Name = "kryptonButton4";
			this.kryptonButton4.Values.Image = Studio.UI.Properties.Resources.Save;
			this.kryptonButton4.Values.Text = resources.GetString("kryptonButton4.Values.Text");
			this.kryptonButton4.Click += new System.EventHandler(this.kryptonButton4_Click_1);
			// 
			// shapeFileMappingKryptonDataGridView
			// 
			this.shapeFileMappingKryptonDataGridView.AllowUserToAddRows = false;
			this.shapeFileMappingKryptonDataGridView.AllowUserToDeleteRows = false;
			this.shapeFileMappingKryptonDataGridView.AllowUserToResizeRows = false;
			resources.ApplyResources(this.shapeFileMappingKryptonDataGridView, "shapeFileMappingKryptonDataGridView");
			this.shapeFileMappingKryptonDataGridView.AutoGenerateColumns = false;
			this.shapeFileMappingKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.shapeFileFeatureDataGridViewTextBoxColumn,
			this.valueDataGridViewTextBoxColumn});
			this.shapeFileMappingKryptonDataGridView.DataSource = this.shapeFileMappingBindingSource;
			this.shapeFileMappingKryptonDataGridView.MultiSelect = false;
			this.shapeFileMappingKryptonDataGridView.Name = "shapeFileMappingKryptonDataGridView";
			this.shapeFileMappingKryptonDataGridView.RowHeadersVisible = false;
			this.shapeFileMappingKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.shapeFileMappingKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// shapeFileFeatureDataGridViewTextBoxColumn
			// 
			this.shapeFileFeatureDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.shapeFileFeatureDataGridViewTextBoxColumn.DataPropertyName = "ShapeFileFeature";
			resources.ApplyResources(this.shapeFileFeatureDataGridViewTextBoxColumn, "shapeFileFeatureDataGridViewTextBoxColumn");
			this.shapeFileFeatureDataGridViewTextBoxColumn.Name = "shapeFileFeatureDataGridViewTextBoxColumn";
			// 
			// valueDataGridViewTextBoxColumn
			// 
			this.valueDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.valueDataGridViewTextBoxColumn.DataPropertyName = "Value";
			resources.ApplyResources(this.valueDataGridViewTextBoxColumn, "valueDataGridViewTextBoxColumn");
			this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
			// 
			// shapeFileMappingBindingSource
			// 
			this.shapeFileMappingBindingSource.DataSource = typeof(MOHID.Studio.Domain.ShapeFileMapping);
			// 
			// kryptonHeaderGroup1
			// 
			resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
			this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup1.InitialStateCollapsed = false;
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			// 
			// kryptonHeaderGroup1.Panel
			// 
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.featureColumnKryptonComboBox);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton1);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
			resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
			this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
			// 
			// featureColumnKryptonComboBox
			// 
			resources.ApplyResources(this.featureColumnKryptonComboBox, "featureColumnKryptonComboBox");
			this.featureColumnKryptonComboBox.DataSource = this.featureColumnBindingSource;
			this.featureColumnKryptonComboBox.DisplayMember = "Name";
			this.featureColumnKryptonComboBox.DropDownWidth = 233;
			this.featureColumnKryptonComboBox.Name = "featureColumnKryptonComboBox";
			// 
			// featureColumnBindingSource
			// 
			this.featureColumnBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.Style.FeatureColumn);
			// 
			// kryptonComboBox1
			// 
			resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
			this.kryptonComboBox1.DataSource = this.presistableLayerBindingSourceShape;
			this.kryptonComboBox1.DisplayMember = "LayerName";
			this.kryptonComboBox1.DropDownWidth = 233;
			this.kryptonComboBox1.Name = "kryptonComboBox1";
			// 
			// presistableLayerBindingSourceShape
			// 
			this.presistableLayerBindingSourceShape.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
			// 
			// presistableLayerKryptonComboBox
			// 
			resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
			this.presistableLayerKryptonComboBox.DataSource = this.presistableLayerBindingSourceDTM;
			this.presistableLayerKryptonComboBox.DisplayMember = "LayerName";
			this.presistableLayerKryptonComboBox.DropDownWidth = 121;
			this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
			// 
			// presistableLayerBindingSourceDTM
			// 
			this.presistableLayerBindingSourceDTM.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
			// 
			// kryptonButton1
			// 
			resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
			this.kryptonButton1.Name = "kryptonButton1";
			this.kryptonButton1.Values.Image = Studio.UI.Properties.Resources.Execute;
			this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
			this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
			// 
			// kryptonLabel4
			// 
			resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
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
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "Shapefile Mappings";
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			// 
			// openFileDialog1
			// 
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			// 
			// saveFileDialog2
			// 
			resources.ApplyResources(this.saveFileDialog2, "saveFileDialog2");
			// 
			// kryptonHeaderGroup4
			// 
			resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
			this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup4.InitialStateCollapsed = false;
			this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
			// 
			// kryptonHeaderGroup4.Panel
			// 
			this.kryptonHeaderGroup4.Panel.Controls.Add(this.fileNameTextBox);
			this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButtonBrowse);
			this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel6);
			resources.ApplyResources(this.kryptonHeaderGroup4.Panel, "kryptonHeaderGroup4.Panel");
			this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
			this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
			// 
			// kryptonButtonBrowse
			// 
			resources.ApplyResources(this.kryptonButtonBrowse, "kryptonButtonBrowse");
			this.kryptonButtonBrowse.Name = "kryptonButtonBrowse";
			this.kryptonButtonBrowse.Values.Image = Studio.UI.Properties.Resources.Open;
			this.kryptonButtonBrowse.Values.Text = resources.GetString("kryptonButtonBrowse.Values.Text");
			this.kryptonButtonBrowse.Click += new System.EventHandler(this.kryptonButtonBrowse_Click_1);
			// 
			// kryptonLabel6
			// 
			resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
			// 
			// kryptonButtonProcess
			// 
			resources.ApplyResources(this.kryptonButtonProcess, "kryptonButtonProcess");
			this.kryptonButtonProcess.Name = "kryptonButtonProcess";
			this.kryptonButtonProcess.Values.Image = Studio.UI.Properties.Resources.Execute;
			this.kryptonButtonProcess.Values.Text = resources.GetString("kryptonButtonProcess.Values.Text");
			this.kryptonButtonProcess.Click += new System.EventHandler(this.kryptonButton5_Click);
			// 
			// fileNameTextBox
			// 
			resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
			this.fileNameTextBox.Name = "fileNameTextBox";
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
			this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
			this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonProcess);
			resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
			this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
			this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
			// 
			// kryptonLabel3
			// 
			resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
			// 
			// kryptonLabel8
			// 
			resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
			this.kryptonLabel8.Name = "kryptonLabel8";
			this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
			// 
			// DlgShapeToGridData
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "DlgShapeToGridData";
			this.Load += new System.EventHandler(this.DlgDelineateBasin_Load);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
			this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
			this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
			this.kryptonSplitContainerBasePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
			this.kryptonPanelToolDescription.ResumeLayout(false);
			this.kryptonPanelToolDescription.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).EndInit();
			this.kryptonPanelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
			this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup2.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
			this.kryptonHeaderGroup2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.shapeFileMappingKryptonDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shapeFileMappingBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.featureColumnKryptonComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.featureColumnBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceShape)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourceDTM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
			this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup4.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
			this.kryptonHeaderGroup4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
			this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup3.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
			this.kryptonHeaderGroup3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.BindingSource presistableLayerBindingSourceDTM;
		private System.Windows.Forms.BindingSource presistableLayerBindingSourceShape;
		private System.Windows.Forms.BindingSource featureColumnBindingSource;
		private System.Windows.Forms.BindingSource shapeFileMappingBindingSource;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog2;
		private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup4;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonProcess;
		private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxDefault;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton4;
		private ComponentFactory.Krypton.Toolkit.KryptonDataGridView shapeFileMappingKryptonDataGridView;
		private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn shapeFileFeatureDataGridViewTextBoxColumn;
		private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
		private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox featureColumnKryptonComboBox;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox fileNameTextBox;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
	}
}
