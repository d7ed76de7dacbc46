using System;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.LogicalTests.Domain
{
    /// <summary>
    /// Passes when the values of a time series lie above (Max) or below (Min) a threshold for a duration,
    /// continuously or accumulated, in a window around the instant of the test.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(LogicalTest), DynamicUpdate = true)]
    public class LogicalTimeSeriesTest : LogicalTest
    {
        public enum RelationTypes { Max, Min }

        /// <summary>
        /// Duration holds a span as this date plus the span.
        /// </summary>
        public static readonly DateTime RefDate = new DateTime(2000, 1, 1);

        [ManyToOne(Column = "TIMESERIES_ID")]
        public virtual TimeSeries TimeSeries { get; set; }

        [Property]
        public virtual TimeSpan BackwardStepTimeSpan { get; set; }

        [Property]
        public virtual double ForwardStepMinutes { get; set; }

        [Property]
        public virtual bool AccumulatedValues { get; set; }

        [Property]
        public virtual DateTime Duration { get; set; }

        [Property]
        public virtual double ThresholdValue { get; set; }

        [Property]
        public virtual RelationTypes RelationType { get; set; }

        public LogicalTimeSeriesTest()
        {
            Duration = RefDate;
        }

        public override LogicalTestTypes LogicalTestType { get { return LogicalTestTypes.LogicalTimeSeriesTest; } }

        public override string FullTestString
        {
            get { return (TimeSeries != null ? TimeSeries.Name : "") + " " + RelationType + " " + ThresholdValue + " (" + (Duration - RefDate) + ")"; }
        }
    }
}
