/*
 * Reads values of a moving time series through the scope's session: by range, by nearest instant,
 * all of a series, or a station's first and last.
 */
using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class MovingTimeSeriesValueDAL : DALBase<MovingTimeSeriesValue>, IMovingTimeSeriesValueDAL
    {
        public MovingTimeSeriesValueDAL(ISessionScope sc) : base(sc) { }

        /// <summary>
        /// Both bounds are inclusive; ordered by DateTime.
        /// </summary>
        public IList<MovingTimeSeriesValue> GetByStartDateAndEndDate(MovingTimeSeries MovingTimeSeries, DateTime StartDate, DateTime EndDate)
        {
            // A start later than the end gives an empty list.
            return Scope.Session.CreateQuery("from MovingTimeSeriesValue V where V.MovingTimeSeries = :MovingTimeSeries and V.DateTime >= :StartDate and V.DateTime <= :EndDate order by V.DateTime")
                .SetEntity("MovingTimeSeries", MovingTimeSeries).SetDateTime("StartDate", StartDate).SetDateTime("EndDate", EndDate).List<MovingTimeSeriesValue>();
        }

        /// <summary>
        /// The latest value at or before Instant, or with Before false the earliest at or after it.
        /// </summary>
        public MovingTimeSeriesValue GetMovingTimeSeriesValue(MovingTimeSeries MovingTimeSeries, DateTime Instant, bool Before)
        {
            // Values at 10:00 and 11:00 with Instant 10:30 give 10:00 for Before and 11:00
            // otherwise; an Instant of exactly 10:00 returns 10:00 either way.
            string hql = Before
                ? "from MovingTimeSeriesValue V where V.MovingTimeSeries = :MovingTimeSeries and V.DateTime <= :Instant order by V.DateTime desc"
                : "from MovingTimeSeriesValue V where V.MovingTimeSeries = :MovingTimeSeries and V.DateTime >= :Instant order by V.DateTime asc";
            return Scope.Session.CreateQuery(hql).SetEntity("MovingTimeSeries", MovingTimeSeries)
                .SetDateTime("Instant", Instant).SetMaxResults(1).UniqueResult<MovingTimeSeriesValue>();
        }

        public IList<MovingTimeSeriesValue> GetByMovingTimeSeries(MovingTimeSeries movingTimeSeries)
        {
            // Ordered by time and, within the same time, by depth.
            return Scope.Session.CreateQuery("from MovingTimeSeriesValue V where V.MovingTimeSeries = :MovingTimeSeries order by V.DateTime, V.Depth")
                .SetEntity("MovingTimeSeries", movingTimeSeries).List<MovingTimeSeriesValue>();
        }

        public MovingTimeSeriesValue GetMaxDate(MonitoringStation ms)
        {
            // Returns the whole latest value across all the station's moving series, not just its
            // date; null when the station has none.
            return Scope.Session.CreateQuery("from MovingTimeSeriesValue V where V.MovingTimeSeries.MonitoringStation = :MonitoringStation order by V.DateTime desc")
                .SetEntity("MonitoringStation", ms).SetMaxResults(1).UniqueResult<MovingTimeSeriesValue>();
        }

        public MovingTimeSeriesValue GetMinDate(MonitoringStation ms)
        {
            // Same query ascending, giving the earliest value.
            return Scope.Session.CreateQuery("from MovingTimeSeriesValue V where V.MovingTimeSeries.MonitoringStation = :MonitoringStation order by V.DateTime asc")
                .SetEntity("MonitoringStation", ms).SetMaxResults(1).UniqueResult<MovingTimeSeriesValue>();
        }
    }
}
