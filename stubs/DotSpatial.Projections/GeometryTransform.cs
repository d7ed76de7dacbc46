// Stand-in for DotSpatial.Projections: coordinate transformations between two projections, computed
// by ProjNET.
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.IO;
using ProjNet.CoordinateSystems.Transformations;

namespace DotSpatial.Projections
{
    /// <summary>
    /// Transforms coordinates, envelopes and geometries between two projections with a ProjNET math
    /// transform built from their coordinate systems on each call. Geometries are copied through a
    /// WKB round trip before their coordinates are changed, so the caller's geometry is left as it
    /// was, and the factory argument goes unused.
    /// </summary>
    public interface ICoordinateTransformation
    {
        ProjectionInfo Source { get; set; }
        ProjectionInfo Target { get; set; }
    }

    public class CoordinateTransformation : ICoordinateTransformation
    {
        public ProjectionInfo Source { get; set; }
        public ProjectionInfo Target { get; set; }
    }

    public static class GeometryTransform
    {
        public static Coordinate TransformCoordinate(Coordinate coordinate, ProjectionInfo source, ProjectionInfo target)
        {
            var transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(source.CoordinateSystem, target.CoordinateSystem).MathTransform;
            double x = coordinate.X, y = coordinate.Y;
            transform.Transform(ref x, ref y);
            return new Coordinate(x, y);
        }

        /// <summary>
        /// The envelope of the four transformed corners.
        /// </summary>
        public static Envelope TransformBox(Envelope box, ProjectionInfo source, ProjectionInfo target)
        {
            var c = new[] { TransformCoordinate(new Coordinate(box.MinX, box.MinY), source, target), TransformCoordinate(new Coordinate(box.MinX, box.MaxY), source, target),
                TransformCoordinate(new Coordinate(box.MaxX, box.MinY), source, target), TransformCoordinate(new Coordinate(box.MaxX, box.MaxY), source, target) };
            return new Envelope(c.Min(p => p.X), c.Max(p => p.X), c.Min(p => p.Y), c.Max(p => p.Y));
        }

        /// <summary>
        /// A copy of the geometry with every coordinate transformed.
        /// </summary>
        public static IGeometry TransformGeometry(IGeometry geometry, ProjectionInfo source, ProjectionInfo target, IGeometryFactory factory)
        {
            var transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(source.CoordinateSystem, target.CoordinateSystem).MathTransform;
            var copy = new WKBReader().Read(geometry.AsBinary());
            foreach (var c in copy.Coordinates)
            {
                double x = c.X, y = c.Y;
                transform.Transform(ref x, ref y);
                c.X = x;
                c.Y = y;
            }
            return new WKBReader().Read(copy.AsBinary());
        }

        public static IPoint TransformPoint(IPoint point, ProjectionInfo source, ProjectionInfo target, IGeometryFactory factory)
        {
            return (IPoint)TransformGeometry(point, source, target, factory);
        }

        public static ILineString TransformLineString(ILineString line, ProjectionInfo source, ProjectionInfo target, IGeometryFactory factory)
        {
            return (ILineString)TransformGeometry(line, source, target, factory);
        }
    }
}
