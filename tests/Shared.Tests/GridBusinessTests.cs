/*
 * Checks grid building, interpolation and terrain operations on small synthetic grids. The Grid
 * helper makes a fully mapped grid of 10 m cells whose values come from a function of row and
 * column, so each expected value can be worked out by hand. The row index grows with y: the ASCII
 * grid test stores the file's last line as row 0. Interpolators are tested on a plane, which they
 * are expected to reproduce, and the drainage tests use a bowl with one or two pits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using Xunit;

namespace Shared.Tests
{
    /// <summary>Grid creation and interpolation (GridDataFactory) and DTM operations (GridDataHandler).</summary>
    public class GridBusinessTests
    {
        /// <summary>A grid of rows x cols cells of 10 m from (0, 0), every cell mapped, values from f(i, j).</summary>
        internal static GridData Grid(int rows, int cols, Func<int, int, double> f)
        {
            // Fills the grid row by row and sets Mapping true everywhere; tests clear single cells
            // afterwards to check how unmapped cells are handled.
            var gd = new GridData(CalviNor.Shared.Domain.Grid.BuildConstantGrid(0, 0, 0, 10, 10, cols, rows, 5, null));
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                {
                    gd.Values[i, j] = f(i, j);
                    gd.Mapping[i, j] = true;
                }
            return gd;
        }

        [Fact]
        public void AsciiGridIsReadBottomRowFirstWithNoDataUnmapped()
        {
            var file = FileTests.Temp(".asc");
            File.WriteAllLines(file, new[] { "ncols 3", "nrows 2", "xllcorner 100", "yllcorner 200", "cellsize 10", "NODATA_value -9999", "1 2 -9999", "4 5 600" });

            var gd = GridDataFactory.CreateFromASCIIGrid(file, 5, 0.5, double.MinValue, 100);

            // The file's last line becomes row 0. Both -9999 and 600 come back as -9999 with their
            // cell unmapped, under the arguments passed here.
            Assert.Equal(new[] { 4, 5, -9999.0, 1, 2, -9999 }, gd.Values.Cast<double>());
            Assert.Equal(new[] { true, true, false, true, true, false }, gd.Mapping.Cast<bool>());
            // Cell (1, 2) centres at (112.5, 207.5), that is 100 + 2.5 × 5 and 200 + 1.5 × 5.
            Assert.Equal(new Coordinate(112.5, 207.5), gd.Grid.GetCenter(1, 2));

            // The file's decimal points read the same on a Portuguese desktop.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // pt-PT uses a comma as the decimal separator, so 2.5 and 100.5 read right only if
            // parsing ignores the current culture. The old culture is restored in finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-PT");
            try
            {
                File.WriteAllLines(file, new[] { "ncols 1", "nrows 1", "xllcorner 100.5", "yllcorner 200", "cellsize 10", "NODATA_value -9999", "2.5" });
                gd = GridDataFactory.CreateFromASCIIGrid(file);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Equal(2.5, gd.Values[0, 0]);
            // With one 10 m cell from (100.5, 200), the centre is (105.5, 205).
            Assert.Equal(new Coordinate(105.5, 205), gd.Grid.GetCenter(0, 0));
        }

        [Fact]
        public void InterpolatorsFillTheMappedCells()
        {
            Func<double, double, double> plane = (x, y) => 2 * x + 3 * y + 1;
            var points = new List<Coordinate>();
            // Sixteen samples of the plane on an uneven 4 by 4 lattice from 0 to 40, spanning
            // every cell centre of the 4 by 4 grid.
            foreach (var xy in new[] { 0, 12, 25, 40 }.SelectMany(x => new[] { 0, 17, 33, 40 }.Select(y => new[] { x, y })))
                points.Add(new Coordinate(xy[0], xy[1], plane(xy[0], xy[1])));
            // Each call makes a fresh grid filled with -1 and with cell (3, 3) unmapped, so every
            // method starts from the same state.
            Func<GridData> empty = () => { var g = Grid(4, 4, (i, j) => -1); g.Mapping[3, 3] = false; return g; };

            var triangulated = empty();
            GridDataFactory.FillGridDataByTriangulation(triangulated, points, -99);
            var shepard = empty();
            GridDataFactory.FillGridDataByIWD(shepard, points, 1);
            var rbf = empty();
            GridDataFactory.FillGridDataByRfd(rbf, points, 30, 3);
            foreach (var gd in new[] { triangulated, shepard, rbf })
                foreach (var p in gd.MappedGridDataPoints)
                    Assert.Equal(plane(p.CenterPoint.X, p.CenterPoint.Y), p.Value, 6);
            // The unmapped cell (3, 3) keeps its -1.
            Assert.Equal(-1, rbf.Values[3, 3]);

            var nearest = empty();
            // Only cell (0, 0), centre (5, 5), lies in the triangle. Its nearest sample is (0, 0),
            // about 7.07 away against 8.60 for (12, 0), so it gets plane(0, 0) = 1, while (1, 1)
            // stays -1.
            GridDataFactory.FillGridDataByNearest(nearest, points, new GeometryCollection(new IGeometry[] { new Polygon(new LinearRing(new[] { new Coordinate(0, 0), new Coordinate(9, 0), new Coordinate(9, 9), new Coordinate(0, 0) })) }));
            Assert.Equal(plane(0, 0), nearest.Values[0, 0]);
            Assert.Equal(-1, nearest.Values[1, 1]);

            var average = empty();
            GridDataFactory.FillGridDataByAverage(average, new[] { new Coordinate(1, 1, 4), new Coordinate(9, 2, 6), new Coordinate(15, 1, 7) }, -55);
            // (1, 1, 4) and (9, 2, 6) fall in cell (0, 0) and average to 5, and (15, 1, 7) alone
            // fills (0, 1). Cell (1, 0) has no sample, so it gets -55.
            Assert.Equal(new[] { 5.0, 7, -55 }, new[] { average.Values[0, 0], average.Values[0, 1], average.Values[1, 0] });

            // Cells outside the triangles are extrapolated by inverse distance instead of keeping the marker.
            var corner = empty();
            GridDataFactory.FillGridDataByTriangulation(corner, points.Where(c => c.X + c.Y <= 45).ToList(), -99, double.NaN, null, true);
            // The only value left at -1 or at -55 and below is the unmapped (3, 3): no cell kept
            // the -99 marker.
            Assert.Equal(new[] { -1.0 }, corner.Values.Cast<double>().Where(v => v <= -55 || v == -1));
        }

        [Fact]
        public void ReinterpolationAndClippingKeepTheField()
        {
            var original = Grid(4, 4, (i, j) => 10 * i + j);
            var finer = CalviNor.Shared.Domain.Grid.BuildConstantGrid(10, 10, 0, 5, 5, 4, 4, 5, null);

            var reinterpolated = GridDataHandler.ReinterpolateToNewGrid(original, finer, (int)GridDataFactory.GridInterpolationMethods.Triangulation);
            var clipped = GridDataHandler.ClipGridData(original, 1, 2, 1, 3);

            foreach (var p in reinterpolated.MappedGridDataPoints)
                Assert.Equal(p.CenterPoint.Y - 5 + (p.CenterPoint.X - 5) / 10, p.Value, 6);
            Assert.Equal(16, reinterpolated.MappedGridDataPoints.Count);
            // Rows 1 to 2 and columns 1 to 3, both inclusive, give 11, 12, 13 and 21, 22, 23.
            Assert.Equal(new[] { 11.0, 12, 13, 21, 22, 23 }, clipped.Values.Cast<double>());
        }

        [Fact]
        public void DrainageDirectionFlowAccumulationAndDepressions()
        {
            // A bowl: the border falls outward, the centre cell is a pit.
            var dtm = Grid(5, 5, (i, j) => i == 2 && j == 2 ? 1 : i == 0 || j == 0 || i == 4 || j == 4 ? 4 : 5);

            var direction = GridDataHandler.CalculateDrainageDirection(dtm);
            // Accumulation is computed from the direction grid, not from the DTM, so it needs the
            // previous step's result.
            var accumulation = GridDataHandler.CalculateFlowAccumulation(direction);

            Assert.Equal(GridDataHandler.NODRAINAGE_, direction.Values[2, 2]);
            // From (3, 3) the steepest drop is from 5 to the pit's 1 at (2, 2), one row and one
            // column lower, which is SW.
            Assert.Equal(GridDataHandler.SW_, direction.Values[3, 3]);
            // The eight cells around the pit all drain into it, while (1, 1) receives from none.
            Assert.Equal(8, accumulation.Values[2, 2]);
            Assert.Equal(0, accumulation.Values[1, 1]);

            var depression = GridDataHandler.FindDepressions(dtm, direction).Single();
            Assert.Equal(new GridPoint(dtm.Grid, 2, 2), depression.CenterPoint);
            Assert.True(depression.ExitsToOutside);

            Assert.Equal(new GridPoint(dtm.Grid, 0, 0), depression.ExitPoint);

            // The pit is raised to its exit, the cell on the way by at least the minimum slope.
            GridDataHandler.RaiseDepression(dtm, depression, 0.01);
            // The pit is raised to its exit's 4. (1, 1) becomes 5 plus 0.01 × 10√2 ≈ 0.141, the
            // minimum slope over one diagonal step.
            Assert.Equal(new[] { 4, 5 + 0.1 * Math.Sqrt(2) }, new[] { dtm.Values[2, 2], dtm.Values[1, 1] });
        }

        [Fact]
        public void DepressionOfADrainageSinkHoldsTheCellsDrainingToIt()
        {
            // The bowl above: its pit and the eight cells around it, the border draining out.
            var dtm = Grid(5, 5, (i, j) => i == 2 && j == 2 ? 1 : i == 0 || j == 0 || i == 4 || j == 4 ? 4 : 5);

            // The pit and its ring of eight cells make the 9 points.
            var depression = GridDataHandler.FindDepressions2(dtm, GridDataHandler.CalculateDrainageDirection(dtm)).Single();

            Assert.Equal(new GridPoint(dtm.Grid, 2, 2), depression.CenterPoint);
            Assert.Equal(9, depression.NumberPoints);
        }

        [Fact]
        public void DepressionsOfNeighbouringSinksAreJoinedOnEverySearch()
        {
            // Pits at (2, 2) and (2, 4) in a bowl of 5 x 7 cells, the cell between them draining to the lower one.
            var dtm = Grid(5, 7, (i, j) => i == 2 && j == 2 ? 1 : i == 2 && j == 4 ? 2 : i == 0 || j == 0 || i == 4 || j == 6 ? 4 : 5);
            // Rows 1 to 3 by columns 1 to 5 give the 15 points of the one joined depression, which
            // is centred on the lower pit (2, 2).
            var direction = GridDataHandler.CalculateDrainageDirection(dtm);

            // The second search numbers its depressions again from 1.
            for (int search = 0; search < 2; search++)
            {
                var depression = GridDataHandler.FindDepressions2(dtm, direction).Single();
                Assert.Equal(new GridPoint(dtm.Grid, 2, 2), depression.CenterPoint);
                Assert.Equal(15, depression.NumberPoints);
            }
        }

        [Fact]
        public void SlopeSoilDepthAndWaterTable()
        {
            var dtm = Grid(3, 3, (i, j) => 10 * i);

            var slope = GridDataHandler.BuildCellSlopeFromDTM(dtm);
            var depth = GridDataHandler.BuildSoilDepthFromSlope(slope, 1, 3, Math.Sqrt(2));
            var bottom = GridDataHandler.BuildBottomFromTopAndDepth(dtm, depth);

            Assert.Equal(1 / Math.Sqrt(2), slope.Values[1, 1], 9);
            Assert.Equal(2, depth.Values[0, 2]);
            // Bottom is top minus depth: 20 − 2 = 18 at (2, 1).
            Assert.Equal(18, bottom.Values[2, 1]);
            // 9 is the top value 10 less half of a depth of 2.
            Assert.Equal(9, GridDataHandler.BuildInitialWaterTableFromTopAndDepth(dtm, depth, 0.5).Values[1, 1]);
        }
    }
}
