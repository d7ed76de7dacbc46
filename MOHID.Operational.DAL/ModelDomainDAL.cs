/*
 * Reads ModelDomain records by their IsLocalDomain flag, by name, or by which parameters their HDF
 * output holds. GetLocal and GetRemote differ only in the value bound to the flag.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace MOHID.Operational.DAL
{
    public interface IModelDomainDAL : IDALBase<ModelDomain>
    {
        IList<ModelDomain> GetLocal();
        IList<ModelDomain> GetRemote();
        IList< ModelDomain> GetWithParameter( Parameter parameter );
        ModelDomain GetByName(string name);
    }

    public class ModelDomainDAL : DALBase<ModelDomain>, IModelDomainDAL
    {
        public ModelDomainDAL( ISessionScope scope ) : base( scope){}

        public IList<ModelDomain> GetLocal()
        {
            return Scope.Session.CreateQuery("from ModelDomain md where md.IsLocalDomain = :value")
                .SetBoolean("value", true).List<ModelDomain>();
        }

        public IList<ModelDomain> GetRemote()
        {
            return Scope.Session.CreateQuery("from ModelDomain md where md.IsLocalDomain = :value")
                .SetBoolean("value", false).List<ModelDomain>();
        }

        public IList< ModelDomain> GetWithParameter( Parameter parameter )
        {
            // Joins each run link to its file and that file's data sets, keeping links that have a
            // data set of this parameter; here the parameter is matched as an entity, not by name
            // as in HDFDataSetDAL.
            var files =Scope.Session.CreateCriteria(typeof (HDFFileInModelRun))
                .CreateAlias("HDFFile", "file")
                .CreateAlias("file.HDFDataSets" , "ds")
                .Add(Restrictions.Eq("ds.Parameter", parameter))
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .List< HDFFileInModelRun>();
            // Several runs may share a domain, so Distinct removes repeated domains after the runs
            // are mapped.
            return files.Select(file => file.ModelRun.ModelDomain).Distinct().ToList();
        }

        public ModelDomain GetByName(string name)
        {
            return Scope.Session.CreateCriteria(typeof (ModelDomain)).
                Add(Restrictions.Eq("Name", name)).UniqueResult<ModelDomain>();
        }
    }
}
