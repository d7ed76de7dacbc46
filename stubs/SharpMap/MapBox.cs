// Stand-in for SharpMap.Forms.MapBox: a Windows Forms control that draws its Map, pans with the mouse, and
// turns clicks into tool results: a query of the query layer around the point (MapQueried) for the query and
// select tools, or a point geometry (GeometryDefined) for the drawing tools.
using System;
using System.Drawing;
using System.Windows.Forms;
using GeoAPI.Geometries;
using SharpMap.Data;
using SharpMap.Layers;

namespace SharpMap.Forms
{
    public class MapBox : Control
    {
        public enum Tools
        {
            None, Pan, ZoomIn, ZoomOut, Query, QueryFeatures, Select, PointSelect, GeometrySelect, BoxIdentify,
            ShowCoordinates, DrawPoint, ConstructNamedPoints, SingleGeometry
        }

        public delegate void ActiveToolChangedHandler(Tools tool);
        public delegate void MapQueryHandler(FeatureDataTable data);
        public delegate void GeometryDefinedHandler(IGeometry geometry);

        public event ActiveToolChangedHandler ActiveToolChanged;
        public event MapQueryHandler MapQueried;
        public event GeometryDefinedHandler GeometryDefined;

        private Tools activeTool;
        private Point? dragStart;

        public MapBox()
        {
            Map = new Map(Size);
            QueryLayerIndex = -1;
            QueryGrowFactor = 5;
            DoubleBuffered = true;
        }

        public Map Map { get; set; }
        /// <summary>Index in Map.Layers of the layer the query tools ask; -1 for none.</summary>
        public int QueryLayerIndex { get; set; }
        /// <summary>Half the side, in pixels, of the box queried around a click.</summary>
        public float QueryGrowFactor { get; set; }

        public Tools ActiveTool
        {
            get { return activeTool; }
            set
            {
                bool changed = activeTool != value;
                activeTool = value;
                if (changed && ActiveToolChanged != null) ActiveToolChanged(value);
            }
        }

        public override void Refresh()
        {
            Invalidate();
            base.Refresh();
        }

        protected override void OnResize(EventArgs e)
        {
            if (Width > 0 && Height > 0) Map.Size = Size;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Map.Render(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && activeTool == Tools.Pan) dragStart = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragStart != null)
            {
                var from = Map.ImageToWorld(dragStart.Value);
                var to = Map.ImageToWorld(e.Location);
                Map.Center = new Coordinate(Map.Center.X + from.X - to.X, Map.Center.Y + from.Y - to.Y);
                dragStart = null;
                Invalidate();
            }
            else if (e.Button == MouseButtons.Left)
                ToolClick(e.Location);
            base.OnMouseUp(e);
        }

        /// <summary>Does what the active tool does with a click at an image point.</summary>
        public void ToolClick(PointF location)
        {
            var world = Map.ImageToWorld(location);
            switch (activeTool)
            {
                case Tools.DrawPoint:
                case Tools.ConstructNamedPoints:
                case Tools.SingleGeometry:
                    if (GeometryDefined != null) GeometryDefined(new NetTopologySuite.Geometries.Point(world));
                    break;
                case Tools.Query:
                case Tools.QueryFeatures:
                case Tools.Select:
                case Tools.PointSelect:
                case Tools.GeometrySelect:
                case Tools.BoxIdentify:
                    var layer = QueryLayerIndex >= 0 && QueryLayerIndex < Map.Layers.Count ? Map.Layers[QueryLayerIndex] as ICanQueryLayer : null;
                    if (layer == null) break;
                    double grow = QueryGrowFactor * Map.PixelWidth;
                    var ds = new FeatureDataSet();
                    layer.ExecuteIntersectionQuery(new Envelope(world.X - grow, world.X + grow, world.Y - grow, world.Y + grow), ds);
                    if (ds.Tables.Count > 0 && MapQueried != null) MapQueried((FeatureDataTable)ds.Tables[0]);
                    break;
            }
        }
    }
}
