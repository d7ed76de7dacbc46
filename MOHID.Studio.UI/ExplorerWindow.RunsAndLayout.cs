/*
 * Runs simulations from the explorer window, deletes data folders, tracks the tree selection and
 * lays out the docked panels by hand. Scheduling saves everything and asks a dialog which
 * simulations to run. It then hands them to backgroundWorker1, starts a generated batch file as a
 * new process, or only writes that batch file. The kill handler and IsEngineRunning both read
 * currentRunningEngine, while selecting or double-clicking tree nodes pushes IDs into
 * WorkSpaceManager or raises simulationReopened. Size-change handlers defer their resizing through
 * BeginInvoke so child controls are placed after the panel has its new size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using CalviNor.Models.Base;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using CalviNor.Generic.UI.Controls.FileManagement;
using CalviNor.Studio.API;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.Generic.UI.Controls;
using CalviNor.Generic.UI.Controls.OpenSave;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.DAL.ProjectManagement;
using CalviNor.Shared.Domain;
using CalviNor.Shared.Domain.ProjectManagement.Solution;
using CalviNor.Shared.Domain.ProjectManagement.Project;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using WeifenLuo.WinFormsUI.Docking;
using MOHID.UI.Studio;
using MOHID.Studio.Business.Views;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using ExplorerWindowRes = CalviNor.Generic.UI.Controls.Properties.Resources;

namespace MOHID.Studio.UI
{
    public partial class ExplorerWindow : DockContent, IExplorerWindowAPI
    {
        /// <summary>
        /// Kill current engine
        /// </summary>
        private void ucModelController1_KillRequested(object sender, EventArgs e)
        {
            // Any exception from the confirmation or from the shutdown is caught here and not
            // shown to the user.
            try
            {
                if (currentRunningEngine != null)
                {
                    // Only an explicit Yes stops the engine; No and Cancel both leave it running.
                    if (System.Windows.Forms.MessageBox.Show(ExplorerWindowRes.ExplorerWindow_ucModelController1_KillRequested_Stop_current_model_, ExplorerWindowRes.ExplorerWindow_ucModelController1_KillRequested_Stop_Model, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        currentRunningEngine.ShutDownEngine();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Changes visibility of tree view panel
        /// </summary>
        private void ucModelController1_CollapsingChanged(object sender, EventArgs e)
        {
            // The resize is queued with BeginInvoke rather than run inline, so it runs after this
            // handler returns and reads the controller's height once the change in collapse state
            // has been processed.
            BeginInvoke(new MethodInvoker(ChangeSizeOfTreeViewPanel));
        }

        /// <summary>
        /// Execute Current Simulation
        /// </summary>
        public void ScheduleSimulations()
        {
            // The project given to the dialog follows the selected node. A solution node, another
            // node type or no selection leaves it null, while simulation, data-folder and project
            // nodes supply their own Project.
            Project currentProject = null;

            if (CurrentNode is SolutionTreeNode)
            {
                currentProject = null;
            }
            else if (CurrentNode is SimulationTreeNode)
            {
                currentProject = ((SimulationTreeNode)CurrentNode).Project;
            }
            else if (CurrentNode is GeneralDataFolderTreeNode)
            {
                currentProject = ((GeneralDataFolderTreeNode)CurrentNode).Project;
            }
            else if (CurrentNode is ProjectTreeNode)
            {
                currentProject = ((ProjectTreeNode)CurrentNode).Project;
            }

            //auto save before  execution
            buttonSpecHeaderGroupSaveAll_Click(null, null);

            // The dialog receives true only when backgroundWorker1 is not busy, that is, when a
            // new RunWorkerAsync call would not be rejected.
            using (UI.ProjectManagement.DlgScheduleSimulations scheduleDialog = new UI.ProjectManagement.DlgScheduleSimulations(!backgroundWorker1.IsBusy))
            {
                // Requires the tree's first root node to be a SolutionTreeNode; this cast sits
                // outside any try block, so another node type there ends the method with an
                // InvalidCastException.
                scheduleDialog.Solution = ((SolutionTreeNode)treeView1.Nodes[0]).Solution;
                scheduleDialog.Project = currentProject;

                if (scheduleDialog.ShowDialog() == DialogResult.OK)
                {
                    // An OK with an empty selection does nothing, not even cleaning time series
                    // files.
                    if (scheduleDialog.SimulationsToExecute.Count > 0)
                    {
                        // Time series files of the chosen simulations are cleaned before each of
                        // the three schedule types, including the case that only writes a batch
                        // file.
                        cleanTimeSeriesFiles(scheduleDialog.SimulationsToExecute);

                        switch (scheduleDialog.ScheduleType)
                        {
                            case UI.ProjectManagement.DlgScheduleSimulations.ScheduleTypes.InSideStudio:
                                ucModelController1.Expand();
                                // The worker receives the simulations and both logging flags
                                // packed in one object array in this order, so whatever unpacks it
                                // must use the same positions.
                                object[] args = new object[] { scheduleDialog.SimulationsToExecute, scheduleDialog.LogDT, scheduleDialog.LogCPU };
                                backgroundWorker1.RunWorkerAsync(args);
                                break;
                            case UI.ProjectManagement.DlgScheduleSimulations.ScheduleTypes.SeparateProcess:
                                try
                                {
                                    // SeparateProcess and BatchFile use the same batch file
                                    // writer; here the written file is executed at once.
                                    SolutionHandler.CreateExecutionBatchFile(scheduleDialog.BatchFileName, scheduleDialog.SimulationsToExecute, scheduleDialog.LogDT, scheduleDialog.LogCPU);

                                    Process newExecutionProcess = new Process();
                                    newExecutionProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                    newExecutionProcess.StartInfo.FileName = scheduleDialog.BatchFileName;
                                    newExecutionProcess.Start();
                                    // Priority is applied only after Start, because a Process
                                    // object has no underlying process to adjust before it is
                                    // started.
                                    newExecutionProcess.PriorityClass = scheduleDialog.Priority;
                                }
                                catch (Exception ex)
                                {
                                    // The message joins the exception text with one level of inner
                                    // exception text, separated by a space.
                                    string message = ex.Message;

                                    if (ex.InnerException != null)
                                    {
                                        message += (" " + ex.InnerException.Message);
                                    }

                                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                break;
                            case UI.ProjectManagement.DlgScheduleSimulations.ScheduleTypes.BatchFile:
                                try
                                {
                                    SolutionHandler.CreateExecutionBatchFile(scheduleDialog.BatchFileName, scheduleDialog.SimulationsToExecute, scheduleDialog.LogDT, scheduleDialog.LogCPU);
                                    // Only the file is produced here; nothing is executed, and the
                                    // user is shown its path.
                                    MessageBox.Show("Batch File:\n" + scheduleDialog.BatchFileName + "\ngenerated!", ExplorerWindowRes.ExplorerWindow_toolStripMenuItemShowTopology_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                catch (Exception ex)
                                {
                                    string message = ex.Message;

                                    if (ex.InnerException != null)
                                    {
                                        message += (" " + ex.InnerException.Message);
                                    }

                                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete selected general data folder tree node
        /// </summary>
        private void deleteFolder()
        {
            GeneralDataFolderTreeNode node;

            // An exception outside the delete itself lands in the outer catch, which reuses the
            // project-removal resource strings for its message.
            try
            {
                // The 'as' cast yields null when the selection is not a GeneralDataFolderTreeNode;
                // reading node.Text then throws, and the outer catch handles it.
                node = treeView1.SelectedNode as GeneralDataFolderTreeNode;

                if (MessageBox.Show(String.Format(ExplorerWindowRes.ExplorerWindow_deleteFolder_1, node.Text, node.Directory), ExplorerWindowRes.ExplorerWindow_deleteFolder_Delete_directory, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // The directory is deleted recursively before the node is removed. If
                        // deletion fails, the tree keeps the node and the inner error message is
                        // shown.
                        System.IO.Directory.Delete(node.Directory, true);
                        node.Remove();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(ExplorerWindowRes.ExplorerWindow_deleteFolder_2, ExplorerWindowRes.ExplorerWindow_deleteFolder_Delete_directory, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(ExplorerWindowRes.ExplorerWindow_RemoveProject_4, ExplorerWindowRes.ExplorerWindow_RemoveProject_Remove_domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Signals that a tree node has changed.
        /// </summary>
        private void OnTreeNodeChanged()
        {            
            // Raises currentNodeChanged only when it has subscribers, with this window as sender
            // and empty event arguments.
            if (currentNodeChanged != null)
                currentNodeChanged(this, new EventArgs());
        }

        #region Layout

        /// <summary>
        /// Called to change the sizes of the elements inside the tree view panel.
        /// Necessary since a component factory issue
        /// </summary>
        protected void ChangeSizeOfTreeViewPanel()
        {
            // The tree and the controller each get a 3-pixel margin on both sides, hence the width
            // minus 6.
            int width = kryptonHeaderGroup1.Panel.Width - 6;

            // The controller sits 7 pixels above the panel bottom; for example, a panel 500 high
            // with a 120-high controller puts it at Y = 373.
            Point positionModelController = new Point(3, kryptonHeaderGroup1.Panel.Height - 7 - ucModelController1.Height);

            // The tree fills the space above, less 3 pixels of top margin and 3 of gap: with Y =
            // 373 the tree is 367 high. Only its size is set here, not its location.
            int TreeViewHeight = positionModelController.Y - 3 - 3;

            treeView1.Size = new Size(width, TreeViewHeight);
            ucModelController1.Size = new Size(width, ucModelController1.Height);
            ucModelController1.Location = positionModelController;
        }

        /// <summary>
        /// Changes layout. Only way to layout correctly the split container.
        /// If one do it inside Initialize Component does not work
        /// </summary>
        private void kryptonSplitContainer3_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // Size changes raised before the panel's handle exists are skipped. After that, the
            // resize is deferred with BeginInvoke until the current layout pass has finished.
            if (kryptonSplitContainer3.Panel1.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonSplitContainer3_Panel1_ChangeSize));
            }
        }

        /// <summary>
        /// Changes layout. Only way to layout correctly the split container.
        /// If one do it inside Initialize Component does not work
        /// </summary>
        private void kryptonSplitContainer3_Panel1_ChangeSize()
        {
            // The null check covers calls made before the header group exists. With Panel1 at 400
            // by 300, the group becomes 396 by 296 at (2, 2), and the grid is inset the same way
            // inside the group's inner panel.
            if (kryptonHeaderGroupFiles != null)
            {
                kryptonHeaderGroupFiles.Location = new Point(2, 2);
                kryptonHeaderGroupFiles.Size = new Size(kryptonSplitContainer3.Panel1.Width - 4, kryptonSplitContainer3.Panel1.Height - 4);

                fileViewKryptonDataGridView.Location = new Point(2, 2);
                fileViewKryptonDataGridView.Size = new Size(kryptonHeaderGroupFiles.Panel.Size.Width - 4, kryptonHeaderGroupFiles.Panel.Size.Height - 4);
            }            
        }

        /// <summary>
        /// Same deferred pattern as for kryptonSplitContainer3, applied to the HDF file list in the
        /// first panel of kryptonSplitContainer4.
        /// </summary>
        void kryptonSplitContainer4_Panel1_SizeChanged(object sender, EventArgs e)
        {
            if (kryptonSplitContainer4.Panel1.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonSplitContainer4_Panel1_ChangeSize));
            }
        }

        /// <summary>
        /// Insets the HDF header group by 2 pixels on each side and fits its grid inside the
        /// group's inner panel, as the other ChangeSize methods do.
        /// </summary>
        private void kryptonSplitContainer4_Panel1_ChangeSize()
        {
            if (kryptonHeaderGroupHDFFiles != null)
            {
                kryptonHeaderGroupHDFFiles.Location = new Point(2, 2);
                kryptonHeaderGroupHDFFiles.Size = new Size(kryptonSplitContainer4.Panel1.Width - 4, kryptonSplitContainer4.Panel1.Height - 4);

                hdfFileKryptonDataGridView.Location = new Point(2, 2);
                hdfFileKryptonDataGridView.Size = new Size(kryptonHeaderGroupHDFFiles.Panel.Size.Width - 4, kryptonHeaderGroupHDFFiles.Panel.Size.Height - 4);
            }
        }

        /// <summary>
        /// Same deferred pattern for the time series file list in the second panel of
        /// kryptonSplitContainer4.
        /// </summary>
        void kryptonSplitContainer4_Panel2_SizeChanged(object sender, EventArgs e)
        {
            if (kryptonSplitContainer4.Panel2.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonSplitContainer4_Panel2_ChangeSize));
            }
        }

        /// <summary>
        /// Changes layout. Only way to layout correctly the split container.
        /// If one do it inside Initialize Component does not work
        /// </summary>
        private void kryptonSplitContainer4_Panel2_ChangeSize()
        {
            // The grid size is derived from the group's inner panel, so the group must be resized
            // first, as done here.
            if (kryptonHeaderGroupTSFiles != null)
            {
                kryptonHeaderGroupTSFiles.Location = new Point(2, 2);
                kryptonHeaderGroupTSFiles.Size = new Size(kryptonSplitContainer4.Panel2.Width - 4, kryptonSplitContainer4.Panel2.Height - 4);

                timeSeriesFileKryptonDataGridView.Location = new Point(2, 2);
                timeSeriesFileKryptonDataGridView.Size = new Size(kryptonHeaderGroupTSFiles.Panel.Size.Width - 4, kryptonHeaderGroupTSFiles.Panel.Size.Height - 4);
            }
        }
        #endregion 

        #region Properties

        /// <summary>
        /// Layer manager
        /// </summary>
        public LayerManager LayerManager
        {
            get { return layerManager; }
            set { layerManager = value; }
        }

        /// <summary>
        /// Explorer styles manager
        /// </summary>
        public StyleManager StyleManager
        {
            get { return styleManager; }
            set { styleManager = value; }
        }

        /// <summary>
        /// Get current selected node
        /// </summary>
        public System.Windows.Forms.TreeNode CurrentNode
        {
            get
            {
                // Returns null when nothing is selected, in which case ScheduleSimulations passes
                // a null project to its dialog.
                return treeView1.SelectedNode;
            }
        }

        /// <summary>
        /// Checks if any engine is running
        /// </summary>
        public bool IsEngineRunning
        {
            get
            {
                // True whenever a running-engine reference is held; the kill handler tests the
                // same field before asking to stop.
                return (currentRunningEngine == null) ? false : true;
            }
        }

        public CalviNor.XYGraph.UI.XYGraphModuleStudio XYGraphModule
        {
            get { return xyGraphModule; }
            set { xyGraphModule = value; }
        }

        #endregion
        #region Events

        /// <summary>
        /// Update when user change the selection in explorer
        /// </summary>
        private void treeView1_AfterSelect_1(object sender, TreeViewEventArgs e)
        {
            // Each selection rewrites both workspace IDs, using -1 for no project or no
            // simulation; a simulation node sets both from its own project and simulation.
            if (e.Node is SimulationTreeNode)
            {
                SimulationTreeNode simNode = e.Node as SimulationTreeNode;
                WorkSpaceManager.Instance.CurrentProjectId = simNode.Project.ID;
                WorkSpaceManager.Instance.CurrentSimulationId = simNode.Simulation.ID;
            }
            else if (e.Node is ProjectTreeNode)
            {
                ProjectTreeNode projectNode = e.Node as ProjectTreeNode;
                WorkSpaceManager.Instance.CurrentProjectId = projectNode.Project.ID;
                WorkSpaceManager.Instance.CurrentSimulationId = -1;
            }
            else
            {
                WorkSpaceManager.Instance.CurrentProjectId = -1;
                WorkSpaceManager.Instance.CurrentSimulationId = -1;
            }            
        }

        private void buttonSpecHeaderGroupExportExcel_Click(object sender, EventArgs e)
        {
            // Acts on the current row of fileViewBindingSourceDataTS; with no current file the
            // click does nothing.
            FileView currentFile = fileViewBindingSourceDataTS.Current as FileView;
            if (currentFile != null)
            {
                try
                {
                    // Files whose extension is not .csv are treated as MOHID time series files and
                    // converted before opening.
                    if (!selectTimeSeriesIsCSV())
                    {
                        MOHIDTimeSeriesReader aTSReader = new MOHIDTimeSeriesReader(currentFile.FullFileName, FileAccess.Read);

                        // The CSV goes into the temp folder under the source's base name, so a
                        // file named Tide.srh becomes Tide.csv there, and two series with the same
                        // base name share one temp path.
                        string csvFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(currentFile.FullFileName) + ".csv");
                        aTSReader.ExportToCSV(csvFile);

                        // The path is wrapped in quotes so that a folder with spaces reaches Excel
                        // as one argument; excel.exe has to be startable by that name.
                        System.Diagnostics.Process.Start("excel.exe", "\"" + csvFile + "\"");
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("excel.exe", "\"" + currentFile.FullFileName + "\"");
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxHandler.ShowErrorMessage("Error in exporting time series to Excel.", "Error", ex);
                }
            }
        }

        /// <summary>
        /// Checks if selected time series is binary and needs to be converted to CSV format
        /// </summary>
        private bool selectTimeSeriesIsCSV()
        {
            FileView currentFile = fileViewBindingSourceDataTS.Current as FileView;
            // The extension is lowercased before comparing, so .CSV and .Csv also count; a missing
            // current file returns false.
            if (currentFile != null && Path.GetExtension(currentFile.FullFileName).ToLower() == ".csv")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Empty handler; reopening a simulation is done in treeView1_NodeMouseDoubleClick.
        /// </summary>
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Open complete simulation
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node is SimulationTreeNode)
            {
                Simulation sim = ((SimulationTreeNode)e.Node).Simulation;

                if (sim != null)
                {
                    // A NotImplementedException from this block is ignored without a message,
                    // while any other exception is reported to the user.
                    try
                    {
                        // Sets the process-wide working directory to the project's data directory.
                        // It stays in effect after this handler for every relative path the
                        // application resolves.
                        System.Environment.CurrentDirectory = sim.Project.DataDirectory;

                        INumericalModel model = SolutionHandler.GetModelByName(sim.Project.NumericalModelName);

                        // The model definition is read from the simulation's Nomfich file; for
                        // example, SimulationID 7 gives Nomfich_7.dat in the data directory.
                        string nomfich_SimID_dat = Path.Combine(sim.Project.DataDirectory, "Nomfich_" + sim.SimulationID + ".dat");

                        // The 'as' cast turns any result that is not an object array into null,
                        // and then no event is raised.
                        object[] res = model.GetObjectDefinitionFromModelSimulation(nomfich_SimID_dat) as object[];

                        if (res != null)
                        {
                            if (simulationReopened != null)
                            {
                                // The simulation object is appended last to the model's result
                                // array, so handlers of simulationReopened find it at the final index.
                                res = res.Concat(new object[] { sim }).ToArray<object>();
                                simulationReopened(res, new EventArgs());
                            }
                        }
                    }
                    catch (NotImplementedException)
                    {
                    }
                    catch (Exception ex)
                    {
                        MessageBoxHandler.ShowErrorMessage("Error reloading simulation.", "Error", ex);
                    }
                }

            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only on explicit disposal, and the
            // base DockContent then does its own cleanup.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
