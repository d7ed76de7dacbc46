using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// One value of a moving (profile) series: the value measured at a depth at a given time, with
    /// the position where a boat cruise measured it.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class MovingTimeSeriesValue
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual DateTime DateTime { get; set; }

        [Property]
        public virtual double Value { get; set; }

        [Property]
        public virtual double Depth { get; set; }

        [Property]
        public virtual double Latitude { get; set; }

        [Property]
        public virtual double Longitude { get; set; }

        [ManyToOne(Column = "MOVINGTIMESERIES_ID")]
        public virtual MovingTimeSeries MovingTimeSeries { get; set; }
    }
}
