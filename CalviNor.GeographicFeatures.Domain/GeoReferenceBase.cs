/*
 * Persistent NHibernate entity for a named, typed geographic feature whose geometry is stored as a
 * WKB blob. Setting Name or GeoReferenceBaseType recomputes UniqueName from both, so the two
 * setters must use the same formula. Static helpers map each type to a localized description from
 * the resources and back. Equality and hashing go by ID alone, while ordering goes by Name.
 */
using System;
using System.Linq;
using CalviNor.Generic.Interfaces;
using GeoAPI.Geometries;
using NetTopologySuite.IO;
using NHibernate.Mapping.Attributes;
using System.Collections.Generic;

namespace CalviNor.GeographicFeatures.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only changed columns; members are virtual so NHibernate
    /// can proxy them.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class GeoReferenceBase : IComparable, IDrawableBusinessObject
    {
        #region Enums

        public enum GeoReferenceBaseTypes { Buildings, Roads, NaturalReserves, SmallPopulation, Farm, Education, MedicalCenter, FireDepartment, PoliceDepartment, PeopleAglomeration, Transportation, DistrictLimits, CountyLimits, ParishLimits, WaterBodies, WaterSupplyNetwork, IrrigationZones, Other, SkSubdistrict };

        #endregion Enums

        #region Static methods

        /// <summary>
        /// Types without a case here, such as SkSubdistrict, get the default description.
        /// </summary>
        public static string GetTypeDescription(GeoReferenceBase.GeoReferenceBaseTypes type)
        {
            switch (type)
            {
                case GeoReferenceBaseTypes.Buildings: return Properties.Resources.StrGeoTypeBuildings;
                case GeoReferenceBaseTypes.Roads: return Properties.Resources.StrGeoTypeRoads;
                case GeoReferenceBaseTypes.NaturalReserves: return Properties.Resources.StrGeoTypeNaturalReserves;
                case GeoReferenceBaseTypes.SmallPopulation: return Properties.Resources.StrGeoTypeSmallPopulation;
                case GeoReferenceBaseTypes.Farm: return Properties.Resources.StrGeoTypeFarm;
                case GeoReferenceBaseTypes.Education: return Properties.Resources.StrGeoTypeEducation;
                case GeoReferenceBaseTypes.MedicalCenter: return Properties.Resources.StrGeoTypeMedicalCenter;
                case GeoReferenceBaseTypes.FireDepartment: return Properties.Resources.StrGeoTypeFireDepartment;
                case GeoReferenceBaseTypes.PoliceDepartment: return Properties.Resources.StrGeoTypePoliceDepartment;
                case GeoReferenceBaseTypes.PeopleAglomeration: return Properties.Resources.StrGeoTypePeopleAglomeration;
                case GeoReferenceBaseTypes.Transportation: return Properties.Resources.StrGeoTypeTransportation;
                case GeoReferenceBaseTypes.DistrictLimits: return Properties.Resources.StrGeoTypeDistrictLimits;
                case GeoReferenceBaseTypes.CountyLimits: return Properties.Resources.StrGeoTypeCountyLimits;
                case GeoReferenceBaseTypes.ParishLimits: return Properties.Resources.StrGeoTypeParishLimits;
                case GeoReferenceBaseTypes.WaterBodies: return Properties.Resources.StrGeoTypeWaterPoints;
                case GeoReferenceBaseTypes.WaterSupplyNetwork: return Properties.Resources.StrGeoTypeWaterSupplyNetwork;
                case GeoReferenceBaseTypes.IrrigationZones: return Properties.Resources.StrIrrigationZones;
                case GeoReferenceBaseTypes.Other: return Properties.Resources.StrGeoTypeOther;
                default: return Properties.Resources.StrGeoTypeDefault;
            }
        }

        /// <summary>
        /// Walks every enum value in declared order, so the dictionary holds exactly one entry per
        /// type.
        /// </summary>
        public static Dictionary<GeoReferenceBaseTypes, string> GetAllTypesValues()
        {
            var dic = new Dictionary<GeoReferenceBaseTypes, string>();
            var enumTypes = System.Enum.GetValues(typeof(GeoReferenceBaseTypes));
            foreach (var type in enumTypes)
            {
                dic.Add((GeoReferenceBaseTypes)type, GetTypeDescription((GeoReferenceBaseTypes)type));
            }

            return dic;
        }

        /// <summary>
        /// Reverse lookup by description text. With no match, SingleOrDefault returns the enum's
        /// zero value, Buildings. If two types shared the same text, Single would throw.
        /// </summary>
        public static GeoReferenceBaseTypes GetTypeByString(string str)
        {
            return (from dicEntries in GetAllTypesValues()
                    where dicEntries.Value == str
                    select dicEntries.Key).SingleOrDefault<GeoReferenceBaseTypes>();
        }

        #endregion Static methods

        #region Class Members

        string name;
        GeoReferenceBaseTypes georeferenceBaseType;

        #endregion Class Members

        #region Class properties

        [Generator(1, Class = "native"), Id(Name = "ID")]
        public virtual long ID { get; set; }

        [Property()]
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                // Example: Name "Sado" with type WaterBodies gives "Sado (WaterBodies)". Enum
                // ToString yields the member name, not the localized description.
                UniqueName = name + " (" + georeferenceBaseType + ")";
            }
        }

        [Property()]
        public virtual string UniqueName { get; set; }

        [Property()]
        public virtual string Description { get; set; }

        [Property()]
        public virtual GeoReferenceBaseTypes GeoReferenceBaseType
        {
            get
            {
                return georeferenceBaseType;
            }
            set
            {
                georeferenceBaseType = value;
                // In the four-argument constructor Name is set while the type is still Buildings.
                // This setter then rewrites UniqueName with the real type.
                UniqueName = name + " (" + georeferenceBaseType + ")";
            }
        }

        /// <summary>
        /// Not mapped itself; it is persisted through WKB.
        /// </summary>
        public virtual IGeometry Geometry { get; set; }



        /// <summary>
        /// The length is int.MaxValue, so the blob column isn't capped.
        /// </summary>
        [Property(Type = "BinaryBlob", Length = 2147483647)]        
        public virtual byte[] WKB
        {
            get
            {
                // Serialized afresh on each read, so NHibernate sees the current geometry; a null
                // geometry maps to a null column.
                if(Geometry == null) return null;
                else return Geometry.AsBinary();
            }
            set
            {
                // Parses the stored bytes back into a geometry with NetTopologySuite.
                if(value != null) Geometry = new WKBReader().Read(value);
                else Geometry = null;
            }
        }
        #endregion Class Properties

        #region Constructors

        public GeoReferenceBase()
        {
        }

        public GeoReferenceBase(string name)
        {
            this.Name = name;
        }

        public GeoReferenceBase(string name, string desc, GeoReferenceBaseTypes type, IGeometry geo)
        {
            this.Name = name;
            this.Description = desc;
            this.GeoReferenceBaseType = type;
            this.Geometry = geo;
        }

        #endregion

        #region IBusinessObject properties and methods

        public virtual string LabelProperty
        {
            get { return this.Name; }
        }      

        #endregion


        public virtual int CompareTo(object obj)
        {
            // Throws InvalidCastException when obj isn't a GeoReferenceBase, and
            // NullReferenceException when this object's Name is null.
            return Name.CompareTo(((GeoReferenceBase)obj).Name);            
        }



        /// <summary>
        /// Identity by ID only: name and geometry are ignored, and two unsaved objects that both
        /// have ID 0 compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {            
            if (obj == null)
                return false;
            else if ((obj is GeoReferenceBase) &&
                ((GeoReferenceBase)obj).ID == ID)
                return true;
            else
                return false;            
        }

        public override int GetHashCode()
        {
            // Matches Equals, so the hash changes once NHibernate assigns the ID.
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }



        /// <summary>
        /// Selection state only; it has no mapping attribute, so it isn't persisted.
        /// </summary>
        bool isSelected;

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


    }
}
