using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Interface de implementação para os níveis de cor
    /// </summary>
    public interface IRiskLevelColorDAL : IDALBase<RiskLevelColor>
    {
        /// <summary>
        /// Devolve as cores por ordem alfabética de nome
        /// </summary>
        /// <returns></returns>
        IList<RiskLevelColor> GetAllSortByName();
    }
}
