/*
 * Reads area-at-risk records with NHibernate through the session held by the scope passed to the
 * base class. Each method builds one independent query. Areas are matched by their geographic
 * reference's name, by that reference's Description used as an area code, or by risk type, given
 * either as the enum value or as the RiskType entity. Single lookups use UniqueResult, so they
 * return null when nothing matches and throw when several rows match.
 */
using System.Collections.Generic;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate;
using NHibernate.Criterion;
using CalviNor.GeographicFeatures.Domain;
using NHibernate.Transform;

namespace CalviNor.RiskManagement.DAL
{
    public class AreaAtRiskDAL : DALBase<AreaAtRisk>, IAreaAtRiskDAL
    {
        public AreaAtRiskDAL(ISessionScope sc)
            : base(sc)
        { }
        public IList<AreaAtRisk> GetNameRiskLevel(string area)
        {

            // This is HQL with a named parameter, so the area name is bound as a value and not
            // pasted into the query text. A name that no reference carries yields an empty list.
            IQuery query = Scope.Session.CreateQuery("from AreaAtRisk aar where aar.GeoReferenceBase.Name = :ar");

            query.SetString("ar", area);

            return query.List<AreaAtRisk>();
        }
        public AreaAtRisk GetAreaAtRiskByRiskType(GeoReferenceBase geo, RiskType.RiskTypes rt)
        {
            // The RiskType alias is an inner join, and it lets the enum be compared on the joined
            // row. An area with no risk type can never match.
            return Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("GeoReferenceBase", geo))
                .Add(Restrictions.Eq("rt.TypeOfRisk", rt))
                .UniqueResult<AreaAtRisk>();
        }

        public AreaAtRisk GetAreaAtRiskByAreaCode(string areaCode, RiskType rt)
        {
            // The area code is compared with the georeference's Description, not with its Name.
            return Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .CreateAlias("GeoReferenceBase", "geo")
                  .Add(Restrictions.Eq("geo.Description", areaCode))
                .Add(Restrictions.Eq("RiskType", rt))
                .UniqueResult<AreaAtRisk>();
        }
        public IList<AreaAtRisk> GetAllSortByName(RiskType.RiskTypes rt)
        {
            return Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .CreateAlias("RiskType", "rt")
                .CreateAlias("GeoReferenceBase", "geo")
                .Add(Restrictions.Eq("rt.TypeOfRisk", rt))
                .AddOrder(Order.Asc("geo.Name"))
                .List<AreaAtRisk>();
        }

        public IList<AreaAtRisk> GetAllByRiskType(RiskType rt)
        {
            return Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .CreateAlias("GeoReferenceBase", "geo")
                .Add(Restrictions.Eq("RiskType", rt))
                .AddOrder(Order.Asc("geo.Name"))
                .List<AreaAtRisk>();
        }

        /// <summary>
        /// Join-fetching the RiskStatusList collection repeats each area once per status row. The
        /// transformer collapses those repeats in memory. Unlike GetAllByRiskType, this applies no
        /// ordering.
        /// </summary>
        public IList<AreaAtRisk> GetAllByRiskTypeExtended(RiskType rt)
        {
            return Scope.Session.CreateCriteria(typeof(AreaAtRisk))
                .Add(Restrictions.Eq("RiskType", rt))
                .SetFetchMode("GeoReferenceBase", FetchMode.Join)
                .SetFetchMode("RiskStatusList", FetchMode.Join)
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .List<AreaAtRisk>();
        }
    }
}
