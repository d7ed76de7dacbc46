/*
 * Looks up and lists Parameter entities with HQL queries on the session of the scope passed to the
 * base class. Both lookups cap the query at one row, so a duplicated name yields one match instead
 * of an error. The two list methods differ only in their sort key.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class ParameterDAL : DALBase<Parameter>, IParameterDAL
    {
        public ParameterDAL(ISessionScope sc) : base(sc) { }

        /// <summary>
        /// With no match the result is null; with several, one of them is returned, and which one
        /// is not fixed because the query has no order.
        /// </summary>
        public Parameter GetByName(string Name)
        {
            return Scope.Session.CreateQuery("from Parameter P where P.Name = :Name")
                .SetString("Name", Name).SetMaxResults(1).UniqueResult<Parameter>();
        }

        public Parameter GetByDisplayName(string displayName)
        {
            return Scope.Session.CreateQuery("from Parameter P where P.DisplayName = :DisplayName")
                .SetString("DisplayName", displayName).SetMaxResults(1).UniqueResult<Parameter>();
        }

        /// <summary>
        /// Sorted by display name.
        /// </summary>
        public IList<Parameter> GetSorted()
        {
            // Delegates to GetSortByDisplayName, so both give the same order.
            return GetSortByDisplayName();
        }

        public IList<Parameter> GetSortByName()
        {
            return Scope.Session.CreateQuery("from Parameter P order by P.Name").List<Parameter>();
        }

        public IList<Parameter> GetSortByDisplayName()
        {
            return Scope.Session.CreateQuery("from Parameter P order by P.DisplayName").List<Parameter>();
        }
    }
}
