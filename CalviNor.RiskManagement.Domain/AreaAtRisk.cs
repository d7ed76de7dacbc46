/*
 * Models an area exposed to a risk, stored through NHibernate, and makes it drawable. It ties a
 * geographic reference and a risk type to a history of risk status entries. Statuses enter through
 * AddNewState, which also points each status back at its area, and OrderRiskStatusList and
 * LastStatus sort that history by date each time they are read. Equality and hashing rest on the
 * database ID alone. The name, label and geometry are all read from the geographic reference, so
 * that reference must be set before any of them is used.
 */
using NHibernate.Mapping.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.Generic.Interfaces;
using GeoAPI.Geometries;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents a AreaAtRisk (area at risk) that has its information.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class AreaAtRisk : IDrawableBusinessObject
    {
        //fields

        private long id;
        private GeoReferenceBase geoReferenceBase;
        private RiskType riskType;
        private IList<RiskStatus> riskStatusList;
        private bool _isSelected = false;
        #region Properties

        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The geographic reference of this area
        /// </summary>
        [ManyToOne(Lazy = Laziness.Proxy)]
        public virtual GeoReferenceBase GeoReferenceBase
        {
            get { return geoReferenceBase; }
            set { geoReferenceBase = value; }
        }

        /// <summary>
        /// Throws NullReferenceException while GeoReferenceBase is unset; the same holds for
        /// ToString, Geometry and LabelProperty.
        /// </summary>
        public virtual string AreaID
        {
            get { return GeoReferenceBase.UniqueName; }
        }

        /// <summary>
        /// The RiskType that represents the risk
        /// </summary>
        [ManyToOne(Column = "AREAATRISK_ID", NotNull = true)]
        public virtual RiskType RiskType
        {
            get { return riskType; }
            set { riskType = value; }
        }
        /// <summary>
        /// List of risk status of the AreaAtRisk
        /// </summary>
        [OneToMany(2, ClassType = typeof(RiskStatus))]
        [Bag(Inverse=true,Cascade = "all-delete-orphan")]
        [Key(1, Column = "RISKEVOLUTIONLIST_ID")]
        public virtual IList<RiskStatus> RiskStatusList {
            get { return riskStatusList;}
            set { riskStatusList = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The other constructors chain here so RiskStatusList is never null on a new instance.
        /// </summary>
        public AreaAtRisk()
        {
                RiskStatusList = new List<RiskStatus>();
        }

        public AreaAtRisk(GeoReferenceBase geo) :this()
        {
                GeoReferenceBase = geo;
        }

        public AreaAtRisk(RiskType rt) : this()
        {
            RiskType = rt;
        }


        public AreaAtRisk(GeoReferenceBase geo, RiskType rt) : this()
        {
                GeoReferenceBase = geo;
                RiskType = rt;
        }
        #endregion

        #region Methods

        /// <summary>
        /// A method that gives a new risk status to this AreaAtRisk
        /// </summary>
        /// <param name="NewValue"></param>
        public virtual void AddNewState(RiskStatus NewValue)
        {
            // Both steps are needed because the bag is inverse: without the back-reference the
            // status is in memory but the link is not stored. NewValue must not be null.
            RiskStatusList.Add(NewValue);
            NewValue.RiskEvolution = this;                  
        }

        public virtual IList<RiskStatus> OrderRiskStatusList
        {
            get
            {
                // Builds a new list sorted by ascending Date on each read, so changes to it do not
                // reach RiskStatusList. OrderBy is stable, so statuses with equal dates keep the
                // order in which they were added.
                return RiskStatusList.OrderBy(n => n.Date).ToList();
            }
        }


        public virtual RiskStatus LastStatus
        {
            get
            {
                // Returns the status with the latest Date, or null when there are none. If a
                // later-dated status was added before an earlier one, the sort puts the earlier
                // one first and this still returns the later one.
                if(RiskStatusList.Count>0)
                return OrderRiskStatusList[OrderRiskStatusList.Count - 1];
                else
                return null;
            }
        }


        public override string ToString()
        {
            return GeoReferenceBase.Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj is AreaAtRisk && ((AreaAtRisk)obj).ID == ID)  return true;
            else return false;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        #endregion

        #region IDrawable Members

        public virtual IGeometry Geometry
        {
            get
            {
                return GeoReferenceBase.Geometry;
            }
            set
            {
                // Writes into the shared GeoReferenceBase object, so every holder of that
                // reference sees the new geometry.
                GeoReferenceBase.Geometry = value;
            }
        }

        public virtual string LabelProperty
        {
            get { return AreaID; }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
        #endregion
    }
}
