/*
 * Manages MOHID Studio solutions, projects and simulations. It creates and saves them through an
 * ISessionScope and StudioDAL, builds project folders, inserts module data files, prepares runs,
 * writes a batch file that runs them, and deletes simulations together with their files. It
 * exports a solution as a zip holding a key/value .dat description plus one zip per root project
 * folder, and it imports that format as well as older MOHID GUI data files. Model and module
 * lookups go through the static InstalledModels list, so LoadInstalledModels must fill it before
 * GetModelByName or any method that depends on it can find a model. Result queries read boom and
 * particle positions from simulation output and return them as WKT text.
 */
namespace MOHID.Studio.Business
{
    using CalviNor.Generic.UI.Controls;
    using CalviNor.Models.Base;
    using CalviNor.Shared.Business;
    using CalviNor.Shared.Domain;
    using CalviNor.Studio.API;
    using CalviNor.Utils;
    using Common.Logging;
    using GeoAPI.Geometries;
    using ICSharpCode.SharpZipLib.Zip;
    using MOHID.Studio.Configuration;
    using MOHID.Studio.DAL;
    using MOHID.Studio.Domain;
    using NetTopologySuite.Geometries;
    using NetTopologySuite.IO;
    using PT.FrameworkIntegration.DAL;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Module = MOHID.Studio.Domain.Module;

    /// <summary>
    /// Holds no instance state; the only shared state is the InstalledModels list and the
    /// explorerAPI field, both static.
    /// </summary>
    public static class SolutionHandler
    {
        #region Fields

        /// <summary>
        /// Process-wide registry of model plugins. LoadInstalledModels appends to it, and
        /// GetModelByName searches it by exact Name. A model missing here makes every lookup by its
        /// name return null.
        /// </summary>
        public static IList<INumericalModel> InstalledModels = new List<INumericalModel>();

        /// <summary>
        /// Backing field for ExplorerAPI; within this class only the property reads or writes it.
        /// </summary>
        private static IExplorerWindowAPI explorerAPI;

        #endregion Fields

        #region Properties

        public static int InstalledModelsCount
        {
            get
            {
                return InstalledModels.Count;
            }
        }

        public static int InstalledMohidModelsCount
        {
            get
            {
                // Counts the installed models whose lowercased Name contains "mohid". "Mohid
                // Water" and "MOHID Land" both count; a name without that substring in any casing
                // does not.
                return InstalledModels.Where(x => x.Name.ToLower().Contains("mohid")).Count();
            }
        }

