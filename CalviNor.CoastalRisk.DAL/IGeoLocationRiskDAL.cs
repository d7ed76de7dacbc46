/*
 * Declares the GeoLocationRisk lookups by date range and by location that GeoLocationRiskDAL
 * implements, on top of the generic IDALBase operations.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.DAL
{
    public interface IGeoLocationRiskDAL : IDALBase<GeoLocationRisk>
    {
        IList<GeoLocationRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd);

        IList<GeoLocationRisk> GetRisksByGeoLocation(GeoLocation geo);
    }
}
