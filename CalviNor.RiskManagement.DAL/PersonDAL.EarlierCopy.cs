using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for PersonDAL
    /// </summary>
    public class PersonDAL : DALBase<Person>,IPersonDAL
    {
        public PersonDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Devolve todos as pessoas existentes por ordem alfabética
        /// </summary>
        public IList<Person> GetAllSortByName()
        {
            // Sorted by Name according to the database collation.
            return base.Scope.Session.CreateCriteria(typeof(Person))
             .AddOrder(Order.Asc("Name"))
             .List<Person>();
        }
        /// <summary>
        /// Devolve a parte de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        public IList<Person> GetPersonByName(string name)
        {
            // Without wildcards this acts as equality. The caller supplies any % signs.
            return base.Scope.Session.CreateCriteria(typeof(Person))
            .Add(Restrictions.Like("Name", name))
            .List<Person>();
        }

        /// <summary>
        /// Devolve a parte de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        public IList<Person> GetPersonByNameLike(string name)
        {
            // MatchMode.Anywhere wraps the name as %name%, so "Ana" matches "Mariana".
            return base.Scope.Session.CreateCriteria(typeof(Person))
            .Add(Restrictions.Like("Name", name,MatchMode.Anywhere))
            .List<Person>();
        }


        /// <summary>
        /// Devolve a parte de uma pessoa consoante o nome do grupo a que esta pertence
        /// </summary>
        /// <param name="name">nome do grupo</param>
        /// <returns></returns>
        public IList<Person> GetPersonByGroup(string name)
        {
            // A person belonging to several groups appears once per matching group row.
            return base.Scope.Session.CreateCriteria(typeof(Person))
            .CreateAlias("PersonGroup", "pg")
            .Add(Restrictions.Eq("pg.Name", name))
            .List<Person>();
        }
    }
}
