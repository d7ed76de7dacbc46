// Stand-in for SharpMap.Forms.MapBox: a Windows Forms control that draws its Map, pans (the pan tool, or the
// middle button), zooms (the wheel, the zoom tools), and turns clicks into tool results: a query around the point or
// over the box dragged (MapQueried) of the query layer, or of the top layer that answers when none is set; a point geometry
// (GeometryDefined) for the point tools; a polygon (GeometrySelect) or a line (Select) drawn click by click and
// finished by a double click or a right click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
        private Point? pressAt;
        private readonly List<Coordinate> sketch = new List<Coordinate>();
        private bool skipMouseUp;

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
                sketch.Clear();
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
            if (sketch.Count > 1) e.Graphics.DrawLines(Pens.Red, sketch.Select(Map.WorldToImage).ToArray());
            foreach (var p in sketch.Select(Map.WorldToImage)) e.Graphics.FillRectangle(Brushes.Red, p.X - 2, p.Y - 2, 5, 5);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            if ((e.Button == MouseButtons.Left && activeTool == Tools.Pan) || e.Button == MouseButtons.Middle) dragStart = e.Location;
            else if (e.Button == MouseButtons.Left) pressAt = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ZoomAt(e.Location, e.Delta > 0 ? 0.5 : 2);
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && sketch.Count > 0)
            {
                FinishSketch();
                skipMouseUp = true;
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (skipMouseUp)
                skipMouseUp = false;
            else if (dragStart != null)
            {
                var from = Map.ImageToWorld(dragStart.Value);
                var to = Map.ImageToWorld(e.Location);
                Map.Center = new Coordinate(Map.Center.X + from.X - to.X, Map.Center.Y + from.Y - to.Y);
                dragStart = null;
                Invalidate();
            }
            else if (e.Button == MouseButtons.Left)
                ToolClick(e.Location);
            else if (e.Button == MouseButtons.Right)
                FinishSketch();
            pressAt = null;
            base.OnMouseUp(e);
        }

        /// <summary>Zooms by a factor (below 1 zooms in) keeping the world point under the image point in place.</summary>
        public void ZoomAt(PointF location, double factor)
        {
            var world = Map.ImageToWorld(location);
            Map.Zoom *= factor;
            Map.Center = new Coordinate(world.X + Map.Zoom / 2 - location.X * Map.PixelWidth, world.Y - Map.Size.Height * Map.PixelWidth / 2 + location.Y * Map.PixelWidth);
            Invalidate();
        }

        /// <summary>Ends the polygon or line being drawn, raising GeometryDefined when it has enough vertices.</summary>
        public void FinishSketch()
        {
            var points = sketch.Where((c, i) => i == 0 || c.Distance(sketch[i - 1]) > 0).ToList();
            sketch.Clear();
            Invalidate();
            IGeometry geometry = null;
            if (activeTool == Tools.GeometrySelect && points.Count > 2)
                geometry = new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(points.Concat(new[] { points[0] }).ToArray()));
            else if (activeTool == Tools.Select && points.Count > 1)
                geometry = new NetTopologySuite.Geometries.LineString(points.ToArray());
            if (geometry != null && GeometryDefined != null) GeometryDefined(geometry);
        }

        /// <summary>Does what the active tool does with a click at an image point.</summary>
        public void ToolClick(PointF location)
        {
            var world = Map.ImageToWorld(location);
            switch (activeTool)
            {
                case Tools.ZoomIn:
                case Tools.ZoomOut:
                    ZoomAt(location, activeTool == Tools.ZoomIn ? 0.5 : 2);
                    break;
                case Tools.GeometrySelect:
                case Tools.Select:
                    sketch.Add(world);
                    Invalidate();
                    break;
                case Tools.ShowCoordinates:
                case Tools.DrawPoint:
                case Tools.PointSelect:
                case Tools.ConstructNamedPoints:
                case Tools.SingleGeometry:
                    if (GeometryDefined != null) GeometryDefined(new NetTopologySuite.Geometries.Point(world));
                    break;
                case Tools.Query:
                case Tools.QueryFeatures:
                case Tools.BoxIdentify:
                    double grow = QueryGrowFactor * Map.PixelWidth;
                    // A drag queries the box it spans, a click the box around the point.
                    var corner = pressAt.HasValue ? Map.ImageToWorld(pressAt.Value) : world;
                    var box = new Envelope(world.X, corner.X, world.Y, corner.Y);
                    box.ExpandBy(grow, grow);
                    var layers = QueryLayerIndex >= 0 && QueryLayerIndex < Map.Layers.Count ? new[] { Map.Layers[QueryLayerIndex] }
                        : QueryLayerIndex < 0 ? Map.Layers.Reverse().Where(l => l.Enabled).ToArray() : new Layer[0];
                    foreach (var layer in layers.OfType<ICanQueryLayer>())
                    {
                        var ds = new FeatureDataSet();
                        layer.ExecuteIntersectionQuery(box, ds);
                        if (ds.Tables.Count == 0 || (QueryLayerIndex < 0 && ds.Tables[0].Rows.Count == 0)) continue;
                        if (MapQueried != null) MapQueried((FeatureDataTable)ds.Tables[0]);
                        break;
                    }
                    break;
            }
        }
    }
}
