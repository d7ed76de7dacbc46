using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// <para>Interface da Data Acess Layer da entidade ImportedFile.</para>
    /// </summary>
    public interface IImportedFileDAL : IDALBase<ImportedFile>
    {
        /// <summary>
        /// Returns the ImportedFile with the given name.
        /// </summary>
        /// <param name="filename">The name of the file.</param>
        ImportedFile GetByName(string filename);
    }
}
