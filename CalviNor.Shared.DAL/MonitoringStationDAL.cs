/*
 * Runs HQL queries for monitoring stations through the session of the given scope; each method
 * returns mapped entities.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class MonitoringStationDAL : DALBase<MonitoringStation>, IMonitoringStationDAL
    {
        public MonitoringStationDAL(ISessionScope sc) : base(sc) { }

        public IList<MonitoringStation> GetSortByName()
        {
            return Scope.Session.CreateQuery("from MonitoringStation MS order by MS.Name").List<MonitoringStation>();
        }

        public MonitoringStation GetByNameAndType(string monitoringStationName, MonitoringStation.MonitoringStationTypes type)
        {
            // UniqueResult returns null when no station matches and throws when the name and type
            // match more than one.
            return Scope.Session.CreateQuery("from MonitoringStation MS where MS.Name = :Name and MS.StationType = :Type")
                .SetString("Name", monitoringStationName).SetParameter("Type", type).UniqueResult<MonitoringStation>();
        }

        public IList<MonitoringStation> GetByType(MonitoringStation.MonitoringStationTypes monitoringStationTypes)
        {
            return Scope.Session.CreateQuery("from MonitoringStation MS where MS.StationType = :Type")
                .SetParameter("Type", monitoringStationTypes).List<MonitoringStation>();
        }

        public IList<MonitoringStation> GetByTimeSeriesParameter(Parameter p)
        {
            // The exists subquery returns each station once, even when it has several series for
            // the parameter.
            return Scope.Session.CreateQuery("from MonitoringStation MS where exists (from TimeSeries TS where TS.MonitoringStation = MS and TS.Parameter = :Parameter)")
                .SetEntity("Parameter", p).List<MonitoringStation>();
        }

        public IList<MonitoringStation> GetByTimeSeriesParameterSortByName(Parameter p)
        {
            // Same filter as GetByTimeSeriesParameter, ordered by station name.
            return Scope.Session.CreateQuery("from MonitoringStation MS where exists (from TimeSeries TS where TS.MonitoringStation = MS and TS.Parameter = :Parameter) order by MS.Name")
                .SetEntity("Parameter", p).List<MonitoringStation>();
        }

        public IList<MonitoringStation> GetByMovingTimeSeriesParameter(Parameter p)
        {
            // Same pattern over moving series instead of fixed ones; stations with only fixed
            // series are not returned.
            return Scope.Session.CreateQuery("from MonitoringStation MS where exists (from MovingTimeSeries MTS where MTS.MonitoringStation = MS and MTS.Parameter = :Parameter)")
                .SetEntity("Parameter", p).List<MonitoringStation>();
        }
    }
}
