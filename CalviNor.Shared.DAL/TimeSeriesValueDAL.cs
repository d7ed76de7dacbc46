/*
 * Reads TimeSeriesValue rows through the base class's NHibernate session. HQL handles the
 * date-range and nearest-value queries, and Criteria handles the per-series, exact-instant and
 * earliest/latest lookups. Every date range includes both ends, and every list is ordered by
 * Instant ascending. Single-value methods go through UniqueResult, so they return null when no row
 * matches.
 */
using System;
using PT.FrameworkIntegration.DAL;
using System.Collections.Generic;
using NHibernate.Criterion;
using proj = NHibernate.Criterion.Projections;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public partial class TimeSeriesValueDAL : DALBase<TimeSeriesValue>, ITimeSeriesValueDAL
    {
        public TimeSeriesValueDAL( ISessionScope sc )
            : base( sc )
        {
        }

        /// <summary>
        /// Both bounds are inclusive, so values stamped exactly at StartDate or EndDate are
        /// returned. Passing the same instant for both yields only values at that instant.
        /// </summary>
        public IList<TimeSeriesValue> GetByStartDateAndEndDate( TimeSeries TimeSeries, DateTime StartDate, DateTime EndDate)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.TimeSeries = :TimeSeries and TSV.Instant >= :StartDate and TSV.Instant <= :EndDate order by TSV.Instant")
                    .SetEntity("TimeSeries", TimeSeries)
                        .SetDateTime("StartDate", StartDate)
                            .SetDateTime("EndDate", EndDate).List<TimeSeriesValue>();
        }

        /// <summary>
        /// The ID paths join through the owning series, so values of every series for that station
        /// and parameter are merged. For example, a measured and a modelled series for one pair
        /// come back interleaved by Instant.
        /// </summary>
        public IList<TimeSeriesValue> GetByStartDateAndEndDate( Int64 StationID, Int64 ParameterID, DateTime StartDate, DateTime EndDate)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.TimeSeries.MonitoringStation.ID = :StationID and TSV.TimeSeries.Parameter.ID =:ParameterID and TSV.Instant >= :StartDate and TSV.Instant <= :EndDate order by TSV.Instant")
                    .SetInt64("StationID", StationID)
                        .SetInt64("ParameterID", ParameterID)
                            .SetDateTime("StartDate", StartDate)
                                .SetDateTime("EndDate", EndDate).List<TimeSeriesValue>();
        }

        /// <summary>
        /// Finds the nearest value on one side of Instant. With Before set, it takes the latest
        /// value at or before it using descending order; otherwise it takes the earliest value at
        /// or after it using ascending order. An exact match wins on either side. SetMaxResults(1)
        /// lets UniqueResult see a single row. With values at 10:00 and 11:00 and Instant 10:30,
        /// Before yields 10:00 and otherwise 11:00. Returns null when nothing lies on that side.
        /// </summary>
        public TimeSeriesValue GetTimeSeriesValue( TimeSeries TimeSeries, DateTime Instant, bool Before )
        {
            string hql;

            if ( Before )
                hql = "from TimeSeriesValue TSV where TSV.TimeSeries = :TimeSeries and TSV.Instant <= :Instant order by TSV.Instant desc";
            else
                hql = "from TimeSeriesValue TSV where TSV.TimeSeries = :TimeSeries and TSV.Instant >= :Instant order by TSV.Instant asc";

            return Scope.Session.CreateQuery( hql )
                    .SetEntity("TimeSeries", TimeSeries)
                        .SetDateTime("Instant", Instant)
                            .SetMaxResults(1).UniqueResult<TimeSeriesValue>();
        }

        /// <summary>
        /// Matches Instant exactly, so a date off by any fraction of a second returns null.
        /// UniqueResult throws if the series holds two values with the same Instant.
        /// </summary>
        public TimeSeriesValue GetTimeSeriesValueByTimeSeriesAndDate( TimeSeries TimeSeries, DateTime date )
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeriesValue))
                    .Add( Restrictions.Eq( "TimeSeries", TimeSeries ) )
                        .Add( Restrictions.Eq( "Instant", date ) )
                            .AddOrder(Order.Asc("Instant")).UniqueResult<TimeSeriesValue>();
        }

        /// <summary>
        /// Returns every value of one series in time order with no date bounds, so a long series
        /// loads in full.
        /// </summary>
        public IList<TimeSeriesValue> GetByTimeSeries( TimeSeries TimeSeries)
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeriesValue))
                .Add(Restrictions.Eq("TimeSeries", TimeSeries))
                        .AddOrder(Order.Asc("Instant")).List<TimeSeriesValue>();
        }

        /// <summary>
        /// Get MAX Instant for all TimeSeriesValue entries
        /// </summary>
        public TimeSeriesValue GetMaxDate()
        {
            // Sorts values across all series by Instant descending and returns the whole first
            // row, or null when the table is empty.
            return Scope.Session.CreateCriteria(typeof(TimeSeriesValue))
                    .AddOrder(Order.Desc("Instant"))
                        .SetMaxResults(1).UniqueResult<TimeSeriesValue>();
        }

        /// <summary>
        /// Get MIN Instant for all TimeSeriesValue entries
        /// </summary>
        public TimeSeriesValue GetMinDate()
        {
            // Mirror of GetMaxDate using ascending order, so the first row is the earliest value.
            return Scope.Session.CreateCriteria(typeof(TimeSeriesValue))
                    .AddOrder(Order.Asc("Instant"))
                        .SetMaxResults(1).UniqueResult<TimeSeriesValue>();
            
        }

        /// <summary>
        /// Filters on the series' Parameter, so values from every series of that parameter,
        /// whatever their station or model domain, are merged into one time-ordered list.
        /// </summary>
        public IList<TimeSeriesValue> GetByParameterStartEndDate(Parameter parameter, DateTime StartDate, DateTime EndDate)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.TimeSeries.Parameter = :Parameter and TSV.Instant >= :StartDate and TSV.Instant <= :EndDate order by TSV.Instant")
                    .SetEntity("Parameter", parameter)
                            .SetDateTime("StartDate", StartDate)
                                .SetDateTime("EndDate", EndDate).List<TimeSeriesValue>();
        }

        #region ITimeSeriesValueDAL Members

        /// <summary>
        /// Like the parameter variant, but merges values from all series of one station across
        /// every parameter.
        /// </summary>
        public IList<TimeSeriesValue> GetByMonitoringStationStartDateAndEndDate(MonitoringStation MonitoringStation, DateTime StartDate, DateTime EndDate)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.TimeSeries.MonitoringStation = :MonitoringStation and TSV.Instant >= :StartDate and TSV.Instant <= :EndDate order by TSV.Instant")
                    .SetEntity("MonitoringStation", MonitoringStation)
                        .SetDateTime("StartDate", StartDate)
                            .SetDateTime("EndDate", EndDate).List<TimeSeriesValue>();
        }

        #endregion

        /// <summary>
        /// Applies no series filter, so every value in the inclusive window from every series is
        /// returned sorted by Instant. A wide window can load the whole table.
        /// </summary>
        public IList<TimeSeriesValue> GetByStartDateAndEndDate(DateTime StartDate, DateTime EndDate)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.Instant >= :StartDate and TSV.Instant <= :EndDate order by TSV.Instant")
                .SetDateTime("StartDate", StartDate)
                    .SetDateTime("EndDate", EndDate).List<TimeSeriesValue>();
        }
    }
}
