/*
 * Checks and saves measurement values read from spreadsheets or typed into the insert dialogs.
 * Fixed-station series go into TimeSeries and depth profiles into MovingTimeSeries. Each Check
 * method reports whether saving would overlap stored values and should be called before the
 * matching Save, and CheckAllData should pass before any Save by name. The Save methods resolve
 * station and parameter by name, group the values per series, hand each series to the series
 * handlers and commit once at the end. For campaign data they also add the visited points in that
 * same commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    /// <summary>
    /// Checks and saves the values the import and insert dialogs collect: station series
    /// (TimeSeries) and depth profiles (MovingTimeSeries). The campaign values also mark their
    /// stations as visited in the campaign. Saving replaces the stored values inside the dates of
    /// the new ones and commits.
    /// </summary>
    public static class EnvironmentalMonitoringHandler
    {
        #region Imported sheets of one station and parameter

        /// <summary>True when the series of this parameter, station and type holds values in the dates of the sheet.</summary>
        public static bool CheckParsedValuesFromImportedXLSView(ISessionScope scope, IList<TimeSeriesImportedFromXLSView> values, Parameter parameter, MonitoringStation station, TimeSeries.TimeSeriesTypes type)
        {
            // Min and Max throw InvalidOperationException on an empty list, so the sheet must hold
            // at least one value. Any stored value between its first and last date, both included,
            // counts as an overlap.
            return new SharedDAL(scope).TimeSeries.GetByParameterMonitoringStationAndDate(parameter, station, type, values.Min(v => v.Date), values.Max(v => v.Date)).Count > 0;
        }

        public static void SaveImportedValuesFromXLS(ISessionScope scope, IList<TimeSeriesImportedFromXLSView> values, Parameter parameter, MonitoringStation station, TimeSeries.TimeSeriesTypes type)
        {
            // The series is placed at the station's location, and its values are added in date
            // order whatever the order of the sheet rows.
            var timeSeries = new TimeSeries(parameter, station.Location, type);
            foreach (var value in values.OrderBy(v => v.Date))
                timeSeries.AddSeriesValue(new TimeSeriesValue(value.Date, value.Value));
            TimeSeriesHandler.BestTimeSeriesToDataBase(scope, station, timeSeries);
            scope.CommitWithoutClose();
        }

        /// <summary>Profiles and boat cruises: true when the station's moving series of the parameter holds values in the dates of the sheet.</summary>
        public static bool CheckParsedValuesFromImportedXLSView(ISessionScope scope, IList<TimeSeriesImportedFromXLSView> values, Parameter parameter, MonitoringStation station)
        {
            // A station with no moving series for the parameter gives null, and HasValuesBetween
            // turns that into false.
            return HasValuesBetween(new SharedDAL(scope).MovingTimeSeries.GetByMonitoringStationAndParameter(station, parameter), values.Min(v => v.Date), values.Max(v => v.Date));
        }

        public static void SaveImportedValuesFromXLS(ISessionScope scope, IList<TimeSeriesImportedFromXLSView> values, Parameter parameter, MonitoringStation station)
        {
            // Unlike campaign profiles, imported sheets also carry each value's latitude and
            // longitude into the profile.
            SaveMovingTimeSeries(scope, station, parameter, values.Select(v => new MovingTimeSeriesValue { DateTime = v.Date, Value = v.Value, Depth = v.Depth, Latitude = v.Latitude, Longitude = v.Longitude }));
            scope.CommitWithoutClose();
        }

        #endregion

        #region Field campaign values

        /// <summary>Null when every station and parameter is stored and every date is inside its campaign; else the list of faults.</summary>
        public static string CheckAllDataFromMatrixXLSParse(ISessionScope scope, IList<TimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            var stations = dal.MonitoringStation.GetAll().Select(s => s.Name).ToList();
            // Both the display name and the name of each parameter are accepted, the same two
            // names GetParameter resolves.
            var parameters = dal.Parameter.GetAll().SelectMany(p => new[] { p.DisplayName, p.Name }).ToList();
            var messages = new StringBuilder();
            // Distinct means each unknown station is reported once, however many rows name it.
            foreach (string name in values.Select(v => v.MonitoringStationName).Distinct().Where(n => !stations.Contains(n)))
                messages.AppendLine("Monitoring Station not found: " + name);
            foreach (string name in values.Select(v => v.ParameterName).Distinct().Where(n => !parameters.Contains(n)))
                messages.AppendLine("Parameter not found: " + name);
            // Both campaign bounds are included. Each offending date is listed once even when
            // several rows share it.
            foreach (DateTime date in values.Where(v => v.Date < v.FieldCampaign.DateTimeCampaignStart || v.Date > v.FieldCampaign.DateTimeCampaignEnd).Select(v => v.Date).Distinct())
                messages.AppendLine("Date outside the Field Campaign: " + date);
            // Returns null rather than an empty string when every check passes.
            return messages.Length == 0 ? null : messages.ToString();
        }

        public static string CheckAllDataFromProfileXLSParse(ISessionScope scope, IList<MovingTimeSeriesValuesParseFromExcelView> values)
        {
            // The Cast needs every profile row to be a TimeSeriesValuesParseFromExcelView;
            // otherwise enumeration throws InvalidCastException.
            return CheckAllDataFromMatrixXLSParse(scope, values.Cast<TimeSeriesValuesParseFromExcelView>().ToList());
        }

        /// <summary>True when a value is already stored at the date of one of the given values.</summary>
        public static bool CheckParsedValuesFromExcel(ISessionScope scope, IList<TimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            // The anonymous-type key compares by value, so rows with the same parameter, station
            // and type name share one series lookup.
            foreach (var group in values.GroupBy(v => new { v.ParameterName, v.MonitoringStationName, v.TimeSeriesTypeName }))
            {
                TimeSeries timeSeries = dal.TimeSeries.GetByParameterNameMonitoringStationNameAndType(group.Key.ParameterName, group.Key.MonitoringStationName, group.Key.TimeSeriesTypeName);
                // Here only an exact instant match counts, unlike the date-range overlap used for
                // imported sheets.
                if (timeSeries != null && timeSeries.Values.Any(tsv => group.Any(v => v.Date == tsv.Instant)))
                    return true;
            }
            return false;
        }

        public static void SaveInsertedParsedValues(ISessionScope scope, IList<TimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            foreach (var group in values.GroupBy(v => new { v.ParameterName, v.MonitoringStationName, v.TimeSeriesTypeName }))
            {
                // GetStation throws when the name is unknown, so CheckAllDataFromMatrixXLSParse
                // should have passed first.
                MonitoringStation station = GetStation(dal, group.Key.MonitoringStationName);
                var timeSeries = new TimeSeries(GetParameter(dal, group.Key.ParameterName), station.Location, TimeSeries.GetTypesValue(group.Key.TimeSeriesTypeName));
                foreach (var value in group.OrderBy(v => v.Date))
                    timeSeries.AddSeriesValue(new TimeSeriesValue(value.Date, value.Value));
                TimeSeriesHandler.BestTimeSeriesToDataBase(scope, station, timeSeries);
            }
            // Visited points are saved before the commit, so the series and the campaign visits
            // are committed together.
            AddVisitedPoints(scope, values);
            scope.CommitWithoutClose();
        }

        public static bool CheckParsedValuesFromExcelProfile(ISessionScope scope, IList<MovingTimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            // Any stops at the first station and parameter pair whose stored profile has a value
            // within that pair's own first-to-last date range.
            return values.GroupBy(v => new { v.ParameterName, v.MonitoringStationName }).Any(group =>
                HasValuesBetween(dal.MovingTimeSeries.GetByMonitoringStationAndParameter(GetStation(dal, group.Key.MonitoringStationName), GetParameter(dal, group.Key.ParameterName)), group.Min(v => v.Date), group.Max(v => v.Date)));
        }

        public static void SaveInsertedParsedValuesProfile(ISessionScope scope, IList<MovingTimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            foreach (var group in values.GroupBy(v => new { v.ParameterName, v.MonitoringStationName }))
                SaveMovingTimeSeries(scope, GetStation(dal, group.Key.MonitoringStationName), GetParameter(dal, group.Key.ParameterName),
                    group.Select(v => new MovingTimeSeriesValue { DateTime = v.Date, Value = v.Value, Depth = v.Depth }));
            AddVisitedPoints(scope, values.Cast<TimeSeriesValuesParseFromExcelView>());
            scope.CommitWithoutClose();
        }

        #endregion

        #region Private methods

        private static MonitoringStation GetStation(SharedDAL dal, string name)
        {
            // All stations are loaded, and First throws InvalidOperationException when no name
            // matches.
            return dal.MonitoringStation.GetAll().First(s => s.Name == name);
        }

        /// <summary>The parameter with this display name, else with this name.</summary>
        private static Parameter GetParameter(SharedDAL dal, string name)
        {
            // The display name is tried first, so a parameter whose display name equals another
            // parameter's name wins.
            return dal.Parameter.GetByDisplayName(name) ?? dal.Parameter.GetByName(name);
        }

        private static bool HasValuesBetween(MovingTimeSeries movingTimeSeries, DateTime start, DateTime end)
        {
            // Both bounds are inclusive, and a null series counts as having no values.
            return movingTimeSeries != null && movingTimeSeries.Values.Any(v => v.DateTime >= start && v.DateTime <= end);
        }

        private static void SaveMovingTimeSeries(ISessionScope scope, MonitoringStation station, Parameter parameter, IEnumerable<MovingTimeSeriesValue> values)
        {
            // The profile starts at its earliest value. Its values are then ordered by date and,
            // within one date, by depth, so each cast reads from top to bottom as stored.
            var movingTimeSeries = new MovingTimeSeries(station, parameter, values.Min(v => v.DateTime));
            movingTimeSeries.AddSeriesValues(values.OrderBy(v => v.DateTime).ThenBy(v => v.Depth).ToList());
            MovingTimeSeriesHandler.BestMovingTimeSeriesToDataBase(scope, station, movingTimeSeries);
        }

        /// <summary>
        /// Each station with values in a campaign is a visited point of that campaign, visited at
        /// the first date of its values; a station already visited in the campaign keeps its point.
        /// </summary>
        private static void AddVisitedPoints(ISessionScope scope, IEnumerable<TimeSeriesValuesParseFromExcelView> values)
        {
            var dal = new SharedDAL(scope);
            var emDal = new EnvironmentalMonitoringDAL(scope);
            // Rows are grouped by campaign and station name, so a station sampled in two campaigns
            // gets one visit in each.
            foreach (var group in values.GroupBy(v => new { v.FieldCampaign, v.MonitoringStationName }))
            {
                MonitoringStation station = GetStation(dal, group.Key.MonitoringStationName);
                if (emDal.VisitedPoint.GetByFieldCampaignAndMonitoringStation(group.Key.FieldCampaign, station) != null)
                    continue;
                // The visit takes the earliest date of that station's rows in the campaign. It is
                // added to the campaign's collection as well as saved, so both sides agree within
                // the session.
                var visitedPoint = new VisitedPoint(group.Min(v => v.Date), group.Key.FieldCampaign, station);
                group.Key.FieldCampaign.AddVisitedPoint(visitedPoint);
                scope.SaveOrUpdate(visitedPoint);
            }
        }

        #endregion
    }
}
