/*
 * Finds a simulation scenario by exact name with an HQL query on the scope's session.
 */
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class SimulationScenarioDAL : DALBase<SimulationScenario>, ISimulationScenarioDAL
    {
        public SimulationScenarioDAL(ISessionScope sc) : base(sc) { }

        public SimulationScenario GetByName(string Name)
        {
            // No row limit is set, unlike ParameterDAL.GetByName. UniqueResult therefore yields
            // null when nothing matches and throws when two scenarios share the name.
            return Scope.Session.CreateQuery("from SimulationScenario S where S.Name = :Name")
                .SetString("Name", Name).UniqueResult<SimulationScenario>();
        }
    }
}
