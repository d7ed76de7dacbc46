/*
 * Data access object for LogicalTimeSeriesTest; its behaviour comes from DALBase, and the session
 * scope is passed straight through.
 */
#region

using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.Domain;
using NHibernate.Criterion;
using CalviNor.LogicalTests.Domain;

#endregion

namespace CalviNor.LogicalTests.DAL
{
    /// <summary>
    /// LogicalTestDAL's constructor builds this with its own scope.
    /// </summary>
    public class LogicalTimeSeriesTestDAL : DALBase<LogicalTimeSeriesTest>, ILogicalTimeSeriesTestDAL
    {

        // CONSTRUCTORS --------------------------------------------------------------------------
        public LogicalTimeSeriesTestDAL(ISessionScope sc)
            : base(sc)
        {
        }
    }
}
