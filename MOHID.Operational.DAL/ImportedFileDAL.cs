/*
 * Finds an imported file by comparing FullFileName exactly with the given name; UniqueResult
 * returns null when none matches and throws when more than one record has that name.
 */
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public interface IImportedFileDAL : IDALBase<ImportedFile>
    {
        ImportedFile GetByName(string filename);
    }

    public class ImportedFileDAL : DALBase<ImportedFile>, IImportedFileDAL
    {
        public ImportedFileDAL(ISessionScope sc) : base(sc) {}

        public ImportedFile GetByName(string filename)
        {
            return Scope.Session.CreateCriteria(typeof (ImportedFile)).Add(Restrictions.Eq("FullFileName", filename)).UniqueResult<ImportedFile>();
        }
    }
}
