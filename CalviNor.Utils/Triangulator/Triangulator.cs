extern alias NTS2;
using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using N = NTS2::NetTopologySuite.Geometries;
using NTS2::NetTopologySuite.Index.Strtree;
using NTS2::NetTopologySuite.Triangulate;

namespace CalviNor.Utils.Triangulator
{
    /// <summary>
    /// Delaunay triangulation of points with values (the Z of each coordinate) and linear interpolation of
    /// the value inside its triangles. The triangulation is NetTopologySuite's.
    /// </summary>
    public class Triangulator
    {
        private readonly STRtree<N.Coordinate[]> index = new STRtree<N.Coordinate[]>();

        /// <param name="points">The points; Z holds the value.</param>
        /// <param name="tolerance">Points closer than this are merged; NaN for none.</param>
        public Triangulator(IList<Coordinate> points, double tolerance)
        {
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(points.Select(p => (N.Coordinate)new N.CoordinateZ(p.X, p.Y, p.Z)).ToList());
            if (!double.IsNaN(tolerance)) builder.Tolerance = tolerance;

            var factory = new GeometryFactory();
            var triangles = new List<IGeometry>();
            foreach (N.Geometry triangle in builder.GetTriangles(new N.GeometryFactory()).Geometries)
            {
                N.Coordinate[] corners = triangle.Coordinates;
                index.Insert(triangle.EnvelopeInternal, corners);
                triangles.Add(factory.CreatePolygon(corners.Select(c => new Coordinate(c.X, c.Y, c.Z)).ToArray()));
            }
            index.Build();
            Triangles = factory.CreateGeometryCollection(triangles.ToArray());
        }

        /// <summary>The triangles, as polygons whose corners carry the values in Z.</summary>
        public IGeometryCollection Triangles { get; private set; }

        /// <summary>The value at the point on the plane of the triangle that holds it; NaN outside the triangles.</summary>
        public double InterpolatePoint(Coordinate point)
        {
            foreach (N.Coordinate[] t in index.Query(new N.Envelope(point.X, point.X, point.Y, point.Y)))
            {
                double det = (t[1].Y - t[2].Y) * (t[0].X - t[2].X) + (t[2].X - t[1].X) * (t[0].Y - t[2].Y);
                double w0 = ((t[1].Y - t[2].Y) * (point.X - t[2].X) + (t[2].X - t[1].X) * (point.Y - t[2].Y)) / det;
                double w1 = ((t[2].Y - t[0].Y) * (point.X - t[2].X) + (t[0].X - t[2].X) * (point.Y - t[2].Y)) / det;
                double w2 = 1 - w0 - w1;
                const double eps = -1e-9;
                if (w0 >= eps && w1 >= eps && w2 >= eps)
                    return w0 * t[0].Z + w1 * t[1].Z + w2 * t[2].Z;
            }
            return double.NaN;
        }
    }
}
