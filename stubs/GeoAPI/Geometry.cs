// Stand-in for the NetTopologySuite 1.x geometry classes: each one holds a NetTopologySuite 2.6 geometry
// and hands every measure, predicate and overlay on to it, wrapping the results back into these classes.
extern alias NTS2;
using System;
using System.Collections;
using System.Collections.Generic;
using GeoAPI.Geometries;
using N = NTS2::NetTopologySuite.Geometries;

namespace NetTopologySuite.Geometries
{
    public abstract class Geometry : IGeometry
    {
        public static readonly IGeometryFactory DefaultFactory = GeometryFactory.Default;
        internal readonly N.Geometry G;
        private Coordinate[] coordinates;

        internal Geometry(N.Geometry g) { G = g; }

        /// <summary>The 1.x class for a NetTopologySuite 2.6 geometry.</summary>
        internal static IGeometry Wrap(N.Geometry g)
        {
            if (g == null) return null;
            if (g is N.Point) return new Point((N.Point)g);
            if (g is N.LinearRing) return new LinearRing((N.LinearRing)g);
            if (g is N.LineString) return new LineString((N.LineString)g);
            if (g is N.Polygon) return new Polygon((N.Polygon)g);
            if (g is N.MultiPoint) return new MultiPoint((N.MultiPoint)g);
            if (g is N.MultiLineString) return new MultiLineString((N.MultiLineString)g);
            if (g is N.MultiPolygon) return new MultiPolygon((N.MultiPolygon)g);
            return new GeometryCollection((N.GeometryCollection)g);
        }

        internal static N.Geometry ToN(IGeometry g)
        {
            return g == null ? null : ((Geometry)g).G;
        }

        internal static T[] ToN<T>(IGeometry[] gs) where T : N.Geometry
        {
            return gs == null ? null : Array.ConvertAll(gs, g => (T)ToN(g));
        }

        public object UserData { get { return G.UserData; } set { G.UserData = value; } }
        public double Area { get { return G.Area; } }
        public double Length { get { return G.Length; } }
        public int NumGeometries { get { return G.NumGeometries; } }
        public int NumPoints { get { return G.NumPoints; } }
        public bool IsEmpty { get { return G.IsEmpty; } }
        public Coordinate Coordinate { get { return G.Coordinate == null ? null : Coordinates[0]; } }

        /// <summary>The geometry's own coordinates (not copies), as in 1.x.</summary>
        public Coordinate[] Coordinates
        {
            // The array is built once per wrapper object. Two wrappers of one NetTopologySuite
            // geometry give different Coordinate objects over the same underlying coordinates, so
            // edits still reach the geometry, but reference comparison between them fails. In 1.x,
            // with its default coordinate sequences, the same Coordinate objects come back.
            get { return coordinates ?? (coordinates = Coordinate.FromN(G.Coordinates)); }
        }

        public IPoint Centroid { get { return (IPoint)Wrap(G.Centroid); } }
        public IGeometry Envelope { get { return Wrap(G.Envelope); } }
        public Envelope EnvelopeInternal { get { return new Envelope(G.EnvelopeInternal); } }

        public IGeometry GetGeometryN(int n) { var c = this as GeometryCollection; return c == null ? this : c.Geometries[n]; }
        public bool Intersects(IGeometry g) { return G.Intersects(ToN(g)); }
        public bool Contains(IGeometry g) { return G.Contains(ToN(g)); }
        public bool Covers(IGeometry g) { return G.Covers(ToN(g)); }
        public double Distance(IGeometry g) { return G.Distance(ToN(g)); }
        public IGeometry Buffer(double distance) { return Wrap(G.Buffer(distance)); }
        public IGeometry Union() { return Wrap(G.Union()); }
        public IGeometry Union(IGeometry g) { return Wrap(G.Union(ToN(g))); }
        public IGeometry Intersection(IGeometry g) { return Wrap(G.Intersection(ToN(g))); }
        public IGeometry Difference(IGeometry g) { return Wrap(G.Difference(ToN(g))); }
        public string AsText() { return G.AsText(); }
        public byte[] AsBinary() { return G.AsBinary(); }

