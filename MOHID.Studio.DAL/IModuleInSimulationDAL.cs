/*
 * Query contract for ModuleInSimulation records, adding lookup by simulation and module name.
 */
using System;

using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public interface IModuleInSimulationDAL:IDALBase<ModuleInSimulation>
    {
        ModuleInSimulation GetBySimulationAndModule(Simulation simulation, String moduleName);
    }
}
