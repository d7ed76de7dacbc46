/*
 * Extends the generic repository contract with a query that returns only the PeriodicInagDownload
 * records whose Active flag is true.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    public interface IPeriodicInagDownloadDAL : PT.FrameworkIntegration.DAL.IDALBase<PeriodicInagDownload>
    {
        #region Interface methods

        IList<PeriodicInagDownload> GetActiveDownload();
        #endregion
    }
}