        public override bool Equals(object o) { var g = o as Geometry; return g != null && G.Equals(g.G); }
        public override int GetHashCode() { return G.GetHashCode(); }
        public override string ToString() { return G.ToString(); }
    }

    public class Point : Geometry, IPoint
    {
        internal Point(N.Point p) : base(p) { }
        public Point(Coordinate coordinate) : this(new N.Point(coordinate.C)) { }
        public Point(double x, double y) : this(new Coordinate(x, y)) { }
        public Point(double x, double y, double z) : this(new Coordinate(x, y, z)) { }

        private N.Point P { get { return (N.Point)G; } }
        public double X { get { return P.X; } set { P.X = value; } }
        public double Y { get { return P.Y; } set { P.Y = value; } }
        public double Z { get { return P.Z; } set { P.Z = value; } }
    }

    public class LineString : Geometry, ILineString
    {
        internal LineString(N.LineString l) : base(l) { }
        public LineString(Coordinate[] points) : this(new N.LineString(Coordinate.ToN(points))) { }

        private N.LineString L { get { return (N.LineString)G; } }
        public IPoint StartPoint { get { return (IPoint)Wrap(L.StartPoint); } }
        public IPoint EndPoint { get { return (IPoint)Wrap(L.EndPoint); } }
        public Coordinate GetCoordinateN(int n) { return Coordinates[n]; }
    }

    public class LinearRing : LineString, ILinearRing
    {
        internal LinearRing(N.LinearRing r) : base(r) { }
        public LinearRing(Coordinate[] points) : this(new N.LinearRing(Coordinate.ToN(points))) { }
    }

    public class Polygon : Geometry, IPolygon
    {
        internal Polygon(N.Polygon p) : base(p) { }
        public Polygon(ILinearRing shell) : this(shell, null) { }
        public Polygon(ILinearRing shell, ILinearRing[] holes)
            : this(new N.Polygon((N.LinearRing)ToN(shell), ToN<N.LinearRing>(holes))) { }

        private N.Polygon P { get { return (N.Polygon)G; } }
        public ILineString ExteriorRing { get { return Shell; } }
        /// <summary>
        /// Each call wraps the ring anew, so Shell and Holes give a different object every time. In
        /// NetTopologySuite 1.x, Polygon returns the same stored ring objects, so compare these
        /// with Equals rather than by reference.
        /// </summary>
        public ILinearRing Shell { get { return (ILinearRing)Wrap(P.Shell); } }
        public ILinearRing[] Holes { get { return Array.ConvertAll(P.Holes, h => (ILinearRing)Wrap(h)); } }
    }

    public class GeometryCollection : Geometry, IGeometryCollection
    {
        private IGeometry[] geometries;

        internal GeometryCollection(N.GeometryCollection c) : base(c) { }
        public GeometryCollection(IGeometry[] geometries) : this(new N.GeometryCollection(ToN<N.Geometry>(geometries))) { }

        public IGeometry[] Geometries
        {
            get { return geometries ?? (geometries = Array.ConvertAll(((N.GeometryCollection)G).Geometries, Wrap)); }
        }

        public int Count { get { return G.NumGeometries; } }
        public IEnumerator<IGeometry> GetEnumerator() { return ((IEnumerable<IGeometry>)Geometries).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class MultiPoint : GeometryCollection, IMultiPoint
    {
        internal MultiPoint(N.MultiPoint m) : base(m) { }
        public MultiPoint(IPoint[] points) : this(new N.MultiPoint(ToN<N.Point>(points))) { }
    }

    public class MultiLineString : GeometryCollection, IMultiLineString
    {
        internal MultiLineString(N.MultiLineString m) : base(m) { }
        public MultiLineString(ILineString[] lineStrings) : this(new N.MultiLineString(ToN<N.LineString>(lineStrings))) { }
    }

    public class MultiPolygon : GeometryCollection, IMultiPolygon
    {
        internal MultiPolygon(N.MultiPolygon m) : base(m) { }
        public MultiPolygon(IPolygon[] polygons) : this(new N.MultiPolygon(ToN<N.Polygon>(polygons))) { }
    }
}
