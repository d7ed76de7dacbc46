/*
 * Data access contract for moving time series values. It covers range reads between two dates and
 * a single-value lookup by instant with a boolean flag. It also covers all values of one series
 * and earliest or latest values taken per monitoring station.
 */
using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface IMovingTimeSeriesValueDAL : IDALBase<MovingTimeSeriesValue>
    {
        IList<MovingTimeSeriesValue> GetByStartDateAndEndDate(MovingTimeSeries MovingTimeSeries, DateTime StartDate, DateTime EndDate);
        MovingTimeSeriesValue GetMovingTimeSeriesValue(MovingTimeSeries MovingTimeSeries, DateTime Instant, bool Before);
        IList<MovingTimeSeriesValue> GetByMovingTimeSeries(MovingTimeSeries movingTimeSeries);

        MovingTimeSeriesValue GetMaxDate(MonitoringStation ms);

        MovingTimeSeriesValue GetMinDate(MonitoringStation ms);
    }
}
