using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// The monthly ecological flow of the selected reservoirs in the hydrological scenario (set by Step301).
    /// </summary>
    public class Step303 : MonthlySeriesStep
    {
        public Step303(ISessionScope scope) : base("Ecological flow of the reservoirs", "dam3/month")
        {
            NextStep = "Step4";
            PreviousStep = "Step302";
        }

        protected override IList<MonthlyCiclicTimeSeriesHelper> CreateSeries()
        {
            return SelectedReservoirs.Select(r => new MonthlyCiclicTimeSeriesHelper(r.EcologicalFlowSeries, r.Name, 2592d)).ToList();
        }
    }
}
