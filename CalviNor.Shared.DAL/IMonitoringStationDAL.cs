/*
 * Data access contract for monitoring stations. On top of the base entity operations, it declares
 * lookups that take a name and station type, a station type alone, or a Parameter. Some variants
 * return lists sorted by name.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface IMonitoringStationDAL : IDALBase<MonitoringStation>
    {
        IList<MonitoringStation> GetSortByName();

        MonitoringStation GetByNameAndType( string monitoringStationName, MonitoringStation.MonitoringStationTypes type );

        IList<MonitoringStation> GetByType( MonitoringStation.MonitoringStationTypes monitoringStationTypes );
        IList<MonitoringStation> GetByTimeSeriesParameter( Parameter p );
        IList<MonitoringStation> GetByTimeSeriesParameterSortByName( Parameter p );
        IList<MonitoringStation> GetByMovingTimeSeriesParameter( Parameter p );
    }
}
