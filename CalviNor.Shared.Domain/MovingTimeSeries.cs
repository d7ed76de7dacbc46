/*
 * Holds a profile taken at one station on one date as a bag of values. NHibernate loads the bag
 * ordered by the values' DateTime column and saves and deletes it with the series. The stored side
 * of this inverse mapping is each value's back reference, so values should be attached through
 * AddSeriesValues and detached through RemoveSeriesValues, which keep that reference in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A profile of one parameter taken at a station on a date: values by time and depth.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class MovingTimeSeries
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [ManyToOne(Column = "PARAMETER_ID")]
        public virtual Parameter Parameter { get; set; }

        [ManyToOne(Column = "MONITORINGSTATION_ID")]
        public virtual MonitoringStation MonitoringStation { get; set; }

        [Property]
        public virtual DateTime Date { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan", OrderBy = "DateTime")]
        [Key(Column = "MOVINGTIMESERIES_ID")]
        [OneToMany(ClassType = typeof(MovingTimeSeriesValue))]
        public virtual IList<MovingTimeSeriesValue> Values { get; set; }

        public MovingTimeSeries()
        {
            Values = new List<MovingTimeSeriesValue>();
        }

        public MovingTimeSeries(MonitoringStation monitoringStation, Parameter parameter, DateTime date)
            : this()
        {
            MonitoringStation = monitoringStation;
            Parameter = parameter;
            Date = date;
        }

        public virtual string ParameterName
        {
            get { return Parameter == null ? null : Parameter.Name; }
        }

        public virtual string MonitoringStationName
        {
            get { return MonitoringStation == null ? null : MonitoringStation.Name; }
        }

        /// <summary>
        /// Computed from the values instead of stored, and null when there are none. It does not
        /// rely on the bag order, so values added in any order still give the true range.
        /// </summary>
        public virtual DateTime? StartInstant
        {
            get { return Values.Count == 0 ? (DateTime?)null : Values.Min(v => v.DateTime); }
        }

        public virtual DateTime? EndInstant
        {
            get { return Values.Count == 0 ? (DateTime?)null : Values.Max(v => v.DateTime); }
        }

        public virtual void AddSeriesValues(IList<MovingTimeSeriesValue> values)
        {
            foreach (MovingTimeSeriesValue value in values)
            {
                value.MovingTimeSeries = this;
                Values.Add(value);
            }
        }

        /// <summary>
        /// Removing the value from the bag makes it an orphan, so the all-delete-orphan cascade
        /// deletes it at the next flush. The back reference is cleared as well.
        /// </summary>
        public virtual void RemoveSeriesValues(MovingTimeSeriesValue value)
        {
            Values.Remove(value);
            value.MovingTimeSeries = null;
        }
    }
}