        public static IExplorerWindowAPI ExplorerAPI
        {
            get => explorerAPI;
            set => explorerAPI = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Generates a new solution name, unique to the solutions created
        /// </summary>
        /// <param name="scope">ASession endpoint</param>
        /// <param name="solutionName">The new solution name</param>
        /// <returns>The generated new solution name</returns>
        public static string GenerateNewSolutionName(ISessionScope scope, string solutionName)
        {
            // Loads every stored solution to collect its name, then passes the requested name and
            // that list to UniqueNameGenerator, which decides the returned name.
            var studioDAL = new StudioDAL(scope);
            IList<string> allSolutionNames = new List<string>();
            foreach (Solution sl in studioDAL.Solution.GetAll())
            {
                allSolutionNames.Add(sl.SolutionName);
            }

            return UniqueNameGenerator.GenerateUniqueName(solutionName, allSolutionNames);
        }

        /// <summary>
        /// Create a new Sollution and save it to DB
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="SolutionName"></param>
        /// <returns></returns>
        public static Solution CreateNewSolution(ISessionScope scope, string SolutionName)
        {
            // The solution is saved in the given scope at once, so whether it persists depends on
            // that scope's later commit or rollback. ImportMohidGuiProject's public wrapper rolls
            // back on any exception.
            var solution = new Solution(SolutionName);
            scope.Save(solution);
            return solution;
        }

        /// <summary>
        /// Create default Directory structure for a new project, if its not created
        /// </summary>
        /// <param name="p"></param>
        public static void CreateProjectDirectories(Project p)
        {
            // Each folder is created only when it is missing, so the call can be repeated on an
            // existing project. Directory.CreateDirectory also creates any missing parent folders.
            // The import methods set RootDirectory before calling this.
            if (!Directory.Exists(p.DataDirectory)) Directory.CreateDirectory(p.DataDirectory);
            if (!Directory.Exists(p.ExeDirectory)) Directory.CreateDirectory(p.ExeDirectory);
            if (!Directory.Exists(p.ResDirectory)) Directory.CreateDirectory(p.ResDirectory);
            if (!Directory.Exists(p.GeneralDataDirectory)) Directory.CreateDirectory(p.GeneralDataDirectory);
            if (!Directory.Exists(p.BoundaryConditionsConditionsDirectory)) Directory.CreateDirectory(p.BoundaryConditionsConditionsDirectory);
            if (!Directory.Exists(p.InitialConditionsDirectory)) Directory.CreateDirectory(p.InitialConditionsDirectory);
            if (!Directory.Exists(p.DigitalTerrainDirectory)) Directory.CreateDirectory(p.DigitalTerrainDirectory);
        }

        /// <summary>
        /// Inserts a project into the solution and saves the solution
        /// </summary>
        /// <param name="scope">ASession endpoint</param>
        /// <param name="s">Solution to receive the project</param>
        /// <param name="p">Project to use</param>
        public static void InsertProjectIntoSolution(ISessionScope scope, Solution s, Project p)
        {
            // Adds the project to the in-memory collection and then saves the solution; no
            // separate save of p is made here.
            s.Projects.Add(p);
            scope.SaveOrUpdate(s);
        }

        /// <summary>
        /// Creates a new simulation in the project, optionally continuing a previous simulation
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="p"></param>
        /// <param name="previousSimulation"></param>
        /// <returns></returns>
        public static Simulation CreateSimulation_v2(ISessionScope scope, Project p, Simulation previousSimulation)
        {
            // The id comes from p.NextSimID. The model is resolved from the installed plugins by
            // name, so a model that is not loaded yields null, and model.DefaultModules or the
            // later model calls throw NullReferenceException.
            var newSimulation = new Simulation(p.NextSimID) { Project = p };
            var model = GetModelByName(p.NumericalModelName);

            IList<INumericalModule> modulesList;
            // A fresh simulation takes the model's default module set. A continuation first
            // reattaches previousSimulation to this scope, then maps each of its module names back
            // to the plugin's INumericalModule, so the new simulation keeps the same module list.
            if (previousSimulation == null)
            {
                //New Simulation ->Default modules of the Model
                modulesList = model.DefaultModules;
            }
            else
            {
                // Already solved simulation

                scope.Reconnect(previousSimulation);

                // Continuous run,... the same modules as the before
                modulesList = new List<INumericalModule>();
                foreach (ModuleInSimulation moduleInSimulation in previousSimulation.Modules)
                {
                    modulesList.Add(GetModuleByName(model, moduleInSimulation.ModuleName));
                }
            }
            // Modules are inserted before the simulation is added and before the model hooks run.
            // That way CreateModulesInSimulationList below sees them, and each module already has
            // a data file, created by default where none existed.
            foreach (INumericalModule module in modulesList)
            {
                InsertModuleIntoSimulation(newSimulation, module);
            }
            p.AddSimulation(newSimulation);

            // New simulations get the model's default configuration. Continuations are linked both
            // ways, through the parent's ChildSimulations and the child's PreviousSimulation, and
            // the model receives the previous and then the new module list. Apart from Reconnect,
            // nothing here writes through scope; the caller saves.
            if (previousSimulation == null)
            {
                model.CreateDefaultSimulation(CreateModulesInSimulationList(newSimulation));
            }
            else
            {
                previousSimulation.ChildSimulations.Add(newSimulation);
                newSimulation.PreviousSimulation = previousSimulation;
                model.CreateContinousSimulation(CreateModulesInSimulationList(previousSimulation), CreateModulesInSimulationList(newSimulation));
            }

            return newSimulation;
        }

        /// <summary>
        /// Create a IModuleInSimulation list.
        /// This list is used to compare two modules configuration
        /// </summary>
        /// <param name="simulation"></param>
        public static IList<IModuleInSimulation> CreateModulesInSimulationList(Simulation simulation)
        {
            // Wraps each ModuleInSimulation in a ModuleInSimulationView paired with the project's
            // installed model. A null simulation gives null rather than an empty list;
            // PrepareProjectExecution passes that null on as the previous-simulation list when
            // there is no PreviousSimulation.
            if (simulation != null)
            {
                var model = GetModelByName(simulation.Project.NumericalModelName);
                IList<IModuleInSimulation> mdList = new List<IModuleInSimulation>();

                foreach (ModuleInSimulation m in simulation.Modules)
                {
                    mdList.Add(new ModuleInSimulationView(model, m));
                }
                return mdList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Instert a INumericalModule into Simulation
        /// </summary>
        /// <param name="s"></param>
        /// <param name="m"></param>
        public static ModuleInSimulation InsertModuleIntoSimulation(Simulation s, INumericalModule m)
        {
            // ModuleName and Simulation are set, and the entry is added to s.Modules, before
            // DataFileName is read. An existing file at that path is left untouched; otherwise the
            // module writes its default file there. CopyBaseSimulation and the import methods
            // overwrite this file afterwards.
            var moduleInSim = new ModuleInSimulation();
            moduleInSim.ModuleName = m.Name;
            moduleInSim.Simulation = s;
            s.Modules.Add(moduleInSim);
            // Only copy the datafile if its not already there
            if (!File.Exists(moduleInSim.DataFileName))
                m.CreateDefaultFile(moduleInSim.ModuleName, moduleInSim.DataFileName);
            return moduleInSim;
        }

        /// <summary>
        /// Removes a module from a simulation
        /// </summary>
        /// <param name="moduleInSimulation">Module to be removed</param>
        public static void RemoveModuleFromSimulation(ModuleInSimulation moduleInSimulation)
        {
            // Only detaches the entry from its simulation's Modules collection. Its data and
            // result files stay on disk, and nothing is saved here.
            moduleInSimulation.Simulation.Modules.Remove(moduleInSimulation);
        }

        /// <summary>
        /// Delete given simulation
        /// </summary>
        /// <param name="sim">Simulation to be deleted</param>
        /// <param name="deleteFiles">Delete simulation files</param>
        public static void DeleteSimulation(Simulation sim, bool deleteFiles)
        {
            // Opens its own session scope rather than taking the caller's. Files are deleted
            // before the database links are cut, because deleteSimulationFiles walks
            // ChildSimulations, which deleteSimulation empties.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                var studioDAL = new StudioDAL(scope);
                // Reloads Simulation to current session. Without this, simulation is never deleted
                sim = studioDAL.Simulation.GetByID(sim.ID);
                if (deleteFiles) deleteSimulationFiles(sim);

                // The whole continuation chain is detached first. Only sim itself is passed to
                // scope.Delete; the project is then saved so its shortened Simulations collection
                // is stored.
                deleteSimulation(sim);
                scope.Delete(sim);

                scope.SaveOrUpdate(sim.Project);
            }
        }

        /// <summary>
        /// Delete the given simulation on database
        /// </summary>
        /// <param name="sim"></param>
        private static void deleteSimulation(Simulation sim)
        {
            // Since there is inheritance, I need to delete every child simulation first,... then I can delete the simulation
            while (sim.ChildSimulations.Count > 0)
            {
                // Index 0 is read again on each pass because the recursive call removes that child
                // from this list through its PreviousSimulation link; a foreach would see the
                // collection change. The loop ends only when the list drops to zero, so it relies
                // on every child's PreviousSimulation being this sim.
                deleteSimulation(sim.ChildSimulations[0]);
            }

            // Removes sim from its project and from its parent's ChildSimulations. This removal is
            // what shortens the parent's list in the caller's while loop.
            sim.Project.Simulations.Remove(sim);
            if (sim.PreviousSimulation != null)
                sim.PreviousSimulation.ChildSimulations.Remove(sim);
        }

        /// <summary>
        /// Delete files from the given simulation
        /// </summary>
        /// <param name="sim"></param>
        private static void deleteSimulationFiles(Simulation sim)
        {
            // Recurses into the children first, so a whole continuation chain loses its files,
            // from the deepest runs upward through the tree.
            foreach (Simulation childSim in sim.ChildSimulations)
            {
                deleteSimulationFiles(childSim);
            }

            foreach (ModuleInSimulation moduleInSim in sim.Modules)
            {
                // Delete data from DataDirectory
                if (File.Exists(moduleInSim.DataFileName))
                {
                    try
                    {
                        // Any exception from the delete is swallowed, so a locked or read-only
                        // file stays on disk and the loop moves on to the next file. The same
                        // applies to the final and HDF result files below.
                        File.Delete(moduleInSim.DataFileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Delete data from Results Directory - Final
                if (File.Exists(moduleInSim.FinalFileName))
                {
                    try
                    {
                        File.Delete(moduleInSim.FinalFileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Delete data from Results Directory - HDF
                if (File.Exists(moduleInSim.HDFFileName))
                {
                    try
                    {
                        File.Delete(moduleInSim.HDFFileName);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            //Delete Boundary Conditions
            if (Directory.Exists(Path.Combine(sim.Project.BoundaryConditionsConditionsDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString()))))
            {
                // Per-simulation input folders are named Simulation_ plus the SimulationID, for
                // example Simulation_7 under the boundary conditions folder. They are removed
                // recursively, and unlike the file deletes above, an exception here propagates up
                // to DeleteSimulation.
                Directory.Delete(Path.Combine(sim.Project.BoundaryConditionsConditionsDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString())), true);
            }
            //Delete DigitalTerrain
            if (Directory.Exists(Path.Combine(sim.Project.DigitalTerrainDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString()))))
            {
                Directory.Delete(Path.Combine(sim.Project.DigitalTerrainDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString())), true);
            }

            //Delete InitialConditions
            if (Directory.Exists(Path.Combine(sim.Project.InitialConditionsDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString()))))
            {
                Directory.Delete(Path.Combine(sim.Project.InitialConditionsDirectory, string.Format("Simulation_{0}", sim.SimulationID.ToString())), true);
            }
        }

        /// <summary>
        /// Copy all data from a RunToCopy to a new run
        /// </summary>
        /// <param name="baseSimulation">Run to copy</param>
        /// <retruns>The new created run</retruns>
        public static Simulation CopyBaseSimulation(ISessionScope scope, Simulation baseSimulation)
        {
            // The copy gets a fresh id from the project's NextSimID. Each base module name is
            // resolved with Single, which throws if the installed model lacks that name or holds
            // it twice. InsertModuleIntoSimulation then creates a default data file for each
            // module.
            var newSimulation = new Simulation(baseSimulation.Project.NextSimID)
            {
                Project = baseSimulation.Project
            };

            var model = GetModelByName(baseSimulation.Project.NumericalModelName);

            foreach (var moduleInSim in baseSimulation.Modules)
            {
                var module = model.Modules.Single(x => x.Name == moduleInSim.ModuleName);
                InsertModuleIntoSimulation(newSimulation, module);
            }

            baseSimulation.Project.AddSimulation(newSimulation);

            // Matching by ModuleName pairs each source with its copy. Overwrite=true replaces the
            // default file just created, and File.Copy throws if a base data file is missing.
            // Nothing is saved here.
            foreach (var source in baseSimulation.Modules)
            {
                var dest = newSimulation.Modules.Single(x => x.ModuleName == source.ModuleName);

                File.Copy(source.DataFileName, dest.DataFileName, true);
            }

            return newSimulation;
        }

        public static void DepolyStudio()
        {
        }

        /// <summary>
        /// Logs the start and the end of the studio update check
        /// </summary>
        public static void CheckStudioUpdate()
        {
            // Writes a start entry and a finish entry at debug level and does nothing else.
            ILog log = LogManager.GetLogger(typeof(SolutionHandler));
            log.Debug("Check Studio Update: StartDate");
            log.Debug("Check Studio Update: Finish");
        }

        /// <summary>
        /// Call every module to create/copy its files to Solution Directory so that Mohid can run them
        /// </summary>
        public static void PrepareProjectExecution(ISessionScope scope, Simulation simulation, bool logDT, bool logCPU)
        {
            // The model is looked up by the project's model name; a model that is not installed
            // gives null, and the call below throws.
            var model = GetModelByName(simulation.Project.NumericalModelName);

            // Do not use simulation.Modules. Mociroe can not be serializable an list inside a task action interface.
            // For this reason, I will create the CreateModulesInSimulationList
            string demFile = simulation.UseSpecificDtm ? simulation.SpecificDtmFile : simulation.Project.DTMFile;

            // The DTM is the simulation's own file when UseSpecificDtm is set, else the project's
            // DTMFile. Both module lists are rebuilt as IModuleInSimulation views; the previous
            // list is null when the simulation has no PreviousSimulation.
            model.PrepareProjectExecution(CreateModulesInSimulationList(simulation), simulation.Project.DataDirectory,
                simulation.Project.ExeDirectory, simulation.Project.ResDirectory, simulation.SimulationID, demFile,
                logDT, logCPU, CreateModulesInSimulationList(simulation.PreviousSimulation));
        }

        /// <summary>
        /// Remove the project from the solution
        /// </summary>
        /// <param name="scope">ASession endpoint</param>
        /// <param name="project">The project to remove</param>
        public static void RemoveProjectFromSolution(ISessionScope scope, Project project, Solution solution)
        {
            // The parent link is cleared so a detached project is no longer anyone's sub-project.
            // Membership is removed on both sides, solution.Projects and project.Solutions, and
            // both objects are saved.
            if (project.FatherProject != null)
            {
                project.FatherProject = null;
            }
            solution.Projects.Remove(project);
            project.Solutions.Remove(solution);

            scope.SaveOrUpdate(project);
            scope.SaveOrUpdate(solution);
        }

        /// <summary>
        /// Create a batch file to run the whole project
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="simulationsToExecute">Simulations to execute</param>
        /// <param name="logDT">Log Model ellapsed time to datafile</param>
        public static void CreateExecutionBatchFile(string fileName, Dictionary<Project, IList<Simulation>> simulationsToExecute, bool logDT, bool logCPU)
        {
            // count ends up as the Count of the last pair enumerated. The loop below uses it as
            // the number of rows and reads pair.Value[i] from every project, so each list needs at
            // least that many simulations or the index throws. Example: two projects with three
            // simulations each give three rows, each running simulation i of both projects.
            int count = 0;

            foreach (KeyValuePair<Project, IList<Simulation>> pair in simulationsToExecute)
            {
                count = pair.Value.Count;
            }

            // Opens the batch file for writing and starts it with REM lines that carry the
            // generation time.
            EnterData batchFile = new EnterData(fileName, FileAccess.Write, true);
            batchFile.WriteLine("REM");
            batchFile.WriteLine("REM Batch file generated by MOHID Studio at: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            batchFile.WriteLine("REM");

            // I need to keep the start directory in a string. The Quotation mark cannot be set as value of a string :)
            string exe = null;
            // A one-character string holding the double quote, used to wrap each path so folder
            // names with spaces survive the command prompt.
            string quotation = '\x0022'.ToString();

            // iterate simulations
            for (int i = 0; i < count; i++)
            {
                string exeSolutionPath = "";
                // A fresh session scope is opened for each row, and the simulation and project are
                // reloaded by ID inside it so their relations can be read there.
                using (ISessionScope scope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    var studioDAL = new StudioDAL(scope);

                    // create tree.dat file
                    EnterData treeFile = null;

                    foreach (KeyValuePair<Project, IList<Simulation>> pair in simulationsToExecute)
                    {
                        Simulation s = pair.Value[i];

                        s = studioDAL.Simulation.GetByID(s.ID);
                        Project project = pair.Key;
                        project = studioDAL.Project.GetByID(project.ID);
                        INumericalModel model = GetModelByName(project.NumericalModelName);
                        string demFile = s.UseSpecificDtm ? s.SpecificDtmFile : s.Project.DTMFile;

                        // Writes each module's run files into the project folders for simulation
                        // s, with the same arguments as PrepareProjectExecution. The batch line
                        // below then copies Nomfich_<id>.dat from the data folder to Nomfich.dat
                        // in the exe folder, for example Nomfich_4.dat for SimulationID 4.
                        model.PrepareProjectExecution(CreateModulesInSimulationList(s), project.DataDirectory,
                            project.ExeDirectory, project.ResDirectory, s.SimulationID, demFile,
                            logDT, logCPU, CreateModulesInSimulationList(s.PreviousSimulation));

                        // Copy data file to Executable
                        batchFile.WriteLine("COPY " + quotation + Path.Combine(s.Project.DataDirectory, "Nomfich_" + s.SimulationID + ".dat") + quotation + " " + quotation + Path.Combine(s.Project.ExeDirectory, "Nomfich.dat") + quotation);

                        // Only create tree.dat in First Projects
                        if (project.FatherProject == null)
                        {
                            // Only a root project opens Tree.dat and fixes the executable and
                            // working folder for this row; sub-projects then append to the same
                            // file. The dictionary must therefore yield the root before its
                            // sub-projects, or treeFile is still null and WriteLine throws.
                            treeFile = new EnterData(Path.Combine(pair.Key.ExeDirectory, "Tree.dat"), FileAccess.Write, true);
                            treeFile.WriteLine("MOHID Model and Submodel Configuration File");
                            treeFile.WriteLine("File generated by MOHID Studio");
                            // The project's own Executable is used when UseSpecificExecutable is
                            // set; otherwise the model's DefaultExecutable is used, which
                            // LoadInstalledModels sets from configuration.
                            if (project.UseSpecificExecutable)
                                exe = project.Executable;
                            else
                                exe = model.DefaultExecutable;
                            exeSolutionPath = s.Project.ExeDirectory;
                        }

                        // One '+' per NestedLevel marks depth in Tree.dat. A root at level 0
                        // writes its exe folder bare; a level-2 sub-project writes "++" followed
                        // by its exe folder.
                        string indentString = "";
                        for (int j = 1; j <= project.NestedLevel; j++)
                            indentString += "+";

                        treeFile.WriteLine(indentString + project.ExeDirectory);
                    }
                    // Tree.dat is saved once per row, so each row's tree is complete before the
                    // batch commands that run that row.
                    treeFile.Save();
                }
                // The first two characters of the exe folder, such as "D:", switch the prompt to
                // that drive, because CD alone does not change drive. This expects a drive-letter
                // path; when no root project was seen the string is empty and Substring throws.
                batchFile.WriteLine(exeSolutionPath.Substring(0, 2));
                batchFile.WriteLine("CD " + quotation + exeSolutionPath + quotation);

                // Do not user the quation. It crashes prompt
                batchFile.WriteLine(quotation + exe + quotation);
            }

            // PAUSE keeps the console open after the last run so its output can be read.
            batchFile.WriteLine("PAUSE");
            batchFile.Save();
            batchFile.Dispose();
        }

        /// <summary>
        /// Import a mohidgui project and save it in a new solution
        /// </summary>
        /// <param name="mohidGuiProjectFile">mohiddata.dat file to be importered</param>
        /// <param name="targetDirectory">Solution directory where set the project/sub-projects</param>
        /// <param name="solutionName">Solution Name generated by import mohidgui method</param>
        /// <returns>Warning message error generated by the importation</returns>
        public static string ImportMohidGuiProject(string mohidGuiProjectFile, string targetDirectory, out string solutionName)
        {
            // Public entry point. It runs the import in a new scope; on any exception it rolls
            // back without closing the scope, sets solutionName to "Unknown" and returns a failure
            // message instead of throwing. The exception detail is not logged.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                try
                {
                    return ImportMohidGuiProject(scope, mohidGuiProjectFile, targetDirectory, out solutionName);
                }
                catch (Exception)
                {
                    scope.RollbackWithoutClose();
                    solutionName = "Unknown";
                    return "Import Failed!\n";
                }
            }
        }

        /// <summary>
        /// Reads a MOHID GUI data file. PROJECT_NAME becomes a new solution, each
        /// &lt;BeginSimulation&gt; block becomes a Studio project, and each &lt;BeginRun&gt; block
        /// inside it becomes a simulation of that project. Files named in the old layout are
        /// resolved against the folder of the data file and copied into new project folders under
        /// targetDirectory.
        /// </summary>
        private static string ImportMohidGuiProject(ISessionScope scope, string mohidGuiProjectFile, string targetDirectory, out string solutionName)
        {
            var studioDAL = new StudioDAL(scope);

            // This is needed to apply modules datafile path inside projects
            string oldProjectRootDirectory = Path.GetDirectoryName(mohidGuiProjectFile);

            using (EnterData ed = new EnterData(mohidGuiProjectFile, FileAccess.Read, true))
            {
                // Create new Solution
                solutionName = "";
                ed.GetData("PROJECT_NAME", ref solutionName);

                // With local Project_name solution, verify if a solution with the same name already exists, in this case, change the name, generating a new one
                // This will never happen with other projects imports

                var solutions = studioDAL.Solution.GetAll();
                // Each pass compares the candidate with every stored solution name and, on a
                // match, moves to originalName_i, where i is the pass number. Passes repeat until
                // one finds no match. Example: with "Bay" and "Bay_1" stored, pass 1 gives Bay_1,
                // pass 2 gives Bay_2, and pass 3 finds nothing, so Bay_2 is used.
                bool haveToReName = true;
                int i = 0;
                string originalName = solutionName;
                while (haveToReName)
                {
                    haveToReName = false;
                    i++;
                    foreach (var sl in solutions)
                    {
                        if (sl.SolutionName == solutionName)
                        {
                            haveToReName = true;
                            solutionName = originalName + '_' + i.ToString();
                        }
                    }
                }

                // Saved immediately. An early return below leaves it in the scope, and an
                // exception makes the public wrapper roll it back.
                Solution so = CreateNewSolution(scope, solutionName);

                if (!Directory.Exists(targetDirectory)) Directory.CreateDirectory(targetDirectory);

                // Maps each GUI SIMULATION_ID to its name so a later block's FATHER_ID can find
                // the parent project by name. Add throws if an id repeats.
                var projectIDDict = new Dictionary<int, string>();
                while (ed.ExtractBlock("<BeginSimulation>", "<EndSimulation>"))
                {
                    var project = new Project();

                    //------------
                    // Save Project In dictionary
                    string name = "";
                    ed.GetData("SIMULATION_NAME", ref name);
                    project.Name = name;

                    int id = 0;
                    ed.GetData("SIMULATION_ID", ref id);
                    projectIDDict.Add(id, name);

                    // --------------
                    // Directories - No Mohid Water, MDS DATA, Does not need DEM ...

                    ed.GetData("SIMULATION_DIR", ref name);

                    // The new root is targetDirectory combined with SIMULATION_DIR, and its
                    // folders are created at once. defaultExeDir and defaultDataDir point into the
                    // old layout; for example, old root C:\old with SIMULATION_DIR Bay gives
                    // C:\old\Bay\exe.
                    project.RootDirectory = Path.Combine(targetDirectory, name);
                    CreateProjectDirectories(project);

                    string defaultExeDir = Path.Combine(oldProjectRootDirectory, name + @"\exe");
                    string defaultDataDir = Path.Combine(oldProjectRootDirectory, name + @"\data");

                    // DEM
                    string dem;
                    ed.GetData("BATHYMETRY", ref name);
                    // An empty BATHYMETRY gives no DTM. A relative path is taken relative to the
                    // old exe folder, and an absolute one is used as is.
                    if (string.IsNullOrEmpty(name))
                    {
                        dem = "";
                    }
                    else
                    {
                        if (Path.IsPathRooted(name))
                            dem = name;
                        else
                            dem = Path.Combine(defaultExeDir, name);
                    }

                    if (File.Exists(dem))
                    {
                        // The DTM is copied only when it exists, and DTMFile then points at the
                        // copy in DigitalTerrainDirectory. This File.Copy does not overwrite, so a
                        // file already there with that name throws.
                        File.Copy(dem, Path.Combine(project.DigitalTerrainDirectory, Path.GetFileName(dem)));
                        project.DTMFile = Path.Combine(project.DigitalTerrainDirectory, Path.GetFileName(dem));
                    }

                    // Tidal
                    string tidalDat;
                    {
                        // Resolved the same way as the bathymetry. The tidal file is not stored on
                        // the project; it is copied into a Tide module of each Mohid Water run
                        // further down, if the file exists.
                        name = "";
                        ed.GetData("TIDAL_FILE", ref name);
                        if (string.IsNullOrEmpty(name))
                        {
                            tidalDat = name;
                        }
                        else
                        {
                            if (Path.IsPathRooted(name))
                                tidalDat = name;
                            else
                                tidalDat = Path.Combine(defaultExeDir, name);
                        }
                    }

                    // Import tidal data Not possible... in previous models tidal could be a data file or a ep2dhz

                    // ----------------------
                    // Model
                    {
                        // SIMULATION_TYPE 0, 1 and 3 select the Water, Land and River Network
                        // models, fetched or created in the database by name. Any other value
                        // returns a message at once, leaving earlier projects and the saved
                        // solution as they are in the scope.
                        int type = 0;
                        ed.GetData("SIMULATION_TYPE", ref type);

                        if (type == 0)
                            project.Model = GetNumericalModelFromDB("Mohid Water");
                        else if (type == 1)
                            project.Model = GetNumericalModelFromDB("Mohid Land");
                        else if (type == 3)
                            project.Model = GetNumericalModelFromDB("Mohid River Network");
                        else
                            return "Unsupported MOHID Domain";
                    }

                    // ----------------------
                    // GENERIC ASSOCIATION
                    int fatherID = 0;
                    // FATHER_ID 0 marks a top-level project. Otherwise the id is mapped to the
                    // parent's name, which throws if that id was not seen earlier, and the parent
                    // is found among the solution's projects with Single, which also throws if
                    // several share the name. Sub-projects are inserted into the solution too,
                    // carrying FatherProject.
                    ed.GetData("FATHER_ID", ref fatherID);

                    if (fatherID == 0) InsertProjectIntoSolution(scope, so, project);
                    else
                    {
                        string oldName = projectIDDict[fatherID];
                        Project fatherProject = (from ps in so.Projects where ps.Name == oldName select ps).Single();

                        project.FatherProject = fatherProject;
                        InsertProjectIntoSolution(scope, so, project);
                    }

                    // Create Runs
                    while (ed.ExtractBlock("<BeginRun>", "<EndRun>"))
                    {
                        // Each run becomes a Simulation with RUN_ID as its id. FATHER_RUN_ID links
                        // it to an earlier run of the same project; SingleOrDefault leaves
                        // PreviousSimulation null when no run has that id.
                        var previousRunID = 0;

                        int runID = 0;
                        ed.GetData("RUN_ID", ref runID);
                        var sim = new Simulation(runID);

                        ed.GetData("RUN_NAME", ref name);
                        sim.Name = name;

                        ed.GetData("FATHER_RUN_ID", ref previousRunID);
                        sim.PreviousSimulation = (from s in project.Simulations where s.SimulationID == previousRunID select s).SingleOrDefault();

                        //-------------
                        // Check type of model = read Mohid Water files
                        project.AddSimulation(sim);
                        // Modules and data files are read from the run block by a model-specific
                        // reader. Only Mohid Water runs also get a Tide module, when the tidal
                        // file exists, with that file copied over the module's default data file.
                        // Other model names import no modules.
                        if (project.NumericalModelName == "Mohid Water")
                        {
                            processMohidWaterFiles(studioDAL, ed, sim, oldProjectRootDirectory);

                            // Copy Tide
                            if (File.Exists(tidalDat))
                            {
                                var tideModule = InsertModuleIntoSimulation(sim, GetModuleByName(GetModelByName("Mohid Water"), "Tide"));
                                File.Copy(tidalDat, tideModule.DataFileName, true);
                            }
                        }
                        else
                        {
                            if (project.NumericalModelName == "Mohid Land")
                                processMohidLandFiles(studioDAL, ed, sim, oldProjectRootDirectory);
                            else if (project.NumericalModelName == "Mohid River Network")
                                processMohidRiverFiles(studioDAL, ed, sim, oldProjectRootDirectory);
                        }
                    }
                }
                // The solution is saved once all projects and runs have been read; the returned
                // text reminds the user that paths inside the copied files still point at the old
                // layout.
                scope.SaveOrUpdate(so);
            }

            return "Import of " + solutionName + " completed\n\rPlease check paths inside the data files!";
        }

        /// <summary>
        /// Processs a mohid water file from a datafile based on Text Structure
        /// </summary>
        /// <param name="studioDAL">Studio Database</param>
        /// <param name="ed">EnterData file, in the correct position to extract</param>
        /// <param name="newSim">Calculated data file</param>
        /// <param name="oldSolutionRootDir">Directory where project is located</param>
        private static void processMohidWaterFiles(IStudioDAL studioDAL, EnterData ed, Simulation newSim, string oldSolutionRootDir)
        {
            // The list must follow the order of module entries in the GUI run block, since the
            // reader walks entries by position and takes modules[moduleIndex] for each. Inserting
            // or reordering a name shifts every later module. A name missing from the installed
            // model adds null, and an entry with flag 1 at that position makes the insert throw.
            var model = GetModelByName("Mohid Water");

            // The modues must in the same order they apear in mohid studio
            var modules = new List<INumericalModule>();
            modules.Add(GetModuleByName(model, "Model"));
            modules.Add(GetModuleByName(model, "Atmosphere"));
            modules.Add(GetModuleByName(model, "Geometry"));
            modules.Add(GetModuleByName(model, "InterfaceWaterAir"));
            modules.Add(GetModuleByName(model, "InterfaceSedimentWater"));
            modules.Add(GetModuleByName(model, "Hydrodynamic"));
            modules.Add(GetModuleByName(model, "Turbulence"));
            modules.Add(GetModuleByName(model, "WaterProperties"));
            modules.Add(GetModuleByName(model, "Free Vertical Movement"));
            modules.Add(GetModuleByName(model, "Lagrangian"));
            modules.Add(GetModuleByName(model, "Discharges"));
            modules.Add(GetModuleByName(model, "WaterQuality"));
            modules.Add(GetModuleByName(model, "CeQualW2"));
            modules.Add(GetModuleByName(model, "BenthicCEQUALW2"));
            modules.Add(GetModuleByName(model, "Benthos"));
            modules.Add(GetModuleByName(model, "MacroAlgae"));
            modules.Add(GetModuleByName(model, "Life"));
            modules.Add(GetModuleByName(model, "SedimentProperties"));
            modules.Add(GetModuleByName(model, "SedimentGeometry"));
            modules.Add(GetModuleByName(model, "Consolidation"));
            modules.Add(GetModuleByName(model, "Assimilation"));
            modules.Add(GetModuleByName(model, "HydrodynamicFile"));
            modules.Add(GetModuleByName(model, "GOTM"));
            modules.Add(GetModuleByName(model, "Waves"));
            modules.Add(GetModuleByName(model, "Sand"));
            modules.Add(GetModuleByName(model, "SedimentQuality"));
            modules.Add(GetModuleByName(model, "Sequential Assimilation"));

            // input
            // line         -   modeule select
            // firstLine    -   Has first line, descr, S:0
            // secoundLine  -   yes to use, no to not

            // 1- Read Til "<EndDescription>"
            {
                var readingLimits = ed.GetReadingLimits();

                int startLineReading = 0;
                int moduleIndex = 0;
                // Read all lines reading 1 by 1 line, skiping line 0 - header
                for (int i = 1, auxLine = readingLimits.StartLine; auxLine <= readingLimits.EndLine; auxLine += i)
                {
                    string currentLine;
                    if (i == 1) // First Line to be readed
                    {
                        currentLine = ed.GetFullLine(auxLine);
                        if (currentLine == "<EndDescription>")
                        {
                            i = 4; auxLine -= 3;
                        }

                        continue;
                    }

                    // Each later step covers one 4-line entry: its flag line, then its file line.
                    // Positions 5 and 10 consume a step without touching the list, because only
                    // the default branch advances moduleIndex. So position 6 reads modules[5]
                    // (Hydrodynamic) and position 11 reads modules[9] (Lagrangian).
                    switch (startLineReading)
                    {
                        case 5:
                        case 10:
                            break;

                        default:
                            // --> Get Next Module
                            var currentModule = modules[moduleIndex];

                            // Read line
                            currentLine = ed.GetFullLine(auxLine);

                            //use data
                            int use = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf(':') + 1));
                            // The flag is the integer after the first ':' on the entry line, and
                            // Convert.ToInt32 throws on non-numeric text, aborting the import.
                            // Flag 1 inserts the module and copies the file named after ':' on the
                            // next line, relative to the old root, over its default data file.
                            // When that file is missing, the text "New Data File" is written
                            // instead.
                            if (use == 1)
                            {
                                // Insert Module
                                var addeModule = InsertModuleIntoSimulation(newSim, currentModule);

                                // Copy file
                                currentLine = ed.GetFullLine(auxLine + 1);

                                string fileNameWithDir = Path.Combine(oldSolutionRootDir, currentLine.Substring(currentLine.IndexOf(':') + 1).Trim());
                                if (File.Exists(fileNameWithDir))
                                    File.Copy(fileNameWithDir, addeModule.DataFileName, true);
                                else
                                    File.WriteAllText(addeModule.DataFileName, "New Data File");
                            }
                            // moduleIndex advances whether or not the module was used. More
                            // entries than the list's 27 modules make the indexer throw.
                            moduleIndex++;
                            break;
                    }
                    startLineReading++;
                }
            }
        }

        /// <summary>
        /// Processs a mohid land file from a datafile based on Text Structure
        /// </summary>
        /// <param name="studioDAL">Studio Database</param>
        /// <param name="ed">EnterData file, in the correct position to extract</param>
        /// <param name="newSim">Calculated data file</param>
        /// <param name="oldSolutionRootDir">Directory where project is located</param>
        private static void processMohidLandFiles(IStudioDAL studioDAL, EnterData ed, Simulation newSim, string oldSolutionRootDir)
        {
            // Same reader as processMohidWaterFiles, with a 14-entry Mohid Land list.
            var model = GetModelByName("Mohid Land");

            // The modues must in the same order they apear in mohid studio
            var modules = new List<INumericalModule>();
            modules.Add(GetModuleByName(model, "Model"));
            modules.Add(GetModuleByName(model, "Atmosphere"));
            modules.Add(GetModuleByName(model, "Geometry"));
            modules.Add(GetModuleByName(model, "Basin Geometry"));
            modules.Add(GetModuleByName(model, "Basin"));
            modules.Add(GetModuleByName(model, "Drainage Network"));
            modules.Add(GetModuleByName(model, "RunOff"));
            modules.Add(GetModuleByName(model, "Discharges"));
            modules.Add(GetModuleByName(model, "Porous Media"));
            modules.Add(GetModuleByName(model, "WaterQuality"));
            modules.Add(GetModuleByName(model, "CeQualW2"));
            modules.Add(GetModuleByName(model, "BenthicCEQUALW2"));
            modules.Add(GetModuleByName(model, "Vegetation"));
            modules.Add(GetModuleByName(model, "Benthos"));

            {
                // Same stepping: one line at a time to <EndDescription>, then 4 lines per entry
                // starting on the line after it.
                var readingLimits = ed.GetReadingLimits();

                int startLineReading = 0;
                int moduleIndex = 0;
                // Read all lines reading 1 by 1 line, skiping line 0 - header
                for (int i = 1, auxLine = readingLimits.StartLine; auxLine <= readingLimits.EndLine; auxLine += i)
                {
                    string currentLine;
                    if (i == 1) // First Line to be readed
                    {
                        currentLine = ed.GetFullLine(auxLine);
                        if (currentLine == "<EndDescription>")
                        {
                            i = 4; auxLine -= 3;
                        }
                        continue;
                    }

                    switch (startLineReading)
                    {
                        // Only position 12 consumes a step without a module, so positions 0 to 11
                        // map to modules[0] to modules[11], and position 13 reads modules[12]
                        // (Vegetation).
                        case 12:
                            break;

                        default:
                            {
                                // --> Get Next Module
                                var currentModule = modules[moduleIndex];

                                // Read line
                                currentLine = ed.GetFullLine(auxLine);

                                //use data
                                int use = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf(':') + 1));
                                // Flag 1 adds the module and copies its file from the old root, or
                                // writes "New Data File" when that file is missing; any other flag
                                // skips the module but still advances moduleIndex.
                                if (use == 1)
                                {
                                    // Insert Module
                                    var addeModule = InsertModuleIntoSimulation(newSim, currentModule);

                                    // Copy file
                                    currentLine = ed.GetFullLine(auxLine + 1);

                                    string fileNameWithDir = Path.Combine(oldSolutionRootDir, currentLine.Substring(currentLine.IndexOf(':') + 1).Trim());
                                    if (File.Exists(fileNameWithDir))
                                        File.Copy(fileNameWithDir, addeModule.DataFileName, true);
                                    else
                                        File.WriteAllText(addeModule.DataFileName, "New Data File");
                                }
                            }
                            moduleIndex++;
                            break;
                    }
                    startLineReading++;
                }
            }
        }

        /// <summary>
        /// Processs a mohid river file from a datafile based on Text Structure
        /// </summary>
        /// <param name="studioDAL">Studio Database</param>
        /// <param name="ed">EnterData file, in the correct position to extract</param>
        /// <param name="newSim">Calculated data file</param>
        /// <param name="oldSolutionRootDir">Directory where project is located</param>
        private static void processMohidRiverFiles(IStudioDAL studioDAL, EnterData ed, Simulation newSim, string oldSolutionRootDir)
        {
            // Same reader again, with an 8-entry Mohid River Network list.
            var model = GetModelByName("Mohid River Network");

            // The modues must in the same order they apear in mohid studio
            var modules = new List<INumericalModule>();
            modules.Add(GetModuleByName(model, "Model"));
            modules.Add(GetModuleByName(model, "Drainage Network"));
            modules.Add(GetModuleByName(model, "Atmosphere"));
            modules.Add(GetModuleByName(model, "Discharges"));
            modules.Add(GetModuleByName(model, "WaterQuality"));
            modules.Add(GetModuleByName(model, "Benthos"));
            modules.Add(GetModuleByName(model, "BenthicCEQUALW2"));
            modules.Add(GetModuleByName(model, "CeQualW2"));

            {
                // Same stepping as the other readers: single lines up to <EndDescription>, then
                // one 4-line entry per step.
                var readingLimits = ed.GetReadingLimits();

                int startLineReading = 0;
                int moduleIndex = 0;
                // Read all lines reading 1 by 1 line, skiping line 0 - header
                for (int i = 1, auxLine = readingLimits.StartLine; auxLine <= readingLimits.EndLine; auxLine += i)
                {
                    string currentLine;
                    if (i == 1) // First Line to be readed
                    {
                        currentLine = ed.GetFullLine(auxLine);
                        if (currentLine == "<EndDescription>")
                        {
                            i = 4; auxLine -= 3;
                        }
                        continue;
                    }

                    switch (startLineReading)
                    {
                        // Only position 6 consumes a step without a module, so position 7 reads
                        // modules[6] (BenthicCEQUALW2) and position 8 reads modules[7] (CeQualW2).
                        case 6:
                            break;

                        default:
                            {
                                // --> Get Next Module
                                var currentModule = modules[moduleIndex];

                                // Read line
                                currentLine = ed.GetFullLine(auxLine);

                                //use data
                                int use = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf(':') + 1));
                                // Flag 1 inserts the module and copies its old data file, or
                                // writes the placeholder text when the file is missing; any other
                                // value only advances moduleIndex.
                                if (use == 1)
                                {
                                    // Insert Module
                                    var addeModule = InsertModuleIntoSimulation(newSim, currentModule);

                                    // Copy file
                                    currentLine = ed.GetFullLine(auxLine + 1);

                                    string fileNameWithDir = Path.Combine(oldSolutionRootDir, currentLine.Substring(currentLine.IndexOf(':') + 1).Trim());
                                    if (File.Exists(fileNameWithDir))
                                        File.Copy(fileNameWithDir, addeModule.DataFileName, true);
                                    else
                                        File.WriteAllText(addeModule.DataFileName, "New Data File");
                                }
                            }
                            moduleIndex++;
                            break;
                    }
                    startLineReading++;
                }
            }
        }

