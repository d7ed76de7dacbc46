// Stand-in for the NetTopologySuite 1.x well-known text reader and well-known binary reader and writer: they
// hand on to the NetTopologySuite 2.6 ones and wrap what they read into the 1.x geometry classes.
extern alias NTS2;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NIO = NTS2::NetTopologySuite.IO;

namespace NetTopologySuite.IO
{
    public class WKTReader
    {
        public IGeometry Read(string wellKnownText) { return Geometry.Wrap(new NIO.WKTReader().Read(wellKnownText)); }
    }

    public class WKBReader
    {
        public IGeometry Read(byte[] data) { return Geometry.Wrap(new NIO.WKBReader().Read(data)); }
    }

    public class WKBWriter
    {
        public byte[] Write(IGeometry geometry) { return new NIO.WKBWriter().Write(Geometry.ToN(geometry)); }
    }
}
