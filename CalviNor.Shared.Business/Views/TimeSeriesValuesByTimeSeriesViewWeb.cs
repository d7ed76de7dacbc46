using System.Collections.Generic;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{
	/// <summary>
	/// View para obter as sries temporais para a web
	/// </summary>
	public class TimeSeriesValuesByTimeSeriesViewWeb
	{

		/// <summary>
		/// Obtem as sries temporais por tipo de medio
		/// </summary>
		/// <param name="parameterID">Id do parmetro</param>
		/// <returns>Lista de sries temporais</returns>
		public IList<TimeSeries> GetByParameter(long parameterID)
		{
			IList<TimeSeries> timeSeriesList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// The query takes the Parameter entity, so the ID is resolved inside the same
				// session.
				Parameter parameter = sharedDAL.Parameter.GetByID(parameterID);
				timeSeriesList = sharedDAL.TimeSeries.GetMeasuredByParameter(parameter);
			}
			return timeSeriesList;
		}

		/// <summary>
		/// Atualiza a srie temporal na base de dados
		/// </summary>
		/// <param name="timeSeries">Serie temporal</param>
		public void UpdateTimeSeries(TimeSeries timeSeries)
		{
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// Writes the edited series through a fresh session, whether it is new or already
				// stored.
				sessionScope.SaveOrUpdate(timeSeries);
			}
		}

	}
}
