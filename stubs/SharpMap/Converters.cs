// Stand-in for SharpMap.Converters: well-known text and binary to and from geometries, handed on to the
// NetTopologySuite readers and writers of the GeoAPI stand-in.
using GeoAPI.Geometries;
using NetTopologySuite.IO;

namespace SharpMap.Converters.WellKnownText
{
    public static class GeometryFromWKT
    {
        public static IGeometry Parse(string wellKnownText) { return new WKTReader().Read(wellKnownText); }
    }
}

namespace SharpMap.Converters.WellKnownBinary
{
    public static class GeometryFromWKB
    {
        public static IGeometry Parse(byte[] bytes, IGeometryFactory factory) { return new WKBReader().Read(bytes); }
    }

    public static class GeometryToWKB
    {
        public static byte[] Write(IGeometry g) { return new WKBWriter().Write(g); }
    }
}
