/*
 * Gathers one data access object per risk-management entity behind a single interface, so callers
 * reach every query through one object instead of building each data access object themselves.
 */
namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Every property has a setter, so an implementation's members can be replaced after
    /// construction, for example with a test double.
    /// </summary>
    public interface IRiskManagementDAL
    {
        /// <summary>
        /// Acesso aos dal das zonas
        /// </summary>
        IAreaAtRiskDAL AreaAtRisk { get; set; }

        IMaintenanceDAL Maintenance { get; set; }

        IRiskLevelAtAreaAtRiskDAL RiskLevelAtAreaAtRisk { get; set; }

        IPersonDAL Person { get; set; }

        IPersonGroupDAL PersonGroup { get; set; }

        IOutdoorDAL Outdoor { get; set; }

        IOutdoorInoperationalDAL OutdoorInoperational { get; set; }

        IOutdoorStatusDAL OutdoorStatus { get; set; }

        IRiskInformationDAL RiskInformation { get; set; }

        IRiskInformationRecipientDAL RiskInformationRecipient { get; set; }

        IRiskLevelColorDAL RiskLevelColors { get; set; }

        IRiskLevelDAL RiskLevel { get; set; }

        IRiskStatusDAL RiskStatus { get; set; }

        IRiskTypeDAL RiskType { get; set; }
    }
}