        /// <summary>
        /// Export a solution to a zip file
        /// </summary>
        /// <param name="solution">Solution to be exported</param>
        /// <param name="fileName">Path to write exported zip file</param>
        /// <param name="zipIncludeResFiles"></param>
        /// <returns>Returns the string array of errors and warnings</returns>
        public static string ExportSolution(Solution solution, string fileName, bool zipIncludeResFiles)
        {
            // Builds the package in a fresh temp folder: a .dat description, one zip per root
            // project folder, then a single zip of the temp folder written to fileName. Any
            // exception is logged and returned as text; an empty string means success. The temp
            // folder is deleted only on success.
            List<string> projectRootDirectoriesList = new List<string>();

            try
            {
                // I need to add the File name, since in the end I have a function that delete all files inside temp folder
                string outputFolder = Path.Combine(ConfigurationBase.ApplicationTempFolder, @"temp" + DateTime.Now.Ticks.ToString());
                // The temp folder is named "temp" plus the current tick count. The .dat takes the
                // zip's file name with ".zip" replaced, so C:\out\Bay.zip yields Bay.dat inside
                // it.
                Directory.CreateDirectory(outputFolder);
                var ed = new EnterData(Path.Combine(outputFolder, Path.GetFileName(fileName)).Replace(".zip", ".dat"), FileAccess.Write, true);
                ed.WriteLine("VERSION", 1);
                ed.WriteLine("NAME", solution.SolutionName);

                // Only root projects are written here; writeProjectToFile recurses into their
                // children. Only root RootDirectory folders are zipped, so sub-project files are
                // packed only if they sit inside a root folder.
                foreach (Project project in solution.Projects)
                {
                    if (project.FatherProject == null)
                    {
                        writeProjectToFile(ed, project, null);
                        projectRootDirectoriesList.Add(project.RootDirectory);
                    }
                }
                ed.Save();

                FastZip zip = new FastZip();

                // An empty filter keeps everything. Otherwise "-res$" is passed as FastZip's
                // directory filter, where a leading minus excludes matching directories, those
                // whose path ends in "res".
                string filterString = zipIncludeResFiles ? "" : @"-res$";

                for (int i = 0; i < projectRootDirectoriesList.Count; i++)
                {
                    string path = projectRootDirectoriesList[i];
                    string name = Path.GetFileName(path) + ".zip";

                    // Each root folder becomes <folder name>.zip in the temp folder, recursive and
                    // keeping empty directories. ImportSolution later extracts each one under the
                    // target folder by that same name.
                    zip.CreateEmptyDirectories = true;
                    zip.CreateZip(Path.Combine(outputFolder, name), path, true, "", filterString);
                }

                // The outer zip holds the .dat and the per-project zips. It is written to
                // fileName, and the temp folder is then removed.
                zip.CreateZip(fileName, outputFolder, true, "");

                // Clean tmp directory
                Directory.Delete(outputFolder, true);
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(typeof(SolutionHandler));
                log.Error("Failing export or zipping", ex);
                return ex.ToString();
            }
            return "";
        }

