/*
 * Builds a report of all time series values for one monitoring station between two instants.
 * Callers set MonitoringStationID and ShowDetectionLimit, whose getters are private, and then call
 * CalculateModel. That method loads the station, queries its values in the range and wraps each
 * one in a TimeSeriesValueView that carries the detection-limit flag. MonitoringStation, Latitude
 * and Longitude read the loaded station, so they only work after CalculateModel.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{

    public class TimesseriesValuesByMonitoringStationView : BaseReport
    {
        private MonitoringStation monitoringStation;
        private long monitoringStationId;
        private bool showDetectionLimit;
        private IList<TimeSeriesValueView> seriesValues;

        public long MonitoringStationID
        {
            private get { return monitoringStationId; }
            set { monitoringStationId = value; }
        }

        public bool ShowDetectionLimit
        {
            private get { return showDetectionLimit; }
            set { showDetectionLimit = value; }
        }

        public string MonitoringStation
        {
            get
            {
                return monitoringStation.Name;
            }
        }

        public string Latitude
        {
            get
            {
                // N4 gives four decimals with grouping in the current culture; for example, 41.15
                // becomes "41.1500" under an English culture.
                return monitoringStation.Latitude.ToString("N4");
            }
        }

        public string Longitude
        {
            get
            {
                return monitoringStation.Longitude.ToString("N4");
            }
        }

        public IList<TimeSeriesValueView> SeriesValues
        {
            get { return seriesValues; }
            private set { seriesValues = value; }
        }


        public TimesseriesValuesByMonitoringStationView()
        {
            SeriesValues = new List<TimeSeriesValueView>();
        }

        public override void CalculateModel(DateTime startInstant, DateTime endInstant)
        {
            base.CalculateModel(startInstant, endInstant);

            using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
            {
                var sharedDAL = new SharedDAL(sessionScope);
                monitoringStation = sharedDAL.MonitoringStation.GetByID(monitoringStationId);

                // The same startInstant and endInstant given to the base report bound this query.
                var timeSeriesValueList = sharedDAL.TimeSeriesValue.GetByMonitoringStationStartDateAndEndDate(monitoringStation, startInstant, endInstant);

                foreach (var timeSeriesValue in timeSeriesValueList)
                {
                    // Appends to SeriesValues, so a second CalculateModel call adds the rows
                    // again.
                    SeriesValues.Add(new TimeSeriesValueView(timeSeriesValue, showDetectionLimit));
                }
            }
        }

    }
}
