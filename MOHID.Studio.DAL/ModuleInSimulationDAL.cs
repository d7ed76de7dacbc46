/*
 * ModuleInSimulation data access over DALBase, finding the record that links one simulation to a
 * module by that module's name.
 */
using System;

using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public class ModuleInSimulationDAL:DALBase<ModuleInSimulation>,IModuleInSimulationDAL
    {
        public ModuleInSimulationDAL(ISessionScope scope)
            : base(scope)
        {
        }


        public ModuleInSimulation GetBySimulationAndModule(Simulation simulation, String moduleName)
        {
            // The alias inner-joins the Module association so its ModuleName can be filtered; the
            // result is null if nothing matches and an exception if several rows match.
            return Scope.Session.CreateCriteria(typeof(ModuleInSimulation))
            .CreateAlias("Module", "mod")
            .Add(Restrictions.Eq("Simulation", simulation))
            .Add(Restrictions.Eq("mod.ModuleName", moduleName))
            .UniqueResult<ModuleInSimulation>();
        }
    }
}
