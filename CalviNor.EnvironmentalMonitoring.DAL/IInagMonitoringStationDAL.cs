/*
 * Extends the generic repository contract with one query that lists every InagMonitoringStation,
 * ordered by its Name property.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    public interface IInagMonitoringStationDAL : PT.FrameworkIntegration.DAL.IDALBase<InagMonitoringStation>
    {
        #region Interface methods

        IList<InagMonitoringStation> GetSortByName();
        #endregion
    }
}
