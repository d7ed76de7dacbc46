using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;

namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for RiskInformationRecipientDAL
    /// </summary>
    public class RiskInformationRecipientDAL : DALBase<RiskInformationRecipient>,IRiskInformationRecipientDAL
    {
        public RiskInformationRecipientDAL(ISessionScope sc)
            : base(sc)
        {

        }
        /// <summary>
        /// Devolve todas as informações que estão associados [onde estão inseridas] grupos de pessoas
        /// </summary>
        public IList<RiskInformationRecipient> GetAllGroups()
        {
            // This compares the recipient's mapped discriminator with the literal class name
            // "PersonGroup". Renaming the mapping breaks the filter.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformationRecipient))
                .CreateAlias("Recipient", "re")
                .Add(Restrictions.Eq("re.class","PersonGroup"))
            .List<RiskInformationRecipient>();
        }
        /// <summary>
        /// Devolve todas as informações que estão associados [onde estão inseridas] pessoas
        /// </summary>
        public IList<RiskInformationRecipient> GetAllPerson()
        {
            // The discriminator literal "Person" must match the mapping.
            return base.Scope.Session.CreateCriteria(typeof(RiskInformationRecipient))
                .CreateAlias("Recipient", "re")
                .Add(Restrictions.Eq("re.class","Person"))
            .List<RiskInformationRecipient>();
        }
    }
}
