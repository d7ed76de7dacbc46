using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.DAL;
using NHibernate.Criterion;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for MaintenanceDAL
    /// </summary>
    public interface IMaintenanceDAL : IDALBase<Maintenance>
    {
        /// <summary>
        /// Retorna o histórico das fases de manutenção de uma determinada sirene
        /// desde o início da sua colocação até ao anterior selecionado
        /// </summary>
        /// <param name="Od">a sirene a pesquisar</param>
        /// <returns></returns>
        IList<Maintenance> GetMaintenanceHistoryByOutdoor(Outdoor Od);
    }
}
