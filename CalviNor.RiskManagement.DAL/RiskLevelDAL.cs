/*
 * Queries the risk levels of one risk type, matched through an inner join on RiskType and its
 * TypeOfRisk enum. The list methods differ only in sort direction and in whether level 0 is kept:
 * GetAllSortByNameOrder keeps it, and the others start at 1. The single lookups by name or level
 * number return null when nothing matches and throw when more than one row matches.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    public class RiskLevelDAL : DALBase<RiskLevel>,IRiskLevelDAL
    {
        public RiskLevelDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<RiskLevel> GetRiskLevelSortByName(RiskType.RiskTypes riskTypeName)
        {
            // Levels 0, 1, 2 and 3 come back as 3, 2, 1: zero is excluded and the highest comes
            // first. GetSortByNameOrder returns the same set as 1, 2, 3.
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))
                .Add(Restrictions.Gt("Level", 0))
                .AddOrder(Order.Desc("Level"))
                .List<RiskLevel>();
        }
        public IList<RiskLevel> GetSortByNameOrder(RiskType.RiskTypes riskTypeName)
        {
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))
                .Add(Restrictions.Gt("Level", 0))
                .AddOrder(Order.Asc("Level"))
                .List<RiskLevel>();
        }     
        
        public RiskLevel GetRiskLevelByNameAndType(string name, RiskType.RiskTypes riskTypeName)
        {
            // The name and type filters together must match at most one row, because UniqueResult
            // throws on more.
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))
                .Add(Restrictions.Eq("Name", name))
                .UniqueResult<RiskLevel>();

        }

        public RiskLevel GetRiskLevel(int level, RiskType.RiskTypes riskTypeName)
        {
            // Level 0 can be fetched here, unlike in the sorted lists that start above zero.
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))
                .Add(Restrictions.Eq("Level", level))
                .UniqueResult<RiskLevel>();

        }
             
       /// <summary>
       /// Highest level above 0 for the risk type, or null when there is none.
       /// </summary>
       public RiskLevel GetRiskLevelSortByLevelNumber(RiskType.RiskTypes riskTypeName)
        {
            // Applying SetMaxResults(1) after the descending sort lets UniqueResult succeed when
            // several levels exist; for levels 1, 2 and 3 it returns 3.
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))
                .Add(Restrictions.Gt("Level", 0))
                .AddOrder(Order.Desc("Level"))
                .SetMaxResults(1)
                .UniqueResult<RiskLevel>();
        }
        //lista de niveis
        public IList<RiskLevel> GetAllSortByNameOrder(RiskType.RiskTypes riskTypeName)
        {
            // Without the Level > 0 filter, level 0 is included, so levels 0, 1 and 2 come back in
            // that order.
            return Scope.Session.CreateCriteria(typeof(RiskLevel))
                .CreateAlias("RiskType", "rt")
                .Add(Restrictions.Eq("rt.TypeOfRisk", riskTypeName))               
                .AddOrder(Order.Asc("Level"))
                .List<RiskLevel>();

            
        }
    }
}
