/*
 * Looks up HDFFile records by exact path and finds files whose data set collection is empty, both
 * through HQL on the session scope.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using NHibernate;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public interface IHDFFileDAL : IDALBase<HDFFile>
    {
        HDFFile GetByPath(string path);

        IList< HDFFile> GetWithNoDataSet();
    }

    public class HDFFileDAL : DALBase<HDFFile>, IHDFFileDAL
    {
        public HDFFileDAL(ISessionScope sc) : base(sc) {}

        public HDFFile GetByPath(string path)
        {
            // UniqueResult yields null when no file has the path and throws if several do.
            return Scope.Session.CreateQuery("from HDFFile f where f.Path = :path").
                SetString("path", path).UniqueResult< HDFFile>();
        }

        public IList<HDFFile> GetWithNoDataSet()
        {
            return Scope.Session.CreateQuery("from HDFFile f where size(f.HDFDataSets) = 0").List<HDFFile>();
        }
    }
}
