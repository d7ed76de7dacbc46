namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    /// <summary>
    /// File repository contract; results are ordered by file name within a visited point.
    /// </summary>
    public interface IVisitedPointFileDAL : PT.FrameworkIntegration.DAL.IDALBase<VisitedPointFile>
    {
        #region Interface methods

        /// <summary>Gets all visited point files related to a specific visited point.</summary>
        /// <param name="visitedPoint">The visited point.</param>
        /// <returns>The files.</returns>
        IList<VisitedPointFile> GetByVisitedPoint(VisitedPoint visitedPoint);

        #endregion
    }
}
