/*
 * Runs HQL queries for moving time series through the scope's session, filtered by parameter,
 * station and date.
 */
using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class MovingTimeSeriesDAL : DALBase<MovingTimeSeries>, IMovingTimeSeriesDAL
    {
        public MovingTimeSeriesDAL(ISessionScope sc) : base(sc) { }

        public IList<MovingTimeSeries> GetByParameter(Parameter Parameter)
        {
            // Matches the parameter entity itself, as do the other SetEntity filters.
            return Scope.Session.CreateQuery("from MovingTimeSeries MTS where MTS.Parameter = :Parameter")
                .SetEntity("Parameter", Parameter).List<MovingTimeSeries>();
        }

        public IList<MovingTimeSeries> GetByMonitoringStation(MonitoringStation monitoringStation)
        {
            return Scope.Session.CreateQuery("from MovingTimeSeries MTS where MTS.MonitoringStation = :MonitoringStation")
                .SetEntity("MonitoringStation", monitoringStation).List<MovingTimeSeries>();
        }

        public MovingTimeSeries GetByMonitoringStationAndParameter(MonitoringStation monitoringStation, Parameter parameter)
        {
            // Null when the pair has no series; more than one match makes UniqueResult throw.
            return Scope.Session.CreateQuery("from MovingTimeSeries MTS where MTS.MonitoringStation = :MonitoringStation and MTS.Parameter = :Parameter")
                .SetEntity("MonitoringStation", monitoringStation).SetEntity("Parameter", parameter).UniqueResult<MovingTimeSeries>();
        }

        /// <summary>
        /// The series of the parameter at the station taken on startDate.
        /// </summary>
        public IList<MovingTimeSeries> GetByParameterMonitoringStationAndDate(Parameter parameter, MonitoringStation ms, DateTime startDate)
        {
            // Date is compared for equality, so startDate must match the stored value exactly,
            // time of day included: midnight does not match a series stored at 12:00.
            return Scope.Session.CreateQuery("from MovingTimeSeries MTS where MTS.Parameter = :Parameter and MTS.MonitoringStation = :MonitoringStation and MTS.Date = :Date")
                .SetEntity("Parameter", parameter).SetEntity("MonitoringStation", ms).SetDateTime("Date", startDate).List<MovingTimeSeries>();
        }

        public IList<Parameter> GetParameters()
        {
            // Each parameter appears once, however many moving series use it.
            return Scope.Session.CreateQuery("select distinct MTS.Parameter from MovingTimeSeries MTS").List<Parameter>();
        }
    }
}