        /// <summary>
        /// Recursively updates children projects
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="p"></param>
        private static void writeProjectToFile(EnterData ed, Project p, Project PreviousProject)
        {
            // Writes a project block with id, name, model name, root folder, next simulation id
            // and DTM file, and its simulations inside the block. After <EndProject>, each child
            // project follows as its own block, so parents always come before children;
            // ImportSolution relies on this order to find an already imported father.
            ed.WriteLine("<BeginProject>");

            ed.WriteLine("PROJECT_ID", p.ProjectID);
            ed.WriteLine("NAME", p.Name);
            ed.WriteLine("MODEL_NAME", p.NumericalModelName);
            ed.WriteLine("ROOT_DIRECTORY", p.RootDirectory);
            ed.WriteLine("NEXT_SIM_ID", p.NextSimID);
            ed.WriteLine("DTM_FILE", p.DTMFile);

            // FATHER_PROJECT_ID is -1 for the top call and for projects without a parent;
            // ImportSolution treats any value not above 0 as a root.
            if ((PreviousProject == null) || (p.FatherProject == null))
                ed.WriteLine("FATHER_PROJECT_ID", -1);
            else
                ed.WriteLine("FATHER_PROJECT_ID", p.FatherProject.ProjectID);

            // Only simulations without a PreviousSimulation start a chain here.
            // writeSimulationToFile writes their continuations recursively, so each simulation
            // reachable from a chain start is written once, after its parent.
            foreach (Simulation sim in p.Simulations)
            {
                if (sim.PreviousSimulation == null)
                    writeSimulationToFile(ed, sim, null);
            }
            ed.WriteLine("<EndProject>");

            foreach (Project child in p.ChildProjects)
            {
                writeProjectToFile(ed, child, p);
            }
        }

