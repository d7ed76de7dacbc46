using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.DAL
{
    /// <summary>
    /// Adds Active-flag queries to the base DAL operations.
    /// </summary>
    public interface IGeoLocationDAL:IDALBase<GeoLocation>
    {
        /// <summary>
        /// Obtém todas as localizaçőes  (GeoLocation) ativas
        /// </summary>
        IList<GeoLocation> GetAllActiveGeoLocation();
        /// <summary>
        /// Returns the locations whose Active flag is false.
        /// </summary>
        IList<GeoLocation> GetAllInactiveGeoLocation();
    }
}
