/*
 * Describes a water-model plugin and drives the files its simulations need. A catalogue of
 * modules, each with a name and the keywords it contributes, is built in the constructor.
 * CreateDefaultSimulation writes starter input files for a new simulation.
 * CreateContinousSimulation derives a follow-on simulation from a parent by copying the parent's
 * files, setting continuation flags and shifting the time window. PrepareProjectExecution writes a
 * keyword-to-path index file and copies it into the working directory. SaveConfiguration and
 * LoadConfiguration round-trip the default executable path through one keyword.
 */
using CalviNor.Models.Base;
using CalviNor.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;

namespace CalviNor.Models.MohidWater.NumericalModel
{
    public class MohidWaterModel : INumericalModel
    {
        /// <summary>
        /// Catalogue of every module this model knows. It is filled in the constructor and can be
        /// replaced through Modules.
        /// </summary>
        private IList<INumericalModule> modules;
        private IModelEngine modelEngine;
        private string _DefaultExecutable;

        public virtual long PluginLicenseKey { get { return 0; } }

        public virtual string Name { get { return "Mohid Water"; } }

        public virtual string DefaultExecutable { get { return _DefaultExecutable; } set { _DefaultExecutable = value; } }

        public virtual bool AllowNestedModels { get { return true; } }

        public virtual bool AllowContinuousSimulations { get { return true; } }

        public virtual IModelEngine ModelEngine { get { return modelEngine; } }

        public virtual Image Icon { get { return Resource1.MOHIDWater24; } }

        public virtual IList<INumericalModule> Modules { get { return modules; } set { modules = value; } }

        /// <summary>
        /// Builds a new list on each call from the current Modules, keeping only the nine listed
        /// names and sorting them by name. Names absent from Modules simply produce a shorter list.
        /// With the constructor's catalogue, all nine are present.
        /// </summary>
        public virtual IList<INumericalModule> DefaultModules { get { return this.Modules.Where(m => (m.Name == "Model" ||
                                                                                                      m.Name == "Atmosphere" ||
                                                                                                      m.Name == "InterfaceWaterAir" ||
                                                                                                      m.Name == "InterfaceSedimentWater" ||
                                                                                                      m.Name == "Hydrodynamic" ||
                                                                                                      m.Name == "Geometry" ||
                                                                                                      m.Name == "Turbulence" ||
                                                                                                      m.Name == "Tide" ||
                                                                                                      m.Name == "WaterProperties")).OrderBy(m => m.Name).ToList(); } }

