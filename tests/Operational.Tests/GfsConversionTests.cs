/*
 * Checks that GfsDownloadHandler.ConvertGfsFileToHDF turns a cycle folder of GRIB2 forecast files
 * into one HDF5 file by way of a wgrib2 executable. The test first writes two synthetic GRIB2
 * files through a Python script that uses ecCodes. It converts them with the stub tool and reads
 * the result back to check the instants, the temperature in Celsius and the humidity as a
 * fraction. It then swaps in a tool that outputs nothing and checks that the conversion fails
 * without leaving a file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using MOHID.Operational.Business.GFS;
using Xunit;

namespace Operational.Tests
{
    /// <summary>
    /// Joins the collection that shares DatabaseFixture, so the test gets its temporary data
    /// folders from DatabaseFixture.Temp.
    /// </summary>
    [Collection("Operational database")]
    public class GfsConversionTests
    {
        /// <summary>
        /// A 0.5 degree GFS file written with ecCodes (python3-eccodes): 2 m temperature 10 K warmer north of the equator
        /// plus the hour, and the other fields of the conversion constant.
        /// </summary>
        static void Grib(string file, int hour)
        {
            // Each entry of fields is a (discipline, category, number) triple, a fixed-surface
            // type, the first surface value, a flag that adds a second surface, and a 361 x 720
            // value array. The hour goes both into the temperature values and into forecastTime,
            // so each file carries its own forecast step.
            string script = string.Join("\n",
                "import eccodes, numpy",
                "lat = numpy.linspace(90, -90, 361)[:, None] + numpy.zeros((1, 720))",
                "fields = [((0,0,0), 103, 2, 0, 273.15 + " + hour + " + 10 * (lat > 0)), ((0,2,2), 103, 10, 0, 3 + 0 * lat), ((0,2,3), 103, 10, 0, 4 + 0 * lat),",
                "          ((0,1,1), 103, 2, 0, 80 + 0 * lat), ((2,0,192), 106, 0, 1, 0.3 + 0 * lat), ((0,6,1), 244, 0, 0, 50 + 0 * lat), ((0,4,192), 1, 0, 0, 200 + 0 * lat)]",
                "with open(r'" + file + "', 'wb') as f:",
                "    for (d, c, n), level, first, second, values in fields:",
                "        g = eccodes.codes_grib_new_from_samples('GRIB2')",
                "        for k, v in [('centre', 7), ('Ni', 720), ('Nj', 361), ('latitudeOfFirstGridPointInDegrees', 90), ('longitudeOfFirstGridPointInDegrees', 0),",
                "                     ('latitudeOfLastGridPointInDegrees', -90), ('longitudeOfLastGridPointInDegrees', 359.5), ('iDirectionIncrementInDegrees', 0.5),",
                "                     ('jDirectionIncrementInDegrees', 0.5), ('discipline', d), ('parameterCategory', c), ('parameterNumber', n),",
                "                     ('typeOfFirstFixedSurface', level), ('scaledValueOfFirstFixedSurface', first), ('forecastTime', " + hour + ")]:",
                "            eccodes.codes_set(g, k, v)",
                "        if second: [eccodes.codes_set(g, k, v) for k, v in [('typeOfSecondFixedSurface', level), ('scaledValueOfSecondFixedSurface', 1), ('scaleFactorOfSecondFixedSurface', 1)]]",
                "        eccodes.codes_set_values(g, values.ravel())",
                "        eccodes.codes_write(g, f)");
            // The script is written next to its target file, run with the system python3, and
            // deleted once the process exits.
            File.WriteAllText(file + ".py", script);
            // The exit code is not read, so a failed script only shows up in the assertions on the
            // converted HDF file.
            using (Process python = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + file + ".py\"") { UseShellExecute = false }))
                python.WaitForExit();
            File.Delete(file + ".py");
        }

        [Fact]
        public void GfsFilesAreConvertedThroughTheWgribToolIntoTheHdfFileOfTheirCycle()
        {
            // The folder name 2025010106 is the cycle (yyyyMMddHH). The converted instants below
            // are counted from it.
            string folder = Directory.CreateDirectory(Path.Combine(DatabaseFixture.Temp(), "2025010106")).FullName;
            Grib(Path.Combine(folder, "gfs.t06z.pgrb2.0p50.f000"), 0);
            Grib(Path.Combine(folder, "gfs.t06z.pgrb2.0p50.f003"), 3);
            // The status file holds the same marker that a successful download writes into its
            // cycle folder.
            File.WriteAllText(Path.Combine(folder, "Status.log"), "STATUS : OK");
            string hdf = Path.Combine(DatabaseFixture.Temp(), "GFS_2025010106.hdf5");
            // The stub wgrib2 is found four directories above the test binaries, under
            // stubs/wgrib2.
            string wgrib2 = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "wgrib2", "wgrib2"));

            // An empty string is the success result; a failure returns a message instead.
            Assert.Equal("", GfsDownloadHandler.ConvertGfsFileToHDF(folder, hdf, wgrib2, false));

            using (GridBasedHDFFile file = HDFFileHandler.LoadGridBasedHDFFile(hdf, "/Results", true))
            {
                // Forecast steps 0 and 3 of the 06 cycle give 06:00 and 09:00.
                Assert.Equal(new[] { new DateTime(2025, 1, 1, 6, 0, 0), new DateTime(2025, 1, 1, 9, 0, 0) }, file.Instants);
                // Last picks the temperature data set of the hour-3 file. Its values are 273.15 +
                // 3 K in the south and 10 K more in the north, which gives 3 and 13 after
                // conversion to Celsius.
                HDFDataSet temperature = file.GetDataSetByParameter(new Parameter("air temperature")).Last();
                double[,] celsius = file.GetGridData(temperature.FullDataSetPath, file.MappingElements[0]).Values;
                // Rows run south to north: the southern hemisphere has 3 degrees at the third hour, the northern 13.
                Assert.Equal(new[] { 3.0, 13.0 }, new[] { celsius[10, 0], celsius[350, 0] }.Select(v => Math.Round(v, 3)));
                HDFDataSet humidity = file.GetDataSetByParameter(new Parameter("relative humidity")).First();
                // The humidity written as 80 is read back as 0.8, so the conversion stores it as a
                // fraction.
                Assert.Equal(0.8, file.GetGridData(humidity.FullDataSetPath, file.MappingElements[0]).Values[100, 100], 3);
            }

            // A tool that writes no values fails the conversion instead of storing empty grids.
            string failed = Path.Combine(DatabaseFixture.Temp(), "GFS_failed.hdf5");
            // /bin/true exits at once without writing anything, which forces the error path.
            Assert.Equal("Error while converting GFS file", GfsDownloadHandler.ConvertGfsFileToHDF(folder, failed, "/bin/true", false));
            Assert.False(File.Exists(failed));
        }
    }
}
