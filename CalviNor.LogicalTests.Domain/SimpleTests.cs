using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.LogicalTests.Domain
{
    /// <summary>
    /// Workday stands for the working days, Monday to Friday.
    /// </summary>
    public enum DayOfWeekTypes { Sunday, Saturday, Workday }

    /// <summary>
    /// Passes when the level of a water container is at or above (Max, MoreThan) or at or below (Min,
    /// LessThan) WaterLevel. The container is stored by name; WaterContainer is the object of a running model.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class WaterLevelInWaterContainer : LogicalTest
    {
        public enum RelationTypes { Max, Min, MoreThan = Max, LessThan = Min }

        [Property]
        public virtual RelationTypes RelationType { get; set; }

        [Property]
        public virtual double WaterLevel { get; set; }

        [Property]
        public virtual string WaterContainerName { get; set; }

        public virtual object WaterContainer { get; set; }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.WaterLevelInWaterContainer; } }
    }

    /// <summary>
    /// Passes when the time of day is inside (or, with InsidePeriod false, outside) StartInstant-EndInstant.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class TimeOfDayTest : LogicalTest
    {
        [Property]
        public virtual DateTime StartInstant { get; set; }

        [Property]
        public virtual DateTime EndInstant { get; set; }

        [Property]
        public virtual bool InsidePeriod { get; set; }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.TimeOfDay; } }
    }

    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class DayOfWeekTest : LogicalTest
    {
        [Property]
        public virtual DayOfWeekTypes DayOfWeek { get; set; }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.DayOfWeek; } }
    }

    /// <summary>
    /// Passes when the active energy tariff is (or, with InsidePeriod false, is not) EnergyTariffName.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class EnergyTariffTest : LogicalTest
    {
        [Property]
        public virtual string EnergyTariffName { get; set; }

        [Property]
        public virtual bool InsidePeriod { get; set; }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.Tariff; } }
    }

    /// <summary>
    /// A test on the items (vehicles) inside an area, performed by the risk provider that knows the items.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class LogicalItemsInAreaTest : LogicalTest
    {
    }
}
