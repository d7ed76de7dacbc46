/*
 * Lets the user draw line strings on the map, name them in a grid and save them as a named
 * geometry collection file. The lines list holds the working data; after each change
 * refreshTempLayerDataSource rebuilds the temporary layer's provider from it in list order, and
 * the grid's binding source is replaced or appended to. When built from an existing layer, Load
 * reads that layer's file and reuses the layer rather than inserting one; saving then rewrites the
 * file and swaps in a new layer at the same position. Closing turns editing off, switches the map
 * to Pan, removes the temporary layer only if this window inserted it, and unhooks the
 * tool-changed handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Layers;
using MOHID.Studio.Business.Views;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.GIS.UI;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgConstructNamedLines : GenericMapToolWindow
    {
        /// <summary>
        /// Its order must match the provider's geometry order, because edits coming back from the
        /// map are matched to a line by position.
        /// </summary>
        private IList<NamedLine> lines = new List<NamedLine>();
        /// <summary>
        /// Stays null for a new set of lines; when set, Load reads from this file and saving
        /// overwrites it without asking for a path.
        /// </summary>
        private string fileName;

        /// <summary>
        /// True only when the window was opened on an existing layer; it decides whether Load
        /// inserts the layer and whether closing removes it.
        /// </summary>
        private bool isExistingLayer = false;

        public DlgConstructNamedLines()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are set before InitializeComponent, and Load depends on them being set.
        /// </summary>
        public DlgConstructNamedLines(PresistableLayer pl)
        {
            this.isExistingLayer = true;
            this.fileName = pl.FileName;
            this.geoTempLayer = pl;
            InitializeComponent();
        }

        private void DlgConstructNamedLines_Load(object sender, EventArgs e)
        {
            // Editing is enabled in both cases, so drawing and vertex edits on the map reach this
            // window.
            geoTempLayer.EditEnable = true;
            if (!isExistingLayer)
                this.LayerManager.InsertTopLayer(geoTempLayer);

            if (!string.IsNullOrEmpty(fileName))
            {
                // A geometry in the file that is not a line string is still added, with a null
                // Line, because the cast uses as.
                NamedGeometryCollection ngc = NamedGeometryCollection.Load(fileName);

                ILineString line;

                foreach (NamedGeometry ng in ngc.NamedGeometries)
                {
                    line = ng.Geometry as ILineString;
                    lines.Add( new NamedLine(line, ng.Name));
                    
                }
            }

            MapBox.ActiveToolChanged += new MapBox.ActiveToolChangedHandler(MapBox_ActiveToolChanged);

            // The handler is hooked before the DataSource is assigned, so the change raised by
            // that assignment also sets the initial button states.
            namedLineBindingSource.CurrentChanged += new EventHandler(namedPointBindingSource_CurrentChanged);
            namedLineBindingSource.DataSource = new SortableBindingList<NamedLine>(lines);
        }

        private void namedPointBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // With an empty list there is no current item, so both remove buttons are disabled.
            kryptonButtonRemove.Enabled = namedLineBindingSource.Current != null;
            kryptonButtonRemoveAll.Enabled = namedLineBindingSource.Current != null;
        }

        private void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // Keeps the check button in step when the active tool is changed from outside this
            // window.
            kryptonCheckButtonSelectOnMap.Checked = this.MapBox.ActiveTool == MapBox.Tools.Select;
        }

        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
            string mssg = Properties.Resources.DlgConstructNamedLines_kryptonButtonRemove_Click_Remove_the_selected_line_;
            if (gridDataPointKryptonDataGridView.SelectedRows.Count > 1)
                mssg = mssg.Replace(Properties.Resources.DlgConstructNamedLines_kryptonButtonRemove_Click_line, Properties.Resources.DlgConstructNamedLines_kryptonButtonRemove_Click_lines);

            DialogResult result = MessageBox.Show(
                mssg,
                Properties.Resources.DlgConstructNamedLines_kryptonButtonRemove_Click_Remove_lines,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

            // No and Cancel are treated the same: nothing is removed.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                NamedLine line;
                foreach( DataGridViewRow row in this.gridDataPointKryptonDataGridView.SelectedRows)
                {
                    line = row.DataBoundItem as NamedLine;
                    
                    // Lines are removed by reference, using the bound item of each selected row.
                    lines.Remove(line);
                }

                // The grid is rebound, the provider is rebuilt and the map is redrawn, so all
                // three show the shorter list.
                namedLineBindingSource.DataSource = new SortableBindingList<NamedLine>(lines);
                refreshTempLayerDataSource();
                this.LayerManager.ForceRefresh();
            }
        }

        private void kryptonButtonRemoveAll_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                 Properties.Resources.DlgConstructNamedLines_kryptonButtonRemoveAll_Click_Remove_all_the_lines_,
                 Properties.Resources.DlgConstructNamedLines_kryptonButtonRemoveAll_Click_Remove_all_lines,
                 MessageBoxButtons.YesNoCancel,
                 MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                lines.Clear();

                namedLineBindingSource.DataSource = new SortableBindingList<NamedLine>(lines);
                refreshTempLayerDataSource();
                this.LayerManager.ForceRefresh();
            }
        }

        protected override void MapControl_GeometryEditionConcluded(object o, CalviNor.GIS.UI.GeometryEditionConcludedEventArgs eventArgs)
        {
            // Only edits whose business object is a NamedGeometry update a line; the grid is
            // rebound in every case.
            NamedGeometry ng = eventArgs.BusinessObject.BusinessObject as NamedGeometry;

            if (ng != null)
            {
                // The provider is rebuilt in the same order as the lines list, so the edited
                // geometry's position in the provider identifies its line.
                NamedGeometryProvider provider = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
                int index = 0;
                bool matched = false;
                foreach (NamedGeometry g in provider.NamedGeometryCollection.NamedGeometries)
                {
                    // The index check keeps a provider holding more geometries than the list from
                    // indexing past its end.
                    if (ReferenceEquals(g, ng) && index < lines.Count)
                    {
                        lines[index].Line = (ILineString)ng.Geometry;
                        matched = true;
                        break;
                    }
                    index++;
                }

                // The name fallback updates only the first line with that name, so duplicate names
                // after grid edits leave later ones unchanged.
                if (!matched)
                {
                    foreach (NamedLine line in lines)
                    {
                        // Otherwise lines are matched to the edited geometry by name. Renames in
                        // the grid keep this working because the provider is rebuilt from the
                        // same names after each cell edit.
                        if (line.Name == ng.Name)
                        {
                            line.Line = (ILineString)ng.Geometry;
                            break;
                        }
                    }
                }
            }

            namedLineBindingSource.DataSource = new SortableBindingList<NamedLine>(lines);
            refreshTempLayerDataSource();
        }

        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            // The cast throws if the drawn geometry, after transformation, is not a line string.
            ILineString line = (ILineString)this.LayerManager.GetTransformedGeometry(geometry);

            // The default name starts from the count plus one and skips names already in use: with
            // Line_1 to Line_3 and Line_2 removed, the next line is named Line_4.
            int index = lines.Count + 1;
            while (lines.Any(l => l.Name == "Line_" + index)) index++;
            NamedLine namedLine = new NamedLine(line, "Line_" + index.ToString());
            lines.Add(namedLine);

            // The new line is added to the binding source directly instead of rebinding, which
            // keeps the grid's current state.
            namedLineBindingSource.Add(namedLine);

            refreshTempLayerDataSource(); 

            this.LayerManager.ForceRefresh();
        }

        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // The active tool is stored so unchecking the button restores it rather than a
                // fixed tool.
                previousTool = MapBox.ActiveTool;
                MapBox.ActiveTool = MapBox.Tools.Select;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        private void gridDataPointKryptonDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Renames made in the grid reach the provider and the map only through this rebuild.
            refreshTempLayerDataSource();
            this.LayerManager.ForceRefresh();
        }

        private void refreshTempLayerDataSource()
        {
            NamedGeometryProvider provider = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
            // Clearing first and creating new NamedGeometry objects means reference matching in
            // MapControl_GeometryEditionConcluded only finds geometries from the latest rebuild.
            provider.NamedGeometryCollection.NamedGeometries.Clear();

            foreach (NamedLine line in this.lines)
            {
                provider.AddNamedGeometry(new NamedGeometry(line.Name, line.Line));
            }
        }

        private void DlgEditGridData_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.geoTempLayer.EditEnable = false;
            // Pan is set before the layer is removed, so no editing tool stays active on a layer
            // that has left the map.
            MapControl.ChangeActiveTool(MapBox.Tools.Pan);
            if (!this.isExistingLayer)
                this.LayerManager.RemoveLayer(geoTempLayer, true, true);
            MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            geoTempLayer.EditEnable = false;

            // A fresh collection is built from the lines list, carrying the temporary layer's
            // projection string so the saved file keeps its coordinate system.
            NamedGeometryCollection coll = new NamedGeometryCollection();
            coll.Proj4String = geoTempLayer.ProjectionInfoString;

            foreach (NamedLine line in this.lines)
            {
                coll.AddNamedGeometry(new NamedGeometry(line.Name, line.Line));
            }

            PresistableLayer pl;
            LayerStyle style;
            int layerPosition;

            if(string.IsNullOrEmpty(fileName))
            {
                // Cancelling the dialog returns before the close prompt, leaving nothing saved.
                if( saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    coll.SaveAs(saveFileDialog1.FileName);
                    pl = LayerFactory.GeometryLayer(saveFileDialog1.FileName, StyleFactory.GetDefaultLineStyle());

                    // When a layer of that name already exists, the file is still written but no
                    // second layer is inserted; only a message is shown.
                    if (this.LayerManager.GetLayerByName(pl.LayerName) == null)
                        this.LayerManager.InsertLayer(1, pl);
                    else
                        MessageBox.Show(Properties.Resources.DlgConstructNamedLines_kryptonButton2_Click_, Properties.Resources.DlgConstructNamedLines_kryptonButton2_Click_Add_Layer, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    return;
                }
            }
            else
            {
                coll.SaveAs(fileName);
                style = geoTempLayer.LayerStyle.Clone() as LayerStyle;
                // The position is read before removal so the reloaded layer takes the same slot,
                // and the cloned style keeps its look.
                layerPosition = this.LayerManager.Layers.IndexOf(geoTempLayer);
                this.LayerManager.RemoveLayer(geoTempLayer, true, true);
                pl = LayerFactory.GeometryLayer(fileName, style);
                this.LayerManager.InsertLayer(layerPosition, pl);
                // Later saves and the closing handler now work on the reloaded layer instead of
                // the removed one.
                geoTempLayer = pl;
            }

            // The window closes only on Yes; otherwise it stays open after saving.
            if (MessageBox.Show(Properties.Resources.DlgConstructNamedLines_kryptonButton2_Click_1, Properties.Resources.DlgConstructNamedLines_kryptonButton2_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                this.Close();
        }
    }
}
