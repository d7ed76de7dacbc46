/*
 * Declares the VesselRisk queries that VesselRiskDAL implements, on top of the generic IDALBase
 * operations: by date range, by exact date, without a filter, and by a range of vehicle-position
 * ids.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.DAL
{
    public interface IVesselRiskDAL : IDALBase<VesselRisk>
    {
        IList<VesselRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd);

        IList<VesselRisk> GetAllVesselRisks();

        IList<VesselRisk> GetAllVesselRisks(DateTime startDate, DateTime endDate);

        /// <summary>
        /// In the implementation, both bounds are inclusive.
        /// </summary>
        IList<VesselRisk> GetVesselRisksByVehiclePosition(long vehiclePositionIdMin, long vehiclePositionIdMax);

        IList<VesselRisk> GetByDateTime(DateTime dateTime);
    }
}
