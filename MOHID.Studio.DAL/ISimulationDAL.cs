using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    /// <summary>
    /// Simulation data access; only the base operations.
    /// </summary>
    public interface ISimulationDAL:IDALBase<Simulation>
    {
    }
}