        /// <summary>
        /// Recursively update child simulations
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="sim"></param>
        private static void writeSimulationToFile(EnterData ed, Simulation sim, Simulation PreviousSimulation)
        {
            // Writes a simulation block with its settings and module names. SPECIFIC_DTM and
            // TEMPLATE_SIMULATION are written only when set, and SIMULATION_PREVIOUS_ID is -1 for
            // a chain start.
            ed.WriteLine("<BeginSimulation>");

            ed.WriteLine("SIMULATION_ID", sim.SimulationID);
            ed.WriteLine("NAME", sim.Name);
            ed.WriteLine("DESCRIPTION", sim.Description);
            ed.WriteLine("USE_SPECIFIC_DTM", sim.UseSpecificDtm);
            if (sim.UseSpecificDtm)
                ed.WriteLine("SPECIFIC_DTM", sim.SpecificDtmFile);
            if (sim.IsTemplateSimulation)
                ed.WriteLine("TEMPLATE_SIMULATION", sim.IsTemplateSimulation);

            ed.WriteLine("SIMULATION_PREVIOUS_ID", PreviousSimulation == null ? -1 : PreviousSimulation.SimulationID);

            foreach (ModuleInSimulation mod in sim.Modules)
            {
                writeModuleToFile(ed, mod);
            }
            ed.WriteLine("<EndSimulation>");

            // Children follow after <EndSimulation> and pass their own PreviousSimulation as the
            // parent, so their SIMULATION_PREVIOUS_ID is this simulation's id.
            foreach (Simulation child in sim.ChildSimulations)
            {
                writeSimulationToFile(ed, child, child.PreviousSimulation);
            }
        }

