using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.DAL
{
    /// <summary>
    /// Adds a query filtered through the linked GeoLocation.
    /// </summary>
    public interface IGeoLocationIndexesDAL : IDALBase<GeoLocationIndexes>
    {
        /// <summary>
        /// Obtém todas as localizaçőes  (GeoLocationIndexes) ativas
        /// </summary>
        IList<GeoLocationIndexes> GetAllActiveGeoLocation();
    }
  
}
