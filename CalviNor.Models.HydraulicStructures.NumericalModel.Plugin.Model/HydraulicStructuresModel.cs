/*
 * Registers the hydraulic structures model with the modelling studio. It lists the modules, each
 * built with a name, a keyword and a writer for its data object. Before a run,
 * PrepareProjectExecution is called with the modules in the simulation. It writes a file list in
 * the data folder that gives the results folder and each module's data file, then copies that list
 * into the working folder as ModelUtils.FileList. SaveConfiguration and LoadConfiguration keep
 * only the executable path, under the same key.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Models.Base;
using CalviNor.Utils;

namespace CalviNor.Models.HydraulicStructures.NumericalModel
{
    /// <summary>
    /// The hydraulic structures model in the studio: the simulation wizard (ProjectWizzardHandler) writes the
    /// data file of each module, and the engine runs the model program, which reads them through Nomfich.dat.
    /// </summary>
    public class HydraulicStructuresModel : INumericalModel
    {
        /// <summary>
        /// Created once in the constructor; Modules and DefaultModules return this same list, so a
        /// change through one shows through the other.
        /// </summary>
        private readonly IList<INumericalModule> modules;
        private readonly IModelEngine modelEngine = new HydraulicStructuresEngine();

        public string Name { get { return "Hydraulic Structures"; } }
        public string DefaultExecutable { get; set; }
        public bool AllowNestedModels { get { return false; } }
        public bool AllowContinuousSimulations { get { return false; } }
        public IModelEngine ModelEngine { get { return modelEngine; } }
        /// <summary>No icon: the callers skip a null one.</summary>
        public Image Icon { get { return null; } }
        public IList<INumericalModule> Modules { get { return modules; } }
        public IList<INumericalModule> DefaultModules { get { return modules; } }
        public long PluginLicenseKey { get { return 0L; } }

        public HydraulicStructuresModel()
        {
            // The model program is built beside this plug-in.
            DefaultExecutable = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "CalviNor.HydraulicStructures.Model.exe");
            // Model and Optimization write from their own module objects, while every other writer
            // is given a SubSystem; each lambda's cast throws if it is handed another type.
            modules = new List<INumericalModule>
            {
                new HydraulicStructuresModule("Model", "IN_MODEL", (o, f) => ModuleModel.WriteModelDataFile((ModuleModel)o, f)),
                new HydraulicStructuresModule("Reservoirs", "RESERVOIR_DAT", (o, f) => ModuleReservoir.WriteReservoirDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Channels", "CHANNEL_DAT", (o, f) => ModuleChannel.WriteChannelDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Flow Control Structures", "FLOW_CONTROL_STRUCTURES_DAT", (o, f) => ModuleFlowControlStructure.WriteFlowControlDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Agriculture", "AGRICULTURE_DAT", (o, f) => ModuleAgriculture.WriteAgricultureDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Water Consumers", "WATERCONSUMER_DAT", (o, f) => ModuleWaterConsumer.WriteWaterConsumersDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Schedule", "SCHEDULE_DAT", (o, f) => ModuleSchedule.WriteScheduleDataFile((SubSystem)o, f)),
                new HydraulicStructuresModule("Optimization", "OPTIMIZATION_DAT", (o, f) => ModuleOptimization.WriteOptimizationDataFile((ModuleOptimization)o, f))
            };
        }

        public object GetObjectDefinitionFromModelSimulation(string file)
        {
            return null;
        }

        public void CreateDefaultSimulation(IList<IModuleInSimulation> moduleInSimulations)
        {
        }

        public void CreateContinousSimulation(IList<IModuleInSimulation> modulesInParentSimulations, IList<IModuleInSimulation> moduleInSimulations)
        {
        }

        /// <summary>
        /// Nomfich_&lt;id&gt;.dat names the data file of each module and the folder of the time series the run
        /// writes (ROOT_SRT, Run&lt;id&gt; in the results folder); it is copied to the working folder as Nomfich.dat.
        /// </summary>
        public void PrepareProjectExecution(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string workingDirectory, string resultDirectory, int id, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            // e.g. id 3 gives Nomfich_3.dat in the data folder and a Run3 folder in the results
            // folder.
            string fileList = Path.Combine(dataDirectory, "Nomfich_" + id + ".dat");
            // CreateDirectory also returns a folder that already exists, so running again with the
            // same id reuses Run<id>.
            string timeSeriesFolder = Directory.CreateDirectory(Path.Combine(resultDirectory, "Run" + id)).FullName;
            using (var enterData = new EnterData(fileList, FileAccess.Write, true))
            {
                enterData.WriteLine("ROOT_SRT", timeSeriesFolder + Path.DirectorySeparatorChar);
                // Each module's DataKeyword, e.g. "RESERVOIR_DAT", is written with the data file
                // name that module has in the simulation; the cast throws for a module not of this
                // class.
                foreach (IModuleInSimulation moduleInSimulation in moduleInSimulations)
                    enterData.WriteLine(((HydraulicStructuresModule)moduleInSimulation.NumericalModule).DataKeyword, moduleInSimulation.DataFileName);
                enterData.Save();
            }
            // Overwriting is allowed, so a list left in the working folder by an earlier run is
            // replaced.
            File.Copy(fileList, Path.Combine(workingDirectory, ModelUtils.FileList), true);
        }

        public void SaveConfiguration(string configurationFile)
        {
            using (var enterData = new EnterData(configurationFile, FileAccess.Write, true))
            {
                // Only the executable path is saved.
                enterData.WriteLine("DEFAULT_EXE", DefaultExecutable);
                enterData.Save();
            }
        }

        public void LoadConfiguration(string configurationFile)
        {
            using (var enterData = new EnterData(configurationFile, FileAccess.Read, true))
            {
                // Seeded with the current path because GetData takes it by ref, which needs an
                // assigned variable.
                string executable = DefaultExecutable;
                enterData.GetData("DEFAULT_EXE", ref executable);
                DefaultExecutable = executable;
            }
        }
    }
}
