/*
 * Returns the maintenance records of one outdoor entity, newest MaintenanceDate first. Matching on
 * the Outdoor association compares identifiers, and an outdoor with no records gives an empty list
 * rather than null.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
namespace CalviNor.RiskManagement.DAL
{
    public class MaintenanceDAL : DALBase<Maintenance>, IMaintenanceDAL
    {
        public MaintenanceDAL(ISessionScope sc)
            : base(sc)
        { }
        public IList<Maintenance> GetMaintenanceHistoryByOutdoor(Outdoor Od)
        {
            return Scope.Session.CreateCriteria(typeof(Maintenance))
                .Add(Restrictions.Eq("Outdoor", Od))
                .AddOrder(Order.Desc("MaintenanceDate"))
                .List<Maintenance>();
            
        }  
    }
}
