// Stand-in for the WPS/WRF executables and MOHID's WRF converter that 009 WrfRunner starts in its working directory.
// Link build/WrfEngine.exe there under each name 009 calls (ln -s, as WRF's run folder links its programs); it acts by
// the name it is started under and loads the project's assemblies from the folder the link points to:
// - ungrib.exe: reads the dates of namelist.wps (start_date, end_date, interval_seconds) and writes one FILE_<date>
//   per date from the GRIBFILE.AAA, GRIBFILE.AAB... copies in name order (a copy of each);
// - metgrid.exe: writes met_em.d01.<date>.nc for each FILE_<date>;
// - real.exe: checks that the met_em files cover the dates of namelist.input and writes wrfinput_d01 and wrfbdy_d01;
// - wrf.exe: writes wrfout_d01_<start yyyy-MM-dd_HH_mm_ss>, a NetCDF file (made by Debian's ncgen) with Times, XTIME,
//   XLAT, XLONG and T2 every history_interval minutes on the lat/lon grid around ref_lat/ref_lon of namelist.wps
//   (e_we x e_sn points, dx metres); T2 is a constant 288.15 K, nothing is computed;
// - ConvertToHdf5*.exe: reads FILENAME and OUTPUTFILENAME of ConvertToHDF5Action.dat and writes the wrfout's T2 as
//   "air temperature" (degrees Celsius) on its grid into a MOHID HDF5 file.
// Each prints what it did (009 keeps it as <name>.log) and returns 1, writing nothing, on a missing input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.NetCDF;

namespace WrfEngine
{
    internal static class Program
    {
        private const string DateFormat = "yyyy-MM-dd_HH:mm:ss";

        [DllImport("libc")]
        private static extern IntPtr realpath(string path, IntPtr resolved);

        private static int Main()
        {
            string name = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);
            string folder = Path.GetDirectoryName(Marshal.PtrToStringAnsi(realpath(Assembly.GetEntryAssembly().Location, IntPtr.Zero)));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            try
            {
                if (name == "ungrib") Ungrib();
                else if (name == "metgrid") Metgrid();
                else if (name == "real") Real();
                else if (name == "wrf") Wrf();
                else if (name.StartsWith("ConvertToHdf5")) ConvertToHdf5();
                else throw new InvalidOperationException("Unknown program name " + name);
                Console.WriteLine(name + ": SUCCESS COMPLETE");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(name + ": FATAL ERROR: " + ex.Message);
                return 1;
            }
        }

        private static void Ungrib()
        {
            Dictionary<string, string> wps = ReadNamelist("namelist.wps");
            List<DateTime> dates = Dates(Date(wps["start_date"]), Date(wps["end_date"]), TimeSpan.FromSeconds(Number(wps, "interval_seconds", 10800)));
            string[] gribFiles = Directory.GetFiles(".", "GRIBFILE.*").OrderBy(f => f).ToArray();
            if (gribFiles.Length < dates.Count)
                throw new FileNotFoundException(dates.Count + " dates need as many GRIBFILE.* files, found " + gribFiles.Length);
            for (int i = 0; i < dates.Count; i++)
                File.Copy(gribFiles[i], "FILE_" + dates[i].ToString("yyyy-MM-dd_HH"), true);
        }

        private static void Metgrid()
        {
            string[] files = Directory.GetFiles(".", "FILE_*").OrderBy(f => f).ToArray();
            if (files.Length == 0)
                throw new FileNotFoundException("No FILE_* from ungrib");
            foreach (string file in files)
            {
                DateTime date = DateTime.ParseExact(Path.GetFileName(file).Substring(5), "yyyy-MM-dd_HH", CultureInfo.InvariantCulture);
                // The time in the name uses underscores here, where metgrid writes colons
                // (met_em.d01.<yyyy-MM-dd_HH:mm:ss>.nc). The file is also a byte copy of its FILE_
                // input rather than NetCDF.
                File.Copy(file, "met_em.d01." + date.ToString("yyyy-MM-dd_HH_mm_ss") + ".nc", true);
            }
        }

        private static void Real()
        {
            Dictionary<string, string> input = ReadNamelist("namelist.input");
            List<DateTime> dates = Dates(Start(input), End(input), TimeSpan.FromSeconds(Number(input, "interval_seconds", 10800)));
            string[] missing = dates.Select(d => "met_em.d01." + d.ToString("yyyy-MM-dd_HH_mm_ss") + ".nc").Where(f => !File.Exists(f)).ToArray();
            if (missing.Length > 0)
                throw new FileNotFoundException("Missing " + string.Join(", ", missing));
            // Here wrfinput_d01 and wrfbdy_d01 hold plain text lines, unlike real.exe, which
            // writes NetCDF files holding the initial and boundary fields.
            File.WriteAllText("wrfinput_d01", "initial state at " + dates[0].ToString(DateFormat) + Environment.NewLine);
            File.WriteAllLines("wrfbdy_d01", dates.Select(d => "boundary at " + d.ToString(DateFormat)));
        }

