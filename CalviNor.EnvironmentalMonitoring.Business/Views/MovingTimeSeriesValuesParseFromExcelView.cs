using System;
using CalviNor.EnvironmentalMonitoring.Domain;

namespace CalviNor.EnvironmentalMonitoring.Business.Views
{
    /// <summary>
    /// One value of a depth profile measured at a station during a campaign.
    /// </summary>
    public class MovingTimeSeriesValuesParseFromExcelView : TimeSeriesValuesParseFromExcelView
    {
        public MovingTimeSeriesValuesParseFromExcelView(FieldCampaign fieldCampaign, string parameterName, string monitoringStationName, DateTime date, double value, double depth, string decimalPlaces)
            : base(fieldCampaign, parameterName, monitoringStationName, null, date, value, decimalPlaces)
        {
            Depth = depth;
        }

        public double Depth { get; set; }

        public double DepthFilter
        {
            get { return Depth; }
        }
    }
}
