// Stand-in for SharpMap.Layers: a layer draws itself on a map and tells its extent; a vector layer draws the
// geometries of its provider (points as dots or the style's symbol, lines, filled polygons) and answers
// intersection queries; a layer group holds and draws other layers and hands a query to them, top first.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    public interface ICanQueryLayer
    {
        void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds);
        void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds);
    }

    public abstract class Layer
    {
        protected Layer() { Enabled = true; }

        public string LayerName { get; set; }
        public bool Enabled { get; set; }
        public string Proj4Projection { get; set; }
        public int SRID { get; set; }
        public abstract Envelope Envelope { get; }

        public virtual void Render(Graphics g, Map map) { }

        public override string ToString() { return LayerName; }

        /// <summary>Draws one geometry with a style: points as dots or symbols, lines, polygons filled and outlined.</summary>
        public static void DrawGeometry(Graphics g, Map map, IGeometry geometry, VectorStyle style)
        {
            if (geometry == null || style == null || !style.Enabled) return;
            var point = geometry as IPoint;
            if (point != null)
            {
                var p = map.WorldToImage(new Coordinate(point.X, point.Y));
                if (style.Symbol != null)
                {
                    var state = g.Save();
                    g.TranslateTransform(p.X + style.SymbolOffset.X, p.Y + style.SymbolOffset.Y);
                    g.RotateTransform(style.SymbolRotation);
                    g.DrawImage(style.Symbol, -style.Symbol.Width / 2f, -style.Symbol.Height / 2f);
                    g.Restore(state);
                }
                else
                    g.FillEllipse(style.Fill ?? Brushes.Black, p.X - 3, p.Y - 3, 6, 6);
                return;
            }
            var polygon = geometry as IPolygon;
            if (polygon != null)
            {
                var path = new System.Drawing.Drawing2D.GraphicsPath();
                foreach (var ring in new[] { polygon.Shell }.Concat(polygon.Holes))
                    path.AddPolygon(ring.Coordinates.Select(map.WorldToImage).ToArray());
                if (style.Fill != null) g.FillPath(style.Fill, path);
                if (style.EnableOutline && style.Outline != null) g.DrawPath(style.Outline, path);
                return;
            }
            if (geometry is ILineString)
            {
                if (geometry.NumPoints > 1) g.DrawLines(style.Line, geometry.Coordinates.Select(map.WorldToImage).ToArray());
                return;
            }
            var collection = geometry as IGeometryCollection;
            if (collection != null)
                foreach (var part in collection.Geometries) DrawGeometry(g, map, part, style);
        }
    }

    public class VectorLayer : Layer, ICanQueryLayer
    {
        public VectorLayer(string layername) : this(layername, null) { }

        public VectorLayer(string layername, IProvider dataSource)
        {
            LayerName = layername;
            DataSource = dataSource;
            Style = new VectorStyle();
        }

        public IProvider DataSource { get; set; }
        public VectorStyle Style { get; set; }
        public ITheme Theme { get; set; }

        public override Envelope Envelope
        {
            get { return WithOpenSource(() => DataSource.GetExtents()); }
        }

        public override void Render(Graphics g, Map map)
        {
            if (DataSource == null) return;
            if (Theme == null)
            {
                foreach (var geometry in WithOpenSource(() => DataSource.GetGeometriesInView(map.Envelope)))
                    DrawGeometry(g, map, geometry, Style);
                return;
            }
            var ds = new FeatureDataSet();
            ExecuteIntersectionQuery(map.Envelope, ds);
            foreach (FeatureDataRow row in ds.Tables[0].Rows)
                DrawGeometry(g, map, row.Geometry, Theme.GetStyle(row) as VectorStyle);
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            WithOpenSource(() => { DataSource.ExecuteIntersectionQuery(box, ds); return 0; });
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            WithOpenSource(() => { DataSource.ExecuteIntersectionQuery(geometry, ds); return 0; });
        }

        /// <summary>Runs a provider call, opening the provider first and closing it again when it was closed.</summary>
        private T WithOpenSource<T>(Func<T> call)
        {
            bool wasOpen = DataSource.IsOpen;
            if (!wasOpen) DataSource.Open();
            try { return call(); }
            finally { if (!wasOpen) DataSource.Close(); }
        }
    }

    public class LayerGroup : Layer, ICanQueryLayer
    {
        public LayerGroup(string layername)
        {
            LayerName = layername;
            Layers = new List<Layer>();
        }

        public IList<Layer> Layers { get; private set; }

        public override Envelope Envelope
        {
            get
            {
                Envelope e = null;
                foreach (var l in Layers)
                {
                    var le = l.Envelope;
                    if (le != null) e = ShapeFile.Union(e, le);
                }
                return e;
            }
        }

        public override void Render(Graphics g, Map map)
        {
            foreach (var l in Layers.ToList())
                if (l.Enabled) l.Render(g, map);
        }

        /// <summary>
        /// Layers are asked only until one adds a table, so layers lower down are skipped once a
        /// higher one answers; SharpMap's group queries each of its queryable layers.
        /// </summary>
        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            foreach (var l in Layers.Reverse().Where(l => l.Enabled).OfType<ICanQueryLayer>())
                if (ds.Tables.Count == 0) l.ExecuteIntersectionQuery(box, ds);
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            foreach (var l in Layers.Reverse().Where(l => l.Enabled).OfType<ICanQueryLayer>())
                if (ds.Tables.Count == 0) l.ExecuteIntersectionQuery(geometry, ds);
        }
    }
}
