/*
 * Reads the links between areas at risk and risk levels. Where results are sorted, they are
 * ordered by the joined level number ascending. The two risk-type queries keep only links that
 * have no LogicalTest and a level above 1; the second of them also narrows the result to one area.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    public class RiskLevelAtAreaAtRiskDAL : DALBase<RiskLevelAtAreaAtRisk>, IRiskLevelAtAreaAtRiskDAL
    {
        public RiskLevelAtAreaAtRiskDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<RiskLevelAtAreaAtRisk> GetAllRiskByArea(AreaAtRisk areaAtRisk)
        {
            // The RiskLevel alias is the inner join needed to sort on Level, so links without a
            // level are left out.
            return Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .CreateAlias("RiskLevel", "rl")
                .Add(Restrictions.Eq("AreaAtRisk", areaAtRisk))
                .AddOrder(Order.Asc("rl.Level"))
                .List<RiskLevelAtAreaAtRisk>();
        }



        public IList<RiskLevelAtAreaAtRisk> GetByRiskLevel(RiskLevel riskLevel)
        {
            return Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .Add(Restrictions.Eq("RiskLevel", riskLevel))
                .List<RiskLevelAtAreaAtRisk>();
        }

        public IList<RiskLevelAtAreaAtRisk> GetAllByRiskType(RiskType riskType)
        {
            // Gt with 1 is strict: for levels 1, 2 and 3, only the links at 2 and 3 come back.
            // IsNull drops every link that already has a LogicalTest set.
            return Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .CreateAlias("AreaAtRisk", "aat")
                .CreateAlias("RiskLevel", "rl")
                .Add(Restrictions.Eq("aat.RiskType", riskType))
                .Add(Restrictions.IsNull("LogicalTest"))
                .Add(Restrictions.Gt("rl.Level", 1))
                .AddOrder(Order.Asc("rl.Level"))
                .List<RiskLevelAtAreaAtRisk>();
        }



        public IList<RiskLevelAtAreaAtRisk> GetAllAreasWithAllLoggicalTestsDefined(RiskType riskType, AreaAtRisk areaAtRisk)
        {
            // These are the same filters as GetAllByRiskType plus the area match. The area's
            // RiskType is still checked through the alias, so an area of another type gives an
            // empty list.
            return Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .CreateAlias("AreaAtRisk", "aat")
                .CreateAlias("RiskLevel", "rl")
                .Add(Restrictions.Eq("AreaAtRisk", areaAtRisk))
                .Add(Restrictions.Eq("aat.RiskType", riskType))
                .Add(Restrictions.IsNull("LogicalTest"))
                .Add(Restrictions.Gt("rl.Level", 1))
                .AddOrder(Order.Asc("rl.Level"))
                .List<RiskLevelAtAreaAtRisk>();
        }
    }
}
