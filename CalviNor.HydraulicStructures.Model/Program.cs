using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Model
{
    /// <summary>
    /// The model program of the hydraulic structures modules. It runs in the simulation's working folder, whose
    /// Nomfich.dat names the data files (IN_MODEL and the module files): it reads the model, builds the subsystem
    /// from the module files and, when the model asks for it, optimises it (the optimised series go to ROOT_SRT).
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var model = new ModuleModel();
            var subSystem = new SubSystem();
            ModuleWaterConsumer moduleWaterConsumer;
            HydraulicStructuresHandler.CreateSubSystemForModel(subSystem, model, out moduleWaterConsumer);
            if (model.UseOptimization)
                new ModuleOptimization(subSystem, model);
        }
    }
}
