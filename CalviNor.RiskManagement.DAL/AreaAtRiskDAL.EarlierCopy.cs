using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using NHibernate;
using NHibernate.Criterion;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Implementation of AreaAtRisk
    /// </summary>
    public class AreaAtRiskDAL : DALBase<AreaAtRisk>, IAreaAtRiskDAL
    {
        /// <summary>
        /// Construtor to session scope.
        /// </summary>
        /// <param name="scope">RiskManagement session scope</param>
        public AreaAtRiskDAL(ISessionScope scope)
            : base(scope)
        {

        }

        /// <summary>
        /// Devolve a area a partir da do tipo de risco e os dados georeferenciados
        /// </summary>
        /// <param name="geo">referêcia georeferenciada</param>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public AreaAtRisk GetAreaAtRiskByRiskType(GeoReferenceBase geo, RiskType.RiskTypes rt)
        {
            // All areas for the geometry are loaded, and the risk type is matched in memory.
            // Touching ar.RiskType may load each type. The first match wins, or null if there is
            // none.
            return base.Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                            .Add(Restrictions.Eq("GeoReferenceBase", geo))
                            .List<AreaAtRisk>().FirstOrDefault(delegate(AreaAtRisk ar) { return ar.RiskType.TypeOfRisk == rt; });            
        }

        /// <summary>
        /// Devolve a area a partir do código e tipo de risco
        /// </summary>
        /// <param name="areaCode">código da área</param>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public AreaAtRisk GetAreaAtRiskByAreaCode(string areaCode, RiskType rt)
        {
            // The join goes through GeoReferenceBase to match AreaCode. UniqueResult throws if the
            // same code and type appear twice.
            return base.Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                                .CreateAlias("GeoReferenceBase", "g")
                                .Add(Restrictions.Eq("g.AreaCode", areaCode))
                            .Add(Restrictions.Eq("RiskType", rt))
                            .UniqueResult<AreaAtRisk>();
        }

        /// <summary>
        /// Devolve todas as áreas ordenadas por nome
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public IList<AreaAtRisk> GetAllSortByName(RiskType.RiskTypes rt)
        {
            // rt is not used, so every area of every risk type comes back, sorted by Name.
            return base.Scope.Session.CreateCriteria(typeof(AreaAtRisk))
            .AddOrder(Order.Asc("Name"))
            .List<AreaAtRisk>();
            
        }

        /// <summary>
        /// Devolve todas as áreas num parent
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public IList<AreaAtRisk> GetAllByRiskType(RiskType rt)
        {
            // RiskType is compared as an entity, so this matches by identifier, not by TypeOfRisk.
            return base.Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .Add(Restrictions.Eq("RiskType", rt))
                .List<AreaAtRisk>();
        }


        /// <summary>
        /// Devolve todos as áreas num parent e sub-áreas
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public IList<AreaAtRisk> GetAllByRiskTypeExtended(RiskType rt)
        {
            // This is raw SQL on a column alias. rt.Name is used as a prefix, so for example
            // "Fire" also matches "Fire Forest". Only rows with Parent true are kept. A null rt
            // throws.
            return base.Scope.Session.CreateCriteria(typeof(AreaAtRisk))                                
                                .CreateAlias("RiskType", "rt")
                                .Add(Restrictions.Sql("rt.name like ?", rt.Name + "%", NHibernateUtil.String))
                                .Add(Restrictions.Eq("Parent", true))
                                .List<AreaAtRisk>();
        }
    }
}
