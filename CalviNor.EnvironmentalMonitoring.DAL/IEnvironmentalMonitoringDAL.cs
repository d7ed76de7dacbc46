/*
 * Contract for the aggregate that exposes one repository per entity. The properties are settable,
 * so a caller can replace any single repository, for example with a test double.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    public interface IEnvironmentalMonitoringDAL
    {
        #region Properties

        IFieldCampaignDAL FieldCampaign { get; set; }
        IInagMonitoringStationDAL InagMonitoringStation { get; set; }
        IInagParameterDAL InagParameter { get; set; }
        IPeriodicInagDownloadDAL PeriodicInagDownload { get; set; }
        IVisitedPointDAL VisitedPoint { get; set; }
        IVisitedPointFileDAL VisitedPointFile { get; set; }
        IFlowConverterDAL FlowConverter { get; set; }

        #endregion
    }
}
