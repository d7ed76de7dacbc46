/*
 * Reads field campaigns through NHibernate criteria queries on the scope's session, returning
 * every campaign sorted by either its end or its start timestamp.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;

    public class FieldCampaignDAL : DALBase<FieldCampaign>, IFieldCampaignDAL
    {
        #region Constructor

        public FieldCampaignDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns all campaigns with no filter, ascending by DateTimeCampaignEnd, so the campaign
        /// that ended earliest comes first.
        /// </summary>
        public IList<FieldCampaign> GetSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(FieldCampaign)).AddOrder(Order.Asc("DateTimeCampaignEnd")).List<FieldCampaign>();
        }

        /// <summary>
        /// Runs the same unfiltered query ordered by DateTimeCampaignStart instead. Both property
        /// strings must match the FieldCampaign mapping, or NHibernate fails when the query runs.
        /// </summary>
        public IList<FieldCampaign> GetSortByDateInterval()
        {
            return Scope.Session.CreateCriteria(typeof(FieldCampaign)).AddOrder(Order.Asc("DateTimeCampaignStart")).List<FieldCampaign>();
        }
        #endregion
    }
}
