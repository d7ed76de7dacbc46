#region

using PT.FrameworkIntegration.DAL;
using CalviNor.LogicalTests.Domain;

#endregion

namespace CalviNor.LogicalTests.DAL
{
    /// <summary>
    /// Store for time-series tests; only the base operations.
    /// </summary>
    public interface ILogicalTimeSeriesTestDAL : IDALBase<LogicalTimeSeriesTest>
    {
    }
}
