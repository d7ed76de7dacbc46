/*
 * Persists a test that joins two other tests with AND or OR. NHibernate mapping attributes store
 * it in its own table, joined to the LogicalTest base rows.
 */
using NHibernate.Mapping.Attributes;

namespace CalviNor.LogicalTests.Domain
{
    /// <summary>
    /// Two tests joined by AND or OR.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class LogicalCombination : LogicalTest
    {
        /// <summary>
        /// And and Or are other names of AND and OR.
        /// </summary>
        public enum LogicalOperators { AND, OR, And = AND, Or = OR }

        /// <summary>
        /// Each side refers to another LogicalTest row by its id column, so a side can itself be a
        /// combination and combinations can nest.
        /// </summary>
        [ManyToOne(Column = "LOGICALTEST1_ID", ClassType = typeof(LogicalTest))]
        public virtual LogicalTest LogicalTest1 { get; set; }

        [ManyToOne(Column = "LOGICALTEST2_ID", ClassType = typeof(LogicalTest))]
        public virtual LogicalTest LogicalTest2 { get; set; }

        /// <summary>
        /// The operator is stored as a plain column; the aliases share values with AND and OR, so
        /// either name gives the same stored value.
        /// </summary>
        [Property]
        public virtual LogicalOperators LogicalOperator { get; set; }

        /// <summary>
        /// NHibernate creates instances through the parameterless constructor and then fills the
        /// properties.
        /// </summary>
        public LogicalCombination() { }

        public LogicalCombination(LogicalOperators logicalOperator, LogicalTest logicalTest1, LogicalTest logicalTest2)
        {
            LogicalOperator = logicalOperator;
            LogicalTest1 = logicalTest1;
            LogicalTest2 = logicalTest2;
        }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.LogicalCombination; } }

        /// <summary>
        /// "(name1 AND name2)".
        /// </summary>
        public override string FullTestString
        {
            // A missing side contributes an empty name, leaving only the spaces around the
            // operator inside the brackets.
            get { return "(" + (LogicalTest1 != null ? LogicalTest1.Name : "") + " " + LogicalOperator + " " + (LogicalTest2 != null ? LogicalTest2.Name : "") + ")"; }
        }
    }
}
