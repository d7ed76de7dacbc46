/*
 * Models a named geographic location whose shape is persisted as well-known binary and which owns
 * dated lists of GeoLocationIndexes and GeoLocationRisk records. NHibernate maps the scalar
 * properties and two inverse bags. The Geometry object itself has no mapping and reaches the
 * database only through WKB, which converts on every read and write. AddIndex and AddRisk are the
 * entry points for new records: each appends to the bag, sets the child's back-reference that
 * fills the foreign key, and marks the record as current. Equality rests on ID alone, while
 * sorting goes by Name.
 */
namespace CalviNor.CoastalRisk.Domain
{
	using System.Collections.Generic;
	using NHibernate.Mapping.Attributes;

    /// <summary>
    /// Holds information about various geographic locations and their indexes
    /// </summary>
    [Class(DynamicUpdate=true)]
    public class GeoLocation : System.IComparable
	{
        /// <summary>
        /// Pointers to the most recently added index and risk, set by AddIndex and AddRisk and
        /// stored in their own many-to-one columns, separate from the bags.
        /// </summary>
        private GeoLocationIndexes currentGeoLocationIndex;
        private GeoLocationRisk currentGeoLocationRisk;

        private long _ID;
		private string _Name;
		private string _Description;
		private GeoAPI.Geometries.IGeometry _Geometry;
		private bool _Active;
		private IList<GeoLocationIndexes> _GeoLocationIndexes;
        private IList<GeoLocationRisk> _GeoLocationRisks;

       /// <summary>
        /// The unique ID
        /// </summary>
		[Id(Name = "ID"), Generator(1, Class = "native")]
        public virtual long ID
		{
			get { return _ID ; }
			set { _ID = value; }
		}
		
		[Property]
		public virtual string Name
		{
			get { return _Name ; }
			set { _Name = value; }
		}
		
		[Property]
		public virtual string Description
		{
			get { return _Description ; }
			set { _Description = value; }
		}
		
		public virtual GeoAPI.Geometries.IGeometry Geometry
		{
			get { return _Geometry ; }
			set { _Geometry = value; }
		}
		
		[Property(Type="BinaryBlob", Length=int.MaxValue)]
		public virtual byte[] WKB
		{
			get
			{
				// A null geometry becomes a null blob, and setting WKB to null clears Geometry, so
				// null round-trips.
				if (Geometry==null) return null;
				else
				{
					// Each read builds a new byte array, so editing the returned array leaves
					// Geometry unchanged; assign WKB again to change the shape.
					NetTopologySuite.IO.WKBWriter writer = new NetTopologySuite.IO.WKBWriter();
					return writer.Write(this.Geometry);
				}
			}
			set
			{
				if (value!=null)
				{
					NetTopologySuite.IO.WKBReader reader = new NetTopologySuite.IO.WKBReader();
					this.Geometry=reader.Read(value);
				}
                else this.Geometry = null;
			}
		}
		
		[Property]
		public virtual bool Active
		{
			get { return _Active ; }
			set { _Active = value; }
		}
		
        /// <summary>
        /// Inverse means the child's GeoLocation property, mapped to the same column, writes the
        /// foreign key; the cascade saves and deletes children with this location and deletes a
        /// child removed from the list.
        /// </summary>
        [OneToMany(2, ClassType = typeof(GeoLocationIndexes)), Key(1, Column = "GEOLOCATIONINDEXESLIST_ID"), Bag(Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<GeoLocationIndexes> GeoLocationIndexes
		{
			get { return _GeoLocationIndexes ; }
			set { _GeoLocationIndexes = value; }
		}

        [ManyToOne(Column = "CurrentGeoLocationIndex")]
        public virtual GeoLocationIndexes CurrentGeoLocationIndex
        {
            get { return currentGeoLocationIndex; }
            set { currentGeoLocationIndex = value; }
        }

        [Key(1, Column = "GEOLOCATIONRISKLIST_ID"), OneToMany(2, ClassType = typeof(GeoLocationRisk)), Bag(Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<GeoLocationRisk> GeoLocationRisks
        {
            get { return _GeoLocationRisks; }
            set { _GeoLocationRisks = value; }
        }

        [ManyToOne(Column = "CurrentGeoLocationRisk")]
        public virtual GeoLocationRisk CurrentGeoLocationRisk
        {
            get { return currentGeoLocationRisk; }
            set { currentGeoLocationRisk = value; }
        }

		public GeoLocation()
		{
            // Lists start empty so AddIndex and AddRisk work on a newly constructed object.
            this.GeoLocationIndexes = new List<GeoLocationIndexes>();
            this.GeoLocationRisks = new List<GeoLocationRisk>();
		}
		
		//constructor
		public GeoLocation(string name, string description, GeoAPI.Geometries.IGeometry geo)
			: this()
		{
			this.Name = name;
			this.Description = description;
			this.Geometry = geo;
		}

        public virtual void AddIndex(GeoLocationIndexes NewValue)
        {
            this.GeoLocationIndexes.Add(NewValue);
            // Needed because the bag is inverse: without this back-reference the child's NOT NULL
            // GEOLOCATIONINDEXESLIST_ID would have no value.
            NewValue.GeoLocation = this;
            this.CurrentGeoLocationIndex = NewValue;
        }

        public virtual void AddRisk(GeoLocationRisk NewValue)
        {
            this.GeoLocationRisks.Add(NewValue);
            NewValue.GeoLocation = this;
            this.CurrentGeoLocationRisk = NewValue;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only IDs are compared, so two unsaved locations, both with ID 0, are equal, and any
            // GeoLocation with the same ID is equal regardless of name or geometry.
            if (obj is GeoLocation && ((GeoLocation)obj).ID == this.ID)
                return true;

            return false;
        }

        public override string ToString()
        {
            return this.Name;
        }

        #region IComparable Members

        public virtual int CompareTo(object obj)
        {
            string BaseName = this.Name;

            // obj must be a GeoLocation or the cast throws, and this Name must be non-null; the
            // result follows string.CompareTo, so "Alpha" against "Beta" gives a negative value.
            GeoLocation compareObject = ((GeoLocation)obj);

            string comparetoName = compareObject.Name;

            return BaseName.CompareTo(comparetoName);
        }

        #endregion
    }
}
