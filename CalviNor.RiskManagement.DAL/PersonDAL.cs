/*
 * Queries persons with NHibernate criteria and sorts results by FirstName, then LastName. Exact
 * and substring searches work on the FullName property, and the group search joins through the
 * Groups association.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    public class PersonDAL : DALBase<Person>,IPersonDAL
    {
        public PersonDAL(ISessionScope sc)
            : base(sc)
        { }
        public IList<Person> GetAllSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(Person))
                    .AddOrder(Order.Asc("FirstName"))
                    .AddOrder(Order.Asc("LastName"))
                    .List<Person>();
        }

        public IList<Person> GetPersonByName(string name)
        {
            return Scope.Session.CreateCriteria(typeof(Person))
                    .Add(Restrictions.Eq("FullName", name))
                    .AddOrder(Order.Asc("FirstName"))
                    .AddOrder(Order.Asc("LastName"))
                    .List<Person>();
        }

        public IList<Person> GetPersonByNameLike(string name)
        {
            // MatchMode.Anywhere puts wildcards on both sides of the text, so "ann" matches any
            // FullName that contains it.
            return Scope.Session.CreateCriteria(typeof(Person))
                 .Add(Restrictions.Like("FullName", name, MatchMode.Anywhere))
                 .AddOrder(Order.Asc("FirstName"))
                 .AddOrder(Order.Asc("LastName"))
                 .List<Person>();
        }

        public IList<Person> GetPersonByGroup(string name)
        {
            // CreateCriteria moves both the filter and the order onto the joined group, so Name
            // here is the group's name. List still returns the root Person entities. A person who
            // belongs to two groups with that name appears twice.
            return Scope.Session.CreateCriteria(typeof(Person))
                .CreateCriteria("Groups")
                .Add(Restrictions.Eq("Name", name))
                .AddOrder(Order.Asc("Name"))
                .List<Person>();
        }
    }
}
