/*
 * Covers the in-memory and file-based work of the shared business layer: time series files,
 * aggregation, patterns and interpolation, object validation, geometry conversion, ETOPO
 * extraction and drainage networks. Series builds an hourly "rain" series from alternating
 * instants and values. Values renders a series as "MM-dd HH=value" pairs, so a whole series can be
 * compared as one string. Files go to unique paths from FileTests.Temp.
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
    /// <summary>Jobs of the shared business layer that work on files and in memory.</summary>
    public class BusinessTests
    {
        static TimeSeries Series(params object[] instantAndValue)
        {
            var ts = new TimeSeries(new Parameter("rain"), TimeSeries.TimeSeriesTypes.Hourly);
            for (int n = 0; n < instantAndValue.Length; n += 2)
                ts.AddSeriesValue(new TimeSeriesValue((DateTime)instantAndValue[n], Convert.ToDouble(instantAndValue[n + 1])));
            return ts;
        }

        static string Values(TimeSeries ts)
        {
            // Year and minutes are left out, so two values in the same hour render alike.
            return string.Join(" ", ts.Values.Select(v => v.Instant.ToString("MM-dd HH") + "=" + v.Value));
        }

        [Fact]
        public void TimeSeriesAsciiFileRoundTrip()
        {
            var ts = new TimeSeries(new Parameter("temperature"), new Point(-9, 38), "Tagus");
            ts.AddSeriesValue(new TimeSeriesValue(new DateTime(2020, 1, 1), 12.5));
            ts.AddSeriesValue(new TimeSeriesValue(new DateTime(2020, 1, 1, 6, 0, 0), 14));
            var file = FileTests.Temp(".srw");

            TimeSeriesHandler.WriteToASCIIFile(ts, file);

            var read = TimeSeriesHandler.GetFromASCIIFile(file).Single();
            // The parameter read back is the manager's shared "temperature" instance rather than
            // the object written.
            Assert.Same(ParameterManager.Instance.GetByName("temperature"), read.Parameter);
            Assert.Equal("Tagus", read.ModelDomainName);
            Assert.Equal(Values(ts), Values(read));
            var station = TimeSeriesHandler.GetStationFromASCIIFile(file);
            Assert.Equal(ts.ToString(), station.Name);
            // The point's X becomes the station's longitude and Y its latitude.
            Assert.Equal(new[] { -9.0, 38 }, new[] { station.Longitude, station.Latitude });
        }

        [Fact]
        public void AveragesAndAccumulationsGroupByHourDayAndMonth()
        {
            // Two values fall in the same hour at the end of January, and two more on the first
            // day of February, one at 00:10 and one at 10:00.
            var ts = Series(new DateTime(2020, 1, 31, 23, 0, 0), 1, new DateTime(2020, 1, 31, 23, 30, 0), 3,
                            new DateTime(2020, 2, 1, 0, 10, 0), 5, new DateTime(2020, 2, 1, 10, 0, 0), 7);

            // Hour 23 averages (1 + 3) / 2 = 2, and the 00:10 value is grouped into hour 00; each
            // group is stamped at the start of its period.
            Assert.Equal("01-31 23=2 02-01 00=5 02-01 10=7", Values(TimeSeriesHandler.HourlyAverageSeries(ts)));
            Assert.Equal("01-31 23=4 02-01 00=5 02-01 10=7", Values(TimeSeriesHandler.HourlyAccumulatedSeries(ts)));
            // January's day gives 2 as average and 4 as sum, while February's day gives (5 + 7) /
            // 2 = 6 and 12; the monthly results match because each month here has one day.
            Assert.Equal("01-31 00=2 02-01 00=6", Values(TimeSeriesHandler.DailyAverageSeries(ts)));
            Assert.Equal("01-31 00=4 02-01 00=12", Values(TimeSeriesHandler.DailyAccumulatedSeries(ts)));
            Assert.Equal("01-01 00=2 02-01 00=6", Values(TimeSeriesHandler.MonthlyAverageSeries(ts)));
            Assert.Equal("01-01 00=4 02-01 00=12", Values(TimeSeriesHandler.MonthlyAccumulatedSeries(ts)));
        }

        [Fact]
        public void SeriesFromPatternsMultiplyHourWeekdayAndMonthFactors()
        {
            Func<int, Func<int, double>, Pattern> pattern = (n, f) =>
            {
                var p = new Pattern();
                for (int k = 0; k < n; k++) p.DataValues.Add(new PatternDataValue { Factor = f(k) });
                return p;
            };
            var start = new DateTime(2021, 3, 7, 22, 0, 0); // a Sunday

            // Each value is 10 × hour factor × weekday factor × month factor, and the series runs
            // from the start to two hours later, inclusive.
            var ts = TimeSeriesHandler.CreateTimeSeriesFromPattern(start, start.AddHours(2), 10, pattern(24, h => h), pattern(7, d => d + 1), pattern(12, m => m == 2 ? 0.5 : 1));

            // Sunday 22:00 gives 10 × 22 × 1 × 0.5 = 110 and 23:00 gives 115, so weekday index 0
            // is Sunday and month index 2 is March; the Monday 00:00 hour factor of 0 gives 0.
            Assert.Equal("03-07 22=110 03-07 23=115 03-08 00=0", Values(ts));
            // Hourly values across one day with both ends included make 25 values.
            Assert.Equal(25, TimeSeriesHandler.CreateConstantTimeSeries(start, start.AddDays(1), new Parameter("c"), 3).Values.Count(v => v.Value == 3));
        }

        [Fact]
        public void InterpolationInTime()
        {
            var t1 = new TimeSeriesValue(new DateTime(2020, 1, 1, 12, 0, 0), 8);
            var t2 = new TimeSeriesValue(new DateTime(2020, 1, 1, 10, 0, 0), 4);
            // Halfway between 4 at 10:00 and 8 at 12:00 gives 6, and the order of the two values
            // does not matter.
            Assert.Equal(6, TimeSeriesHandler.InterpolateInTime(new DateTime(2020, 1, 1, 11, 0, 0), t1, t2).Value);
            // At 11:30 the value is 4 + 1.5 × 2 = 7.
            Assert.Equal(7, TimeSeriesHandler.InterpolateInTime(new DateTime(2020, 1, 1, 11, 30, 0), t2, t1).Value);
            // The inverse form finds the instant where the straight line reaches 6.
            Assert.Equal(new DateTime(2020, 1, 1, 11, 0, 0), TimeSeriesHandler.InterpolateInTime(6.0, t2, t1).Instant);
            // Both values are 4, so no instant reaches 6 and null is returned.
            Assert.Null(TimeSeriesHandler.InterpolateInTime(6.0, t2, new TimeSeriesValue(t1.Instant, 4)));

            var ts = Series(t2.Instant, 4, t1.Instant, 8, t1.Instant.AddHours(2), 0);
            // Between 8 at 12:00 and 0 at 14:00, 13:30 gives 8 − 8 × 1.5 / 2 = 2.
            Assert.Equal(2, TimeSeriesHandler.InterpolateInTime(t1.Instant.AddHours(1.5), ts).Value);
            Assert.Equal(8, TimeSeriesHandler.InterpolateInTime(t1.Instant, ts).Value);
            // An instant after the last value gets null instead of an extrapolated value.
            Assert.Null(TimeSeriesHandler.InterpolateInTime(t1.Instant.AddHours(3), ts));

            // A year of monthly values in 1900 is a pattern for any year; December runs on into January.
            var monthly = new TimeSeries(new Parameter("p"), TimeSeries.TimeSeriesTypes.Hourly);
            for (int m = 1; m <= 12; m++)
                monthly.AddSeriesValue(new TimeSeriesValue(new DateTime(1900, m, 1), m * 10));
            // Half-way through January, 15.5 of its 31 days, gives 10 + 10 × 15.5 / 31 = 15; the
            // year of the instant is ignored.
            Assert.Equal(15, TimeSeriesHandler.InterpolateInTime(new DateTime(2024, 1, 16, 12, 0, 0), monthly).Value);
            // Sixteen days into December falls between 120 and next January's 10: 120 − 110 × 16 /
            // 31.
            Assert.Equal(120 - 110 * 16 / 31.0, TimeSeriesHandler.InterpolateInTime(new DateTime(2023, 12, 17), monthly).Value, 9);
            // The last day of February gets the same value in a common year and in a leap year.
            Assert.Equal(TimeSeriesHandler.InterpolateInTime(new DateTime(2023, 2, 28), monthly).Value, TimeSeriesHandler.InterpolateInTime(new DateTime(2024, 2, 29), monthly).Value);
        }

        [Fact]
        public void ObjectValidatorReportsTheFirstBrokenRule()
        {
            var station = new MonitoringStation("A");
            Assert.Equal("No name given", ObjectValidator.ValidateMonitoringStation(new MonitoringStation(), new List<MonitoringStation>()));
            // The station being checked may appear in the list itself; only another station with
            // the same name is a conflict.
            Assert.Equal("A Monitoring Station with the same name already exists", ObjectValidator.ValidateMonitoringStation(station, new[] { station, new MonitoringStation("A") }));
            Assert.Equal("", ObjectValidator.ValidateMonitoringStation(station, new[] { station, new MonitoringStation("B") }));

            var parameter = new Parameter("p", "P");
            Assert.Equal("No display name given", ObjectValidator.ValidateParameter(new Parameter("q", null), new List<Parameter>()));
            Assert.Equal("A parameter with the same display name already exists", ObjectValidator.ValidateParameter(parameter, new[] { new Parameter("q", "P") }));

            Assert.Equal("Parameter is not selected", ObjectValidator.ValidateTimeSeries(new TimeSeries(station), new List<TimeSeries>()));
            Assert.Equal("", ObjectValidator.ValidateTimeSeries(new TimeSeries(station) { Parameter = parameter }, new List<TimeSeries>()));

            var server = new ActionServer { Name = "s", Description = "d", RemoteHostURL = "http://localhost:8080" };
            Assert.Equal("", ObjectValidator.ValidateActionServer(server, new[] { server }));
            // Validation also rewrites the URL so that it ends with a slash.
            Assert.Equal("http://localhost:8080/", server.RemoteHostURL);
            // The name check fails first, so the null list is never reached.
            Assert.Equal("The field name cannot be empty", ObjectValidator.ValidateSimulationScenario(new SimulationScenario(), null));
        }

        [Fact]
        public void GeometryConverterWritesTheOtherFormat()
        {
            var polygons = FileTests.Temp(".xy");
            // The ring has only three corners and is left open; the converted polygon is the right
            // triangle 4 × 3 with area 6.
            File.WriteAllLines(polygons, new[] { "<beginpolygon>", "0 0", "4 0", "4 3", "<endpolygon>" });
            var xml = FileTests.Temp(".xml");

            Assert.True(GeometryConverter.ConvertPolyonToNamedGeometry(polygons, xml));
            var polygon = NamedGeometryCollection.Load(xml).NamedGeometries.Single();
            Assert.Equal("Polygon_1", polygon.Name);
            Assert.Equal(6, polygon.Geometry.Area);
            // A geometry file that was never created makes the conversion return false instead of
            // throwing.
            Assert.False(GeometryConverter.ConvertNamedGeometryToPoints(FileTests.Temp(".xml"), FileTests.Temp(".xyz")));
        }

        [Fact]
        public void EtopoExtractionKeepsThePointsInsideTheEnvelope()
        {
            var etopo = FileTests.Temp(".xyz");
            // Fields may be separated by spaces or commas; the last two lines fall outside the
            // envelope in longitude and latitude.
            File.WriteAllLines(etopo, new[] { "-10 40 -100", "-9,41,-50", "-8 39 20", "-9.5 38 -5" });
            var xyz = FileTests.Temp(".xyz");

            GlobalDataSetHandler.ExtractDataFromETOPO_v1(etopo, xyz, new Envelope(-10, -9, 39, 41), true, new Progress<Tuple<int, string>>(), default(System.Threading.CancellationToken));

            var read = XYZPoints.CreateFromFile(xyz);
            // Points on the envelope's edge are kept, and with this flag the depths come back with
            // their sign reversed.
            Assert.Equal(new[] { "-10 40 100", "-9 41 50" }, read.Geometries.Cast<IPoint>().Select(p => p.X + " " + p.Y + " " + p.Z));
            Assert.Contains("longlat", read.ProjProjectionString);
        }

        [Fact]
        public void DrainageNetworkSectionsAndManningFollowAreaAndOrder()
        {
            var network = new Network();
            for (int id = 1; id <= 3; id++)
                network.Nodes.Add(new NetworkNode(network, id, new Coordinate(id * 100, 0)) { DrainedArea = id * 1e6 });
            network.Reaches.Add(new NetworkReach(network, 1, 1, 2) { StrahlerOrder = 1 });
            network.Reaches.Add(new NetworkReach(network, 2, 2, 3) { StrahlerOrder = 3 });
            network.ConnectNetwork();
            Func<double, double, DrainageAreaCrossSection> row = (area, width) => new DrainageAreaCrossSection(area, new CrossSection { BottomWidth = width, TopWidth = 2 * width, Height = 1 });

            // Widths are interpolated linearly between 1 at 0 km² and 5 at 4 km², giving 2, 3 and
            // 4 for the three nodes.
            Assert.Equal("", DrainageNetworkHandler.FillSectionsWithGivenValues(network, new[] { row(0, 1), row(4e6, 5) }));
            Assert.Equal(new[] { 2.0, 3, 4 }, network.Nodes.Select(n => n.CrossSection.BottomWidth));
            // A table ending at 2 km² cannot cover node 3's 3 km², so an error text is returned
            // instead of an empty one.
            Assert.StartsWith("Cross section definition max drained area is 2 km2", DrainageNetworkHandler.FillSectionsWithGivenValues(network, new[] { row(0, 1), row(2e6, 5) }));

            DrainageNetworkHandler.ManningsFromStrahler(network);
            // Node 3 reaches the 3 km² threshold and gets 0.02, while nodes 1 and 2 keep the
            // values set from the Strahler order.
            DrainageNetworkHandler.SetManningByDrainedArea(network, 3e6, 3e6, 0.02);
            Assert.Equal(new[] { 0.06, 0.05, 0.02 }, network.Nodes.Select(n => n.Manning));
        }
    }
}
