/*
 * Looks up when an outdoor entity was recorded as inoperational, either only the latest entry or
 * the full history. Both queries filter on the Outdoor association and sort by DateInoperational
 * descending.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
namespace CalviNor.RiskManagement.DAL
{
    public class OutdoorInoperationalDAL : DALBase<OutdoorInoperational>, IOutdoorInoperationalDAL
    {
        public OutdoorInoperationalDAL(ISessionScope sc)
            : base(sc)
        { }

        public OutdoorInoperational GetInoperationalDate(Outdoor Od)
        {
            // Applying SetMaxResults(1) after the descending sort stops UniqueResult from throwing
            // when several entries exist. With two entries the later one is returned, and with
            // none the result is null.
            return Scope.Session.CreateCriteria(typeof(OutdoorInoperational))
                .Add(Restrictions.Eq("Outdoor", Od))
                .AddOrder(Order.Desc("DateInoperational"))
                .SetMaxResults(1)
                .UniqueResult<OutdoorInoperational>();
            
        }

       public IList<OutdoorInoperational> GetInoperationalHistory(Outdoor Od)
        {            
            return Scope.Session.CreateCriteria(typeof(OutdoorInoperational))
                .Add(Restrictions.Eq("Outdoor", Od))
                .AddOrder(Order.Desc("DateInoperational"))                
                .List<OutdoorInoperational>();
        }
       
   }
}
