using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Interface of the Restart File Data Access Layer
    /// </summary>
    public interface IRestartFileDAL : IDALBase<RestartFile>
    {
        /// <summary>
        /// Returns a collection of RestartFiles that refers to the given the ModelDomain and with dates between the Start and End parameters
        /// </summary>
        /// <param name="Domain">ModelDomain</param>
        /// <param name="start">Start of collection Parameter</param>
        /// <param name="end">End of collection Parameter</param>
        IList<RestartFile> GetByModelDomainAndTime(ModelDomain Domain, DateTime start, DateTime end);
    }
}
