using System.Collections.Generic;
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// Generic WaterContainer abstract definition, inheriting from WaterStructure base class
    /// </summary>
    [TypeConverter(typeof(ListExpandableConverter))]
    [JoinedSubclass(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public abstract class WaterContainer : WaterStructure
    {
        /// <summary>
        /// Retrieves a surface Area in meters^2 given a certain Volume in meters^3
        /// </summary>
        /// <param name="volume">Volume in meters^3</param>
        /// <returns></returns>
        public abstract double GetSurfaceAreaFromVolume(double volume);


        /// <summary>
        /// Retrieves a Level in meters given a certain Volume in meters^3
        /// </summary>
        /// <param name="volume">Volume in meters^3</param>
        /// <returns></returns>
        public abstract double GetLevelFromVolume(double volume);

        /// <summary>
        /// Retrieves the Depth in meters given a certain Volume in meters^3
        /// </summary>
        /// 
        /// <param name="volume">volume in meters^3</param>
        /// <returns></returns>
        public abstract double GetDepthFromVolume(double volume);

        /// <summary>
        /// Retrieves the total Volume in meters^3 given a certain flow level in meters
        /// </summary>
        /// <param name="level">flow level</param>
        /// <returns></returns>
        public abstract double GetVolumeFromLevel(double level);

        /// <summary>
        /// Collection of incoming connections
        /// </summary>
        [Browsable(false)]
        [Bag(Name = "InflowConnections", Inverse = true, Cascade = "all-delete-orphan"),
        Key(1, Column = "WATERCONTAINER_TO_ID")]
         [OneToMany(2, ClassType = typeof(WaterObjectConnector))]        
        public virtual IList<WaterObjectConnector> InflowConnections { get; set; }

        /// <summary>
        /// Collection of outgoing connections
        /// </summary>
        [Bag(Name = "OutflowConnections", Inverse = true, Cascade = "all-delete-orphan"),
         Key(1, Column = "WATERCONTAINER_FROM_ID"), Browsable(false)]
         [OneToMany(2, ClassType = typeof(WaterObjectConnector))]        
        public virtual IList<WaterObjectConnector> OutflowConnections { get; set; }

        /// <summary>
        /// Collection of Water consumers attached with this Water Container
        /// </summary>
        [OneToMany(2, ClassType = typeof(WaterConsumer))]
        [Browsable(false)]
        [Bag(Name = "WaterConsumers", Inverse = true, Cascade = "all-delete-orphan"),
        Key(1, Column = "WATER_CONSUMER_ID")]        
        public virtual IList<WaterConsumer> WaterConsumers { get; set; }

        /// <summary>
        /// Water Consumers -- A list of attached Water Consumers
        /// </summary>
        [Browsable(false),
        TypeConverter(typeof(ListConverter<WaterConsumer>))]
        [DisplayName("Water Consumers"), Description("The water consumers list for this Water Container")]
        [Category("Water Container")]
        public virtual BindingList<WaterConsumer> WaterConsumersBinding
        {
            get
            {
                // Wraps WaterConsumers without copying, so changes made through the binding list
                // land in the mapped collection. A new wrapper is built on every read.
                return new BindingList<WaterConsumer>(this.WaterConsumers);
            }
        }

        /// <summary>
        /// Maximum possible Volume of this Water Contaniner
        /// </summary>
        [Browsable(false)]
        public virtual double MaximumVolume { get; set; }


        /// <summary>
        /// Flag defining if evaporation is active for this Water Container
        /// </summary>
        [Description("Flag defining if the the Evaporation Mode is active for this Water Container"),
         DisplayName("Calculate Evaporation"), Category("Water Container")]
        public virtual bool EvaporationActive { get; set; }

        /// <summary>
        /// Time Serie in the form of a binary file described by the ProjectMainInformation xml file
        /// This corresponds to evaporation values.
        /// We assume the binary file has only one value column.
        /// </summary>
        [Browsable(false)]
        public virtual TimeSeries EvaporationSeries { get; set; }


        /// <summary>
        /// This property has no Browsable attribute, so unlike the series itself it is shown in the
        /// property grid.
        /// </summary>
        public virtual TimeSeriesInformation EvaporationSeriesInfo { get; set; }

        /// <summary>
        /// Units in which evaporation values are given
        /// </summary>
        [Browsable(false),
        Description("Units in which evaporation values are given\n Valid option are mm/month and m/s"),
        DisplayName("Evaporation Units"), Category("Water Container")]
        public virtual string EvaporationUnits { get; set; }

        /// <summary>
        /// Actual Evaporation in m^3/s
        /// </summary>
        [Description("The Actual Evaporation Flow in meters^3/seconds"),
        DisplayName("Actual Evaporation Flow"), Category("Water Container"),
        Browsable(false)]
        public virtual double CurrentEvaporationFlow { get; set; }

        /// <summary>
        /// Flag defining if precipitation is active for this Water Container
        /// </summary>
        [Description("Flag defining if the the Precipitation is active for this Water Container"),
        DisplayName("Consider Precipitation"), Category("Water Container")]
        public virtual bool PrecipitationActive { get; set; }

        /// <summary>
        /// Time Serie in the form of a binary file described by the ProjectMainInformation xml file
        /// This corresponds to Precipitation values.
        /// We assume the binary file has only one value column.
        /// </summary>
        [Browsable(false)]
        public virtual TimeSeries PrecipitationSeries { get; set; }

        /// <summary>
        /// Shown in the property grid for the same reason as EvaporationSeriesInfo.
        /// </summary>
        public virtual TimeSeriesInformation PrecipitationSeriesInfo { get; set; }

        /// <summary>
        /// Units in which Precipitation values are given
        /// </summary>
        [Browsable(false),
        Description("Units in which precipitation values are given\n Valid option are mm/month and m/s"),
        DisplayName("Evaporation Units"), Category("Water Container")]
        public virtual string PrecipitationUnits { get; set; }

        /// <summary>
        /// Actual Precipitation in m^3/s
        /// </summary>
        [Description("The Actual Precipitation Flow in meters^3/seconds"),
        DisplayName("Actual Precipitation Flow"), Category("Water Container"),
        Browsable(false)]
        public virtual double CurrentPrecipitationFlow { get; set; }


        /// <summary>
        /// Actual Loss in m^3/s
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentLossFlow { get; set; }

        /// <summary>
        /// Actual Volume in m^3
        /// </summary>
        [Description("The Actual Water Level in meters^3"),
        DisplayName("Actual Volume"), Category("Water Container"),
        Browsable(false)]
        public virtual double CurrentVolume { get; set; }

        /// <summary>
        /// Actual Level of this Water container with ref to zero Level
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentLevel
        {
            get
            {
                // Computed on every read from CurrentVolume through the subclass's volume-to-level
                // relation. The level therefore follows any change to CurrentVolume, and nothing
                // is stored.
                return GetLevelFromVolume(CurrentVolume);
            }
        }

        /// <summary>
        /// Current depth of this structure
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentDepth
        {
            get
            {
                // Derived from CurrentVolume on every read, in the same way as CurrentLevel.
                return GetDepthFromVolume(CurrentVolume);
            }
        }

        /// <summary>
        /// Current Surface Area of this WaterContainer
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentSurfaceArea
        {
            get
            {
                // Derived from CurrentVolume on every read. Evaporation and precipitation flows
                // that depend on area must be computed after the volume is updated.
                return GetSurfaceAreaFromVolume(CurrentVolume);
            }
        }

        /// <summary>
        /// Returns the Relative Volune in a Percentage based on the Maximu Volume Value possible
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentRelativeVolumePercentage
        {
            get
            {
                // Gives the volume as a percentage of MaximumVolume, so 250 out of 1000 gives 25.
                // A MaximumVolume of 0 gives infinity, or NaN when CurrentVolume is also 0,
                // because this is double division.
                return CurrentVolume / MaximumVolume * 100;
            }
        }
        
        /// <summary>
        /// Order number on the ordered array of structures
        /// </summary>
        [Browsable(false)]
        public virtual int OrderNumber { get; set; }

        /// <summary>
        /// If the model outputs time series for this Water Container
        /// </summary>
        [Description("If the model outputs time series for this Water Container"),
        DisplayName("Write Timeseries"), Category("Water Container")]
        public virtual bool WriteTimeSeries { get; set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public WaterContainer() : base()
        {
            // The collections start empty so the Add methods and the binding wrapper never meet a
            // null list on a new object. NHibernate replaces them with its own collections on
            // load.
            InflowConnections = new List<WaterObjectConnector>();
            OutflowConnections = new List<WaterObjectConnector>();
            WaterConsumers = new List<WaterConsumer>();
            // The series information objects are created up front so that they can be configured
            // before any series is assigned.
            EvaporationSeriesInfo = new TimeSeriesInformation();
            PrecipitationSeriesInfo = new TimeSeriesInformation();            
            // A new container starts with no loss until a simulation step sets a value.
            CurrentLossFlow = 0;
        }

        /// <summary>
        /// Adds Outflow connection type
        /// </summary>
        /// <param name="outflowConnection"> a new outflow connection object</param>
        public virtual void AddOutflowConnection(WaterObjectConnector outflowConnection)
        {
            OutflowConnections.Add(outflowConnection);
            // Outflow connections are inverse-mapped on WATERCONTAINER_FROM_ID, so the connector's
            // From reference is what NHibernate persists. This link must be set for the connection
            // to be saved.
            outflowConnection.From = this;   
        }

        /// <summary>
        /// Adds Inflow connection type
        /// </summary>
        /// <param name="inflowConnection">a new inflow connection type</param>
        public virtual void AddInflowConnection(WaterObjectConnector inflowConnection)
        {            
            // Inflow connections are inverse-mapped on WATERCONTAINER_TO_ID, so the database link
            // comes from the connector's side of the mapping and not from this list. This method
            // assigns the connector's To.
            InflowConnections.Add(inflowConnection);
            inflowConnection.To = this;
        }

        /// <summary>
        /// Adds a new water consumer to this water container
        /// </summary>
        /// <param name="waterConsumer">The Water Consumer connection</param>
        public virtual void AddWaterConsumer(WaterConsumer waterConsumer)
        {            
            // The back-reference is set before the consumer is added, so the consumer already
            // points at its container when it appears in the inverse-mapped list.
            waterConsumer.Source = this;
            WaterConsumers.Add(waterConsumer);
        }

    }
}
