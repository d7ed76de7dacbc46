using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Implementation para os níveis de risco de uma área de risco
    /// </summary>
    public class RiskLevelAtAreaAtRiskDAL : DALBase<RiskLevelAtAreaAtRisk>, IRiskLevelAtAreaAtRiskDAL
    {
        /// <summary>
        /// ISession
        /// </summary>
        /// <param name="scope">ISession onde contem os níveis de risco ao nível de área de risco</param>
        public RiskLevelAtAreaAtRiskDAL(ISessionScope scope)
            : base(scope)
        {

        }

        /// <summary>
        /// Retorna os niveis de risco numa área a implementação
        /// </summary>
        /// <param name="areaAtRisk">área de risco a Implementação</param>
        /// <returns></returns>
        public IList<RiskLevelAtAreaAtRisk> GetAllRiskByArea(AreaAtRisk areaAtRisk)
        {
            // This is an entity comparison on AreaAtRisk, so it matches by identifier.
            return base.Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                            .Add(Restrictions.Eq("AreaAtRisk", areaAtRisk))
                            .List<RiskLevelAtAreaAtRisk>();
        }

        /// <summary>
        /// Devolve a implementação d esse nível de risco
        /// </summary>
        /// <param name="riskLevel">nível de risco</param>
        /// <returns></returns>
        public IList<RiskLevelAtAreaAtRisk> GetByRiskLevel(RiskLevel riskLevel)
        {
            // This matches on a single RiskLevel entity identifier.
            return base.Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .Add(Restrictions.Eq("RiskLevel", riskLevel))
                .List<RiskLevelAtAreaAtRisk>();
        }

        /// <summary>
        /// Devolve todas as implementações de um determinado tipo de risco
        /// </summary>
        /// <param name="riskType">tipo de risco</param>
        /// <returns></returns>
        public IList<RiskLevelAtAreaAtRisk> GetAllByRiskType(RiskType riskType)
        {
            // This compares through the area's type enum rather than the entity, so separate
            // RiskType rows with the same TypeOfRisk are merged.
            return base.Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .CreateAlias("AreaAtRisk", "ar")
                .Add(Restrictions.Eq("ar.RiskType.TypeOfRisk", riskType.TypeOfRisk))
                .List<RiskLevelAtAreaAtRisk>();
        } 

        /// <summary>
        /// Pesquisa das implementações dos níveis de risco que tem os testes lógicos todos preenchidos
        /// </summary>
        /// <param name="riskType">tipo de risco</param>
        /// <param name="areaAtRisk">área de risco</param>
        /// <returns></returns>
        public IList<RiskLevelAtAreaAtRisk> GetAllAreasWithAllLoggicalTestsDefined(RiskType riskType, AreaAtRisk areaAtRisk)
        {
            // Only rows whose Test has a non-empty LoggicalInstant collection are kept. Areas are
            // matched by the same GeoReferenceBase, and the highest Level comes first.
            return base.Scope.Session.CreateCriteria(typeof(RiskLevelAtAreaAtRisk))
                .CreateAlias("Test", "t")
                .Add(Restrictions.IsNotEmpty("t.LoggicalInstant")) 
                .Add(Restrictions.Eq("RiskType",riskType))
                .CreateAlias("AreaAtRisk", "ar")
                .CreateAlias("RiskLevel", "rl")
                .Add(Restrictions.Eq("ar.GeoReferenceBase",areaAtRisk.GeoReferenceBase))
                .AddOrder(Order.Desc("rl.Level"))
                .List<RiskLevelAtAreaAtRisk>();
        }
    }
}
