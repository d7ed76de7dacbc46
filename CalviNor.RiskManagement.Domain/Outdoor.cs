/*
 * Models an outdoor unit as a persisted risk-information recipient whose location is kept only as
 * a longitude and latitude, taken from the centroid of whatever geometry is assigned. The unit
 * owns three child collections: status snapshots, maintenance records and inoperational records.
 * Each has an Add method that appends the item and sets the item's Outdoor back-reference.
 * AddNewState also moves LastStatus to the added snapshot. Equality compares IDs only, and the
 * drawable members map the label onto Name and keep a selection flag in memory.
 */
using System;
using NHibernate.Mapping.Attributes;
using GeoAPI.Geometries;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.Generic.Interfaces;
using NetTopologySuite.Geometries;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Mapped as a joined subclass, so an Outdoor row sits in its own table and is joined to the
    /// base recipient row through the ID column.
    /// </summary>
    [JoinedSubclassAttribute(ExtendsType = typeof(RiskInformationRecipient), DynamicUpdate = true)]
    [KeyAttribute(Column = "ID")]
    public class Outdoor : RiskInformationRecipient, IDrawableBusinessObject
    {
        private OutdoorStatus lastStatus;
        private string description;

        [PropertyAttribute(Unique = true)]
        public virtual string Name { set; get; }


        /// <summary>
        /// Any geometry is reduced to its centroid. A polygon with centroid (2, 3) stores Longitude
        /// 2 and Latitude 3, and reading the property back yields Point(2, 3). A null value is
        /// ignored and the previous coordinates are kept.
        /// </summary>
        public virtual IGeometry Geometry
        {
            get
            {
                // Point takes X before Y, so Longitude is passed first; each read builds a new
                // Point.
                return new Point(Longitude,Latitude);
            }
            set
            {
                if (value != null)
                {
                    Latitude = value.Centroid.Y;
                    Longitude = value.Centroid.X;
                }
                
            }
        }

        /// <summary>
        /// Read-only view of the same coordinates as Geometry, typed as a point.
        /// </summary>
        public virtual IPoint LocationPoint
        {
            get
            {
                return new Point(Longitude, Latitude);
            }
        }

        [PropertyAttribute]
        public virtual double Longitude { set; get; }

        [PropertyAttribute]
        public virtual double Latitude { set; get; }

        [ManyToOneAttribute]
        public virtual GeoReferenceBase District { set; get; }

        [ManyToOneAttribute]
        public virtual GeoReferenceBase County { set; get; }

        [PropertyAttribute]
        public virtual String PhoneNumber { set; get; }

        [ManyToOneAttribute]
        public virtual Person AlertPerson1 { set; get; }

        [ManyToOneAttribute]
        public virtual Person AlertPerson2 { set; get; }

        [PropertyAttribute]
        public virtual DateTime? UpdatePhoneNumberAlertDate { set; get; }

        [PropertyAttribute]
        public virtual Boolean AutomaticUpdateMode { set; get; }

        [PropertyAttribute]
        public virtual Boolean Inoperational { set; get; }

        /// <summary>
        /// Derived from Inoperational and not mapped, so it cannot be set on its own.
        /// </summary>
        public virtual Boolean Operational
        {
            get { return !Inoperational; }
        }

        [PropertyAttribute]
        public virtual DateTime? LastSentSMSTime { set; get; }

        /// <summary>
        /// Loaded eagerly with the Outdoor. It only changes through this setter or AddNewState.
        /// </summary>
        [ManyToOneAttribute(Column = "LastStatus", Lazy = NHibernate.Mapping.Attributes.Laziness.No)]
        public virtual OutdoorStatus LastStatus
        {
            get { return lastStatus; }
            set { lastStatus = value; }
        }


        /// <summary>
        /// Inverse bag, so the STATUSLIST_ID link is written from each OutdoorStatus.Outdoor, which
        /// is why AddNewState sets it. With all-delete-orphan, a status removed from this list is
        /// deleted.
        /// </summary>
        [OneToManyAttribute(2, ClassType = typeof(OutdoorStatus))]
        [BagAttribute(Inverse = true, Cascade = "all-delete-orphan")]
        [KeyAttribute(1, Column = "STATUSLIST_ID")]
        private IList<OutdoorStatus> StatusList
        { set; get; }

        [KeyAttribute(1, Column = "MAINTENANCELIST_ID")]
        [OneToManyAttribute(2, ClassType = typeof(Maintenance))]
        [BagAttribute(Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<Maintenance> MaintenanceList { set; get; }

        [BagAttribute(Inverse = true, Cascade = "all-delete-orphan")]
        [OneToManyAttribute(2, ClassType = typeof(OutdoorInoperational))]
        [KeyAttribute(1, Column = "INOPERATIONALLIST_ID")]
        private IList<OutdoorInoperational> InoperationalList
        { set; get; }

        /// <summary>
        /// Starts AutomaticUpdateMode as true and creates the three lists, so the Add methods never
        /// hit a null list on a new instance.
        /// </summary>
        public Outdoor()
        {
            AutomaticUpdateMode = true;
            this.StatusList = new List<OutdoorStatus>();
            this.MaintenanceList = new List<Maintenance>();
            this.InoperationalList = new List<OutdoorInoperational>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the lists exist first. A null locationPoint
        /// leaves the coordinates at 0 because the Geometry setter skips null.
        /// </summary>
        public Outdoor(string name, string description, IGeometry locationPoint, string phoneNumber, Boolean inoperational):this()
        {
            this.Name = name;
            this.Description = description;
            this.Geometry = locationPoint;
            this.PhoneNumber = phoneNumber;
            this.Inoperational = inoperational;

        }

        public Outdoor(String name, String description, IGeometry locationPoint, String phoneNumber, Person alertPerson1, Person alertPerson2, Boolean inoperational)
            :this()
        {
            this.Name = name;
            this.Description = description;
            this.Geometry = locationPoint;
            // Reads Centroid directly after the Geometry setter has already set the same
            // coordinates, so this constructor needs a non-null locationPoint.
            this.Longitude = locationPoint.Centroid.X;
            this.Latitude = locationPoint.Centroid.Y;
            this.PhoneNumber = phoneNumber;
            this.AlertPerson1 = alertPerson1;
            this.AlertPerson2 = alertPerson2;
            this.Inoperational = inoperational;

        }

        /// <summary>
        /// LastStatus becomes the snapshot added last, whatever its UpdateDate is. Adding an older
        /// snapshot after a newer one makes the older one LastStatus.
        /// </summary>
        public virtual void AddNewState(OutdoorStatus NewValue)
        {
            this.StatusList.Add(NewValue);
            NewValue.Outdoor = this;
            LastStatus = NewValue;
        }

        public virtual void AddNewMaintenance(Maintenance NewValue)
        {
            this.MaintenanceList.Add(NewValue);
            NewValue.Outdoor = this;
        }

        public virtual void AddNewInoperational(OutdoorInoperational NewValue)
        {
            this.InoperationalList.Add(NewValue);
            NewValue.Outdoor = this;
        }

        /// <summary>
        /// Returns a new list sorted ascending by UpdateDate. Changes to it do not reach
        /// StatusList, and equal dates keep their insertion order because OrderBy is stable.
        /// </summary>
        public virtual IList<OutdoorStatus> OrderStatusList
        {
            get
            {
                return StatusList.OrderBy(obj => obj.UpdateDate).ToList();
            }
        }

        /// <summary>
        /// Compares only ID, so two Outdoor instances with the same ID are equal even if every
        /// other field differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
              
            else if (obj is Outdoor && ((Outdoor)obj).ID == this.ID) return true;
            else return false;

        }

        #region IDrawableBusinessObject Members

        /// <summary>
        /// Alias for Name, so setting the label renames the unit.
        /// </summary>
        public virtual string LabelProperty
        {
            get
            {
                return this.Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Not mapped, so selection lives only in memory and resets to false whenever the object is
        /// rebuilt.
        /// </summary>
        private bool isSelected = false;

        public virtual bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
            }
        }

        #endregion
    }
}
