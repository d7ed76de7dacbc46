/*
 * Writes a small grid file with HDFWriter and reads it back with HDFReader. It then builds a
 * NetCDF file by running ncgen on a text description and reads axes, attributes and values through
 * NetCDFReader. The assembly attribute turns off parallel runs for every test class in this
 * assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalviNor.Utils;
using CalviNor.Utils.NetCDF;
using Xunit;

// The HDF5 library is not thread-safe: the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utils.Tests
{
    public class HdfNetCdfTests
    {
        [Fact]
        public void GridFileWrittenByHDFWriterIsReadBackByHDFReader()
        {
            string file = Path.GetTempFileName();
            var instant = new DateTime(2021, 5, 3, 12, 0, 30);
            using (var writer = new HDFWriter(file))
            {
                writer.CreateGroup("/", "Grid");
                writer.CreateGroup("/", "Time");
                writer.CreateGroup("/Grid", "Sub");
                // Creating Grid a second time must not stop the later writes into it.
                writer.CreateGroup("/", "Grid");
                writer.WriteDataSet("Grid", "Longitude", new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });
                writer.WriteDataSet("Grid", "WaterPoints2D", new bool[,] { { true, false }, { false, true } });
                // This int array has four entries in its last dimension, the count
                // GetMappingElements later reports as layers.
                writer.WriteDataSet("Grid", "WaterPoints3D", new int[2, 2, 4]);
                // Group paths are given with or without a leading slash, both here and in the
                // reader.
                writer.WriteDataSet("/Grid/Sub", "ID", new[] { 7, 8 });
                // The instant is stored as the float array from FloatFromTime, seconds included.
                writer.WriteDataSet("Time", "Time_00001", TimeFunctions.FloatFromTime(instant));
                writer.Close();
            }

            using (var reader = new HDFReader(file))
            {
                Assert.Equal(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, reader.ReadDataSet2D_D("Grid/Longitude"));
                Assert.Equal(new[] { 7, 8 }, reader.ReadDataSet1D_I("/Grid/Sub/ID"));
                Assert.True(reader.CheckIfGroupExists("/Grid/Sub"));
                // The existence checks tell groups from datasets: a group path is not a dataset,
                // and a path that is absent gives false rather than an exception.
                Assert.False(reader.CheckIfDataSetExists("/Grid/Sub"));
                Assert.False(reader.CheckIfDataSetExists("Reaches/Active"));

                bool is3D;
                int layers;
                // Only WaterPoints2D is returned in the list, while the out arguments report the
                // 3D mask and its layer count.
                Assert.Equal(new[] { "WaterPoints2D" }, reader.GetMappingElements(out is3D, out layers));
                Assert.True(is3D);
                Assert.Equal(4, layers);

                // ReadDataSet1D_D returns doubles, so each one is cast back to float before
                // MohidToDotNetTime rebuilds the exact instant.
                Assert.Equal(instant, TimeFunctions.MohidToDotNetTime(reader.ReadDataSet1D_D("/Time/Time_00001").Select(v => (float)v).ToArray()));
            }
            File.Delete(file);
        }

        [Fact]
        public void NetCDFReaderReadsAxesAttributesAndValuesInFileOrder()
        {
            string cdl = Path.GetTempFileName(), nc = cdl + ".nc";
            File.WriteAllText(cdl, "netcdf t { dimensions: lat = 2 ; lon = 3 ;\n variables: double lat(lat) ; double lon(lon) ;\n"
                + " short sst(lat, lon) ; sst:units = \"degK\" ; sst:scale_factor = 0.5f ;\n"
                + " data: lat = 10, 20 ; lon = 1, 2, 3 ; sst = 1, 2, 3, 4, 5, 6 ; }");
            // WaitForExit keeps the reader from opening the .nc file before ncgen has finished
            // writing it.
            Process.Start(new ProcessStartInfo("ncgen", "-o " + nc + " " + cdl) { UseShellExecute = false }).WaitForExit();

            using (var reader = new NetCDFReader(nc))
            {
                // Only sst is listed: lat and lon are coordinate variables named after their own
                // dimensions.
                Assert.Equal(new[] { "sst" }, reader.GetVariableNames());
                Assert.Equal(new[] { 10.0, 20.0 }, reader.GetVariableVector("lat"));
                Assert.Equal("degK", reader.GetAttribute("sst", "units"));
                // The float attribute comes back boxed as a double, and a missing attribute gives
                // null.
                Assert.Equal(0.5, (double)reader.GetAttribute("sst", "scale_factor"));
                Assert.Null(reader.GetAttribute("sst", "add_offset"));
                reader.SelectArrayIterator("sst");
                // The iterator returns stored values in file order, 1 then 2, without applying the
                // 0.5 scale_factor.
                Assert.Equal(1.0, reader.GetNextValue());
                Assert.Equal(2.0, reader.GetNextValue());
            }
            File.Delete(cdl);
            File.Delete(nc);
        }
    }
}
