using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for MaintenanceDAL
    /// </summary>
    public class MaintenanceDAL : DALBase<Maintenance>, IMaintenanceDAL
    {
        public MaintenanceDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Retorna o histórico das fases de manutenção de uma determinada sirene
        /// desde o início da sua colocação até ao anterior selecionado
        /// </summary>
        /// <param name="Od">a sirene a pesquisar</param>
        /// <returns></returns>


        public IList<Maintenance> GetMaintenanceHistoryByOutdoor(Outdoor Od)
        {
            // The most recent EndDate comes first.
            return base.Scope.Session.CreateCriteria(typeof(Maintenance))
                .Add(Restrictions.Eq("Outdoor", Od))
                .AddOrder(Order.Desc("EndDate"))
            .List<Maintenance>();
        }
    }
}
