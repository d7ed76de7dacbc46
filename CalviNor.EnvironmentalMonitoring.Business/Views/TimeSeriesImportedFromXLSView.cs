using System;

namespace CalviNor.EnvironmentalMonitoring.Business.Views
{
    /// <summary>
    /// One row read from a station, profile or boat cruise sheet: the date and the value, with the
    /// depth of a profile row and the depth and position of a boat cruise row.
    /// </summary>
    public class TimeSeriesImportedFromXLSView
    {
        public TimeSeriesImportedFromXLSView(DateTime date, double value)
        {
            Date = date;
            Value = value;
        }

        public TimeSeriesImportedFromXLSView(DateTime date, double value, double depth)
            : this(date, value)
        {
            Depth = depth;
        }

        public TimeSeriesImportedFromXLSView(DateTime date, double value, double depth, double latitude, double longitude)
            : this(date, value, depth)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public DateTime Date { get; set; }
        public double Value { get; set; }
        public double Depth { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// The value with a limit marker taken off (see TimeSeriesValuesParseFromExcelView).
        /// </summary>
        public double ValueFiltered
        {
            get { return TimeSeriesValuesParseFromExcelView.Filter(Value); }
        }

        public double DepthFilter
        {
            get { return Depth; }
        }
    }
}
