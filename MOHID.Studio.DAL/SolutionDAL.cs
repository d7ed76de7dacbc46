/*
 * Solution data access over DALBase, offering a case-insensitive name lookup and a list ordered by
 * SolutionName.
 */
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

using MOHID.Studio.Domain;


namespace MOHID.Studio.DAL
{
    public class SolutionDAL:DALBase<Solution>,ISolutionDAL
    {
        public SolutionDAL(ISessionScope sessionScope): base(sessionScope)
        {
        }

        public Solution GetByName(string solutionName)
        {
            // InsensitiveLike without a MatchMode compares the whole string case-insensitively, so
            // "Demo" finds "demo"; wildcard characters in the argument still act as patterns.
            return Scope.Session.CreateCriteria(typeof(Solution)).Add(Restrictions.InsensitiveLike("SolutionName", solutionName)).UniqueResult<Solution>();
        }

        public IList<Solution> GetSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(Solution)).AddOrder(Order.Asc("SolutionName")).List<Solution>();
        }
    }
}
