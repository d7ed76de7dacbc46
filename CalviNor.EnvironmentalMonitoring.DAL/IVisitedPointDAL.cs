/*
 * Extends the generic repository contract with lookups of visited points by their field campaign,
 * either alone or paired with a monitoring station.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;
    using CalviNor.Shared.Domain;

    public interface IVisitedPointDAL : PT.FrameworkIntegration.DAL.IDALBase<VisitedPoint>
    {
        #region Interface methods

        IList<VisitedPoint> GetByFieldCampaign(FieldCampaign fieldCampaign);
        /// <summary>
        /// Expects at most one visited point for each campaign and station pair.
        /// </summary>
        VisitedPoint GetByFieldCampaignAndMonitoringStation(FieldCampaign fieldCampaign, MonitoringStation ms); 
        #endregion
    }
}
