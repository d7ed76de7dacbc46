using System;
using System.Collections.Generic;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Data Access Layer class of the RestartFile
    /// </summary>
    public class RestartFileDAL : DALBase<RestartFile>, IRestartFileDAL
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scope"></param>
        public RestartFileDAL(ISessionScope scope) : base(scope) { }


        /// <summary>
        /// Returns a collection of RestartFiles with the given ModelDomain, and with start and end dates
        /// </summary>
        /// <param name="Domain">The ModelDomain for retrieving the RestartFile</param>
        /// <param name="start">Start DateTime</param>
        /// <param name="end">End DateTime</param>
        /// <returns></returns>
        public IList<RestartFile> GetByModelDomainAndTime(ModelDomain Domain,DateTime start, DateTime end)
        {
            // Both bounds are inclusive, so a restart file whose Instant equals start or end is
            // returned. If start is later than end the result is empty. The domain is bound as an
            // entity, so matching is by its identity in the session rather than by name.
            // SetDateTime may drop sub-second precision, so instants differing only in
            // milliseconds could match or miss a bound unexpectedly.
            return base.Scope.Session.CreateQuery(
                                    "from RestartFile rf where rf.ModelDomain = :domain and " +
                                    "rf.Instant >= :start and rf.Instant <= :end").
                                    SetEntity("domain", Domain).
                                    SetDateTime("start", start).
                                    SetDateTime("end", end).
                                    List<RestartFile>();
        }
    }
}
