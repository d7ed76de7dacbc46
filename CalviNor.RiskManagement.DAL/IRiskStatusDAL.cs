/*
 * Defines data-access lookups for RiskStatus records on top of the generic IDALBase<RiskStatus>
 * contract, filtering by risk level, a single date, a date range and area name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.Domain;
using CalviNor.GeographicFeatures.Domain;

namespace CalviNor.RiskManagement.DAL
{
    public interface IRiskStatusDAL : IDALBase<RiskStatus>
    {
        IList<RiskStatus> GetByRiskLevel(int level);
        IList<RiskStatus> GetRiskLevelByDate(int level, DateTime dt);
        IList<RiskStatus> GetRiskLevelBetweenDates(DateTime StartDate, DateTime EndDate, string areaName);
        IList<RiskStatus> GetRiskLevelByArea(DateTime date, string areaName);
        IList<RiskStatus> GetHighRiskAreas(int level, DateTime date);

        /// <summary>
        /// These single-result lookups take a GeoReferenceBase instead of the area name string used
        /// by the list queries above.
        /// </summary>
        RiskStatus GetRiskLevelByAreaAndDate(GeoReferenceBase geo, DateTime date);
        RiskStatus GetRiskStatusToday(GeoReferenceBase geo);
    }
}
