using System;
using System.IO;
using System.ComponentModel;
using MOHID.Studio.Business.Views;
using CalviNor.Utils;
using System.Linq;

namespace MOHID.Studio.Business
{
    /// <summary>
    /// This class has the import process of both types of solution files - *.msln and *mgproj
    /// It can be used to receive a file name (with its full path) and a project folder and it
    /// will do all the validations needed to copy the solution to the target folder and all 
    /// directions changed.
    /// </summary>
    public class SolutionImporter
    {
        #region Properties
        private string fullFileName;
        public string FullFileName
        {
            get { return fullFileName; }
        }


        private string projectFolder;
        public string ProjectFolder
        {
            get { return projectFolder; }
        }

        private string solutionName;
        public string SolutionName
        {
            get
            {
                return solutionName;
            }
        }
        #endregion

        #region Global Variables

        public BackgroundWorker BackgroundWorker;
        public string WorkCompleteMessage;

        /// <summary>
        /// Defaults to false, so the two-argument constructor always takes the ImportSolution path.
        /// </summary>
        private bool projectMohidGui = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor must be called with MOHID Studio project file type with file name and full path and target folder as parameters
        /// </summary>
        /// <param name="fileNameWithPath"></param>
        /// <param name="projectFolderPath"></param>
        public SolutionImporter(string fileNameWithPath, string projectFolderPath)
        {
            fullFileName = fileNameWithPath;
            projectFolder = projectFolderPath;
            BackgroundWorker = new BackgroundWorker();
        }

        /// <summary>
        /// Constructor must be called with MOHID Studio project file type or previous gui project file types projects with file name and full path and target folder as parameters.
        /// If the project is from the previous project format, set mohidGuiProject = true
        /// </summary>
        /// <param name="fileNameWithPath"></param>
        /// <param name="projectFolderPath"></param>
        /// <param name="mohidGuiProject"></param>
        public SolutionImporter(string fileNameWithPath, string projectFolderPath, bool mohidGuiProject) : this(fileNameWithPath, projectFolderPath)
        {
            projectMohidGui = mohidGuiProject;
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// Validates if the selected file to import is ok and all the target directory and writing permissions are ok
        /// </summary>
        /// <returns>Empty string if all ok and a message pointing to the issue if some validation was not ok</returns>
        public string ImportSolutionValidatePath()
        {
            if (fullFileName == string.Empty || !File.Exists(fullFileName))
            {
                return "The selected file was not found";
            }

            if (Directory.Exists(projectFolder))
            {
                // Any file or subfolder at all makes the folder unusable, so an import never mixes
                // with or overwrites existing content.
                if (Directory.GetFiles(projectFolder).Count() + Directory.GetDirectories(projectFolder).Count() > 0)
                {
                    return "Target Directory is not empty!\n\rYou must choose an empty directory as target directory!";
                }
                else
                {
                    if (!FileHandler.IsDirectoryWritable(projectFolder))
                    {
                        return "Target Directory is not writable!\n\rYou must choose a writable directory as target directory!";
                    }
                }

            }
            else
            {
                // CreateDirectory also creates missing parent folders; a failure (bad path, no
                // permission) falls to the catch below and returns a message rather than throwing.
                try
                {
                    //Create project target directory
                    Directory.CreateDirectory(projectFolder);

                    // A folder that was just created can still be read-only, so writability is
                    // checked again here as well.
                    if (!FileHandler.IsDirectoryWritable(projectFolder))
                    {
                        return "Target Directory is not writable!\n\rYou must choose a writable directory as target directory!";
                    }
                }
                catch (Exception)
                {
                    return "The target Directory path does not exists or is not writable!\n\rPlease create first the target directory in a writable location!";
                }
            }
            // An empty string is the only success value; callers should run Execute only after
            // getting it.
            return string.Empty;
        }
        /// <summary>
        /// Executes on a separate thread the solution import, or the conversion if the project is from the previous version (.MGPROJ)
        /// </summary>
        public void Execute()
        {
            // Each call adds another handler, so calling Execute twice on one instance would run
            // the import twice per start, and RunWorkerAsync throws if the worker is still busy.
            BackgroundWorker.DoWork += new DoWorkEventHandler(bw_DoWork);
            BackgroundWorker.RunWorkerAsync();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Thread method that imports the solution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on a worker thread, so WorkCompleteMessage and SolutionName are only
            // dependable after the worker's RunWorkerCompleted event has fired.
            if (!projectMohidGui)
                WorkCompleteMessage = SolutionHandler.ImportSolution(fullFileName, projectFolder, out solutionName);
            else
                WorkCompleteMessage = SolutionHandler.ImportMohidGuiProject(fullFileName, projectFolder, out solutionName);
        }
        #endregion
    }
}
