// Stand-in for the basin delineator executable that Delineate Watershed starts in the temporary folder. It reads the
// options file Basin.dat the tool writes and the terrain grid data it names (TOPOGRAPHIC_FILE: a grid of constant
// spacing, DX/DY, or of XX/YY vectors, with GRID_ANGLE 0), and writes back what the tool reads: each cell drains to
// its steepest lower neighbour of eight (D8); DRAINAGE_DIRECTION_FILE (1 east, then counter-clockwise to 8 south-east,
// 0 for a cell with no lower neighbour), CELL_SLOPE_FILE (drop over distance) and DRAINED_AREA_FILE (km², the cell and
// all cells upstream) as grid data files with the terrain's header; REACHES_FILE, the drainage network of the cells
// draining at least TRESHOLD_AREA km² (a node per cell, DRAINED_AREA in m², a reach to the cell it drains to);
// DELINEATION_FILE, the outline of the cells draining to the outlet cell (OUTLET_I, OUTLET_J, from 1) as a polygon.
// Distances of a geographic grid (PROJ4_STRING longlat, or COORD_TIP 4) are taken in metres at the cell's latitude.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MohidFiles;

namespace BasinDelineator
{
    internal static class Program
    {
        private static readonly int[] DI = { 0, 1, 1, 1, 0, -1, -1, -1 }, DJ = { 1, 1, 0, -1, -1, -1, 0, 1 };

