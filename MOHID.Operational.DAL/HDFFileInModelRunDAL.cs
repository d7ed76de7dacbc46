/*
 * Returns the links between HDF files and model runs for one model domain. ModelRun is joined
 * under the alias mr so the restriction can test its ModelDomain; the filtering happens in the
 * database and the list comes back unsorted.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public interface IHDFFileInModelRunDAL : IDALBase<HDFFileInModelRun>
    {
        IList< HDFFileInModelRun> GetByModelDomain( ModelDomain md );
    }

    public class HDFFileInModelRunDAL : DALBase<HDFFileInModelRun>, IHDFFileInModelRunDAL
    {
        public HDFFileInModelRunDAL( ISessionScope scope ) : base(scope) {}

        public IList<HDFFileInModelRun> GetByModelDomain(ModelDomain md)
        {
           return Scope.Session.CreateCriteria(typeof (HDFFileInModelRun )).CreateAlias("ModelRun", "mr")
               .Add(Restrictions.Eq("mr.ModelDomain", md)).List<HDFFileInModelRun>();
        }
    }
}
