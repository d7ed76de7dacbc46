using System.Linq;
using CalviNor.Models.Base;
using MOHID.Studio.Domain;

namespace MOHID.Studio.Business
{
    /// <summary>
    /// A module of a simulation as the model plug-ins see it: the model's module of that name and the file names
    /// of the module in the simulation, taken when the view is made, so the view holds no database entity.
    /// </summary>
    public class ModuleInSimulationView : IModuleInSimulation
    {
        public ModuleInSimulationView(INumericalModel model, ModuleInSimulation moduleInSimulation)
        {
            NumericalModule = model.Modules.FirstOrDefault(m => m.Name == moduleInSimulation.ModuleName);
            DataFileName = moduleInSimulation.DataFileName;
            HDFFileName = moduleInSimulation.HDFFileName;
            FinalFileName = moduleInSimulation.FinalFileName;
        }

        public INumericalModule NumericalModule { get; private set; }
        public string DataFileName { get; private set; }
        public string HDFFileName { get; private set; }
        public string FinalFileName { get; private set; }
    }
}
