using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Interface Implementation para os níveis de risco em uma área de risco
    /// </summary>
    public interface IRiskLevelAtAreaAtRiskDAL : IDALBase<RiskLevelAtAreaAtRisk>
    {
        /// <summary>
        /// Devolve os níveis de risco numa área de risco
        /// </summary>
        /// <param name="areaAtRisk">área de risco a pesquisar</param>
        /// <returns></returns>
        IList<RiskLevelAtAreaAtRisk> GetAllRiskByArea(AreaAtRisk areaAtRisk);

        /// <summary>
        /// Encontra todas as implementações deste nível de risco
        /// </summary>
        /// <param name="riskLevel">Nível de risco a pesquisar</param>
        /// <returns></returns>
        IList<RiskLevelAtAreaAtRisk> GetByRiskLevel(RiskLevel riskLevel);

        /// <summary>
        /// Devolve todas as implementações de um determinado tipo de risco
        /// </summary>
        /// <param name="riskType">tipo de risco</param>
        /// <returns></returns>
        IList<RiskLevelAtAreaAtRisk> GetAllByRiskType(RiskType riskType);

        /// <summary>
        /// Devolve todas as implementações dos níveis de risco que contenham os testes lógicos definidos
        /// </summary>
        /// <param name="riskType">tipo de risco</param>
        /// <param name="areaAtRisk">área de risco a implementar</param>
        /// <returns></returns>
        IList<RiskLevelAtAreaAtRisk> GetAllAreasWithAllLoggicalTestsDefined(RiskType riskType, AreaAtRisk areaAtRisk);
    }
}
