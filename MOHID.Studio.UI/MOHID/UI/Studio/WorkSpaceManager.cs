/*
 * Holds the single open workspace, its solution and its layer manager, and moves them between
 * database records, layer XML files and the UI. Create, load, import, save, close and delete each
 * open a short-lived session scope with a StudioDAL, then mostly raise WorkSpaceChanged so
 * listeners refresh. Replacing a workspace while a solution is open first clears that solution,
 * and the CurrentSolution setter raises SolutionChanging before the change and SolutionChanged
 * after it, keeping the workspace's SolutionName in step. LoadWorkSpaceByName and
 * LoadSolutionIntoScope write the solution field directly, bypassing that setter.
 */
using System;
using System.IO;
using System.Threading;
using Common.Logging;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI;
using MOHID.Studio.UI.Helpers;
using MOHID.Studio.UI.Properties;
using PT.FrameworkIntegration.DAL;
using CalviNor.GIS.LayerManager;
using CalviNor.Utils.Progress;
using MOHID.Studio.Configuration;

namespace MOHID.UI.Studio
{
    public sealed class WorkSpaceManager
    {
        private static WorkSpaceManager _instance = null;

        private ILog logger = LogManager.GetLogger(typeof(WorkSpaceManager));

        private WorkSpace currentWorkSpace;

        private Solution currentSolution = null;

        private int currentProjectId;

        /// <summary>
        /// Set by SaveCurrentWorkSpace when saving threw, and read by CloseAndSaveWorkSpace so a
        /// failed save leaves the workspace open instead of discarding it.
        /// </summary>
        private bool lastSaveFailed;

        public event EventHandler<EventArgs> WorkSpaceChanged;
        public event EventHandler<EventArgs> SolutionChanging;
        public event EventHandler<EventArgs> SolutionChanged;

        public WorkSpace CurrentWorkSpace
        {
            get { return currentWorkSpace; }
            private set
            {
                // Clearing through CurrentSolution, not the field, makes listeners get
                // SolutionChanging/SolutionChanged while the old workspace is still current; with
                // no workspace open the solution is left as it is.
                if (currentWorkSpace != null && currentSolution != null)
                {
                    // closing changing solution
                    CurrentSolution = null;
                }

                currentWorkSpace = value;
            }
        }

        public CalviNor.GIS.LayerManager.LayerManager CurrentLayerManager
        {
            get;
            set;
        }

        public Solution CurrentSolution
        {
            get { return currentSolution; }
            private set
            {
                // With no workspace open the whole setter is skipped, so the value is dropped and
                // no event fires; for example SetActiveSolution with no workspace leaves
                // currentSolution unchanged.
                if (CurrentWorkSpace != null)
                {
                    CurrentWorkSpace.Changed = true;

                    // Fire Solution Changing even before effectivly changing the value
                    if (null != SolutionChanging)
                    {
                        SolutionChanging(this, new EventArgs());
                    }

                    currentSolution = value;

                    if (currentSolution == null)
                    {
                        // An empty SolutionName is how the load methods tell that a workspace has
                        // no solution; they test it with IsNullOrEmpty.
                        CurrentWorkSpace.SolutionName = String.Empty;
                    }
                    else
                    {
                        CurrentWorkSpace.SolutionName = CurrentSolution.SolutionName;
                    }

                    // Fire Solution Change Event
                    if (null != SolutionChanged)
                    {
                        SolutionChanged(this, new EventArgs());
                    }
                }
            }
        }

        public int CurrentProjectId
        {
            get { return currentProjectId; }
            set { currentProjectId = value; }
        }

        /// <summary>
        /// Backing field for CurrentSimulationId.
        /// </summary>
        private int fromSimulationId;

        public int CurrentSimulationId
        {
            get { return fromSimulationId; }
            set { fromSimulationId = value; }
        }

        /// <summary>
        /// The first instance built becomes Instance; any later construction, directly or through
        /// Instance, throws.
        /// </summary>
        public WorkSpaceManager()
        {
            if (_instance != null)
            {
                throw new Exception("This is a Singleton, use Instance instead...");
            }
            
            // At this point currentWorkSpace is null, so the setter skips closing a solution and
            // only stores null.
            CurrentWorkSpace = null;

            _instance = this;
        }

