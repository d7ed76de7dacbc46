// Stand-in for GeoAPI 1.x: the geometry interfaces that the code types its values with. The classes of
// NetTopologySuite.Geometries implement them over NetTopologySuite 2.6.
using System.Collections.Generic;

namespace GeoAPI.Geometries
{
    public enum PrecisionModels { Floating, FloatingSingle, Fixed }

    /// <summary>
    /// Only part of GeoAPI's IGeometry is declared here: members of the real interface such as
    /// SRID, GeometryType, Factory and IsValid are absent, so code that uses them will not compile
    /// against this stub.
    /// </summary>
    public interface IGeometry
    {
        object UserData { get; set; }
        double Area { get; }
        double Length { get; }
        int NumGeometries { get; }
        int NumPoints { get; }
        bool IsEmpty { get; }
        Coordinate Coordinate { get; }
        Coordinate[] Coordinates { get; }
        IPoint Centroid { get; }
        IGeometry Envelope { get; }
        Envelope EnvelopeInternal { get; }
        IGeometry GetGeometryN(int n);
        bool Intersects(IGeometry g);
        bool Contains(IGeometry g);
        bool Covers(IGeometry g);
        double Distance(IGeometry g);
        IGeometry Buffer(double distance);
        IGeometry Union();
        IGeometry Union(IGeometry g);
        IGeometry Intersection(IGeometry g);
        IGeometry Difference(IGeometry g);
        string AsText();
        byte[] AsBinary();
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }

    public interface ILineString : IGeometry
    {
        IPoint StartPoint { get; }
        IPoint EndPoint { get; }
        Coordinate GetCoordinateN(int n);
    }

    public interface ILinearRing : ILineString { }

    public interface IPolygon : IGeometry
    {
        ILineString ExteriorRing { get; }
        ILinearRing Shell { get; }
        ILinearRing[] Holes { get; }
    }

    public interface IGeometryCollection : IGeometry, IEnumerable<IGeometry>
    {
        IGeometry[] Geometries { get; }
        int Count { get; }
    }

    public interface IMultiPoint : IGeometryCollection { }

    public interface IMultiLineString : IGeometryCollection { }

    public interface IMultiPolygon : IGeometryCollection { }

    /// <summary>Builds geometries; the geometry transforms of the projection stand-in take one.</summary>
    public interface IGeometryFactory
    {
        IPoint CreatePoint(Coordinate coordinate);
        ILineString CreateLineString(Coordinate[] coordinates);
        ILinearRing CreateLinearRing(Coordinate[] coordinates);
        IPolygon CreatePolygon(ILinearRing shell, ILinearRing[] holes);
        IPolygon CreatePolygon(Coordinate[] coordinates);
        IMultiPoint CreateMultiPoint(IPoint[] points);
        IMultiLineString CreateMultiLineString(ILineString[] lineStrings);
        IMultiPolygon CreateMultiPolygon(IPolygon[] polygons);
        IGeometryCollection CreateGeometryCollection(IGeometry[] geometries);
        IGeometry BuildGeometry(ICollection<IGeometry> geometries);
    }
}
