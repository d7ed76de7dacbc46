/*
 * Parses a MOHID time series file entirely in the constructor into one TimeSeries per value
 * column. Callers then read that list, wrap it in a MonitoringStation or export it to CSV. The
 * static writers work the other way: each turns its input into a list of instants and a matching
 * list of value rows and hands them to Write. Write always stores times as seconds after the first
 * instant. Reading and writing use the same column naming, with spaces stored as underscores. The
 * file is closed before the constructor returns, and Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Reads and writes MOHID ASCII time series files (.srw, .srm, ...): keywords NAME,
    /// SERIE_INITIAL_DATA, TIME_UNITS, COORD_X, COORD_Y (and MODEL_DOMAIN), a header line naming
    /// the columns, then one row per instant between &lt;BeginTimeSerie&gt; and &lt;EndTimeSerie&gt;:
    /// the time since SERIE_INITIAL_DATA in TIME_UNITS, then one value per column. Output files of
    /// the models also carry the date in columns YY MM DD hh mm ss, which are skipped. Spaces in
    /// column names are written as underscores.
    /// </summary>
    public class MOHIDTimeSeriesReader : IDisposable
    {
        /// <summary>
        /// Upper-cased names of the date columns that model output puts right after the time
        /// column. Header names found here are skipped when series are built.
        /// </summary>
        private static readonly string[] DateColumns = { "YY", "MM", "DD", "HH", "MN", "SS" };

        private readonly string name;
        private readonly IPoint location;
        /// <summary>
        /// Filled only by the constructor. GetTimeSeries returns this list itself, so callers share
        /// it.
        /// </summary>
        private readonly IList<TimeSeries> timeSeries = new List<TimeSeries>();

        public MOHIDTimeSeriesReader(string fileName, FileAccess access)
        {
            using (EnterData ed = new EnterData(fileName, access))
            {
                DateTime start = new DateTime();
                // Defaults used when a keyword is absent: seconds as the unit, no domain, and a
                // default DateTime as start.
                string units = "SECONDS", modelDomain = null;
                double x = 0, y = 0;
                ed.GetData("NAME", ref name);
                ed.GetData("SERIE_INITIAL_DATA", ref start);
                ed.GetData("TIME_UNITS", ref units);
                ed.GetData("MODEL_DOMAIN", ref modelDomain);
                // The non-short-circuit & runs both GetData calls even when COORD_X is missing.
                // The point is built only when both keywords are found; otherwise location stays
                // null.
                if (ed.GetData("COORD_X", ref x) & ed.GetData("COORD_Y", ref y))
                    location = new Point(x, y);
                if (!ed.ExtractBlock("<BeginTimeSerie>", "<EndTimeSerie>"))
                    throw new InvalidDataException(string.Format("The file {0} holds no time series", fileName));

                EnterDataBlock limits = ed.GetReadingLimits();
                int headerLine = limits.StartLine - 2;
                while (headerLine > 0 && ed.GetFullLine(headerLine).Length == 0) headerLine--;
                string[] header = Split(ed.GetFullLine(headerLine));
                // Column 0 is time, and the date columns after it are counted and skipped.
                // Example: the header "Seconds YY MM DD hh mm ss Temperature" gives 1 + 6 = 7, so
                // only Temperature becomes a series.
                int firstColumn = 1 + header.Skip(1).TakeWhile(h => DateColumns.Contains(h.ToUpperInvariant())).Count();
                // Converts TIME_UNITS to seconds by prefix. For example, "MINUTES" gives 60, so a
                // row time of 2.5 lands 150 s after the start; any other unit counts as seconds.
                double unit = units.ToUpperInvariant().StartsWith("MIN") ? 60 : units.ToUpperInvariant().StartsWith("HOUR") ? 3600 : units.ToUpperInvariant().StartsWith("DAY") ? 86400 : 1;

                for (int c = firstColumn; c < header.Length; c++)
                    timeSeries.Add(new TimeSeries(new Parameter(header[c].Replace('_', ' ')), location, modelDomain));
                for (int l = limits.StartLine; l <= limits.EndLine; l++)
                {
                    string[] row = Split(ed.GetFullLine(l));
                    // Rows shorter than the header, such as blank or cut-off lines, are skipped
                    // instead of failing. A series can therefore have fewer values than the block
                    // has lines.
                    if (row.Length < header.Length) continue;
                    DateTime instant = start.AddSeconds(EnterData.ConvertToDouble(row[0]) * unit);
                    for (int c = firstColumn; c < header.Length; c++)
                        timeSeries[c - firstColumn].AddSeriesValue(new TimeSeriesValue(instant, EnterData.ConvertToDouble(row[c])));
                }
            }
        }

        /// <summary>
        /// One series per value column, in column order.
        /// </summary>
        public IList<TimeSeries> GetTimeSeries()
        {
            return timeSeries;
        }

        /// <summary>
        /// A station named as the file, at its location, holding its series.
        /// </summary>
        public MonitoringStation GetMonitoringStation()
        {
            MonitoringStation station = new MonitoringStation(name) { Location = location };
            foreach (TimeSeries ts in timeSeries)
                station.AddTimeSeries(ts);
            return station;
        }

        public void ExportToCSV(string fileName)
        {
            // Dates come from the first series, and the others are read at the same index. This
            // matches because the constructor gives every series one value per kept row. With no
            // series, only the header line is written.
            var lines = new List<string> { "Date," + string.Join(",", timeSeries.Select(ts => ts.ParameterName)) };
            if (timeSeries.Count > 0)
                for (int i = 0; i < timeSeries[0].Values.Count; i++)
                    lines.Add(timeSeries[0].Values[i].Instant.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + ","
                        + string.Join(",", timeSeries.Select(ts => Text(ts.Values[i].Value))));
            File.WriteAllLines(fileName, lines);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The parameter's Name becomes the only column, and the values keep the order they are
        /// given in.
        /// </summary>
        public static void WriteTimeSeries(string name, IPoint location, Parameter parameter, string modelDomain, IList<TimeSeriesValue> values, string fileName)
        {
            Write(name, location, modelDomain, new[] { parameter.Name }, values.Select(v => v.Instant).ToList(), values.Select(v => new[] { v.Value }).ToList(), fileName);
        }

        /// <summary>
        /// One column per series; instants missing from a series are written as NaN.
        /// </summary>
        public static void WriteTimeSeries(string name, IPoint location, string modelDomain, IList<string> names, IList<Dictionary<DateTime, double>> values, string fileName)
        {
            // The sorted union of all instants forms the rows. For example, series {t1: 1, t2: 2}
            // and {t2: 5} give the rows "t1: 1 NaN" and "t2: 2 5".
            var instants = values.SelectMany(v => v.Keys).Distinct().OrderBy(d => d).ToList();
            Write(name, location, modelDomain, names, instants, instants.Select(d => values.Select(v => v.ContainsKey(d) ? v[d] : double.NaN).ToArray()).ToList(), fileName);
        }

        /// <summary>
        /// Writes monthly cyclic series (twelve values, one per month) side by side, at the
        /// instants of the first series.
        /// </summary>
        public static void WriteTimeSeriesCyclicMonth(string name, IPoint location, string modelDomain, IList<string> names, IList<TimeSeries> series, string fileName)
        {
            // series must not be empty, and every series needs at least as many values as the
            // first, because each is read at the first series' index. names supplies the column
            // headers.
            var instants = series[0].Values.Select(v => v.Instant).ToList();
            Write(name, location, modelDomain, names, instants, instants.Select((d, i) => series.Select(s => s.Values[i].Value).ToArray()).ToList(), fileName);
        }

        private static void Write(string name, IPoint location, string modelDomain, IList<string> names, IList<DateTime> instants, IList<double[]> rows, string fileName)
        {
            using (EnterData ed = new EnterData(fileName, FileAccess.Write, true))
            {
                // Times are written as seconds after the first instant, so the first row is always
                // 0 and any earlier instant comes out negative. With no instants, the current time
                // stands as the start.
                DateTime start = instants.Count > 0 ? instants[0] : DateTime.Now;
                ed.WriteLine("NAME", name);
                ed.WriteLine("SERIE_INITIAL_DATA", start);
                ed.WriteLine("TIME_UNITS", "SECONDS");
                if (location != null)
                {
                    ed.WriteLine("COORD_X", location.X);
                    ed.WriteLine("COORD_Y", location.Y);
                }
                if (!string.IsNullOrEmpty(modelDomain)) ed.WriteLine("MODEL_DOMAIN", modelDomain);
                ed.WriteLine("");
                // The first header column is the time column. Spaces in names become underscores
                // so each name stays one token when the reader splits on whitespace.
                ed.WriteLine("Seconds " + string.Join(" ", names.Select(n => n.Replace(' ', '_'))));
                ed.WriteLine("<BeginTimeSerie>");
                for (int i = 0; i < instants.Count; i++)
                    ed.WriteLine(Text((instants[i] - start).TotalSeconds) + " " + string.Join(" ", rows[i].Select(Text)));
                ed.WriteLine("<EndTimeSerie>");
                ed.Save();
            }
        }

        /// <summary>
        /// Splits on spaces and tabs and drops empty entries, so repeated separators between
        /// columns are ignored.
        /// </summary>
        private static string[] Split(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
