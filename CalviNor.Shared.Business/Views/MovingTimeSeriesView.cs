/*
 * Builds a report for one moving time series: CalculateModel loads the series by
 * MovingTimeSeriesID, copies the station name, parameter display name and units, and wraps each
 * stored value in a MovingTimeSeriesValuesView. MovingTimeSeriesID must be set first, and
 * FormattedDate reads the loaded series, so it only works after CalculateModel.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{
    public class MovingTimeSeriesView : BaseReport
    {
        private MovingTimeSeries movingTimeSeries;

		public long MovingTimeSeriesID { private get; set; }

		public string MonitoringStation { get; private set; }
		
        public string Parameter { get; private set; }
        
        public string ParameterUnits { get; private set; }

        public string FormattedDate
        {
            get { return DateTimeManager.FormattedDate(movingTimeSeries.Date, DateTimeManager.DateTimeFormats.DefaultDate); }
		}

		public IList<MovingTimeSeriesValuesView> MovingTimeSeriesValues { get; private set; }

        public MovingTimeSeriesView()
        {
			MovingTimeSeriesValues = new List<MovingTimeSeriesValuesView>();
		}

        public override void CalculateModel(DateTime startInstant, DateTime endInstant)
        {
            // The start and end instants only reach the base report; the value query below is not
            // filtered by them.
            base.CalculateModel(startInstant, endInstant);
            
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false)) 
			{
				var sharedDAL = new SharedDAL(sessionScope);
				movingTimeSeries = sharedDAL.MovingTimeSeries.GetByID(MovingTimeSeriesID);
				MonitoringStation = movingTimeSeries.MonitoringStationName;
				Parameter = movingTimeSeries.Parameter.DisplayName;
				ParameterUnits = movingTimeSeries.Parameter.Units;

				var movingTimeSeriesValuesList = sharedDAL.MovingTimeSeriesValue.GetByMovingTimeSeries(movingTimeSeries);

				foreach (var movingTimeSeriesValue in movingTimeSeriesValuesList)
				{
					// Rows are appended to the list created in the constructor, so calling
					// CalculateModel twice repeats them.
					MovingTimeSeriesValues.Add(new MovingTimeSeriesValuesView(movingTimeSeriesValue));
				}
			}
		}
    }
}
