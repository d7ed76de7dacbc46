// Stand-in for the NetTopologySuite 1.x Densifier: hands on to the NetTopologySuite 2.6 one.
extern alias NTS2;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using N = NTS2::NetTopologySuite.Densify;

namespace NetTopologySuite.Densify
{
    public static class Densifier
    {
        /// <summary>The geometry with vertices added so that no segment is longer than distanceTolerance.</summary>
        public static IGeometry Densify(IGeometry geom, double distanceTolerance)
        {
            return Geometry.Wrap(N.Densifier.Densify(Geometry.ToN(geom), distanceTolerance));
        }
    }
}
