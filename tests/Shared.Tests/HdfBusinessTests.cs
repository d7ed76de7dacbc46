/*
 * Tests the HDF5 results handler end to end. A helper writes small grid results whose values
 * follow known linear rules. Each test then runs one HDFFileHandler operation on them: series at a
 * point or summed, re-gridding by triangulation, refining to a nested grid, or a vertical section
 * along a line. The output is reopened with LoadGridBasedHDFFile and compared with numbers worked
 * out by hand. 3D inputs carry a VerticalZ field of layer faces at 10, 5 and 0 m. The last test
 * builds NetCDF inputs through direct calls into the native netCDF C library to check the MyOcean
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using Xunit;

namespace Shared.Tests
{
    /// <summary>HDF5 results (HDFFileHandler): writing, reading, re-gridding, vertical cuts and the NetCDF converters.</summary>
    public class HdfBusinessTests
    {
        /// <summary>
        /// Shared by every long-running call below; it has no ProgressChanged handler, so its
        /// reports go nowhere.
        /// </summary>
        static readonly IProgress<Tuple<int, string>> progress = new Progress<Tuple<int, string>>();
        /// <summary>
        /// Start instant of all written results; WriteLevels stamps its second level one hour
        /// later, so readers expect t0 and t0 + 1 h.
        /// </summary>
        static readonly DateTime t0 = new DateTime(2020, 1, 1);

        /// <summary>Two instants of value 10 i + j (+ 100 in the second) on 2 x 3 cells of 10 m.</summary>
        static string WriteLevels()
        {
            // Origin (0, 0), 10 m cells, 3 columns by 2 rows, so cell centres fall at x = 5, 15,
            // 25 and y = 5, 15.
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 3, 2, 5, null);
            // Level n holds 10 i + j + 100 n, so row 1, column 1 reads 11 in the first level and
            // 111 in the second.
            var levels = Enumerable.Range(0, 2).Select(n => GridBusinessTests.Grid(2, 3, (i, j) => 10 * i + j + 100 * n)).ToList();
            // Every level takes the shared grid and an instant of t0 plus its position in the
            // list, in hours.
            levels.ForEach(g => { g.Grid = grid; g.Instant = t0.AddHours(levels.IndexOf(g)); });
            var file = FileTests.Temp(".hdf5");
            HDFFileHandler.WriteGridBasedHDFFile(file, new Parameter("water level"), levels, levels[0]);
            return file;
        }

        [Fact]
        public void GridResultsFileRoundTripAndSeriesAtAPoint()
        {
            var file = WriteLevels();

            Assert.True(HDFFileHandler.IsValidMohidHDFFile(file));
            Assert.Equal(new[] { "Results" }, HDFFileHandler.GetRootGroups(file));
            // Point (15, 15) lies in row 1, column 1 of the 10 m grid, so the series reads 10 * 1
            // + 1 = 11 at t0 and 111 an hour later.
            var series = HDFFileHandler.GetTimeSeriesFromHDFFile(file, new Point(15, 15)).Single();
            Assert.Equal("water level", series.Parameter.Name);
            Assert.Equal(new[] { t0, t0.AddHours(1) }, series.Values.Select(v => v.Instant));
            Assert.Equal(new[] { 11.0, 111 }, series.Values.Select(v => v.Value));
            // The results group is opened as /Results; for the first instant the summed series
            // gives 36, the total of the six cells 0 + 1 + 2 + 10 + 11 + 12.
            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(file, "/Results", false))
                Assert.Equal(new[] { 36.0, 100 }, HDFFileHandler.GetSumTimeSeriesFromHDFFile(hdf, series.Parameter, 1, 1, 0, null, 100).Values.Select(v => v.Value));
            // A temporary path the handler never wrote to fails the check instead of throwing.
            Assert.False(HDFFileHandler.IsValidMohidHDFFile(FileTests.Temp(".hdf5")));
        }

        [Fact]
        public void ResultsAreInterpolatedToANewGrid()
        {
            // Target of 4 rows by 6 columns of 5 m over the same 30 x 20 m extent, so its centres
            // fall at 2.5, 7.5 ... 27.5 in x and 2.5 ... 17.5 in y.
            var destination = GridBusinessTests.Grid(4, 6, (i, j) => 0);
            destination.Grid = Grid.BuildConstantGrid(0, 0, 0, 5, 5, 6, 4, 5, null);
            var output = FileTests.Temp(".hdf5");

            HDFFileHandler.InterpolateHDFFileToNewGrid(WriteLevels(), destination, output, GridDataFactory.GridInterpolationMethods.Triangulation, progress, CancellationToken.None, null, false);

            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", false))
            {
                var last = hdf.GetGridData(hdf.HDFDataSets.Last().FullDataSetPath, "WaterPoints2D");
                Assert.Equal(t0.AddHours(1), last.Instant);
                // Only target centres strictly inside the hull of the source centres (x 5 to 25, y
                // 5 to 15) are checked: x 7.5, 12.5, 17.5, 22.5 times y 7.5, 12.5 gives 8 points.
                var inside = last.MappedGridDataPoints.Where(p => p.CenterPoint.X > 5 && p.CenterPoint.X < 25 && p.CenterPoint.Y > 5 && p.CenterPoint.Y < 15).ToList();
                Assert.Equal(8, inside.Count);
                // Source values are linear in position, 100 + (y - 5) + (x - 5) / 10, since row i
                // sits at y = 5 + 10 i and column j at x = 5 + 10 j. Interpolation over triangles
                // reproduces a linear field exactly, so (12.5, 7.5) must read 100 + 2.5 + 0.75 =
                // 103.25.
                foreach (var p in inside)
                    Assert.Equal(100 + p.CenterPoint.Y - 5 + (p.CenterPoint.X - 5) / 10, p.Value, 6);
            }
        }

        [Fact]
        public void ResultsOfTwoLayersAreRefinedToANestedGrid()
        {
            // Salinity 33 in the bottom layer and 31 in the top one; the layer faces at 10, 5 and 0 m.
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 4, 3, 5, null);
            var salinity = new GridData3D(grid, 2) { Instant = t0 };
            var verticalZ = new GridData3D(grid, 3);
            for (int i = 0; i < 3; i++) for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 2; k++) { salinity.Values[i, j, k] = 33 - 2 * k; salinity.Mapping[i, j, k] = true; }
                    for (int k = 0; k < 3; k++) verticalZ.Values[i, j, k] = 10 - 5 * k;
                }
            var results = new Dictionary<Parameter, IList<GridData3D>>();
            results.Add(new Parameter("salinity"), new[] { salinity });
            var file = FileTests.Temp(".hdf5");
            HDFFileHandler.WriteGridBasedHDFFile(file, new Dictionary<Parameter, IList<GridData>>(), results, GridBusinessTests.Grid(3, 4, (i, j) => 10), new[] { verticalZ });
            var output = FileTests.Temp(".hdf5");

            // Each source layer is uniform, so refining leaves any nested cell at 33 in the bottom
            // layer and 31 in the top one, as checked at row 1, column 2.
            HDFFileHandler.RefineHDFFileInNewNestedGrid(file, grid, 1, 0, 1, output, progress, CancellationToken.None);

            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", false))
            {
                var refined = hdf.GetGridData3D(hdf.HDFDataSets.Single(d => d.Parameter.Name == "salinity").FullDataSetPath, "WaterPoints3D");
                Assert.Equal(new[] { 33.0, 31 }, new[] { refined.Values[1, 2, 0], refined.Values[1, 2, 1] });
            }
        }

        [Fact]
        public void VerticalCutAlongALine()
        {
            // Depths from 10 m (bottom face) to 0 (surface) in two layers; salinity grows with depth, the current is uniform.
            var grid = Grid.BuildConstantGrid(0, 0, 0, 10, 10, 4, 3, 5, null);
            Func<Func<int, double>, GridData3D> field = f =>
            {
                var g = new GridData3D(grid, 2) { Instant = t0 };
                for (int i = 0; i < 3; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 2; k++) { g.Values[i, j, k] = f(k); g.Mapping[i, j, k] = true; }
                return g;
            };
            // Faces at 10, 5 and 0 m put the layer centres at 7.5 m (k = 0) and 2.5 m (k = 1).
            var verticalZ = new GridData3D(grid, 3);
            for (int i = 0; i < 3; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 3; k++) verticalZ.Values[i, j, k] = 10 - 5 * k;
            var results = new Dictionary<Parameter, IList<GridData3D>>();
            // 7.5 - 5 k is the depth of layer k's centre, so salinity is 30 + depth / 2.5: 33 at
            // 7.5 m and 31 at 2.5 m.
            results.Add(new Parameter("salinity"), new[] { field(k => 30 + (7.5 - 5 * k) / 2.5) });
            results.Add(new Parameter("velocity U"), new[] { field(k => 1) });
            results.Add(new Parameter("velocity V"), new[] { field(k => 2) });
            results.Add(new Parameter("velocity W"), new[] { field(k => 0.5) });
            var file = FileTests.Temp(".hdf5");
            HDFFileHandler.WriteGridBasedHDFFile(file, new Dictionary<Parameter, IList<GridData>>(), results, GridBusinessTests.Grid(3, 4, (i, j) => 10), new[] { verticalZ });
            var line = new LineString(new[] { new Coordinate(5, 15), new Coordinate(35, 15) });

            double top, bottom;
            HDFFileHandler.GetLineTopAndBottomValues(file, false, line, 1, out top, out bottom);
            Assert.Equal(new[] { 0.0, 10 }, new[] { top, bottom });

            // MinZ takes the negated bottom, so the section's vertical axis runs from -10 up to 0
            // and Y is minus the depth; that span is split into 4 layers.
            var config = new VerticalCutConfiguration { Inverted = true, MinZ = -bottom, MaxZ = top, nLayers = 4 };
            var output = FileTests.Temp(".hdf5");
            HDFFileHandler.CreateVerticalFile(output, config, file, "salinity", file, "velocity", line, progress, CancellationToken.None);

            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", false))
            {
                Func<string, GridData> section = name => hdf.GetGridData(hdf.HDFDataSets.Single(d => d.Parameter.Name == name).FullDataSetPath, "WaterPoints2D");
                Assert.Equal(new[] { 3, 4 }, new[] { hdf.Grid.JUB, hdf.Grid.IUB });
                Assert.Equal(t0, hdf.StartInstant);
                // With Y as minus the depth, 30 - Y / 2.5 is the same law as the input; for
                // example Y = -5 gives 32.
                foreach (var p in section("salinity").MappedGridDataPoints)
                    Assert.Equal(30 - p.CenterPoint.Y / 2.5, p.Value, 6);
                Assert.All(section("velocity U").MappedGridDataPoints, p => Assert.Equal(1, p.Value, 6));
                // The line runs along x, so the along-line component is U = 1. The section's V
                // carries the vertical W of 0.5, not the input V of 2.
                Assert.All(section("velocity V").MappedGridDataPoints, p => Assert.Equal(0.5, p.Value, 6));
            }
        }

        #region NetCDF files made for the converters
        const string NetCdf = "libnetcdf.so.19";
        [DllImport(NetCdf)] static extern int nc_create(string path, int mode, out int ncid);
        [DllImport(NetCdf)] static extern int nc_def_dim(int ncid, string name, UIntPtr length, out int dimid);
        [DllImport(NetCdf)] static extern int nc_def_var(int ncid, string name, int type, int ndims, int[] dimids, out int varid);
        [DllImport(NetCdf)] static extern int nc_put_att_text(int ncid, int varid, string name, UIntPtr length, string text);
        [DllImport(NetCdf)] static extern int nc_put_att_double(int ncid, int varid, string name, int type, UIntPtr length, double[] values);
        [DllImport(NetCdf)] static extern int nc_enddef(int ncid);
        [DllImport(NetCdf)] static extern int nc_put_var_double(int ncid, int varid, double[] values);
        [DllImport(NetCdf)] static extern int nc_close(int ncid);

        /// <summary>A NetCDF file of double variables: name -> (dimension names, values, text and number attributes).</summary>
        static string WriteNetCdf(IDictionary<string, int> dimensions, params Tuple<string, string[], double[], IDictionary<string, object>>[] variables)
        {
            var file = FileTests.Temp(".nc");
            int ncid, id;
            // Mode 0 is NC_CLOBBER, a classic-format file that replaces any existing one; ncid
            // names it in every later call.
            nc_create(file, 0, out ncid);
            var dims = dimensions.ToDictionary(d => d.Key, d => { nc_def_dim(ncid, d.Key, (UIntPtr)d.Value, out id); return id; });
            var ids = new List<int>();
            foreach (var v in variables)
            {
                // Type 6 is NC_DOUBLE; dimension names become ids in the order given, which fixes
                // the layout of the flat values array, last dimension fastest.
                nc_def_var(ncid, v.Item1, 6, v.Item2.Length, v.Item2.Select(d => dims[d]).ToArray(), out id);
                ids.Add(id);
                // Strings become text attributes of their own length; any other value must be a
                // boxed double, since it is unboxed to double for a one-element NC_DOUBLE
                // attribute.
                foreach (var a in v.Item4)
                    if (a.Value is string) nc_put_att_text(ncid, id, a.Key, (UIntPtr)((string)a.Value).Length, (string)a.Value);
                    else nc_put_att_double(ncid, id, a.Key, 6, (UIntPtr)1, new[] { (double)a.Value });
            }
            // Leaves define mode; variable data can only be written after this, hence definitions
            // and writes run in two passes.
            nc_enddef(ncid);
            for (int n = 0; n < ids.Count; n++)
                nc_put_var_double(ncid, ids[n], variables[n].Item3);
            Assert.Equal(0, nc_close(ncid));
            return file;
        }
        #endregion

        [Fact]
        public void MyOceanNetCdfIsConvertedToHdf5()
        {
            var none = new Dictionary<string, object>();
            // ssh is laid out time, latitude, longitude, so its last six raw values belong to the
            // second instant: latitude 40 first, then 41, each with longitudes -9, -8, -7.
            var nc = WriteNetCdf(new Dictionary<string, int> { { "time_counter", 2 }, { "latitude", 2 }, { "longitude", 3 } },
                Tuple.Create("time_counter", new[] { "time_counter" }, new[] { 0.0, 6 }, (IDictionary<string, object>)new Dictionary<string, object> { { "units", "hours since 2020-01-01 00:00:00" } }),
                Tuple.Create("latitude", new[] { "latitude" }, new[] { 40.0, 41 }, (IDictionary<string, object>)none),
                Tuple.Create("longitude", new[] { "longitude" }, new[] { -9.0, -8, -7 }, (IDictionary<string, object>)none),
                Tuple.Create("ssh", new[] { "time_counter", "latitude", "longitude" }, new[] { 0.0, 1, 2, 3, 4, -999, 10, 11, 12, 13, 14, -999 },
                    (IDictionary<string, object>)new Dictionary<string, object> { { "add_offset", 1.0 }, { "scale_factor", 0.5 }, { "units", "m" }, { "_FillValue", -999.0 } }));
            var output = FileTests.Temp(".hdf5");
            string error = null;

            HDFFileHandler.ConvertMyOceanToHDF5(new Dictionary<string, string> { { "ssh", nc } }, output, progress, CancellationToken.None, ref error);

            Assert.Equal("", error);
            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", true))
            {
                Assert.Equal(new[] { t0, t0.AddHours(6) }, hdf.Instants);
                var second = hdf.GetGridData(hdf.HDFDataSets.Single(d => d.DataSetInstant == t0.AddHours(6)).FullDataSetPath, "WaterPoints3D");
                // Stored values are raw times scale_factor plus add_offset: 10 * 0.5 + 1 = 6 up to
                // 14 * 0.5 + 1 = 8. The fill value -999 becomes -9.9e15 and its cell is unmapped.
                Assert.Equal(new[] { 6, 6.5, 7, 7.5, 8, -9.9e15 }, second.Values.Cast<double>());
                Assert.Equal(new[] { true, true, true, true, true, false }, second.Mapping.Cast<bool>());
                // Row 1, column 2 is the second latitude and the third longitude, so its centre is
                // (-7, 41).
                Assert.Equal(new Coordinate(-7, 41), hdf.Grid.GetCenter(1, 2));
            }

            // The same field stored north to south and east to west lands on the same cells.
            nc = WriteNetCdf(new Dictionary<string, int> { { "time_counter", 2 }, { "latitude", 2 }, { "longitude", 3 } },
                Tuple.Create("time_counter", new[] { "time_counter" }, new[] { 0.0, 6 }, (IDictionary<string, object>)new Dictionary<string, object> { { "units", "hours since 2020-01-01 00:00:00" } }),
                Tuple.Create("latitude", new[] { "latitude" }, new[] { 41.0, 40 }, (IDictionary<string, object>)none),
                Tuple.Create("longitude", new[] { "longitude" }, new[] { -7.0, -8, -9 }, (IDictionary<string, object>)none),
                Tuple.Create("ssh", new[] { "time_counter", "latitude", "longitude" }, new[] { -999.0, 4, 3, 2, 1, 0, -999, 14, 13, 12, 11, 10 },
                    (IDictionary<string, object>)new Dictionary<string, object> { { "add_offset", 1.0 }, { "scale_factor", 0.5 }, { "units", "m" }, { "_FillValue", -999.0 } }));
            // In the reversed file -999 still sits at (-7, 41) and 10 at (-9, 40). Equal arrays
            // show the converter puts rows south to north and columns west to east, whatever the
            // storage order.
            HDFFileHandler.ConvertMyOceanToHDF5(new Dictionary<string, string> { { "ssh", nc } }, output = FileTests.Temp(".hdf5"), progress, CancellationToken.None, ref error);
            using (var hdf = HDFFileHandler.LoadGridBasedHDFFile(output, "/Results", true))
                Assert.Equal(new[] { 6, 6.5, 7, 7.5, 8, -9.9e15 }, hdf.GetGridData(hdf.HDFDataSets.Last().FullDataSetPath, "WaterPoints3D").Values.Cast<double>());
        }
    }
}
