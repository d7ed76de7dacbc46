/*
 * Groups the water structures of one hydraulic system and answers lookups over them. Only
 * WaterStructures is mapped; the tariffs, schedules, crop groups, irrigation methods and logical
 * tests are plain lists that start empty on every construction, loaded objects included. The typed
 * ...InSubSystem properties filter WaterStructures afresh on every read, so they always reflect
 * its current contents but cost a full pass and a new list each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.LogicalTests.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// A hydraulic system: its water structures (stored), and the tariffs, schedules, crops, irrigation
    /// methods and logical tests that a model run reads from its data files (kept in memory).
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class SubSystem
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string Description { get; set; }

        /// <summary>
        /// Inverse bag with cascade all: SUBSYSTEM_ID comes from each structure's SubSystem, set by
        /// AddWaterStructures. Saving the system saves its structures, but removing one from the
        /// list does not delete it.
        /// </summary>
        [Bag(Inverse = true, Cascade = "all")]
        [Key(1, Column = "SUBSYSTEM_ID")]
        [OneToMany(2, ClassType = typeof(WaterStructure))]
        public virtual IList<WaterStructure> WaterStructures { get; set; }

        public virtual IList<EnergyTariff> EnergyTariffs { get; set; }
        public virtual IList<EnergyTariffSchedule> EnergyTariffSchedules { get; set; }
        public virtual IList<CropGroup> CropGroups { get; set; }
        public virtual IList<IrrigationMethod> IrrigationMethods { get; set; }
        public virtual IList<LogicalTest> LogicalTests { get; set; }

        /// <summary>
        /// Adding to or removing from a returned list leaves WaterStructures unchanged.
        /// </summary>
        public virtual IList<WaterContainer> WaterContainers { get { return WaterStructures.OfType<WaterContainer>().ToList(); } }
        public virtual IList<WaterObjectConnector> WaterObjectConnectores { get { return WaterStructures.OfType<WaterObjectConnector>().ToList(); } }
        public virtual IList<WaterConsumer> WaterConsumerInSubSystem { get { return WaterStructures.OfType<WaterConsumer>().ToList(); } }
        public virtual IList<Channel> ChannelsInSubSystem { get { return WaterStructures.OfType<Channel>().ToList(); } }
        public virtual IList<ChannelReach> ChannelReachessInSubSystem { get { return WaterStructures.OfType<ChannelReach>().ToList(); } }
        public virtual IList<ValleyDamedReservoir> ValleyDamedReservoirsInSubSystem { get { return WaterStructures.OfType<ValleyDamedReservoir>().ToList(); } }
        public virtual IList<PumpingStation> PumpingStationsInSubSystem { get { return WaterStructures.OfType<PumpingStation>().ToList(); } }
        public virtual IList<PowerPlant> PowerPlantsInSubSystem { get { return WaterStructures.OfType<PowerPlant>().ToList(); } }
        public virtual IList<ManualGate> ManualGatesInSubSystem { get { return WaterStructures.OfType<ManualGate>().ToList(); } }

        public SubSystem()
        {
            WaterStructures = new List<WaterStructure>();
            EnergyTariffs = new List<EnergyTariff>();
            EnergyTariffSchedules = new List<EnergyTariffSchedule>();
            CropGroups = new List<CropGroup>();
            IrrigationMethods = new List<IrrigationMethod>();
            LogicalTests = new List<LogicalTest>();
        }

        public SubSystem(string name, string description) : this()
        {
            Name = name;
            Description = description;
        }

        /// <summary>
        /// Sets both sides; adding to WaterStructures directly would leave the structure's
        /// SUBSYSTEM_ID empty.
        /// </summary>
        public virtual void AddWaterStructures(WaterStructure waterStructure)
        {
            WaterStructures.Add(waterStructure);
            waterStructure.SubSystem = this;
        }

        /// <summary>
        /// The container of that name, or null.
        /// </summary>
        public virtual WaterContainer GetWaterContainerByName(string name)
        {
            // With duplicate names the first in WaterStructures order wins.
            return WaterContainers.FirstOrDefault(wc => wc.Name == name);
        }

        public virtual Channel GetChannelByName(string name)
        {
            // Same rule for channels: first match by name, null when absent.
            return ChannelsInSubSystem.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// True when a connector of the sub system leads from the first container to the second.
        /// </summary>
        public virtual bool WaterContainersAreConnected(WaterContainer from, WaterContainer to)
        {
            // Direction matters: a connector from B to A does not count as connecting A to B.
            return WaterObjectConnectores.Any(woc => woc.From == from && woc.To == to);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
