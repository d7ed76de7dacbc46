/*
 * Repository for InagMonitoringStation entities. It adds a name-ordered listing built with an
 * NHibernate criteria query on the session held by the scope.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;

    public class InagMonitoringStationDAL : DALBase<InagMonitoringStation>, IInagMonitoringStationDAL
    {
        #region Constructor

        public InagMonitoringStationDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods
        public IList<InagMonitoringStation> GetSortByName()
        {
            // The query has no filter, so every station is loaded. Ordering is ascending on Name,
            // as the database collates it.
            return Scope.Session.CreateCriteria(typeof(InagMonitoringStation)).AddOrder(Order.Asc("Name")).List<InagMonitoringStation>();
        }
        #endregion
    }
}
