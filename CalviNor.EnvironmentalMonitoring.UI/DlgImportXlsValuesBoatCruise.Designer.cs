namespace CalviNor.EnvironmentalMonitoring.UI
{

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using CalviNor.Generic.UI.Controls;

	public partial class DlgImportXlsValuesBoatCruise : GenericForm
	{
		private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonImport;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowse;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxFileToImport;
		private ComponentFactory.Krypton.Toolkit.KryptonDataGridView timeSeriesImportedFromXLSViewKryptonDataGridView;
		private BindingSource timeSeriesImportedFromXLSViewBindingSource;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox parameterKryptonComboBox;
		private BindingSource parameterBindingSource;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox monitoringStationKryptonComboBox;
		private BindingSource monitoringStationBindingSource;
		private OpenFileDialog openFileDialog1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn Latitude;
		private DataGridViewTextBoxColumn Longitude;
		private DataGridViewTextBoxColumn Depth;
		private DataGridViewTextBoxColumn ValueFiltered;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelValuesFound;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelValues;
		private System.ComponentModel.IContainer components;

		#region Windows.Forms code generated automatically

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportXlsValuesBoatCruise));
			this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.parameterKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.parameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.monitoringStationKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonTextBoxFileToImport = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.kryptonLabelValuesFound = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabelValues = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.timeSeriesImportedFromXLSViewKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Latitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Longitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Depth = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValueFiltered = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.timeSeriesImportedFromXLSViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonButtonImport = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
			this.kryptonHeaderGroup2.Panel.SuspendLayout();
			this.kryptonHeaderGroup2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewKryptonDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
			this.kryptonSplitContainer1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
			this.kryptonSplitContainer1.Panel2.SuspendLayout();
			this.kryptonSplitContainer1.SuspendLayout();
			this.SuspendLayout();
			//
			//panel1
			//
			this.panel1.Controls.Add(this.kryptonSplitContainer1);
			resources.ApplyResources(this.panel1, "panel1");
			//
			//kryptonHeaderGroup1
			//
			resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
			this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			//
			//kryptonHeaderGroup1.Panel
			//
			resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.parameterKryptonComboBox);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.monitoringStationKryptonComboBox);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonBrowse);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxFileToImport);
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
			this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
			//
			//kryptonLabel5
			//
			resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
			//
			//parameterKryptonComboBox
			//
			this.parameterKryptonComboBox.DataSource = this.parameterBindingSource;
			this.parameterKryptonComboBox.DisplayMember = "DisplayName";
			this.parameterKryptonComboBox.DropDownWidth = 270;
			resources.ApplyResources(this.parameterKryptonComboBox, "parameterKryptonComboBox");
			this.parameterKryptonComboBox.Name = "parameterKryptonComboBox";
			this.parameterKryptonComboBox.ValueMember = "ID";
			//
			//parameterBindingSource
			//
			this.parameterBindingSource.DataSource = typeof(Shared.Domain.Parameter);
			//
			//kryptonLabel4
			//
			resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
			//
			//monitoringStationKryptonComboBox
			//
			this.monitoringStationKryptonComboBox.DataSource = this.monitoringStationBindingSource;
			this.monitoringStationKryptonComboBox.DisplayMember = "Name";
			this.monitoringStationKryptonComboBox.DropDownWidth = 270;
			resources.ApplyResources(this.monitoringStationKryptonComboBox, "monitoringStationKryptonComboBox");
			this.monitoringStationKryptonComboBox.Name = "monitoringStationKryptonComboBox";
			this.monitoringStationKryptonComboBox.ValueMember = "ID";
			//
			//monitoringStationBindingSource
			//
			this.monitoringStationBindingSource.DataSource = typeof(Shared.Domain.MonitoringStation);
			//
			//kryptonLabel3
			//
			resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
			//
			//kryptonButtonBrowse
			//
			resources.ApplyResources(this.kryptonButtonBrowse, "kryptonButtonBrowse");
			this.kryptonButtonBrowse.Name = "kryptonButtonBrowse";
			this.kryptonButtonBrowse.Values.Image = Properties.Resources.Folder;
			this.kryptonButtonBrowse.Values.Text = resources.GetString("kryptonButtonBrowse.Values.Text");
			this.kryptonButtonBrowse.Click += new System.EventHandler(this.kryptonButtonBrowse_Click);
			//
			//kryptonTextBoxFileToImport
			//
			resources.ApplyResources(this.kryptonTextBoxFileToImport, "kryptonTextBoxFileToImport");
			this.kryptonTextBoxFileToImport.Name = "kryptonTextBoxFileToImport";
			this.kryptonTextBoxFileToImport.ReadOnly = true;
			//
			//kryptonHeaderGroup2
			//
			resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
			this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
			//
			//kryptonHeaderGroup2.Panel
			//
			resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabelValuesFound);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabelValues);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.timeSeriesImportedFromXLSViewKryptonDataGridView);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonImport);
			this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
			this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
			//
			//kryptonLabelValuesFound
			//
			resources.ApplyResources(this.kryptonLabelValuesFound, "kryptonLabelValuesFound");
			this.kryptonLabelValuesFound.Name = "kryptonLabelValuesFound";
			this.kryptonLabelValuesFound.Values.Text = resources.GetString("kryptonLabelValuesFound.Values.Text");
			//
			//kryptonLabelValues
			//
			resources.ApplyResources(this.kryptonLabelValues, "kryptonLabelValues");
			this.kryptonLabelValues.Name = "kryptonLabelValues";
			this.kryptonLabelValues.Values.Text = resources.GetString("kryptonLabelValues.Values.Text");
			//
			//timeSeriesImportedFromXLSViewKryptonDataGridView
			//
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToAddRows = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToDeleteRows = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.AllowUserToResizeRows = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.AutoGenerateColumns = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.dataGridViewTextBoxColumn1,
				this.Latitude,
				this.Longitude,
				this.Depth,
				this.ValueFiltered
			});
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.DataSource = this.timeSeriesImportedFromXLSViewBindingSource;
			resources.ApplyResources(this.timeSeriesImportedFromXLSViewKryptonDataGridView, "timeSeriesImportedFromXLSViewKryptonDataGridView");
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.MultiSelect = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.Name = "timeSeriesImportedFromXLSViewKryptonDataGridView";
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.ReadOnly = true;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.RowHeadersVisible = false;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.timeSeriesImportedFromXLSViewKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			//
			//dataGridViewTextBoxColumn1
			//
			this.dataGridViewTextBoxColumn1.DataPropertyName = "Date";
			dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm:ss";
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			//
			//Latitude
			//
			this.Latitude.DataPropertyName = "Latitude";
			resources.ApplyResources(this.Latitude, "Latitude");
			this.Latitude.Name = "Latitude";
			this.Latitude.ReadOnly = true;
			//
			//Longitude
			//
			this.Longitude.DataPropertyName = "Longitude";
			resources.ApplyResources(this.Longitude, "Longitude");
			this.Longitude.Name = "Longitude";
			this.Longitude.ReadOnly = true;
			//
			//Depth
			//
			this.Depth.DataPropertyName = "Depth";
			resources.ApplyResources(this.Depth, "Depth");
			this.Depth.Name = "Depth";
			this.Depth.ReadOnly = true;
			//
			//ValueFiltered
			//
			this.ValueFiltered.DataPropertyName = "ValueFiltered";
			resources.ApplyResources(this.ValueFiltered, "ValueFiltered");
			this.ValueFiltered.Name = "ValueFiltered";
			this.ValueFiltered.ReadOnly = true;
			//
			//timeSeriesImportedFromXLSViewBindingSource
			//
			this.timeSeriesImportedFromXLSViewBindingSource.DataSource = typeof(Business.Views.TimeSeriesImportedFromXLSView);
			//
			//kryptonButtonImport
			//
			resources.ApplyResources(this.kryptonButtonImport, "kryptonButtonImport");
			this.kryptonButtonImport.Name = "kryptonButtonImport";
			this.kryptonButtonImport.Values.Image = Properties.Resources.Import;
			this.kryptonButtonImport.Values.Text = resources.GetString("kryptonButtonImport.Values.Text");
			this.kryptonButtonImport.Click += new System.EventHandler(this.kryptonButtonImport_Click);
			//
			//kryptonSplitContainer1
			//
			this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
			this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
			//
			//kryptonSplitContainer1.Panel1
			//
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
			//
			//kryptonSplitContainer1.Panel2
			//
			this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup2);
			//
			//openFileDialog1
			//
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			//
			//DlgImportXlsValuesBoatCruise
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.KeyPreview = true;
			this.Name = "DlgImportXlsValuesBoatCruise";
			this.Load += new System.EventHandler(this.DlgImportXlsTimeSeriesValues_Load);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.monitoringStationKryptonComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
			this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup2.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
			this.kryptonHeaderGroup2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewKryptonDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeSeriesImportedFromXLSViewBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
			this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
			this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
			this.kryptonSplitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			
		}
		#endregion
		
	}
	
}
