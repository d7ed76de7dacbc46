/*
 * Creates and holds one data access object for each risk-management entity, all built from the
 * single session scope the constructor receives. Callers reach the queries through this object's
 * properties, and because every one of them gets the same scope, work done through different
 * properties runs in that one scope. The properties are plain get/set wrappers over private
 * fields, so any of them can be swapped after construction.
 */
using CalviNor.RiskManagement.DAL;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.RiskManagement.DAL
{
    public class RiskManagementDAL : IRiskManagementDAL
    {
        /// <summary>
        /// Builds all fourteen objects at once and in no dependent order. The scope is passed on as
        /// is, without a null check here.
        /// </summary>
        public RiskManagementDAL(ISessionScope scope)
        {
            // Assignments go through the property setters rather than the fields, so any logic
            // later added to a setter also runs during construction.
            AreaAtRisk = new AreaAtRiskDAL(scope);
            Maintenance = new MaintenanceDAL(scope);
            Person = new PersonDAL(scope);
            PersonGroup = new PersonGroupDAL(scope);
            Outdoor = new OutdoorDAL(scope);
            OutdoorInoperational = new OutdoorInoperationalDAL(scope);
            OutdoorStatus = new OutdoorStatusDAL(scope);
            RiskInformation = new RiskInformationDAL(scope);
            RiskInformationRecipient = new RiskInformationRecipientDAL(scope);
            RiskLevelAtAreaAtRisk = new RiskLevelAtAreaAtRiskDAL(scope);
            RiskLevelColors = new RiskLevelColorDAL(scope);
            RiskLevel = new RiskLevelDAL(scope);
            RiskStatus = new RiskStatusDAL(scope);
            RiskType = new RiskTypeDAL(scope);
        }

        /// <summary>
        /// Acesso aos dal das zonas
        /// </summary>
        private IAreaAtRiskDAL areaAtRisk;
        /// <summary>
        /// The setter accepts any instance, including null. An object built on a different scope
        /// can be assigned here, and this aggregate then no longer works through a single scope.
        /// </summary>
        public IAreaAtRiskDAL AreaAtRisk
        {
            get { return this.areaAtRisk; }
            set{ this.areaAtRisk = value;}
        }

        private IMaintenanceDAL maintenance;
        public IMaintenanceDAL Maintenance
        {
            get { return this.maintenance;}
            set { this.maintenance = value;}
        }

        private IOutdoorDAL outdoor;
        public IOutdoorDAL Outdoor
        {
            get { return this.outdoor; }
            set { this.outdoor = value; }
        }

        private IOutdoorInoperationalDAL outdoorInoperational;
        public IOutdoorInoperationalDAL OutdoorInoperational
        {
            get { return this.outdoorInoperational;}
            set { this.outdoorInoperational = value;}
        }

        private IPersonDAL person;
        public IPersonDAL Person
        {
            get { return this.person;}
            set { this.person = value;}
        }

        private IPersonGroupDAL personGroup;
        public IPersonGroupDAL PersonGroup
        {
            get { return this.personGroup;}
            set { this.personGroup = value;}
        }

        private IOutdoorStatusDAL outdoorStatus;
        public IOutdoorStatusDAL OutdoorStatus
        {
            get { return this.outdoorStatus;}
            set { this.outdoorStatus = value;}
        }

        private IRiskInformationDAL riskInformation;
        public IRiskInformationDAL RiskInformation
        {
            get { return this.riskInformation;}
            set { this.riskInformation = value;}
        }

        private IRiskInformationRecipientDAL riskInformationRecipient;
        public IRiskInformationRecipientDAL RiskInformationRecipient
        {
            get { return this.riskInformationRecipient;}
            set { this.riskInformationRecipient = value;}
        }

        private IRiskLevelAtAreaAtRiskDAL riskLevelAtAreaAtRisk;
        public IRiskLevelAtAreaAtRiskDAL RiskLevelAtAreaAtRisk
        {
            get { return this.riskLevelAtAreaAtRisk;}
            set { this.riskLevelAtAreaAtRisk = value;}
        }

        /// <summary>
        /// The name is plural, unlike the other properties, and it has to stay as it is to match
        /// IRiskManagementDAL.RiskLevelColors.
        /// </summary>
        private IRiskLevelColorDAL riskLevelColors;
        public IRiskLevelColorDAL RiskLevelColors
        {
            get { return this.riskLevelColors;}
            set { this.riskLevelColors = value;}
        }

        private IRiskLevelDAL riskLevel;
        public IRiskLevelDAL RiskLevel
        {
            get { return this.riskLevel;}
            set { this.riskLevel = value;}
        }

        private IRiskStatusDAL riskStatus;
        public IRiskStatusDAL RiskStatus
        {
            get { return this.riskStatus;}
            set { this.riskStatus = value;}
        }

        /// <summary>
        /// Last of the fourteen slots. Each one is non-null after construction until a caller
        /// assigns null through its setter.
        /// </summary>
        private IRiskTypeDAL riskType;
        public IRiskTypeDAL RiskType
        {
            get { return this.riskType;}
            set { this.riskType = value;}
        }
    }
}
