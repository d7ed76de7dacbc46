/*
 * Checks the handler's import paths: station and profile sheet values, then campaign matrix and
 * profile rows. Each test first stores its own station and parameter through Store. It then writes
 * in one session scope and reads back through a new one. The check methods are called before and
 * after saving, and flip from false to true once matching values are stored. That flip is how the
 * tests show the checks report existing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace EnvMonitoring.Tests
{
    [Collection("Database")]
    public class HandlerTests
    {
        /// <summary>
        /// Each call opens a new scope, which the caller disposes.
        /// </summary>
        static ISessionScope Scope() { return BDManagerBaseClass.Instance.NewISessionScope(); }

        /// <summary>
        /// Returns the saved objects so later scopes can pass them to the handler and the lookups.
        /// </summary>
        static (MonitoringStation, Parameter) Store(string station, string parameter)
        {
            using (var scope = Scope())
            {
                var ms = new MonitoringStation(station, MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(1, 2));
                var p = new Parameter(parameter, parameter);
                scope.Save(ms);
                scope.Save(p);
                return (ms, p);
            }
        }

        [Fact]
        public void StationSheetValuesReplaceTheStoredValuesInTheirDates()
        {
            var (station, parameter) = Store("Pisão", "channel flow");
            var day = new DateTime(2014, 3, 7);
            // Three hourly values on one day; the second list holds only a new value for 01:00.
            var first = new List<TimeSeriesImportedFromXLSView> { new TimeSeriesImportedFromXLSView(day, 1), new TimeSeriesImportedFromXLSView(day.AddHours(1), 2), new TimeSeriesImportedFromXLSView(day.AddHours(2), 3) };
            var second = new List<TimeSeriesImportedFromXLSView> { new TimeSeriesImportedFromXLSView(day.AddHours(1), 20) };

            using (var scope = Scope())
            {
                // Nothing is stored yet, so the check reports no existing values.
                Assert.False(EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, first, parameter, station, TimeSeries.TimeSeriesTypes.FLOW));
                EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, first, parameter, station, TimeSeries.TimeSeriesTypes.FLOW);
            }
            using (var scope = Scope())
            {
                // Reloads the station by ID so the handler gets an object loaded in this scope.
                station = new SharedDAL(scope).MonitoringStation.GetByID(station.ID);
                Assert.True(EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, second, parameter, station, TimeSeries.TimeSeriesTypes.FLOW));
                // The same values checked under another series type report nothing, so the check
                // depends on the type.
                Assert.False(EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, second, parameter, station, TimeSeries.TimeSeriesTypes.AVERAGE));
                EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, second, parameter, station, TimeSeries.TimeSeriesTypes.FLOW);
            }
            using (var scope = Scope())
            {
                var stored = new SharedDAL(scope).TimeSeries.GetByParameterMonitoringStationAndType(parameter, station, TimeSeries.TimeSeriesTypes.FLOW);
                // 00:00 keeps 1, 01:00 becomes 20 and 02:00 keeps 3: only the instants present in
                // the new list are replaced.
                Assert.Equal(new[] { 1.0, 20, 3 }, stored.Values.OrderBy(v => v.Instant).Select(v => v.Value));
            }
        }

        [Fact]
        public void ProfileSheetValuesAreSavedAsOneMovingSeriesWithDepths()
        {
            var (station, parameter) = Store("Alqueva", "salinity");
            var day = new DateTime(2014, 3, 8);
            // The third constructor argument is the depth, 1 and 5 here.
            var values = new List<TimeSeriesImportedFromXLSView> { new TimeSeriesImportedFromXLSView(day, 35.1, 1), new TimeSeriesImportedFromXLSView(day, 35.4, 5) };

            using (var scope = Scope())
                EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, values, parameter, station);
            using (var scope = Scope())
            {
                Assert.True(EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, values, parameter, station));
                var stored = new SharedDAL(scope).MovingTimeSeries.GetByMonitoringStationAndParameter(station, parameter);
                Assert.Equal(new[] { (1.0, 35.1), (5.0, 35.4) }, stored.Values.OrderBy(v => v.Depth).Select(v => (v.Depth, v.Value)));
            }
        }

        [Fact]
        public void CampaignValuesAreCheckedThenSavedAndMarkTheStationVisited()
        {
            var (station, parameter) = Store("Alvito", "nitrate");
            FieldCampaign campaign;
            using (var scope = Scope())
                scope.Save(campaign = new FieldCampaign(new DateTime(2014, 3, 1), new DateTime(2014, 3, 31)) { Name = "March" });
            var date = new DateTime(2014, 3, 9, 10, 0, 0);
            // Builds a matrix row from station, parameter and date, with type "Surface" and value
            // 0.5 × -1e50 = -5e49.
            Func<string, string, DateTime, TimeSeriesValuesParseFromExcelView> view = (s, p, d) => new TimeSeriesValuesParseFromExcelView(campaign, p, s, "Surface", d, 0.5 * -1e50, null);

            using (var scope = Scope())
            {
                // Three rows each fail one check: an unknown station, an unknown parameter, and a
                // date one month past the campaign. They are reported one per line in that order.
                string faults = EnvironmentalMonitoringHandler.CheckAllDataFromMatrixXLSParse(scope, new[] { view("Nowhere", "nitrate", date), view("Alvito", "gold", date), view("Alvito", "nitrate", date.AddMonths(1)) });
                Assert.Equal(new[] { "Monitoring Station not found: Nowhere", "Parameter not found: gold", "Date outside the Field Campaign: " + date.AddMonths(1) }, faults.Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                var values = new[] { view("Alvito", "nitrate", date) };
                // With no fault the result is null, not an empty string.
                Assert.Null(EnvironmentalMonitoringHandler.CheckAllDataFromMatrixXLSParse(scope, values));
                Assert.False(EnvironmentalMonitoringHandler.CheckParsedValuesFromExcel(scope, values));
                EnvironmentalMonitoringHandler.SaveInsertedParsedValues(scope, values);
                // After saving, the same values are found as existing.
                Assert.True(EnvironmentalMonitoringHandler.CheckParsedValuesFromExcel(scope, values));
            }
            using (var scope = Scope())
            {
                var stored = new SharedDAL(scope).TimeSeries.GetByParameterMonitoringStationAndType(parameter, station, TimeSeries.TimeSeriesTypes.Surface);
                // The stored value is the same -5e49 the row carried.
                Assert.Equal(-5e49, stored.Values.Single().Value);
                // Saving campaign values also records a visit to the station at the value's date.
                var visit = new EnvironmentalMonitoringDAL(scope).VisitedPoint.GetByFieldCampaign(campaign).Single();
                Assert.Equal(("Alvito", date), (visit.MonitoringPoint.Name, visit.DateOfVisit));
            }
        }

        [Fact]
        public void CampaignProfileValuesAreSavedByStationAndParameter()
        {
            var (station, parameter) = Store("Brinches", "turbidity");
            FieldCampaign campaign;
            using (var scope = Scope())
                scope.Save(campaign = new FieldCampaign(new DateTime(2014, 4, 1), new DateTime(2014, 4, 30)) { Name = "April" });
            var date = new DateTime(2014, 4, 2, 9, 0, 0);
            // Depths 1 and 3 give values 10 and 30, all at the same station and time.
            var values = new[] { 1.0, 3.0 }.Select(depth => new MovingTimeSeriesValuesParseFromExcelView(campaign, "turbidity", "Brinches", date, depth * 10, depth, null)).ToList();

            using (var scope = Scope())
            {
                Assert.Null(EnvironmentalMonitoringHandler.CheckAllDataFromProfileXLSParse(scope, values));
                Assert.False(EnvironmentalMonitoringHandler.CheckParsedValuesFromExcelProfile(scope, values));
                EnvironmentalMonitoringHandler.SaveInsertedParsedValuesProfile(scope, values);
                Assert.True(EnvironmentalMonitoringHandler.CheckParsedValuesFromExcelProfile(scope, values));
            }
            using (var scope = Scope())
            {
                var stored = new SharedDAL(scope).MovingTimeSeries.GetByMonitoringStationAndParameter(station, parameter);
                Assert.Equal(new[] { 10.0, 30 }, stored.Values.OrderBy(v => v.Depth).Select(v => v.Value));
                // Two rows at one station and time produce a single visit.
                Assert.Single(new EnvironmentalMonitoringDAL(scope).VisitedPoint.GetByFieldCampaign(campaign));
            }
        }
    }
}
