/*
 * Records one risk assessment for a vessel at a tracked position, mapped to a table through
 * NHibernate attributes. Six accident kinds each carry a risk value, a frequency index and a
 * severity index in non-modelled and modelled forms, plus a probability value. The two value
 * constructors choose which kinds apply: the shallow-water one fills ship-to-ship collision, port
 * collision and grounding, the deep-water one fills ship-to-ship collision, foundering, drift
 * grounding and grounding during navigation. Vessel, Geometry and LabelProperty all read through
 * the linked VehiclePosition, so it must be set before they are used.
 */
using System;
using CalviNor.Generic.Interfaces;
using CalviNor.VehicleTracking.Domain;
using GeoAPI.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.CoastalRisk.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only changed columns in its UPDATE statements, which
    /// keeps updates small given this many risk columns.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class VesselRisk : IDrawableBusinessObject
    {
        /// <summary>
        /// The key comes from the database through the native generator, so an unsaved object keeps
        /// the default 0.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        public virtual Vehicle Vessel
        {
            get
            {
                // No column backs this; it follows VehiclePosition and throws
                // NullReferenceException while that is null, as after the parameterless
                // constructor.
                return VehiclePosition.Vehicle;
            }
        }

        /// <summary>
        /// Required link through VEHICLEPOSITION_ID; NotNull means a risk row cannot be stored
        /// without a position.
        /// </summary>
        [ManyToOne(Column = "VEHICLEPOSITION_ID", NotNull = true)]
        public virtual VehiclePosition VehiclePosition { get; set; }

        /// <summary>
        /// The value constructors set DeepWater or ShallowWater; the parameterless constructor
        /// leaves the enum default, which is DeepWater as the first member.
        /// </summary>
        [Property()]
        public virtual VesselPositionTypes VesselPositionType { get; set; }

        /// <summary>
        /// Both value constructors copy this from the position's UpdateDateTime, so it is the time
        /// of the position report, not of the risk calculation.
        /// </summary>
        [Property()]
        public virtual DateTime DateTimeOfRisk { get; set; }

        /// <summary>
        /// No constructor here assigns this integrated non-modelled value; it stays 0 unless set
        /// through the property.
        /// </summary>
        [Property()]
        public virtual double IntegratedRiskValueNonModelled { get; set; }

        [Property()]
        public virtual double RiskValueCollisionShipToShipNonModelled { get; set; }

        [Property()]
        public virtual double RiskValuePortCollisionNonModelled { get; set; }

        [Property()]
        public virtual double RiskValueGroundingNonModelled { get; set; }

        [Property()]
        public virtual double RiskValueFounderingNonModelled { get; set; }

        [Property()]
        public virtual double RiskValueDriftGroundingNonModelled { get; set; }

        [Property()]
        public virtual double RiskValueGroundingDuringNavigationNonModelled { get; set; }

        /// <summary>
        /// Every modelled risk value and the integrated modelled value start at 0 in both value
        /// constructors and change only through their setters.
        /// </summary>
        [Property()]
        public virtual double IntegratedRiskValueModelled { get; set; }

        [Property()]
        public virtual double RiskValueCollisionShipToShipModelled { get; set; }

        [Property()]
        public virtual double RiskValuePortCollisionModelled { get; set; }

        [Property()]
        public virtual double RiskValueGroundingModelled { get; set; }

        [Property()]
        public virtual double RiskValueFounderingModelled { get; set; }

        [Property()]
        public virtual double RiskValueDriftGroundingModelled { get; set; }

        [Property()]
        public virtual double RiskValueGroundingDuringNavigationModelled { get; set; }

        /// <summary>
        /// Only the kinds of the chosen water type are filled; e.g. a shallow-water risk keeps
        /// FrequencyIndexFoundering at 0.
        /// </summary>
        [Property()]
        public virtual double FrequencyIndexCollisionShipToShip { get; set; }

        [Property()]
        public virtual double FrequencyIndexPortCollision { get; set; }

        [Property()]
        public virtual double FrequencyIndexGrounding { get; set; }

        [Property()]
        public virtual double FrequencyIndexFoundering { get; set; }

        [Property()]
        public virtual double FrequencyIndexDriftGrounding { get; set; }

        [Property()]
        public virtual double FrequencyIndexGroundingDuringNavigation { get; set; }

        /// <summary>
        /// Non-modelled severities come from the constructor arguments for the kinds of that water
        /// type; the others remain 0.
        /// </summary>
        [Property()]
        public virtual double SeverityIndexCollisionShipToShipNonModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexPortCollisionNonModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexGroundingNonModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexFounderingNonModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexDriftGroundingNonModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexGroundingDuringNavigationNonModelled { get; set; }

        /// <summary>
        /// Modelled severities are zeroed by the constructors and filled, if at all, through their
        /// setters.
        /// </summary>
        [Property()]
        public virtual double SeverityIndexCollisionShipToShipModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexPortCollisionModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexGroundingModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexFounderingModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexDriftGroundingModelled { get; set; }

        [Property()]
        public virtual double SeverityIndexGroundingDuringNavigationModelled { get; set; }

        /// <summary>
        /// The probability values carry no Property attribute, so they are not persisted and read
        /// back as 0 on an object loaded from the database.
        /// </summary>
        public virtual double ProbabilityValueCollisionShipToShip { get; set; }

        public virtual double ProbabilityValuePortCollision { get; set; }

        public virtual double ProbabilityValueGrounding { get; set; }

        public virtual double ProbabilityValueFoundering { get; set; }

        public virtual double ProbabilityValueDriftGrounding { get; set; }

        public virtual double ProbabilityValueGroundingDuringNavigation { get; set; }

        /// <summary>
        /// Parameterless constructor as NHibernate needs for loading rows; it leaves
        /// VehiclePosition null and every number 0.
        /// </summary>
        public VesselRisk() { }

        /// <summary>
        /// Shallow-water constructor; position must not be null, since its UpdateDateTime is read.
        /// Example: passing grounding risk 0.3 sets RiskValueGroundingNonModelled to 0.3 while
        /// RiskValueFounderingNonModelled stays 0, as foundering is not a shallow-water kind.
        /// </summary>
        public VesselRisk(VehiclePosition position,
            double riskValueCollisionShipToShipNonModelled,
            double riskValuePortCollisionNonModelled,
            double riskValueGroundingNonModelled,
            double probabilityValueShipToShip,
            double probabilityValuePortCollision,
            double probabilityValueGrounding,
            double frequencyIndexCollisionShipToShip,
            double frequencyIndexPortCollision,
            double frequencyIndexGrounding,
            double severityIndexCollisionShipToShipNonModelled,
            double severityIndexPortCollisionNonModelled,
            double severityIndexGroundingNonModelled)
        {
            VesselPositionType = VesselPositionTypes.ShallowWater;
            DateTimeOfRisk = position.UpdateDateTime;
            VehiclePosition = position;
            RiskValueCollisionShipToShipNonModelled = riskValueCollisionShipToShipNonModelled;
            RiskValuePortCollisionNonModelled = riskValuePortCollisionNonModelled;
            RiskValueGroundingNonModelled = riskValueGroundingNonModelled;
            ProbabilityValueCollisionShipToShip = probabilityValueShipToShip;
            ProbabilityValuePortCollision = probabilityValuePortCollision;
            ProbabilityValueGrounding = probabilityValueGrounding;
            FrequencyIndexCollisionShipToShip = frequencyIndexCollisionShipToShip;
            FrequencyIndexPortCollision = frequencyIndexPortCollision;
            FrequencyIndexGrounding = frequencyIndexGrounding;
            SeverityIndexCollisionShipToShipNonModelled = severityIndexCollisionShipToShipNonModelled;
            SeverityIndexPortCollisionNonModelled = severityIndexPortCollisionNonModelled;
            SeverityIndexGroundingNonModelled = severityIndexGroundingNonModelled;
            // Only the three shallow-water modelled severities are zeroed here while all six
            // modelled risk values are zeroed below; because new doubles already default to 0, the
            // outcome is the same for every field.
            SeverityIndexCollisionShipToShipModelled = 0;
            SeverityIndexPortCollisionModelled = 0;
            SeverityIndexGroundingModelled = 0;

            RiskValueCollisionShipToShipModelled = 0;
            RiskValuePortCollisionModelled = 0;
            RiskValueGroundingModelled = 0;
            RiskValueDriftGroundingModelled = 0;
            RiskValueFounderingModelled = 0;
            RiskValueGroundingDuringNavigationModelled = 0;
            IntegratedRiskValueModelled = 0;
        }

        /// <summary>
        /// Deep-water constructor with the same pattern over four accident kinds; port collision
        /// and plain grounding fields keep 0, and position must not be null.
        /// </summary>
        public VesselRisk(VehiclePosition position,
            double riskValueCollisionShipToShipNonModelled,
            double riskValueFounderingNonModelled,
            double riskValueDriftGroundingNonModelled,
            double riskValueGroundingDuringNavigationNonModelled,
            double probabilityValueShipToShip,
            double probabilityValueFoundering,
            double probabilityValueDriftGrounding,
            double probabilityValueGroundingDuringNavigation,
            double frequencyIndexCollisionShipToShip,
            double frequencyIndexFoundering,
            double frequencyIndexDriftGrounding,
            double frequencyIndexGroundingDuringNavigation,
            double severityIndexCollisionShipToShipNonModelled,
            double severityIndexFounderingNonModelled,
            double severityIndexDriftGroundingNonModelled,
            double severityIndexGroundingDuringNavigationNonModelled)
        {
            VesselPositionType = VesselPositionTypes.DeepWater;
            DateTimeOfRisk = position.UpdateDateTime;
            VehiclePosition = position;
            RiskValueCollisionShipToShipNonModelled = riskValueCollisionShipToShipNonModelled;
            RiskValueFounderingNonModelled = riskValueFounderingNonModelled;
            RiskValueDriftGroundingNonModelled = riskValueDriftGroundingNonModelled;
            RiskValueGroundingDuringNavigationNonModelled = riskValueGroundingDuringNavigationNonModelled;
            ProbabilityValueCollisionShipToShip = probabilityValueShipToShip;
            ProbabilityValueFoundering = probabilityValueFoundering;
            ProbabilityValueDriftGrounding = probabilityValueDriftGrounding;
            ProbabilityValueGroundingDuringNavigation = probabilityValueGroundingDuringNavigation;
            FrequencyIndexCollisionShipToShip = frequencyIndexCollisionShipToShip;
            FrequencyIndexFoundering = frequencyIndexFoundering;
            FrequencyIndexDriftGrounding = frequencyIndexDriftGrounding;
            FrequencyIndexGroundingDuringNavigation = frequencyIndexGroundingDuringNavigation;
            SeverityIndexCollisionShipToShipNonModelled = severityIndexCollisionShipToShipNonModelled;
            SeverityIndexFounderingNonModelled = severityIndexFounderingNonModelled;
            SeverityIndexDriftGroundingNonModelled = severityIndexDriftGroundingNonModelled;
            SeverityIndexGroundingDuringNavigationNonModelled = severityIndexGroundingDuringNavigationNonModelled;
            // Zeroing the four deep-water modelled severities and all modelled risk values matches
            // the defaults, so every modelled field reads 0 after construction.
            SeverityIndexCollisionShipToShipModelled = 0;
            SeverityIndexFounderingModelled = 0;
            SeverityIndexDriftGroundingModelled = 0;
            SeverityIndexGroundingDuringNavigationModelled = 0;

            RiskValueCollisionShipToShipModelled = 0;
            RiskValuePortCollisionModelled = 0;
            RiskValueGroundingModelled = 0;
            RiskValueDriftGroundingModelled = 0;
            RiskValueFounderingModelled = 0;
            RiskValueGroundingDuringNavigationModelled = 0;
            IntegratedRiskValueModelled = 0;

        }
        
        public virtual IGeometry Geometry
        {
            // Geometry is shared with the position, so reading or moving it here changes the
            // VehiclePosition itself.
            get { return VehiclePosition.Geometry; }
            set {
                // The cast requires a point: assigning another geometry type throws
                // InvalidCastException, while null passes through to the position.
                VehiclePosition.Geometry = ((IPoint) value);
            }
        }

        /// <summary>
        /// The label of the position, that is of its vessel.
        /// </summary>
        public virtual string LabelProperty
        {
            // Throws NullReferenceException when VehiclePosition is null.
            get { return VehiclePosition.LabelProperty; }
        }

        /// <summary>
        /// Unmapped flag kept only in memory; no constructor sets it, so it starts false and is not
        /// restored on reload.
        /// </summary>
        public virtual bool IsSelected { get; set; }

        public enum VesselPositionTypes
        {
            DeepWater,
            ShallowWater,
            /// <summary>
            /// None of the constructors here assigns NotDefined.
            /// </summary>
            NotDefined
        }
    }
}
