/*
 * Describes the river network model to the host: its fixed catalogue of modules, the engine that
 * runs it, and the data files each simulation needs. Modules are matched everywhere by their
 * display-name strings, so DefaultModules, CreateDefaultModuleFile and CreateContinousSimulation
 * all depend on those exact names. A new simulation gets a Model file with a one-day time window
 * plus generated module files. A continuous simulation copies its parent's files and moves that
 * window forward. Before a run, PrepareProjectExecution writes a keyword file listing every
 * module's files and copies it into the working directory as Nomfich.dat, and the default
 * executable is kept in a configuration file under DEFAULT_EXE.
 */
using CalviNor.Models.Base;
using CalviNor.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace CalviNor.Models.MohidRiver.NumericalModel
{
    public class MohidRiverModel : INumericalModel
    {
        /// <summary>
        /// Filled in the constructor with every module this model offers; the setter replaces the
        /// whole list.
        /// </summary>
        private IList<INumericalModule> modules;

        private IModelEngine modelEngine;

        public string Name
        {
            get
            {
                return "Mohid River Network";
            }
        }

        public string DefaultExecutable
        {
            get;
            set;
        }

        public bool AllowNestedModels
        {
            get
            {
                return false;
            }
        }

        public bool AllowContinuousSimulations
        {
            get
            {
                return true;
            }
        }

        public IModelEngine ModelEngine
        {
            get
            {
                return this.modelEngine;
            }
        }

        public Image Icon
        {
            get
            {
                return Resource1.MOHIDRiver24;
            }
        }

        public IList<INumericalModule> Modules
        {
            get
            {
                return this.modules;
            }
            set
            {
                this.modules = value;
            }
        }

        /// <summary>
        /// Picks Model, Drainage Network and Discharges from Modules and sorts them by name, giving
        /// Discharges, Drainage Network, Model. A new list is built on each read.
        /// </summary>
        public IList<INumericalModule> DefaultModules
        {
            get
            {
                return (from m in this.Modules
                        where (m.Name == "Model" || m.Name == "Drainage Network" || m.Name == "Discharges")
                        orderby
                            m.Name
                        select m).ToList<INumericalModule>();
            }
        }

        /// <summary>
        /// The constructor overload decides which file keywords a module writes. Drainage Network
        /// is the only one with HDF, initial and final keywords, and SedimentQuality has no data
        /// keyword.
        /// </summary>
        public MohidRiverModel()
        {
            this.modelEngine = new MohidRiverEngine(this.DefaultExecutable);
            this.modules = new List<INumericalModule>();
            this.modules.Add(new MohidRiverModule("Discharges", "DISCHARG"));
            this.modules.Add(new MohidRiverModule("Drainage Network", "DRAINAGE_NETWORK", "DRAINAGE_NETWORK_HDF", "DRAINAGE_NETWORK_INI", "DRAINAGE_NETWORK_FIN"));
            this.modules.Add(new MohidRiverModule("Model", "IN_MODEL"));
            this.modules.Add(new MohidRiverModule("WaterQuality", "WQDATA"));
            this.modules.Add(new MohidRiverModule("Benthos", "BENTHOS_DATA"));
            this.modules.Add(new MohidRiverModule("CeQualW2", "CEQUALW2_DATA"));
            this.modules.Add(new MohidRiverModule("BenthicCEQUALW2", "BENTHIC_CEQUALW2_DATA"));
            this.modules.Add(new MohidRiverModule("SedimentQuality"));
        }

        public object CreateLayerForSimulation(IList<IModuleInSimulation> modules, string simulationName)
        {
            throw new NotSupportedException();
        }

        public object GetObjectDefinitionFromModelSimulation(string file)
        {
            return null;
        }

        public void WriteObjectToFile(object obj)
        {
            throw new NotSupportedException();
        }

        public void CreateDefaultSimulation(IList<IModuleInSimulation> moduleInSimulations)
        {
            // Requires exactly one module named Model: SingleOrDefault throws for several, and a
            // missing one leaves a null whose DataFileName cannot be read.
            IModuleInSimulation moduleInSimulation = (from m in moduleInSimulations
                                                      where m.NumericalModule.Name == "Model"
                                                      select m).SingleOrDefault<IModuleInSimulation>();
            // The time keywords are saved before the loop below because CreateDefaultModuleFile
            // reads the Model file back as the body of the file it rewrites.
            using (EnterData enterData = new EnterData(moduleInSimulation.DataFileName, FileAccess.Write, true))
            {
                // START is the date part of DateTimeManager's current time and END is one day
                // later, so a new simulation covers a single day.
                enterData.SetData("START", DateTimeManager.Instance.Now.Date);
                enterData.SetData("END", DateTimeManager.Instance.Now.Date.AddDays(1.0));
                enterData.SetData("DT", 60.0);
                enterData.SetData("VARIABLEDT", false);
                enterData.SetData("MAXDT", 3600.0);
                enterData.SetData("GMTREFERENCE", 0.0);
                enterData.SetData("DT_PREDICTION_INTERVAL", 60.0);
                enterData.Save();
            }
            // Every module file is rewritten, including Model's, which gets the header and footer
            // wrapped around the keywords just saved.
            foreach (IModuleInSimulation current in moduleInSimulations)
            {
                MohidRiverModel.CreateDefaultModuleFile(current.DataFileName, current.NumericalModule.Name);
            }
        }

        /// <summary>
        /// Builds a commented file of header lines, a body chosen by module name, and footer lines,
        /// then overwrites path. Model keeps the existing contents of path as its body, Drainage
        /// Network and Discharges take embedded templates, and any other module gets an empty body.
        /// </summary>
        internal static void CreateDefaultModuleFile(string path, string moduleName)
        {
            // The first line carries its own CRLF because the constructor only seeds the text;
            // later lines use AppendLine.
            StringBuilder stringBuilder = new StringBuilder("!MOHID Studio Sample Data File\r\n");
            stringBuilder.AppendLine("!This file contains the most common options.");
            stringBuilder.AppendLine("!MODULE: " + moduleName);
            stringBuilder.AppendLine("!Please complete and comment/uncomment for your specific needs");
            stringBuilder.AppendLine("!");
            stringBuilder.AppendLine("!");
            stringBuilder.AppendLine("!");
            string text = "";
            if (moduleName == "Model")
            {
                if (File.Exists(path))
                {
                    text = File.ReadAllText(path);
                }
            }
            else
            {
                if (moduleName == "Drainage Network")
                {
                    text = Resource1.DrainageNetwork;
                }
                else
                {
                    if (moduleName == "Discharges")
                    {
                        text = Resource1.Discharges;
                    }
                }
            }
            stringBuilder.Append(text + "\r\n");
            stringBuilder.AppendLine("!");
            stringBuilder.AppendLine("!For more information about MOHID please visit MOHID's forum: http://www.mohid.com/forum/");
            stringBuilder.AppendLine("!Copyright (C) 2012. Example Hydro Consultants, http://www.hydro-consultants.example");
            stringBuilder.AppendLine("!");
            // WriteAllText replaces any existing file; for Model this happens after its old
            // contents were read above.
            File.WriteAllText(path, stringBuilder.ToString());
        }

        /// <summary>
        /// For each module that also exists in the parent, matched by name, the parent's data file
        /// is copied over this simulation's file. Modules without a parent match keep their files.
        /// </summary>
        public void CreateContinousSimulation(IList<IModuleInSimulation> modulesInParentSimulations, IList<IModuleInSimulation> moduleInSimulations)
        {
            foreach (IModuleInSimulation current in moduleInSimulations)
            {
                IModuleInSimulation moduleInSimulation = (from m in modulesInParentSimulations
                                                          where m.NumericalModule.Name == current.NumericalModule.Name
                                                          select m).SingleOrDefault<IModuleInSimulation>();
                if (moduleInSimulation != null)
                {
                    // Any failure while copying or editing one module is swallowed, and the loop
                    // moves on to the next module.
                    try
                    {
                        File.Copy(moduleInSimulation.DataFileName, current.DataFileName, true);
                        // Drainage Network's copy gets CONTINUOUS set to true; separately,
                        // WriteNomfichFile points its initial keyword at the parent's final file.
                        if (current.NumericalModule.Name == "Drainage Network")
                        {
                            using (EnterData enterData = new EnterData(current.DataFileName, FileAccess.ReadWrite, true))
                            {
                                enterData.SetData("CONTINUOUS", true);
                                enterData.Save();
                            }
                        }
                        if (current.NumericalModule.Name == "Model")
                        {
                            using (EnterData enterData2 = new EnterData(current.DataFileName, FileAccess.ReadWrite, true))
                            {
                                // The date is pre-set to today before the parent's END is read
                                // into it. The window then slides, so a parent ending on day D
                                // gives START D and END D + 1.
                                DateTime date = DateTime.Now.Date;
                                enterData2.GetData("END", ref date);
                                enterData2.SetData("START", date);
                                enterData2.SetData("END", date.AddDays(1.0));
                                enterData2.Save();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The keyword file is first written to the data directory as Nomfich_&lt;id&gt;.dat, then
        /// copied into the working directory as Nomfich.dat, replacing any earlier copy.
        /// </summary>
        public void PrepareProjectExecution(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string workingDirectory, string resultDirectory, int id, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            this.WriteNomfichFile(moduleInSimulations, dataDirectory, resultDirectory, id, topologyFile, logDT, logCPU, modulesInParentSimulations);
            File.Copy(Path.Combine(dataDirectory, "Nomfich_" + id + ".dat"), Path.Combine(workingDirectory, "Nomfich.dat"), true);
        }

        /// <summary>
        /// Writes one keyword line per path: ROOT and ROOT_SRT for results, the optional DT and CPU
        /// logs, then each module's data, HDF, final and initial files.
        /// </summary>
        private void WriteNomfichFile(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string resultDirectory, int ID, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            EnterData enterData = new EnterData(Path.Combine(dataDirectory, "Nomfich_" + ID + ".dat"), FileAccess.Write, true);
            enterData.WriteLine("ROOT", resultDirectory);
            // Example: ID 4 gives resultDirectory\Run4, written as ROOT_SRT with a trailing
            // backslash; the folder is created if it is missing.
            string text = Path.Combine(resultDirectory, "Run" + ID);
            enterData.WriteLine("ROOT_SRT", text + "\\");
            if (!Directory.Exists(text))
            {
                Directory.CreateDirectory(text);
            }
            if (logDT)
            {
                enterData.WriteLine("DT_LOG", Path.Combine(resultDirectory, "DT_Log_" + ID + ".log"));
            }
            if (logCPU)
            {
                enterData.WriteLine("OUTWATCH", Path.Combine(resultDirectory, "CPU_Log_" + ID + ".log"));
            }
            foreach (IModuleInSimulation moduleInSimulation in moduleInSimulations)
            {
                // Every module must be a MohidRiverModule, because the as cast yields null for
                // anything else and the keyword reads below would then fail.
                MohidRiverModule current = moduleInSimulation.NumericalModule as MohidRiverModule;

                enterData.WriteLine(current.DataKeyword, moduleInSimulation.DataFileName);
                if (!string.IsNullOrEmpty(current.HDFKeyword))
                {
                    // The HDF file name is written without its last character.
                    enterData.WriteLine(current.HDFKeyword, moduleInSimulation.HDFFileName.Substring(0, moduleInSimulation.HDFFileName.Length - 1));
                }
                if (!string.IsNullOrEmpty(current.FinalKeyWord))
                {
                    enterData.WriteLine(current.FinalKeyWord, moduleInSimulation.FinalFileName);
                }
                // The initial file is the final file of the parent's module with the same name, so
                // a continuous run starts where the parent ended. Without a parent list or a
                // match, the keyword is left out.
                if (!string.IsNullOrEmpty(current.InitialKeyWord) && modulesInParentSimulations != null)
                {
                    IModuleInSimulation moduleInSimulation2 = (from m in modulesInParentSimulations
                                                               where m.NumericalModule.Name == moduleInSimulation.NumericalModule.Name
                                                               select m).FirstOrDefault<IModuleInSimulation>();
                    if (moduleInSimulation2 != null)
                    {
                        enterData.WriteLine(current.InitialKeyWord, moduleInSimulation2.FinalFileName);
                    }
                }
            }
            enterData.Save();
        }

        /// <summary>
        /// Stores DefaultExecutable under DEFAULT_EXE; LoadConfiguration reads the same keyword
        /// back into the property.
        /// </summary>
        public void SaveConfiguration(string configurationFile)
        {
            using (EnterData enterData = new EnterData(configurationFile, FileAccess.Write, true))
            {
                enterData.WriteLine("DEFAULT_EXE", this.DefaultExecutable);
                enterData.Save();
            }
        }

        public void LoadConfiguration(string configurationFile)
        {
            using (EnterData enterData = new EnterData(configurationFile, FileAccess.Read, true))
            {
                string text = "";
                enterData.GetData("DEFAULT_EXE", ref text);
                this.DefaultExecutable = text;
            }
        }

        public long PluginLicenseKey
        {
            get
            {
                return 0L;
            }
        }
    }
}
