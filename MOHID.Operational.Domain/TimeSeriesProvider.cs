/*
 * Supplies point values from a stored TimeSeries, mapped as a joined subclass of PointProvider
 * that shares the ID key. Values are filtered to a window padded by one hour on each side and
 * sorted by instant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using NHibernate.Mapping.Attributes;
using CalviNor.Utils.HDF;

namespace MOHID.Operational.Domain
{
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(PointProvider), DynamicUpdate = true)]
    public class TimeSeriesProvider : PointProvider
    {
        [ManyToOne(Column = "TIMESERIES_ID")]
        public virtual TimeSeries TimeSeries { get; set; }

        public override IList<TimeSeriesValue> GetValues(DateTime Start, DateTime End, TimeSeriesValue lastValue)
        {
            // lastValue is not used. For example, Start 06:00 and End 12:00 return the values from
            // 05:00 through 13:00 inclusive.
            return TimeSeries.Values.Where(obj => obj.Instant >= Start.AddHours(-1) && obj.Instant <= End.AddHours(1)).OrderBy(obj=> obj.Instant).ToList();
        }

        public TimeSeriesProvider()
        {

        }

        public TimeSeriesProvider(TimeSeries ts)
        {
            this.TimeSeries = ts;
            // Calls ToString on ts, so ts must not be null.
            this.Description = "Time Series from " + this.TimeSeries.ToString();
        }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
