/*
 * Holds one vessel's accident risk at a position, as drawn on the vessel risk map layer and listed
 * in the risk dialogs. A view built from a position copies its latitude, longitude and vehicle. It
 * takes the MMSI and name from the vehicle when one is attached. The longer constructor layers the
 * per-accident-type values and the stored risk ID on top. The (instant, window) constructor builds
 * no view of its own. It reads the stored vessel risks in the window in one database session and
 * fills VesselRiskViews with one view per record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.CoastalRisk.DAL;
using CalviNor.Generic.Interfaces;
using CalviNor.VehicleTracking.Domain;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// A vessel's accident risk at a position, drawn on the vessel risk layer and listed in the risk dialogs.
    /// The vessel's MMSI and name are copied, so they stay readable once the vehicle references are cleared.
    /// </summary>
    public class VesselRiskView : IDrawableBusinessObject
    {
        public DateTime DateTimeOfRisk { get; set; }
        public double RiskValue { get; set; }
        public VehiclePosition VehiclePosition { get; set; }
        public Vehicle Vehicle { get; set; }
        public VehiclePosition.VehicleStatusTypes VehiclePositionStatusType { get; set; }
        public string MMSI { get; set; }
        public string VesselName { get; set; }
        public long VesselRiskId { get; set; }
        public double RiskValueCollisionShipToShip { get; set; }
        public double RiskValuePortCollision { get; set; }
        public double RiskValueGrounding { get; set; }
        public double RiskValueDriftGrounding { get; set; }
        public double RiskValueFoundering { get; set; }
        public double RiskValueGroundingDuringNavigation { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>The views loaded by the (instant, window) constructor.</summary>
        public IList<VesselRiskView> VesselRiskViews { get; private set; }

        /// <summary>
        /// Geometry has no field of its own: setting it writes straight into VehiclePosition, so
        /// the position object shared with other code is changed.
        /// </summary>
        public IGeometry Geometry
        {
            get { return VehiclePosition.Geometry; }
            set { VehiclePosition.Geometry = value; }
        }

        /// <summary>
        /// The map label is the vessel name, which stays null when the position had no vehicle and
        /// the short constructor was used.
        /// </summary>
        public string LabelProperty
        {
            get { return VesselName; }
        }

        /// <summary>
        /// Loads the views of the risks stored from instant - window to instant (both included).
        /// </summary>
        public VesselRiskView(DateTime instant, TimeSpan window)
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // Each stored record is turned into a view while the session is still open, and
                // ToList forces this to happen before the scope is disposed. The cast requires
                // every record's vehicle to be a Vessel; otherwise the enumeration throws
                // InvalidCastException. The per-type arguments follow the constructor's order
                // (collision, drift grounding, foundering, grounding, grounding during navigation,
                // port collision), not the order of the properties.
                VesselRiskViews = new CoastalRiskDAL(scope).VesselRisk.GetByTimeWindow(instant - window, instant)
                    .Select(vr => new VesselRiskView(vr.DateTimeOfRisk, vr.IntegratedRiskValueNonModelled, vr.VehiclePosition,
                        vr.VehiclePosition.VehicleStatusType, (Vessel)vr.VehiclePosition.Vehicle,
                        vr.RiskValueCollisionShipToShipNonModelled, vr.RiskValueDriftGroundingNonModelled,
                        vr.RiskValueFounderingNonModelled, vr.RiskValueGroundingNonModelled,
                        vr.RiskValueGroundingDuringNavigationNonModelled, vr.RiskValuePortCollisionNonModelled, vr.ID))
                    .ToList();
            }
        }

        /// <summary>
        /// MMSI falls back to the vehicle's UniqueIdentification here. When the position has no
        /// vehicle, MMSI and VesselName are left null.
        /// </summary>
        public VesselRiskView(DateTime dateTimeOfRisk, double riskValue, VehiclePosition position,
            VehiclePosition.VehicleStatusTypes statusType)
        {
            DateTimeOfRisk = dateTimeOfRisk;
            RiskValue = riskValue;
            VehiclePosition = position;
            VehiclePositionStatusType = statusType;
            Vehicle = position.Vehicle;
            Latitude = position.Latitude;
            Longitude = position.Longitude;
            if (Vehicle != null)
            {
                MMSI = Vehicle.UniqueIdentification;
                VesselName = Vehicle.Name;
            }
        }

        /// <summary>
        /// This constructor runs the short constructor first and then overwrites Vehicle, MMSI (now
        /// vessel.MMSI instead of UniqueIdentification) and VesselName from the vessel. The vessel
        /// is dereferenced without a check, so it must not be null.
        /// </summary>
        public VesselRiskView(DateTime dateTimeOfRisk, double riskValue, VehiclePosition position,
            VehiclePosition.VehicleStatusTypes statusType, Vessel vessel,
            double collisionShipToShip, double driftGrounding, double foundering, double grounding,
            double groundingDuringNavigation, double portCollision, long vesselRiskId)
            : this(dateTimeOfRisk, riskValue, position, statusType)
        {
            Vehicle = vessel;
            MMSI = vessel.MMSI;
            VesselName = vessel.Name;
            RiskValueCollisionShipToShip = collisionShipToShip;
            RiskValueDriftGrounding = driftGrounding;
            RiskValueFoundering = foundering;
            RiskValueGrounding = grounding;
            RiskValueGroundingDuringNavigation = groundingDuringNavigation;
            RiskValuePortCollision = portCollision;
            VesselRiskId = vesselRiskId;
        }
    }
}
