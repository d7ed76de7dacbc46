/*
 * Lists recipients of one concrete kind by running criteria on the PersonGroup or Person type. The
 * results come back typed as the shared RiskInformationRecipient base, so callers handle groups
 * and persons through a single list type.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.DAL
{
    public class RiskInformationRecipientDAL : DALBase<RiskInformationRecipient>, IRiskInformationRecipientDAL
    {
        public RiskInformationRecipientDAL(ISessionScope sc)
            : base(sc)
        { }
        public IList<RiskInformationRecipient> GetAllGroups()
        {
            return Scope.Session.CreateCriteria(typeof(PersonGroup))
                  .List<RiskInformationRecipient>();
        }

        public IList<RiskInformationRecipient> GetAllPerson()
        {
            return Scope.Session.CreateCriteria(typeof(Person))
              .List<RiskInformationRecipient>();
        }
    }
}