        private static int Main()
        {
            try
            {
                var options = GridDataFile.Keywords(File.ReadAllLines("Basin.dat"));
                var terrain = new GridDataFile(options["TOPOGRAPHIC_FILE"]);
                int iub = terrain.IUB, jub = terrain.JUB;
                double[] origin = terrain.Origin, xx = terrain.XX, yy = terrain.YY;
                double fill = terrain.Fill;
                var z = terrain.Values;
                bool geographic = terrain.Geographic;
                Func<int, int, double> x = (i, j) => origin[0] + (xx[j] + xx[j + 1]) / 2, y = (i, j) => origin[1] + (yy[i] + yy[i + 1]) / 2;
                Func<int, int, int, int, double> distance = (i1, j1, i2, j2) =>
                {
                    double ex = x(i2, j2) - x(i1, j1), ey = y(i2, j2) - y(i1, j1);
                    if (geographic) { ex *= 111320 * Math.Cos(y(i1, j1) * Math.PI / 180); ey *= 110540; }
                    return Math.Sqrt(ex * ex + ey * ey);
                };
                Func<int, int, bool> inside = terrain.Mapped;

                Console.WriteLine("Computing drainage directions of " + iub + " x " + jub + " cells");
                var direction = new int[iub, jub];
                var slope = new double[iub, jub];
                var area = new double[iub, jub];
                for (int i = 0; i < iub; i++)
                    for (int j = 0; j < jub; j++)
                    {
                        if (!inside(i, j)) continue;
                        for (int d = 0; d < 8; d++)
                        {
                            int ni = i + DI[d], nj = j + DJ[d];
                            if (!inside(ni, nj)) continue;
                            double s = (z[i, j] - z[ni, nj]) / distance(i, j, ni, nj);
                            if (s > slope[i, j]) { slope[i, j] = s; direction[i, j] = d + 1; }
                        }
                        double cellX = xx[j + 1] - xx[j], cellY = yy[i + 1] - yy[i];
                        area[i, j] = (geographic ? cellX * 111320 * Math.Cos(y(i, j) * Math.PI / 180) * cellY * 110540 : cellX * cellY) / 1e6;
                    }
                var cells = Enumerable.Range(0, iub * jub).Select(c => Tuple.Create(c / jub, c % jub)).Where(c => inside(c.Item1, c.Item2))
                    .OrderByDescending(c => z[c.Item1, c.Item2]).ToList();
                Func<Tuple<int, int>, Tuple<int, int>> downstream = c => direction[c.Item1, c.Item2] == 0 ? null
                    : Tuple.Create(c.Item1 + DI[direction[c.Item1, c.Item2] - 1], c.Item2 + DJ[direction[c.Item1, c.Item2] - 1]);
                foreach (var c in cells)
                {
                    var d = downstream(c);
                    if (d != null) area[d.Item1, d.Item2] += area[c.Item1, c.Item2];
                }

                if (Flag(options, "DRAINAGE_DIRECTION")) terrain.Write(options["DRAINAGE_DIRECTION_FILE"], (i, j) => inside(i, j) ? direction[i, j] : fill);
                if (Flag(options, "CELL_SLOPE")) terrain.Write(options["CELL_SLOPE_FILE"], (i, j) => inside(i, j) ? slope[i, j] : fill);
                if (Flag(options, "DRAINED_AREA")) terrain.Write(options["DRAINED_AREA_FILE"], (i, j) => inside(i, j) ? area[i, j] : fill);

                if (Flag(options, "WRITE_REACHES"))
                {
                    double threshold = GridDataFile.Number(options["TRESHOLD_AREA"]);
                    var river = cells.Where(c => area[c.Item1, c.Item2] >= threshold).ToList();
                    var ids = river.Select((c, n) => new { c, n }).ToDictionary(p => p.c, p => p.n + 1);
                    var order = new Dictionary<Tuple<int, int>, int>();
                    var upstreamOrders = new Dictionary<Tuple<int, int>, List<int>>();
                    var lines = new List<string>();
                    foreach (var c in river)
                    {
                        List<int> upstream;
                        int max = upstreamOrders.TryGetValue(c, out upstream) ? upstream.Max() : 1;
                        order[c] = upstream != null && upstream.Count(o => o == max) > 1 ? max + 1 : max;
                        var d = downstream(c);
                        if (d != null)
                        {
                            if (!upstreamOrders.ContainsKey(d)) upstreamOrders[d] = new List<int>();
                            upstreamOrders[d].Add(order[c]);
                        }
                        lines.AddRange(new[] { "<BeginNode>", "ID : " + ids[c], "COORDINATES : " + Text(x(c.Item1, c.Item2)) + " " + Text(y(c.Item1, c.Item2)),
                            "GRID_I : " + (c.Item1 + 1), "GRID_J : " + (c.Item2 + 1), "TERRAIN_LEVEL : " + Text(z[c.Item1, c.Item2]), "DRAINED_AREA : " + Text(area[c.Item1, c.Item2] * 1e6), "<EndNode>" });
                    }
                    int reach = 0;
                    foreach (var c in river.Where(c => downstream(c) != null && ids.ContainsKey(downstream(c))))
                        lines.AddRange(new[] { "<BeginReach>", "ID : " + ++reach, "UPSTREAM_NODE : " + ids[c], "DOWNSTREAM_NODE : " + ids[downstream(c)], "STRAHLER_ORDER : " + order[c], "<EndReach>" });
                    File.WriteAllLines(options["REACHES_FILE"], lines);
                    Console.WriteLine(ids.Count + " nodes and " + reach + " reaches draining at least " + Text(threshold) + " km2");
                }

                if (Flag(options, "DELINEATE_BASIN") && Flag(options, "WRITE_DELINEATION"))
                {
                    var outlet = Tuple.Create(int.Parse(options["OUTLET_I"]) - 1, int.Parse(options["OUTLET_J"]) - 1);
                    var basin = new HashSet<Tuple<int, int>> { outlet };
                    foreach (var c in cells.AsEnumerable().Reverse())
                        if (downstream(c) != null && basin.Contains(downstream(c))) basin.Add(c);
                    // The outline runs along the cell sides between a basin cell and a cell outside it, each side kept
                    // with the cell on its left, from corner (row, column) to corner.
                    var sides = new Dictionary<Tuple<int, int>, List<Tuple<int, int>>>();
                    Action<int, int, int, int> side = (i1, j1, i2, j2) =>
                    {
                        var from = Tuple.Create(i1, j1);
                        if (!sides.ContainsKey(from)) sides[from] = new List<Tuple<int, int>>();
                        sides[from].Add(Tuple.Create(i2, j2));
                    };
                    foreach (var c in basin)
                    {
                        int i = c.Item1, j = c.Item2;
                        if (!basin.Contains(Tuple.Create(i - 1, j))) side(i, j, i, j + 1);
                        if (!basin.Contains(Tuple.Create(i, j + 1))) side(i, j + 1, i + 1, j + 1);
                        if (!basin.Contains(Tuple.Create(i + 1, j))) side(i + 1, j + 1, i + 1, j);
                        if (!basin.Contains(Tuple.Create(i, j - 1))) side(i + 1, j, i, j);
                    }
                    // Each ring follows unused sides until it closes; cells touching only at a corner give more rings.
                    var polygons = new List<string>();
                    while (sides.Count > 0)
                    {
                        var corner = sides.Keys.First();
                        var ring = new List<Tuple<int, int>> { corner };
                        while (sides.ContainsKey(corner))
                        {
                            var next = sides[corner][0];
                            sides[corner].RemoveAt(0);
                            if (sides[corner].Count == 0) sides.Remove(corner);
                            ring.Add(corner = next);
                        }
                        polygons.Add("<beginpolygon>");
                        polygons.AddRange(ring.Select(k => Text(origin[0] + xx[k.Item2]) + " " + Text(origin[1] + yy[k.Item1])));
                        polygons.Add("<endpolygon>");
                    }
                    File.WriteAllLines(options["DELINEATION_FILE"], polygons);
                    Console.WriteLine("Basin of " + basin.Count + " cells, " + Text(area[outlet.Item1, outlet.Item2]) + " km2");
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        private static bool Flag(Dictionary<string, string> options, string key)
        {
            string value;
            return options.TryGetValue(key, out value) && (value == "1" || value.Equals("True", StringComparison.OrdinalIgnoreCase));
        }

        private static string Text(double value) { return GridDataFile.Text(value); }
    }
}
