/*
 * Repository for PeriodicInagDownload entities. It adds one query that filters on the Active flag
 * through an NHibernate criteria restriction.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;
    using NHibernate;

    public class PeriodicInagDownloadDAL : DALBase<PeriodicInagDownload>, IPeriodicInagDownloadDAL
    {
        #region Constructor

        public PeriodicInagDownloadDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods
        public IList<PeriodicInagDownload> GetActiveDownload()
        {
            // Only rows with Active equal to true are returned. The query has no AddOrder, so row
            // order is whatever the database returns, and callers cannot rely on it.
            return base.Scope.Session.CreateCriteria(typeof(PeriodicInagDownload)).Add(Restrictions.Eq("Active", true)).List<PeriodicInagDownload>();
        }
    
        #endregion

    }
}
