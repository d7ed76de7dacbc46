using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
using CalviNor.GeographicFeatures.Domain;
using System.Linq;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Suporta o acesso á informação das sirenes de um determinado concelho
    /// </summary>
    public class OutdoorDAL : DALBase<Outdoor>, IOutdoorDAL
    {
        public OutdoorDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Pesquisa de todas as entidades existentes por ordem alfabética
        /// </summary>
        public IList<Outdoor> GetAllSortByName()
        {
            // The ordering follows the database collation for Name.
            return base.Scope.Session.CreateCriteria(typeof(Outdoor))
            .AddOrder(Order.Asc("Name"))
            .List<Outdoor>();
        }
        /// <summary>
        /// Pesquisa de uma sirene consoante o seu nome
        /// </summary>
        /// <param name="name">nome da sirene a pesquisar</param>
        /// <returns></returns>
        public Outdoor GetByName(string name)
        {
            // UniqueResult returns null when nothing matches and throws when more than one sirene
            // shares the name.
            return base.Scope.Session.CreateCriteria(typeof(Outdoor))
            .Add(Restrictions.Eq("Name", name))
                    .UniqueResult<Outdoor>();

        }
        /// <summary>
        /// Pesquisa de uma sirene consoante a sua descrição
        /// </summary>
        /// <param name="description">descrição da sirene</param>
        /// <returns></returns>
        public IList<Outdoor> GetByDescription(string description)
        {
            // Like with no MatchMode passes the string through unchanged. Callers must add any %
            // wildcards themselves, and without them this is equality.
            return base.Scope.Session.CreateCriteria(typeof(Outdoor))
            .Add(Restrictions.Like("Description", description))
            .List<Outdoor>();
        }
        /// <summary>
        /// Pesquisa as sirenes que não estão a operar
        /// </summary>
        public IList<Outdoor> GetInoperationalOutdoors()
        {
            // This filters on the Inoperational flag and Name order. GetAllOperationalOutdoors
            // filters on a separate Operational property, so the two lists need not complement
            // each other.
            return base.Scope.Session.CreateCriteria(typeof(Outdoor))
            .Add(Restrictions.Eq("Inoperational", true))
            .AddOrder(Order.Asc("Name"))
            .List<Outdoor>();
        }

        /// <summary>
        /// Pesquisa de todas as sirenes que estão operacionais
        /// </summary>
        public IList<Outdoor> GetAllOperationalOutdoors()
        {
            return base.Scope.Session.CreateCriteria(typeof(Outdoor))
            .Add(Restrictions.Eq("Operational", true))
            .AddOrder(Order.Asc("Name"))
            .List<Outdoor>();
        }




        /// <summary>
        /// Pesquisa de sirenes pela sua localização
        /// </summary>
        /// <param name="AreaName">área a pesquisa, por exemplo um concelho</param>
        /// <returns></returns>
        public IList<Outdoor> GetOutdoorByLocation(GeoReferenceBase AreaName)
        {
            // This loads every sirene into memory and tests geometry there, so the cost grows with
            // the whole table rather than the area.
            IList<Outdoor> o = base.GetAll();

            // Contains follows the GeoAPI spatial predicate. A sirene lying on the area boundary
            // is not contained, and a null geometry throws.
            return o.Where(i => AreaName.Geometry.Contains(i.Geometry)).ToList();
        }
    }
}
