/*
 * Bundles one repository per environmental-monitoring entity behind a single object, so callers
 * reach every query through one reference. The constructor builds all seven repositories from the
 * same session scope, so their queries run through that shared scope rather than separate ones.
 * Each property is a plain get/set over its backing field, which lets a caller swap in another
 * implementation of one repository without touching the others.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using CalviNor.EnvironmentalMonitoring.Domain;
    using PT.FrameworkIntegration.DAL;

    public class EnvironmentalMonitoringDAL : IEnvironmentalMonitoringDAL
    {
        #region Constructor

        /// <summary>
        /// The same scope instance goes to every repository. A repository assigned later through a
        /// setter keeps whatever scope it was built with, which may differ from the rest.
        /// </summary>
        public EnvironmentalMonitoringDAL(ISessionScope scope)
        {
            this.FieldCampaign = new FieldCampaignDAL(scope);
            this.VisitedPointFile = new VisitedPointFileDAL(scope);
            this.InagMonitoringStation = new InagMonitoringStationDAL(scope);
            this.InagParameter = new InagParameterDAL(scope);
            this.PeriodicInagDownload = new PeriodicInagDownloadDAL(scope);
            this.VisitedPoint = new VisitedPointDAL(scope);
            this.FlowConverter = new FlowConverterDAL(scope);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the properties below. They are filled in the constructor and
        /// afterwards change only through the public setters, which accept any value, including
        /// null.
        /// </summary>
        private IFieldCampaignDAL fieldCampaign;
        private IVisitedPointFileDAL visitedPointFile;
        private IInagMonitoringStationDAL inagMonitoringStation;
        private IInagParameterDAL inagParameter;
        private IPeriodicInagDownloadDAL periodicInagDownload;
        private IVisitedPointDAL visitedPoint;
        private IFlowConverterDAL flowConverter;

        #endregion

        #region Properties

        public IFieldCampaignDAL FieldCampaign
        {
            get => this.fieldCampaign;
            set => this.fieldCampaign = value;
        }
        public IVisitedPointFileDAL VisitedPointFile
        {
            get => this.visitedPointFile;
            set => this.visitedPointFile = value;
        }
        public IInagMonitoringStationDAL InagMonitoringStation
        {
            get => this.inagMonitoringStation;
            set => this.inagMonitoringStation = value;
        }
        public IInagParameterDAL InagParameter
        {
            get => this.inagParameter;
            set => this.inagParameter = value;
        }
        public IPeriodicInagDownloadDAL PeriodicInagDownload
        {
            get => this.periodicInagDownload;
            set => this.periodicInagDownload = value;
        }
        public IVisitedPointDAL VisitedPoint
        {
            get => this.visitedPoint;
            set => this.visitedPoint = value;
        }
        public IFlowConverterDAL FlowConverter
        {
            get => this.flowConverter;
            set => this.flowConverter = value;
        }

        #endregion
    }
}
