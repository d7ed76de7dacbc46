namespace CalviNor.GeographicFeatures.UI
{
    partial class DlgGeoReferenceBaseImportFromShapeFile
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">verdadeiro se for necessário descartar os recursos gerenciados; caso contrário, falso.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGeoReferenceBaseImportFromShapeFile));
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.propertiesKryptonHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.browseKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.importKryptonHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.checkNoneKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.checkAllKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.importKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.namedGeometryKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.Import = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.namedGeometryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.featureColumnBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.openFileDialogBrowse = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup.Panel)).BeginInit();
            this.propertiesKryptonHeaderGroup.Panel.SuspendLayout();
            this.propertiesKryptonHeaderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup.Panel)).BeginInit();
            this.importKryptonHeaderGroup.Panel.SuspendLayout();
            this.importKryptonHeaderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.featureColumnBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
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
            // propertiesKryptonHeaderGroup
            // 
            resources.ApplyResources(this.propertiesKryptonHeaderGroup, "propertiesKryptonHeaderGroup");
            this.propertiesKryptonHeaderGroup.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.propertiesKryptonHeaderGroup.HeaderVisibleSecondary = false;
            this.propertiesKryptonHeaderGroup.Name = "propertiesKryptonHeaderGroup";
            // 
            // propertiesKryptonHeaderGroup.Panel
            // 
            this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.browseKryptonButton);
            this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonTextBox1);
            this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel4);
            this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel3);
            this.propertiesKryptonHeaderGroup.Panel.Controls.Add(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox);
            this.propertiesKryptonHeaderGroup.ValuesPrimary.Heading = resources.GetString("propertiesKryptonHeaderGroup.ValuesPrimary.Heading");
            this.propertiesKryptonHeaderGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("propertiesKryptonHeaderGroup.ValuesPrimary.Image")));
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
            this.kryptonTextBox1.ReadOnly = true;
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
            // geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox
            // 
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DataSource = this.geoReferenceBase_GeoReferenceBaseTypesBindingSource;
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox, "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox");
            this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.Name = "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox";
            // 
            // geoReferenceBase_GeoReferenceBaseTypesBindingSource
            // 
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = typeof(CalviNor.GeographicFeatures.Domain.GeoReferenceBase.GeoReferenceBaseTypes);
            // 
            // importKryptonHeaderGroup
            // 
            resources.ApplyResources(this.importKryptonHeaderGroup, "importKryptonHeaderGroup");
            this.importKryptonHeaderGroup.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.importKryptonHeaderGroup.HeaderVisibleSecondary = false;
            this.importKryptonHeaderGroup.Name = "importKryptonHeaderGroup";
            // 
            // importKryptonHeaderGroup.Panel
            // 
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.checkNoneKryptonButton);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.checkAllKryptonButton);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel6);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.importKryptonButton);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.namedGeometryKryptonDataGridView);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.kryptonLabel5);
            this.importKryptonHeaderGroup.Panel.Controls.Add(this.kryptonComboBox1);
            this.importKryptonHeaderGroup.ValuesPrimary.Heading = resources.GetString("importKryptonHeaderGroup.ValuesPrimary.Heading");
            this.importKryptonHeaderGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("importKryptonHeaderGroup.ValuesPrimary.Image")));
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
            // importKryptonButton
            // 
            resources.ApplyResources(this.importKryptonButton, "importKryptonButton");
            this.importKryptonButton.Name = "importKryptonButton";
            this.importKryptonButton.Values.Image = global::CalviNor.GeographicFeatures.UI.Properties.Resources.Import;
            this.importKryptonButton.Values.Text = resources.GetString("importKryptonButton.Values.Text");
            this.importKryptonButton.Click += new System.EventHandler(this.importKryptonButton_Click);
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
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // namedGeometryBindingSource
            // 
            this.namedGeometryBindingSource.DataSource = typeof(CalviNor.Shared.Domain.NamedGeometry);
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DataSource = this.featureColumnBindingSource;
            this.kryptonComboBox1.DisplayMember = "Name";
            this.kryptonComboBox1.DropDownWidth = 300;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            // 
            // featureColumnBindingSource
            // 
            this.featureColumnBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.Style.FeatureColumn);
            // 
            // openFileDialogBrowse
            // 
            resources.ApplyResources(this.openFileDialogBrowse, "openFileDialogBrowse");
            this.openFileDialogBrowse.InitialDirectory = "C:\\";
            // 
            // DlgGeoReferenceBaseImportFromShapeFile
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgGeoReferenceBaseImportFromShapeFile";
            this.Load += new System.EventHandler(this.DlgGeoReferenceBaseImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup.Panel)).EndInit();
            this.propertiesKryptonHeaderGroup.Panel.ResumeLayout(false);
            this.propertiesKryptonHeaderGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesKryptonHeaderGroup)).EndInit();
            this.propertiesKryptonHeaderGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoReferenceBase_GeoReferenceBaseTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup.Panel)).EndInit();
            this.importKryptonHeaderGroup.Panel.ResumeLayout(false);
            this.importKryptonHeaderGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importKryptonHeaderGroup)).EndInit();
            this.importKryptonHeaderGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedGeometryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.featureColumnBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup propertiesKryptonHeaderGroup;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup importKryptonHeaderGroup;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource geoReferenceBase_GeoReferenceBaseTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton browseKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView namedGeometryKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonButton importKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonButton checkAllKryptonButton;
        private System.Windows.Forms.OpenFileDialog openFileDialogBrowse;
        private System.Windows.Forms.BindingSource featureColumnBindingSource;
        private System.Windows.Forms.BindingSource namedGeometryBindingSource;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Import;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton checkNoneKryptonButton;
    }
}
