using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using CalviNor.Generic.Interfaces;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;
using System.Linq;
using CalviNor.Generic;

namespace CalviNor.HydraulicStructures.Domain
{
    
    /// <summary>
    /// Channel object  described by a curvelinear geometry
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ListExpandableConverter))]
    [JoinedSubclass(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]    
    [Key(Column = "ID")]
    public class Channel : WaterStructure
    {
        /// <summary>
        /// Channel type
        /// </summary>
        public enum ChannelTypes
        {            
            /// <summary>
            /// A Channel with a flown defined solely by the force of gravity
            /// </summary>
            GravityConduit = 1,
            /// <summary>
            /// A channel with a flow defined by difference in elevation
            /// </summary>
            ElevationConduit,
            /// <summary>
            /// Gated Controlled flow for this channel
            /// </summary>
            GateControlled,
            /// <summary>
            /// A channel with no restrictions to flow
            /// </summary>
            FreeFlow,
            Adduction, Hydroelectric, OpenChannel, Tunnel, FreeFlowConnector, ManualGate, Channel, WaterBodyLink, WaterBodyLimit, MainCollector, ControlPoint, Irrigation
        }

        private IList<ChannelReach> reaches;

        private WaterContainer _inletContainer, _outletContainer;

        private double _maxFlowRate = Double.NaN;

        /// <summary>
        /// Reaches which compose the river topology
        /// </summary>
        [OneToMany(2, ClassType = typeof(ChannelReach))]
        [Browsable(false)]
        [Bag(Name = "Reaches", Inverse = true, Cascade = "all-delete-orphan"), 
        Key(1, Column = "CHANNEL_ID")]        
        public  virtual IList<ChannelReach> Reaches
        {
            get
            {
                return reaches;
            }
            set
            {
                reaches = value;
            }
        }

        [Category("Channel Properties"), Description("The reaches where the Channel Links"),
            TypeConverter(typeof(ListConverter<ChannelReach>)), DisplayName("Reaches")]
        public virtual BindingList<ChannelReach> ReachesBindingList
        {
            get
            {
                // Wraps the current Reaches list instead of copying it, so edits in the property
                // grid change Reaches directly. A new wrapper is built on every read.
                return new BindingList<ChannelReach>(this.Reaches);
            }
        }

        /// <summary>
        /// Default Opening and Closing Time
        /// </summary>
        [Property]
        public virtual double DefaultOpenClosingTime { get; set; }

        /// <summary>
        /// Channel Type
        /// </summary>
        [Property]
        public virtual ChannelTypes ChannelType { get; set; }

        [Category("Channel Properties"), Description("if evaporation in the channel is to be considered"), DisplayName("Calculate Evaporation")]
        public virtual bool CalculateEvaporation { get; set; }

        [Category("Channel Properties"), Description("if precipitation in the channel is to be considered"), DisplayName("Consider Precipitation")]
        public virtual bool CalculatePrecipitation { get; set; }

        /// <summary>
        /// XML Geomteric Information for this channel loaded through an external file
        /// </summary>
        [Description("A XML Polygon File describing the geometry of the channels topology"),
        Category("Channel Properties"), DisplayName("Channel Geometry File"), Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [PathEditor.OfdParams("XML Files (*.xml)|*.xml", "Select the XML Polygon File")]
        public virtual string ChannelReachFile { get; set; }

        /// <summary>
        /// Inlet container name used for mapping purposes of this link to containers
        /// </summary>
        [Browsable(false)]
        public virtual string InletContainerName { get; set; }

        /// <summary>
        /// Inlet container for this channel
        /// </summary>
        [ManyToOne(Column = "INLET_CONNETOR_ID", ClassType = typeof(WaterContainer))]
        public virtual WaterContainer InletContainer
        {
            get
            {
                // Fills in the name when the container was set without going through the setter,
                // so name-based mapping still finds it. An existing name is never overwritten
                // here.
                if (InletContainerName == null && _inletContainer != null)
                    InletContainerName = _inletContainer.Name;
                return _inletContainer;
            }
            set
            {
                // Setting null clears the container but keeps the previous InletContainerName.
                _inletContainer = value;
                if (value != null)
                    this.InletContainerName = value.Name;
            }
        }

        /// <summary>
        /// The outlet container's name for mapping purposes
        /// </summary>
        [Browsable(false)]
        public virtual string OutletContainerName { get; set; }

        /// <summary>
        /// Outlet container for this channel, this container is the tail of the river topology
        /// </summary>
        [ManyToOne(Column = "OUTLET_CONTAINER_ID", ClassType = typeof(WaterContainer))]
        public virtual WaterContainer OutletContainer
        {
            get
            {
                // Fills in the name only when it is still null, so a name already set takes
                // priority over the container's current Name.
                if (OutletContainerName == null && _outletContainer != null)
                    OutletContainerName = _outletContainer.Name;
                return _outletContainer;
            }
            set
            {
                // Setting null clears the container but keeps the previous OutletContainerName.
                _outletContainer = value;
                if (value != null)
                    this.OutletContainerName = value.Name;
            }
        }

        /// <summary>
        /// Maximum Flow Rate for this Channel, retrieved from the internal reaches
        /// </summary>
        [Browsable(false)]
        public virtual double MaxFlowRate
        {
            get
            {
                if (Double.IsNaN(_maxFlowRate))
                {
                    // Cached on first read as the smallest MaximumFlow among the reaches: sorting
                    // ascending and taking First picks the minimum, so reaches with 12, 8 and 20
                    // give 8. The value then stays fixed, so reaches added or changed later do not
                    // alter it. With no reaches, First throws InvalidOperationException.
                    _maxFlowRate = Reaches.OrderBy(chr => chr.MaximumFlow).Select(chr => chr.MaximumFlow).First();
                }
                return _maxFlowRate;
            }
            
        }

        /// <summary>
        /// The water flow lost coeficient
        /// </summary>
        public virtual double WaterLossCoeficient
        {
            get; set;
        }

        /// <summary>
        /// Flag indicating if time series file is to be written
        /// </summary>
        [Description("Flag indicating if time series file is to be written"),Category("Output"), DisplayName("Write Time Series")]
        public virtual bool WriteTimeSeries { get; set; }

         /// <summary>
        /// Time series stored by this Link
        /// </summary>
        [Browsable(false), DisplayName("")]
        public virtual Dictionary<string, TimeSeries> OutputTimeSeries { get; set; }
          
        /// <summary>
        /// Current Inflow to this channel in meters^3
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentInflow
        {
            get
            {
                // Treats the first reach in the list as the one fed by the inlet, so this only
                // holds while Reaches is kept in upstream-to-downstream order. It throws when
                // Reaches is empty, and it is 0 when that reach has no inflow connections.
                return Reaches.First().InflowConnections.Select(woc => woc.CurrentFlowNew).Sum();
                
            }
        }

        /// <summary>
        /// Current Outflow from this channel in meters^3
        /// </summary>
        [Browsable(false)]
        public virtual double CurrentOutflow
        {
            get
            {
                // Treats the last reach in the list as the one discharging to the outlet. The same
                // ordering rule applies, and it throws on an empty Reaches list.
                return Reaches.Last().OutflowConnections.Select(woc => woc.CurrentFlowNew).Sum();
                
            }
        }

        /// <summary>
        /// Length of the channel in meters
        /// </summary>
        public virtual double Length
        {
            get 
            {
                if (Double.IsNaN(length))
                {
                 // Summed once and cached in length until a reach is added or removed through this class.
                 // With no reaches the result is 0.0 rather than an exception. Reaches of 150 m
                 // and 250 m give 400 m.
                 length = 0.0;
                 foreach (ChannelReach r in Reaches)
                    length += r.Length;
                }
                return length;
            }
        }
        private double length = Double.NaN;  //actual length calculated from the reaches

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Channel()
            : base()
        {
            // Starts with an empty list so AddChannelReach and the summing getters work before any
            // load. NHibernate supplies its own collection when loading.
            Reaches = new List<ChannelReach>();
            WriteTimeSeries = true;
            // Applied to every new channel unless it is changed later.
            DefaultOpenClosingTime = 300;
            WaterLossCoeficient = 0;
        }


        /// <summary>
        /// Add new reach to the mix
        /// </summary>
        /// <param name="newReach">The new reach to add</param>
        public virtual void AddChannelReach(ChannelReach newReach)
        {
            Reaches.Add(newReach);
            length = Double.NaN;
            // The collection is mapped with Inverse=true, so NHibernate writes CHANNEL_ID from the
            // reach's Channel reference, not from this list. Without this back-reference the reach
            // would be saved without its channel.
            newReach.Channel = this;
        }

        /// <summary>
        /// Remove Channel Reach
        /// </summary>
        /// <param name="newReach">Reach to be removed</param>
        public virtual void RemoveChannelReach(ChannelReach newReach)
        {
            // Under all-delete-orphan cascading, the removed reach is deleted from the database on
            // the next flush. The reach's Channel reference is left as it was.
            Reaches.Remove(newReach);
            length = Double.NaN;
        }
        
        
    }
}
