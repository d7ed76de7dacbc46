/*
 * Holds the non-modelled and modelled risk of one shoreline at one instant, split by accident type
 * with an integrated value for each set. The constructor fills only the non-modelled values. The
 * modelled values and their integrated total stay at zero until a caller assigns them through the
 * public setters.
 */
using System;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// The risk of one shoreline at one instant, per accident type and integrated, non-modelled and modelled
    /// (the modelled values are set after construction).
    /// </summary>
    public class GeoLocationRiskView
    {
        public DateTime DateTimeOfRisk { get; set; }
        public GeoLocation GeoLocation { get; set; }
        public double GeoLocationIntegratedRiskNonModelled { get; set; }
        public double GeoRiskCollisionShipToShipNonModelled { get; set; }
        public double GeoRiskPortCollisionNonModelled { get; set; }
        public double GeoRiskGroundingNonModelled { get; set; }
        public double GeoRiskDriftGroundingNonModelled { get; set; }
        public double GeoRiskFounderingNonModelled { get; set; }
        public double GeoRiskGroundingDuringNavigationNonModelled { get; set; }
        public double GeoLocationIntegratedRiskModelled { get; set; }
        public double GeoRiskCollisionShipToShipModelled { get; set; }
        public double GeoRiskPortCollisionModelled { get; set; }
        public double GeoRiskGroundingModelled { get; set; }
        public double GeoRiskDriftGroundingModelled { get; set; }
        public double GeoRiskFounderingModelled { get; set; }
        public double GeoRiskGroundingDuringNavigationModelled { get; set; }

        /// <summary>
        /// The parameters map one to one onto the non-modelled properties. They are all doubles, so
        /// swapping two arguments still compiles and silently files a risk under the wrong accident
        /// type.
        /// </summary>
        public GeoLocationRiskView(DateTime dateTimeOfRisk, GeoLocation geoLocation, double integrated,
            double collisionShipToShip, double portCollision, double grounding, double driftGrounding,
            double foundering, double groundingDuringNavigation)
        {
            DateTimeOfRisk = dateTimeOfRisk;
            GeoLocation = geoLocation;
            GeoLocationIntegratedRiskNonModelled = integrated;
            GeoRiskCollisionShipToShipNonModelled = collisionShipToShip;
            GeoRiskPortCollisionNonModelled = portCollision;
            GeoRiskGroundingNonModelled = grounding;
            GeoRiskDriftGroundingNonModelled = driftGrounding;
            GeoRiskFounderingNonModelled = foundering;
            GeoRiskGroundingDuringNavigationNonModelled = groundingDuringNavigation;
        }
    }
}
