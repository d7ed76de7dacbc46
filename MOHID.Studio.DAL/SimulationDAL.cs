/*
 * Simulation data access with only the generic operations inherited from DALBase.
 */
using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public class SimulationDAL:DALBase<Simulation>,ISimulationDAL
    {
        public SimulationDAL(ISessionScope scope): base(scope)
        {
            
        }
    }
}
