using System.Collections.Generic;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Data Access Layer interface of the HDFFileInModelRun.
    /// </summary>
    public interface IHDFFileInModelRunDAL : IDALBase<HDFFileInModelRun>
    {
        /// <summary>
        /// Returns a collection of HDFFileInModelRun that refers to the given ModelDomain.
        /// </summary>
        /// <param name="md">The ModelDomain that will be used to return the collection of HDFFileInModelRun.</param>
        IList<HDFFileInModelRun> GetByModelDomain(ModelDomain md);
    }
}
