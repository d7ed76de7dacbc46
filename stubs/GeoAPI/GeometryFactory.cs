// Stand-in for the NetTopologySuite 1.x GeometryFactory and PrecisionModel: they hold a NetTopologySuite
// 2.6 factory / precision model, which builds the geometries.
extern alias NTS2;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using N = NTS2::NetTopologySuite.Geometries;

namespace NetTopologySuite.Geometries
{
    public class PrecisionModel
    {
        internal readonly N.PrecisionModel P;

        public PrecisionModel(PrecisionModels modelType) { P = new N.PrecisionModel((N.PrecisionModels)modelType); }
    }

    public class GeometryFactory : IGeometryFactory
    {
        public static readonly GeometryFactory Default = new GeometryFactory();
        internal readonly N.GeometryFactory F;

        internal GeometryFactory(N.GeometryFactory f) { F = f; }
        /// <summary>
        /// No SRID can be given here, so every factory has NetTopologySuite's default SRID of 0.
        /// NetTopologySuite 1.x GeometryFactory also has constructors that take an SRID.
        /// </summary>
        public GeometryFactory() : this(new N.GeometryFactory()) { }
        public GeometryFactory(PrecisionModel precisionModel) : this(new N.GeometryFactory(precisionModel.P)) { }

        public IPoint CreatePoint(Coordinate coordinate) { return new Point(F.CreatePoint(coordinate == null ? null : coordinate.C)); }
        public ILineString CreateLineString(Coordinate[] coordinates) { return new LineString(F.CreateLineString(Coordinate.ToN(coordinates))); }
        public ILinearRing CreateLinearRing(Coordinate[] coordinates) { return new LinearRing(F.CreateLinearRing(Coordinate.ToN(coordinates))); }
        public IPolygon CreatePolygon(Coordinate[] coordinates) { return new Polygon(F.CreatePolygon(Coordinate.ToN(coordinates))); }

        public IPolygon CreatePolygon(ILinearRing shell, ILinearRing[] holes)
        {
            return new Polygon(F.CreatePolygon((N.LinearRing)Geometry.ToN(shell), Geometry.ToN<N.LinearRing>(holes)));
        }

        public IMultiPoint CreateMultiPoint(IPoint[] points) { return new MultiPoint(F.CreateMultiPoint(Geometry.ToN<N.Point>(points))); }
        public IMultiLineString CreateMultiLineString(ILineString[] lineStrings) { return new MultiLineString(F.CreateMultiLineString(Geometry.ToN<N.LineString>(lineStrings))); }
        public IMultiPolygon CreateMultiPolygon(IPolygon[] polygons) { return new MultiPolygon(F.CreateMultiPolygon(Geometry.ToN<N.Polygon>(polygons))); }
        public IGeometryCollection CreateGeometryCollection(IGeometry[] geometries) { return new GeometryCollection(F.CreateGeometryCollection(Geometry.ToN<N.Geometry>(geometries))); }
        public IGeometry BuildGeometry(ICollection<IGeometry> geometries) { return Geometry.Wrap(F.BuildGeometry(geometries.Select(Geometry.ToN))); }
    }
}
