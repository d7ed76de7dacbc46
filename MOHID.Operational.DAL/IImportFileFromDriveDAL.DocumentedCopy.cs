using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// <para>Interface da Data Acess Layer da entidade ImportFileFromDrive.</para>
    /// </summary>
    public interface IImportFileFromDriveDAL : IDALBase<ImportFileFromDrive>
    {
        /// <summary>
        /// <para>Retorna uma coleção de ImportFileFromDrive que correspondem a séries temporais.</para>
        /// </summary>
        IList<ImportFileFromDrive> GetAllTimeSeries();
        /// <summary>
        /// <para>Retorna uma coleção de ImportFileFromDrive que correspondem a datasets de HDF.</para>
        /// </summary>
        IList<ImportFileFromDrive> GetAllHDF();
    }
}
