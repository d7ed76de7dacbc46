using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GURU2.CUDA.Tasks;
using GURU2.Data;

namespace GURU2.Tools
{
	/// <summary>
	/// Holds queued gridding tasks keyed by their sequence number. Add throws on a duplicate key,
	/// so each task must be queued only once.
	/// </summary>
	public static class PendingGriddingTasks
	{
		private static Dictionary<int, PendingGriddingTask> PendingTasks = new Dictionary<int, PendingGriddingTask>();

		public static void QueueTask(PendingGriddingTask Task)
		{
			PendingTasks.Add(Task.SequenceNumber, Task);
		}
	}

	public class PendingGriddingTask
	{
		private static int CurrentSequenceNumber = 0;
		public readonly int SequenceNumber = -1;
		public Barnes BarnesTask = null;

		//We can't add any user-space IO in here, because it is executed as a side effect
		//of the CUDA Controller's GPU management operations
		public PendingGriddingTask(Barnes inTask)
		{
			// Numbers increase for each task created and are unique while the counter does not
			// overflow; the increment is not atomic.
			SequenceNumber = CurrentSequenceNumber++;
			BarnesTask = inTask;
		}

		/// <summary>
		/// Results go into the analysis series named after the sensor plus " Grid", which is
		/// created when it does not exist; more than one matching series throws.
		/// </summary>
		public void GriddingTaskComplete(Barnes CompletedTask)
		{
			//For now, just create a new AnalysisDataSeries with the default name
			string NewSeriesName = BarnesTask.DataSource.SensorName + " Grid";

			List<DataSeries> EligibleSeries = DataManager.GetEligibleAnalysisSeries(NewSeriesName);
			AnalysisDataSeries TargetSeries = null;
			if(EligibleSeries.Count > 1)
			{
				throw new NotImplementedException();
			} else if(EligibleSeries.Count == 1)
			{
				TargetSeries = EligibleSeries[0] as AnalysisDataSeries;
			} else
			{
				TargetSeries = DataManager.CreateAnalysisDataSeries(NewSeriesName, Program.winMain) as AnalysisDataSeries;
			}
			
			Dataset NewDataset = GriddedDataset.FromBarnesResults(BarnesTask.DataSource, BarnesTask);
			TargetSeries.AddOrUpdateDataset(NewDataset);
		}
	}
}
