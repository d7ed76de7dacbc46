/*
 * Validates vessels and vessel type groups before saving. Each method returns an error message, or
 * an empty string when valid, and checks uniqueness against a supplied list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.VehicleTracking.Domain;

namespace VehicleTracking.VehicleTracking.Business
{
    public static class ObjectValidator
    {
        public static string ValidateVessel(Vessel vessel, IList<Vessel> vessels)
        {
            if (vessel == null)
                return "Vessel is null";
            if (String.IsNullOrEmpty(vessel.Name))
                return "The Name is empty";
            if (String.IsNullOrEmpty(vessel.MMSI))
                return "The MMSI is empty";

            // A new object (ID 0) may match no list entry, while an existing one may match once,
            // itself. So editing a vessel whose MMSI appears once passes, but a second occurrence
            // fails.
            int updateCount = vessel.ID == 0 ? 0 : 1;
            if (vessels.Where(v => v.MMSI == vessel.MMSI).Count() > updateCount)
                return "MMSI must be unique";
            return string.Empty;
        }

        public static string ValidateVesselTypeGroup(VesselTypeGroup vesselType, IList<VesselTypeGroup> vesselTypes)
        {
            if (vesselType == null)
                return "Vessel is null";
            if (String.IsNullOrEmpty(vesselType.VesselTypeFamilyGroup))
                return "The Vessel Family is empty";
            // Uniqueness here is on VesselTypeDescription, with the same zero-or-one allowance as
            // for vessels.
            int updateCount = vesselType.ID == 0 ? 0 : 1;
            if (vesselTypes.Where(v => v.VesselTypeDescription == vesselType.VesselTypeDescription).Count() > updateCount)
                return "Vessel Type must be unique";
            return string.Empty;
        }
    }
}