        public MohidWaterModel()
        {
            // Set before the engine is created, so the engine is built with this empty value.
            this.DefaultExecutable = "";

            this.modelEngine = new MohidWaterEngine(this.DefaultExecutable);

            // Each entry pairs a module name with the file keywords it writes to the index file.
            // The strings after the name are those keywords, and a null marks a slot the module
            // does not use.
            modules = new List<INumericalModule>();
            modules.Add(new MohidWaterModule("Atmosphere", "SURF_DAT", "SURF_HDF"));
            modules.Add(new MohidWaterModule("Discharges", "DISCHARG"));
            modules.Add(new MohidWaterModule("Geometry", "DOMAIN"));
            modules.Add(new MohidWaterModule("Hydrodynamic", "IN_DAD3D", "OUT_DESF", "IN_CNDI", "OUT_FIN"));
            modules.Add(new MohidWaterModule("Model", "IN_MODEL"));
            modules.Add(new MohidWaterModule("InterfaceWaterAir", "AIRW_DAT", "AIRW_HDF", "AIRW_INI", "AIRW_FIN"));
            modules.Add(new MohidWaterModule("InterfaceSedimentWater", "BOT_DAT", "BOT_HDF", "BOT_INI", "BOT_FIN"));
            modules.Add(new MohidWaterModule("Turbulence", "IN_TURB", "TURB_HDF"));
            modules.Add(new MohidWaterModule("WaterProperties", "DISPQUAL", "EUL_HDF", "EUL_INI", "EUL_FIN"));
            modules.Add(new MohidWaterModule("Free Vertical Movement", "FREE_DAT"));
            modules.Add(new MohidWaterModule("Lagrangian", "PARTIC_DATA", "PARTIC_HDF", "PARTIC_INI", "PARTIC_FIN"));
            modules.Add(new MohidWaterModule("WaterQuality", "WQDATA"));
            modules.Add(new MohidWaterModule("CeQualW2", "CEQUALW2_DATA"));
            modules.Add(new MohidWaterModule("BenthicCEQUALW2", "BENTHIC_CEQUALW2_DATA"));
            modules.Add(new MohidWaterModule("Benthos", "BENTHOS_DATA"));
            modules.Add(new MohidWaterModule("MacroAlgae", "MACROALGAE_DATA"));
            modules.Add(new MohidWaterModule("Life", "LIFE_DATA"));
            modules.Add(new MohidWaterModule("SedimentProperties", "SED_DAT", "SED_HDF", "SED_INI", "SED_FIN"));
            modules.Add(new MohidWaterModule("SedimentGeometry", "SED_GEOM"));
            modules.Add(new MohidWaterModule("Consolidation", "CON_DAT", "CON_HDF", "CON_INI", "CON_FIN"));
            modules.Add(new MohidWaterModule("Assimilation", "ASSIMILA_DAT", "ASSIMILA_HDF"));
            modules.Add(new MohidWaterModule("HydrodynamicFile", "IN_HYDRO_FILE"));
            modules.Add(new MohidWaterModule("Waves", "WAVES_DAT", "WAVES_HDF"));
            modules.Add(new MohidWaterModule("Sand", "SAND_DATA", "SAND_OUT", "SAND_INI", "SAND_END"));
            modules.Add(new MohidWaterModule("SedimentQuality", null));
            modules.Add(new MohidWaterModule("GOTM", "TURB_GOTM", null, "TURB_INI", "TURB_FIN"));
            modules.Add(new MohidWaterModule("Tide", "IN_TIDES"));
            modules.Add(new MohidWaterModule("Sequential Assimilation", "SEQASSIM_DAT", "SEQASSIM_HDF"));
            modules.Add(new MohidWaterModule("BenthicEcology", "BENTHICECOLOGY_DATA"));
            modules.Add(new MohidWaterModule("SeagrassWaterInteraction", "SEAGRASSESLEAVES_DATA"));
            modules.Add(new MohidWaterModule("SeagrassSedimInteraction", "SEAGRASSESROOTS_DATA"));
            modules.Add(new MohidWaterModule("Bivalve", "BIV_DAT", "BIV_HDF", "BIV_INI", "BIV_FIN"));
            modules.Add(new MohidWaterModule("WWTPQ", "WWTPQ_Data"));
        }

        public object CreateLayerForSimulation(IList<IModuleInSimulation> modules, string simulationName)
        {
            throw new NotImplementedException();
        }

        public object GetObjectDefinitionFromModelSimulation(string file)
        {
             return null;
        }

