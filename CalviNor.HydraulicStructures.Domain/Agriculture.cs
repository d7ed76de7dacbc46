/*
 * Maps the agricultural data to tables through NHibernate attributes. Crops belong to crop groups,
 * each group holds one water-needs time series per simulation scenario, and a cultivated area ties
 * a crop, an irrigation method and an irrigation unit to a planted surface. Every entity takes a
 * native database ID and gets a fresh GUID when constructed; members are virtual so NHibernate can
 * proxy them. The parent side of each one-to-many is inverse, so the Add methods set the child's
 * back-reference, which is what actually fills the foreign key column.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// An area of an irrigation unit planted with a crop in a year, irrigated by a method.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class CultivatedArea
    {
        /// <summary>
        /// ID keeps its default of 0 until the native generator assigns it on insert.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string ExternalID { get; set; }

        /// <summary>
        /// Area in m2.
        /// </summary>
        [Property]
        public virtual double Area { get; set; }

        [Property]
        public virtual bool Permanent { get; set; }

        [Property]
        public virtual int PlantationYear { get; set; }

        [Property]
        public virtual string IrrigationUnitId { get; set; }

        [Property]
        public virtual string IrrigationUnitKey { get; set; }

        [Property]
        public virtual string SubIrrigationUnitKey { get; set; }

        /// <summary>
        /// The geometry is read and written through the GeometryWKTMapper user type rather than a
        /// plain column type.
        /// </summary>
        [Property(Type = "PT.FrameworkIntegration.DAL.GeometryWKTMapper, PT.FrameworkIntegration.DAL")]
        public virtual IGeometry Geometry { get; set; }

        [ManyToOne(Column = "CROP_ID", ClassType = typeof(Crop))]
        public virtual Crop Crop { get; set; }

        [ManyToOne(Column = "IRRIGATIONMETHOD_ID", ClassType = typeof(IrrigationMethod))]
        public virtual IrrigationMethod IrrigationMethod { get; set; }

        /// <summary>
        /// FetchMode.Select loads the unit with a separate query rather than a join.
        /// </summary>
        [ManyToOne(Column = "IRRIGATIONUNIT_ID", ClassType = typeof(IrrigationUnit), Fetch = FetchMode.Select)]
        public virtual IrrigationUnit IrrigationUnit { get; set; }

        /// <summary>
        /// Loaded rows also pass through here, then NHibernate overwrites GUID with the stored
        /// value, so only new objects keep the fresh one.
        /// </summary>
        public CultivatedArea()
        {
            GUID = Guid.NewGuid();
        }

        public CultivatedArea(string externalID, string name) : this()
        {
            ExternalID = externalID;
            Name = name;
        }
    }

    [Serializable]
    [Class(DynamicUpdate = true)]
    public class Crop
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [ManyToOne(Column = "CROPGROUP_ID", ClassType = typeof(CropGroup))]
        public virtual CropGroup CropGroup { get; set; }

        /// <summary>
        /// A permanent crop (orchard, vineyard) stays planted in the years after its plantation year.
        /// </summary>
        [Property]
        public virtual bool Permanent { get; set; }

        public Crop()
        {
            GUID = Guid.NewGuid();
        }

        public Crop(string name) : this()
        {
            Name = name;
        }

        /// <summary>
        /// Combo boxes, grids and dialog titles show the crop by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Crops with the same water needs, one series per simulation scenario.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class CropGroup
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [Property]
        public virtual string CultureGroup { get; set; }

        [Property]
        public virtual string RepresentativeCulture { get; set; }

        /// <summary>
        /// Inverse bag: NHibernate takes CROPGROUP_ID from each Crop's own CropGroup.
        /// all-delete-orphan deletes a crop removed from this list when the group is flushed, and
        /// saving or deleting the group does the same to its crops.
        /// </summary>
        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "CROPGROUP_ID")]
        [OneToMany(2, ClassType = typeof(Crop))]
        public virtual IList<Crop> Crops { get; set; }

        /// <summary>
        /// Same rules for water needs; deleting one also deletes its time series through the
        /// cascade on WaterNeedsValues.
        /// </summary>
        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "CROPGROUP_ID")]
        [OneToMany(2, ClassType = typeof(WaterNeeds))]
        public virtual IList<WaterNeeds> WaterNeeds { get; set; }

        public CropGroup()
        {
            GUID = Guid.NewGuid();
            // Lists start empty so AddCrop and AddWaterNeeds work on a group that was never
            // loaded.
            Crops = new List<Crop>();
            WaterNeeds = new List<WaterNeeds>();
        }

        public CropGroup(string cultureGroup, string representativeCulture) : this()
        {
            CultureGroup = cultureGroup;
            RepresentativeCulture = representativeCulture;
        }

        /// <summary>
        /// Sets both sides; adding to Crops alone would leave the crop's column null, since the
        /// inverse list is not what gets written. A crop already in another group stays in that
        /// group's list too.
        /// </summary>
        public virtual void AddCrop(Crop crop)
        {
            Crops.Add(crop);
            crop.CropGroup = this;
        }

        public virtual void AddWaterNeeds(WaterNeeds waterNeeds)
        {
            WaterNeeds.Add(waterNeeds);
            waterNeeds.CropGroup = this;
        }

        public override string ToString()
        {
            return CultureGroup;
        }
    }

    /// <summary>
    /// The water needs series of a crop group in a simulation scenario.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class WaterNeeds
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [ManyToOne(Column = "CROPGROUP_ID", ClassType = typeof(CropGroup))]
        public virtual CropGroup CropGroup { get; set; }

        [ManyToOne(Column = "SIMULATIONSCENARIO_ID", ClassType = typeof(SimulationScenario))]
        public virtual SimulationScenario SimulationScenario { get; set; }

        /// <summary>
        /// Cascade all saves, updates and deletes the series together with this row.
        /// </summary>
        [ManyToOne(Column = "TIMESERIES_ID", ClassType = typeof(TimeSeries), Cascade = "all")]
        public virtual TimeSeries WaterNeedsValues { get; set; }

        public WaterNeeds()
        {
            GUID = Guid.NewGuid();
        }

        public WaterNeeds(CropGroup cropGroup, SimulationScenario simulationScenario) : this()
        {
            CropGroup = cropGroup;
            SimulationScenario = simulationScenario;
        }
    }

    [Serializable]
    [Class(DynamicUpdate = true)]
    public class IrrigationMethod
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        /// <summary>
        /// Efficiency in percent.
        /// </summary>
        [Property]
        public virtual double Efficiency { get; set; }

        public IrrigationMethod()
        {
            GUID = Guid.NewGuid();
        }

        /// <summary>
        /// Efficiency is stored as given; no range is enforced here.
        /// </summary>
        public IrrigationMethod(string name, double efficiency) : this()
        {
            Name = name;
            Efficiency = efficiency;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
