using System.Collections.Generic;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{
	/// <summary>
	/// View para obter as estaes de monitorizao que existem por parametros de monitorizao
	/// </summary>
	public class MSViewForWeb
	{
		/// <summary>
		/// Obtem todas as estaes de monitorizao
		/// </summary>
		public IList<MonitoringStation> GetAll()
		{
			IList<MonitoringStation> monitoringStationList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// The returned entities outlive the session, so members not yet loaded may fail
				// once it is disposed.
				monitoringStationList = sharedDAL.MonitoringStation.GetSortByName();
			}
			return monitoringStationList;
		}

		/// <summary>
		/// Obtem todas as estaes de monitorizao para um tipo de parmetro
		/// </summary>
		public IList<MonitoringStation> GetByParameter(long parameterID)
		{
			IList<MonitoringStation> monitoringStationList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// The parameter is loaded first because the query filters by entity, not by ID.
				var parameter = sharedDAL.Parameter.GetByID(parameterID);
				monitoringStationList = sharedDAL.MonitoringStation.GetByTimeSeriesParameterSortByName(parameter);
			}
			return monitoringStationList;
		}

		/// <summary>
		/// Atualiza a estao de monitorizao na base de dados
		/// </summary>
		/// <param name="ms">estao de monitorizao</param>
		public void UpdateMonitoringStation(MonitoringStation ms)
		{
			// Saves the detached station through a new session; SharedDAL is created but not used
			// for the save.
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				sessionScope.SaveOrUpdate(ms);
			}
		}

		/// <summary>
		/// Obtem estao de monitorizao por tipo de parmetro e que tenham sries temporais
		/// </summary>
		/// <param name="parameterID">parmetro</param>
		/// <returns>Lista de estaes de monitorizao</returns>
		public IList<MonitoringStation> GetByParameterForMovingTimeSeries(long parameterID)
		{
			IList<MonitoringStation> monitoringStationList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				var parameter = sharedDAL.Parameter.GetByID(parameterID);
				// Only stations that have moving series for this parameter are returned, not all
				// stations that measure it.
				monitoringStationList = sharedDAL.MonitoringStation.GetByMovingTimeSeriesParameter(parameter);
			}
			return monitoringStationList;
		}
	}
}
