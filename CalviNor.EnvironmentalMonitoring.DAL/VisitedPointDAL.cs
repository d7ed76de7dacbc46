/*
 * Repository for visited points that narrows results by field campaign. It either lists all points
 * of one campaign in visit order or picks the single point a campaign recorded at a given
 * monitoring station.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;
    using CalviNor.Shared.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;

    public class VisitedPointDAL : DALBase<VisitedPoint>, IVisitedPointDAL
    {
        #region Constructor

        public VisitedPointDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods

        /// <summary>Gets all visited points related to a specific field campaign.</summary>
        /// <param name="fieldCampaign">The field campaign.</param>
        /// <returns>The visited points.</returns>
        public IList<VisitedPoint> GetByFieldCampaign(FieldCampaign fieldCampaign)
        {
            // Compares the FieldCampaign association with the given entity, which NHibernate
            // matches by its identifier, then sorts ascending by DateOfVisit. Points with the same
            // visit date come back in no guaranteed order.
            return Scope.Session.CreateCriteria(typeof(VisitedPoint)).Add(
                Restrictions.Eq("FieldCampaign", fieldCampaign)).AddOrder(Order.Asc("DateOfVisit")).
                        List<VisitedPoint>();
        }
        public VisitedPoint GetByFieldCampaignAndMonitoringStation(FieldCampaign fieldCampaign,MonitoringStation ms)
        {
            // Matches the station argument against the MonitoringPoint property. UniqueResult
            // returns null when nothing matches and throws if more than one visited point shares
            // the campaign and station.
            return Scope.Session.CreateCriteria(typeof(VisitedPoint)).Add(
                Restrictions.Eq("FieldCampaign", fieldCampaign)).Add(Restrictions.Eq("MonitoringPoint", ms)).UniqueResult<VisitedPoint>();
        }
        #endregion

    }
}
