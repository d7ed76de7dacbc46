/*
 * A single timestamped fix of a vehicle that stores longitude and latitude as two mapped columns
 * and exposes them as a point for drawing. Identity rests on the database ID once one is assigned,
 * and a static helper turns a numeric navigation status into VehicleStatusTypes.
 */
using System;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.VehicleTracking.Domain
{
    [Class(DynamicUpdate = true)]
    public class VehiclePosition : CalviNor.Generic.Interfaces.IDrawableBusinessObject
    {
        #region Implementação do IDrawableBusinessObject

        public virtual IGeometry Geometry
        {
            get { return GeoPosition; }
            // Casts to IPoint, so a non-point geometry throws InvalidCastException, while null
            // passes the cast and leaves the coordinates unchanged.
            set { GeoPosition = (IPoint) value; }
        }

        public virtual string LabelProperty
        {
            // Reads the owning vehicle's label, so Vehicle must be set first.
            get { return Vehicle.LabelProperty; }
        }

        public virtual bool IsSelected { get; set; }

        #endregion

        public enum VehicleStatusTypes
        {
            Anchored,
            AnchoredMoored,
            Moored,
            ReferencePoint,
            Stopped,
            Underway,
            Unknow
        };

        [Generator(1, Class = "native"), Id(Name = "ID")]
        public virtual long ID { get; set; }

        [Property]
        public virtual DateTime UpdateDateTime { get; set; }

        [Property]
        public virtual double Speed { get; set; }

        /// <summary>
        /// Not mapped itself; each read builds a new point from Longitude as X and Latitude as Y,
        /// and assigning null keeps the old coordinates.
        /// </summary>
        public virtual IPoint GeoPosition
        {
            get { return new Point(Longitude, Latitude); }
            set
            {
                if (value != null)
                {
                    Longitude = value.X;
                    Latitude = value.Y;
                }
            }
        }

        [Property]
        public virtual double Longitude { get; set; }

        [Property]
        public virtual double Latitude { get; set; }

        [ManyToOne(Column = "VEHICLEPOSITIONLIST_ID", Name = "Vehicle", NotNull = true)]
        public virtual Vehicle Vehicle { get; set; }

        [Property]
        public virtual double Course { get; set; }

        [Property]
        public virtual VehicleStatusTypes VehicleStatusType { get; set; }

        #region Métodos utilitários

        /// <summary>
        /// Equal when it is the same instance, or when both are positions sharing a nonzero ID; an
        /// unsaved position with ID 0 equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null)) return false;

            else if (ReferenceEquals(this, obj))
                return true;

            else if (obj is VehiclePosition && ID != 0 && ((VehiclePosition) obj).ID == ID)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // The hash switches from the instance hash to the ID hash once the database assigns an
            // ID, so an unsaved position kept in a hash set across a save is no longer found.
            return ID == 0 ? base.GetHashCode() : ID.GetHashCode();
        }

        #endregion

        #region Contructors

        public VehiclePosition()
        {
        }

        /// <summary>
        /// The heading argument is stored in Course.
        /// </summary>
        public VehiclePosition(double longitude, double latitude, double speed, double heading,
            VehicleStatusTypes status, DateTime updateTime)
        {
            VehicleStatusType = status;
            UpdateDateTime = updateTime;
            Longitude = longitude;
            Latitude = latitude;
            Speed = speed;
            Course = heading;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Codes 1 and 7 give Anchored, 5 gives Moored, 0, 2, 3, 4 and 8 give Underway, and 6 or
        /// anything above 8 gives Unknow; AnchoredMoored, ReferencePoint and Stopped are never
        /// returned.
        /// </summary>
        public static VehicleStatusTypes GetTypeFromAIVDMProtocol(byte navStat)
        {
            switch (navStat)
            {
                case 0:
                    return VehicleStatusTypes.Underway;
                case 1:
                    return VehicleStatusTypes.Anchored;
                case 2:
                    return VehicleStatusTypes.Underway;
                case 3:
                    return VehicleStatusTypes.Underway;
                case 4:
                    return VehicleStatusTypes.Underway;
                case 5:
                    return VehicleStatusTypes.Moored;
                case 6:
                    return VehicleStatusTypes.Unknow;
                case 7:
                    return VehicleStatusTypes.Anchored;
                case 8:
                    return VehicleStatusTypes.Underway;
                default:
                    return VehicleStatusTypes.Unknow;
            }
        }

        #endregion
    }
}
