/*
 * Declares the data access contract for LogicalTest. It extends IDALBase with three list queries
 * and a settable child data access object for time series tests.
 */
#region

using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.Domain;
using System.Collections.Generic;
using NHibernate.Criterion;
using CalviNor.LogicalTests.Domain;

#endregion

namespace CalviNor.LogicalTests.DAL
{
    public interface ILogicalTestDAL:IDALBase<LogicalTest>
    {
        // ACCESORS -------------------------------------------------------------------------
        IList<LogicalTest> GetAllExceptThis(LogicalTest lt);
        IList<LogicalTest> GetAllLogicalTimeSeriesTest();
        /// <summary>
        /// Unlike the time series query, this one yields the subtype itself rather than base-typed
        /// items.
        /// </summary>
        IList<LogicalCombination> GetAllLogicalCombinations();

        // ATTRIBUTES -----------------------------------------------------------------------
        ILogicalTimeSeriesTestDAL LogicalTimeSeriesTest { get; set; }

    }
}
