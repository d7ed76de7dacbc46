/*
 * NumericalModel data access with only the generic operations inherited from DALBase.
 */
using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public class NumericalModelDAL:DALBase<NumericalModel>,INumericalModelDAL
    {
        public NumericalModelDAL(ISessionScope sessionScope) : base(sessionScope)
        {
        }
    }
}
