// Stand-in for GeoAPI 1.x: Coordinate and Envelope, kept over NetTopologySuite 2.6 coordinates and
// envelopes so that a coordinate read from a geometry is the geometry's own (changing it changes the geometry).
extern alias NTS2;
using System;
using N = NTS2::NetTopologySuite.Geometries;

namespace GeoAPI.Geometries
{
    public interface ICoordinate { }

    public class Coordinate : ICoordinate
    {
        internal readonly N.Coordinate C;

        internal Coordinate(N.Coordinate c) { C = c; }
        public Coordinate() : this(0, 0) { }
        public Coordinate(double x, double y) : this(x, y, double.NaN) { }
        public Coordinate(double x, double y, double z) { C = new N.CoordinateZ(x, y, z); }

        /// <summary>
        /// These are properties over the wrapped coordinate, where GeoAPI 1.x has public fields, so
        /// X, Y and Z cannot be passed by ref here.
        /// </summary>
        public double X { get { return C.X; } set { C.X = value; } }
        public double Y { get { return C.Y; } set { C.Y = value; } }
        public double Z { get { return C.Z; } set { C.Z = value; } }
        [System.Runtime.Serialization.IgnoreDataMember]
        public Coordinate CoordinateValue { get { return this; } set { X = value.X; Y = value.Y; Z = value.Z; } }

        public double Distance(Coordinate c) { return C.Distance(c.C); }
        public override bool Equals(object o) { var c = o as Coordinate; return c != null && C.Equals(c.C); }
        public override int GetHashCode() { return C.GetHashCode(); }
        public override string ToString() { return C.ToString(); }

        internal static N.Coordinate[] ToN(Coordinate[] cs)
        {
            return cs == null ? null : Array.ConvertAll(cs, c => c.C);
        }

        internal static Coordinate[] FromN(N.Coordinate[] cs)
        {
            return Array.ConvertAll(cs, c => new Coordinate(c));
        }
    }

    public interface IEnvelope
    {
        double MinX { get; }
        double MaxX { get; }
        double MinY { get; }
        double MaxY { get; }
    }

    public class Envelope : IEnvelope
    {
        internal readonly N.Envelope E;

        internal Envelope(N.Envelope e) { E = e; }
        public Envelope(double x1, double x2, double y1, double y2) : this(new N.Envelope(x1, x2, y1, y2)) { }

        public double MinX { get { return E.MinX; } }
        public double MaxX { get { return E.MaxX; } }
        public double MinY { get { return E.MinY; } }
        public double MaxY { get { return E.MaxY; } }
        public double Width { get { return E.Width; } }
        public double Height { get { return E.Height; } }
        public Coordinate Centre { get { return E.IsNull ? null : new Coordinate(E.Centre); } }

        public bool Contains(Coordinate p) { return E.Contains(p.C); }
        public bool Contains(double x, double y) { return E.Contains(x, y); }
        public bool Contains(Envelope other) { return E.Contains(other.E); }
        public bool Intersects(Envelope other) { return E.Intersects(other.E); }
        public void ExpandBy(double deltaX, double deltaY) { E.ExpandBy(deltaX, deltaY); }
        public Envelope Clone() { return new Envelope(E.Copy()); }
        public override string ToString() { return E.ToString(); }
    }
}
