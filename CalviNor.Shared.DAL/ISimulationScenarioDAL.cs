/*
 * Data access contract for simulation scenarios, adding a single lookup by name to the base
 * operations.
 */
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface ISimulationScenarioDAL : IDALBase<SimulationScenario>
    {
        SimulationScenario GetByName(string Name);
    }
}
