/*
 * Pairs two Barnes gridding jobs and, once both have reported completion, builds a dual-Doppler
 * gridded dataset from them and stores it in an analysis series named after both sensors. Each
 * task gets a sequence number from a static counter, and that number keys it in the pending
 * dictionary.
 */
using GURU2.CUDA.Tasks;
using GURU2.Data;

using System.Collections.Generic;

namespace GURU2.Tools
{
    public static class PendingDualDopplerTasks
    {
        public static void QueueTask(PendingDualDopplerTask Task)
        {
            // Dictionary.Add throws on a duplicate sequence number, so each task can be queued
            // only once.
            PendingTasks.Add(Task.SequenceNumber, Task);
        }

        private static Dictionary<int, PendingDualDopplerTask> PendingTasks = new Dictionary<int, PendingDualDopplerTask>();
    }

    public class PendingDualDopplerTask
    {
        private static int CurrentSequenceNumber = 0;

        public readonly int SequenceNumber = -1;

        public Barnes BarnesA = null;
        public Barnes BarnesB = null;

        private bool AComplete = false;
        private bool BComplete = false;

        public PendingDualDopplerTask(Barnes inBarnesA, Barnes inBarnesB)
        {
            SequenceNumber = CurrentSequenceNumber++;

            BarnesA = inBarnesA;
            BarnesB = inBarnesB;
        }

        public void GriddingTaskComplete(Barnes CompletedTask)
        {
            RecordCompletion(CompletedTask);

            if (BothComplete() == true)
            {
                string FullName = BarnesA.DataSource.SensorName + " / " + BarnesB.DataSource.SensorName + " Dual";

                var Series = DataManager.GetEligibleAnalysisSeries(FullName);
                AnalysisDataSeries TargetSeries = null;
                // An existing series is reused only when exactly one matches the name; none or
                // several lead to a new series.
                if (Series.Count == 1)
                {
                    TargetSeries = Series[0] as AnalysisDataSeries;
                }
                else
                {
                    TargetSeries = DataManager.CreateAnalysisDataSeries(FullName, Program.winMain) as AnalysisDataSeries;
                }

                Dataset DualDopplerResults = GriddedDataset.FromDualDopplerResults(BarnesA.DataSource, BarnesA, BarnesB);
                TargetSeries.AddOrUpdateDataset(DualDopplerResults);
            }
        }

        private void RecordCompletion(Barnes Completed)
        {
            // Matching is by reference: a Barnes that is neither task changes nothing, and if both
            // slots hold the same object, one call completes both.
            if (Completed == BarnesA)
                AComplete = true;
            if (Completed == BarnesB)
                BComplete = true;
        }

        private bool BothComplete()
        {
            return AComplete && BComplete;
        }
    }
}
