/*
 * Repository for files attached to visited points. It adds a lookup that returns the files of one
 * visited point.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;

    public class VisitedPointFileDAL : DALBase<VisitedPointFile>, IVisitedPointFileDAL
    {
        #region Constructor

        public VisitedPointFileDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods

        /// <summary>Gets all visited point files related to a specific visited point.</summary>
        /// <param name="visitedPoint">The visited point.</param>
        /// <returns>The files.</returns>
        public IList<VisitedPointFile> GetByVisitedPoint(VisitedPoint visitedPoint)
        {
            // Restricts on the VisitedPoint association, which NHibernate compares by the entity's
            // identifier, and orders the files ascending by FileName. A point with no files yields
            // an empty list.
            return Scope.Session.CreateCriteria(typeof(VisitedPointFile)).Add(
                Restrictions.Eq("VisitedPoint", visitedPoint)).AddOrder(Order.Asc("FileName")).List<
                    VisitedPointFile>();
        }
        #endregion
    }
}
