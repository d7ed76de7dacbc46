/*
 * Base entity for a tracked vehicle, mapped through NHibernate attributes, that owns its positions
 * and voyages and keeps direct links to the latest of each. AddNewPosition and AddNewVoyage attach
 * a child, move the matching latest link and stamp DateUpdated with the child's time.
 * RemoveVehiclePosition moves the position link back to the newest remaining position. The drawing
 * members work on the latest position's point. Neither list is created here, so a subclass or
 * NHibernate must supply both before anything is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.VehicleTracking.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only the changed columns on update.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public abstract class Vehicle : CalviNor.Generic.Interfaces.IDrawableBusinessObject
    {
        #region Funções e caracteristicas do IDrawableBusinessObject

        public virtual IGeometry Geometry
        {
            // GeoPosition builds a new point on each read, so editing the returned point does not
            // move the vehicle; assign through the setter instead.
            get { return LastPositionReceived != null ? LastPositionReceived.GeoPosition : null; }
            set
            {
                // A non-point value, or a vehicle with no latest position, is ignored without
                // error.
                if (LastPositionReceived != null && value is IPoint)
                    LastPositionReceived.GeoPosition = (IPoint) value;
            }
        }

        public virtual string LabelProperty
        {
            get { return Name; }
        }

        public virtual bool IsSelected { get; set; }

        #endregion

        private string description;
        private VehiclePosition lastPositionReceived;
        private VehicleVoyage lastVoyageReceived;

        [Generator(1, Class = "native"), Id(Name = "ID")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string UniqueIdentification { get; set; }

        [Bag(Cascade = "all-delete-orphan", Inverse = true), Key(1, Column = "VEHICLEVOYAGELIST_ID"),
         OneToMany(2, ClassType = typeof (VehicleVoyage))]
        public virtual IList<VehicleVoyage> VehicleVoyages { get; set; }

        [Bag(Cascade = "all-delete-orphan", Inverse = true), Key(1, Column = "VEHICLEPOSITIONLIST_ID"),
         OneToMany(2, ClassType = typeof (VehiclePosition))]
        public virtual IList<VehiclePosition> VehiclePositions { get; set; }

        //Campo N:1 usado somente para navegar até a ultima posição recebida. 
        [ManyToOne(Column = "LastPositionReceived")]
        public virtual VehiclePosition LastPositionReceived
        {
            get { return lastPositionReceived; }
            protected internal set { lastPositionReceived = value; }
        }

        [ManyToOne(Column = "LastVoyageReceived")]
        public virtual VehicleVoyage LastVoyageReceived
        {
            get { return lastVoyageReceived; }
            protected internal set { lastVoyageReceived = value; }
        }

        [Property]
        public virtual string Photo { get; set; }

        [Property(Length = 3999)]
        public virtual string Description
        {
            get { return description; }
            set
            {
                // Cuts text to the 3999 characters the mapping allows: a 5000-character value
                // keeps its first 3999, and null is stored as is.
                if (value != null)
                    description = value.Substring(0, Math.Min(value.Length, 3999));
                else
                    description = value;
            }
        }

        [Property]
        public virtual DateTime DateCreated { get; set; }

        [Property]
        public virtual DateTime DateUpdated { get; set; }

        #region Métodos

        /// <summary>
        /// The new position becomes the latest one whatever its UpdateDateTime, and DateUpdated
        /// takes that time even if it is older than earlier positions.
        /// </summary>
        public virtual void AddNewPosition(VehiclePosition NewValue)
        {
            VehiclePositions.Add(NewValue);
            // The bag is mapped Inverse, so NHibernate takes the foreign key from this
            // back-reference; without it the position row is not tied to the vehicle.
            NewValue.Vehicle = this;
            lastPositionReceived = NewValue;

            this.DateUpdated = NewValue.UpdateDateTime;
        }

        public virtual IList<VehiclePosition> VehiclePositionOrderedList
        {
            get { return VehiclePositions.OrderByDescending(position => position.UpdateDateTime).ToList(); }
        }

        public virtual void AddNewVoyage(VehicleVoyage NewValue)
        {
            VehicleVoyages.Add(NewValue);
            NewValue.Vehicle = this;
            lastVoyageReceived = NewValue;

            this.DateUpdated = NewValue.UpdateDateTime;
        }

        /// <summary>
        /// With positions at 10:00, 11:00 and 12:00 and 12:00 latest, removing 12:00 makes 11:00
        /// latest, and removing the only position leaves the link null. The all-delete-orphan
        /// cascade deletes the removed position on flush.
        /// </summary>
        public virtual void RemoveVehiclePosition(VehiclePosition valueToRemove)
        {
            //se eu estou removendo o ultimo objeto, então atualizo o ponteiro para o segundo ultimo.
            if (LastPositionReceived.ID == valueToRemove.ID)
                lastPositionReceived = VehiclePositions.Where(position => !position.Equals(valueToRemove))
                    .OrderByDescending(position => position.UpdateDateTime).FirstOrDefault();

            VehiclePositions.Remove(valueToRemove);
        }

        public override String ToString()
        {
            return UniqueIdentification;
        }

        /// <summary>
        /// Compares by ID alone, so two vehicles of any subclass with the same ID, including two
        /// unsaved ones with ID 0, are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null)) return false;

            else if (obj is Vehicle && ((Vehicle) obj).ID == ID)
                return true;

            return false;
        }

        #endregion

        //constructors

        protected Vehicle()
        {
        }
    }
}