        private static void writeModuleToFile(EnterData ed, ModuleInSimulation mod)
        {
            // Only the module name is stored; the module data files travel inside the project
            // zips.
            ed.WriteLine("<BeginModule>");
            ed.WriteLine("MODULE_NAME", mod.ModuleName);
            ed.WriteLine("<EndModule>");
        }

        /// <summary>
        /// Import Studio solution from a package file
        /// </summary>
        /// <param name="packageNameFile">Package file to import</param>
        /// <param name="targetDirectory">Directory whehre to receive the projects</param>
        /// <returns>Error String</returns>
        public static string ImportSolution(string packageNameFile, string targetDirectory, out string solutionName)
        {
            // Unpacks a package made by ExportSolution. The outer zip goes to a temp folder, the
            // first .dat found is the description, and each inner zip is extracted to
            // targetDirectory under its own name. Projects, simulations and modules are then
            // rebuilt from the .dat and committed once at the end. On failure the exception is
            // logged and returned as text, with solutionName empty.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ILog log = LogManager.GetLogger(typeof(SolutionHandler));
                string retstring = "";
                try
                {
                    var fastZip = new FastZip();

                    // Need to create a temp diretory to extract the solution
                    string name = "";
                    int auxInt = 0;
                    string outputDirectory = Path.Combine(ConfigurationBase.ApplicationTempFolder, @"temp" + DateTime.Now.Ticks.ToString());
                    Directory.CreateDirectory(outputDirectory);
                    fastZip.ExtractZip(packageNameFile, outputDirectory, "");

                    // Find Mohid Studio  datafile inside the package and open it
                    var stream = Directory.GetFiles(outputDirectory, "*.dat");
                    string tempDataFile;
                    try
                    {
                        // With no .dat in the package, stream[0] throws; the temp folder is
                        // removed and an "Invalid format" message is returned.
                        tempDataFile = stream[0];
                    }
                    catch (Exception ex)
                    {
                        Directory.Delete(outputDirectory, true);
                        log.Error("Failed Getting Files", ex);
                        solutionName = "";
                        return "Invalid format.\n" + ex.ToString();
                    }

                    var zipsInTemp = Directory.GetFiles(outputDirectory, "*.zip");

                    fastZip.CreateEmptyDirectories = true;
                    foreach (string zipToExtract in zipsInTemp)
                    {
                        // Before anything is extracted, each inner zip's destination
                        // (targetDirectory plus the zip name without extension) is checked. If it
                        // exists and holds any file or folder, the import stops, the temp folder
                        // is removed and a message is returned. The message is worded for the
                        // sample projects when the target folder's name matches one of the four
                        // sample resource names, ignoring case.
                        string finalImportPath = Path.Combine(targetDirectory, Path.GetFileNameWithoutExtension(zipToExtract));
                        if (Directory.Exists(finalImportPath) && (Directory.GetDirectories(finalImportPath).Length > 0 || Directory.GetFiles(finalImportPath, "*.*").Length > 0))
                        {
                            Directory.Delete(outputDirectory, true);
                            string msg = "";
                            if ((Path.GetFileName(targetDirectory).ToUpper() == MohidStudioResource.MohidSampleLand.ToUpper()) || (Path.GetFileName(targetDirectory).ToUpper() == MohidStudioResource.MohidSampleLandTest.ToUpper())
                                 || (Path.GetFileName(targetDirectory).ToUpper() == MohidStudioResource.MohidSampleWater.ToUpper()) || (Path.GetFileName(targetDirectory).ToUpper() == MohidStudioResource.MohidSampleWaterTest.ToUpper()))
                            {
                                msg = "The project \"" + Path.GetFileName(targetDirectory) + "\" was already loaded.\nTo load again the sample project please empty first the folder:\n" + finalImportPath;
                            }
                            else
                            {
                                msg = "The chosen directory \"" + finalImportPath + "\" already exists.\nPlease choose another directory.";
                            }

                            solutionName = "";
                            return msg;
                        }
                    }

                    // Extraction starts only after every destination has passed the check, so a
                    // refused import extracts nothing.
                    if (!Directory.Exists(targetDirectory)) Directory.CreateDirectory(targetDirectory);

                    foreach (string zipToExtract in zipsInTemp)
                    {
                        fastZip.ExtractZip(zipToExtract, Path.Combine(targetDirectory, Path.GetFileNameWithoutExtension(zipToExtract)), "");
                    }

                    var projectInsert = new List<Project>();

                    var studioDAL = new StudioDAL(scope);
                    var ed = new EnterData(tempDataFile, FileAccess.Read, true);

                    var solutions = studioDAL.Solution.GetAll();
                    ed.GetData("NAME", ref name);

                    // Same renaming as the GUI import: if "Bay" exists the solution becomes
                    // "Bay_1", or a higher suffix when that is taken as well.
                    bool haveToReName = true;
                    int i = 0;
                    string originalName = name;
                    while (haveToReName)
                    {
                        haveToReName = false;
                        i++;
                        foreach (var sl in solutions)
                        {
                            if (sl.SolutionName == name)
                            {
                                haveToReName = true;
                                name = originalName + '_' + i.ToString();
                            }
                        }
                    }

                    Solution s = CreateNewSolution(scope, name);

                    // Search in Datafile and Import every Project
                    while (ed.ExtractBlock("<BeginProject>", "<EndProject>"))
                    {
                        // Each <BeginProject> block rebuilds one project. name and auxInt are
                        // reused across fields, so each GetData overwrites the value read for the
                        // field before.
                        var project = new Project();

                        // Project Name for studio - Not Important for mohid
                        ed.GetData("NAME", ref name);
                        project.Name = name;

                        ed.GetData("PROJECT_ID", ref auxInt);
                        project.ProjectID = auxInt;

                        // Selects Model
                        // If Exists node MODEL in ed file -> old format
                        if (ed.GetData("MODEL", ref auxInt))
                        {
                            // The old format stores MODEL as 0, 1 or 2 for Water, Land and River
                            // Network. Any other number maps to a model named "Unknown Model",
                            // which GetNumericalModelFromDB creates if absent. The current format
                            // stores MODEL_NAME instead; a project with neither key gets no model.
                            if (auxInt == 0)
                                project.Model = GetNumericalModelFromDB("Mohid Water");
                            else if (auxInt == 1)
                                project.Model = GetNumericalModelFromDB("Mohid Land");
                            else if (auxInt == 2)
                                project.Model = GetNumericalModelFromDB("Mohid River Network");
                            else
                                project.Model = GetNumericalModelFromDB("Unknown Model");
                        }
                        else // Just in the current format there is this field
                        {
                            var modelName = "";
                            if (ed.GetData("MODEL_NAME", ref modelName))
                                project.Model = GetNumericalModelFromDB(modelName);
                        }

                        // Set Directory
                        ed.GetData("ROOT_DIRECTORY", ref name);
                        // Only the last folder name of the exported ROOT_DIRECTORY is kept, placed
                        // under targetDirectory where the inner zip of that name was extracted.
                        // For example, C:\old\Bay becomes targetDirectory\Bay.
                        project.RootDirectory = Path.Combine(targetDirectory, Path.GetFileName(name));

                        ed.GetData("NEXT_SIM_ID", ref auxInt);
                        project.NextSimID = auxInt;

                        ed.GetData("DTM_FILE", ref name);
                        // DTM_FILE is stored as exported and is not remapped to the new folder.
                        project.DTMFile = name;

                        ed.GetData("FATHER_PROJECT_ID", ref auxInt);

                        // Old project - procurar o projecto pai e inserir - assume que ficheiro é fiavel
                        if (auxInt > 0)
                        {
                            // A positive FATHER_PROJECT_ID is matched by exported ProjectID
                            // against projects already rebuilt. Export writes parents first, so
                            // the father is present in well-formed files; a null from
                            // SingleOrDefault would make the next line throw. The child's root
                            // becomes the father's root plus its own Name, and the child joins the
                            // solution only through the father's ChildProjects.
                            Project fatherPrj = (from prj in projectInsert where auxInt == prj.ProjectID select prj).SingleOrDefault();
                            project.FatherProject = fatherPrj;
                            fatherPrj.ChildProjects.Add(project);

                            project.RootDirectory = Path.Combine(project.FatherProject.RootDirectory, project.Name);

                            // Move as updates foram sendo processados dos filhos para a raiz, a ultima update, vai para a raiz
                            scope.SaveOrUpdate(fatherPrj);
                        }
                        else
                        {
                            // Root projects are added to the solution directly, which also saves
                            // the solution.
                            InsertProjectIntoSolution(scope, s, project);
                        }

                        while (ed.ExtractBlock("<BeginSimulation>", "<EndSimulation>"))
                        {
                            // SIMULATION_ID keeps the exported id instead of drawing one from
                            // NextSimID, which is restored separately from NEXT_SIM_ID.
                            var sim = new Simulation();
                            sim.Project = project;

                            ed.GetData("SIMULATION_ID", ref auxInt);
                            sim.SimulationID = auxInt;

                            ed.GetData("NAME", ref name);
                            sim.Name = name;

                            ed.GetData("DESCRIPTION", ref name);
                            sim.Description = name;

                            bool usesp = false;
                            ed.GetData("USE_SPECIFIC_DTM", ref usesp);
                            sim.UseSpecificDtm = usesp;

                            if (sim.UseSpecificDtm)
                            {
                                string specificdtmfile = "";
                                ed.GetData("SPECIFIC_DTM", ref specificdtmfile);
                                sim.SpecificDtmFile = specificdtmfile;
                            }

                            bool tsim = false;
                            ed.GetData("TEMPLATE_SIMULATION", ref tsim);
                            sim.IsTemplateSimulation = tsim;

                            scope.SaveOrUpdate(project);

                            while (ed.ExtractBlock("<BeginModule>", "<EndModule>"))
                            {
                                INumericalModule module = null;
                                // Selects Module
                                // If Exists node MODULE_TYPE in ed file -> old format
                                if (ed.GetData("MODULE_TYPE", ref auxInt))
                                {
                                    // Old packages store MODULE_TYPE as a number that this table
                                    // maps to a module name, creating a database Module row when
                                    // needed. Only that name is then used to find the
                                    // INumericalModule in the project's installed model. A number
                                    // outside 0 to 37 throws NotSupportedException, which ends the
                                    // whole import with the error text.
                                    Module mdl;
                                    switch (auxInt)
                                    {
                                        case 0:
                                            mdl = GetNumericalModuleFromDB("Basin");
                                            break;

                                        case 1:
                                            mdl = GetNumericalModuleFromDB("RunOff");
                                            break;

                                        case 2:
                                            mdl = GetNumericalModuleFromDB("Porous Media");
                                            break;

                                        case 3:
                                            mdl = GetNumericalModuleFromDB("Atmosphere");
                                            break;

                                        case 4:
                                            mdl = GetNumericalModuleFromDB("Vegetation");
                                            break;

                                        case 5:
                                            mdl = GetNumericalModuleFromDB("Hydrodynamic");
                                            break;

                                        case 6:
                                            mdl = GetNumericalModuleFromDB("Model");
                                            break;

                                        case 7:
                                            mdl = GetNumericalModuleFromDB("Geometry");
                                            break;

                                        case 8:
                                            mdl = GetNumericalModuleFromDB("Basin Geometry");
                                            break;

                                        case 9:
                                            mdl = GetNumericalModuleFromDB("Drainage Network");
                                            break;

                                        case 10:
                                            mdl = GetNumericalModuleFromDB("Discharges");
                                            break;

                                        case 11:
                                            mdl = GetNumericalModuleFromDB("InterfaceWaterAir");
                                            break;

                                        case 12:
                                            mdl = GetNumericalModuleFromDB("InterfaceSedimentWater");
                                            break;

                                        case 13:
                                            mdl = GetNumericalModuleFromDB("Turbulence");
                                            break;

                                        case 14:
                                            mdl = GetNumericalModuleFromDB("WaterProperties");
                                            break;

                                        case 15:
                                            mdl = GetNumericalModuleFromDB("Free Vertical Movement");
                                            break;

                                        case 16:
                                            mdl = GetNumericalModuleFromDB("Lagrangian");
                                            break;

                                        case 17:
                                            mdl = GetNumericalModuleFromDB("WaterQuality");
                                            break;

                                        case 18:
                                            mdl = GetNumericalModuleFromDB("CeQualW2");
                                            break;

                                        case 19:
                                            mdl = GetNumericalModuleFromDB("BenthicCEQUALW2");
                                            break;

                                        case 20:
                                            mdl = GetNumericalModuleFromDB("Benthos");
                                            break;

                                        case 21:
                                            mdl = GetNumericalModuleFromDB("MacroAlgae");
                                            break;

                                        case 22:
                                            mdl = GetNumericalModuleFromDB("Life");
                                            break;

                                        case 23:
                                            mdl = GetNumericalModuleFromDB("SedimentProperties");
                                            break;

                                        case 24:
                                            mdl = GetNumericalModuleFromDB("SedimentGeometry");
                                            break;

                                        case 25:
                                            mdl = GetNumericalModuleFromDB("Consolidation");
                                            break;

                                        case 26:
                                            mdl = GetNumericalModuleFromDB("Assimilation");
                                            break;

                                        case 27:
                                            mdl = GetNumericalModuleFromDB("HydrodynamicFile");
                                            break;

                                        case 28:
                                            mdl = GetNumericalModuleFromDB("Waves");
                                            break;

                                        case 29:
                                            mdl = GetNumericalModuleFromDB("Sand");
                                            break;

                                        case 30:
                                            mdl = GetNumericalModuleFromDB("SedimentQuality");
                                            break;

                                        case 31:
                                            mdl = GetNumericalModuleFromDB("GOTM");
                                            break;

                                        case 32:
                                            mdl = GetNumericalModuleFromDB("Tide");
                                            break;

                                        case 33:
                                            mdl = GetNumericalModuleFromDB("PhreeqC");
                                            break;

                                        case 34:
                                            mdl = GetNumericalModuleFromDB("PorousMedia Properties");
                                            break;

                                        case 35:
                                            mdl = GetNumericalModuleFromDB("RunOff Properties");
                                            break;

                                        case 36:
                                            mdl = GetNumericalModuleFromDB("Sequential Assimilation");
                                            break;

                                        case 37:
                                            mdl = GetNumericalModuleFromDB("SWMM");
                                            break;

                                        default:
                                            throw new NotSupportedException("Unknown module type: " + auxInt);
                                    }
                                    module = GetModuleByName(GetModelByName(project.NumericalModelName), mdl.ModuleName);
                                }
                                else // Just in the current format there is this field
                                {
                                    var moduleName = "";
                                    ed.GetData("MODULE_NAME", ref moduleName);
                                    module = GetModuleByName(GetModelByName(project.NumericalModelName), moduleName);
                                }

                                // InsertModuleIntoSimulation keeps a data file already at
                                // DataFileName and creates a default one otherwise. A module name
                                // the installed model lacks gives null, and this call then throws.
                                InsertModuleIntoSimulation(sim, module);
                            }

                            ed.GetData("SIMULATION_PREVIOUS_ID", ref auxInt);
                            // A positive SIMULATION_PREVIOUS_ID links to the earlier simulation of
                            // the same project with that id; chain starts carry -1. Export writes
                            // parents before children, so the parent is already in
                            // project.Simulations.
                            if (auxInt > 0)
                            {
                                Simulation prevSim = (from s2 in project.Simulations where auxInt == s2.SimulationID select s2).SingleOrDefault();
                                sim.PreviousSimulation = prevSim;
                                prevSim.ChildSimulations.Add(sim);
                            }
                            sim.Project = project;
                            project.Simulations.Add(sim);

                            scope.SaveOrUpdate(sim);
                            scope.SaveOrUpdate(project);
                        }
                        scope.SaveOrUpdate(project);
                        projectInsert.Add(project);
                    }
                    scope.SaveOrUpdate(s);

                    // The single commit happens only after every project, simulation and module
                    // has been saved through the scope.
                    scope.CommitWithoutClose();
                    solutionName = s.SolutionName;

                    Directory.Delete(outputDirectory, true);
                }
                catch (Exception ex)
                {
                    log.Error("Error on importing file.", ex);
                    solutionName = "";
                    retstring = "Error on importing file: The importation file is corrupt!\n" + ex.ToString();
                }
                return retstring;
            }
        }

