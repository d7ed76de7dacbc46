/*
 * Wraps one moving time series value for display, turning its timestamp, value and depth into
 * strings; every formatted property reads the value passed to the second constructor, so after the
 * parameterless constructor they cannot be used.
 */
using System;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.Shared.Business.Views
{
    public class MovingTimeSeriesValuesView
    {
		private MovingTimeSeriesValue movingTimeSeriesValue;
		
		public string SeriesName { get; private set; }
        
        public string InstantFormatted
        {
            get { return DateTimeManager.FormattedDate(movingTimeSeriesValue.DateTime, DateTimeManager.DateTimeFormats.DefaultDateWithHour); }
        }

        public string ValueFormatted
        {
            get
            {
                // A stored double.MinValue is shown as the literal "<LQ"; any other value gets two
                // decimals with the number format from CultureManager.
                if (movingTimeSeriesValue.Value != double.MinValue)
                {
                    return movingTimeSeriesValue.Value.ToString("N2", CultureManager.PTNumberFormat());
				}
					
                return "<LQ";
            }
        }
		
        public string Depth
        {
            get
            {
                return movingTimeSeriesValue.Depth.ToString("N2");
            }
        }

        public MovingTimeSeriesValuesView()
        {
        }

        public MovingTimeSeriesValuesView(MovingTimeSeriesValue movingTimeSeriesValue)
        {
            this.movingTimeSeriesValue = movingTimeSeriesValue;
        }
	}
}
