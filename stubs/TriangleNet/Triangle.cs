// Stand-in for Triangle.NET: a polygon of vertices and segments is triangulated by Bowyer-Watson
// (Delaunay, duplicate points merged); when segments are given, triangles whose centroid lies outside
// the rings they form (even-odd rule) are dropped. Segments are not forced into the mesh as edges and
// no quality refinement is done.
using System;
using System.Collections.Generic;
using System.Linq;
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace TriangleNet.Geometry
{
    public class Vertex
    {
        public Vertex(double x, double y) { X = x; Y = y; }
        public double X { get; private set; }
        public double Y { get; private set; }
        /// <summary>Index of the vertex in the mesh's vertex list.</summary>
        public int ID { get; internal set; }
    }

    public interface ISegment
    {
        Vertex GetVertex(int index);
    }

    public class Segment : ISegment
    {
        readonly Vertex v0, v1;
        public Segment(Vertex v0, Vertex v1) { this.v0 = v0; this.v1 = v1; }
        public Vertex GetVertex(int index) { return index == 0 ? v0 : v1; }
    }

    public class Polygon
    {
        public List<Vertex> Points { get; } = new List<Vertex>();
        public List<ISegment> Segments { get; } = new List<ISegment>();
        public void Add(Vertex vertex) { Points.Add(vertex); }
    }

    public static class ExtensionMethods
    {
        public static IMesh Triangulate(this Polygon polygon) { return Mesh.Build(polygon); }
    }
}

namespace TriangleNet.Meshing
{
    public class QualityOptions
    {
        public double MinimumAngle { get; set; }
        public double MaximumArea { get; set; }
    }
}

namespace TriangleNet.Topology
{
    public class Triangle
    {
        internal readonly Vertex[] V;
        internal Triangle(Vertex a, Vertex b, Vertex c) { V = new[] { a, b, c }; }
        public Vertex GetVertex(int index) { return V[index]; }
    }
}

namespace TriangleNet
{
    public interface IMesh
    {
        ICollection<Vertex> Vertices { get; }
        ICollection<Triangle> Triangles { get; }
    }

    public class Mesh : IMesh
    {
        public ICollection<Vertex> Vertices { get; private set; }
        public ICollection<Triangle> Triangles { get; private set; }

        internal static Mesh Build(Polygon polygon)
        {
            var unique = new List<Vertex>();
            var seen = new Dictionary<Tuple<double, double>, Vertex>();
            foreach (var p in polygon.Points)
            {
                var key = Tuple.Create(p.X, p.Y);
                Vertex first;
                if (seen.TryGetValue(key, out first)) { p.ID = first.ID; continue; }
                p.ID = unique.Count; seen[key] = p; unique.Add(p);
            }
            var tris = new List<Triangle>();
            // With fewer than three distinct points this stub returns a mesh with no triangles,
            // unlike Triangle.NET, which throws because it needs at least three input vertices.
            if (unique.Count >= 3)
            {
                double minX = unique.Min(v => v.X), maxX = unique.Max(v => v.X), minY = unique.Min(v => v.Y), maxY = unique.Max(v => v.Y);
                double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1, cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
                var super = new[] { new Vertex(cx - d, cy - d), new Vertex(cx + d, cy - d), new Vertex(cx, cy + d) };
                var work = new List<Triangle> { new Triangle(super[0], super[1], super[2]) };
                foreach (var p in unique)
                {
                    var bad = work.Where(t => InCircumcircle(t, p)).ToList();
                    var edges = new List<Vertex[]>();
                    foreach (var t in bad)
                        for (int i = 0; i < 3; i++)
                        {
                            Vertex a = t.V[i], b = t.V[(i + 1) % 3];
                            int shared = edges.FindIndex(e => (e[0] == a && e[1] == b) || (e[0] == b && e[1] == a));
                            if (shared >= 0) edges.RemoveAt(shared); else edges.Add(new[] { a, b });
                        }
                    work.RemoveAll(t => bad.Contains(t));
                    foreach (var e in edges) work.Add(new Triangle(e[0], e[1], p));
                }
                tris = work.Where(t => !t.V.Any(v => super.Contains(v))).ToList();
                if (polygon.Segments.Count > 0)
                    tris = tris.Where(t => Inside(polygon.Segments, (t.V[0].X + t.V[1].X + t.V[2].X) / 3, (t.V[0].Y + t.V[1].Y + t.V[2].Y) / 3)).ToList();
            }
            return new Mesh { Vertices = unique, Triangles = tris };
        }

        static bool InCircumcircle(Triangle t, Vertex p)
        {
            Vertex a = t.V[0], b = t.V[1], c = t.V[2];
            double ax = a.X - p.X, ay = a.Y - p.Y, bx = b.X - p.X, by = b.Y - p.Y, cx = c.X - p.X, cy = c.Y - p.Y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
            double orient = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            return orient > 0 ? det > 0 : det < 0;
        }

        static bool Inside(List<ISegment> segments, double x, double y)
        {
            bool inside = false;
            foreach (var s in segments)
            {
                Vertex a = s.GetVertex(0), b = s.GetVertex(1);
                if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X) inside = !inside;
            }
            return inside;
        }
    }
}
