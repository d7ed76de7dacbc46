using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Every method is keyed by the RiskTypes enum, and the implementation filters the full level
    /// list in memory.
    /// </summary>
    public interface IRiskLevelDAL:IDALBase<RiskLevel>
    {
        /// <summary>
        /// Retorna uma coleção com os níveis de risco do tipo indicado
        /// </summary>
        IList<RiskLevel> GetRiskLevelSortByName(RiskType.RiskTypes RiskTypeName);

        /// <summary>
        /// Pesquisa pelo tipo e ordena por ordem decrescente de nível
        /// </summary>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        IList<RiskLevel> GetSortByNameOrder(RiskType.RiskTypes riskTypeName);


        /// <summary>
        /// Pesquisa por nome
        /// </summary>
        /// <param name="name">nome do nível de risco</param>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        RiskLevel GetRiskLevelByNameAndType(string name,RiskType.RiskTypes riskTypeName);

        /// <summary>
        /// Pesquisa por level
        /// </summary>
        /// <param name="level">numero do nível de risco</param>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        RiskLevel GetRiskLevel(int level, RiskType.RiskTypes riskTypeName);

        /// <summary>
        /// Pesquisa o nível de risco mais alto do tipo indicado
        /// </summary>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns>Nível de risco mais alto</returns>
        RiskLevel GetRiskLevelSortByLevelNumber( RiskType.RiskTypes riskTypeName);

        /// <summary>
        /// Pesquisa os níveis de risco por ordem alfabética de nome
        /// </summary>
        /// <param name="riskTypeName">tipo de risco (incêndio ou cheias)</param>
        IList<RiskLevel> GetAllSortByNameOrder(RiskType.RiskTypes riskTypeName);
  
    }
}
