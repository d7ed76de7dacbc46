/*
 * On each sweep-loaded event for its series, or for any series when built with a null series,
 * prints that it ran and names the target sensor when there is one; it changes no data.
 */
using System;
using GURU2.Data;

namespace GURU2.Events.Tasks
{
    public class SweepQCTask : TriggerableTask
    {
        DataSeries TargetDataSeries;

        public SweepQCTask(DataSeries ds)
        {
            this.Name = "Sweep QC";
            this.TargetDataSeries = ds;
        }

        public override bool ConditionsMet(Event e)
        {
            if (!(e as SweepLoadedEvent is SweepLoadedEvent evt)) return false;
            if (TargetDataSeries == null) return true;

            return (evt.DataSeries == TargetDataSeries);
        }

        public override void Run(Object e)
        {
            if (TargetDataSeries == null)
                Program.Print(System.Drawing.Color.PowderBlue, Name, "Executed.");
            else
                Program.Print(System.Drawing.Color.PowderBlue, Name, "Executed on target: " + TargetDataSeries.SensorName);
        }
    }
}
