using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A forcing file of a model domain for one parameter, written before each run into
    /// TargetFile from its providers, tried in priority order.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class BoundaryCondition
    {
        public enum BoundaryConditionTypes
        {
            None,
            TimeSeries,
            SpatialTemporal,
            SpatialHDFInterpolation
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual BoundaryConditionTypes BcType { get; set; }

        [IgnoreDataMember]
        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain Domain { get; set; }

        [ManyToOne(Column = "PARAMETER_ID", ClassType = typeof(Parameter))]
        public virtual Parameter Parameter { get; set; }

        public virtual string ParameterName
        {
            get { return Parameter == null ? null : Parameter.Name; }
        }

        [Property(Length = 1024)]
        public virtual string TargetFile { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "BOUNDARYCONDITION_ID")]
        [OneToMany(ClassType = typeof(BoundaryConditionProvider))]
        public virtual IList<BoundaryConditionProvider> Providers { get; set; }

        /// <summary>
        /// The providers by priority number, the lowest first.
        /// </summary>
        public virtual IList<BoundaryConditionProvider> OrderedProviders
        {
            get { return Providers.OrderBy(p => p.PriorityNumber).ToList(); }
        }

        public BoundaryCondition()
        {
            Providers = new List<BoundaryConditionProvider>();
        }

        /// <summary>
        /// The condition refers to the domain but is not in its list until the domain adds it.
        /// </summary>
        public BoundaryCondition(BoundaryConditionTypes bcType, ModelDomain domain) : this()
        {
            BcType = bcType;
            Domain = domain;
        }

        public virtual void AddProvider(BoundaryConditionProvider provider)
        {
            Providers.Add(provider);
            provider.BoundaryCondition = this;
        }
    }
}
