/*
 * Reads person groups either by their own name or by a member. The plain lookups filter and sort
 * on the group's Name. The member searches join the Persons collection and test each member's
 * Name, either exactly or as a substring.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    public class PersonGroupDAL : DALBase<PersonGroup>,IPersonGroupDAL
    {
        public PersonGroupDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<PersonGroup> GetAllSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(PersonGroup))
                .AddOrder(Order.Asc("Name"))
                .List<PersonGroup>();
        }

        public IList<PersonGroup> GetGroupByName(string name)
        {
            return Scope.Session.CreateCriteria(typeof(PersonGroup))
                .Add(Restrictions.Eq("Name", name))
                .AddOrder(Order.Asc("Name"))
                .List<PersonGroup>();
        }

        public IList<PersonGroup> GetGroupByPerson(string name)
        {

            // The Name restriction sits on the Persons subcriteria, so it filters members rather
            // than groups. List still yields the groups themselves, once for each matching member.
            return Scope.Session.CreateCriteria(typeof(PersonGroup))
                .CreateCriteria("Persons")
                .Add(Restrictions.Eq("Name", name))
                .List<PersonGroup>();

        }

        public IList<PersonGroup> GetGroupByPersonLike(string name)
        {
            // MatchMode.Anywhere wraps the text in wildcards, so any member whose Name contains it
            // makes the group match.
            return Scope.Session.CreateCriteria(typeof(PersonGroup))
                .CreateCriteria("Persons")
                .Add(Restrictions.Like("Name", name, MatchMode.Anywhere))
                .List<PersonGroup>();
        }
    }
}
