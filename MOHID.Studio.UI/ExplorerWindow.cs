/*
 * Part of the explorer window: it renames data folders on disk from the tree, builds the solution
 * tree of projects, nested projects and simulations, and creates, opens and removes projects and
 * simulations. It also copies and pastes simulation data files and deletes result files. Most
 * database work opens a session scope from BDManagerBaseClass and loads the current solution from
 * WorkSpaceManager into it before reading or changing entities. The tree is built in one order:
 * solution node, then root projects with general folders and simulations, then child projects.
 * When the solution changes, file watchers are removed before open editors are saved and closed,
 * and the tree is then rebuilt or cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.LicenseManager;
using CalviNor.LicenseManager.Forms;
using CalviNor.Studio.API;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.Business.Views;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.ModuleProperties;
using MOHID.Studio.UI.ProjectManagement;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using WeifenLuo.WinFormsUI.Docking;


namespace MOHID.Studio.UI
{
    public partial class ExplorerWindow : DockContent, IExplorerWindowAPI
    {
        # region Treeview Node Edit
        /// <summary>
        /// The label is null when the user cancels the edit or leaves the text unchanged; the
        /// handler then cancels and starts editing again, so the node stays in edit mode.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The parent's Directory is the folder that holds the renamed folder, so the new full
            // path is built from it.
            var parentDirectoryNode = e.Node.Parent as GeneralDataFolderTreeNode;
            string newName;

            if (e.Label == null)
            {
                newName = e.Node.Text;

                e.CancelEdit = true;
                e.Node.BeginEdit();
            }
            else
            {
                newName = e.Label;

                // IndexOfAny returns -1 when the name has no character that is invalid in a file
                // name; a name such as "run:1" gives 3, and the edit is refused and reopened.
                int position = newName.IndexOfAny(Path.GetInvalidFileNameChars());
                if (position >= 0)
                {
                    MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_1, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                    return;
                }

                // For example, a parent Directory of "Data" and a new name "Grid2" give
                // "Data\Grid2" as the target path.
                var newDir = Path.Combine(parentDirectoryNode.Directory, newName);

                // An existing target folder is refused before any move, so no folder on disk is
                // overwritten or merged.
                if (Directory.Exists(newDir))
                {
                    MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_3, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_2, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                    return;
                }

                var currNode = e.Node as GeneralDataFolderTreeNode;
                try
                {
                    // The old directory is moved to the new name and the node is pointed at it.
                    // An error from moving the folder or setting Directory reopens the edit.
                    Directory.Move(currNode.Directory, newDir);
                    currNode.Directory = newDir;
                    currNode.EndEdit(false); // false means label has changed
                }
                catch (Exception)
                {
                    MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_4, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_treeView1_AfterLabelEdit_2, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                    return;
                }
                // Only a successful rename reaches this line. It turns label editing off for the
                // whole tree, so another rename needs LabelEdit set to true again.
                treeView1.LabelEdit = false;
            }
        }
        # endregion

        # region Implementation of IExplorerWindowAPI interface

        /// <summary>
        /// Opens the solution file.
        /// </summary>
        public bool OpenSolutionFromName(string solutionName)
        {
            // The context menu is enabled before the lookup, so it stays enabled even when the
            // named solution is not found.
            contextMenuStripTreeView.Enabled = true;

            // A single scope spans the solution lookup, the path check, the edit dialogs and the
            // building of the tree, so entities edited in the dialogs are the ones used for the
            // nodes.
            using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                WorkSpaceManager.Instance.SetActiveSolution(solutionName);


                // When no solution became current, a warning is shown and true is returned without
                // building any tree.
                if (WorkSpaceManager.Instance.CurrentSolution == null)
                {
                    MessageBox.Show(string.Format(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenSolutionFromName_2, solutionName), CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenSolutionFromName_3, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
                WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);

                // Projects whose stored paths fail the check are shown one by one in the edit
                // dialog so that their paths can be corrected.
                var invalidPath = SolutionHandler.SolutionCheckInvalidPath(WorkSpaceManager.Instance.CurrentSolution);

                if (invalidPath.Count > 0)
                {
                    MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenSolutionFromName_5, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenSolutionFromName_3, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    foreach (Project p in invalidPath)
                    {
                        var dlg = new DlgProjectAddOrEdit(scope, p);
                        using (dlg)
                        {
                            dlg.ShowDialog();
                            // Cancel on any dialog closes the whole solution and returns false,
                            // even if earlier projects were already corrected.
                            if (dlg.DialogResult == DialogResult.Cancel)
                            {
                                //Close solution
                                WorkSpaceManager.Instance.CloseCurrentSolution();
                                return false;
                            }
                        }
                    }
                }


                // The tree is built only while a solution is current.
                if (WorkSpaceManager.Instance.CurrentSolution != null)
                {
                    var solutionNode = new SolutionTreeNode(WorkSpaceManager.Instance.CurrentSolution);
                    //Force instantiation of all projects.

                    foreach (Project project in WorkSpaceManager.Instance.CurrentSolution.Projects)
                    {
                        // A project whose root directory is missing gets no node and no file
                        // watchers, and it is skipped without any message.
                        if (!Directory.Exists(project.RootDirectory)) continue;

                        // Project directories are created for every project with an existing root,
                        // nested ones included, before any node for that project is built.
                        SolutionHandler.CreateProjectDirectories(project);

                        // Only top-level projects get a node here; nested projects are reached
                        // through their father's ChildProjects below.
                        if (project.FatherProject == null)
                        {
                            var projectTreeNode = new ProjectTreeNode(project);
                            createProjectFileWatchers(project);
                            solutionNode.Nodes.Add(projectTreeNode);
                            // The general folders node is added first, so it comes before the
                            // simulation nodes under the project.
                            projectTreeNode.Nodes.Add(fillGeneralFolders(projectTreeNode));
                            addRootSimulationNodes(projectTreeNode, project);

                            // Each child project is attached under its father's node by
                            // addChildProjectNodes.
                            foreach (Project childProject in project.ChildProjects)
                            {
                                addChildProjectNodes(projectTreeNode, childProject);
                            }
                        }
                    }

                    // The solution node is added to the tree only after all of its child nodes are
                    // built.
                    insertTopNode(solutionNode);
                }
            }

            return true;
        }

        /// <summary>
        /// Before the current solution changes, the watchers for its projects are removed, changed
        /// editors are saved, and every content in dockPanel1 is closed.
        /// </summary>
        private void WorkSpace_SolutionChanging(object sender, EventArgs eventArgs)
        {
            if (WorkSpaceManager.Instance.CurrentSolution != null)
            {
                // Remove file watchers before saving solution domains. Otherwise changes in the file properties (example BackColor) will trigger a file acess event.
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IStudioDAL dal = new StudioDAL(scope);
                    // The solution is read again by ID in a new scope, so the projects whose
                    // watchers are removed are the ones stored in the database.
                    Solution solution = dal.Solution.GetByID(WorkSpaceManager.Instance.CurrentSolution.ID);
                    foreach (Project p in solution.Projects)
                        removeProjectFileWatchers(p);
                }
            }
            // Only ModulePropertiesForm contents of the module properties dock panel are handled;
            // other contents are skipped.
            foreach (IDockContent fileExplorer in ModulePropertiesManager.Instance.DockPanel.Contents)
            {
                if (fileExplorer is ModulePropertiesForm)
                {
                    // Because of the short-circuit in the test below, a file with no changes is
                    // saved with no prompt, and a changed file is saved only when the answer is
                    // Yes.
                    var manager = fileExplorer as ModulePropertiesForm;

                    // A changed file is saved only when the user answers Yes to this prompt.
                    if (!manager.FileChanged ||
                        MessageBox.Show("Save file?\n" + manager.FileName, @"Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        manager.SaveFile();
                }
            }

            // The loop relies on each Close removing the content from dockPanel1.Contents; it ends
            // once the collection is empty.
            while (dockPanel1.Contents.Count > 0)
            {
                dockPanel1.Contents[0].DockHandler.Close();
            }
        }

        /// <summary>
        /// Responds after the solution has changed: without a current solution the tree is cleared
        /// and disabled; otherwise the tree is rebuilt the same way as in OpenSolutionFromName, but
        /// without the invalid path check.
        /// </summary>
        private void WorkSpace_SolutionChanged(object sender, EventArgs eventArgs)
        {
            if (WorkSpaceManager.Instance.CurrentSolution == null)
            {
                treeView1.Nodes.Clear();
                // Calling the select handler with null arguments and refreshing the list with null
                // resets the views that depend on the selected node.
                treeView1_AfterSelect(null, null);
                refreshListView(null);

                treeView1.Enabled = false;
                contextMenuStripTreeView.Enabled = false;

                // The secondary heading shows a text saying that no solution is open.
                kryptonHeaderGroup1.ValuesSecondary.Heading = Properties.Resources.ExplorerWindow_CloseSolution_Description;
            }
            else
            {
                treeView1.Enabled = true;
                contextMenuStripTreeView.Enabled = true;
                using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                {
                    WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);

                    var solutionNode = new SolutionTreeNode(WorkSpaceManager.Instance.CurrentSolution);

                    //Force instantiation of all projects.
                    foreach (Project project in WorkSpaceManager.Instance.CurrentSolution.Projects)
                    {

                        if (!Directory.Exists(project.RootDirectory))
                            continue;

                        SolutionHandler.CreateProjectDirectories(project);

                        if (project.FatherProject == null)
                        {
                            var projectTreeNode = new ProjectTreeNode(project);
                            createProjectFileWatchers(project);
                            solutionNode.Nodes.Add(projectTreeNode);
                            projectTreeNode.Nodes.Add(fillGeneralFolders(projectTreeNode));
                            addRootSimulationNodes(projectTreeNode, project);

                            foreach (Project childProject in project.ChildProjects)
                            {
                                addChildProjectNodes(projectTreeNode, childProject);
                            }
                        }
                    }
                    insertTopNode(solutionNode);
                }
            }
        }


        /// <summary>
        /// Checks whether the license allows one more nested project, and returns false after
        /// showing the license dialog when it does not.
        /// </summary>
        private bool checkMohidStudioNesdedDomainLimitations()
        {
            // Without restricted usage no count is made and the method returns true.
            if (LicenseManager.Instance.UsageIsRestricted)
            {
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);
                    // Counts the projects of the current solution that have a father. For example,
                    // 5 projects with 2 nested pass 2, which does not include the project about to
                    // be created.
                    int nNestedProjects = 0;
                    foreach (Project p in WorkSpaceManager.Instance.CurrentSolution.Projects)
                    {
                        if (p.FatherProject != null)
                            nNestedProjects++;
                    }
                    // An empty or null message from the license manager means the limit is not
                    // reached.
                    string b = LicenseManager.Instance.CheckNumberOfNestedProjects(nNestedProjects);
                    if (!string.IsNullOrEmpty(b))
                    {
                        new DlgLicenseManagement(b).ShowDialog();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Show the dialog to create a new project. If a project node is highlighted on the workspace.
        /// The created project will be nested to the highlighted node. Otherwise it is created at the root level.
        /// </summary>
        public void CreateNewProject()
        {
            // The nested-project limit is checked only when the selection is a project node,
            // because only then is the new project nested.
            if (treeView1.SelectedNode is ProjectTreeNode)
            {
                if (!checkMohidStudioNesdedDomainLimitations())
                    return;
            }
            // The new project has the default name "New Domain", which can be changed in the
            // dialog.
            var project = new Project
            {
                Name = "New Domain"
            };

            if (treeView1.SelectedNode is ProjectTreeNode)
                project.FatherProject = ((ProjectTreeNode)treeView1.SelectedNode).Project;


            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                using (var dlg = new DlgProjectAddOrEdit(scope, project))
                {
                    // Directories are created and the project is inserted only on OK, so a
                    // cancelled dialog leaves no trace in the solution or on disk.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {    
                        SolutionHandler.CreateProjectDirectories(project);
                        //Add project to solution
                        WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);

                        // The solution is loaded into the same scope that the dialog used, so the
                        // project and the solution are saved in one session.
                        SolutionHandler.InsertProjectIntoSolution(
                            scope,
                            WorkSpaceManager.Instance.CurrentSolution,
                            project);



                        // A nested project's node goes under the selected project node; otherwise
                        // it goes under treeView1.Nodes[0], the solution node.
                        if (treeView1.SelectedNode is ProjectTreeNode)
                        {

                            //Create first level for project
                            var projectFatherTreeNode = new ProjectTreeNode(project);
                            createProjectFileWatchers(project);
                            treeView1.SelectedNode.Nodes.Add(projectFatherTreeNode);
                            projectFatherTreeNode.Nodes.Add(fillGeneralFolders(projectFatherTreeNode));

                        }
                        else
                        {
                            //Create first level for project
                            var projectTreeNode = new ProjectTreeNode(project);
                            createProjectFileWatchers(project);
                            treeView1.Nodes[0].Nodes.Add(projectTreeNode);
                            projectTreeNode.Nodes.Add(fillGeneralFolders(projectTreeNode));
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Lists every project in the database and adds the chosen one to the current solution,
        /// unless it is already there.
        /// </summary>
        public void OpenExistingProject()
        {
            using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IStudioDAL dal = new StudioDAL(scope);

                var dlg = new DlgOpenProject();

                WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);
                // The dialog's list is filled from the same scope that later inserts the chosen
                // project.
                dlg.Projects = dal.Project.GetAll();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    //test solution
                    if (WorkSpaceManager.Instance.CurrentSolution.ProjectsWithChildren.Contains(dlg.Project))
                    {
                        // ProjectsWithChildren also holds nested projects, so a project that is
                        // already nested in the solution is refused too.
                        MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenExistingProject_ + dlg.Project.Name, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_OpenExistingProject_Open_project, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //Add project to solution
                    SolutionHandler.InsertProjectIntoSolution(
                    scope,
                    WorkSpaceManager.Instance.CurrentSolution,
                    dlg.Project);

                    //Create first level for project
                    var projectTreeNode = new ProjectTreeNode(dlg.Project);
                    // Only the project's general folders and root simulations are added here; this
                    // method adds no child project nodes.
                    createProjectFileWatchers(dlg.Project);
                    treeView1.Nodes[0].Nodes.Add(projectTreeNode);
                    projectTreeNode.Nodes.Add(fillGeneralFolders(projectTreeNode));
                    addRootSimulationNodes(projectTreeNode, dlg.Project);
                }
            }
        }

        /// <summary>
        /// Removes the selected project from the solution after the user answers Yes; No and Cancel
        /// do nothing.
        /// </summary>
        public void RemoveProject()
        {
            try
            {
                if (MessageBox.Show(string.Format(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_RemoveProject_1, treeView1.SelectedNode.Text), CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_RemoveProject_Remove_domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                    {
                        IStudioDAL dal = new StudioDAL(scope);
                        // The project is read again by ID in this scope before it is removed.
                        Project p = dal.Project.GetByID(((ProjectTreeNode)treeView1.SelectedNode).Project.ID);
                        WorkSpaceManager.Instance.LoadSolutionIntoScope(scope);

                        SolutionHandler.RemoveProjectFromSolution(
                            scope,
                            p,
                            WorkSpaceManager.Instance.CurrentSolution);

                        // The tree node and the watchers are removed only after the removal from
                        // the solution succeeds. Any exception in these steps, including a
                        // selected node that is not a project node, ends in the error message.
                        treeView1.SelectedNode.Remove();
                        removeProjectFileWatchers(p);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_RemoveProject_4, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_RemoveProject_Remove_domain, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Edits the project of CurrentNode and updates the node's text and tooltip only when the
        /// dialog returns OK.
        /// </summary>
        public void ShowProjectProperties()
        {
            if (treeView1.SelectedNode is ProjectTreeNode)
            {
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IStudioDAL dal = new StudioDAL(scope);
                    // The project is read by ID so that the dialog edits an entity of this scope,
                    // not the one held by the node.
                    Project proj = dal.Project.GetByID(((ProjectTreeNode)CurrentNode).Project.ID);
                    using (var dlg = new DlgProjectAddOrEdit(scope, proj))
                    {
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            CurrentNode.Text = proj.Name;
                            CurrentNode.ToolTipText = proj.RootDirectory;
                        }
                    }
                }
            }
        }


        #endregion

        #region Project Manager

        /// <summary>
        /// Create a new simulation.
        /// </summary>
        public void CreateNewSimulation()
        {
            // The dialog's project comes from the selected project node. A selected simulation
            // node also supplies its simulation as the previous simulation. Any other selection
            // throws, and this method does not catch it.
            using (var dlg = new DlgSimulation())
            {
                if (treeView1.SelectedNode is ProjectTreeNode)
                {
                    dlg.Project = ((ProjectTreeNode)treeView1.SelectedNode).Project;
                }
                else if (treeView1.SelectedNode is SimulationTreeNode)
                {
                    dlg.Project = ((SimulationTreeNode)treeView1.SelectedNode).Project;
                    dlg.PreviousSimulation = ((SimulationTreeNode)treeView1.SelectedNode).Simulation;
                }
                else throw new InvalidOperationException(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_CreateNewSimulation_1);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Simulation sim = dlg.Simulation;
                    // Only a simulation confirmed with OK is added to the explorer.
                    AddSimulationToExplorer(sim);
                }
            }
        }

        /// <summary>
        /// Show the simulation properties.
        /// </summary>
        public void ShowSimulationProperties()
        {
            // The node's name, tooltip and file list are refreshed after the dialog closes,
            // whatever result the dialog returns.
            if (treeView1.SelectedNode is SimulationTreeNode)
            {
                using (var dlg = new DlgSimulation())
                {
                    var node = treeView1.SelectedNode as SimulationTreeNode;
                    dlg.Project = node.Project;
                    dlg.Simulation = node.Simulation;

                    dlg.ShowDialog();
                    //Refresh the node with the simulation data
                    node.Text = dlg.Simulation.Name;
                    node.ToolTipText = dlg.Simulation.Description;
                    refreshListView(node);
                }
            }
        }

        /// <summary>
        /// Deletes the simulation.
        /// </summary>
        public void DeleteSimulation()
        {
            // A template simulation is refused with a warning. Any other simulation is deleted
            // only after the answer Yes, and then its node is removed.
            try
            {
                if (treeView1.SelectedNode is SimulationTreeNode)
                {
                    if (((SimulationTreeNode)treeView1.SelectedNode).Simulation.IsTemplateSimulation)
                    {
                        MessageBox.Show("Template simulations can not be deleted!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    switch (MessageBox.Show(string.Format(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_DeleteSimulation_1, treeView1.SelectedNode.Text), CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_DeleteSimulation_Delete_simulation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            break;
                        case DialogResult.No:
                            break;
                        case DialogResult.Yes:
                            // The node is removed only after DeleteSimulation returns without an
                            // exception.
                            SolutionHandler.DeleteSimulation(((SimulationTreeNode)treeView1.SelectedNode).Simulation, true); // Delete everything inside
                            treeView1.SelectedNode.Remove();
                            break;
                    }

                }
                else throw new InvalidOperationException(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_DeleteSimulation_2);
            }
            catch (Exception)
            {
                MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_DeleteSimulation_3, CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_DeleteSimulation_Delete_simulation, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Project Manager

        # region Copy and Paste Simulations
        /// <summary>
        /// Copies the current simulation.
        /// </summary>
        public void CopyCurrentDataFiles()
        {
            // Save All
            buttonSpecHeaderGroupSaveAll_Click(null, null);

            // All open files are saved first, so the copied files hold the latest edits. With more
            // than one selected row only those rows are copied; otherwise every row is. For
            // example, 1 selected row out of 5 gives all 5 paths.
            var path = new List<string>();

            if (fileViewKryptonDataGridView.SelectedRows.Count > 1)
            {
                foreach (DataGridViewRow row in fileViewKryptonDataGridView.SelectedRows)
                {
                    path.Add((row.DataBoundItem as FileView).FullFileName);
                }
            }
            else
            {
                foreach (DataGridViewRow row in fileViewKryptonDataGridView.Rows)
                {
                    path.Add((row.DataBoundItem as FileView).FullFileName);
                }
            }


            using (var dlg = new DlgCopySimulation(WorkSpaceManager.Instance.CurrentSolution, path))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Pastes the current simulation.
        /// </summary>
        public void PasteCurrentDataFiles()
        {
            // Save All
            buttonSpecHeaderGroupSaveAll_Click(null, null);

            // CurrentNode is cast to SimulationTreeNode, so pasting needs a simulation node to be
            // current; the simulation's ID identifies the paste target.
            using (var dlg = new DlgCompareSimulation(WorkSpaceManager.Instance.CurrentSolution, ((SimulationTreeNode)CurrentNode).Simulation.ID))
            {
                dlg.ShowDialog();
            }
            // The class call on the dialog will take care of compare the paramaters and making the copy.
        }

        # endregion Copy and Paste Simulations
        #region CleanSimulationResults

        /// <summary>
        /// Deletes time series, csv and xls files from the results folder of each simulation in the
        /// map, going through the simulations by their position in each list.
        /// </summary>
        private void cleanTimeSeriesFiles(Dictionary<Project, IList<Simulation>> simulationsToExecute)
        {
            int totalActivesSimulations = 0;

            // Vars for batch runs
            foreach (var pair in simulationsToExecute)
            {
                // After the loop this holds the largest simulation count of any project. The loop
                // below skips a project whose list is shorter than j.
                totalActivesSimulations = Math.Max(totalActivesSimulations, pair.Value.Count);
            }

            // End of Vars for batch runs
            for (int j = 0; j < totalActivesSimulations; j++)
            {
                // Each index round opens its own scope. For example, with project A holding 3
                // simulations and project B holding 1, round 0 handles both and rounds 1 and 2
                // handle only A.
                string resultsDirectory = "";
                using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    IStudioDAL dal = new StudioDAL(scope);
                    Simulation simulationSavedInDb;
                    //Run for each project  
                    foreach (KeyValuePair<Project, IList<Simulation>> pair in simulationsToExecute)
                    {
                        if (j >= pair.Value.Count)
                            continue;
                        simulationSavedInDb = pair.Value[j];
                        // The simulation is read again by ID so that its Project and SimulationID
                        // come from this scope.
                        simulationSavedInDb = dal.Simulation.GetByID(simulationSavedInDb.ID);

                        // The folder is named "Run" plus the simulation's SimulationID, so
                        // SimulationID 7 gives "Run7" under the project's results directory.
                        resultsDirectory = Path.Combine(simulationSavedInDb.Project.ResDirectory, "Run" + simulationSavedInDb.SimulationID.ToString());

                        // A simulation without a results folder is skipped.
                        if (!Directory.Exists(resultsDirectory))
                            continue;

                        // A file open in a module properties editor is closed without saving
                        // before it is deleted, so the editor does not keep working on a file that
                        // no longer exists. A failed deletion is logged and the loop goes on with
                        // the next file.
                        foreach (string file in Directory.GetFiles(resultsDirectory, "*.s*"))
                        {
                            try
                            {
                                if (ModulePropertiesManager.Instance.GetByFileName(file) != null)
                                {
                                    var openFile = ModulePropertiesManager.Instance.GetByFileName(file);
                                    openFile.CloseWithoutSaving();
                                }

                                File.Delete(file);
                            }
                            catch (Exception ex)
                            {
                                this.logger.Error("Error deleting Time Series File: " + file, ex);
                            }
                        }

                        // The csv and xls passes delete files without checking for open editors;
                        // their failures are also logged per file.
                        foreach (string file in Directory.GetFiles(resultsDirectory, "*.csv*"))
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch (Exception ex)
                            {
                                this.logger.Error("Error deleting Time Series File: " + file, ex);
                            }
                        }

                        foreach (string file in Directory.GetFiles(resultsDirectory, "*.xls*"))
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch (Exception ex)
                            {
                                this.logger.Error("Error deleting Time Series File: " + file, ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when CurrentNode is a simulation node; it deletes every file listed in the
        /// class's hdfFiles and timeSeriesFiles collections.
        /// </summary>
        public void CleanResultFiles()
        {


            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IStudioDAL dal = new StudioDAL(scope);

                var simulationTreeNode = CurrentNode as SimulationTreeNode;

                if (simulationTreeNode != null)
                {
                    Simulation sim = dal.Simulation.GetByID(simulationTreeNode.Simulation.ID);

                    foreach (FileView fileView in hdfFiles)
                    {
                        try
                        {
                            // A file that cannot be deleted is skipped with no message.
                            File.Delete(fileView.FullFileName);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    foreach (FileView fileView in timeSeriesFiles)
                    {
                        try
                        {
                            File.Delete(fileView.FullFileName);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Does nothing when no row of the file grid is selected.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileViewKryptonDataGridView.SelectedRows.Count != 0)
            {
                openFileViewFromDataGridViewDataFile(false);
            }
        }

        /// <summary>
        /// Deletes the current file of the grid after the answer Yes. When a simulation node is
        /// selected, the module the file belongs to is also removed from the simulation.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var fileView = (FileView)fileViewBindingSourceData.Current;
            if (fileView == null)
                return;
            if (MessageBox.Show(string.Format(CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_deleteToolStripMenuItem_Click_1, fileView.FileName), CalviNor.Generic.UI.Controls.Properties.Resources.ExplorerWindow_deleteToolStripMenuItem_Click_2, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                if (treeView1.SelectedNode is SimulationTreeNode)
                {
                    // The module name is the part before the first underscore; for example,
                    // "Water_1.dat" gives "Water", and a name without an underscore is used whole.
                    var moduleName = fileView.FileName.Split('_');
                    using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                    {
                        IStudioDAL dal = new StudioDAL(scope);

                        var simulationTreeNode = CurrentNode as SimulationTreeNode;
                        if (simulationTreeNode != null)
                        {
                            Simulation sim = dal.Simulation.GetByID(simulationTreeNode.Simulation.ID);

                            //Look inside parameter folder of a simulation
                            ModuleInSimulation moduleInSim = dal.ModuleInSimulation.GetBySimulationAndModule(sim, moduleName[0]);
                            //After finding the module in simulation and saved the tab we can actually remove  
                            // the module if exists
                            if (moduleInSim != null)
                            {
                                // The module is looked up first through the database query for
                                // this simulation and name.
                                SolutionHandler.RemoveModuleFromSimulation(moduleInSim);
                            }
                            else
                            {
                                //Look inside output hdf folder of a simulation
                                moduleInSim = sim.Modules.SingleOrDefault(m => m.ModuleName == moduleName[0]);
                                // The fallback searches the simulation's own Modules;
                                // SingleOrDefault throws when more than one module has this name.
                                if (moduleInSim != null)
                                {
                                    SolutionHandler.RemoveModuleFromSimulation(moduleInSim);
                                }
                            }
                        }
                    }
                }
                // The file leaves the list and the disk whether or not a matching module was
                // found.
                dataFiles.Remove(fileView);

                File.Delete(fileView.FullFileName);
            }
        }



        /// <summary>
        /// The edit button is enabled only while the binding source has a current file.
        /// </summary>
        private void fileViewBindingSourceData_CurrentChanged(object sender, EventArgs e)
        {
            if (fileViewBindingSourceData.Current == null)
            {
                buttonSpecHeaderGroupEditFile.Enabled = ButtonEnabled.False;
            }
            else
            {
                buttonSpecHeaderGroupEditFile.Enabled = ButtonEnabled.True;
            }
        }

        #endregion
    }
}
