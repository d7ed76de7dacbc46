/*
 * Implements the logical test data access on top of DALBase, through the scope's NHibernate
 * session. Each query loads every LogicalTest row, subclasses included, and then narrows the list
 * in memory. The constructor gives a child LogicalTimeSeriesTestDAL the same session scope, so
 * both work in one session.
 */
#region

using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.Domain;
using NHibernate.Criterion;
using CalviNor.LogicalTests.Domain;
using System.Collections;
using System.Linq;
using System.Collections.Generic;


#endregion

namespace CalviNor.LogicalTests.DAL
{
    public class LogicalTestDAL : DALBase<LogicalTest>, ILogicalTestDAL
    {
        #region Properties
        public ILogicalTimeSeriesTestDAL LogicalTimeSeriesTest { get; set; }
        #endregion Properties

        //--------------------------------------------------------------------------------
        #region Constructors

        public LogicalTestDAL(ISessionScope sc)
            : base(sc)
        {
            // Passing sc keeps entities loaded here and through the child in one session; callers
            // may replace the child through the setter.
            this.LogicalTimeSeriesTest = new LogicalTimeSeriesTestDAL(sc);
        }

        #endregion Constructors
        //--------------------------------------------------------------------------------
        #region ILogicalTestDAL Members

        //--------------------------------------------------------------------------------

        public IList<LogicalTest> GetAllExceptThis(LogicalTest lt)
        {
            var ListAll = this.Scope.Session.CreateCriteria(typeof(LogicalTest)).List<LogicalTest>();
            // Removes the first element equal to lt; if lt is not in the list, the full list comes
            // back unchanged.
            ListAll.Remove(lt);

            return ListAll;
        }

        public IList<LogicalTest> GetAllLogicalTimeSeriesTest()
        {
            var ListAll = this.Scope.Session.CreateCriteria(typeof(LogicalTest)).List<LogicalTest>();
            return ListAll.Where(obj => obj is LogicalTimeSeriesTest).ToList();
        }

        public IList<LogicalCombination> GetAllLogicalCombinations()
        {
            var ListAll = this.Scope.Session.CreateCriteria(typeof(LogicalTest)).List<LogicalTest>();
            // OfType both filters and casts, so items are typed as LogicalCombination.
            return ListAll.OfType<LogicalCombination>().ToList();
        }

        /// <summary>
        /// This method is not declared on ILogicalTestDAL, so callers reach it only through the
        /// concrete type.
        /// </summary>
        public IList<LogicalTest> GetAllWaterLevelInWaterContainer()
        {
            var ListAll = this.Scope.Session.CreateCriteria(typeof(LogicalTest)).List<LogicalTest>();
            return ListAll.Where(obj => obj is WaterLevelInWaterContainer).ToList();
        }

        #endregion
    }
}
