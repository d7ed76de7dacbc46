using System;
using CalviNor.EnvironmentalMonitoring.Domain;

namespace CalviNor.EnvironmentalMonitoring.Business.Views
{
    /// <summary>
    /// One laboratory or field value of a campaign, named by parameter (display name), station and
    /// time series type. A value under the quantification limit is stored as limit * -1e50, under
    /// the detection limit as limit * -1e100 and above the range as limit * -1e150.
    /// </summary>
    public class TimeSeriesValuesParseFromExcelView
    {
        private readonly string decimalPlaces;

        public TimeSeriesValuesParseFromExcelView(FieldCampaign fieldCampaign, string parameterName, string monitoringStationName, string timeSeriesTypeName, DateTime date, double value, string decimalPlaces)
        {
            FieldCampaign = fieldCampaign;
            ParameterName = parameterName;
            MonitoringStationName = monitoringStationName;
            TimeSeriesTypeName = timeSeriesTypeName;
            Date = date;
            Value = value;
            this.decimalPlaces = decimalPlaces;
        }

        public FieldCampaign FieldCampaign { get; set; }
        public string ParameterName { get; set; }
        public string MonitoringStationName { get; set; }
        public string TimeSeriesTypeName { get; set; }
        public DateTime Date { get; set; }
        public double Value { get; set; }

        public string FieldCampaignName
        {
            get { return FieldCampaign == null ? null : FieldCampaign.Name; }
        }

        public double ValueFiltered
        {
            get { return Filter(Value); }
        }

        /// <summary>
        /// The value in the parameter's display format, "&lt; 0.5 LQ", "&lt; 0.2 LD" or "&gt; 3" for a marked value.
        /// </summary>
        public string ValueFilteredWithText
        {
            get
            {
                string text = ValueFiltered.ToString(decimalPlaces);
                switch (Marker(Value))
                {
                    case 1: return "< " + text + " LQ";
                    case 2: return "< " + text + " LD";
                    case 3: return "> " + text;
                    default: return text;
                }
            }
        }

        /// <summary>0 for a plain value, 1 quantification limit, 2 detection limit, 3 greater than.</summary>
        internal static int Marker(double value)
        {
            return value > -1e25 ? 0 : value > -1e75 ? 1 : value > -1e125 ? 2 : 3;
        }

        internal static double Filter(double value)
        {
            return value / new[] { 1, -1e50, -1e100, -1e150 }[Marker(value)];
        }
    }
}
