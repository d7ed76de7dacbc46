using System;
using System.Runtime.Serialization;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// One value of a time series. Values compare by Instant, so an ordered array of them can be
    /// searched with Array.BinarySearch.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class TimeSeriesValue : IComparable
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual DateTime Instant { get; set; }

        [Property]
        public virtual double Value { get; set; }

        // Left out of the REST answers: the series lists its values.
        [IgnoreDataMember]
        [ManyToOne(Column = "TIMESERIES_ID")]
        public virtual TimeSeries TimeSeries { get; set; }

        /// <summary>The value as the value grids show and edit it (CalviNor.Shared.UI DlgTimeSeriesAddOrEdit).</summary>
        public virtual double ValueFilter
        {
            get { return Value; }
            set { Value = value; }
        }

        public virtual double ModulusValue
        {
            get { return Math.Abs(Value); }
        }

        public TimeSeriesValue()
        {
        }

        public TimeSeriesValue(DateTime instant, double value)
        {
            Instant = instant;
            Value = value;
        }

        public virtual int CompareTo(object obj)
        {
            return Instant.CompareTo(((TimeSeriesValue)obj).Instant);
        }
    }
}
