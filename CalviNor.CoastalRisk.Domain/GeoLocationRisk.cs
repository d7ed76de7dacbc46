/*
 * Stores one dated set of risk figures for a GeoLocation: a total plus six named risk values, each
 * kept twice, once non-modelled and once modelled, and an Fcd value. Each double is an
 * NHibernate-mapped column, and the GeoLocation reference is the owning side of
 * GeoLocation.GeoLocationRisks, sharing its GEOLOCATIONRISKLIST_ID column. Geometry and
 * LabelProperty read through to the referenced GeoLocation, so a risk record shows its location's
 * shape and name without holding either. The two value-taking constructors set GeoLocation but do
 * not add the risk to that location's list; GeoLocation.AddRisk does that and makes it current.
 */
namespace CalviNor.CoastalRisk.Domain
{
    using CalviNor.Generic.Interfaces;
    using GeoAPI.Geometries;
    using NetTopologySuite.IO;
    using NHibernate.Mapping.Attributes;
    using System;

    /// <summary>
    /// Holds the modelled and non modelled risk values for each 
    /// <see cref="GeoLocation"/>, at a certain date.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class GeoLocationRisk : IDrawableBusinessObject
    {
        private long _ID;
        private DateTime _DateTime;
        /// <summary>
        /// Non-modelled figures: a total in _GeoLocationRiskValueNonModelled and six named values;
        /// nothing in this class computes the total from the parts.
        /// </summary>
        private double _GeoLocationRiskValueNonModelled;
        private double _RiskValueCollisionShipToShipNonModelled;
        private double _RiskValuePortCollisionNonModelled;
        private double _RiskValueGroundingNonModelled;
        private double _RiskValueDriftGroundingNonModelled;
        private double _RiskValueFounderingNonModelled;
        private double _RiskValueGroundingDuringNavigationNonModelled;
        /// <summary>
        /// Modelled counterparts of the same seven figures; the shorter constructor sets them all
        /// to 0.
        /// </summary>
        private double _GeoLocationRiskValueModelled;
        private double _RiskValueCollisionShipToShipModelled;
        private double _RiskValuePortCollisionModelled;
        private double _RiskValueGroundingModelled;
        private double _RiskValueDriftGroundingModelled;
        private double _RiskValueFounderingModelled;
        private double _RiskValueGroundingDuringNavigationModelled;
        private GeoLocation _GeoLocation;

        /// <summary>
        /// Fcd is mapped and settable, but no constructor takes it, so it stays 0 until assigned.
        /// </summary>
        private double _Fcd;
        private bool _IsSelected;

        /// <summary>
        /// The Unique ID
        /// </summary>
        [Id(Name = "ID"), Generator(1, Class = "native")]
        public virtual long ID
        {
            // Generated by the database's native strategy, so a new instance keeps ID 0 until
            // NHibernate saves it.
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The Date of Calculus for this GeoLocation's Risk
        /// </summary>
        [Property]
        public virtual System.DateTime DateTime
        {
            get { return _DateTime; }
            set { _DateTime = value; }
        }

        /// <summary>
        /// A bare Property attribute maps to a column named after the property, with the column
        /// type taken from double.
        /// </summary>
        [Property]
        public virtual double GeoLocationRiskValueNonModelled
        {
            get { return _GeoLocationRiskValueNonModelled; }
            set { _GeoLocationRiskValueNonModelled = value; }
        }

        [Property]
        public virtual double RiskValueCollisionShipToShipNonModelled
        {
            get { return _RiskValueCollisionShipToShipNonModelled; }
            set { _RiskValueCollisionShipToShipNonModelled = value; }
        }

        [Property]
        public virtual double RiskValuePortCollisionNonModelled
        {
            get { return _RiskValuePortCollisionNonModelled; }
            set { _RiskValuePortCollisionNonModelled = value; }
        }

        [Property]
        public virtual double RiskValueGroundingNonModelled
        {
            get { return _RiskValueGroundingNonModelled; }
            set { _RiskValueGroundingNonModelled = value; }
        }

        [Property]
        public virtual double RiskValueDriftGroundingNonModelled
        {
            get { return _RiskValueDriftGroundingNonModelled; }
            set { _RiskValueDriftGroundingNonModelled = value; }
        }

        [Property]
        public virtual double RiskValueFounderingNonModelled
        {
            get { return _RiskValueFounderingNonModelled; }
            set { _RiskValueFounderingNonModelled = value; }
        }

        [Property]
        public virtual double RiskValueGroundingDuringNavigationNonModelled
        {
            get { return _RiskValueGroundingDuringNavigationNonModelled; }
            set { _RiskValueGroundingDuringNavigationNonModelled = value; }
        }

        [Property]
        public virtual double GeoLocationRiskValueModelled
        {
            get { return _GeoLocationRiskValueModelled; }
            set { _GeoLocationRiskValueModelled = value; }
        }

        [Property]
        public virtual double RiskValueCollisionShipToShipModelled
        {
            get { return _RiskValueCollisionShipToShipModelled; }
            set { _RiskValueCollisionShipToShipModelled = value; }
        }

        [Property]
        public virtual double RiskValuePortCollisionModelled
        {
            get { return _RiskValuePortCollisionModelled; }
            set { _RiskValuePortCollisionModelled = value; }
        }

        [Property]
        public virtual double RiskValueGroundingModelled
        {
            get { return _RiskValueGroundingModelled; }
            set { _RiskValueGroundingModelled = value; }
        }

        [Property]
        public virtual double RiskValueDriftGroundingModelled
        {
            get { return _RiskValueDriftGroundingModelled; }
            set { _RiskValueDriftGroundingModelled = value; }
        }

        [Property]
        public virtual double RiskValueFounderingModelled
        {
            get { return _RiskValueFounderingModelled; }
            set { _RiskValueFounderingModelled = value; }
        }

        [Property]
        public virtual double RiskValueGroundingDuringNavigationModelled
        {
            get { return _RiskValueGroundingDuringNavigationModelled; }
            set { _RiskValueGroundingDuringNavigationModelled = value; }
        }
        
        /// <summary>
        /// Owning side of GeoLocation.GeoLocationRisks on the same GEOLOCATIONRISKLIST_ID column;
        /// NotNull means a risk cannot be saved without a location.
        /// </summary>
        [ManyToOne(Name = "GeoLocation", Column = "GEOLOCATIONRISKLIST_ID", NotNull = true)]
        public virtual GeoLocation GeoLocation
        {
            get { return _GeoLocation; }
            set { _GeoLocation = value; }
        }
        
        [Property]
        public virtual double Fcd
        {
            get { return _Fcd; }
            set { _Fcd = value; }
        }

        /// <summary>
        /// Leaves every field at its default (0, DateTime.MinValue, null), so Geometry and
        /// LabelProperty throw until GeoLocation is set.
        /// </summary>
        public GeoLocationRisk()
        {
        }

        //constructor for non modelled
        public GeoLocationRisk(System.DateTime date, GeoLocation geoLocation, double geoLocationRiskValueNonModelled, double riskCollisionShipToShipNonModelled, double riskPortCollisionNonModelled, double riskGroundingNonModelled, double riskDriftGroundingNonModelled, double riskFounderingNonModelled, double riskGroundingDuringNavigationNonModelled)
        {
            // Sets GeoLocation only on this side; the risk is neither added to
            // geoLocation.GeoLocationRisks nor made current, both of which GeoLocation.AddRisk
            // does.
            this.DateTime = date;
            this.GeoLocation = geoLocation;
            this.RiskValueCollisionShipToShipNonModelled = riskCollisionShipToShipNonModelled;
            this.RiskValuePortCollisionNonModelled = riskPortCollisionNonModelled;
            this.RiskValueGroundingNonModelled = riskGroundingNonModelled;
            this.RiskValueDriftGroundingNonModelled = riskDriftGroundingNonModelled;
            this.RiskValueFounderingNonModelled = riskFounderingNonModelled;
            this.RiskValueGroundingDuringNavigationNonModelled = riskGroundingDuringNavigationNonModelled;
            this.GeoLocationRiskValueNonModelled = geoLocationRiskValueNonModelled;

            // Explicit zeros for the modelled figures, e.g. new GeoLocationRisk(d, loc, 5, 1, 1,
            // 1, 1, 1, 0) stores a non-modelled total of 5, five values of 1, a navigation
            // grounding value of 0, and 0 for all seven modelled values.
            this.RiskValueCollisionShipToShipModelled = 0;
            this.RiskValuePortCollisionModelled = 0;
            this.RiskValueGroundingModelled = 0;
            this.RiskValueDriftGroundingModelled = 0;
            this.RiskValueFounderingModelled = 0;
            this.RiskValueGroundingDuringNavigationModelled = 0;
            this.GeoLocationRiskValueModelled = 0;
        }

        //constructor for modelled
        public GeoLocationRisk(System.DateTime date, GeoLocation geoLocation, double geoLocationRiskValueNonModelled, double riskCollisionShipToShipNonModelled, double riskPortCollisionNonModelled, double riskGroundingNonModelled, double riskDriftGroundingNonModelled, double riskFounderingNonModelled, double riskGroundingDuringNavigationNonModelled, double geoLocationRiskValueModelled,  double riskCollisionShipToShipModelled, double riskPortCollisionModelled, double riskGroundingModelled, double riskDriftGroundingModelled, double riskFounderingModelled, double riskGroundingDuringNavigationModelled)
        {
            // Argument order is date, location, non-modelled total, its six values, then modelled
            // total and its six values; each total comes first in its group although it is
            // assigned last.
            this.DateTime = date;
            this.GeoLocation = geoLocation;
            this.RiskValueCollisionShipToShipNonModelled = riskCollisionShipToShipNonModelled;
            this.RiskValuePortCollisionNonModelled = riskPortCollisionNonModelled;
            this.RiskValueGroundingNonModelled = riskGroundingNonModelled;
            this.RiskValueDriftGroundingNonModelled = riskDriftGroundingNonModelled;
            this.RiskValueFounderingNonModelled = riskFounderingNonModelled; 
            this.RiskValueGroundingDuringNavigationNonModelled = riskGroundingDuringNavigationNonModelled; 
            this.GeoLocationRiskValueNonModelled = geoLocationRiskValueNonModelled;
            
            this.RiskValueCollisionShipToShipModelled = riskCollisionShipToShipModelled;
            this.RiskValuePortCollisionModelled = riskPortCollisionModelled;
            this.RiskValueGroundingModelled = riskGroundingModelled;
            this.RiskValueDriftGroundingModelled = riskDriftGroundingModelled;
            this.RiskValueFounderingModelled = riskFounderingModelled;
            this.RiskValueGroundingDuringNavigationModelled = riskGroundingDuringNavigationModelled;
            this.GeoLocationRiskValueModelled = geoLocationRiskValueModelled;
        }

        /// <summary>
        /// Property used to store the Geometry of the Object
        /// </summary>
        public virtual IGeometry Geometry
        {
            // Reads the location's shape, so GeoLocation must be non-null; all risk records of one
            // location return the same geometry object.
            get { return this.GeoLocation.Geometry; }
            // Writes through to the shared GeoLocation, changing the shape for every record of
            // that location; the value must be an IPoint or null, otherwise the cast throws
            // InvalidCastException.
            set { this.GeoLocation.Geometry = (IPoint)value; }
        }

        /// <summary>
        /// Property used to store information about what should be displayed in the Label
        /// </summary>
        public virtual string LabelProperty
        {
            // Read-only: the label is the location's name, with the same non-null GeoLocation
            // precondition.
            get { return this.GeoLocation.Name; }
        }

        /// <summary>
        /// Selection state with no mapping attribute, so it is not stored and a reloaded instance
        /// starts unselected.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }
    }
}
