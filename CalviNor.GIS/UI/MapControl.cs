using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using SharpMap.Data;
using SharpMap.Forms;
using SharpMap.Layers;

namespace CalviNor.GIS.UI
{
    /// <summary>
    /// The object whose geometry an edition changed.
    /// </summary>
    public class EditedBusinessObject
    {
        public object BusinessObject { get; set; }
    }

    /// <summary>
    /// Raised when the user finishes editing a geometry of an editable layer.
    /// </summary>
    public class GeometryEditionConcludedEventArgs : EventArgs
    {
        public EditedBusinessObject BusinessObject { get; set; }
    }

    /// <summary>
    /// The map of a layer manager in a MapBox, under a tool strip to pan, zoom, zoom to all layers and identify.
    /// A query on a business object layer hands the objects hit to the layer's actions; an identify does the same on the
    /// top layer hit, or shows its rows in a dialog when it has no actions, unless AllowDlgQueryResults is off.
    /// </summary>
    public class MapControl : UserControl
    {
        public MapBox mapBox;
        private LayerManager.LayerManager layerManager;
        private readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private bool identifying;

        public MapControl()
        {
            mapBox = new MapBox { Dock = DockStyle.Fill, BackColor = System.Drawing.Color.White };
            Controls.Add(mapBox);
            Controls.Add(toolStrip);
            AllowDlgQueryResults = true;
            mapBox.MapQueried += mapBox_MapQueried;
            foreach (var tool in new[] { MapBox.Tools.Pan, MapBox.Tools.ZoomIn, MapBox.Tools.ZoomOut })
            {
                var item = new ToolStripButton(tool == MapBox.Tools.Pan ? "Pan" : tool == MapBox.Tools.ZoomIn ? "Zoom In" : "Zoom Out") { Tag = tool };
                item.Click += (s, e) => mapBox.ActiveTool = (MapBox.Tools)item.Tag;
                toolStrip.Items.Add(item);
            }
            toolStrip.Items.Add("Zoom to All", null, (s, e) => { mapBox.Map.ZoomToExtents(); mapBox.Refresh(); });
            var identify = new ToolStripButton("Identify");
            identify.Click += (s, e) =>
            {
                mapBox.QueryLayerIndex = -1;
                mapBox.ActiveTool = MapBox.Tools.Query;
                identify.Checked = identifying = true;
            };
            toolStrip.Items.Add(identify);
            mapBox.ActiveToolChanged += tool =>
            {
                identifying = false;
                foreach (var item in toolStrip.Items.OfType<ToolStripButton>())
                    item.Checked = Equals(item.Tag, tool);
            };
        }

        public event EventHandler<GeometryEditionConcludedEventArgs> GeometryEditionConcluded;

        public bool AllowDlgQueryResults { get; set; }
        public bool ShowLegendWindow { get; set; }
        public ContextMenuStrip PanToolContextMenuStrip { get; set; }
        public string Description { get; set; }

        public LayerManager.LayerManager LayerManager
        {
            get { return layerManager; }
            set
            {
                if (layerManager != null) layerManager.RefreshRequested -= layerManager_RefreshRequested;
                layerManager = value;
                if (layerManager == null) return;
                layerManager.Map.Size = mapBox.Size.Width > 0 && mapBox.Size.Height > 0 ? mapBox.Size : layerManager.Map.Size;
                mapBox.Map = layerManager.Map;
                layerManager.RefreshRequested += layerManager_RefreshRequested;
                mapBox.Refresh();
            }
        }

        /// <summary>
        /// Makes a layer the one the query tools ask (none for null).
        /// </summary>
        public void SetQueryLayer(PresistableLayer layer)
        {
            mapBox.QueryLayerIndex = layer == null ? -1 : mapBox.Map.Layers.IndexOf(layer.Layer);
        }

        public void ChangeActiveTool(MapBox.Tools tool)
        {
            mapBox.ActiveTool = tool;
        }

        public override void Refresh()
        {
            mapBox.Refresh();
            base.Refresh();
        }

        /// <summary>
        /// Tells the listeners that the geometry of an object was edited.
        /// </summary>
        protected void OnGeometryEditionConcluded(object businessObject)
        {
            if (GeometryEditionConcluded != null)
                GeometryEditionConcluded(this, new GeometryEditionConcludedEventArgs { BusinessObject = new EditedBusinessObject { BusinessObject = businessObject } });
        }

        private void layerManager_RefreshRequested(object sender, EventArgs e)
        {
            // A map not yet shown draws when it is; refreshing it from a worker thread would create its window there.
            if (!mapBox.IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke((Action)mapBox.Refresh);
            else mapBox.Refresh();
        }

        private void mapBox_MapQueried(FeatureDataTable data)
        {
            if (identifying && AllowDlgQueryResults)
            {
                // Objects of a business-object layer are handed to its actions (their details), as its query layer's are.
                var objects = data.Columns.Contains("Object") ? data.Rows.Cast<System.Data.DataRow>().Select(r => r["Object"]).ToList() : new List<object>();
                var owner = mapBox.Map.Layers.OfType<VectorLayer>().FirstOrDefault(l => objects.Count > 0 && l.DataSource != null && l.DataSource.GetType().GetProperty("BusinessObjects") != null
                    && ((IList)l.DataSource.GetType().GetProperty("BusinessObjects").GetValue(l.DataSource, null)).Contains(objects[0]));
                var ownerActions = owner == null ? null : owner.GetType().GetProperty("LayerDataActions").GetValue(owner, null) as IBusinessObjectLayerDataActions;
                if (ownerActions != null)
                {
                    ownerActions.DoQueryLayerAction(objects);
                    return;
                }
                using (var dlg = new Form { Text = "Identify", Size = new System.Drawing.Size(400, 250), StartPosition = FormStartPosition.CenterParent })
                {
                    dlg.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = data, ReadOnly = true, AllowUserToAddRows = false });
                    dlg.ShowDialog(this);
                }
                return;
            }
            if (!AllowDlgQueryResults || data.Rows.Count == 0 || !data.Columns.Contains("Object") || mapBox.QueryLayerIndex < 0) return;
            var layer = mapBox.Map.Layers[mapBox.QueryLayerIndex];
            var actions = layer.GetType().GetProperty("LayerDataActions").GetValue(layer, null) as IBusinessObjectLayerDataActions;
            if (actions != null)
                actions.DoQueryLayerAction(data.Rows.Cast<System.Data.DataRow>().Select(r => r["Object"]).ToList());
        }
    }
}
