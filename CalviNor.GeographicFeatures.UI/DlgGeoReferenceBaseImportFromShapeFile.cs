/*
 * A dialog that imports the shapes of a shapefile as new GeoReferenceBase records. Browsing for a
 * file fills a combo with the file's feature columns, sorted by name. The current column then
 * drives which NamedGeometry items, also sorted by name, fill the grid. The import panel stays
 * disabled until a file is chosen. Import saves one GeoReferenceBase, of the chosen type, for each
 * checked row through the session scope and adds it to the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.Generic.UI.Controls;

using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.GIS.LayerManager;
using CalviNor.GeographicFeatures.UI.Properties;

namespace CalviNor.GeographicFeatures.UI
{
    public partial class DlgGeoReferenceBaseImportFromShapeFile : GenericDetailForm
    {
        /// <summary>
        /// The caller's list; each imported object is appended here, so the caller sees them after
        /// the dialog closes.
        /// </summary>
        private IList<GeoReferenceBase> allNewGeos;
        
        public DlgGeoReferenceBaseImportFromShapeFile(ISessionScope scope, IList<GeoReferenceBase> allNewGeos)
        {
            this.scope = scope;
            InitializeComponent();
            this.allNewGeos = allNewGeos;
        }

        private void DlgGeoReferenceBaseImport_Load(object sender, EventArgs e)
        {
            importKryptonHeaderGroup.Enabled = false;
            // Entries are key/value pairs of type and display text; the combo shows the Value, and
            // import later casts Current back to the pair to use the Key.
            geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = GeoReferenceBase.GetAllTypesValues();
            geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DisplayMember = "Value";
            
            featureColumnBindingSource.CurrentChanged += featureColumnBindingSource_CurrentChanged;
        }

        private void featureColumnBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the file has no feature columns; the grid then keeps its
            // previous rows.
            if(featureColumnBindingSource.Current != null)
            {
                FeatureColumn itemSelected = featureColumnBindingSource.Current as FeatureColumn;
                namedGeometryBindingSource.DataSource =
                    ShapefileHandler.ExtractNamedGeometryListFromShapeFileColumn(openFileDialogBrowse.FileName, itemSelected.Name).OrderBy(a => a.Name).ToList();
            }
        }

        private void browseKryptonButton_Click(object sender, EventArgs e)
        {
            if (openFileDialogBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                kryptonTextBox1.Text = openFileDialogBrowse.FileName;
                if (openFileDialogBrowse.FileName != null)
                {
                    // Detached while the column list is replaced, so that swapping the DataSource
                    // does not run a shapefile extraction mid-rebind.
                    featureColumnBindingSource.CurrentChanged -= featureColumnBindingSource_CurrentChanged;
                    featureColumnBindingSource.DataSource =
                        ShapefileHandler.GetShapefileFeatureColumns(openFileDialogBrowse.FileName).OrderBy(a => a.Name).
                        ToList();

                    importKryptonHeaderGroup.Enabled = true;

                    featureColumnBindingSource.CurrentChanged += featureColumnBindingSource_CurrentChanged;
                    // Called by hand once the handler is back, so the grid is filled for the first
                    // column of the new file.
                    featureColumnBindingSource_CurrentChanged(sender, e);
                }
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

        private void changeCheckOnDataTable(bool checkState)
        {
            DataGridViewCheckBoxCell  check;
            foreach (DataGridViewRow r in this.namedGeometryKryptonDataGridView.Rows)
            {
                check = r.Cells[0] as DataGridViewCheckBoxCell;
                // Cell 0 is the Import checkbox column, the first column added to the grid.
                check.Value = checkState;
            }
        }


        private void importKryptonButton_Click(object sender, EventArgs e)
        {
            IGeographicFeaturesDAL _dal = new GeographicFeaturesDAL(base.scope);
            KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string> selectedType = (KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string>)geoReferenceBase_GeoReferenceBaseTypesBindingSource.Current;
            _dal.GeoReferenceBase.GetByGeoReferenceBaseType(selectedType.Key);
            int count = 0;
            DataGridViewCheckBoxCell check;
            foreach (DataGridViewRow r in this.namedGeometryKryptonDataGridView.Rows)
            {
                check = r.Cells[0] as DataGridViewCheckBoxCell;
                // A checkbox never touched by the user or by check all/none holds null and counts
                // as unchecked.
                if (check.Value != null && ((bool)check.Value) == true)
                {
                    NamedGeometry o = (NamedGeometry)r.DataBoundItem;
                    // The geometry's name is passed for both of the first two constructor
                    // arguments.
                    GeoReferenceBase g = new GeoReferenceBase(o.Name, o.Name, selectedType.Key, o.Geometry);
                    base.scope.Save(g);
                    allNewGeos.Add(g);
                    count++;
                }
            }
            // The message receives the number of saved records and the display text of the chosen
            // type.
            MessageBox.Show(string.Format(Properties.Resources.DlgGeoReferenceBaseImportFromShapeFile_importKryptonButton_Click_1, count.ToString(), selectedType.Value));
        }
    }
}
