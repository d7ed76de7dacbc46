/*
 * Holds one row of the vessel-to-shoreline impact table: the risk one vessel position puts on one
 * shoreline, with non-modelled and modelled values for each accident type. Every value is set once
 * through the constructor and has a private setter. The exception is the pair of shoreline sums,
 * which can only be filled once every vessel has been scored. Geometry comes from the shoreline,
 * and Latitude and Longitude come from the vessel position, so these three read through to the
 * referenced objects rather than holding copies.
 */
using System;
using CalviNor.CoastalRisk.Domain;
using CalviNor.VehicleTracking.Domain;
using GeoAPI.Geometries;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// The risk one vessel position puts on one shoreline (a row of the impact table): per accident type and
    /// integrated, non-modelled and modelled, with the shoreline's integrated total (set once every vessel is
    /// scored).
    /// </summary>
    public class VesselGeoLocationRiskView
    {
        public GeoLocation GeoLocation { get; private set; }
        public VehiclePosition VehiclePosition { get; private set; }
        public DateTime DateTimeOfRisk { get; private set; }
        public string MMSI { get; private set; }
        /// <summary>The vessel's integrated (non-modelled) risk.</summary>
        public double VesselRisk { get; private set; }
        /// <summary>The distance correction subtracted from the non-modelled values.</summary>
        public double Fcd { get; private set; }
        public double GeoRiskCollisionShipToShipNonModelled { get; private set; }
        public double GeoRiskPortCollisionNonModelled { get; private set; }
        public double GeoRiskGroundingNonModelled { get; private set; }
        public double GeoRiskDriftGroundingNonModelled { get; private set; }
        public double GeoRiskFounderingNonModelled { get; private set; }
        public double GeoRiskGroundingDuringNavigationNonModelled { get; private set; }
        public double GeoLocationIntegratedRiskNonModelled { get; private set; }
        public double GeoRiskCollisionShipToShipModelled { get; private set; }
        public double GeoRiskPortCollisionModelled { get; private set; }
        public double GeoRiskGroundingModelled { get; private set; }
        public double GeoRiskDriftGroundingModelled { get; private set; }
        public double GeoRiskFounderingModelled { get; private set; }
        public double GeoRiskGroundingDuringNavigationModelled { get; private set; }
        public double GeoLocationIntegratedRiskModelled { get; private set; }
        /// <summary>
        /// These two sums are the only values with public setters, because they are known only
        /// after all vessels affecting the shoreline have been scored. The non-modelled map layer
        /// draws its colour from GeoLocationSumOfIntegratedRiskNonModelled, not from the per-vessel
        /// integrated value.
        /// </summary>
        public double GeoLocationSumOfIntegratedRiskNonModelled { get; set; }
        public double GeoLocationSumOfIntegratedRiskModelled { get; set; }

        /// <summary>The shoreline's geometry.</summary>
        public IGeometry Geometry { get { return GeoLocation.Geometry; } }
        /// <summary>
        /// Both coordinates are read from VehiclePosition on each access, so they follow any change
        /// to that position object.
        /// </summary>
        public double Latitude { get { return VehiclePosition.Latitude; } }
        public double Longitude { get { return VehiclePosition.Longitude; } }

        /// <summary>
        /// The arguments come in this order: the shoreline, the six non-modelled type risks and
        /// their integrated value, then Fcd, the position, the instant, the MMSI and the vessel
        /// risk, and finally the six modelled type risks and their integrated value. Every risk is
        /// a double, so a misplaced argument compiles and goes unnoticed.
        /// </summary>
        public VesselGeoLocationRiskView(GeoLocation geoLocation,
            double collisionShipToShipNonModelled, double portCollisionNonModelled, double groundingNonModelled,
            double driftGroundingNonModelled, double founderingNonModelled, double groundingDuringNavigationNonModelled,
            double integratedNonModelled, double fcd, VehiclePosition vehiclePosition, DateTime dateTimeOfRisk,
            string mmsi, double vesselRisk,
            double collisionShipToShipModelled, double portCollisionModelled, double groundingModelled,
            double driftGroundingModelled, double founderingModelled, double groundingDuringNavigationModelled,
            double integratedModelled)
        {
            GeoLocation = geoLocation;
            GeoRiskCollisionShipToShipNonModelled = collisionShipToShipNonModelled;
            GeoRiskPortCollisionNonModelled = portCollisionNonModelled;
            GeoRiskGroundingNonModelled = groundingNonModelled;
            GeoRiskDriftGroundingNonModelled = driftGroundingNonModelled;
            GeoRiskFounderingNonModelled = founderingNonModelled;
            GeoRiskGroundingDuringNavigationNonModelled = groundingDuringNavigationNonModelled;
            GeoLocationIntegratedRiskNonModelled = integratedNonModelled;
            Fcd = fcd;
            VehiclePosition = vehiclePosition;
            DateTimeOfRisk = dateTimeOfRisk;
            MMSI = mmsi;
            VesselRisk = vesselRisk;
            GeoRiskCollisionShipToShipModelled = collisionShipToShipModelled;
            GeoRiskPortCollisionModelled = portCollisionModelled;
            GeoRiskGroundingModelled = groundingModelled;
            GeoRiskDriftGroundingModelled = driftGroundingModelled;
            GeoRiskFounderingModelled = founderingModelled;
            GeoRiskGroundingDuringNavigationModelled = groundingDuringNavigationModelled;
            GeoLocationIntegratedRiskModelled = integratedModelled;
        }
    }
}
