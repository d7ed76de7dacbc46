/*
 * Lets the user pick a shape file, lists its named shapes with a tick box each, and saves each
 * ticked shape as a new reference entry of one chosen category. On load the category list is
 * filled and the shape area is disabled. Choosing a file in the browse handler loads the
 * collection, binds its shapes to the grid and enables that area. The tick-all and tick-none
 * buttons write each row's first cell. The import handler reads those same cells, turns each
 * ticked row's bound shape into an entry saved through the form's scope, then reports how many
 * were saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.GeographicFeatures.UI
{
	/// <summary>
	/// Dialog form built on GenericForm; the inherited scope serves both the data access object and
	/// the saves.
	/// </summary>
	public class DlgGeoReferenceBaseImportFromNamedGeometryCollection : GenericForm
	{
		/// <summary>
		/// Holds the collection loaded by the browse handler. A new file replaces it, and its shape
		/// list is what the grid shows.
		/// </summary>
		private NamedGeometryCollection namedGeometryCollections;

		private IContainer components;

		private KryptonHeaderGroup propertiesKryptonHeaderGroup;

		private KryptonSplitContainer kryptonSplitContainer1;

		private KryptonTextBox kryptonTextBox1;

		private KryptonHeaderGroup importKryptonHeaderGroup;

		private KryptonLabel kryptonLabel3;

		private KryptonButton browseKryptonButton;

		private KryptonLabel kryptonLabel4;

		private KryptonButton checkNoneKryptonButton;

		private KryptonButton checkAllKryptonButton;

		private KryptonLabel kryptonLabel6;

		private KryptonDataGridView namedGeometryKryptonDataGridView;

		private KryptonComboBox geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox;

		private BindingSource geoReferenceBase_GeoReferenceBaseTypesBindingSource;

		private KryptonButton importKryptonButton;

		private OpenFileDialog openFileDialogBrowse;

		/// <summary>
		/// Tick box column with no data property, so the ticks live only in the grid cells and are
		/// lost when a new file is bound.
		/// </summary>
		private DataGridViewCheckBoxColumn Import;

		private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;

		private BindingSource namedGeometryBindingSource;

		public DlgGeoReferenceBaseImportFromNamedGeometryCollection()
		{
			InitializeComponent();
		}

		private void DlgGeoReferenceBaseImportFromNamedGeometryCollection_Load(object sender, EventArgs e)
		{
			// The grid and the check and import buttons stay disabled until a file has been
			// loaded.
			importKryptonHeaderGroup.Enabled = false;
			// Replaces the designer's type-only data source with the actual list of pairs.
			// DisplayMember "Value" shows the text half.
			geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = GeoReferenceBase.GetAllTypesValues();
			geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DisplayMember = "Value";
		}

		private void browseKryptonButton_Click(object sender, EventArgs e)
		{
			if (openFileDialogBrowse.ShowDialog() == DialogResult.OK)
			{
				kryptonTextBox1.Text = openFileDialogBrowse.FileName;
				if (openFileDialogBrowse.FileName != null)
				{
					namedGeometryCollections = NamedGeometryCollection.Load(openFileDialogBrowse.FileName);
					// Binding the shape list rebuilds the grid rows, so each row's DataBoundItem
					// becomes one NamedGeometry that the import handler reads back.
					namedGeometryBindingSource.DataSource = namedGeometryCollections.NamedGeometries;
					importKryptonHeaderGroup.Enabled = true;
				}
			}
		}

		private void importKryptonButton_Click(object sender, EventArgs e)
		{
			// With no rows, nothing is saved and no message appears. With rows but none ticked,
			// the message reports 0.
			if (namedGeometryKryptonDataGridView.Rows.Count > 0)
			{
				// Built on the same scope that the loop below saves into.
				IGeographicFeaturesDAL geographicFeaturesDAL = new GeographicFeaturesDAL(scope);
				int count = 0;
				// This cast relies on the combo items being type/text pairs. The Key is stored on
				// each entry and the Value is shown in the result message.
				KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string> selectedType = (KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string>)geoReferenceBase_GeoReferenceBaseTypesBindingSource.Current;
				geographicFeaturesDAL.GeoReferenceBase.GetByGeoReferenceBaseType(selectedType.Key);
				foreach (DataGridViewRow namedGeometryKryptonDataGridViewRow in namedGeometryKryptonDataGridView.Rows)
				{
					// Cells[0] is the Import checkbox column only because the designer adds it
					// first. Reordering the columns breaks this cast.
					DataGridViewCheckBoxCell dataGridViewCheckBoxCell = namedGeometryKryptonDataGridViewRow.Cells[0] as DataGridViewCheckBoxCell;
					// A box that was never ticked holds null rather than false. The null test must
					// come before the cast, and null counts as not ticked.
					if (dataGridViewCheckBoxCell.Value != null && (bool)dataGridViewCheckBoxCell.Value)
					{
						NamedGeometry namedGeometry = (NamedGeometry)namedGeometryKryptonDataGridViewRow.DataBoundItem;
						// The shape's name fills both name arguments.
						GeoReferenceBase geoReferenceBase = new GeoReferenceBase(namedGeometry.Name, namedGeometry.Name, selectedType.Key, namedGeometry.Geometry);
						// The count rises only after Save returns, so the message counts entries
						// whose save did not throw.
						scope.Save(geoReferenceBase);
						count++;
					}
				}
				// The first argument is the number of saved entries and the second is the
				// category's display text.
				MessageBox.Show(string.Format(CalviNor.Generic.UI.Controls.Properties.Resources.DlgGeoReferenceBaseImportFromNamedGeometryCollection_importKryptonButton_Click_1, count.ToString(), selectedType.Value));
			}
		}

		private void checkAllKryptonButton_Click(object sender, EventArgs e)
		{
			changeCheckOnDataTable(true);
		}

		private void checkNoneKryptonButton_Click(object sender, EventArgs e)
		{
			changeCheckOnDataTable(false);
		}

		/// <summary>
		/// Writes the same bool into the first cell of each row, so after either button no cell is
		/// null. An empty grid is left as it is.
		/// </summary>
		private void changeCheckOnDataTable(bool checkState)
		{
			foreach (DataGridViewRow namedGeometryKryptonDataGridViewRow in namedGeometryKryptonDataGridView.Rows)
			{
				DataGridViewCheckBoxCell dataGridViewCheckBoxCell = namedGeometryKryptonDataGridViewRow.Cells[0] as DataGridViewCheckBoxCell;
				dataGridViewCheckBoxCell.Value = checkState;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components holds the two binding sources created with it, so disposing it releases
			// them before the base form is disposed.
			if (disposing && components != null)
			{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalviNor.GeographicFeatures.UI.DlgGeoReferenceBaseImportFromNamedGeometryCollection));
			this.propertiesKryptonHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.geoReferenceBase_GeoReferenceBaseTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.browseKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
			this.importKryptonHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.importKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.checkNoneKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.checkAllKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.namedGeometryKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
			this.Import = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.namedGeometryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.openFileDialogBrowse = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup.Panel)).BeginInit();
			this.propertiesKryptonHeaderGroup.Panel.SuspendLayout();
			this.propertiesKryptonHeaderGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
			this.kryptonSplitContainer1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
			this.kryptonSplitContainer1.Panel2.SuspendLayout();
			this.kryptonSplitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup.Panel)).BeginInit();
			this.importKryptonHeaderGroup.Panel.SuspendLayout();
			this.importKryptonHeaderGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.namedGeometryKryptonDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.kryptonSplitContainer1);
			resources.ApplyResources(this.panel1, "panel1");
			// 
			// propertiesKryptonHeaderGroup
			// 
			resources.ApplyResources(this.propertiesKryptonHeaderGroup, "propertiesKryptonHeaderGroup");
			this.propertiesKryptonHeaderGroup.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Form;
			this.propertiesKryptonHeaderGroup.HeaderVisibleSecondary = false;
			this.propertiesKryptonHeaderGroup.Name = "propertiesKryptonHeaderGroup";
			// 
			// propertiesKryptonHeaderGroup.Panel
			// 
			this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox);
			this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel4);
			this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel3);
			this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.browseKryptonButton);
			this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonTextBox1);
			this.propertiesKryptonHeaderGroup.ValuesPrimary.Heading = resources.GetString("propertiesKryptonHeaderGroup.ValuesPrimary.Heading");
			this.propertiesKryptonHeaderGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("propertiesKryptonHeaderGroup.ValuesPrimary.Image")));
			// 
			// geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox
			// 
			this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DataSource = this.geoReferenceBase_GeoReferenceBaseTypesBindingSource;
			this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DropDownWidth = 251;
			resources.ApplyResources(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox, "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox");
			this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.Name = "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox";
			// 
			// geoReferenceBase_GeoReferenceBaseTypesBindingSource
			// 
			this.geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = typeof(CalviNor.GeographicFeatures.Domain.GeoReferenceBase.GeoReferenceBaseTypes);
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
			// browseKryptonButton
			// 
			resources.ApplyResources(this.browseKryptonButton, "browseKryptonButton");
			this.browseKryptonButton.Name = "browseKryptonButton";
			this.browseKryptonButton.Values.Image = global::CalviNor.GeographicFeatures.UI.Properties.Resources.Folder;
			this.browseKryptonButton.Values.Text = resources.GetString("browseKryptonButton.Values.Text");
			this.browseKryptonButton.Click += new System.EventHandler(this.browseKryptonButton_Click);
			// 
			// kryptonTextBox1
			// 
			resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
			this.kryptonTextBox1.Name = "kryptonTextBox1";
			// 
			// kryptonSplitContainer1
			// 
			this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
			this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
			// 
			// kryptonSplitContainer1.Panel1
			// 
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.propertiesKryptonHeaderGroup);
			// 
			// kryptonSplitContainer1.Panel2
			// 
			this.kryptonSplitContainer1.Panel2.Controls.Add(this.importKryptonHeaderGroup);
			// 
			// importKryptonHeaderGroup
			// 
			resources.ApplyResources(this.importKryptonHeaderGroup, "importKryptonHeaderGroup");
			this.importKryptonHeaderGroup.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Form;
			this.importKryptonHeaderGroup.HeaderVisibleSecondary = false;
			this.importKryptonHeaderGroup.Name = "importKryptonHeaderGroup";
			// 
			// importKryptonHeaderGroup.Panel
			// 
			this.importKryptonHeaderGroup.Panel.Controls.Add(this.importKryptonButton);
			this.importKryptonHeaderGroup.Panel.Controls.Add(this.checkNoneKryptonButton);
			this.importKryptonHeaderGroup.Panel.Controls.Add(this.checkAllKryptonButton);
			this.importKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel6);
			this.importKryptonHeaderGroup.Panel.Controls.Add(this.namedGeometryKryptonDataGridView);
			this.importKryptonHeaderGroup.ValuesPrimary.Heading = resources.GetString("importKryptonHeaderGroup.ValuesPrimary.Heading");
			this.importKryptonHeaderGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("importKryptonHeaderGroup.ValuesPrimary.Image")));
			// 
			// importKryptonButton
			// 
			resources.ApplyResources(this.importKryptonButton, "importKryptonButton");
			this.importKryptonButton.Name = "importKryptonButton";
			this.importKryptonButton.Values.Image = global::CalviNor.GeographicFeatures.UI.Properties.Resources.Import1;
			this.importKryptonButton.Values.Text = resources.GetString("importKryptonButton.Values.Text");
			this.importKryptonButton.Click += new System.EventHandler(this.importKryptonButton_Click);
			// 
			// checkNoneKryptonButton
			// 
			resources.ApplyResources(this.checkNoneKryptonButton, "checkNoneKryptonButton");
			this.checkNoneKryptonButton.Name = "checkNoneKryptonButton";
			this.checkNoneKryptonButton.Values.Image = global::CalviNor.GeographicFeatures.UI.Properties.Resources.Uncheck;
			this.checkNoneKryptonButton.Values.Text = resources.GetString("checkNoneKryptonButton.Values.Text");
			this.checkNoneKryptonButton.Click += new System.EventHandler(this.checkNoneKryptonButton_Click);
			// 
			// checkAllKryptonButton
			// 
			resources.ApplyResources(this.checkAllKryptonButton, "checkAllKryptonButton");
			this.checkAllKryptonButton.Name = "checkAllKryptonButton";
			this.checkAllKryptonButton.Values.Image = global::CalviNor.GeographicFeatures.UI.Properties.Resources.Check;
			this.checkAllKryptonButton.Values.Text = resources.GetString("checkAllKryptonButton.Values.Text");
			this.checkAllKryptonButton.Click += new System.EventHandler(this.checkAllKryptonButton_Click);
			// 
			// kryptonLabel6
			// 
			resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
			// 
			// namedGeometryKryptonDataGridView
			// 
			this.namedGeometryKryptonDataGridView.AllowUserToAddRows = false;
			this.namedGeometryKryptonDataGridView.AllowUserToDeleteRows = false;
			this.namedGeometryKryptonDataGridView.AutoGenerateColumns = false;
			this.namedGeometryKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.namedGeometryKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Import,
            this.nameDataGridViewTextBoxColumn});
			this.namedGeometryKryptonDataGridView.DataSource = this.namedGeometryBindingSource;
			resources.ApplyResources(this.namedGeometryKryptonDataGridView, "namedGeometryKryptonDataGridView");
			this.namedGeometryKryptonDataGridView.MultiSelect = false;
			this.namedGeometryKryptonDataGridView.Name = "namedGeometryKryptonDataGridView";
			this.namedGeometryKryptonDataGridView.RowHeadersVisible = false;
			this.namedGeometryKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.namedGeometryKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// Import
			// 
			this.Import.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.Import, "Import");
			this.Import.Name = "Import";
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			// 
			// namedGeometryBindingSource
			// 
			this.namedGeometryBindingSource.DataSource = typeof(CalviNor.Shared.Domain.NamedGeometry);
			// 
			// openFileDialogBrowse
			// 
			resources.ApplyResources(this.openFileDialogBrowse, "openFileDialogBrowse");
			this.openFileDialogBrowse.InitialDirectory = "C:\\";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.KeyPreview = true;
			this.Name = "DlgGeoReferenceBaseImportFromNamedGeometryCollection";
			this.Load += new System.EventHandler(this.DlgGeoReferenceBaseImportFromNamedGeometryCollection_Load);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup.Panel)).EndInit();
			this.propertiesKryptonHeaderGroup.Panel.ResumeLayout(false);
			this.propertiesKryptonHeaderGroup.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup)).EndInit();
			this.propertiesKryptonHeaderGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
			this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
			this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
			this.kryptonSplitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup.Panel)).EndInit();
			this.importKryptonHeaderGroup.Panel.ResumeLayout(false);
			this.importKryptonHeaderGroup.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup)).EndInit();
			this.importKryptonHeaderGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.namedGeometryKryptonDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
