/*
 * Lets the user draw polygons on the map, name them in a grid, remove them and save them as a
 * named geometry file. On Load the edit layer is switched to editing and inserted if it is new,
 * any file already known is read into the polygons list, and the grid is bound. Each drawing, map
 * edit, rename or removal changes the list first and then calls refreshTempLayerDataSource so the
 * layer's provider, and through ForceRefresh the map, catch up. Saving writes a
 * NamedGeometryCollection either to a path chosen in a save dialog, adding a layer for the new
 * file, or to the known file, swapping the edit layer for one read back from it. Closing switches
 * editing off, clears the map tool, removes a temporary layer and unhooks the tool-changed
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.GIS.UI.Tools;
using MOHID.Studio.Business.Views;
using MOHID.Studio.UI.Properties;
using PT.FrameworkIntegration.UI.Controls;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using GeoAPI.Geometries;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Map tool window for drawing named polygons. The polygons list is the source of truth; the
    /// grid binding and the edit layer's provider are both rebuilt from it after every change.
    /// </summary>
    public class DlgConstructNamedPolygons : GenericMapToolWindow
    {
        /// <summary>
        /// Path of the geometry file to read on Load and to write on save; when it is null or
        /// empty, saving asks for a path instead.
        /// </summary>
        private string fileName;
        private CollapsingHeaderGroup kryptonHeaderGroup2;
        private KryptonDataGridView gridDataPointKryptonDataGridView;
        private KryptonCheckButton kryptonCheckButtonSelectOnMap;
        private KryptonButton kryptonButtonRemove;
        private CollapsingHeaderGroup kryptonHeaderGroup3;
        private KryptonButton kryptonButtonRemoveAll;
        private CollapsingHeaderGroup kryptonHeaderGroup1;
        private KryptonDataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
        private KryptonDataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
        private KryptonDataGridViewTextBoxColumn zDataGridViewTextBoxColumn;
        private KryptonDataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private BindingSource namedPolygonBindingSource;
        private KryptonButton kryptonButton2;
        private SaveFileDialog saveFileDialog1;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        /// <summary>
        /// Every add, remove, rename and reshape goes through this list; the grid's bound list and
        /// the layer provider are rebuilt from it.
        /// </summary>
        private IList<NamedPolygon> polygons = new List<NamedPolygon>();
        /// <summary>
        /// True only when the dialog was opened on a layer already on the map; Load and the close
        /// handler check it to decide whether to insert or remove the layer.
        /// </summary>
        private bool isExistingLayer = false;
        /// <summary>
        /// Container that owns the binding source, so Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Sets no layer or file name, so Load inserts geoTempLayer as a new top layer and starts
        /// from an empty list.
        /// </summary>
        public DlgConstructNamedPolygons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The layer passed in must hold a VectorLayer, or the cast below throws an
        /// InvalidCastException.
        /// </summary>
        public DlgConstructNamedPolygons(PresistableLayer pl)
        {
            // An existing layer whose source is not a NamedGeometryProvider falls back to the
            // layer's persisted file name.
            var nameGeometryProvider = (((VectorLayer)pl.Layer).DataSource as NamedGeometryProvider);
            if (nameGeometryProvider == null)
                fileName = pl.FileName;
            else
            {
                fileName = nameGeometryProvider.Filename;
            }

            // Set before InitializeComponent so the Load handler finds the layer and knows it is
            // already on the map.
            geoTempLayer = pl;
            isExistingLayer = true;

            InitializeComponent();
        }

        private void DlgConstructNamedPolygons_Load(object sender, EventArgs e)
        {
            geoTempLayer.EditEnable = true;

            // Only a freshly created temporary layer is inserted; an existing layer is already on
            // the map.
            if (!isExistingLayer)
                LayerManager.InsertTopLayer(geoTempLayer);

            // With no file name the list starts empty; with one, each stored geometry becomes a
            // NamedPolygon under its stored name, in file order, with duplicate names kept as
            // separate entries.
            if (!string.IsNullOrEmpty(fileName))
            {
                NamedGeometryCollection ngc = NamedGeometryCollection.Load(fileName);

                IPolygon p;
                foreach (NamedGeometry namedGeometry in ngc.NamedGeometries)
                {
                    p = namedGeometry.Geometry as IPolygon;
                    polygons.Add(new NamedPolygon(p, namedGeometry.Name));
                }
            }

            // Hooked here and unhooked in the FormClosing handler, so the map only calls back
            // while the dialog is open.
            MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;

            namedPolygonBindingSource.CurrentChanged += namedPointBindingSource_CurrentChanged;
            // CurrentChanged is hooked before the data source is set, so the handler sees the
            // switch to the loaded list and sets the remove buttons for it.
            namedPolygonBindingSource.DataSource = new SortableBindingList<NamedPolygon>(polygons);
        }

        private void namedPointBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Both remove buttons are enabled only while the grid has a current row, so they are
            // disabled once the list is empty.
            kryptonButtonRemove.Enabled = namedPolygonBindingSource.Current != null;
            kryptonButtonRemoveAll.Enabled = namedPolygonBindingSource.Current != null;
        }

        private void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // Keeps the check button in sync when the active tool is changed from elsewhere, not
            // only through this button.
            kryptonCheckButtonSelectOnMap.Checked = MapBox.ActiveTool == MapBox.Tools.GeometrySelect;
        }

        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
            string caption = Resources.DlgConstructNamedPolygons_kryptonButtonRemove_Click_Remove_the_selected_polygon_;

            if (gridDataPointKryptonDataGridView.SelectedRows.Count > 1)
                caption = caption.Replace(Resources.DlgConstructNamedPolygons_kryptonButtonRemove_Click_polygon, Resources.DlgConstructNamedPolygons_kryptonButtonRemove_Click_polygons);

            // Only Yes removes anything; No and Cancel both leave the list and the map as they
            // were.
            if (MessageBox.Show(caption, Resources.DlgConstructNamedPolygons_kryptonButtonRemove_Click_Remove_poligons, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                NamedPolygon np;

                // The bound NamedPolygon behind each selected row is taken out of the polygons
                // list, not out of the bound list.
                foreach (DataGridViewRow row in gridDataPointKryptonDataGridView.SelectedRows)
                {
                    np = row.DataBoundItem as NamedPolygon;
                    polygons.Remove(np);
                }

                // Rebinding to a new list makes the grid show the removals made directly on the
                // polygons list.
                namedPolygonBindingSource.DataSource = new SortableBindingList<NamedPolygon>(polygons);

                // The provider is rebuilt first and the map redrawn second, so the redraw no
                // longer shows the removed shapes.
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
            }
        }

        private void kryptonButtonRemoveAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.DlgConstructNamedPolygons_kryptonButtonRemoveAll_Click_Remove_all_the_polygons_, Resources.DlgConstructNamedPolygons_kryptonButtonRemoveAll_Click_Remove_all_poligons, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // After Yes the list is emptied, then the grid, the provider and the map are all
                // rebuilt from the empty list.
                polygons.Clear();
                namedPolygonBindingSource.DataSource = new SortableBindingList<NamedPolygon>(polygons);
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
            }
        }

        /// <summary>
        /// Runs when an edit on the map ends; if the edited object is not a NamedGeometry the list
        /// is left as it is, but the grid is still rebound and the provider rebuilt.
        /// </summary>
        protected override void MapControl_GeometryEditionConcluded(object o, GeometryEditionConcludedEventArgs eventArgs)
        {
            var vector = eventArgs.BusinessObject.BusinessObject as NamedGeometry;

            if (vector != null)
            {
                foreach (NamedPolygon np in polygons)
                {
                    // Edited shapes are matched back to list entries by name, so every entry with
                    // that name takes the new geometry.
                    if (np.Name == vector.Name)
                    {
                        np.Polygon = (IPolygon)vector.Geometry;
                    }
                }
            }

            // Rebinding shows any geometry change made above.
            namedPolygonBindingSource.DataSource = new SortableBindingList<NamedPolygon>(polygons);
            refreshTempLayerDataSource();
        }

        /// <summary>
        /// Handles a finished drawing: the geometry goes through
        /// LayerManager.GetTransformedGeometry and is cast to IPolygon; a null result adds nothing,
        /// but the provider is still rebuilt and the map redrawn.
        /// </summary>
        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            IPolygon p = (IPolygon)LayerManager.GetTransformedGeometry(geometry);
            if (p != null)
            {
                // The default name starts at the list count plus one and skips names already in use,
                // e.g. with 3 polygons already listed the new one is "Polygon_4" unless that is taken.
                int n = polygons.Count + 1;
                while (polygons.Any(x => x.Name == "Polygon_" + n.ToString())) n++;
                NamedPolygon np = new NamedPolygon(p, "Polygon_" + n.ToString());
                polygons.Add(np);
                // Adding through the binding source as well keeps the bound list in step with the
                // polygons list without rebinding.
                namedPolygonBindingSource.Add(np);
            }

            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }

        /// <summary>
        /// Toggles the map between geometry selection and the tool that was active before the
        /// button was checked.
        /// </summary>
        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // Remember the tool in use so unchecking the button restores it rather than
                // leaving the map with no tool.
                previousTool = MapBox.ActiveTool;
                MapBox.ActiveTool = MapBox.Tools.GeometrySelect;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        /// <summary>
        /// Runs when a grid cell leaves edit mode; Name is the only column, so this is where a
        /// rename reaches the layer.
        /// </summary>
        private void gridDataPointKryptonDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A renamed cell must reach the provider so the map shows the new name.
            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }

        private void refreshTempLayerDataSource()
        {
            // Clears the provider and refills it from the polygons list, so removals, renames and
            // reshapes all reach the map through this one path. It assumes the edit layer is a
            // VectorLayer; an existing layer with another source is given a NamedGeometryProvider
            // on the first change.
            var vectorLayer = (VectorLayer)geoTempLayer.Layer;
            NamedGeometryProvider ngp = vectorLayer.DataSource as NamedGeometryProvider;
            // A provider created here carries the dialog's file name and is put on the layer
            // before it is filled.
            if (ngp == null)
                vectorLayer.DataSource = ngp = new NamedGeometryProvider(new NamedGeometryCollection()) { Filename = fileName };
            // Clearing first means each refresh leaves exactly one entry per polygon instead of
            // adding to earlier ones.
            ngp.NamedGeometryCollection.NamedGeometries.Clear();

            foreach (NamedPolygon p in polygons)
            {
                // Each polygon gets a fresh NamedGeometry built from its current name and shape,
                // so renames from the grid and reshapes from the map both show up.
                ngp.AddNamedGeometry(new NamedGeometry(p.Name, p.Polygon));
            }
        }

        private void DlgEditGridData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Editing is switched off whether or not the layer is removed below.
            geoTempLayer.EditEnable = false;
            // Clear the map tool so drawing or selection does not outlive the dialog.
            MapControl.ChangeActiveTool(MapBox.Tools.None);

            // Only the temporary layer is removed on close; an existing layer stays on the map.
            if (!isExistingLayer)
                LayerManager.RemoveLayer(geoTempLayer, true, closeEditLayer:true);
            // Unhooking keeps the map from calling into this form after it has closed.
            MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        //Save this file as geometry
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            // Editing is switched off before the geometries are written out.
            geoTempLayer.EditEnable = false;

            // With no file name the user picks a path, and the new file gets a layer of its own
            // beside the edit layer; with a file name, that file is overwritten and the edit layer
            // is replaced by one read back from it.
            if (string.IsNullOrEmpty(fileName))
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var nmc = new NamedGeometryCollection();
                    foreach (var polygon in polygons)
                    {
                        nmc.AddNamedGeometry(new NamedGeometry(polygon.Name, polygon.Polygon));
                    }
                    // The edit layer's projection is stored with the geometries so the file keeps
                    // its coordinate system.
                    nmc.Proj4String = geoTempLayer.Layer.Proj4Projection;
                    nmc.SaveAs(saveFileDialog1.FileName);


                    //Add physical layer
                    PresistableLayer pLayer = LayerFactory.GeometryLayer(saveFileDialog1.FileName, StyleFactory.GetDefaultPolygonStyle());
                    // The new file's layer is inserted at position 1 only when no layer with the
                    // same name is already loaded; otherwise the user is told and nothing is
                    // inserted.
                    if (LayerManager.GetLayerByName(pLayer.LayerName) == null)
                        LayerManager.InsertLayer(1, pLayer);
                    else
                        MessageBox.Show(Resources.DlgConstructNamedPolygons_kryptonButton2_Click_1, Resources.DlgConstructNamedPolygons_kryptonButton2_Click_Add_Layer, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // Yes closes the dialog; No keeps it open on the same list.
                    if (MessageBox.Show(Resources.DlgConstructNamedPolygons_kryptonButton2_Click_2, Resources.DlgConstructNamedPolygons_kryptonButton2_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        Close();
                }
                else
                {
                    // A cancelled save dialog leaves the dialog open and nothing is written.
                    return;
                }

            }
            else
            {
                // Builds the collection the same way as the save-as branch, but writes it to the
                // known file name.
                var nmc = new NamedGeometryCollection();
                nmc.Proj4String = geoTempLayer.ProjectionInfoString;
                foreach (var polygon in polygons)
                {
                    nmc.AddNamedGeometry(new NamedGeometry(polygon.Name, polygon.Polygon));
                }
                nmc.Proj4String = geoTempLayer.Layer.Proj4Projection;
                // Overwrites the file the dialog was opened on.
                nmc.SaveAs(fileName);


                // The clone gives the new layer its own copy of the old layer's style.
                var ng = geoTempLayer.LayerStyle.Clone() as LayerStyle;
                // Capture the style and stack position before removing the edit layer, so the
                // layer reloaded from the saved file takes the same place and look.
                var index = LayerManager.Layers.IndexOf(this.geoTempLayer);

                // The edit layer is replaced by one loaded from the saved file.
                LayerManager.RemoveLayer(geoTempLayer, true, closeEditLayer: true);
                // From here on geoTempLayer refers to the layer loaded from the file, so later
                // refreshes, saves and the close handler work on it.
                geoTempLayer = LayerFactory.GeometryLayer(fileName, ng);
                LayerManager.InsertLayer(index, geoTempLayer);

                if (MessageBox.Show(Resources.DlgConstructNamedPolygons_kryptonButton2_Click_2,
                        Resources.DlgConstructNamedPolygons_kryptonButton2_Click_Points, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    Close();
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it the binding source, before the base form
        /// disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three collapsing groups: the polygon grid with both remove buttons, the save
        /// button with its label, and the select-on-map toggle with its label. The grid shows only
        /// the Name column, bound through namedPolygonBindingSource, with full-row single selection
        /// and no row adding or deleting by the user. It also hooks the click, CellEndEdit, Load
        /// and FormClosing handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgConstructNamedPolygons));
            kryptonHeaderGroup2 = new CollapsingHeaderGroup();
            kryptonButtonRemoveAll = new KryptonButton();
            kryptonButtonRemove = new KryptonButton();
            gridDataPointKryptonDataGridView = new KryptonDataGridView();
            nameDataGridViewTextBoxColumn = new KryptonDataGridViewTextBoxColumn();
            namedPolygonBindingSource = new BindingSource(components);
            kryptonHeaderGroup3 = new CollapsingHeaderGroup();
            kryptonLabel2 = new KryptonLabel();
            kryptonButton2 = new KryptonButton();
            kryptonHeaderGroup1 = new CollapsingHeaderGroup();
            kryptonLabel1 = new KryptonLabel();
            kryptonCheckButtonSelectOnMap = new KryptonCheckButton();
            saveFileDialog1 = new SaveFileDialog();
            ((ISupportInitialize)kryptonSplitContainerBasePanel).BeginInit();
            ((ISupportInitialize)kryptonSplitContainerBasePanel.Panel1).BeginInit();
            kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((ISupportInitialize)kryptonSplitContainerBasePanel.Panel2).BeginInit();
            kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            kryptonSplitContainerBasePanel.SuspendLayout();
            ((ISupportInitialize)kryptonPanelToolDescription).BeginInit();
            kryptonPanelToolDescription.SuspendLayout();
            ((ISupportInitialize)kryptonPanelMain).BeginInit();
            kryptonPanelMain.SuspendLayout();
            ((ISupportInitialize)kryptonHeaderGroup2).BeginInit();
            ((ISupportInitialize)kryptonHeaderGroup2.Panel).BeginInit();
            kryptonHeaderGroup2.Panel.SuspendLayout();
            kryptonHeaderGroup2.SuspendLayout();
            ((ISupportInitialize)gridDataPointKryptonDataGridView).BeginInit();
            ((ISupportInitialize)namedPolygonBindingSource).BeginInit();
            ((ISupportInitialize)kryptonHeaderGroup3).BeginInit();
            ((ISupportInitialize)kryptonHeaderGroup3.Panel).BeginInit();
            kryptonHeaderGroup3.Panel.SuspendLayout();
            kryptonHeaderGroup3.SuspendLayout();
            ((ISupportInitialize)kryptonHeaderGroup1).BeginInit();
            ((ISupportInitialize)kryptonHeaderGroup1.Panel).BeginInit();
            kryptonHeaderGroup1.Panel.SuspendLayout();
            kryptonHeaderGroup1.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup1);
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup3);
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup2);
            resources.ApplyResources(kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonPanelToolDescription
            // 
            resources.ApplyResources(kryptonPanelToolDescription, "kryptonPanelToolDescription");
            kryptonPanelToolDescription.StateNormal.Color1 = Color.White;
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(kryptonPanelMain, "kryptonPanelMain");
            kryptonPanelMain.StateNormal.Color1 = Color.DarkGray;
            kryptonPanelMain.StateNormal.Color2 = Color.LightGray;
            kryptonPanelMain.StateNormal.ColorStyle = PaletteColorStyle.Rounding5;
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(kryptonHeaderGroup2, "kryptonHeaderGroup2");
            kryptonHeaderGroup2.HeaderStylePrimary = HeaderStyle.Secondary;
            kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            kryptonHeaderGroup2.InitialStateCollapsed = false;
            kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            resources.ApplyResources(kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonButtonRemoveAll);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonButtonRemove);
            kryptonHeaderGroup2.Panel.Controls.Add(gridDataPointKryptonDataGridView);
            kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            kryptonHeaderGroup2.ValuesPrimary.Image = (Image)resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image");
            // 
            // kryptonButtonRemoveAll
            // 
            resources.ApplyResources(kryptonButtonRemoveAll, "kryptonButtonRemoveAll");
            kryptonButtonRemoveAll.Name = "kryptonButtonRemoveAll";
            kryptonButtonRemoveAll.Values.Image = Resources.List;
            kryptonButtonRemoveAll.Values.Text = resources.GetString("kryptonButtonRemoveAll.Values.Text");
            kryptonButtonRemoveAll.Click += kryptonButtonRemoveAll_Click;
            // 
            // kryptonButtonRemove
            // 
            resources.ApplyResources(kryptonButtonRemove, "kryptonButtonRemove");
            kryptonButtonRemove.Name = "kryptonButtonRemove";
            kryptonButtonRemove.Values.Image = Resources.Delete;
            kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
            kryptonButtonRemove.Click += kryptonButtonRemove_Click;
            // 
            // gridDataPointKryptonDataGridView
            // 
            gridDataPointKryptonDataGridView.AllowUserToAddRows = false;
            gridDataPointKryptonDataGridView.AllowUserToDeleteRows = false;
            gridDataPointKryptonDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(gridDataPointKryptonDataGridView, "gridDataPointKryptonDataGridView");
            gridDataPointKryptonDataGridView.AutoGenerateColumns = false;
            gridDataPointKryptonDataGridView.Columns.AddRange(new DataGridViewColumn[] { nameDataGridViewTextBoxColumn });
            gridDataPointKryptonDataGridView.DataSource = namedPolygonBindingSource;
            gridDataPointKryptonDataGridView.MultiSelect = false;
            gridDataPointKryptonDataGridView.Name = "gridDataPointKryptonDataGridView";
            gridDataPointKryptonDataGridView.RowHeadersVisible = false;
            gridDataPointKryptonDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            gridDataPointKryptonDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridDataPointKryptonDataGridView.CellEndEdit += gridDataPointKryptonDataGridView_CellEndEdit;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            nameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // namedPolygonBindingSource
            // 
            namedPolygonBindingSource.DataSource = typeof(NamedPolygon);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(kryptonHeaderGroup3, "kryptonHeaderGroup3");
            kryptonHeaderGroup3.HeaderStylePrimary = HeaderStyle.Secondary;
            kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            kryptonHeaderGroup3.InitialStateCollapsed = false;
            kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            kryptonHeaderGroup3.Panel.Controls.Add(kryptonLabel2);
            kryptonHeaderGroup3.Panel.Controls.Add(kryptonButton2);
            resources.ApplyResources(kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            kryptonHeaderGroup3.ValuesPrimary.Image = (Image)resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(kryptonLabel2, "kryptonLabel2");
            kryptonLabel2.Name = "kryptonLabel2";
            kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(kryptonButton2, "kryptonButton2");
            kryptonButton2.Name = "kryptonButton2";
            kryptonButton2.Values.Image = Resources.Save;
            kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            kryptonButton2.Click += kryptonButton2_Click;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(kryptonHeaderGroup1, "kryptonHeaderGroup1");
            kryptonHeaderGroup1.HeaderStylePrimary = HeaderStyle.Secondary;
            kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            kryptonHeaderGroup1.InitialStateCollapsed = false;
            kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel1);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonCheckButtonSelectOnMap);
            resources.ApplyResources(kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            kryptonHeaderGroup1.ValuesPrimary.Image = (Image)resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(kryptonLabel1, "kryptonLabel1");
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonCheckButtonSelectOnMap
            // 
            resources.ApplyResources(kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
            kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
            kryptonCheckButtonSelectOnMap.Values.Image = Resources.Select_Area;
            kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
            kryptonCheckButtonSelectOnMap.Click += kryptonCheckButtonSelectOnMap_Click;
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.FileName = "NamedPolygons";
            resources.ApplyResources(saveFileDialog1, "saveFileDialog1");
            // 
            // DlgConstructNamedPolygons
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.None;
            Name = "DlgConstructNamedPolygons";
            FormClosing += DlgEditGridData_FormClosing;
            Load += DlgConstructNamedPolygons_Load;
            ((ISupportInitialize)kryptonSplitContainerBasePanel.Panel1).EndInit();
            kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((ISupportInitialize)kryptonSplitContainerBasePanel.Panel2).EndInit();
            kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((ISupportInitialize)kryptonSplitContainerBasePanel).EndInit();
            kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((ISupportInitialize)kryptonPanelToolDescription).EndInit();
            kryptonPanelToolDescription.ResumeLayout(false);
            kryptonPanelToolDescription.PerformLayout();
            ((ISupportInitialize)kryptonPanelMain).EndInit();
            kryptonPanelMain.ResumeLayout(false);
            ((ISupportInitialize)kryptonHeaderGroup2.Panel).EndInit();
            kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((ISupportInitialize)kryptonHeaderGroup2).EndInit();
            kryptonHeaderGroup2.ResumeLayout(false);
            ((ISupportInitialize)gridDataPointKryptonDataGridView).EndInit();
            ((ISupportInitialize)namedPolygonBindingSource).EndInit();
            ((ISupportInitialize)kryptonHeaderGroup3.Panel).EndInit();
            kryptonHeaderGroup3.Panel.ResumeLayout(false);
            kryptonHeaderGroup3.Panel.PerformLayout();
            ((ISupportInitialize)kryptonHeaderGroup3).EndInit();
            kryptonHeaderGroup3.ResumeLayout(false);
            ((ISupportInitialize)kryptonHeaderGroup1.Panel).EndInit();
            kryptonHeaderGroup1.Panel.ResumeLayout(false);
            kryptonHeaderGroup1.Panel.PerformLayout();
            ((ISupportInitialize)kryptonHeaderGroup1).EndInit();
            kryptonHeaderGroup1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
