/*
 * Gathers one data access object per entity behind a single interface, so a caller holding one
 * reference can reach every repository. Every property has a setter, so whoever builds an
 * implementation assigns each instance.
 */
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.DAL
{
	public interface ISharedDAL
	{
		IHistoryRecentEventDAL HistoryRecentEvent { get; set; }
		IMonitoringStationDAL MonitoringStation { get; set; }
		IMovingTimeSeriesDAL MovingTimeSeries { get; set; }
		IMovingTimeSeriesValueDAL MovingTimeSeriesValue { get; set; }
		IParameterDAL Parameter { get; set; }
		ISimulationScenarioDAL SimulationScenario { get; set; }
		ITimeSeriesDAL TimeSeries { get; set; }
		ITimeSeriesValueDAL TimeSeriesValue { get; set; }
	    IActionServerDAL ActionServer { get; set; }
	    IUsageReportDAL UsageReport { get; set; }
        IRecentFileDAL RecentFile { get; set; }
        IOnlineDemoFileDal OnlineDemoFile { get; set; }
        IPatternDal Pattern { get; set; }
	}
}
