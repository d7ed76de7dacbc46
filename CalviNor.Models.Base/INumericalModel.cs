using System.Collections.Generic;
using System.Drawing;

namespace CalviNor.Models.Base
{
    /// <summary>
    /// A numerical model plug-in: its modules, its engine and the input files it writes for a simulation.
    /// </summary>
    public interface INumericalModel
    {
        string Name { get; }
        string DefaultExecutable { get; set; }
        bool AllowNestedModels { get; }
        bool AllowContinuousSimulations { get; }
        IModelEngine ModelEngine { get; }
        Image Icon { get; }
        IList<INumericalModule> Modules { get; }
        IList<INumericalModule> DefaultModules { get; }
        /// <summary>0 when the model needs no licence.</summary>
        long PluginLicenseKey { get; }

        object GetObjectDefinitionFromModelSimulation(string file);
        void CreateDefaultSimulation(IList<IModuleInSimulation> moduleInSimulations);
        void CreateContinousSimulation(IList<IModuleInSimulation> modulesInParentSimulations, IList<IModuleInSimulation> moduleInSimulations);
        /// <summary>Writes Nomfich_&lt;id&gt;.dat in the data directory and copies it to the working directory as Nomfich.dat.</summary>
        void PrepareProjectExecution(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string workingDirectory, string resultDirectory, int id, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations);
        void SaveConfiguration(string configurationFile);
        void LoadConfiguration(string configurationFile);
    }
}