        private static void Wrf()
        {
            Dictionary<string, string> input = ReadNamelist("namelist.input");
            Dictionary<string, string> wps = ReadNamelist("namelist.wps");
            foreach (string file in new[] { "wrfinput_d01", "wrfbdy_d01" })
                if (!File.Exists(file)) throw new FileNotFoundException("Missing " + file);
            List<DateTime> times = Dates(Start(input), End(input), TimeSpan.FromMinutes(Number(input, "history_interval", 60)));
            int columns = (int)Number(wps, "e_we", 0) - 1, rows = (int)Number(wps, "e_sn", 0) - 1;
            double step = Number(wps, "dx", 0) / 111195.0, lat0 = Number(wps, "ref_lat", 0) - step * (rows - 1) / 2, lon0 = Number(wps, "ref_lon", 0) - step * (columns - 1) / 2;
            Func<Func<int, int, double>, int, string> field = (value, count) => string.Join(",", Enumerable.Range(0, count * rows * columns).Select(p => value(p / columns % rows, p % columns).ToString("0.#####", CultureInfo.InvariantCulture)));
            var cdl = new StringBuilder();
            cdl.AppendLine("netcdf wrfout { dimensions: Time = UNLIMITED ; DateStrLen = 19 ; south_north = " + rows + " ; west_east = " + columns + " ;");
            cdl.AppendLine("variables: char Times(Time, DateStrLen) ; float XTIME(Time) ; XTIME:units = \"minutes since " + times[0].ToString("yyyy-MM-dd HH:mm:ss") + "\" ;");
            cdl.AppendLine("float XLAT(south_north, west_east) ; float XLONG(south_north, west_east) ; float T2(Time, south_north, west_east) ; T2:units = \"K\" ;");
            cdl.AppendLine("data: Times = " + string.Join(", ", times.Select(t => "\"" + t.ToString(DateFormat) + "\"")) + " ;");
            cdl.AppendLine("XTIME = " + string.Join(", ", times.Select(t => (t - times[0]).TotalMinutes)) + " ;");
            cdl.AppendLine("XLAT = " + field((j, i) => lat0 + j * step, 1) + " ;");
            cdl.AppendLine("XLONG = " + field((j, i) => lon0 + i * step, 1) + " ;");
            cdl.AppendLine("T2 = " + field((j, i) => 288.15, times.Count) + " ; }");
            File.WriteAllText("wrfout.cdl", cdl.ToString());
            // The time in the output name uses underscores here, where WRF by default uses colons
            // (wrfout_d01_<yyyy-MM-dd_HH:mm:ss>); WRF gives underscores only when nocolons is set
            // in namelist.input, which this stub does not read.
            var ncgen = Process.Start(new ProcessStartInfo("ncgen", "-o \"wrfout_d01_" + times[0].ToString("yyyy-MM-dd_HH_mm_ss") + "\" wrfout.cdl") { UseShellExecute = false });
            ncgen.WaitForExit();
            File.Delete("wrfout.cdl");
            if (ncgen.ExitCode != 0)
                throw new InvalidOperationException("ncgen failed");
        }

        private static void ConvertToHdf5()
        {
            Dictionary<string, string> action = File.ReadAllLines("ConvertToHDF5Action.dat").Where(l => l.Contains(':'))
                .GroupBy(l => l.Substring(0, l.IndexOf(':')).Trim()).ToDictionary(g => g.Key, g => g.First().Substring(g.First().IndexOf(':') + 1).Trim());
            using (var netcdf = new NetCDFReader(action["FILENAME"]))
            {
                IList<double> latitudes = netcdf.GetVariableVector("XLAT"), longitudes = netcdf.GetVariableVector("XLONG"), t2 = netcdf.GetVariableVector("T2");
                int columns = latitudes.TakeWhile(l => l == latitudes[0]).Count(), rows = latitudes.Count / columns;
                double step = longitudes[1] - longitudes[0];
                DateTime start = DateTime.ParseExact(((string)netcdf.GetAttribute("XTIME", "units")).Substring("minutes since ".Length), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                IList<double> minutes = netcdf.GetVariableVector("XTIME");
                Grid grid = Grid.BuildConstantGrid(longitudes[0] - step / 2, latitudes[0] - step / 2, 0, step, step, columns, rows, 4, null);
                HDFWriter writer = null;
                for (int t = 0; t < minutes.Count; t++)
                {
                    var gridData = new GridData(grid) { Instant = start.AddMinutes(minutes[t]) };
                    for (int j = 0; j < rows; j++)
                        for (int i = 0; i < columns; i++)
                        {
                            gridData.Values[j, i] = t2[(t * rows + j) * columns + i] - 273.15;
                            gridData.Mapping[j, i] = true;
                        }
                    if (writer == null) writer = HDFFileHandler.StartGridBasedHDFFile(action["OUTPUTFILENAME"], gridData);
                    HDFFileHandler.AddGridDataToGridBaseHDFFile(writer, gridData, new Parameter("air temperature"), t + 1);
                }
                writer.Close();
                writer.Dispose();
            }
        }

        /// <summary>Fortran namelist lines "key = value, value2,"; the first value of each key, without quotes.</summary>
        private static Dictionary<string, string> ReadNamelist(string file)
        {
            var values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Split(',')[0].Trim(' ', '\'', '"');
            return values;
        }

        private static double Number(Dictionary<string, string> values, string key, double otherwise)
        {
            return values.ContainsKey(key) ? double.Parse(values[key], CultureInfo.InvariantCulture) : otherwise;
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture);
        }

        private static DateTime Start(Dictionary<string, string> input)
        {
            return new DateTime((int)Number(input, "start_year", 0), (int)Number(input, "start_month", 0), (int)Number(input, "start_day", 0), (int)Number(input, "start_hour", 0), (int)Number(input, "start_minute", 0), (int)Number(input, "start_second", 0));
        }

        private static DateTime End(Dictionary<string, string> input)
        {
            return new DateTime((int)Number(input, "end_year", 0), (int)Number(input, "end_month", 0), (int)Number(input, "end_day", 0), (int)Number(input, "end_hour", 0), (int)Number(input, "end_minute", 0), (int)Number(input, "end_second", 0));
        }

        private static List<DateTime> Dates(DateTime start, DateTime end, TimeSpan step)
        {
            var dates = new List<DateTime>();
            for (DateTime d = start; d <= end; d += step)
                dates.Add(d);
            return dates;
        }
    }
}
