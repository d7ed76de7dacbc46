/*
 * Returns risk information records by exact name, by the kind of recipient, or by risk type. Apart
 * from the name search, each method loads every record and then filters in memory with LINQ. The
 * cost of those calls therefore grows with the whole table, not with the number of matches.
 */
using System.Collections.Generic;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;


namespace CalviNor.RiskManagement.DAL
{
    public class RiskInformationDAL : DALBase<RiskInformation>, IRiskInformationDAL
    {
        public RiskInformationDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<RiskInformation> GetRiskInformationByName(string name)
        {
            return Scope.Session.CreateCriteria(typeof(RiskInformation))
                .Add(Restrictions.Eq("Name", name))
                .AddOrder(Order.Asc("Name"))
                .List<RiskInformation>();
        }

        public IList<RiskInformation> GetRiskInformationReportToPerson()
        {
            IList<RiskInformation> riskInformations = Scope.Session.CreateCriteria(typeof(RiskInformation))
                .List<RiskInformation>();

            // The type test keeps only records whose recipient is a Person. A null recipient fails
            // the test and is dropped.
            return riskInformations.Where(obj => obj.RiskInformationRecipient is Person).ToList();
        }

        public IList<RiskInformation> GetRiskInformationReportToPersonGroup()
        {
            IList<RiskInformation> riskInformations = Scope.Session.CreateCriteria(typeof(RiskInformation))
                .List<RiskInformation>();

            return riskInformations.Where(obj => obj.RiskInformationRecipient is PersonGroup).ToList();
        }

        public IList<RiskInformation> GetByRiskType(RiskType.RiskTypes riskTypes)
        {
            IList<RiskInformation> riskInformations = Scope.Session.CreateCriteria(typeof(RiskInformation))
                .List<RiskInformation>();

            // The risk-type filter runs only after the full load, so the database receives no
            // condition at all.
            return riskInformations.Where(obj => obj.RiskType == riskTypes).ToList();
        }
    }
}
