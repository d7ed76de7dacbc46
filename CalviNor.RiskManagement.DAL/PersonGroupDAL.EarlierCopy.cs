using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for PersonGroupDAL
    /// </summary>
    public class PersonGroupDAL : DALBase<PersonGroup>,IPersonGroupDAL
    {
        public PersonGroupDAL(ISessionScope sc)
            : base(sc)
        {

        }
        /// <summary>
        /// Pesquisa de todas as entidades existentes por ordem alfabética
        /// </summary>
        public IList<PersonGroup> GetAllSortByName()
        {
            // Sorted by Name according to the database collation.
            return base.Scope.Session.CreateCriteria(typeof(PersonGroup))
            .AddOrder(Order.Asc("Name"))
            .List<PersonGroup>();

        }
        /// <summary>
        /// Pesquisa de um grupo a partir do seu nome
        /// </summary>
        /// <param name="name">nome do grupo</param>
        /// <returns></returns>
        public IList<PersonGroup> GetGroupByName(string name)
        {
            // Like with no MatchMode; wildcards must come from the caller.
            return base.Scope.Session.CreateCriteria(typeof(PersonGroup))
            .Add(Restrictions.Like("Name", name))
            .List<PersonGroup>();

        }
        /// <summary>
        /// Pesquisa dos grupo de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        public IList<PersonGroup> GetGroupByPerson(string name)
        {
            // Groups are matched through their Persons collection. A group can repeat if it holds
            // several people with that name.
            return base.Scope.Session.CreateCriteria(typeof(PersonGroup))
            .CreateAlias("Persons", "p")
            .Add(Restrictions.Eq("p.Name", name))
            .List<PersonGroup>();

        }

        /// <summary>
        /// Pesquisa dos grupo de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        public IList<PersonGroup> GetGroupByPersonLike(string name)
        {
            // This is a substring match, so %name% matches partial names.
            return base.Scope.Session.CreateCriteria(typeof(PersonGroup))
            .CreateAlias("Persons", "p")
            .Add(Restrictions.Like("p.Name", name, MatchMode.Anywhere))
            .List<PersonGroup>();

        }
    }
}
