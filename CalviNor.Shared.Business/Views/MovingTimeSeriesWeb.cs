using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{
	/// <summary>
	/// Classe para obter as sries temporais
	/// </summary>
	public class MovingTimeSeriesWeb
	{
		/// <summary>
		/// Obtem sries temporal por parmetro e por estao de monitorizao
		/// </summary>
		/// <param name="parameterID">Id do parmetro</param>
		/// <param name="monitoringStationID">\Id da estao de monitorizao</param>
		/// <returns>Lista de series temporais</returns>
		public IList<MovingTimeSeries> GetByParameterAndStation(long parameterID, long monitoringStationID)
		{
			// A zero ID means nothing was selected and returns null rather than querying.
			if (parameterID == 0 || monitoringStationID == 0)
				return null;

			List<MovingTimeSeries> movingTimeSeriesList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				var parameter = sharedDAL.Parameter.GetByID(parameterID);
				var monitoringStation = sharedDAL.MonitoringStation.GetByID(monitoringStationID);

				// Reads the station's series collection inside the session, because it may need
				// the open session to load.
				movingTimeSeriesList = (monitoringStation.MovingTimeSeries.Where(m => m.Parameter.ID == parameter.ID)).ToList();

				// Returns null instead of an empty list, so callers must check for null in both
				// cases.
				if (movingTimeSeriesList.Count == 0)
					return null;
			}
			return movingTimeSeriesList;
		}
	}
}
