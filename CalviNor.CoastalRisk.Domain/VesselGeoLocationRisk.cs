/*
 * Records a risk assessment that ties one GeoLocation to one VehiclePosition at a given time: six
 * named risk values, an overall GeoRisk and an Fcd figure. Both references are mandatory
 * NHibernate many-to-one columns. GeoLocation keeps no list of these records, so they are reached
 * only by querying this type. The value-taking constructor fills every mapped member, while the
 * parameterless one leaves them at default values.
 */
namespace CalviNor.CoastalRisk.Domain
{
    using CalviNor.Generic.Interfaces;
    using CalviNor.VehicleTracking.Domain;
    using GeoAPI.Geometries;
    using NetTopologySuite.IO;
    using NHibernate.Mapping.Attributes;
    using System;

    /// <summary>
    /// DynamicUpdate makes NHibernate write only the changed columns in an UPDATE.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class VesselGeoLocationRisk
    {
        private long _ID;
        private DateTime _DateTimeOfRisk;
        private GeoLocation _GeoLocation;
        private double _GeoRiskCollisionShipToShip;
        private double _GeoRiskPortCollision;
        private double _GeoRiskGrounding;
        private double _GeoRiskFoundering;
        private double _GeoRiskDriftGrounding;
        private double _GeoRiskGroundingDuringNavigation;

        /// <summary>
        /// GeoRisk is stored as passed in; nothing here derives it from the six values above.
        /// </summary>
        private double _GeoRisk;
        private double _Fcd;

        private VehiclePosition _VehiclePosition;

        /// <summary>
        /// Unique ID
        /// </summary>
        [Id(Name = "ID"), Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The Date of Calculus for this Risk
        /// </summary>
        [Property]
        public virtual System.DateTime DateTimeOfRisk
        {
            get { return _DateTimeOfRisk; }
            set { _DateTimeOfRisk = value; }
        }

        /// <summary>
        /// NotNull makes the location mandatory, so a record with no GeoLocation cannot be saved.
        /// </summary>
        [ManyToOne(Name = "GeoLocation", Column = "GEOLOCATIONVESSELRISKLIST_ID", NotNull = true)]
        public virtual GeoLocation GeoLocation
        {
            get { return _GeoLocation; }
            set { _GeoLocation = value; }
        }

        [Property]
        public virtual double GeoRiskCollisionShipToShip
        {
            get { return _GeoRiskCollisionShipToShip; }
            set { _GeoRiskCollisionShipToShip = value; }
        }

        [Property]
        public virtual double GeoRiskPortCollision
        {
            get { return _GeoRiskPortCollision; }
            set { _GeoRiskPortCollision = value; }
        }

        [Property]
        public virtual double GeoRiskGrounding
        {
            get { return _GeoRiskGrounding; }
            set { _GeoRiskGrounding = value; }
        }

        [Property]
        public virtual double GeoRiskFoundering
        {
            get { return _GeoRiskFoundering; }
            set { _GeoRiskFoundering = value; }
        }

        [Property]
        public virtual double GeoRiskDriftGrounding
        {
            get { return _GeoRiskDriftGrounding; }
            set { _GeoRiskDriftGrounding = value; }
        }

        [Property]
        public virtual double GeoRiskGroundingDuringNavigation
        {
            get { return _GeoRiskGroundingDuringNavigation; }
            set { _GeoRiskGroundingDuringNavigation = value; }
        }

        [Property]
        public virtual double GeoRisk 
        {
            get { return _GeoRisk; }
            set { _GeoRisk = value; }
        }

        [Property]
        public virtual double Fcd
        {
            get { return _Fcd; }
            set { _Fcd = value; }
        }

        /// <summary>
        /// Also mandatory: a record cannot be saved without a VehiclePosition.
        /// </summary>
        [ManyToOne(Column = "VEHICLEPOSITIONRISK_ID", NotNull = true)]
        public virtual VehiclePosition VehiclePosition
        {
            get { return _VehiclePosition; }
            set { _VehiclePosition = value; }
        }

        public VesselGeoLocationRisk()
        {
        }

        /// <summary>
        /// Argument order differs from property order: drift grounding comes before foundering,
        /// geoRisk and fcd follow the six values, and dateTime is last. geoRiskDuringNavigation
        /// fills GeoRiskGroundingDuringNavigation. Passing values positionally in field order would
        /// swap drift grounding and foundering.
        /// </summary>
        public VesselGeoLocationRisk(GeoLocation geoLocation, double geoRiskCollisionShipToShip, double geoRiskPortCollision, double geoRiskGrounding, double geoRiskDriftGrounding, double geoRiskFoundering, double geoRiskDuringNavigation, double geoRisk, double fcd, VehiclePosition vehiclePosition, DateTime dateTime)
        {
            this.GeoLocation = geoLocation;
            this.GeoRiskCollisionShipToShip = geoRiskCollisionShipToShip;
            this.GeoRiskPortCollision = geoRiskPortCollision;
            this.GeoRiskGrounding = geoRiskGrounding;
            this.GeoRiskDriftGrounding = geoRiskDriftGrounding;
            this.GeoRiskFoundering = geoRiskFoundering;
            this.GeoRiskGroundingDuringNavigation = geoRiskDuringNavigation;
            this.GeoRisk = geoRisk;
            this.Fcd = fcd;
            this.VehiclePosition = vehiclePosition;

            // The timestamp comes only from the dateTime argument and is not read from
            // vehiclePosition.
            this.DateTimeOfRisk = dateTime;
        }
    }
}
