/*
 * Declares the VesselGeoLocationRisk queries that VesselGeoLocationRiskDAL implements: two
 * date-range lookups that differ in which associations they load, and one that loads every row.
 */
using System;
using System.Collections.Generic;
using CalviNor.CoastalRisk.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.CoastalRisk.DAL
{
    public interface IVesselGeoLocationRiskDAL:IDALBase<VesselGeoLocationRisk>
    {
        IList<VesselGeoLocationRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd);

        IList<VesselGeoLocationRisk> GetAllVesselRisks(DateTime startDate, DateTime endDate);

        IList<VesselGeoLocationRisk> GetAllComplete();
    }
}
