/*
 * Builds the optimization page's rows, one editable twelve-month minimum-level series for each
 * reservoir condition of a ModuleOptimization. That module comes from the creating wizard when the
 * wizard has one; otherwise a new one is made. On each forward visit, every selected reservoir
 * with a calculated level and no condition yet gets one, with each month set to its minimum
 * exploration level.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// The optimization settings: the monthly minimum levels of each selected reservoir with a calculated
    /// level (by default its minimum exploration level). The wizard's ModuleOptimization, when given, is edited instead.
    /// </summary>
    public class Step7 : MonthlySeriesStep
    {
        public Step7(ISessionScope scope) : base("Optimization: minimum levels of the reservoirs", "m")
        {
            NextStep = "Step8";
            PreviousStep = "Step6";
        }

        public ModuleOptimization ModuleOptimization { get; private set; }

        protected override IList<MonthlyCiclicTimeSeriesHelper> CreateSeries()
        {
            var baseWizzard = Wizard as DlgCreateProjectWizzard;
            ModuleOptimization = baseWizzard != null && baseWizzard.ModuleOptimization != null ? baseWizzard.ModuleOptimization : new ModuleOptimization();
            // The All check skips reservoirs that already have a condition, so a second forward
            // visit adds no duplicate row for the same reservoir.
            foreach (var reservoir in SelectedReservoirs.Where(r => r.CalculateLevel && ModuleOptimization.ReservoirsOptimizationConditions.All(c => c.Reservoir != r)))
            {
                var minimumLevelSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries();
                foreach (var value in minimumLevelSeries.Values)
                    value.Value = reservoir.MinimumExplorationLevel;
                ModuleOptimization.ReservoirsOptimizationConditions.Add(new ModuleOptimization.ReservoirsConditions(reservoir) { MinimumLevelSeries = minimumLevelSeries });
            }
            // Rows come from every condition, including ones already in the wizard's module for
            // reservoirs not selected here.
            return ModuleOptimization.ReservoirsOptimizationConditions.Select(c => new MonthlyCiclicTimeSeriesHelper(c.MinimumLevelSeries, c.Reservoir.Name, 1)).ToList();
        }
    }
}
