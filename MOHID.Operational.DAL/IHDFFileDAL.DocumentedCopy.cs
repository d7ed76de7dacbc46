using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Data Access Layer interface of the HDFFile.
    /// </summary>
    public interface IHDFFileDAL : IDALBase<CalviNor.Shared.Domain.HDFFile>
    {
        /// <summary>
        /// Return a HDFFile for the given Path.
        /// </summary>
        /// <param name="path">The path that will be used to return the HDFFile.</param>
        HDFFile GetByPath(String path);
        /// <summary>
        /// Get all HDF Files that have no dataset associated.
        /// </summary>        
        IList<HDFFile> GetWithNoDataSet();
    }
}
