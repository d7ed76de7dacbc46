/*
 * Describes the land model's modules and prepares its input files. The constructor registers each
 * module with its file keywords. CreateDefaultSimulation writes timing defaults into the Model
 * file and then a sample header into every module file. CreateContinousSimulation instead copies
 * each file from a parent run and marks modules that have an initial state as continuing.
 * PrepareProjectExecution runs last: it writes a numbered file list naming each module's files,
 * with the parent's final files as initial states, and copies that list to the working directory.
 */
using CalviNor.Models.Base;
using CalviNor.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace CalviNor.Models.MohidLand.NumericalModel
{
    /// <summary>
    /// Describes the land (basin) model to the studio, builds default and continued input files, and
    /// writes the file list the simulator reads at start.
    /// </summary>
    public class MohidLandModel : INumericalModel
    {
        /// <summary>
        /// Filled once in the constructor; Modules and DefaultModules both read this same list.
        /// </summary>
        private IList<INumericalModule> modules;
        private IModelEngine modelEngine;

        public string Name { get { return "Mohid Land"; } }
        public string DefaultExecutable { get; set; }
        public bool AllowNestedModels { get { return false; } }
        public bool AllowContinuousSimulations { get { return true; } }
        public IModelEngine ModelEngine { get { return modelEngine; } }
        /// <summary>No icon: the callers skip a null one.</summary>
        public Image Icon { get { return null; } }
        public IList<INumericalModule> Modules { get { return modules; } }
        public long PluginLicenseKey { get { return 0L; } }

        public IList<INumericalModule> DefaultModules
        {
            get
            {
                string[] names = { "Model", "Atmosphere", "Geometry", "Basin", "Drainage Network", "RunOff", "Porous Media" };
                // Names must match exactly, so "Basin Geometry" is left out, and the result is
                // sorted by name rather than by registration: Atmosphere, Basin, Drainage Network,
                // Geometry, Model, Porous Media, RunOff. A new list is built on every read.
                return Modules.Where(m => names.Contains(m.Name)).OrderBy(m => m.Name).ToList();
            }
        }

        public MohidLandModel()
        {
            DefaultExecutable = "";
            modelEngine = new MohidLandEngine(DefaultExecutable);
            // In the order the studio lists them (SolutionHandler.processMohidLandFiles).
            modules = new List<INumericalModule>();
            // Other methods here compare module names as literal strings ("Model", and the
            // DefaultModules list), so renaming a module changes those lookups; its keywords
            // become the entry names in the file list written by PrepareProjectExecution.
            modules.Add(new MohidLandModule("Model", "IN_MODEL"));
            modules.Add(new MohidLandModule("Atmosphere", "SURF_DAT", "SURF_HDF"));
            modules.Add(new MohidLandModule("Geometry", "DOMAIN"));
            modules.Add(new MohidLandModule("Basin Geometry", "BASIN_GEOMETRY"));
            modules.Add(new MohidLandModule("Basin", "BASIN_DATA", "BASIN_HDF", "BASIN_INI", "BASIN_FIN"));
            modules.Add(new MohidLandModule("Drainage Network", "DRAINAGE_NETWORK", "DRAINAGE_NETWORK_HDF", "DRAINAGE_NETWORK_INI", "DRAINAGE_NETWORK_FIN"));
            modules.Add(new MohidLandModule("RunOff", "RUNOFF_DATA", "RUNOFF_HDF", "RUNOFF_INI", "RUNOFF_FIN"));
            modules.Add(new MohidLandModule("Discharges", "DISCHARG"));
            modules.Add(new MohidLandModule("Porous Media", "POROUS_DATA", "POROUS_HDF", "POROUS_INI", "POROUS_FIN"));
            modules.Add(new MohidLandModule("WaterQuality", "WQDATA"));
            modules.Add(new MohidLandModule("CeQualW2", "CEQUALW2_DATA"));
            modules.Add(new MohidLandModule("BenthicCEQUALW2", "BENTHIC_CEQUALW2_DATA"));
            modules.Add(new MohidLandModule("Vegetation", "VEGETATION_DATA", "VEGETATION_HDF", "VEGETATION_INI", "VEGETATION_FIN"));
            modules.Add(new MohidLandModule("Benthos", "BENTHOS_DATA"));
        }

        public object GetObjectDefinitionFromModelSimulation(string file)
        {
            return null;
        }

        /// <summary>
        /// Writes the timing defaults into the Model file (one day from today, 60 s step), then every
        /// module file with the sample header.
        /// </summary>
        public void CreateDefaultSimulation(IList<IModuleInSimulation> moduleInSimulations)
        {
            // Single throws unless exactly one module is named "Model", so a list without it, or
            // with two, fails before any file is written.
            IModuleInSimulation model = moduleInSimulations.Single(m => m.NumericalModule.Name == "Model");
            // Timing is saved before the header pass, which keeps the Model file's text below the
            // header; START and END are both midnight, so a run created on day D covers day D to
            // D+1 with a fixed 60 s step.
            using (EnterData ed = new EnterData(model.DataFileName, FileAccess.Write, true))
            {
                ed.SetData("START", DateTimeManager.Instance.Now.Date);
                ed.SetData("END", DateTimeManager.Instance.Now.Date.AddDays(1.0));
                ed.SetData("DT", 60.0);
                ed.SetData("VARIABLEDT", false);
                ed.SetData("MAXDT", 3600.0);
                ed.SetData("GMTREFERENCE", 0.0);
                ed.SetData("DT_PREDICTION_INTERVAL", 60.0);
                ed.Save();
            }
            foreach (IModuleInSimulation mis in moduleInSimulations)
            {
                CreateDefaultModuleFile(mis.DataFileName, mis.NumericalModule.Name);
            }
        }

        /// <summary>
        /// Writes the sample header; the Model file keeps its content.
        /// </summary>
        internal static void CreateDefaultModuleFile(string path, string moduleName)
        {
            StringBuilder content = new StringBuilder("!Sample Data File\r\n");
            content.AppendLine("!MODULE: " + moduleName);
            content.AppendLine("!");
            // Only Model keeps its earlier text, appended after the header; every other module
            // file, or a Model file not yet on disk, ends up holding just the three header lines.
            if (moduleName == "Model" && File.Exists(path))
                content.AppendLine(File.ReadAllText(path));
            File.WriteAllText(path, content.ToString());
        }

        /// <summary>
        /// Copies each module file from the parent simulation: modules with an initial state are set
        /// CONTINUOUS, the Model file starts at the parent's END and lasts one day, the others stay as copied.
        /// </summary>
        public void CreateContinousSimulation(IList<IModuleInSimulation> modulesInParentSimulations, IList<IModuleInSimulation> moduleInSimulations)
        {
            foreach (IModuleInSimulation mis in moduleInSimulations)
            {
                // Modules are paired by name; one with no match in the parent is skipped and gets
                // no file here.
                IModuleInSimulation parent = modulesInParentSimulations.FirstOrDefault(m => m.NumericalModule.Name == mis.NumericalModule.Name);
                if (parent == null) continue;
                File.Copy(parent.DataFileName, mis.DataFileName, true);
                // Files of modules with no initial-state keyword, Model excepted, stay exactly as
                // copied.
                if (string.IsNullOrEmpty(((MohidLandModule)mis.NumericalModule).InitialKeyWord) && mis.NumericalModule.Name != "Model") continue;
                using (EnterData ed = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true))
                {
                    // PrepareProjectExecution later points this initial-state keyword at the
                    // parent's final file.
                    if (!string.IsNullOrEmpty(((MohidLandModule)mis.NumericalModule).InitialKeyWord))
                        ed.SetData("CONTINUOUS", true);
                    if (mis.NumericalModule.Name == "Model")
                    {
                        // The new run starts where the parent ended: a parent END at midnight of
                        // day D gives START D and END D+1, whatever the parent's length.
                        DateTime end = DateTime.Now.Date;
                        ed.GetData("END", ref end);
                        ed.SetData("START", end);
                        ed.SetData("END", end.AddDays(1.0));
                    }
                    ed.Save();
                }
            }
        }

        public void PrepareProjectExecution(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string workingDirectory, string resultDirectory, int id, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            // For id 3 this gives Nomfich_3.dat, the result folder Run3 and, when enabled,
            // DT_Log_3.log and CPU_Log_3.log in resultDirectory.
            string nomfich = Path.Combine(dataDirectory, "Nomfich_" + id + ".dat");
            using (EnterData ed = new EnterData(nomfich, FileAccess.Write, true))
            {
                ed.WriteLine("IN_BATIM", topologyFile);
                ed.WriteLine("ROOT", resultDirectory);
                string run = Path.Combine(resultDirectory, "Run" + id);
                // Written with a trailing backslash; the folder is created before the run, and
                // CreateDirectory does nothing if it already exists.
                ed.WriteLine("ROOT_SRT", run + "\\");
                Directory.CreateDirectory(run);
                if (logDT)
                    ed.WriteLine("DT_LOG", Path.Combine(resultDirectory, "DT_Log_" + id + ".log"));
                if (logCPU)
                    ed.WriteLine("OUTWATCH", Path.Combine(resultDirectory, "CPU_Log_" + id + ".log"));
                foreach (IModuleInSimulation mis in moduleInSimulations)
                {
                    MohidLandModule module = (MohidLandModule)mis.NumericalModule;
                    ed.WriteLine(module.DataKeyword, mis.DataFileName);
                    if (!string.IsNullOrEmpty(module.HDFKeyword))
                        ed.WriteLine(module.HDFKeyword, mis.HDFFileName.Substring(0, mis.HDFFileName.Length - 1));
                    if (!string.IsNullOrEmpty(module.FinalKeyWord))
                        ed.WriteLine(module.FinalKeyWord, mis.FinalFileName);
                    // A null parent list means a run that continues nothing, so no initial-state
                    // entries are written.
                    IModuleInSimulation parent = modulesInParentSimulations == null ? null : modulesInParentSimulations.FirstOrDefault(m => m.NumericalModule.Name == mis.NumericalModule.Name);
                    if (!string.IsNullOrEmpty(module.InitialKeyWord) && parent != null)
                        ed.WriteLine(module.InitialKeyWord, parent.FinalFileName);
                }
                ed.Save();
            }
            // The working-directory copy always has the fixed name and overwrites an earlier one;
            // the numbered file stays in dataDirectory.
            File.Copy(nomfich, Path.Combine(workingDirectory, "Nomfich.dat"), true);
        }

        public void SaveConfiguration(string configurationFile)
        {
            using (EnterData ed = new EnterData(configurationFile, FileAccess.Write, true))
            {
                ed.WriteLine("DEFAULT_EXE", DefaultExecutable);
                ed.Save();
            }
        }

        public void LoadConfiguration(string configurationFile)
        {
            using (EnterData ed = new EnterData(configurationFile, FileAccess.Read, true))
            {
                string exe = "";
                ed.GetData("DEFAULT_EXE", ref exe);
                DefaultExecutable = exe;
            }
        }
    }
}
