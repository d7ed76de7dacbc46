using System;
using System.Collections.Generic;
using NHibernate.Mapping.Attributes;
using CalviNor.Shared.Domain;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A provider of values at a point (a time-series boundary condition).
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(BoundaryConditionProvider), DynamicUpdate = true)]
    public class PointProvider : BoundaryConditionProvider
    {
        /// <summary>
        /// The values between Start and End; lastValue is the last one already gathered (or null).
        /// This provider has none.
        /// </summary>
        public virtual IList<TimeSeriesValue> GetValues(DateTime Start, DateTime End, TimeSeriesValue lastValue)
        {
            return new List<TimeSeriesValue>();
        }
    }

    /// <summary>
    /// Fields of the boundary condition's parameter stored for another model domain.
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(BoundaryConditionProvider), DynamicUpdate = true)]
    public class FieldBoundaryCondition : BoundaryConditionProvider
    {
        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain ModelDomain { get; set; }
    }

    /// <summary>
    /// A field of one value over the whole grid.
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(BoundaryConditionProvider), DynamicUpdate = true)]
    public class ConstantValueFieldProvider : BoundaryConditionProvider
    {
        [Property]
        public virtual double Value { get; set; }
    }

    /// <summary>
    /// Holds the last field gathered for HoursToRemain hours.
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(BoundaryConditionProvider), DynamicUpdate = true)]
    public class RemainLastValueFieldProvider : BoundaryConditionProvider
    {
        [Property]
        public virtual double HoursToRemain { get; set; }
    }
}
