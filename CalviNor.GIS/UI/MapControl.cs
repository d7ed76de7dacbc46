using System;
using System.Collections;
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
    /// The map of a layer manager in a MapBox. A query on a business object layer hands the objects hit to the
    /// layer's actions, unless AllowDlgQueryResults is off.
    /// </summary>
    public class MapControl : UserControl
    {
        public MapBox mapBox;
        private LayerManager.LayerManager layerManager;

        public MapControl()
        {
            mapBox = new MapBox { Dock = DockStyle.Fill, BackColor = System.Drawing.Color.White };
            Controls.Add(mapBox);
            AllowDlgQueryResults = true;
            mapBox.MapQueried += mapBox_MapQueried;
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
            if (InvokeRequired) BeginInvoke((Action)mapBox.Refresh);
            else mapBox.Refresh();
        }

        private void mapBox_MapQueried(FeatureDataTable data)
        {
            if (!AllowDlgQueryResults || data.Rows.Count == 0 || !data.Columns.Contains("Object")) return;
            var layer = mapBox.Map.Layers[mapBox.QueryLayerIndex];
            var actions = layer.GetType().GetProperty("LayerDataActions").GetValue(layer, null) as IBusinessObjectLayerDataActions;
            if (actions != null)
                actions.DoQueryLayerAction(data.Rows.Cast<System.Data.DataRow>().Select(r => r["Object"]).ToList() as IList);
        }
    }
}
