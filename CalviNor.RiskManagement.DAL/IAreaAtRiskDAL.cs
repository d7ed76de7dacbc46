using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Uploading the AreaAtRisk informations
    /// </summary>    
    public interface IAreaAtRiskDAL : IDALBase<AreaAtRisk>
    {
        /// <summary>
        /// Devolve a area a partir da do tipo de risco e os dados georeferenciados
        /// </summary>
        /// <param name="geo">referêcia georeferenciada</param>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        AreaAtRisk GetAreaAtRiskByRiskType(GeoReferenceBase geo, RiskType.RiskTypes rt);

        /// <summary>
        /// Devolve a area a partir do código e tipo de risco
        /// </summary>
        /// <param name="areaCode">código da área</param>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        AreaAtRisk GetAreaAtRiskByAreaCode(string areaCode, RiskType rt);

        /// <summary>
        /// Devolve todas as áreas ordenadas por nome
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        IList<AreaAtRisk> GetAllSortByName(RiskType.RiskTypes rt);

        /// <summary>
        /// Devolve todas as áreas num parent
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        IList<AreaAtRisk> GetAllByRiskType(RiskType rt);

        /// <summary>
        /// Devolve todos as áreas num parent e sub-áreas
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        IList<AreaAtRisk> GetAllByRiskTypeExtended(RiskType rt);
    }
}
