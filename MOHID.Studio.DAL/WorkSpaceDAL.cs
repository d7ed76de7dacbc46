/*
 * WorkSpace data access over DALBase, with a name-ordered listing and an exact name lookup.
 */
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public class WorkSpaceDAL:DALBase<WorkSpace>,IWorkSpaceDAL
    {
        public WorkSpaceDAL(ISessionScope scope)
            : base(scope)
        {

        }


        public IList<WorkSpace> GetSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(WorkSpace)).AddOrder(Order.Asc("Name")).List<WorkSpace>();
        }

        public WorkSpace GetByName(string name)
        {
            // Eq matches the name exactly, unlike the InsensitiveLike used for solutions;
            // UniqueResult returns null on no match and throws on duplicates.
            return Scope.Session.CreateCriteria(typeof(WorkSpace))
                .Add(Restrictions.Eq("Name",name)).UniqueResult<WorkSpace>();
        }
    }
}
