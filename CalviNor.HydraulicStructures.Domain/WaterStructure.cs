using System;
using System.Collections.Generic;
using CalviNor.LogicalTests.Domain;
using GeoAPI.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// Base of every hydraulic object of a sub system (containers, connectors, consumers, pumps, turbines).
    /// Each kind is a joined subclass keyed on ID. Not lazy: a reference loads the object itself, so
    /// that type tests (is ValleyDamedReservoir) on From, To, Source... hold.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true, Lazy = false)]
    public abstract class WaterStructure
    {
        public enum WaterStructureTypes { Reservoir, Other }

        public virtual WaterStructureTypes WaterStructureType { get { return this is Reservoir ? WaterStructureTypes.Reservoir : WaterStructureTypes.Other; } }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        /// <summary>
        /// Another name of ID.
        /// </summary>
        public virtual long Id { get { return ID; } }

        [Property]
        public virtual string Name { get; set; }

        [Property(Length = 3999)]
        public virtual string Description { get; set; }

        /// <summary>
        /// Identifier in the source the object was imported from.
        /// </summary>
        [Property]
        public virtual string ExternalID { get; set; }

        /// <summary>
        /// Another name of ExternalID.
        /// </summary>
        public virtual string ExternalName { get { return ExternalID; } set { ExternalID = value; } }

        [Property]
        public virtual string Key { get; set; }

        [Property]
        public virtual int ElementId { get; set; }

        [Property]
        public virtual int ElementOrder { get; set; }

        /// <summary>
        /// Identifies the object across databases.
        /// </summary>
        [Property]
        public virtual Guid GUID { get; set; }

        [Property(Type = "PT.FrameworkIntegration.DAL.GeometryWKTMapper, PT.FrameworkIntegration.DAL")]
        public virtual IGeometry Geometry { get; set; }

        [ManyToOne(Column = "SUBSYSTEM_ID")]
        public virtual SubSystem SubSystem { get; set; }

        protected WaterStructure()
        {
            GUID = Guid.NewGuid();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A structure whose operation is started and stopped by logical tests (pumps, turbines, manual gates).
    /// </summary>
    public interface IManageableObject
    {
        LogicalTest StartOperationCondition { get; set; }
        LogicalTest StopOperationCondition { get; set; }
    }

    /// <summary>
    /// A structure that consumes or produces energy under a tariff.
    /// </summary>
    public interface IEnergy
    {
        string EnergyTariffName { get; set; }
    }

    /// <summary>
    /// Energy used by a pump in a period.
    /// </summary>
    [Serializable]
    public class EnergyBalance
    {
    }

    /// <summary>
    /// A point of a water network (junction, tank, outfall...); not stored.
    /// </summary>
    [Serializable]
    public class Node
    {
        public virtual int ElementId { get; set; }
        public virtual string Description { get; set; }
        public virtual IGeometry Geometry { get; set; }
    }

    /// <summary>
    /// A valve of a pressure network; not stored.
    /// </summary>
    [Serializable]
    public class Valve
    {
        public virtual int ElementId { get; set; }
        public virtual string Description { get; set; }
        public virtual IGeometry Geometry { get; set; }
    }

    [Class(DynamicUpdate = true)]
    public class WaterSystem
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }
    }

    [Class(DynamicUpdate = true)]
    public class WaterStructureInSubSystem
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }
    }

    [Class(DynamicUpdate = true)]
    public class VolumeStorage
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }
    }

    [Class(DynamicUpdate = true)]
    public class VolumeStorageValue
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }
    }
}
