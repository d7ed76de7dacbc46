/*
 * Runs one scheduled operational forecast for a model domain and its child domains: it works out
 * the run time window, prepares simulations and input files, runs the numerical engine, then
 * stores results and restart files. Execute takes the domain and a shared ProgressStatus from the
 * job data map and marks the domain as running in a static dictionary. It then calls
 * prepareModelRun, executeModelRun and storeModelOutPut in that order, each inside its own session
 * scope. prepareModelRun and storeModelOutPut recurse through child domains. Errors are mostly
 * written onto the ModelRun and checked between stages rather than thrown. domainSimulationDic
 * links each domain to the simulation copied for this firing; the time-control, hot-start, storage
 * and cleanup steps look it up, so PrepareNewSimulation must run for a domain before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CalviNor.Models.Base;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using Common.Logging;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using Quartz;
using CalviNor.Shared.Domain;
using MOHID.Operational.Configuration;
namespace MOHID.Operational.Business
{
    /// <summary>
    /// This class serves the interface between the operational system and the Quartz scheduler.
    /// </summary>
    public class OperationalModelJob : IJob
    {
        #region Properties

        /// <summary>
        /// Registers the status of the runing process, for remoting the call is not needed.
        /// </summary>
        private ProgressStatus progressStatus = null;

        /// <summary>
        /// Filled by PrepareNewSimulation with the simulation copied for each domain. Later steps
        /// read it with TryGetValue and get null for a domain whose preparation failed.
        /// Dictionary.Add throws if the same domain is prepared twice on one job instance.
        /// </summary>
        private IDictionary<ModelDomain, Simulation> domainSimulationDic = new Dictionary<ModelDomain, Simulation>();

        #endregion

        /// <summary>
        /// Static, so it is shared by every job instance in the process and keyed by domain ID; a
        /// true entry makes a new firing for that domain return at once. Every read and write
        /// holds its lock, since jobs fire on several scheduler threads at once.
        /// </summary>
        private static Dictionary<long, bool> currentActiveModels = new Dictionary<long, bool>();
        /// <summary>
        /// Called by the <see cref="IScheduler" /> when a <see cref="ITrigger" />
        /// fires that is associated with the <see cref="IJob" />.
        /// </summary>
        /// <remarks>
        /// The implementation may wish to set a  result object on the 
        /// JobExecutionContext before this method exits.  The result itself
        /// is meaningless to Quartz, but may be informative to 
        /// <see cref="IJobListener" />s or
        /// <see cref="ITriggerListener" />s that are watching the job's 
        /// execution.
        /// </remarks>
        /// <param name="context">The execution context.</param>
        public void Execute(IJobExecutionContext context)
        {
            // Any exception from the stages below is caught at the end of this method, which logs
            // it and clears the domain's running flag.
            try
            {
                ILog log = LogManager.GetLogger(typeof(OperationalModelJob));
                // The as-cast yields null if the entry is missing or of another type; the Name
                // access on the next line would then throw into the catch block.
                ModelDomain Domain = context.JobDetail.JobDataMap["ModelDomain"] as ModelDomain;
                log.Warn(String.Format("Operational Job for model domain {0} Started.", Domain.Name));
           
                bool running;
                // A domain seen for the first time is added as running; a finished one is flipped
                // back to true. Check and set are done under one lock, so two firings at the same
                // moment cannot both pass.
                lock (currentActiveModels)
                {
                    if (currentActiveModels.TryGetValue(Domain.ID,out running))
                    {
                        if (running)
                        {
                            log.Warn(String.Format("Operational Job for model domain {0} already running. Finished Job.", Domain.Name));
                            // Returning here leaves the flag set to true, since it belongs to the
                            // firing that is still running.
                            return;
                        }
                        else
                        {
                            currentActiveModels[Domain.ID] = true;
                        }
                    }
                    else
                    {
                        currentActiveModels.Add(Domain.ID, true);
                    }
                }

                // The same ProgressStatus object is reused for each firing, so the two lines
                // appended below pile up in StatusDescription over time.
                progressStatus = context.JobDetail.JobDataMap["ProgressStatus"] as ProgressStatus;
                DateTimeOffset? startDate = context.FireTimeUtc;
                // On the last firing of a trigger NextFireTimeUtc is null, and DateTime.MinValue
                // is printed in its place.
                DateTimeOffset? endDate = context.NextFireTimeUtc;

                //Scheduling info..
                progressStatus.StatusDescription += String.Format(
                    "Last run at:{0}\n", (startDate ?? DateTime.MinValue));
                progressStatus.StatusDescription += String.Format(
                    "Next run at:{0}\n", (endDate ?? DateTime.MinValue));

                #region PrepareModelRun

                ModelRun newModelRun;
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IOperationalDAL dal = new OperationalDAL(scope);
                    // The domain is reloaded by ID so that it and its children, boundary
                    // conditions and runs come from this session rather than from the job data map
                    // object.
                    Domain = dal.ModelDomain.GetByID(Domain.ID);
                    //Need to prepare the model run from top to bottom
                    newModelRun = prepareModelRun(scope, Domain, null);
                    // Saving the domain persists the run or runs that prepareModelRun attached to
                    // it with AddModelRun.
                    scope.SaveOrUpdate(Domain);
                }

                #endregion

                #region ExecuteModelRun

                // Child preparation errors are appended to the root run's error, so the engine
                // only runs when the whole domain tree prepared without error.
                if (newModelRun.DataPreparationError == null)
                {
                    log.Warn(string.Format("Operational Job for model domain {0} returned success in preparing model data.", Domain.Name));
                    // Returns an empty string on success and the engine log on failure. It throws
                    // NotImplementedException for non-MOHID model types, which ends up in the
                    // catch below.
                    string error = executeModelRun(newModelRun);
                    
                    if (!string.IsNullOrEmpty(error))
                    {
                        using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                        {
                            IOperationalDAL dal = new OperationalDAL(scope);
                            // The scope that created the run has been disposed, so the run is
                            // fetched again by the ID it was given when saved.
                            newModelRun = dal.ModelRun.GetByID(newModelRun.ID); //already in bd need to get it again

                            newModelRun.ModelExecutionError = error;
                            scope.SaveOrUpdate(newModelRun);
                        }
                    }
                    // At this point newModelRun is either the reloaded run with its execution
                    // error set, or the run from the preparation scope, whose ModelExecutionError
                    // is null.
                    if (newModelRun.ModelExecutionError == null)
                    {
                        log.Warn(string.Format("Operational Job for model domain {0} returned success in executing model.", Domain.Name));

                        using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                        {
                            IOperationalDAL dal = new OperationalDAL(scope);
                            newModelRun = dal.ModelRun.GetByID(newModelRun.ID);
                            // Storage does not throw; failures are written to DataStorageError on
                            // the run being stored, and only the root run's value is checked
                            // below.
                            storeModelOutPut(scope, newModelRun);

                            // The domain is saved because storage removes and adds its restart
                            // file records.
                            scope.SaveOrUpdate(newModelRun.ModelDomain);
                            if (newModelRun.DataStorageError == null)
                            {
                                log.Warn(string.Format("Operational Job for model domain {0} returned success in storing model results.", Domain.Name));
                            }
                            else
                            {
                                log.Error(string.Format("Operational Job for model domain {0} returned ERROR in storing model results : ", Domain.Name) + newModelRun.DataStorageError);
                            }
                        }
                    }
                    else
                    {
                        log.Error(string.Format("Operational Job for model domain {0} returned ERROR in executing model : ", Domain.Name) + newModelRun.ModelExecutionError);
                    }
                }
                else
                {
                    log.Error(string.Format("Operational Job for model domain {0} returned ERROR in preparing model data : ",Domain.Name) + newModelRun.DataPreparationError);
                }

                #endregion

                #region CleanProject
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    IOperationalDAL dal = new OperationalDAL(scope);
                    Domain = dal.ModelDomain.GetByID(Domain.ID);
                    // Only the root domain's flag is checked. When it is set, every simulation in
                    // the dictionary is deleted, including those copied for child domains.
                    if (Domain.CleanUpLocalProject)
                    {
                        if (domainSimulationDic.Any())
                        {
                            foreach (Simulation sim in domainSimulationDic.Values)
                            {
                                SolutionHandler.DeleteSimulation(sim, true);
                            }
                        }
                    }
                }

                lock (currentActiveModels)
                {
                    // Reached only when nothing threw; on an exception the catch block clears the
                    // flag instead.
                    currentActiveModels[Domain.ID] = false;
                }

                log.Warn(string.Format("Operational Job for model domain {0} Finished.", Domain.Name));
                #endregion
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(typeof(OperationalModelJob));
                StringBuilder str = ProcessException(ex);
                // Read again from the job data map because the try block's variable is out of
                // scope here; its ID matches the reloaded domain.
                ModelDomain Domain = context.JobDetail.JobDataMap["ModelDomain"] as ModelDomain;
                //finished executing
                bool running;
                // The flag is cleared only if an entry exists, so an exception thrown before
                // registration adds no entry.
                lock (currentActiveModels)
                {
                    if(currentActiveModels.TryGetValue(Domain.ID,out running))
                        currentActiveModels[Domain.ID] = false;
                }

                log.Error(string.Format("Operational Job for model domain {0} Exception found : ",Domain.Name) + str);
            }

            

        }


        /// <summary>
        /// Builds the text of the exception's message and stack trace, followed by one level of
        /// inner exception; inner exceptions deeper than that are not included.
        /// </summary>
        private StringBuilder ProcessException(Exception ex)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine(ex.Message);

            // The stack trace is appended without a trailing line break, so the AppendLine below
            // starts the inner section on a new line.
            foreach (char c in ex.StackTrace)
            {
                str.Append(c.ToString());
            }

            if (ex.InnerException != null)
            {
                str.AppendLine();
                str.AppendLine("Inner Exeception");
                str.AppendLine(ex.InnerException.Message);
                foreach (char c in ex.InnerException.StackTrace)
                {
                    str.Append(c.ToString());
                }
            }

            return str;
        }


        /// <summary>
        /// Creates a new model run and prepares all data for that model run
        /// </summary>
        private ModelRun prepareModelRun(ISessionScope scope, ModelDomain Domain, ModelRun fatherRun)
        {
            //variable initialization
            IOperationalDAL operationalDAL = new OperationalDAL(scope);

            // The progress fields are shared with the engine and with the other stages, and each
            // stage overwrites TaskName.
            progressStatus.Name = Domain.Name;
            progressStatus.TaskName = "Checking Restart Options";
            progressStatus.HasPercentage = false;
            bool coldStart;
            DateTime startTime;
            DateTime endTime;
            TimeSpan spinUpPeriod;
            string dataPreparationError = null;
            // Example: with HindcastHours 24, SpinUpHours 48 and ForecastHours 72, the hot start
            // is searched near midnight minus 24 h. A hot run goes from the restart instant found
            // to midnight plus 72 h. A cold run goes from midnight minus 48 h, with 48 h of
            // spin-up, to midnight plus 72 h.
            if (Domain.IsRootDomain)
            {
                DateTime now = DateTime.Now;
                // Local midnight of the current day, taken from DateTime.Now.
                DateTime coldStartTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                DateTime forecatStartTime = coldStartTime.AddHours(-1 * Domain.HindcastHours);
                // The chosen restart instant comes back as the return value; the ref argument
                // keeps the value computed above. A null return means no hot start was found.
                DateTime? nextstartRestarTime = prepareHotColdStart(scope, Domain, ref forecatStartTime, ref dataPreparationError);
                if (nextstartRestarTime != null)
                {
                    coldStart = false;
                    startTime = nextstartRestarTime ?? DateTime.Now;
                    // A hot start begins from stored model state, so it gets no spin-up period.
                    spinUpPeriod = TimeSpan.FromHours(0); ;
                    endTime = coldStartTime.AddHours(Domain.ForecastHours);
                }
                else
                {
                    coldStart = true;
                    startTime = coldStartTime.AddHours(-1 * Domain.SpinUpHours);
                    spinUpPeriod = TimeSpan.FromHours(Domain.SpinUpHours);
                    endTime = coldStartTime.AddHours(Domain.ForecastHours);
                }
            }
            //child run follows father run
            else
            {
                DateTime fatherForecatStartTime = fatherRun.StartInstant;
                // The child searches for restart files at the father's start instant, so a hot
                // child can line up with its father.
                var fatherHotStart = prepareHotColdStart(scope, Domain, ref fatherForecatStartTime, ref dataPreparationError);
                // A child hot start is accepted only if it found exactly the father's start
                // instant; a child whose simulation was copied from the cold template cannot
                // follow a hot father.
                if (fatherHotStart != null && !fatherRun.ColdStart && fatherHotStart.Value != fatherRun.StartInstant)
                    dataPreparationError = "\n ERROR: Hotstart time miss match [Different Start Times]";
                if (fatherHotStart != null && fatherRun.ColdStart)
                    dataPreparationError = "\n ERROR: Hotstart time miss match [Child Hot - Father Cold]";
                // The check requires the child's simulation to exist. If PrepareNewSimulation
                // failed, the project or template error it set is therefore left in place.
                if (fatherHotStart == null && !fatherRun.ColdStart && domainSimulationDic.ContainsKey(Domain))
                    dataPreparationError = "\n ERROR: Hotstart time miss match [Child Cold - Father Hot]";
                // The child always takes the father's window and cold/hot flag, even when one of
                // the mismatch errors above was set.
                coldStart = fatherRun.ColdStart;
                startTime = fatherRun.StartInstant;
                endTime = fatherRun.EndInstant;
                spinUpPeriod = fatherRun.SpinUpPeriod;
                
            }

            ModelRun run = new ModelRun();
            // A run already stored for this domain and exact window means this window was already
            // run. The new run is then neither attached nor saved, and no input files are written
            // for it.
            ModelRun testRun = operationalDAL.ModelRun.GetByModelDomainAndTimeWindow(Domain, startTime, endTime);
            if (testRun != null)
            {
                run.DataPreparationError = "\n ERROR: Model Run in Domain " + testRun.ModelDomain.Name + " already exists in database. Won't run";
            }
            else
            {
                run.ColdStart = coldStart;
                run.StartInstant = startTime;
                run.EndInstant = endTime;
                run.SpinUpPeriod = spinUpPeriod;
                run.DataPreparationError = dataPreparationError;
                // The writers below read run.ModelDomain, so the run is attached to its domain
                // before they run.
                Domain.AddModelRun(run);

                //prepare the time control file of the numerical model
                progressStatus.TaskName = "Write Time Control File";
                // The time control file is written only if the hot/cold start preparation left no
                // error.
                if (run.DataPreparationError == null)
                {
                    WriteTimeControlFile(run);
                }
                //prepare the boundary condition file
                progressStatus.TaskName = "Boundary Conditions";
                progressStatus.HasPercentage = true;
                progressStatus.PercentageCompleted = 0;
                int i = 0;
                // Stops at the first boundary condition that fails. Example: with 4 conditions,
                // the percentage reads 50 after the second; a break leaves it below 100.
                foreach (BoundaryCondition bc in Domain.BoundaryConditions)
                {
                    if (run.DataPreparationError == null)
                    {
                        // Success is signalled by an empty string; any other return value becomes
                        // the run's error.
                        string returnError = ModelHandler.WriteBoundaryConditionFile(bc, run);
                        if(returnError != string.Empty)
                            run.DataPreparationError = "\n ERROR: " + returnError;
                    }
                    else
                    {
                        break;
                    }
                    i++;
                    progressStatus.PercentageCompleted = 100.0 * i / Domain.BoundaryConditions.Count;
                }

                //clean up last run
                if (Domain.CleanUpLocalProject)
                {
                    // Clears old outputs from the new simulation's results directory, so the later
                    // scan for .fin restart files there finds only files this run writes.
                    domainSimulationDic.TryGetValue(run.ModelDomain, out Simulation sim);
                    if (sim != null)
                    {
                        foreach (var file in Directory.GetFiles(sim.Project.ResDirectory))
                            File.Delete(file);
                    }
                }
                //first prepare all boundary conditions
                if (run.DataPreparationError == null)
                {
                    //prepare all childs; a child's error is also this run's, so nothing runs with a broken child
                    foreach (ModelDomain child in Domain.ChildDomains)
                    {
                        // The child run gets this run as its father and copies its time window;
                        // each child error is appended to this run's error.
                        string childError = prepareModelRun(scope, child, run).DataPreparationError;
                        if (childError != null)
                            run.DataPreparationError += childError;
                    }
                }
            }
     
            return run;
        }
        
        /// <summary>
        /// Only MOHID Water and Land look for restart files. The other types return null, which
        /// means a cold start, and no simulation is prepared or registered for them.
        /// </summary>
        private DateTime? prepareHotColdStart(ISessionScope scope, ModelDomain domain, ref DateTime restartTime, ref string dataPreparationError)
        {
            IOperationalDAL dal = new OperationalDAL(scope);
            switch (domain.ModelType)
            {
                case ModelDomain.ModelTypes.MohidWater:
                case ModelDomain.ModelTypes.MohidLand:
                    return prepareMohidHotStart(scope, domain, restartTime, ref dataPreparationError);
                case ModelDomain.ModelTypes.SWAT:
                    break;
                case ModelDomain.ModelTypes.SWMM:
                    break;
                case ModelDomain.ModelTypes.XS1D:
                    break;
                case ModelDomain.ModelTypes.XS2D:
                    break;
                case ModelDomain.ModelTypes.GSSHA:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Looks for stored restart files within one hour either side of restartTime and always
        /// prepares a simulation copied from the cold or hot template. It returns null for a cold
        /// start, or the restart instant used.
        /// </summary>
        private DateTime? prepareMohidHotStart(ISessionScope scope, ModelDomain domain, DateTime restartTime, ref string dataPreparationError)
        {
            IOperationalDAL dal = new OperationalDAL(scope);
            const double TOLERANCE = 1.0; //look for the closest restart file within plus or minus one hour
            IList<RestartFile> restartFileList = dal.RestartFile.GetByModelDomainAndTime(domain, restartTime.AddHours(-1 * TOLERANCE), restartTime.AddHours(TOLERANCE));
            bool coldStart;
            if (restartFileList.Count > 0)
            {
                // Picks the instant nearest the target. Example: target 00:00 with files at 23:30
                // and 00:45 gives 23:30, which is 30 minutes away against 45.
                restartTime = restartFileList
                .OrderBy(file => (file.Instant - restartTime).Duration())
                .Select(file => file.Instant)
                .First();
                //possibility of many different modules having restart files on different instants within instant+-tolerance
                restartFileList = restartFileList.Where(file => file.Instant == restartTime).ToList();
                // The list is filtered to the instant just taken from it, so at least one file
                // remains here.
                coldStart = restartFileList.Count == 0;
            }
            else
            {
                coldStart = true;
            }
            // The simulation is registered in domainSimulationDic here; an error from this call
            // skips the keyword writing below.
            PrepareNewSimulation(scope, domain, coldStart, restartFileList, ref dataPreparationError);

            // On a cold start the template needs no restart paths, and null tells the caller to
            // use the cold window.
            if (coldStart)
                return null;

            //restart file was found
            if (dataPreparationError == null)
            {
                //old problem has to find restart that fits the module
                domainSimulationDic.TryGetValue(domain, out Simulation sim);
                INumericalModel numericalModel = SolutionHandler.GetModelByName(sim.Project.NumericalModelName);
                // Cleared by a module with an initial keyword but no restart file at the chosen
                // instant, so the error below reports it.
                bool resetFiles = true;
                // Each module whose numerical module defines an initial keyword needs a restart
                // file. Modules without a keyword are skipped.
                foreach (ModuleInSimulation module in sim.Modules)
                {
                    IModuleInSimulation moduleView = new ModuleInSimulationView(numericalModel, module);
                    string key = null;
                    if (domain.ModelType == ModelDomain.ModelTypes.MohidLand)
                    {
                        CalviNor.Models.MohidLand.NumericalModel.MohidLandModule moduleMohidLand =
                            moduleView.NumericalModule as CalviNor.Models.MohidLand.NumericalModel.MohidLandModule;
                        key = moduleMohidLand.InitialKeyWord;
                    }
                    else if (domain.ModelType == ModelDomain.ModelTypes.MohidWater)
                    {
                        CalviNor.Models.MohidWater.NumericalModel.MohidWaterModule moduleMohidWater =
                            moduleView.NumericalModule as CalviNor.Models.MohidWater.NumericalModel.MohidWaterModule;
                        key = moduleMohidWater.InitialKeyWord;
                    }
                    
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Matched by module name; storageMohidResults records restart files under
                        // module.ModuleName, so the names line up between runs.
                        var moduleRestartfile = restartFileList.FirstOrDefault(x => x.Module == module.ModuleName);
                        if (moduleRestartfile != null)
                        {
                            // Nomfich.dat in the simulation's executable directory is opened and
                            // saved once per module, and the keyword maps to the restart file's
                            // path.
                            using (EnterData d = new EnterData(Path.Combine(sim.Project.ExeDirectory, "Nomfich.dat"), FileAccess.ReadWrite, true))
                            {
                                d.SetData(key, moduleRestartfile.Path);
                                d.Save();
                            }
                        }
                        else
                        {
                            resetFiles = false;
                        }
                    }
                }
                if(!resetFiles)
                    dataPreparationError = "\n ERROR: Not all Modules that need a restart file have one.";
            }
            // The instant is returned even when an error was set, so the caller still treats this
            // as a hot start and the error travels on the run.
            return restartTime;
        }

        /// <summary>
        /// Needs exactly two template simulations in the domain's local project. The cold one has
        /// no previous simulation and one child; the hot one follows the cold one and has no
        /// children.
        /// </summary>
        private void PrepareNewSimulation(ISessionScope scope, ModelDomain domain, bool coldStart, IList<RestartFile> restartFiles, ref string dataPreparationError)
        {
            IStudioDAL studioDal = new StudioDAL(scope);
            Project project = studioDal.Project.GetByID(domain.LocalProjectID);
            if (project != null)
            {
                Simulation hotColdStartSim = null;
                //looking for a specific template
                IList<Simulation> templates = project.Simulations.Where(x => x.IsTemplateSimulation).ToList();
                Simulation coldStartSim = templates.FirstOrDefault(x => x.PreviousSimulation == null && x.ChildSimulations.Count == 1);
                if (coldStartSim != null)
                    hotColdStartSim = templates.FirstOrDefault(x => x.PreviousSimulation == coldStartSim && x.ChildSimulations.Count == 0);
                if (templates.Count != 2 || coldStartSim == null || hotColdStartSim == null)
                {
                    dataPreparationError = "\n ERROR: Sim templates error. Need 2 templates, father and son cold and hot start";
                }
                else
                {
                    Simulation newSim;
                    if (coldStart)
                    {
                        // The copied simulation, not the template, is what later steps change and
                        // run.
                        newSim = SolutionHandler.CopyBaseSimulation(scope, coldStartSim);
                    }
                    else
                    {
                        newSim = SolutionHandler.CopyBaseSimulation(scope, hotColdStartSim);
                    }

                    newSim.Name = "Operational Simulation";
                    newSim.UseSpecificDtm = true;
                    // The domain's grid file replaces the project's terrain model for this
                    // simulation.
                    newSim.SpecificDtmFile = domain.GridFile;

                    SolutionHandler.PrepareProjectExecution(scope, newSim, false, false);
                    // Add throws if the domain already has a simulation in the dictionary.
                    domainSimulationDic.Add(domain, newSim);
                }


            }
            else
            {
                // The project is looked up by the domain's LocalProjectID; when it is missing, no
                // simulation is registered for the domain.
                dataPreparationError = "\n ERROR: MOHID project not found.";
            }
        }

        /// <summary>
        /// Creates a time control file .dat
        /// </summary>
        /// <param name="run">Model run parameters</param>
        public void WriteTimeControlFile(ModelRun run)
        {
            // Only MOHID types write a time control file; the other types leave the run untouched.
            switch (run.ModelDomain.ModelType)
            {
                case ModelDomain.ModelTypes.MohidWater:
                case ModelDomain.ModelTypes.MohidLand:
                    writeMOHIDTimeControl(run);
                    break;
                    
                case ModelDomain.ModelTypes.SWAT: break;
                case ModelDomain.ModelTypes.SWMM: break;
                    
                case ModelDomain.ModelTypes.XS1D: break;
                case ModelDomain.ModelTypes.XS2D: break;
                case ModelDomain.ModelTypes.GSSHA: break;
            }
        }


        private void writeMOHIDTimeControl(ModelRun run)
        {
            try
            {
                // When no simulation is registered for the domain, nothing is written and no error
                // is set here.
                domainSimulationDic.TryGetValue(run.ModelDomain, out Simulation sim);
                if (sim != null)
                {
                    // SingleOrDefault throws if more than one module is named "Model"; the catch
                    // below turns that into a preparation error.
                    ModuleInSimulation ModuleModel = sim.Modules.SingleOrDefault(x => x.ModuleName == "Model");
                    if (ModuleModel != null)
                    {
                        //now that we have that project we should modify the time in the model file.
                        using (EnterData d = new EnterData(ModuleModel.DataFileName, FileAccess.ReadWrite, true))
                        {
                            // START and END are written into the Model module's data file, so the
                            // engine runs exactly the run's window.
                            d.SetData("START", run.StartInstant);
                            d.SetData("END", run.EndInstant);
                            d.Save();
                        }
                    }
                    else
                    {
                        run.DataPreparationError = "\n ERROR: Module Model data file not present in simulation.";
                    }
                }
            }
            catch (Exception ex)
            {
                StringBuilder str = ProcessException(ex);
                run.DataPreparationError = "\n ERROR: " + str;
            }
        }

        /// <summary>
        /// Picks the engine from the model type and configuration, runs it in the domain's working
        /// directory with the shared progress status, and returns the engine log if it did not exit
        /// with Success.
        /// </summary>
        private string executeModelRun(ModelRun modelRun)
        {
            string error = string.Empty;

            IModelEngine modelEngine = null;
            switch (modelRun.ModelDomain.ModelType)
            {
                case ModelDomain.ModelTypes.MohidWater:
                    modelEngine = new CalviNor.Models.MohidWater.NumericalModel.MohidWaterEngine(Configuration.Configuration.CurrentConfiguration.MohidWater);
                    break;
                case ModelDomain.ModelTypes.MohidLand:
                    modelEngine = new CalviNor.Models.MohidLand.NumericalModel.MohidLandEngine(Configuration.Configuration.CurrentConfiguration.MohidLand);
                    break;
                case ModelDomain.ModelTypes.SWAT: break;
                case ModelDomain.ModelTypes.SWMM: break;
                case ModelDomain.ModelTypes.XS1D: break;
                case ModelDomain.ModelTypes.XS2D: break;
                case ModelDomain.ModelTypes.GSSHA: break;
            }
            if (modelEngine != null)
            {
                modelEngine.Status = progressStatus;
                modelEngine.ExecuteEngine(modelRun.ModelDomain.WorkingDirectory, 0);

                if (modelEngine.ExitStatus != ModelEngineExitStatus.Success)
                {
                    error = modelEngine.ModelLog;
                }
            }
            else
            {
                throw new NotImplementedException("Un implemented engine");
            }

            // An empty string here means the engine succeeded.
            return error;
        }

        private void Status_StatusChanged(object sender, ProgressEventArgs e)
        {
            Console.WriteLine(e.ProcessName);
            // The task name and percentage are printed with no separator. Example: "Storing
            // Results" at 42.5 prints "Storing Results42.50".
            Console.WriteLine(e.TaskName + e.Percentage.ToString("N2"));
        }

        /// <summary>
        /// Stores all the necessary model output after running the model.
        /// </summary>
        private void storeModelOutPut(ISessionScope scope, ModelRun mr)
        {
            // Stores the MOHID outputs for this run, then stores each child domain's run found by
            // the same window, which prepareModelRun copied from the father.
            progressStatus.TaskName = "Storing Results";
            progressStatus.HasPercentage = false;
            // GSSHA and the other non-MOHID types fall through without storing anything, but their
            // children are still visited.
            switch (mr.ModelDomain.ModelType)
            {
                case ModelDomain.ModelTypes.MohidWater:
                case ModelDomain.ModelTypes.MohidLand:
                    storageMohidResults(scope, mr);
                    break;
                    
                case ModelDomain.ModelTypes.SWAT: break;
                case ModelDomain.ModelTypes.SWMM: break;
                case ModelDomain.ModelTypes.XS1D: break;
                case ModelDomain.ModelTypes.XS2D: break;
            }
            
            foreach (ModelDomain child in mr.ModelDomain.ChildDomains)
            {
                IOperationalDAL operationalDAL = new OperationalDAL(scope);
                // The child run is found by the father's window, because prepareModelRun gave each
                // child run the father's window.
                ModelRun childdomainrun = operationalDAL.ModelRun.GetByModelDomainAndTimeWindow(child, mr.StartInstant, mr.EndInstant);
                storeModelOutPut(scope, childdomainrun);
            }
        }

        private void storageMohidResults(ISessionScope scope, ModelRun mr)
        {
            try
            {
                domainSimulationDic.TryGetValue(mr.ModelDomain, out Simulation sim);
                // Only HDF files that exist and contain a "Results" root group are stored.
                IList<string> hdfFiles = sim.Modules.Where(x => x.HDFFileName != null
                && File.Exists(x.HDFFileName)
                && HDFFileHandler.GetRootGroups(x.HDFFileName).Contains("Results"))
                .Select(x => x.HDFFileName).ToList();
                progressStatus.TaskName = "Storing HDF Files";
                foreach (string file in hdfFiles)
                {
                    var localfile = file;
                    //it has to be prepended with the sim timestamp, a kind of unique ID since the archive will never be renamed
                    if (mr.ModelDomain.CleanUpLocalProject)
                    {
                        // Example: a ValidStartInstant at 06:30 gives a 12-digit prefix ending in
                        // "0630" before the original file name; the existing copy is overwritten.
                        localfile = Path.Combine(mr.ModelDomain.StorageDirectory, mr.ValidStartInstant.ToString("yyyyMMddHHmm") + "_" + Path.GetFileName(file));
                        File.Copy(file, localfile, true);
                    }
                    string moduleID = Path.GetFileName(file);
                    // Files with "Drainage" or "SWMM" in their name are copied but not inserted
                    // into the database.
                    if (!moduleID.Contains("Drainage") && !moduleID.Contains("SWMM"))
                    {
                        // The stored copy is inserted when cleanup is on, otherwise the file in
                        // the project; the run's spin-up period is passed along with it.
                        ModelledHDFFileHandler.InsertHDFFileIntoDB(localfile, mr.ModelDomain, mr.SpinUpPeriod);
                    }
                }

                //store output time series
                progressStatus.TaskName = "Storing Time Series";
                // Time series are read from the Run subfolder named after the simulation ID,
                // taking files whose extension starts with ".sr".
                string localdir = sim.Project.ResDirectory + "\\Run" + sim.SimulationID.ToString();
                var filesList = Directory.GetFiles(localdir, "*.sr*");
                foreach (string file in filesList)
                {
                    MonitoringStation station = TimeSeriesHandler.GetStationFromASCIIFile(file);
                    SharedDAL sharedDal = new SharedDAL(scope);
                    // Stations are matched by name and time-series type; an unknown station is
                    // created and saved first, so its series can refer to it.
                    var storedStation = sharedDal.MonitoringStation.GetByNameAndType(station.Name, MonitoringStation.MonitoringStationTypes.Time_Serie);

                    if (storedStation == null)
                    {
                        storedStation = new MonitoringStation(station.Name, MonitoringStation.MonitoringStationTypes.Time_Serie, station.Geometry);
                        scope.Save(storedStation);
                    }

                    foreach (TimeSeries serie in TimeSeriesHandler.GetFromASCIIFile(file))
                    {
                        TimeSeriesHandler.BestTimeSeriesToDataBase(scope, storedStation, serie, mr.SpinUpPeriod);
                    }
                    if (mr.ModelDomain.CleanUpLocalProject)
                        File.Delete(file);
                }

                if (mr.ModelDomain.CleanUpLocalProject)
                {

                    //kill res directory
                    foreach (var outputFile in Directory.GetFiles(localdir))
                    {
                        // Directory.Delete without the recursive flag requires an empty directory,
                        // which is why the files are deleted first.
                        File.Delete(outputFile);
                    }
                    //kill directory
                    Directory.Delete(localdir);
                }

                //store restart files
                progressStatus.TaskName = "Storing Final Files";
                IList<RestartFile> newFiles = new List<RestartFile>();
                //key->original file, value->new file path
                Dictionary<string, string> localCopy = new Dictionary<string, string>();
                string projectDir = sim.Project.ResDirectory;
                foreach (var module in sim.Modules)
                {
                    progressStatus.PercentageCompleted = 0;
                    // Restart files are those in the results directory whose name starts with the
                    // module's final file base name and ends in ".fin".
                    var restartFiles = Directory.GetFiles(projectDir, Path.GetFileNameWithoutExtension(module.FinalFileName) + "*" + ".fin");
                    foreach (var restartFile in restartFiles)
                    {
                        string localfile = restartFile;
                        if (mr.ModelDomain.CleanUpLocalProject)
                        {
                            // The target name takes the run's end instant as its prefix; the copy
                            // itself waits until old records are removed.
                            localfile = Path.Combine(mr.ModelDomain.StorageDirectory, mr.EndInstant.ToString("yyyyMMddHHmm") + "_" + Path.GetFileName(restartFile));
                            localCopy.Add(restartFile, localfile);
                        }
                        DateTime restartInstant = mr.EndInstant;
                        // A dash in the name marks a timestamped file. The 15 characters ending
                        // four before the end of the path, just before ".fin", are read as
                        // yyyyMMdd, one separator, then HHmmss. Files without a dash get the run's
                        // end instant.
                        if (Path.GetFileName(restartFile).Contains("-"))
                        {
                            string dtString = restartFile.Substring(restartFile.Length - 19, 15);
                            var y = Convert.ToInt32(dtString.Substring(0, 4));
                            var M = Convert.ToInt32(dtString.Substring(4, 2));
                            var d = Convert.ToInt32(dtString.Substring(6, 2));
                            var hh = Convert.ToInt32(dtString.Substring(9, 2));
                            var mm = Convert.ToInt32(dtString.Substring(11, 2));
                            var ss = Convert.ToInt32(dtString.Substring(13, 2));

                            restartInstant = new DateTime(y, M, d, hh, mm, ss);
                        }
                        else
                        {
                            restartInstant = mr.EndInstant;
                        }
                            
                        newFiles.Add(new RestartFile(restartInstant, localfile, module.ModuleName));
                    }
                }

                if (newFiles.Count > 0)
                {
                    //first delete the old files
                    DateTime firstInstant = newFiles.OrderBy(rf => rf.Instant).Select(rf => rf.Instant).FirstOrDefault();
                    // The new files span from the earliest to the latest instant. Stored restart
                    // files inside that span, ends included, are replaced; with only end-instant
                    // files this covers that one instant.
                    DateTime lastInstant = newFiles.OrderByDescending(rf => rf.Instant).Select(rf => rf.Instant).FirstOrDefault();

                    IList<RestartFile> filesToDelete = mr.ModelDomain.RestartFiles.Where(rf => rf.Instant >= firstInstant && rf.Instant <= lastInstant).ToList();

                    foreach (RestartFile file in filesToDelete)
                    {
                        mr.ModelDomain.RemoveRestartFile(file);
                        // With cleanup on, the old file is deleted before the new copies are made.
                        // A stored file with the same target name is therefore overwritten, not
                        // deleted afterwards.
                        if (mr.ModelDomain.CleanUpLocalProject)
                            File.Delete(file.Path);
                    }
                    
                    //move first
                    if (mr.ModelDomain.CleanUpLocalProject)
                    {
                        foreach (string file in localCopy.Keys)
                        {
                            File.Copy(file, localCopy[file], true);
                        }
                    }

                    foreach (RestartFile file in newFiles)
                    {
                        // The new records carry the stored path when cleanup is on, or the project
                        // path otherwise.
                        mr.ModelDomain.AddRestartFile(file);
                    }
                }

                if (mr.ModelDomain.CleanUpLocalProject)
                {
                    // Clears the project results directory after the restart files have been
                    // copied out of it.
                    foreach (var outputFile in Directory.GetFiles(projectDir))
                    {
                        File.Delete(outputFile);
                    }
                }
            }
            catch (Exception ex)
            {
                StringBuilder str = ProcessException(ex);
                // Any failure becomes the run's storage error, so work done before the failure,
                // such as copies and deletions, stays in place.
                mr.DataStorageError = "\n ERROR: " + str;
            }
        }
    }
}
