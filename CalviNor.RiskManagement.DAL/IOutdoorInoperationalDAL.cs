using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for IOutdoorInoperationalDAL
    /// </summary>
    public interface IOutdoorInoperationalDAL : IDALBase<OutdoorInoperational>
    {
        /// <summary>
        /// Retorna o primeiro registo de inoperacionalidade de uma dada sirene.
        /// </summary>
        /// <param name="Od">A sirene a pesquisar</param>
        /// <returns></returns>
        OutdoorInoperational GetInoperationalDate(Outdoor Od);

        /// <summary>
        /// Retorna o histórico de todos os registos de inoperacionalidade de uma dada sirene ordenados por data
        /// </summary>
        /// <param name="Od">Sirene a pesquisar</param>
        /// <returns></returns>
        IList<OutdoorInoperational> GetInoperationalHistory(Outdoor Od);
    }
}
