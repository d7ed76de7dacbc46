/*
 * Serves parameter lists and saves for the web layer; each method opens its own session scope,
 * builds a SharedDAL on it, and finishes its query or save before the scope is disposed.
 */
using System.Collections.Generic;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business.Views
{
	/// <summary>
	/// View para obter os parmetros
	/// </summary>
	public class ParameterViewForWeb
	{
		/// <summary>
		/// Obtem todos os parmetros
		/// </summary>
		public IList<Parameter> GetAll()
		{
			IList<Parameter> parameterList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				parameterList = sharedDAL.Parameter.GetSortByDisplayName();
			}
			return parameterList;
		}

		public IList<Parameter> GetMovingTimeSeriesParameters()
		{
			IList<Parameter> parameterList;
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// Asks the MovingTimeSeries DAL for its parameters, unlike GetAll, which lists
				// every parameter sorted by display name.
				parameterList = sharedDAL.MovingTimeSeries.GetParameters();
			}
			return parameterList;
		}

		/// <summary>
		/// Atualiza o parmetro de monitorizao
		/// </summary>
		public void UpdateMonitoringStation(Parameter parameter)
		{
			using (ISessionScope sessionScope = BDManager.Instance.NewISessionScope(false))
			{
				var sharedDAL = new SharedDAL(sessionScope);
				// Despite the method name, this passes the given Parameter to SaveOrUpdate on the
				// scope.
				sessionScope.SaveOrUpdate(parameter);
			}
		}
	}
}