        public void WriteObjectToFile(object obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Needs exactly one module named Model in the list. SingleOrDefault throws when two or
        /// more match, and none leaves modelMIS null for the using block.
        /// </summary>
        public void CreateDefaultSimulation(IList<IModuleInSimulation> moduleInSimulations)
        {
            IModuleInSimulation modelMIS = moduleInSimulations.Where(m => m.NumericalModule.Name == "Model").SingleOrDefault();

            // The Model file is written first with the timing keys. CreateDefaultModuleFile
            // then reads it back for "Model" and wraps it in the sample header and footer.
            // Swapping these steps would lose the timing keys.
            using (EnterData IN_MODEL = new EnterData(modelMIS.DataFileName, FileAccess.Write, true))
            {
                // START is midnight of the current date from DateTimeManager, and END is the next
                // midnight, so a default run covers one day.
                IN_MODEL.SetData("START", DateTimeManager.Instance.Now.Date);
                IN_MODEL.SetData("END", DateTimeManager.Instance.Now.Date.AddDays(1));
                IN_MODEL.SetData("DT", 60.0);
                IN_MODEL.SetData("VARIABLEDT", false);
                IN_MODEL.SetData("MAXDT", 3600.0);
                IN_MODEL.SetData("GMTREFERENCE", 0.0);
                IN_MODEL.SetData("DT_PREDICTION_INTERVAL", 60.0);

                IN_MODEL.Save();
            }

            // Every module file is rewritten, including Model's. Modules without a template in
            // CreateDefaultModuleFile get only the header and footer.
            foreach (IModuleInSimulation mis in moduleInSimulations)
            {
                CreateDefaultModuleFile(mis.DataFileName, mis.NumericalModule.Name);
            }
        }

        /// <summary>
        /// Assembles header lines, a module-specific body and footer lines, then overwrites the
        /// file at path. Model's body is the file's own current content, and several other names
        /// map to embedded templates. Any other name, such as Sand or Bivalve, gets an empty body.
        /// </summary>
        internal static void CreateDefaultModuleFile(string path, string moduleName)
        {
            StringBuilder content = new StringBuilder("!MOHID Studio Sample Data File\r\n");

            content.AppendLine("!This file contains the most common options.");
            content.AppendLine("!MODULE: " + moduleName);
            content.AppendLine("!Please complete and comment/uncomment for your specific needs");
            content.AppendLine("!");
            content.AppendLine("!");
            content.AppendLine("!");

            string moduleContent = "";

            if (moduleName == "Model")
            {
                // If the Model file does not exist yet, the body stays empty instead of failing.
                if (File.Exists(path))
                    moduleContent = File.ReadAllText(path);
            }
            else if (moduleName == "Hydrodynamic")
            {
                moduleContent = Resource1.Hydrodynamic;
            }
            else if (moduleName == "HydrodynamicFile")
            {
                moduleContent = Resource1.HydrodynamicFile;
            }
            else if (moduleName == "Atmosphere")
            {
                moduleContent = Resource1.Atmosphere;
            }
            else if (moduleName == "WaterProperties")
            {
                moduleContent = Resource1.WaterProperties;
            }
            else if (moduleName == "GOTM")
            {
                moduleContent = Resource1.GOTM;
            }
            else if (moduleName == "Discharges")
            {
                moduleContent = Resource1.Discharges;
            }
            else if (moduleName == "Geometry")
            {
                moduleContent = Resource1.Geometry;
            }
            else if (moduleName == "Assimilation")
            {
                moduleContent = Resource1.Assimilation;
            }
            else if (moduleName == "InterfaceSedimentWater")
            {
                moduleContent = Resource1.InterfaceSedimentWater;
            }
            else if (moduleName == "InterfaceWaterAir")
            {
                moduleContent = Resource1.InterfaceWaterAir;
            }
            else if (moduleName == "Lagrangian")
            {
                moduleContent = Resource1.Lagrangian;
            }
            else if (moduleName == "Tide")
            {
                moduleContent = Resource1.Tide;
            }
            else if (moduleName == "Turbulence")
            {
                moduleContent = Resource1.Turbulence;
            }
            else if (moduleName == "WaterQuality")
            {
                moduleContent = Resource1.WaterQuality;
            }

            // Adds a line break after the body so the footer starts on its own line even when the
            // body has no trailing newline.
            content.Append(moduleContent + "\r\n");

            content.AppendLine("!");
            content.AppendLine("!For more information about MOHID please visit MOHID's forum: http://www.mohid.example/forum/");
            content.AppendLine("!Copyright (C) 2012. Coastal Modelling Labs, http://www.coastalmodellinglabs.example");
            content.AppendLine("!");
            
            // WriteAllText replaces any existing content at path.
            File.WriteAllText(path, content.ToString());
        }

        /// <summary>
        /// For each child module with a same-named module in the parent list, copies the parent's
        /// file over the child's and then edits it so the run continues from the parent. Child
        /// modules without a parent match are left untouched.
        /// </summary>
        public void CreateContinousSimulation(IList<IModuleInSimulation> modulesInParentSimulations, IList<IModuleInSimulation> moduleInSimulations)
        {
            // Turbulence is only marked continuous when GOTM is also in the child simulation, so
            // this first pass finds that before the main loop.
            bool isGOTM = false;

            foreach (var mis in moduleInSimulations)
            {
                if (mis.NumericalModule.Name == "GOTM")
                {
                    isGOTM = true;
                    break;
                }
            }

            foreach (IModuleInSimulation mis in moduleInSimulations)
            {
                // SingleOrDefault here is outside the try block, so a parent list with two modules
                // of the same name throws out of the method.
                IModuleInSimulation parentMIS = modulesInParentSimulations.Where(m => m.NumericalModule.Name == mis.NumericalModule.Name).SingleOrDefault();

                if(parentMIS != null)
                {
                    try
                    {
                        // Overwrites the child's file, so any earlier child edits are replaced by
                        // the parent's settings before the flags below are set.
                        File.Copy(parentMIS.DataFileName, mis.DataFileName, true);

                        if (mis.NumericalModule.Name == "Hydrodynamic")
                        {
                            EnterData IN_DAD3D = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true);
                            IN_DAD3D.SetData("CONTINUOUS", true);
                            IN_DAD3D.Save();
                        }
                        if (mis.NumericalModule.Name == "Turbulence")
                        {
                            if (isGOTM)
                            {
                                EnterData IN_TURB = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true);
                                IN_TURB.SetData("CONTINUOUS", true);
                                IN_TURB.Save();
                            }
                        }
                        if (mis.NumericalModule.Name == "WaterProperties")
                        {
                            EnterData DISPQUAL = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true);
                            // Repeats while ExtractBlock reports another property block, setting
                            // OLD in each one so every property continues from stored values.
                            while (DISPQUAL.ExtractBlock("<beginproperty>", "<endproperty>"))
                            {
                                DISPQUAL.SetData("OLD", true);
                            }
                            DISPQUAL.Save();
                        }
                        if (mis.NumericalModule.Name == "Lagrangian")
                        {
                            EnterData PARTIC = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true);
                            // Same pattern as the property loop, applied to each origin block in
                            // the particle file.
                            while (PARTIC.ExtractBlock("<BeginOrigin>", "<EndOrigin>"))
                            {
                                PARTIC.SetData("OLD", true);
                            }
                            PARTIC.Save();
                        }
                        if (mis.NumericalModule.Name == "Model")
                        {
                            using (EnterData IN_MODEL = new EnterData(mis.DataFileName, FileAccess.ReadWrite, true))
                            {
                                // Starts at today's date and is passed by reference so GetData can
                                // replace it with the END copied from the parent.
                                DateTime END = DateTime.Now.Date;

                                IN_MODEL.GetData("END", ref END);

                                // Shifts the window forward. A parent ending at midnight of day D
                                // gives the child START at D and END at D plus one day.
                                IN_MODEL.SetData("START", END);
                                IN_MODEL.SetData("END", END.AddDays(1.0));

                                IN_MODEL.Save();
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
        /// The index must be written before the copy, because the copy reads the id-specific file
        /// just created. For example, id 3 writes Nomfich_3.dat in dataDirectory, which is then
        /// copied over Nomfich.dat in workingDirectory.
        /// </summary>
        public void PrepareProjectExecution(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string workingDirectory, 
                                            string resultDirectory, int id, string topologyFile, bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            WriteNomfichFile(moduleInSimulations, dataDirectory, resultDirectory, id, topologyFile, logDT, logCPU, modulesInParentSimulations);
            File.Copy(Path.Combine(dataDirectory, "Nomfich_" + id + ".dat"), Path.Combine(workingDirectory, "Nomfich.dat"), true);
        }

        /// <summary>
        /// Writes one keyword and path pair per line. The first pairs are run-wide paths, followed
        /// by each module's data, HDF, final and initial file keywords.
        /// </summary>
        private void WriteNomfichFile(IList<IModuleInSimulation> moduleInSimulations, string dataDirectory, string resultDirectory, int ID, string topologyFile,
                                      bool logDT, bool logCPU, IList<IModuleInSimulation> modulesInParentSimulations)
        {
            EnterData nomfich = new EnterData(Path.Combine(dataDirectory, "Nomfich_" + ID + ".dat"), FileAccess.Write, true);
            nomfich.WriteLine("IN_BATIM", topologyFile);
            nomfich.WriteLine("ROOT", resultDirectory);
            // Per-run result folder, for example Run3 under resultDirectory for ID 3. It is
            // written with a trailing backslash and created if missing.
            String d = Path.Combine(resultDirectory, "Run" + ID);
            nomfich.WriteLine("ROOT_SRT", d + "\\");
            if (!Directory.Exists(d)) Directory.CreateDirectory(d);

            if (logDT)
                nomfich.WriteLine("DT_LOG", Path.Combine(resultDirectory, "DT_Log_" + ID + ".log"));

            if (logCPU)
                nomfich.WriteLine("OUTWATCH", Path.Combine(resultDirectory, "CPU_Log_" + ID + ".log"));

            foreach (IModuleInSimulation mis in moduleInSimulations)
            {
                // The as cast yields null for modules of any other type, so the catalogue must
                // hold MohidWaterModule instances.
                MohidWaterModule mwm = mis.NumericalModule as MohidWaterModule;

                nomfich.WriteLine(mwm.DataKeyword, mis.DataFileName);

                if (!String.IsNullOrEmpty(mwm.HDFKeyword))
                    nomfich.WriteLine(mwm.HDFKeyword, mis.HDFFileName.Substring(0, mis.HDFFileName.Length - 1));

                if (!String.IsNullOrEmpty(mwm.FinalKeyWord))
                    nomfich.WriteLine(mwm.FinalKeyWord, mis.FinalFileName);

                // A module's initial file is its parent's final file, which chains a continuous
                // run to the state its parent ended with. Nothing is written when there is no
                // parent list or no same-named parent module.
                if (!String.IsNullOrEmpty(mwm.InitialKeyWord))
                {
                    if (modulesInParentSimulations != null)
                    {
                        // FirstOrDefault here takes the first match when the parent list has
                        // duplicates, unlike the SingleOrDefault lookup in
                        // CreateContinousSimulation.
                        IModuleInSimulation parentMis = modulesInParentSimulations.Where(m => m.NumericalModule.Name == mis.NumericalModule.Name).FirstOrDefault();

                        if (parentMis != null)
                        {
                            nomfich.WriteLine(mwm.InitialKeyWord, parentMis.FinalFileName);
                        }
                    }
                }
            }

            // Save must come before Dispose so the lines reach the file that
            // PrepareProjectExecution copies next.
            nomfich.Save();
            nomfich.Dispose();
        }

        /// <summary>
        /// Stores only DEFAULT_EXE, the one key LoadConfiguration reads back.
        /// </summary>
        public void SaveConfiguration(string configurationFile)
        {
            using (EnterData ed = new EnterData(configurationFile, FileAccess.Write, true))
            {
                ed.WriteLine("DEFAULT_EXE", this.DefaultExecutable);
                ed.Save();
            }
        }

        public void LoadConfiguration(string configurationFile)
        {
            using (EnterData ed = new EnterData(configurationFile, FileAccess.Read, true))
            {
                // Starts empty and is filled through the ref argument by GetData, then assigned to
                // DefaultExecutable.
                string exe = "";
                ed.GetData("DEFAULT_EXE", ref exe);
                this.DefaultExecutable = exe;
            }
        }

    }
}
