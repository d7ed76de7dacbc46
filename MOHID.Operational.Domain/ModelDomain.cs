using System.Collections.Generic;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A model set up on a region: a local domain runs a model project on a schedule (child
    /// domains run inside their father's run), a remote one only stores results fetched or
    /// imported for it.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class ModelDomain
    {
        /// <summary>
        /// Stored as the numeric value, so members are only appended.
        /// </summary>
        public enum ModelTypes
        {
            MohidWater,
            MohidLand,
            SWAT,
            SWMM,
            XS1D,
            XS2D,
            GSSHA,
            MOHIDEstuary,
            MOHIDShellFish,
            MOHIDDrifter,
            MOHIDLagragean,
            MOHIDSoilTransport,
            Aquavision,
            DelftModel,
            LagoonModel,
            ServerHydrodynamic,
            ShellFish,
            WaterQuality,
            MonitoringPoint,
            MonitoringPolygon,
            ServerWaterQuality,
            GeneralWaterQuality,
            GFS,
            MeteorologicalModel
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual ModelTypes ModelType { get; set; }

        [Property]
        public virtual bool IsLocalDomain { get; set; }

        /// <summary>
        /// A domain with no father is scheduled on its own; the others run with their father.
        /// </summary>
        public virtual bool IsRootDomain
        {
            get { return FatherDomain == null; }
        }

        [IgnoreDataMember]
        [ManyToOne(Column = "FATHERDOMAIN_ID")]
        public virtual ModelDomain FatherDomain { get; set; }

        [Bag(Inverse = true)]
        [Key(Column = "FATHERDOMAIN_ID")]
        [OneToMany(ClassType = typeof(ModelDomain))]
        public virtual IList<ModelDomain> ChildDomains { get; set; }

        [Property]
        public virtual int HindcastHours { get; set; }

        [Property]
        public virtual int ForecastHours { get; set; }

        [Property]
        public virtual int SpinUpHours { get; set; }

        [Property]
        public virtual bool CleanUpLocalProject { get; set; }

        [Property(Length = 1024)]
        public virtual string WorkingDirectory { get; set; }

        [Property(Length = 1024)]
        public virtual string StorageDirectory { get; set; }

        [Property(Length = 1024)]
        public virtual string GridFile { get; set; }

        /// <summary>
        /// The ID of the modelling project the domain runs in (local domains).
        /// </summary>
        [Property]
        public virtual int LocalProjectID { get; set; }

        [Property]
        public virtual string CronExpression { get; set; }

        [Property]
        public virtual bool EnableScheduling { get; set; }

        [Property]
        public virtual bool ShowOnMap { get; set; }

        [ManyToOne(Column = "FTPCONNECTIONINFO_ID", Cascade = "all")]
        public virtual FTPConnectionInfo FTPConnectionInfo { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "MODELDOMAIN_ID")]
        [OneToMany(ClassType = typeof(BoundaryCondition))]
        public virtual IList<BoundaryCondition> BoundaryConditions { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "MODELDOMAIN_ID")]
        [OneToMany(ClassType = typeof(RestartFile))]
        public virtual IList<RestartFile> RestartFiles { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "MODELDOMAIN_ID")]
        [OneToMany(ClassType = typeof(ModelRun))]
        public virtual IList<ModelRun> ModelRuns { get; set; }

        public ModelDomain()
        {
            ChildDomains = new List<ModelDomain>();
            BoundaryConditions = new List<BoundaryCondition>();
            RestartFiles = new List<RestartFile>();
            ModelRuns = new List<ModelRun>();
        }

        public ModelDomain(string name, ModelTypes modelType) : this()
        {
            Name = name;
            ModelType = modelType;
        }

        public virtual void AddBoundaryCondition(BoundaryCondition boundaryCondition)
        {
            BoundaryConditions.Add(boundaryCondition);
            boundaryCondition.Domain = this;
        }

        public virtual void AddRestartFile(RestartFile restartFile)
        {
            RestartFiles.Add(restartFile);
            restartFile.ModelDomain = this;
        }

        /// <summary>
        /// The file's row is deleted with the next save of the domain.
        /// </summary>
        public virtual void RemoveRestartFile(RestartFile restartFile)
        {
            RestartFiles.Remove(restartFile);
        }

        public virtual void AddModelRun(ModelRun modelRun)
        {
            ModelRuns.Add(modelRun);
            modelRun.ModelDomain = this;
        }

        /// <summary>
        /// Instances of one stored domain, loaded in different sessions, are equal; an unsaved
        /// domain equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ModelDomain;
            if (other == null || ID == 0 || other.ID == 0)
                return ReferenceEquals(this, obj);
            return ID == other.ID;
        }

        public override int GetHashCode()
        {
            return ID == 0 ? base.GetHashCode() : ID.GetHashCode();
        }
    }
}
