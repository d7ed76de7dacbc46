using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// A structure that takes water from its Source container; CurrentFlow is its flow in the current
    /// model step.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class WaterConsumer : WaterStructure
    {
        /// <summary>
        /// IRRIGATION, Reservoir_Reforce and Other are other names of Irrigation, ReservoirReforce and Generic
        /// (the domestic, industrial and other consumers).
        /// </summary>
        public enum WaterConsumerTypes { Generic, Irrigation, ReservoirReforce, ExternalReforce, IRRIGATION = Irrigation, Reservoir_Reforce = ReservoirReforce, Other = Generic }

        public enum ResidualFlowMethods { None, AccumulateVolumeByHour }

        [Property]
        public virtual WaterConsumerTypes WaterConsumerType { get; set; }

        [Property]
        public virtual ResidualFlowMethods ResidualFlowMethod { get; set; }

        /// <summary>
        /// The container the water is taken from (column of the container's WaterConsumers bag).
        /// </summary>
        [ManyToOne(Column = "WATER_CONSUMER_ID", ClassType = typeof(WaterContainer), Fetch = FetchMode.Select)]
        public virtual WaterContainer Source { get; set; }

        [ManyToOne(Column = "FLOWTIMESERIES_ID", ClassType = typeof(TimeSeries))]
        public virtual TimeSeries FlowTimeSeries { get; set; }

        public virtual TimeSeriesInformation FlowTimeSeriesInfo { get; set; }

        public virtual double CurrentFlow { get; set; }

        public WaterConsumer()
        {
            FlowTimeSeriesInfo = new TimeSeriesInformation();
        }

        public virtual void SetNewFlow(double flow)
        {
            CurrentFlow = flow;
        }
    }

    /// <summary>
    /// A domestic, industrial or other consumer with its own flow series.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterConsumer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class GenericWaterConsumer : WaterConsumer
    {
        public enum GenericConsumerTypes { Domestic, Industrial, Sines, Custom }

        [Property]
        public virtual GenericConsumerTypes GenericConsumerType { get; set; }

        public GenericWaterConsumer()
        {
            WaterConsumerType = WaterConsumerTypes.Generic;
        }

        public GenericWaterConsumer(string name, string description) : this()
        {
            Name = name;
            Description = description;
        }
    }

    /// <summary>
    /// The irrigation demand of a crop on an area, as the model's agriculture data give it.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterConsumer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class IrrigationWaterConsumption : WaterConsumer
    {
        [Property]
        public virtual double AreaInHa { get; set; }

        [Property]
        public virtual double AreaFactor { get; set; }

        [Property]
        public virtual string BlockName { get; set; }

        [Property]
        public virtual string SubBlockName { get; set; }

        [Property]
        public virtual string CultureName { get; set; }

        /// <summary>
        /// Name of the irrigation method.
        /// </summary>
        [Property]
        public virtual string IrrigationMethod { get; set; }

        [Property]
        public virtual double DistributionLossPercentage { get; set; }

        [Property]
        public virtual double PercentageObservedIrrigation { get; set; }

        [Property]
        public virtual double PercentageTheoreticIrrigation { get; set; }

        [Property]
        public virtual double PercentageSelfSources { get; set; }

        public IrrigationWaterConsumption()
        {
            WaterConsumerType = WaterConsumerTypes.Irrigation;
        }
    }

    /// <summary>
    /// Water pumped into a reservoir between StartDate and EndDate, up to TotalVolume.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterConsumer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class ReservoirReforce : WaterConsumer
    {
        [Property]
        public virtual DateTime StartDate { get; set; }

        [Property]
        public virtual DateTime EndDate { get; set; }

        [Property]
        public virtual double FlowRate { get; set; }

        [Property]
        public virtual double ReforceVolume { get; set; }

        [Property]
        public virtual double TotalVolume { get; set; }

        /// <summary>TotalVolume in cubic hectometres (the simulation wizard's reforce step shows both).</summary>
        public virtual double TotalVolumeHm3 { get { return TotalVolume / 1000000; } set { TotalVolume = value * 1000000; } }

        public virtual double AccumulatedVolume { get; set; }

        public ReservoirReforce()
        {
            WaterConsumerType = WaterConsumerTypes.ReservoirReforce;
        }

        public ReservoirReforce(string name, string description) : this()
        {
            Name = name;
            Description = description;
        }
    }

    /// <summary>
    /// An irrigation area (group, block, sub block...), part of the tree of its ParentUnit.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterConsumer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class IrrigationUnit : WaterConsumer
    {
        public enum IrrigationUnitTypes { Group, Block, SubBlock, IrrigationPortion, IrrigationSection, WaterSupply, Local, Plot, DISTRIBUTION_NETWORK, IrrigationUnit }

        [Property]
        public virtual IrrigationUnitTypes IrrigationUnitType { get; set; }

        [Property]
        public virtual double TotalAreaInHa { get; set; }

        /// <summary>
        /// Distribution loss in percent.
        /// </summary>
        [Property]
        public virtual double DistributionLoss { get; set; }

        [Property]
        public virtual string SubIrrigationUnitKey { get; set; }

        [Property]
        public virtual int Priority { get; set; }

        [ManyToOne(Column = "PARENTUNIT_ID", ClassType = typeof(IrrigationUnit), Fetch = FetchMode.Select)]
        public virtual IrrigationUnit ParentUnit { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "PARENTUNIT_ID")]
        [OneToMany(2, ClassType = typeof(IrrigationUnit))]
        public virtual IList<IrrigationUnit> SubUnits { get; set; }

        public IrrigationUnit()
        {
            WaterConsumerType = WaterConsumerTypes.Irrigation;
            SubUnits = new List<IrrigationUnit>();
        }

        public virtual void AddSubUnit(IrrigationUnit subUnit)
        {
            SubUnits.Add(subUnit);
            subUnit.ParentUnit = this;
        }
    }
}
