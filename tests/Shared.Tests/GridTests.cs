/*
 * Checks that a grid and its values survive being written to a file and read back, that a grid
 * built from cell centres keeps its cell edges, and that a grid-based HDF5 file gives back a 2D
 * layer, the 3D mapping and its start instant. Each test writes a temporary file and then reads it
 * through a new object. Because of that, every assertion checks only what the file itself carries.
 */
using System;
using System.Linq;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using NetTopologySuite.Geometries;
using Xunit;

namespace Shared.Tests
{
    public class GridTests
    {
        [Fact]
        public void GridDataFileRoundTrip()
        {
            // As the assertions below show, the grid starts at (100, 200), its cells are 10 wide
            // and 20 high, and it has 3 columns (JUB) and 2 rows (IUB).
            var grid = Grid.BuildConstantGrid(100, 200, 0, 10, 20, 3, 2, 5, null);
            var gridData = new GridData(grid) { FillValue = -99 };
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                {
                    // The cells take the values 0.5 to 5.5 in row order. Cell (1, 2) is left
                    // unmapped, so its 5.5 must come back as the fill value.
                    gridData.Values[i, j] = i * 3 + j + 0.5;
                    gridData.Mapping[i, j] = !(i == 1 && j == 2);
                }
            var file = FileTests.Temp(".dat");
            gridData.SaveAs(file);

            var read = new GridData(file);

            Assert.True(GridData.IsGridDataFile(file));
            Assert.Equal(new[] { 2, 3 }, new[] { read.Grid.IUB, read.Grid.JUB });
            Assert.Equal(Grid.GridTypes.ConstantSpacing, read.Grid.GridType);
            // The connection arrays hold cell corners, so [2, 3] is the far corner: x = 100 + 3 *
            // 10 = 130 and y = 200 + 2 * 20 = 240.
            Assert.Equal(130, read.Grid.ConnectionX[2, 3]);
            Assert.Equal(240, read.Grid.ConnectionY[2, 3]);
            // The values flatten in row order, and the unmapped last cell reads back as FillValue
            // -99 instead of 5.5.
            Assert.Equal(new[] { 0.5, 1.5, 2.5, 3.5, 4.5, -99 }, read.Values.Cast<double>());
            Assert.Equal("1 2", string.Join(";", read.UndefinedGridDataPoints.Select(p => p.I + " " + p.J)));
            Assert.Equal(5, read.MappedGridDataPoints.Count);
            // The point (115, 210) is the centre of cell (0, 1), so the interpolation returns that
            // cell's own value, 1.5.
            Assert.Equal(1.5, read.GetInterpolatedValue(new Point(115, 210)));
        }

        [Fact]
        public void GridFromCellCentresKeepsItsSpacingThroughAFile()
        {
            // The edges lie halfway between neighbouring centres, and the outer edges mirror them.
            // Centres 5, 15, 35 give edges 0, 10, 25, 45, and centres 1, 3 give edges 0, 2, 4.
            var grid = Grid.BuildFromCenterCoordinates(new[] { 5.0, 15, 35 }, new[] { 1.0, 3 }, 4);
            var file = FileTests.Temp(".dat");
            new GridData(grid).SaveAs(file);

            var read = new GridData(file).Grid;

            Assert.Equal(Grid.GridTypes.FromVector, read.GridType);
            Assert.Equal(new[] { 0.0, 10, 25, 45 }, Enumerable.Range(0, 4).Select(j => read.ConnectionX[0, j]));
            Assert.Equal(new[] { 0.0, 2, 4 }, Enumerable.Range(0, 3).Select(i => read.ConnectionY[i, 0]));
            Assert.True(read.GeographicCoordinates);
            // x = 30 falls between the edges 25 and 45, which is column 2, and y = 3 falls between
            // 2 and 4, which is row 1.
            Assert.Equal(new GridPoint(read, 1, 2), read.GetGridPoint(new Point(30, 3)));
        }

        [Fact]
        public void GridBasedHDFFileReadsLayersMappingAndInstants()
        {
            var file = FileTests.Temp(".hdf5");
            var grid = Grid.BuildConstantGrid(0, 0, 0, 1, 1, 2, 1, 5, null);
            using (var writer = new HDFWriter(file))
            {
                writer.CreateGroup("/", "Grid");
                writer.CreateGroup("/", "Time");
                writer.CreateGroup("/", "Results");
                writer.CreateGroup("/Results", "temperature");
                writer.WriteDataSet("Grid", "ConnectionX", grid.ConnectionX);
                writer.WriteDataSet("Grid", "ConnectionY", grid.ConnectionY);
                // The arrays are indexed [i, j, k]. Cell (0, 1) is unmapped in layer 0 and mapped
                // in layer 1.
                writer.WriteDataSet("Grid", "WaterPoints3D", new[, ,] { { { 1, 1 }, { 0, 1 } } });
                // The values are 10 and 11 for cell (0, 0) and 20 and 21 for cell (0, 1), the last
                // index being the layer.
                writer.WriteDataSet("/Results/temperature", "temperature_00001", new[, ,] { { { 10.0, 11 }, { 20, 21 } } });
                writer.WriteDataSet("Time", "Time_00001", TimeFunctions.FloatFromTime(new DateTime(2020, 6, 1, 12, 0, 0)));
            }

            using (var hdf = new GridBasedHDFFile { Path = file, Grid = grid })
            {
                hdf.AddHDFDataSet(new HDFDataSet(new Parameter("temperature"), "temperature_00001", "/Results/temperature", 1, 3));
                hdf.MappingElements = new[] { "WaterPoints2D" };

                // Layer 2 is the upper of the two layers, so it picks 11 and 21. Both cells are
                // mapped in that layer.
                var top = hdf.GetGridData("/Results/temperature/temperature_00001", hdf.MappingElements3D[0], 2);
                var all = hdf.GetGridData3D("/Results/temperature/temperature_00001", "WaterPoints3D");

                Assert.Equal(new[] { 11.0, 21 }, top.Values.Cast<double>());
                Assert.Equal(new[] { true, true }, top.Mapping.Cast<bool>());
                Assert.Equal(new[] { true, true, false, true }, all.Mapping.Cast<bool>());
                Assert.Equal(2, all.KUB);
                // The start instant is read back from the Time_00001 value written above.
                Assert.Equal(new DateTime(2020, 6, 1, 12, 0, 0), hdf.StartInstant);
            }
        }
    }
}
