/*
 * Collects geometry from persisted layers into the caller's projection and area, for later use as
 * one data set. Each layer carries its own projection string.
 * LayerManager.CreateCoordinateTransformationBetweenLayers yields a transformation, or null, in
 * which case the data is used as stored. Polygons are reprojected whole through TransformGeometry
 * and then intersected with the envelope. XYZ points are reprojected one coordinate at a time and
 * then tested against the envelope. In both paths transformation comes before clipping, because
 * the envelope is expressed in the target projection.
 */
using System.Collections.Generic;
using System.Linq;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using SharpMap.Layers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// Gathers the geometries of layers into one projection and one area.
    /// </summary>
    public static class GeometryHandler
    {
        /// <summary>
        /// The polygons of vector layers, moved to the given projection and cut to the envelope.
        /// </summary>
        public static IGeometryCollection GetClippedAndTransformedPolygons(IList<PresistableLayer> polygonLayers, Envelope envelope, string proj4String)
        {
            // The rectangle ring repeats its first corner at the end to close it. For an envelope
            // from (0,0) to (10,5) the ring is (0,0),(10,0),(10,5),(0,5),(0,0).
            var box = GeometryFactory.Default.CreatePolygon(new[] { new Coordinate(envelope.MinX, envelope.MinY), new Coordinate(envelope.MaxX, envelope.MinY),
                new Coordinate(envelope.MaxX, envelope.MaxY), new Coordinate(envelope.MinX, envelope.MaxY), new Coordinate(envelope.MinX, envelope.MinY) });
            var polygons = new List<IGeometry>();
            foreach (var layer in polygonLayers)
            {
                // Every layer in the list must hold a VectorLayer; any other layer type throws
                // InvalidCastException here.
                var source = ((VectorLayer)layer.Layer).DataSource;
                // The source is opened only if it was closed, and closed again later only in that
                // case, so a source someone else left open stays open.
                bool wasOpen = source.IsOpen;
                if (!wasOpen) source.Open();
                var transformation = LayerManager.CreateCoordinateTransformationBetweenLayers(layer.ProjectionInfoString, proj4String);
                // All geometries within the source's full extents are read; only polygons and
                // multipolygons go on, so lines and points are dropped.
                foreach (var g in source.GetGeometriesInView(source.GetExtents()).Where(g => g is IPolygon || g is IMultiPolygon))
                {
                    // The intersection can be a polygon, a multipolygon or a mixed collection
                    // wherever shapes only touch the box.
                    var clipped = (transformation == null ? g : TransformGeometry(g, transformation.Source, transformation.Target)).Intersection(box);
                    // Splitting into parts keeps only polygon pieces. Multipolygons are flattened,
                    // and lines or points left by edge contacts are discarded.
                    for (int i = 0; i < clipped.NumGeometries; i++)
                        if (clipped.GetGeometryN(i) is IPolygon) polygons.Add(clipped.GetGeometryN(i));
                }
                if (!wasOpen) source.Close();
            }
            // The result is a flat collection of the polygons, not unioned, so overlaps between
            // layers remain.
            return GeometryFactory.Default.CreateGeometryCollection(polygons.ToArray());
        }

        /// <summary>
        /// The points of XYZ layers inside the envelope, moved to the given projection, with the offset added to Z.
        /// </summary>
        public static IList<Coordinate> GetClippedAndTransformedCoordinates(IList<PresistableLayer> xyzLayers, Envelope envelope, string proj4String, double zOffset)
        {
            var coordinates = new List<Coordinate>();
            foreach (var layer in xyzLayers)
            {
                var transformation = LayerManager.CreateCoordinateTransformationBetweenLayers(layer.ProjectionInfoString, proj4String);
                // Every layer in the list must be a FastPointLayer; each of its XYZ geometries is
                // read as an IPoint.
                foreach (IPoint p in ((FastPointLayer)layer.Layer).XYZPoints.Geometries)
                {
                    // Only X and Y go through the transformation; Z is taken from the original
                    // point.
                    var c = transformation == null ? new Coordinate(p.X, p.Y) : GeometryTransform.TransformCoordinate(new Coordinate(p.X, p.Y), transformation.Source, transformation.Target);
                    // The envelope test runs in the target projection. The offset is added to Z,
                    // so with a zOffset of -2 a point at Z 10 is stored at 8.
                    if (envelope.Contains(c)) coordinates.Add(new Coordinate(c.X, c.Y, p.Z + zOffset));
                }
            }
            return coordinates;
        }

        /// <summary>
        /// A copy of a geometry with every coordinate moved from one projection to another (Z kept).
        /// </summary>
        internal static IGeometry TransformGeometry(IGeometry geometry, ProjectionInfo source, ProjectionInfo target)
        {
            var f = GeometryFactory.Default;
            // Each coordinate keeps its own Z, whatever the transformation does to that value.
            System.Func<Coordinate[], Coordinate[]> move = cs => cs.Select(c =>
            {
                var t = GeometryTransform.TransformCoordinate(c, source, target);
                return new Coordinate(t.X, t.Y, c.Z);
            }).ToArray();
            // An ILinearRing is tested before ILineString because a ring is also a line string; in
            // the other order, rings would come back as plain lines.
            if (geometry is IPoint) return f.CreatePoint(move(geometry.Coordinates)[0]);
            if (geometry is ILinearRing) return f.CreateLinearRing(move(geometry.Coordinates));
            if (geometry is ILineString) return f.CreateLineString(move(geometry.Coordinates));
            var polygon = geometry as IPolygon;
            if (polygon != null)
                return f.CreatePolygon((ILinearRing)TransformGeometry(polygon.Shell, source, target), polygon.Holes.Select(h => (ILinearRing)TransformGeometry(h, source, target)).ToArray());
            // Any type not handled above is cast to a geometry collection and its members are
            // transformed one by one; a type that is not a collection throws InvalidCastException.
            var parts = ((IGeometryCollection)geometry).Geometries.Select(g => TransformGeometry(g, source, target)).ToArray();
            if (geometry is IMultiPoint) return f.CreateMultiPoint(parts.Cast<IPoint>().ToArray());
            if (geometry is IMultiLineString) return f.CreateMultiLineString(parts.Cast<ILineString>().ToArray());
            if (geometry is IMultiPolygon) return f.CreateMultiPolygon(parts.Cast<IPolygon>().ToArray());
            // A mixed collection, or one of another kind, is rebuilt as a generic collection of
            // the transformed parts.
            return f.CreateGeometryCollection(parts);
        }
    }
}