        /// <summary>
        /// Return a IList<Project> where RootDirectory does not exists
        /// </summary>
        /// <param name="sol"></param>
        /// <returns></returns>
        public static IList<Project> SolutionCheckInvalidPath(Solution sol)
        {
            // Checks only the solution's direct Projects; a project is returned when its
            // RootDirectory folder does not exist on disk.
            IList<Project> returnList = new List<Project>();
            foreach (Project project in sol.Projects)
            {
                if (!Directory.Exists(project.RootDirectory))
                    returnList.Add(project);
            }
            return returnList;
        }

        public static bool CheckIfSolutionExists(string solutionName)
        {
            // Opens its own scope and returns true when GetByName returns a solution for this
            // name.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var studioDAL = new StudioDAL(scope);
                return studioDAL.Solution.GetByName(solutionName) != null;
            }
        }

        /// <summary>
        /// Find every model plugin assembly in the path of the executable, and loads the licensed numerical models
        /// </summary>
        public static void LoadInstalledModels(SplashScreenHandler splash, IList<string> licensedModels)
        {
            // Plugins are searched in the private bin path when one is set, else in the
            // application base folder, taking each file that matches *Plugin.Model.dll.
            var exeDirectory = AppDomain.CurrentDomain.RelativeSearchPath;
            if (string.IsNullOrEmpty(exeDirectory))
                exeDirectory = AppDomain.CurrentDomain.BaseDirectory;

            Type menuPluginType = typeof(INumericalModel);

            {
                var pathFiles = Directory.GetFiles(exeDirectory, "*Plugin.Model.dll");

                // Foreach interface
                foreach (var pathFile in pathFiles)
                {
                    try
                    {
                        // Each assembly is loaded, and every type whose interfaces include
                        // INumericalModel is created with its parameterless constructor. A failure
                        // anywhere in one assembly is logged, and the next file is tried.
                        var menu = Assembly.LoadFile(Path.Combine(exeDirectory, pathFile));
                        // For every type in the assembly

                        foreach (var type in menu.GetTypes())
                        {
                            // if that type impliments INumericalModel, then we want it
                            var queryForMenus = from interfaces in type.GetInterfaces() where interfaces == menuPluginType select interfaces;
                            var managedMenus = queryForMenus.ToList();

                            // Create an instance of the type
                            foreach (var menuItem in managedMenus)
                            {
                                var moduleMenu = Activator.CreateInstance(type) as INumericalModel;

                                // A model with PluginLicenseKey 0 is accepted without a licence.
                                // Otherwise its key as decimal text must appear in licensedModels;
                                // key 42 needs "42". Accepted models are appended to
                                // InstalledModels, so a second call adds them again.
                                if (moduleMenu.PluginLicenseKey == 0 || licensedModels.Contains(moduleMenu.PluginLicenseKey.ToString()))
                                {
                                    InstalledModels.Add(moduleMenu);

                                    if (splash != null)
                                    {
                                        splash.SetNewMessage(string.Format(MohidStudioResource.SolutionHandler_LoadInstalledModels_Loading__0__Numerical_Model_Plugin, moduleMenu.Name), moduleMenu.Icon);
                                    }
                                }
                                else
                                {
                                    var log = LogManager.GetLogger(typeof(SolutionHandler));
                                    log.ErrorFormat("Numerical Model Plugin ({0}) not licensed", moduleMenu.Name);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var log = LogManager.GetLogger(typeof(SolutionHandler));
                        log.Error("Error loading installed model", ex);
                    }
                }
            }

            foreach (var model in InstalledModels)
            {
                // Each model reads <Name>.cfg from the configuration folder. When that file is
                // absent, the three MOHID models take their default executable from the current
                // configuration, other models keep theirs, and the file is written so the next
                // start loads it.
                var configPath = Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, model.Name + ".cfg");

                if (File.Exists(configPath))
                    model.LoadConfiguration(configPath);
                else
                {
                    if (model.Name == "Mohid Water")
                        model.DefaultExecutable = MOHID.Studio.Configuration.Configuration.CurrentConfiguration.MohidWater;
                    else if (model.Name == "Mohid Land")
                        model.DefaultExecutable = MOHID.Studio.Configuration.Configuration.CurrentConfiguration.MohidLand;
                    else if (model.Name == "Mohid River Network")
                        model.DefaultExecutable = MOHID.Studio.Configuration.Configuration.CurrentConfiguration.MohidRiver;
                    model.SaveConfiguration(configPath);
                }
            }

            // Load to database all loaded models

            foreach (var model in InstalledModels)
            {
                // Called for its side effect: GetNumericalModelFromDB creates a NumericalModel row
                // when none carries this model's name.
                var dbmodel = GetNumericalModelFromDB(model.Name);
            }
        }

        /// <summary>
        /// Returns a Numerical model, based on the name given as parameter
        /// </summary>
        /// <param name="name">The model name to search</param>
        /// <returns>Returns a inumerical model</returns>
        public static INumericalModel GetModelByName(string name)
        {
            // Exact, case-sensitive match on Name. The first match wins, and null is returned when
            // no installed model has the name.
            return (from m in InstalledModels where m.Name == name select m).FirstOrDefault();
        }

        /// <summary>
        /// Return a inumericalmodule based on name given
        /// </summary>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static INumericalModule GetModuleByName(INumericalModel model, string name)
        {
            // Searches the model's Modules by exact Name and returns null when absent; a null
            // model throws here.
            return (from m in model.Modules where m.Name == name select m).FirstOrDefault();
        }

        /// <summary>
        /// Get module by name directly from model and name, without having to use GetModelByName
        /// </summary>
        /// <param name="modelName">Model to search in</param>
        /// <param name="name">Name of the module to search</param>
        /// <returns>Returns a inumerical module</returns>
        public static INumericalModule GetModuleByName(string modelName, string name)
        {
            // Combines the two lookups, so an uninstalled model name throws inside the inner
            // GetModuleByName.
            var model = GetModelByName(modelName);
            return GetModuleByName(model, name);
        }

        /// <summary>
        /// Returns a numerical model from database. If not, create default and returns it
        /// </summary>
        /// <param name="name">Name of the model to fetch</param>
        /// <returns></returns>
        public static NumericalModel GetNumericalModelFromDB(string name)
        {
            // Uses its own scope and loads all models to match ModelName in memory;
            // SingleOrDefault throws if two rows share the name. A missing model is created with
            // ModelType Other and saved in that scope.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var studioDAL = new StudioDAL(scope);

                var models = studioDAL.NumericalModel.GetAll();
                var model = (from m in models where m.ModelName == name select m).SingleOrDefault();
                if (model == null)
                {
                    model = new NumericalModel();
                    model.ModelName = name;
                    model.ModelType = NumericalModel.ModelTypes.Other;
                    scope.SaveOrUpdate(model);
                }
                return model;
            }
        }

        public static Module GetNumericalModuleFromDB(string name)
        {
            // Same pattern for modules: all rows are loaded and matched by ModuleName, and a
            // missing name is created and saved. Two rows with the same name make SingleOrDefault
            // throw.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var studioDAL = new StudioDAL(scope);
                var modules = studioDAL.Module.GetAll();
                var module = (from m in modules where m.ModuleName == name select m).SingleOrDefault();
                if (module == null)
                {
                    module = new Module();
                    module.ModuleName = name;
                    scope.SaveOrUpdate(module);
                }
                return module;
            }
        }

        /// <summary>
        /// Returns boom location for the given point in time in the lagrangian output file resulting from impact simulation
        /// </summary>
        /// <param name="simId">The ID of the simulation to process</param>
        /// <param name="simInstant">The DateTime instant of the simulation</param>
        /// <returns>The boom location as WKT, or an error message</returns>
        public static string GetBoomLocationInWKT(int simId, DateTime? simInstant)
        {
            // Errors never escape. Any exception, including a missing file or instant, becomes a
            // string starting with "ERROR : ", so callers must test for that prefix.
            var returnedString = "";
            Boolean returnedStatus = false;
            try
            {
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var studioDAL = new StudioDAL(scope);
                    Simulation s = studioDAL.Simulation.GetByID(simId);
                    // The file is read from ResDirectory\Run<SimulationID>\BoomResults.dat, for
                    // example the Run12 folder for simulation 12.
                    string boomResultsFile = Path.Combine(Path.Combine(s.Project.ResDirectory, "Run" + s.SimulationID), "BoomResults.dat");

                    if (!File.Exists(boomResultsFile))
                    {
                        throw new Exception("Could not find BoomLocation file in the path : " + boomResultsFile);
                    }

                    using (EnterData ed = new EnterData(boomResultsFile, FileAccess.Read, true))
                    {
                        // Blocks are scanned in order, and the first whose INSTANT equals
                        // simInstant wins. A null simInstant never equals a DateTime, so it always
                        // ends in the not-found error.
                        while (ed.ExtractBlock("<StartBoomLocation>", "<EndBoomLocation>"))
                        {
                            DateTime instantLocal = DateTime.MinValue;
                            string returnedStringLocal = "";
                            ed.GetData("INSTANT", ref instantLocal);
                            ed.GetData("WKT_GEOMETRY", ref returnedStringLocal);
                            if (instantLocal == simInstant)
                            {
                                returnedStatus = true;
                                returnedString = returnedStringLocal;
                                break;
                            }
                        }
                        if (!returnedStatus)
                        {
                            throw new Exception("Could not find BoomLocation instant");
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                returnedString = "ERROR : " + ex.Message;
            }
            return returnedString;
        }


        /// <summary>
        /// Returns valid geometry if possible
        /// </summary>
        /// <param name="simId"></param>
        /// <param name="simInstant"></param>
        /// <returns>The particle positions as a WKT multipoint, or an error message</returns>
        public static string GetParticleLocationInWKT(int simId, DateTime? simInstant)
        {
            // Reads the Lagrangian module's HDF output under /Results, finds the longitude dataset
            // for the requested instant and returns the particle positions as WKT. Failures come
            // back as "ERROR : " text.
            bool usesSRef = true;
            string returnString = "";
            try
            {
                using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    // We get de HDF
                    var studioDAL = new StudioDAL(scope);
                    Simulation s = studioDAL.Simulation.GetByID(simId);
                    // Single throws when the simulation has no Lagrangian module or has more than
                    // one; that exception becomes the returned error text.
                    var lagrangianModule = s.Modules.Single(x => x.ModuleName == "Lagrangian");

                    if (lagrangianModule == null)
                    {
                        throw new Exception("There was no lagrangian model in defined simulation");
                    }
                    var HDFFilePath = lagrangianModule.HDFFileName;

                    // we get the longitude file 
                    using (ParticleBasedHDFFile h5remoteFileObject = HDFFileHandler.LoadParticleBasedHDFFile(HDFFilePath, "/Results", usesSRef, true))
                    {
                        var longitudeParameterDatasetList = h5remoteFileObject.GetDataSetByParameter(ParameterManager.Instance.GetByName("Longitude"));
                        // First throws when no longitude dataset has the requested instant, and
                        // that too becomes the error text.
                        HDFDataSet lonDataset = longitudeParameterDatasetList.Where(dsInHdf => dsInHdf.DataSetInstant.Equals(simInstant)).First();

                        if (lonDataset == null)
                        {
                            throw new Exception("Could not find particle location instant");
                        }

                        // GetParticles reads the particle points for that dataset path; usesSRef
                        // is passed both when opening the file and here.
                        IList<IPoint> resultList = h5remoteFileObject.GetParticles(lonDataset.FullDataSetPath, lonDataset.Parameter.Name, usesSRef);

                        // The default NetTopologySuite factory builds one multipoint geometry from
                        // all the particle points, and AsText returns its WKT.
                        returnString = NetTopologySuite.Geometries.GeometryFactory.Default.CreateMultiPoint(resultList.ToArray()).AsText();
                    }
                }
            }
            catch (Exception e)
            {
                returnString = "ERROR : " + e.Message;

            }
            return returnString;
        }

        #endregion Methods
    }
}
