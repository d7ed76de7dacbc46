/*
 * Data access contract for individual time series values. It offers range reads by series, by
 * station and parameter IDs, by station, by parameter, or across all series. It also offers
 * nearest-value and exact-instant lookups and the global earliest and latest values.
 * TimeSeriesValueDAL implements it with inclusive date bounds and lists ordered by Instant.
 */
using System;
using PT.FrameworkIntegration.DAL;
using System.Collections.Generic;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface ITimeSeriesValueDAL : IDALBase<TimeSeriesValue>
    {
        IList<TimeSeriesValue> GetByStartDateAndEndDate(TimeSeries TimeSeries, DateTime StartDate, DateTime EndDate);

        /// <summary>
        /// Takes raw database IDs instead of entities, so the caller needs no loaded station or
        /// parameter objects.
        /// </summary>
        IList<TimeSeriesValue> GetByStartDateAndEndDate( Int64 StationID, Int64 ParameterID, DateTime StartDate, DateTime EndDate );

        IList<TimeSeriesValue> GetByStartDateAndEndDate(DateTime StartDate, DateTime EndDate);

        TimeSeriesValue GetTimeSeriesValue(TimeSeries TimeSeries, DateTime Instant, bool Before);
        IList<TimeSeriesValue> GetByTimeSeries(TimeSeries TimeSeries);

        TimeSeriesValue GetMaxDate();
        TimeSeriesValue GetMinDate();

        /// <summary>
        /// The values of every series of the parameter, ordered by Instant.
        /// </summary>
        IList<TimeSeriesValue> GetByParameter(Parameter parameter);
        IList<TimeSeriesValue> GetByParameterStartEndDate( Parameter parameter, DateTime StartDate, DateTime EndDate );
        TimeSeriesValue GetTimeSeriesValueByTimeSeriesAndDate(TimeSeries TimeSeries, DateTime Instant);
        IList<TimeSeriesValue> GetByMonitoringStationStartDateAndEndDate(MonitoringStation MonitoringStation, DateTime StartDate, DateTime EndDate);
    }
}
