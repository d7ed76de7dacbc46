/*
 * Splits ImportFileFromDrive records into two lists by whether their ModelDomain is set: records
 * without one come from GetAllTimeSeries, and records with one come from GetAllHDF.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public interface IImportFileFromDriveDAL : IDALBase<ImportFileFromDrive>
    {
        IList<ImportFileFromDrive> GetAllTimeSeries();
        IList<ImportFileFromDrive> GetAllHDF();
    }

    public class ImportFileFromDriveDAL : DALBase<ImportFileFromDrive>, IImportFileFromDriveDAL
    {
        public ImportFileFromDriveDAL(ISessionScope sc) : base(sc) {}

        public IList<ImportFileFromDrive> GetAllTimeSeries()
        {
            // A null ModelDomain is the only condition for this list; nothing else is checked.
            return Scope.Session.CreateCriteria(typeof (ImportFileFromDrive))
                .Add( Restrictions.IsNull("ModelDomain")).List<ImportFileFromDrive>();
        }

        public IList<ImportFileFromDrive> GetAllHDF()
        {
            return Scope.Session.CreateCriteria(typeof (ImportFileFromDrive))
                .Add( Restrictions.IsNotNull("ModelDomain")).List<ImportFileFromDrive>();
        }
    }
}
