using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// The monthly natural inflow of the selected reservoirs in the hydrological scenario (set by Step301).
    /// </summary>
    public class Step302 : MonthlySeriesStep
    {
        public Step302(ISessionScope scope) : base("Natural inflow of the reservoirs", "dam3/month")
        {
            NextStep = "Step303";
            PreviousStep = "Step301";
        }

        protected override IList<MonthlyCiclicTimeSeriesHelper> CreateSeries()
        {
            return SelectedReservoirs.Select(r => new MonthlyCiclicTimeSeriesHelper(r.NaturalInflowSeries, r.Name, 2592d)).ToList();
        }
    }
}
