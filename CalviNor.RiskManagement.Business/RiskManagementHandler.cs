using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.RiskManagement.Business
{
    /// <summary>
    /// Validators of the risk management dialogs and helpers for outdoors, dashboards and e-mails.
    /// </summary>
    public static class RiskManagementHandler
    {
        /// <summary>
        /// Returns an empty string when the area at risk has an area and a risk type, else a message.
        /// </summary>
        public static string ValidateAreaAtRiskAddOrEdit(AreaAtRisk areaAtRisk, IList<AreaAtRisk> areasAtRisk)
        {
            if (areaAtRisk.GeoReferenceBase == null) return "No area given";
            if (areaAtRisk.RiskType == null) return "No risk type given";
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string when the group has a name that no other group of the list has, else a message.
        /// </summary>
        public static string ValidatePersonGroup(PersonGroup personGroup, IList<PersonGroup> personGroups)
        {
            if (string.IsNullOrEmpty(personGroup.Name)) return "No name given";
            if (personGroups.Any(g => g != personGroup && g.Name == personGroup.Name)) return "Name already in use";
            return string.Empty;
        }

        /// <summary>
        /// Sets the district and the county of the outdoor from the areas that hold its location.
        /// </summary>
        public static void SetOutdoorAreasFromPoint(ISessionScope scope, Outdoor outdoor)
        {
            IGeographicFeaturesDAL dal = new GeographicFeaturesDAL(scope);
            outdoor.District = dal.GeoReferenceBase.GetGeoByPointAndType(outdoor.LocationPoint, GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits);
            outdoor.County = dal.GeoReferenceBase.GetGeoByPointAndType(outdoor.LocationPoint, GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits);
        }

        /// <summary>
        /// The areas of the risk type that have risk levels, with a logical test on each of their levels above 1
        /// (the risk providers walk the tests down from the highest level, so an area with none can't be evaluated).
        /// </summary>
        public static IList<AreaAtRisk> ShowOnlyAreasAtRiskWithAllLogicalTestsDefined(ISessionScope scope, RiskType riskType)
        {
            IRiskManagementDAL dal = new RiskManagementDAL(scope);
            return dal.AreaAtRisk.GetAllByRiskType(riskType)
                .Where(a => dal.RiskLevelAtAreaAtRisk.GetAllRiskByArea(a).Count > 0
                            && dal.RiskLevelAtAreaAtRisk.GetAllAreasWithAllLoggicalTestsDefined(riskType, a).Count == 0).ToList();
        }

        /// <summary>
        /// The HTML body of an e-mail, read from a template file.
        /// </summary>
        public static AlternateView CreateAlternateViewFromTemplate(string templateFile)
        {
            return AlternateView.CreateAlternateViewFromString(File.ReadAllText(templateFile), null, MediaTypeNames.Text.Html);
        }
    }
}
