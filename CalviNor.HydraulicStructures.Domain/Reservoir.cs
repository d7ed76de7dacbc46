/*
 * Maps reservoirs as a joined subclass of WaterContainer, whose row shares the container's ID, and
 * stores each valley-dammed reservoir's level-volume-area curve as separate point rows.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// A reservoir: a water container with an initial level, an operational volume range and the
    /// structure it releases into.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterContainer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public abstract class Reservoir : WaterContainer
    {
        [Property]
        public virtual double InitialWaterLevel { get; set; }

        [Property]
        public virtual double MaximumOperacionalVolume { get; set; }

        [Property]
        public virtual double MinimumOperacionalVolume { get; set; }

        /// <summary>
        /// FetchMode.Select loads the downstream structure by its own query; it may be any
        /// WaterStructure, container or not.
        /// </summary>
        [ManyToOne(Column = "DOWNSTREAM_ID", ClassType = typeof(WaterStructure), Fetch = FetchMode.Select)]
        public virtual WaterStructure DownStreamWaterStructure { get; set; }
    }

    /// <summary>
    /// A point of the level-volume-area curve of a reservoir.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class LevelVolumeRelation
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual double WaterLevel { get; set; }

        [Property]
        public virtual double Volume { get; set; }

        [Property]
        public virtual double SurfaceArea { get; set; }

        /// <summary>
        /// Each point links to its reservoir through VALLEY_DAMED_RESERVOIR_ID; there is no order
        /// column.
        /// </summary>
        [ManyToOne(Column = "VALLEY_DAMED_RESERVOIR_ID", ClassType = typeof(ValleyDamedReservoir), Fetch = FetchMode.Select)]
        public virtual ValleyDamedReservoir Reservoir { get; set; }

        public LevelVolumeRelation() { }

        /// <summary>
        /// Leaves Reservoir null, so the caller sets it before saving.
        /// </summary>
        public LevelVolumeRelation(double waterLevel, double volume, double surfaceArea)
        {
            WaterLevel = waterLevel;
            Volume = volume;
            SurfaceArea = surfaceArea;
        }
    }
}
