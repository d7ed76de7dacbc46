/*
 * Adds two full-list field campaign queries to the generic repository contract. The implementation
 * sorts one by campaign end time and the other by start time.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    public interface IFieldCampaignDAL : PT.FrameworkIntegration.DAL.IDALBase<FieldCampaign>
    {
        #region Interface methods

        IList<FieldCampaign> GetSortByName();
        IList<FieldCampaign> GetSortByDateInterval();
        #endregion
    }
}
