// Stand-in for DotSpatial.Projections: coordinate transformations between two projections, computed
// by ProjNET.
using System.Linq;
using GeoAPI.Geometries;
using ProjNet.CoordinateSystems.Transformations;

namespace DotSpatial.Projections
{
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
            var xy = transform.Transform(coordinate.X, coordinate.Y);
            return new Coordinate(xy.x, xy.y);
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
    }
}
