namespace CalviNor.CoastalRisk.Domain
{
	using System;
	using NHibernate.Mapping.Attributes;
	
    /// <summary>
    /// Holds the environmental, socioeconomic and ecological indexes for each 
    /// <see cref="GeoLocation"/>, at a certain date.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class GeoLocationIndexes
	{
		private long _ID;
		private System.DateTime _DateTime;
		private double _EnvironmentalIndex;
		private double _SocioEconomicIndex;
		private double _EcologicalIndex;
		private GeoLocation _GeoLocation;

        /// <summary>
        /// The Unique ID
        /// </summary>
        [Id(Name = "ID"), Generator(1, Class = "native")]
		public virtual long ID
		{
			get { return _ID ; }
			set { _ID = value; }
		}
		
		/// <summary>
		/// The Date of Calculus for this GeoLocation's Indexes
		/// </summary>
		[Property]
		public virtual System.DateTime DateTime
		{
			// Not used to pick the current index; the order of calls to AddIndex decides that.
			get { return _DateTime ; }
			set { _DateTime = value; }
		}
		
		[Property]
		public virtual double EnvironmentalIndex
		{
			get { return _EnvironmentalIndex ; }
			set { _EnvironmentalIndex = value; }
		}
		
		[Property]
		public virtual double SocioEconomicIndex
		{
			get { return _SocioEconomicIndex ; }
			set { _SocioEconomicIndex = value; }
		}
		
		[Property]
		public virtual double EcologicalIndex
		{
			get { return _EcologicalIndex ; }
			set { _EcologicalIndex = value; }
		}

		/// <summary>
		/// Must be set before saving, since the column is not null. GeoLocation.AddIndex sets it,
		/// and the column name must match the Key of GeoLocation.GeoLocationIndexes.
		/// </summary>
		[ManyToOne(Name = "GeoLocation", Column = "GEOLOCATIONINDEXESLIST_ID", NotNull = true)]
		public virtual GeoLocation GeoLocation
		{
			get { return _GeoLocation ; }
			set { _GeoLocation = value; }
		}

        public GeoLocationIndexes()
		{
			// 
			// empty constructor
			// (NHibernate specific requirement)
			//
		}
		
		//constructor
        public GeoLocationIndexes(System.DateTime date, double ambientalIndex, double solcioEconomicIndex, double ecologicalIndex)
		{
			// Leaves GeoLocation unset; pass the object to GeoLocation.AddIndex to link it and
			// make it the current index.
			this.DateTime = date;
			this.EnvironmentalIndex = ambientalIndex; 
			this.SocioEconomicIndex = solcioEconomicIndex; 
			this.EcologicalIndex = ecologicalIndex;
		}
				
	}
}
