using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using GeoAPI.Geometries;
using SharpMap;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    /// <summary>
    /// A layer of domain objects: its actions give the objects (again on every drawing when the layer is variable)
    /// and a style per object. With no actions the layer keeps the objects it has.
    /// </summary>
    public class BusinessObjectLayer<T> : VectorLayer, IStyledLayer
    {
        public BusinessObjectLayer(string layerName, IBusinessObjectLayerDataActions layerDataActions, Image symbol) : base(layerName)
        {
            LayerDataActions = layerDataActions;
            Symbol = symbol;
            DataSource = new BusinessObjectProvider<T>(this);
        }

        public IBusinessObjectLayerDataActions LayerDataActions { get; set; }
        public Image Symbol { get; set; }

        public LayerStyle LayerStyle
        {
            get { return LayerDataActions == null ? null : LayerDataActions.LayerStyle; }
            set { if (LayerDataActions != null) LayerDataActions.LayerStyle = value; }
        }

        public override void Render(Graphics g, Map map)
        {
            var provider = (BusinessObjectProvider<T>)DataSource;
            provider.Open();
            foreach (var obj in provider.BusinessObjects)
            {
                VectorStyle style;
                if (LayerDataActions != null && LayerDataActions.HasCustomVectorStyle)
                    style = LayerDataActions.GetVectorStyle(obj);
                else if (Symbol != null)
                    style = new VectorStyle { Symbol = Symbol };
                else
                    style = LayerStyle == null ? Style : LayerStyle.GetVectorStyle(0);
                DrawGeometry(g, map, BusinessObjectProvider<T>.GeometryOf(obj), style);
            }
        }
    }
}

namespace SharpMap.Data.Providers
{
    using SharpMap.Layers;

    /// <summary>
    /// Provides the objects of a business object layer: object IDs are their positions and each feature row holds
    /// Oid, the object's label and the object itself ("Object").
    /// </summary>
    public class BusinessObjectProvider<T> : IndexedGeometryProvider
    {
        private readonly BusinessObjectLayer<T> layer;

        public BusinessObjectProvider(BusinessObjectLayer<T> layer)
        {
            this.layer = layer;
        }

        public IList<T> BusinessObjects { get; private set; }
        public override string ConnectionID { get { return layer.LayerName; } }
        public override bool IsOpen { get { return BusinessObjects != null; } }

        protected override int Count { get { return BusinessObjects.Count; } }

        internal static IGeometry GeometryOf(object obj)
        {
            var p = obj.GetType().GetProperty("Geometry");
            return p == null ? null : p.GetValue(obj, null) as IGeometry;
        }

        /// <summary>
        /// Reads the objects from the layer's actions the first time, and every time for a variable layer.
        /// </summary>
        public override void Open()
        {
            var actions = layer.LayerDataActions;
            if (actions != null && (BusinessObjects == null || actions.IsVariableLayer))
                BusinessObjects = actions.GetDataAction().Cast<T>().ToList();
            if (BusinessObjects == null) BusinessObjects = new List<T>();
        }

        public override IGeometry GetGeometryByID(uint oid)
        {
            return GeometryOf(BusinessObjects[(int)oid]);
        }

        protected override FeatureDataTable NewTable()
        {
            var table = new FeatureDataTable();
            table.Columns.Add("Oid", typeof(uint));
            table.Columns.Add("Label", typeof(string));
            table.Columns.Add("Object", typeof(object));
            return table;
        }

        protected override FeatureDataRow AddRow(FeatureDataTable table, uint oid)
        {
            object obj = BusinessObjects[(int)oid];
            var label = obj.GetType().GetProperty("LabelProperty");
            var row = table.NewRow();
            row.ItemArray = new[] { oid, label == null ? null : label.GetValue(obj, null), obj };
            row.Geometry = GeometryOf(obj);
            table.AddRow(row);
            return row;
        }
    }
}
