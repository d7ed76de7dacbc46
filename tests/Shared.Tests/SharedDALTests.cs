/*
 * Saves parameters, stations, time series, moving series and events through session scopes, then
 * reads them back with SharedDAL queries in a separate scope. The second test checks that a value
 * removed from a stored series is deleted from the database. The tests share the collection name
 * with TimeSeriesToolTests, so all of them work on the same test database, and the saved rows stay
 * for the rest of the run.
 */
using System;
using System.Linq;
using CalviNor.BDManager;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

// The HDF5 library is not thread-safe: the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// Creates the test database when it is constructed and drops it again on Dispose.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("shared_tests"); }

        /// <summary>
        /// The drop uses the connection string held by BDManagerBaseClassNH.
        /// </summary>
        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    /// <summary>
    /// Tests in this collection share one database, so data saved by one test is visible to the
    /// others.
    /// </summary>
    [Collection("Shared database")]
    public class SharedDALTests
    {
        [Fact]
        public void QueriesFindSeriesValuesAndStationsByParameterAndDate()
        {
            var day = new DateTime(2022, 5, 1);
            var flow = new Parameter("flow", "Flow");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(flow);
                scope.Save(new Parameter("level"));
                var station = new MonitoringStation("S1", MonitoringStation.MonitoringStationTypes.Hydrometric, new Point(1, 2));
                var ts = new TimeSeries(flow, station.Location, TimeSeries.TimeSeriesTypes.Hourly);
                // The hourly values are 0, 10, 20 and 30 at hours 0 to 3 of the day.
                for (int h = 0; h < 4; h++)
                    ts.AddSeriesValue(new TimeSeriesValue(day.AddHours(h), h * 10));
                station.AddTimeSeries(ts);
                var moving = new MovingTimeSeries(station, flow, day);
                moving.AddSeriesValues(new[] { new MovingTimeSeriesValue { DateTime = day, Depth = 1, Value = 7 } });
                station.AddMovingTimeSeries(moving);
                scope.Save(station);
                scope.Save(new MonitoringStation("S2"));
                scope.Save(new HistoryRecentEvent(day, "first"));
                scope.Save(new HistoryRecentEvent(day.AddDays(1), "second"));
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var dal = new SharedDAL(scope);
                var parameter = dal.Parameter.GetByName("flow");
                var station = dal.MonitoringStation.GetByNameAndType("S1", MonitoringStation.MonitoringStationTypes.Hydrometric);
                var ts = dal.TimeSeries.GetByParameterMonitoringStationAndType(parameter, station, TimeSeries.TimeSeriesTypes.Hourly);

                Assert.Equal("Flow", parameter.DisplayName);
                Assert.Null(dal.Parameter.GetByName("none"));
                // A parameter made with only a name shows that name, and "Flow" sorts before
                // "level".
                Assert.Equal(new[] { "Flow", "level" }, dal.Parameter.GetSortByDisplayName().Select(p => p.DisplayName));
                // The latitude is the station point's Y, 2.
                Assert.Equal(2.0, station.Latitude);
                Assert.Equal(new[] { "S1" }, dal.MonitoringStation.GetByTimeSeriesParameter(parameter).Select(s => s.Name));
                Assert.Equal(new[] { "S1" }, dal.MonitoringStation.GetByMovingTimeSeriesParameter(parameter).Select(s => s.Name));
                // Both bounds are included: hours 1 and 2 give 10 and 20.
                Assert.Equal(new[] { 10.0, 20.0 }, dal.TimeSeriesValue.GetByStartDateAndEndDate(ts, day.AddHours(1), day.AddHours(2)).Select(v => v.Value));
                // At hour 2.5, true takes the value before (hour 2, 20) and false takes the value
                // after (hour 3, 30).
                Assert.Equal(20.0, dal.TimeSeriesValue.GetTimeSeriesValue(ts, day.AddHours(2.5), true).Value);
                Assert.Equal(30.0, dal.TimeSeriesValue.GetTimeSeriesValue(ts, day.AddHours(2.5), false).Value);
                // Nothing follows hour 9, so the query asking for the next value returns null.
                Assert.Null(dal.TimeSeriesValue.GetTimeSeriesValue(ts, day.AddHours(9), false));
                Assert.Equal(4, dal.TimeSeriesValue.GetByParameter(parameter).Count);
                // Returns the moving value at the latest date, and the only one saved holds 7.
                Assert.Equal(7.0, dal.MovingTimeSeriesValue.GetMaxDate(station).Value);
                Assert.Single(dal.MovingTimeSeries.GetByParameterMonitoringStationAndDate(parameter, station, day));
                Assert.Equal(new[] { "flow" }, dal.MovingTimeSeries.GetParameters().Select(p => p.Name));
                // The one most recent event is "second", dated a day after "first".
                Assert.Equal(new[] { "second" }, dal.HistoryRecentEvent.GetLastRecentEvents(1).Select(e => e.Description));
            }
        }

        [Fact]
        public void RemovedSeriesValuesAreDeletedWithTheSeries()
        {
            var parameter = new Parameter("removed");
            var ts = new TimeSeries(parameter, TimeSeries.TimeSeriesTypes.Surface);
            ts.AddSeriesValue(new TimeSeriesValue(new DateTime(2000, 1, 1), 1));
            ts.AddSeriesValue(new TimeSeriesValue(new DateTime(2000, 1, 2), 2));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(parameter);
                scope.Save(ts);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var stored = new SharedDAL(scope).TimeSeries.GetByID(ts.ID);
                // Removes the value 1 from the loaded series, and the save below must delete its
                // row.
                stored.RemoveSeriesValues(stored.Values.First(v => v.Value == 1));
                scope.SaveOrUpdate(stored);
            }
            // A new read-only scope reads what is actually stored, so the deletion is checked in
            // the database and not in cached objects.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal(new[] { 2.0 }, new SharedDAL(scope).TimeSeriesValue.GetByParameter(parameter).Select(v => v.Value));
        }
    }
}
