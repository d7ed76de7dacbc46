/*
 * Provides static helpers for a vessel-tracking business layer: checks on a vessel's type enum, a
 * rectangular download area as a polygon, a check for records that still reference a vessel, and
 * one-time seeding of vessel type groups. The type checks and the polygon builder are pure apart
 * from reading the current configuration. The other two methods go through a VehicleTrackingDAL
 * built on a session scope. CheckDependencyForVessel uses a scope the caller supplies.
 * VesselTypesDeploy opens and disposes its own scope, and it inserts the group-name to enum
 * mapping that the type checks later test against.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using CalviNor.VehicleTracking.DAL;

namespace CalviNor.VehicleTracking.Business
{
    public static class VehicleTrackingHandler
    {
        #region Vessels

        /// <summary>
        /// Returns true only when the enum value is exactly Cargo. Any group seeded below with
        /// Vessel.VesselTypes.Cargo counts, "Ro-Ro/Passenger Ship" and "Offshore Supply Ship"
        /// included, while every Passenger, Tanker or Other value returns false.
        /// </summary>
        public static bool IsVesselCargo(Vessel.VesselTypes type)
        {
            if(type == Vessel.VesselTypes.Cargo) return true;
            return false;
        }

        /// <summary>
        /// Returns true only for Tanker. Because of the seeding below, this also covers "Motor
        /// Hopper", "Obo Carrier" and "Pollution Control Vessel", which are saved with the Tanker
        /// value.
        /// </summary>
        public static bool IsVesselTanker(Vessel.VesselTypes type)
        {
            if (type == Vessel.VesselTypes.Tanker) return true;
            return false;
        }

        /// <summary>
        /// Returns true only for the Fishing enum value, and the only seeded group with that value
        /// is "Fishing". "Fishing Vessel", "Trawler" and "Fishery Research Vessel" are saved as
        /// Other, so their type returns false here.
        /// </summary>
        public static bool IsVesselFishing(Vessel.VesselTypes type)
        {
            if (type == Vessel.VesselTypes.Fishing) return true;
            return false;
        }

        #endregion

        #region GeoAPI

        /// <summary>
        /// Builds an axis-aligned rectangle from the four download-region bounds, using X for
        /// longitude and Y for latitude, and reads Configuration.CurrentConfiguration on every
        /// call, so a changed configuration applies from the next call. Example: west -10, east 5,
        /// south 35, north 45 gives the ring (-10,35), (-10,45), (5,45), (5,35), (-10,35).
        /// </summary>
        public static Polygon PolygonWindow()
        {
            // The corners are added in the order SW, NW, NE, SE, which runs clockwise when
            // longitude is drawn to the right and latitude upward.
            IList<Coordinate> coords = new List<Coordinate>();
            //SW
            coords.Add(new Coordinate(Configuration.CurrentConfiguration.DownloadRegionLongitudeWest,
                                     Configuration.CurrentConfiguration.DownloadRegionLatitudeSouth));
            //NW
            coords.Add(new Coordinate(Configuration.CurrentConfiguration.DownloadRegionLongitudeWest,
                                     Configuration.CurrentConfiguration.DownloadRegionLatitudeNorth));
            //NE
            coords.Add(new Coordinate(Configuration.CurrentConfiguration.DownloadRegionLongitudeEast,
                                     Configuration.CurrentConfiguration.DownloadRegionLatitudeNorth));
            //SE
            coords.Add(new Coordinate(Configuration.CurrentConfiguration.DownloadRegionLongitudeEast,
                                     Configuration.CurrentConfiguration.DownloadRegionLatitudeSouth));
            // Repeats the SW corner so that the last coordinate equals the first. A LinearRing
            // must be closed, and with the repeat the ring has the five points it needs, above the
            // minimum of four.
            coords.Add(new Coordinate(Configuration.CurrentConfiguration.DownloadRegionLongitudeWest,
                                     Configuration.CurrentConfiguration.DownloadRegionLatitudeSouth));

            // The ring becomes the polygon's outer shell. No factory is passed to either
            // constructor.
            LinearRing ring = new LinearRing(coords.ToArray<Coordinate>());
            // The polygon has no holes, so its area is exactly the configured rectangle.
            return new Polygon(ring);
        }

        #endregion

        #region Dependency Check

        /// <summary>
        /// Returns true only when the caller's scope finds no VehiclePosition and no VehicleVoyage
        /// for the vessel, meaning nothing in these two sets still refers to it. It stops at the
        /// first kind of record it finds. The scope belongs to the caller and is not disposed here.
        /// </summary>
        public static bool CheckDependencyForVessel(ISessionScope scope, Vessel vessel)
        {
            #region Setup
            // The DAL wraps the caller's scope, so the queries below run in that session rather
            // than in a new one.
            IVehicleTrackingDAL _VT_DAL = new VehicleTrackingDAL(scope);
            #endregion

            #region VehiclePosition

            // The list serves only to count the matches. A single match is enough to make the
            // method return false.
            List<VehiclePosition> vesselPositions = new List<VehiclePosition>();

            // Rows returned by GetByVehicle are filtered again on the vehicle ID, so only
            // positions whose Vehicle.ID equals vessel.ID are counted. If any returned item has a
            // null Vehicle, this filter throws.
            foreach (VehiclePosition item in _VT_DAL.VehiclePosition.GetByVehicle(vessel).Where(v => v.Vehicle.ID == vessel.ID))
            {
                vesselPositions.Add(item);
            }
            // Positions are checked first. When any exist, the voyage query below never runs.
            if (vesselPositions.Count > 0)
            {
                return false;
            }
            #endregion

            #region VehicleVoyage

            // This point is reached only when no positions matched, so the voyages are queried
            // only for a vessel with no position rows.
            List<VehicleVoyage> vesselVoyages = new List<VehicleVoyage>();

            // Same double filter as for positions: only voyages whose Vehicle.ID matches vessel.ID
            // are counted.
            foreach (VehicleVoyage item in _VT_DAL.VehicleVoyage.GetByVehicle(vessel).Where(v => v.Vehicle.ID == vessel.ID))
            {
                vesselVoyages.Add(item);
            }
            // A single matching voyage is enough to report that the vessel is still referenced.
            if (vesselVoyages.Count > 0)
            {
                return false;
            }
            #endregion

            // Reached only when both filtered lists are empty. For example, a vessel with 0
            // positions and 0 voyages returns true, while one with 0 positions and 1 voyage
            // returns false at the voyage check.
            return true;
        }

        #endregion

        #region VesselTypes

        /// <summary>
        /// Inserts the fixed table of group names and their VesselTypes values, but only into an
        /// empty VesselTypeGroup table. If even one group already exists, the method returns
        /// without inserting anything, so names added to this list later never reach a database
        /// that was seeded before.
        /// </summary>
        public static void VesselTypesDeploy()
        {
            // The method opens and disposes its own scope, so it needs no caller-supplied session,
            // and every SaveOrUpdate below goes through this single scope.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {

                // The DAL here is used only for the emptiness check. The inserts go straight
                // through scope.SaveOrUpdate.
                IVehicleTrackingDAL _VT_DAL = new VehicleTrackingDAL(scope);

                //vessel type groups already deployed
                if (_VT_DAL.VesselTypeGroup.GetAll().Count != 0)
                    return;

                //Not Available = 0
                scope.SaveOrUpdate(new VesselTypeGroup("", Vessel.VesselTypes.Unknown));
                // Two groups map to Unknown: the empty name above and "Unspecified".
                scope.SaveOrUpdate(new VesselTypeGroup("Unspecified", Vessel.VesselTypes.Unknown));

                //Safe water = 10
                scope.SaveOrUpdate(new VesselTypeGroup("Safe water", Vessel.VesselTypes.SafeWater));
                // Several names can share one enum value. "Medical Trans" is grouped with "Safe
                // water" under SafeWater.
                scope.SaveOrUpdate(new VesselTypeGroup("Medical Trans", Vessel.VesselTypes.SafeWater));

                //Law enforcement = 20
                scope.SaveOrUpdate(new VesselTypeGroup("Law Enforce", Vessel.VesselTypes.LawEnforce));
                // "Military Ops" and "Sar" both map to LawEnforce, while "Search And Rescue" and
                // "Sar Aircraft" further down map to Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Military Ops", Vessel.VesselTypes.LawEnforce));
                scope.SaveOrUpdate(new VesselTypeGroup("Sar", Vessel.VesselTypes.LawEnforce));

                //Tug = 30
                scope.SaveOrUpdate(new VesselTypeGroup("Tug", Vessel.VesselTypes.Tug));

                //High speed crafft = 40
                scope.SaveOrUpdate(new VesselTypeGroup("High Speed Craft", Vessel.VesselTypes.HighSpeed));

                //Passenger = 60
                scope.SaveOrUpdate(new VesselTypeGroup("Passenger", Vessel.VesselTypes.Passenger));
                // The leisure and passenger names all map to Passenger, "Sailing Vessel" among
                // them, while the plain name "Sailing" further down maps to Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Pleasure Craft", Vessel.VesselTypes.Passenger));
                scope.SaveOrUpdate(new VesselTypeGroup("Sailing Vessel", Vessel.VesselTypes.Passenger));
                scope.SaveOrUpdate(new VesselTypeGroup("Yacht", Vessel.VesselTypes.Passenger));
                scope.SaveOrUpdate(new VesselTypeGroup("Passengers Ship", Vessel.VesselTypes.Passenger));

                //Cargo = 70
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo", Vessel.VesselTypes.Cargo));
                // All four hazard-category cargo names map to Cargo, so IsVesselCargo returns true
                // for each of them.
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo - Hazard A (Major)", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo - Hazard B", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo - Hazard C (Minor)", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo - Hazard D (Recognizable)", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo Dry", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Dry Cargo", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Bulker", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Bulk Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("General Cargo", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Container Ship", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Ro-Ro Cargo", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Vehicles Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Reefer", Vessel.VesselTypes.Cargo));               
                // Combined names such as "Cargo/ContainerShip" are stored as separate groups of
                // their own, and their enum value is Cargo.
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo/ContainerShip", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Wood Chips Carrier", Vessel.VesselTypes.Cargo));
                // "Ro-Ro/Passenger Ship" maps to Cargo rather than Passenger, so IsVesselCargo
                // returns true for it.
                scope.SaveOrUpdate(new VesselTypeGroup("Ro-Ro/Passenger Ship", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Ro-Ro/Container Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("LiveStock Carrier", Vessel.VesselTypes.Cargo));
                // Offshore support names such as "Offshore Supply Ship" and "Anchor Handling
                // Vessel" are saved as Cargo, while "Multi Purpose Offshore Vessel" is saved as
                // Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Offshore Supply Ship", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Heavy Load Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Anchor Handling Vessel", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Ore Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Limestone Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Aggregates Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cargo Barge", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Cement Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Heavy Lift Vessel", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Pipe Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Self Discharging Bulk Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Bulk Carrier With Vehicle Deck", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Replenishment Vessel", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Timber Carrier", Vessel.VesselTypes.Cargo));
                scope.SaveOrUpdate(new VesselTypeGroup("Inland Cargo", Vessel.VesselTypes.Cargo));

                //Tanker = 80
                scope.SaveOrUpdate(new VesselTypeGroup("Tanker", Vessel.VesselTypes.Tanker));
                // All four hazard-category tanker names map to Tanker.
                scope.SaveOrUpdate(new VesselTypeGroup("Tanker - Hazard A (Major)", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Tanker - Hazard B", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Tanker - Hazard C (Minor)", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Tanker - Hazard D (Recognizable)", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Oil/Chemical Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Lng Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Oil Products Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Lpg Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Crude Oil Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Chemical Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Asphalt/Bitumen Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Floating Storage/Production", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Fruit Juice Tanker", Vessel.VesselTypes.Tanker));
                // "Pollution Control Vessel" maps to Tanker, while "Anti-Pollution" in the next
                // block maps to Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Pollution Control Vessel", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Bunkering Tanker", Vessel.VesselTypes.Tanker));
                // "Motor Hopper" and "Obo Carrier" map to Tanker even though their names do not
                // contain "Tanker".
                scope.SaveOrUpdate(new VesselTypeGroup("Motor Hopper", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Obo Carrier", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Lpg/Chemical Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Shuttle Tanker", Vessel.VesselTypes.Tanker));
                scope.SaveOrUpdate(new VesselTypeGroup("Inland Tanker", Vessel.VesselTypes.Tanker));

                //Fishing = 90
                scope.SaveOrUpdate(new VesselTypeGroup("Fishing", Vessel.VesselTypes.Fishing));

                //Other
                scope.SaveOrUpdate(new VesselTypeGroup("Other", Vessel.VesselTypes.Other));
                // "Dradger" and "Dredger" each get their own row, and both map to Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Dradger", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Dredger", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Pilot Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Port Tender", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Sar Aircraft", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Anti-Pollution", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Towing", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Dive Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Search And Rescue", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Sailing", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Local Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Special Craft", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Wing in Grnd", Vessel.VesselTypes.Other));
                // "Reserved" is stored as a regular group with the value Other.
                scope.SaveOrUpdate(new VesselTypeGroup("Reserved", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Pilot Ship", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Rescue/Salvage Ship", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Racon", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Research/Survey Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Suction Dredger", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Trailing Suction Hopper Dredge", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Offshore Construction Jack Up", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Cutter Suction Dredger", Vessel.VesselTypes.Other));
                // "Trawler" maps to Other, so IsVesselFishing returns false for its type.
                scope.SaveOrUpdate(new VesselTypeGroup("Trawler", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Crane Jack Up", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Multi Purpose Offshore Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Fishery Research Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Crane Ship", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Cable Layer", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Drilling Rig", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Floating Sheerleg", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Drill Ship", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Cable Layer", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Mooring Buoy", Vessel.VesselTypes.Other));
                // "Fishing Vessel" also maps to Other rather than Fishing.
                scope.SaveOrUpdate(new VesselTypeGroup("Fishing Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Standby Safety Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Utility Vessel", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Crew Boat", Vessel.VesselTypes.Other));
                scope.SaveOrUpdate(new VesselTypeGroup("Floating Crane", Vessel.VesselTypes.Other));

                //Fixed Navigation Aid
                scope.SaveOrUpdate(new VesselTypeGroup("Reference Point", Vessel.VesselTypes.ReferencePoint));
                // Every name from here to the end maps to ReferencePoint. None of these counts
                // as cargo, tanker or fishing.
                scope.SaveOrUpdate(new VesselTypeGroup("Light, With Sectors", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Light, Without Sectors", Vessel.VesselTypes.ReferencePoint));
                // "Manned VTS" falls in the fixed navigation aid block and maps to ReferencePoint.
                scope.SaveOrUpdate(new VesselTypeGroup("Manned VTS", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Cardinal N", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Cardinal S", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Cardinal E", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Cardinal W", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Leading Light Rear", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Leading Light Front", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Port Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Starboard Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Preferred Channel Port Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Preferred Channel Starboard Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Isolated Danger", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Safe Water", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Beacon, Special Mark", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Cardinal Mark N", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Cardinal Mark S", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Cardinal Mark E", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Cardinal Mark W", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Port Hand Mark", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Starboard Hand Mark", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Preferred Channel Port Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Preferred Channel Starboard Hand", Vessel.VesselTypes.ReferencePoint));
                scope.SaveOrUpdate(new VesselTypeGroup("Isolated Danger", Vessel.VesselTypes.ReferencePoint));
                // This is the last insert. When the using block ends, the scope is disposed right
                // after it.
                scope.SaveOrUpdate(new VesselTypeGroup("Navigation AID", Vessel.VesselTypes.ReferencePoint));
            }
        }
        #endregion
    }
}
