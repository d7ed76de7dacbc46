using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Mapping.Attributes;

namespace CalviNor.LogicalTests.Domain
{
    /// <summary>
    /// The result of a logical test, set when the test is performed.
    /// </summary>
    public interface ILogicalTest
    {
        LogicalTest.Results CurrentResult { get; set; }
    }

    /// <summary>
    /// A named condition. Each kind of test is a joined subclass; the result of the last evaluation is
    /// kept in memory only.
    /// </summary>
    [Class(DynamicUpdate = true, Lazy = false)]
    public abstract class LogicalTest : ILogicalTest
    {
        /// <summary>
        /// True and False are other names of Pass and Fail.
        /// </summary>
        public enum Results { Unknown, Pass, Fail, True = Pass, False = Fail, TRUE = Pass }

        /// <summary>
        /// WaterLevelInReservoir is another name of WaterLevelInWaterContainer.
        /// </summary>
        public enum LogicalTestTypes { Nameless, LogicalTimeSeriesTest, LogicalCombination, WaterLevelInWaterContainer, DayOfWeek, TimeOfDay, Tariff, Result, Number, WaterLevelInReservoir = WaterLevelInWaterContainer }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string Description { get; set; }

        public virtual Results CurrentResult { get; set; }

        public virtual LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.Nameless; } }

        /// <summary>
        /// The test as text: its name, or for a combination the names of both operands.
        /// </summary>
        public virtual string FullTestString { get { return Name; } }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class LogicalTestTypesHelper
    {
        /// <summary>
        /// Every test type once (the other names are left out).
        /// </summary>
        public static IList<LogicalTest.LogicalTestTypes> GetAllValues()
        {
            return Enum.GetValues(typeof(LogicalTest.LogicalTestTypes)).Cast<LogicalTest.LogicalTestTypes>().Distinct().ToList();
        }
    }
}
