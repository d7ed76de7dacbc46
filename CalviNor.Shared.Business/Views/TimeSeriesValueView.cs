using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.Shared.Business.Views
{
    /// <summary>
    /// Formats one time series value for the report of values by monitoring station; with
    /// showDetectionLimit, double.MinValue (below the limit of quantification) prints as "&lt;LQ".
    /// </summary>
    public class TimeSeriesValueView
    {
        private TimeSeriesValue timeSeriesValue;
        private bool showDetectionLimit;

        public string Parameter { get; private set; }

        public string InstantFormatted
        {
            get { return DateTimeManager.FormattedDate(timeSeriesValue.Instant, DateTimeManager.DateTimeFormats.DefaultDateWithHour); }
        }

        public string ValueFormatted
        {
            get
            {
                if (showDetectionLimit && timeSeriesValue.Value == double.MinValue)
                    return "<LQ";
                return timeSeriesValue.Value.ToString("N2", CultureManager.PTNumberFormat());
            }
        }

        public TimeSeriesValueView(TimeSeriesValue timeSeriesValue, bool showDetectionLimit)
        {
            this.timeSeriesValue = timeSeriesValue;
            this.showDetectionLimit = showDetectionLimit;
            Parameter = timeSeriesValue.TimeSeries.Parameter.DisplayName;
        }
    }
}
