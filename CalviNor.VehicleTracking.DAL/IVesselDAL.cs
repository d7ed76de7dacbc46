/*
 * Vessel queries beyond the base contract: one lookup by identification string, and two full
 * listings that load different amounts of related data.
 */
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;
using System.Collections.Generic;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVesselDAL : IDALBase<Vessel>
    {
        Vessel GetVesselByMMSI(string mmsi);
        IList<Vessel> GetAllVesselsLastInfoExtended();
        IList<Vessel> GetAllVesselsWithoutExtraData();
    }
}
