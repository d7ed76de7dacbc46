/*
 * Gathers one data access object per shared entity type, all built on the ISessionScope given to
 * the constructor. Queries and saves made through any of them therefore share one session. Callers
 * reach each DAL through the property of the same name.
 */
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.DAL
{
	/// <summary>
	/// One DAL of each shared entity type, all working on the same session scope.
	/// </summary>
	public class SharedDAL : ISharedDAL
	{
		/// <summary>
		/// Every DAL receives the same sc. The properties have setters, so a caller can swap in
		/// another implementation after construction; the constructor only fills in the defaults.
		/// </summary>
		public SharedDAL(ISessionScope sc)
		{
			HistoryRecentEvent = new HistoryRecentEventDAL(sc);
			MonitoringStation = new MonitoringStationDAL(sc);
			MovingTimeSeries = new MovingTimeSeriesDAL(sc);
			MovingTimeSeriesValue = new MovingTimeSeriesValueDAL(sc);
			Parameter = new ParameterDAL(sc);
			SimulationScenario = new SimulationScenarioDAL(sc);
			TimeSeries = new TimeSeriesDAL(sc);
			TimeSeriesValue = new TimeSeriesValueDAL(sc);
			ActionServer = new ActionServerDAL(sc);
			UsageReport = new UsageReportDAL(sc);
			RecentFile = new RecentFileDAL(sc);
			OnlineDemoFile = new OnlineDemoFileDal(sc);
			Pattern = new PatternDal(sc);
		}

		public IHistoryRecentEventDAL HistoryRecentEvent { get; set; }
		public IMonitoringStationDAL MonitoringStation { get; set; }
		public IMovingTimeSeriesDAL MovingTimeSeries { get; set; }
		public IMovingTimeSeriesValueDAL MovingTimeSeriesValue { get; set; }
		public IParameterDAL Parameter { get; set; }
		public ISimulationScenarioDAL SimulationScenario { get; set; }
		public ITimeSeriesDAL TimeSeries { get; set; }
		public ITimeSeriesValueDAL TimeSeriesValue { get; set; }
		public IActionServerDAL ActionServer { get; set; }
		public IUsageReportDAL UsageReport { get; set; }
		public IRecentFileDAL RecentFile { get; set; }
		public IOnlineDemoFileDal OnlineDemoFile { get; set; }
		public IPatternDal Pattern { get; set; }
	}
}
