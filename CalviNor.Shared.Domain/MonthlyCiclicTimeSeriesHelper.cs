/*
 * Each month property reads and writes the first value in BaseTimeSeries whose instant falls in
 * that calendar month, whatever its year. Reads go through Get, which scales by ConversionFactor,
 * and writes go through Set, which divides by it. The helper holds no copy of the values, so edits
 * land straight in the base series.
 */
using System.Linq;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Shows a monthly cyclic series (one value per month) as twelve monthly values multiplied by
    /// ConversionFactor, for editing in a grid row; setting a month writes the value back divided by
    /// the factor.
    /// </summary>
    public class MonthlyCiclicTimeSeriesHelper
    {
        public TimeSeries BaseTimeSeries { get; set; }
        public string Name { get; set; }
        public double ConversionFactor { get; set; }

        public MonthlyCiclicTimeSeriesHelper(TimeSeries baseTimeSeries, string name, double conversionFactor)
        {
            BaseTimeSeries = baseTimeSeries;
            Name = name;
            ConversionFactor = conversionFactor;
        }

        /// <summary>
        /// Matches on the month only. With values from several years, the first one in list order
        /// for that month is used. Returns null when no value falls in the month.
        /// </summary>
        private TimeSeriesValue Month(int month)
        {
            return BaseTimeSeries.Values.FirstOrDefault(v => v.Instant.Month == month);
        }

        private double Get(int month)
        {
            TimeSeriesValue value = Month(month);
            // A month with no value reads as 0. For example, a stored 0.002 with a factor of 1000
            // shows as 2.
            return value == null ? 0 : value.Value * ConversionFactor;
        }

        private void Set(int month, double value)
        {
            // Precondition: the month must already hold a value. Writing 2 with a factor of 1000
            // stores 0.002.
            Month(month).Value = value / ConversionFactor;
        }

        public double January { get { return Get(1); } set { Set(1, value); } }
        public double February { get { return Get(2); } set { Set(2, value); } }
        public double March { get { return Get(3); } set { Set(3, value); } }
        public double April { get { return Get(4); } set { Set(4, value); } }
        public double May { get { return Get(5); } set { Set(5, value); } }
        public double June { get { return Get(6); } set { Set(6, value); } }
        public double July { get { return Get(7); } set { Set(7, value); } }
        public double August { get { return Get(8); } set { Set(8, value); } }
        public double September { get { return Get(9); } set { Set(9, value); } }
        public double October { get { return Get(10); } set { Set(10, value); } }
        public double November { get { return Get(11); } set { Set(11, value); } }
        public double December { get { return Get(12); } set { Set(12, value); } }

        /// <summary>
        /// The sum of the twelve months.
        /// </summary>
        public double GlobalValue
        {
            // Months with no value add 0, so the total is in the scaled units that are shown.
            get { return Enumerable.Range(1, 12).Sum(m => Get(m)); }
        }
    }
}