        /// <summary>
        /// Singleton implementation.
        /// </summary>
        public static WorkSpaceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WorkSpaceManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Rejects a name the validator refuses against all stored workspaces, returning its
        /// message and leaving the current state untouched; otherwise the new workspace exists only
        /// in memory until SaveCurrentWorkSpace stores it.
        /// </summary>
        public string CreateNewWorkSpace(string workSpaceName, CalviNor.GIS.LayerManager.LayerManager layerManager)
        {
            string validationMessage;
            using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                IStudioDAL dal = new StudioDAL(scope);
                validationMessage = ObjectValidator.ValidateWorkspaceName(workSpaceName, dal.WorkSpace.GetAll());
            }
            if (!string.IsNullOrEmpty(validationMessage))
                return validationMessage;

            CurrentWorkSpace = new WorkSpace(workSpaceName);
            CurrentLayerManager = layerManager;
            
            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());

            return validationMessage;
        }
        
        public string LoadWorkSpaceByName(string workSpaceName, CalviNor.GIS.LayerManager.LayerManager layerManager, IProgress<Tuple<int, string>> progressIndicator, CancellationToken cts)
        {
            using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.GetInstance().NewISessionScope(false))
            {
                IStudioDAL dal = new StudioDAL(scope);
                progressIndicator.Report(new Tuple<int, string>(10, "Loading Workspace"));
                // An unknown name sets the workspace to null, which also closes any open solution,
                // and returns before WorkSpaceChanged fires.
                CurrentWorkSpace = dal.WorkSpace.GetByName(workSpaceName);
                if (CurrentWorkSpace == null)
                    return "Workspace does not exits.";

                if (WorkSpaceChanged != null)
                    WorkSpaceChanged(this, new EventArgs());


                // A layer file that fails to load is only logged, so the workspace still opens
                // with whatever layers the manager already holds.
                try
                {
                    progressIndicator.Report(new Tuple<int, string>(60, "Loading Layers"));
                    layerManager.LoadLayerManagerFromXML(Path.Combine(Configuration.CurrentConfiguration.LayerManagerFolder, CurrentWorkSpace.LayerManagerFile));
                }
                catch (Exception ex)
                {
                    logger.Warn("Failed to load layers", ex);
                }

                if (!String.IsNullOrEmpty(CurrentWorkSpace.SolutionName))
                {
                    progressIndicator.Report(new Tuple<int, string>(80, "Loading Solution"));

                    // The field is written directly, so SolutionChanging is not raised and the
                    // workspace is not flagged as changed; only SolutionChanged fires below.
                    currentSolution = dal.Solution.GetByName(CurrentWorkSpace.SolutionName);

                    if (null != SolutionChanged)
                    {
                        SolutionChanged(this, new EventArgs());
                    }

                    // A stored solution name with no matching record returns the same message as a
                    // missing workspace, but the workspace stays open without a solution.
                    if (Instance.CurrentSolution == null)
                        return "Workspace does not exits.";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Imports a solution from a zip file into a new workspace
        /// </summary>
        /// <param name="zipFileName">The file (with path) from which the solution will be imported</param>
        /// <param name="destinationDirectory">The folder where the solution will be extracted</param>
        /// <param name="layerManager"></param>
        /// <returns></returns>
        public string ImportSolutionFromZipFile(string zipFileName, string destinationDirectory, CalviNor.GIS.LayerManager.LayerManager layerManager)
        {
            string newSolutionName;
            
            // The import reports the new solution's name through the out parameter, and the new
            // workspace is named after it.
            string validationError = SolutionHandler.ImportSolution(zipFileName, destinationDirectory, out newSolutionName);
            if (!string.IsNullOrEmpty(validationError))
                return validationError;

            validationError = CreateNewWorkSpace(newSolutionName, layerManager);
            if (!string.IsNullOrEmpty(validationError))
                return validationError;

            // The scope is disposed in finally, the same effect as a using block, so it is
            // released even if the lookup throws.
            ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                IStudioDAL dal = new StudioDAL(scope);
                // Assigning through the setter raises both solution events, stores the name in the
                // workspace and flags it changed; if no solution has that name, null is stored and
                // the method still returns an empty string.
                CurrentSolution = dal.Solution.GetByName(newSolutionName);
            }
            finally
            {
                if (scope != null)
                    scope.Dispose();
            }
            
            return string.Empty;

        }

        /// <summary>
        /// Unlike LoadWorkSpaceByName, this takes a WorkSpace object and leaves opening its
        /// solution to the explorer window by name.
        /// </summary>
        public string LoadWorkSpace(WorkSpace workSpace, CalviNor.GIS.LayerManager.LayerManager layerManager, ExplorerWindow explorer, IProgress<Tuple<int, string>> progressIndicator, CancellationToken cts)
        {
            string result = string.Empty;
            try
            {                

                progressIndicator.Report(new Tuple<int, string>(10, "Setting Workspace"));
                CurrentWorkSpace = workSpace;

                try
                {
                    progressIndicator.Report(new Tuple<int, string>(60, "Loading Layers"));
                    // Layer errors are caught here so that only other failures reach the outer
                    // handler, which discards the workspace.
                    layerManager.LoadLayerManagerFromXML(Path.Combine(Configuration.CurrentConfiguration.LayerManagerFolder, workSpace.LayerManagerFile));
                }
                catch (Exception ex)
                {
                    logger.Warn("Failed to load layers", ex);
                }

                if (!String.IsNullOrEmpty(workSpace.SolutionName))
                {
                    progressIndicator.Report(new Tuple<int, string>(80, "Loading Solution"));
                    explorer.OpenSolutionFromName(workSpace.SolutionName);
                }
            }
            catch (Exception erro)
            {
                logger.Error("Error importing solution", erro);
                result = "Error importing solution";
                // A failure after the workspace was set resets it to null, so no half-loaded
                // workspace stays current.
                CurrentWorkSpace = null;
            }

            progressIndicator.Report(new Tuple<int, string>(99, "Finishing"));
            
            // Raised on success and on failure, after the 99% progress step.
            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());
            
            return result;
        }

        [Obsolete]
        public string ImportSolution(string fileName, string destinationFolder, CalviNor.GIS.LayerManager.LayerManager layerManager, ExplorerWindow explorer, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            string result;
            string solutionName;
            try
            {
                result = SolutionHandler.ImportSolution(fileName, destinationFolder, out solutionName);
                if (!String.IsNullOrEmpty(result))
                    return result;

                // On this path WorkSpaceChanged fires twice, once inside LoadWorkSpace and once
                // below; an import error returns early and raises none.
                result = LoadWorkSpace(new WorkSpace(solutionName), layerManager, explorer, progress, cts);
            }
            catch (Exception erro)
            {
                CurrentWorkSpace = null;
                result = "Failed to import solution";
                logger.Error(result, erro);
            }

            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());

            return result;
        }

        public void CloseWorkSpaceWithoutSaving(CalviNor.GIS.LayerManager.LayerManager layerManager)
        {
            // Layers go first, then the solution is cleared while the workspace is still set, so
            // its events fire; with no workspace open that clearing step does nothing.
            layerManager.RemoveAllLayers();
            CurrentSolution = null;
            CurrentWorkSpace = null;
            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());
        }

        public void CloseAndSaveWorkSpace(CalviNor.GIS.LayerManager.LayerManager layerManager)
        {
            SaveCurrentWorkSpace(layerManager);
            // A failed save keeps the workspace and layers open so unsaved work is not lost.
            if (lastSaveFailed)
                return;
            CloseWorkSpaceWithoutSaving(layerManager);
        }

        public void SaveCurrentWorkSpace(CalviNor.GIS.LayerManager.LayerManager layerManager)
        {
            // Reset on every call so the flag reflects only this save.
            lastSaveFailed = false;
            try
            {
                using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
                {
                    if (currentWorkSpace != null)
                    {
                        // The layer XML is written before the record; if it throws, the record is
                        // not saved and the catch flags the failure.
                        layerManager.Save(Path.Combine(Configuration.CurrentConfiguration.LayerManagerFolder, CurrentWorkSpace.LayerManagerFile));
                        CurrentWorkSpace.LastSavedTime = DateTime.Now;
                        scope.SaveOrUpdate(CurrentWorkSpace);
                        CurrentWorkSpace.Changed = false;
                    }
                    else
                    {
                        // With no workspace open the user is asked for a name; cancelling saves
                        // nothing and does not count as a failure.
                        using (var dlg = new DlgSaveUnitializedWorkspace())
                        {
                            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                CurrentWorkSpace = new WorkSpace(dlg.WorkSpaceName);
                                CurrentLayerManager = layerManager;
                                layerManager.Save(Path.Combine(Configuration.CurrentConfiguration.LayerManagerFolder,
                                                               CurrentWorkSpace.LayerManagerFile));

                                CurrentWorkSpace.LastSavedTime = DateTime.Now;
                                scope.SaveOrUpdate(CurrentWorkSpace);
                                CurrentWorkSpace.Changed = false;
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Workspace Save failed", e);
                lastSaveFailed = true;
            }

            // Raised after success, failure or cancel alike.
            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());
        }

        /// <summary>
        /// The rename is only in memory; the Changed flag lets a later save store it, and nothing
        /// happens when no workspace is open.
        /// </summary>
        public void SetNewToCurrentWorkSpace(string newName)
        {

            if (currentWorkSpace != null)
            {
                currentWorkSpace.Name = newName;
                currentWorkSpace.Changed = true;

                if (WorkSpaceChanged != null)
                    WorkSpaceChanged(this, new EventArgs());
            }
        }

        public void DeleteWorkSpace(WorkSpace workSpace)
        {
            using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                // An ID of 0 marks a workspace that was never stored, so there is no record to
                // delete.
                if (workSpace.ID != 0)
                    scope.Delete(workSpace);
            }

            string layerManagerFullFileName = Path.Combine(Configuration.CurrentConfiguration.LayerManagerFolder,
                                            workSpace.LayerManagerFile);
            // The layer file is removed even when no record was deleted, and a failed file delete
            // is logged, not thrown; the current workspace is not cleared even if it is the one
            // deleted.
            if (File.Exists(layerManagerFullFileName))
            {
                try
                {
                    File.Delete(layerManagerFullFileName);
                }
                catch (Exception ex)
                {
                    ILog _logger = LogManager.GetLogger(typeof(WorkSpaceManager));
                    _logger.Error("Error deleting Layer Manager XML File", ex);
                }
            }
            if (WorkSpaceChanged != null)
                WorkSpaceChanged(this, new EventArgs());
        }


        /// <summary>
        /// Closes the current workspace, assigning the current Workspace to null
        /// </summary>
        public void CloseCurrentWorkSpace()
        {
            // Unlike CloseWorkSpaceWithoutSaving, this leaves layers untouched and raises no
            // WorkSpaceChanged.
            if (currentWorkSpace != null)
            {
                if (currentSolution != null)
                    CurrentSolution = null; // closes the current solution
                CurrentWorkSpace = null;
            }
        } 

        /// <summary>
        /// Closes the current solution, assigning the current Solution to null
        /// </summary>
        public void CloseCurrentSolution()
        {
            if (currentWorkSpace != null && currentSolution != null)
                CurrentSolution = null;
        }

        /// <summary>
        /// Reloads the current solution within the given session scope, keeping the same workspace
        /// </summary>
        /// <param name="scope">The session scope in which the solution is loaded</param>
        public void LoadSolutionIntoScope(ISessionScope scope)
        {
            // Requires an open solution, since its ID is read from Instance.CurrentSolution; the
            // caller owns the scope and its lifetime.
            IStudioDAL dal = new StudioDAL(scope);                               
            // Re-reading by ID attaches the solution to the given scope; the direct field write
            // raises no events and leaves the Changed flag as it was.
            currentSolution = dal.Solution.GetByID(Instance.CurrentSolution.ID);                        
        }

        /// <summary>
        /// Sets the specific solution as the current in use.
        /// </summary>
        /// <param name="solution">Solution to use</param>
        public void SetActiveSolution(Solution solution)
        {
            // Goes through the setter, so events fire and the workspace is flagged changed, but
            // only while a workspace is open.
            CurrentSolution = solution;
        }

        /// <summary>
        /// Sets the specific solution as the current in use.
        /// </summary>
        /// <param name="newSolutionName">Solution name to use</param>
        public void SetActiveSolution(string newSolutionName)
        {
            Solution s;
            using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IStudioDAL dal = new StudioDAL(scope);
                // A name with no match gives null, which clears the current solution when passed
                // on.
                s = dal.Solution.GetByName(newSolutionName);
            }
            SetActiveSolution(s);
        }
    }
}
