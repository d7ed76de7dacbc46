using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for RiskInformationDAL
    /// </summary>
    public class RiskInformationDAL : DALBase<RiskInformation>,IRiskInformationDAL
    {
        public RiskInformationDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Pesquisa das informações de risco pelo nome
        /// </summary>
        /// <param name="name">nome da área</param>
        /// <returns></returns>
        public IList<RiskInformation> GetRiskInformationByName(string name)
        {
            // Without wildcards, Like acts as equality.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformation))
            .Add(Restrictions.Like("Name", name))
            .List<RiskInformation>();
        }
        /// <summary>
        /// Devolve as Informações de risco que têm pessoas subscritas 
        /// </summary>
        public IList<RiskInformation> GetRiskInformationReportToPerson()
        {
            // The "class" property is the mapped discriminator. Values above 3 are taken as person
            // subscriptions, while the group method uses values below 3. The value 3 is in
            // neither.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformation))
                .CreateAlias("Sendemail", "se")
                .Add(Restrictions.Gt("se.class", 3))
                .AddOrder(Order.Asc("Name"))
                .List<RiskInformation>();
        }
        /// <summary>
        /// Devolve as Informações de risco que têm grupo de pessoas subscritas 
        /// </summary>
        public IList<RiskInformation> GetRiskInformationReportToPersonGroup()
        {
            // The "class" discriminator is tested strictly below 3.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformation))
                .CreateAlias("Sendemail", "se")
                .Add(Restrictions.Lt("se.class",3))
                .AddOrder(Order.Asc("Name"))
                .List<RiskInformation>();
        }

        /// <summary>
        /// Devolve as Informações de risco apertencentes a área indicada
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        public IList<RiskInformation> GetByRiskType(RiskType.RiskTypes rt)
        {
            // The same rt must hold for both the area and the level-at-area association. A
            // RiskInformation missing either association is dropped by the inner joins.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformation))
                .CreateAlias("AreaAtRisk", "ar")
                .Add(Restrictions.Eq("ar.RiskType.TypeOfRisk", rt))
                .CreateAlias("RiskLevelAtAreaAtRisk", "rl")
                .Add(Restrictions.Eq("rl.RiskType.TypeOfRisk", rt))
                .AddOrder(Order.Asc("Name"))
                .List<RiskInformation>();

        }
   }
}
