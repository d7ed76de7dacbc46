using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.Models.Base;
using CalviNor.Studio.API;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using ComponentFactory.Krypton.Toolkit;
using Common.Logging;
using MOHID.Studio.Business;
using MOHID.Studio.Business.Views;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.ModuleProperties;
using MOHID.Studio.UI.Work;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// The solution explorer: the tree of the open solution (domains, their general data folders and
    /// simulations) and the data, HDF and time series files of the selected node. It follows the
    /// solution of the WorkSpaceManager and runs simulations inside the studio.
    /// </summary>
    public partial class ExplorerWindow : DockContent, IExplorerWindowAPI
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ExplorerWindow));
        private LayerManager layerManager;
        private StyleManager styleManager;
        private CalviNor.XYGraph.UI.XYGraphModuleStudio xyGraphModule;
        /// <summary>Called with the model's definition of a simulation (and the simulation last) when it is reopened.</summary>
        private EventHandler simulationReopened;
        private EventHandler currentNodeChanged;
        private IModelEngine currentRunningEngine;
        private readonly SortableBindingList<FileView> dataFiles = new SortableBindingList<FileView>();
        private readonly SortableBindingList<FileView> hdfFiles = new SortableBindingList<FileView>();
        private readonly SortableBindingList<FileView> timeSeriesFiles = new SortableBindingList<FileView>();
        /// <summary>The explorer's own dock panel; the module editors dock in ModulePropertiesManager.Instance.DockPanel.</summary>
        private readonly DockPanel dockPanel1 = new DockPanel();
        private Project SelectedProject;
        private string selectedFolder;

        public ExplorerWindow()
        {
            InitializeComponent();
            HideOnClose = true;
            buttonSpecHeaderGroupSaveAll.Enabled = ButtonEnabled.True;
            fileViewBindingSourceData.DataSource = dataFiles;
            fileViewBindingSourceDataHDF.DataSource = hdfFiles;
            fileViewBindingSourceDataTS.DataSource = timeSeriesFiles;
            WorkSpaceManager.Instance.SolutionChanging += WorkSpace_SolutionChanging;
            WorkSpaceManager.Instance.SolutionChanged += WorkSpace_SolutionChanged;
            Disposed += (s, e) =>
            {
                WorkSpaceManager.Instance.SolutionChanging -= WorkSpace_SolutionChanging;
                WorkSpaceManager.Instance.SolutionChanged -= WorkSpace_SolutionChanged;
            };
        }

        public event EventHandler CurrentNodeChanged
        {
            add { currentNodeChanged += value; }
            remove { currentNodeChanged -= value; }
        }

        public Project CurrentProject
        {
            get
            {
                if (CurrentNode is SimulationTreeNode) return ((SimulationTreeNode)CurrentNode).Project;
                if (CurrentNode is ProjectTreeNode) return ((ProjectTreeNode)CurrentNode).Project;
                return CurrentNode is GeneralDataFolderTreeNode ? ((GeneralDataFolderTreeNode)CurrentNode).Project : null;
            }
        }

        public Simulation CurrentSimulation
        {
            get { return CurrentNode is SimulationTreeNode ? ((SimulationTreeNode)CurrentNode).Simulation : null; }
        }

        private TreeView LayersTreeView
        {
            get { return treeView1; }
        }

        /// <summary>
        /// Runs a simulation (the selected one when null) inside the studio, saving the open files first when asked.
        /// </summary>
        public void ExecuteSimulation(Simulation simulation, bool saveFiles)
        {
            simulation = simulation ?? CurrentSimulation;
            if (simulation == null || backgroundWorker1.IsBusy) return;
            if (saveFiles) buttonSpecHeaderGroupSaveAll_Click(null, null);
            var simulations = new Dictionary<Project, IList<Simulation>> { { simulation.Project, new List<Simulation> { simulation } } };
            cleanTimeSeriesFiles(simulations);
            ucModelController1.Expand();
            backgroundWorker1.RunWorkerAsync(new object[] { simulations, false, false });
        }

        /// <summary>
        /// Prepares each simulation (model input files and Nomfich) and runs its engine in the domain's exe
        /// folder; the result is the text of the runs that did not end with success.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (object[])e.Argument;
            var errors = new StringBuilder();
            foreach (var pair in (Dictionary<Project, IList<Simulation>>)args[0])
                foreach (var simulation in pair.Value)
                {
                    string exeDirectory;
                    int simulationId;
                    IModelEngine engine;
                    using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                    {
                        var sim = new StudioDAL(scope).Simulation.GetByID(simulation.ID);
                        SolutionHandler.PrepareProjectExecution(scope, sim, (bool)args[1], (bool)args[2]);
                        var model = SolutionHandler.GetModelByName(sim.Project.NumericalModelName);
                        engine = model.ModelEngine;
                        engine.Executable = sim.Project.UseSpecificExecutable ? sim.Project.Executable : model.DefaultExecutable;
                        engine.Status = new ProgressStatus(model.Name + " - " + sim.Name);
                        exeDirectory = sim.Project.ExeDirectory;
                        simulationId = sim.SimulationID;
                    }
                    BeginInvoke((MethodInvoker)(() => ucModelController1.ProgressStatus = engine.Status));
                    currentRunningEngine = engine;
                    try
                    {
                        engine.ExecuteEngine(exeDirectory, simulationId);
                    }
                    finally
                    {
                        currentRunningEngine = null;
                    }
                    if (engine.ExitStatus != ModelEngineExitStatus.Success)
                        errors.AppendLine(simulation.Name + ": " + engine.ExitStatus + Environment.NewLine + engine.ModelLog);
                }
            e.Result = errors.ToString();
        }

        /// <summary>
        /// Shows the log of the running engine (its ModelLog_&lt;simulation&gt; file) in a scrolling read-only window.
        /// </summary>
        private void ucModelController1_OutputRequested(object sender, EventArgs e)
        {
            var engine = currentRunningEngine;
            if (engine != null)
                new Form { Text = "Model Output", Size = new System.Drawing.Size(800, 600), StartPosition = FormStartPosition.CenterParent, Controls = { new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, TabStop = false, Dock = DockStyle.Fill, Text = engine.ModelLog } } }.Show(this);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ucModelController1.ProgressStatus = null;
            if (e.Error != null)
                MessageBoxHandler.ShowErrorMessage("Error running the model.", "Error", e.Error);
            else if (!string.IsNullOrEmpty((string)e.Result))
                MessageBox.Show((string)e.Result, "Model run", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            refreshListView(CurrentNode);
        }

        /// <summary>
        /// Adds a new simulation under the selected domain, or under the selected simulation it continues.
        /// </summary>
        public void AddSimulationToExplorer(Simulation sim)
        {
            var parent = treeView1.SelectedNode;
            var node = new SimulationTreeNode(parent is SimulationTreeNode ? ((SimulationTreeNode)parent).Project : ((ProjectTreeNode)parent).Project, sim);
            parent.Nodes.Add(node);
            treeView1.SelectedNode = node;
        }

        private void addRootSimulationNodes(TreeNode projectNode, Project project)
        {
            foreach (var sim in project.Simulations.Where(s => s.PreviousSimulation == null))
                projectNode.Nodes.Add(simulationNode(project, sim));
        }

        private static SimulationTreeNode simulationNode(Project project, Simulation sim)
        {
            var node = new SimulationTreeNode(project, sim);
            foreach (var child in sim.ChildSimulations)
                node.Nodes.Add(simulationNode(project, child));
            return node;
        }

        private void addChildProjectNodes(TreeNode parentNode, Project project)
        {
            if (!Directory.Exists(project.RootDirectory)) return;
            SolutionHandler.CreateProjectDirectories(project);
            var node = new ProjectTreeNode(project);
            createProjectFileWatchers(project);
            parentNode.Nodes.Add(node);
            node.Nodes.Add(fillGeneralFolders(node));
            addRootSimulationNodes(node, project);
            foreach (var child in project.ChildProjects)
                addChildProjectNodes(node, child);
        }

        /// <summary>
        /// The node of the domain's general data folder with its sub folders.
        /// </summary>
        private TreeNode fillGeneralFolders(ProjectTreeNode projectNode)
        {
            return folderNode(projectNode.Project, projectNode.Project.GeneralDataDirectory);
        }

        private static TreeNode folderNode(Project project, string directory)
        {
            var node = new GeneralDataFolderTreeNode(project, directory) { Name = directory };
            if (Directory.Exists(directory))
                foreach (var sub in Directory.GetDirectories(directory))
                    node.Nodes.Add(folderNode(project, sub));
            return node;
        }

        private void insertTopNode(TreeNode solutionNode)
        {
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add(solutionNode);
            solutionNode.Expand();
            treeView1.SelectedNode = solutionNode;
            kryptonHeaderGroup1.ValuesSecondary.Heading = solutionNode.Text;
        }

        /// <summary>
        /// Watches the domain's folders and lists it among the open domains.
        /// </summary>
        private void createProjectFileWatchers(Project project)
        {
            InitializeProjectWatcher(project);
            if (UserSettings.Projects.All(p => p.ID != project.ID))
                UserSettings.Projects.Add(project);
        }

        private void removeProjectFileWatchers(Project project)
        {
            foreach (var watcher in FilesSrv.FileWatchers.Where(w => w.Path.StartsWith(project.RootDirectory)).ToList())
            {
                watcher.Dispose();
                FilesSrv.FileWatchers.Remove(watcher);
            }
            foreach (var p in UserSettings.Projects.Where(p => p.ID == project.ID).ToList())
                UserSettings.Projects.Remove(p);
        }

        private ProjectTreeNode projectNode(TreeNodeCollection nodes, Project project)
        {
            foreach (TreeNode node in nodes)
            {
                var found = node is ProjectTreeNode && ((ProjectTreeNode)node).Project.ID == project.ID ? (ProjectTreeNode)node : projectNode(node.Nodes, project);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Removes the general data folder nodes of the domain whose folders changed.
        /// </summary>
        private void ClearTreeviewAfterDelete()
        {
            var selected = treeView1.SelectedNode as GeneralDataFolderTreeNode;
            selectedFolder = selected == null ? null : selected.Directory;
            var node = projectNode(treeView1.Nodes, SelectedProject);
            if (node != null)
                foreach (var folder in node.Nodes.OfType<GeneralDataFolderTreeNode>().ToList())
                    node.Nodes.Remove(folder);
        }

        /// <summary>
        /// Adds the domain's general data folder nodes again, as they are on disk.
        /// </summary>
        private void UpdateItemsForLayerTree()
        {
            var node = projectNode(treeView1.Nodes, SelectedProject);
            if (node != null)
                node.Nodes.Insert(0, fillGeneralFolders(node));
            // The folder chosen before the rebuild is chosen again, so its lists show the files left in it.
            if (node != null && selectedFolder != null)
                treeView1.SelectedNode = node.Nodes.Find(selectedFolder, true).FirstOrDefault() ?? treeView1.SelectedNode;
        }

        private void RefreshLayerExplorer()
        {
            refreshListView(treeView1.SelectedNode);
        }

        /// <summary>
        /// Lists the files of the node: a simulation's module data files, HDF results and the time series of its
        /// Run folder, or the files of a general data folder.
        /// </summary>
        private void refreshListView(TreeNode node)
        {
            dataFiles.Clear();
            hdfFiles.Clear();
            timeSeriesFiles.Clear();
            if (node is SimulationTreeNode)
            {
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    var sim = new StudioDAL(scope).Simulation.GetByID(((SimulationTreeNode)node).Simulation.ID);
                    foreach (var module in sim.Modules)
                    {
                        if (File.Exists(module.DataFileName)) dataFiles.Add(new FileView(module.DataFileName));
                        if (File.Exists(module.HDFFileName)) hdfFiles.Add(new FileView(module.HDFFileName));
                    }
                    var run = Path.Combine(sim.Project.ResDirectory, "Run" + sim.SimulationID);
                    if (Directory.Exists(run))
                        foreach (var file in Directory.GetFiles(run))
                            timeSeriesFiles.Add(new FileView(file));
                }
            }
            else if (node is GeneralDataFolderTreeNode && Directory.Exists(((GeneralDataFolderTreeNode)node).Directory))
            {
                foreach (var file in Directory.GetFiles(((GeneralDataFolderTreeNode)node).Directory))
                    (Path.GetExtension(file).ToLower() == ".hdf5" ? hdfFiles : dataFiles).Add(new FileView(file));
            }
            // Mono's binding source raises no CurrentChanged when its list is refilled, so the buttons of the three
            // file lists are set here for the first file (or none).
            fileViewBindingSourceData_CurrentChanged(this, EventArgs.Empty);
            fileViewBindingSourceDataHDF_CurrentChanged(this, EventArgs.Empty);
            fileViewBindingSourceDataTS_CurrentChanged(this, EventArgs.Empty);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            refreshListView(treeView1.SelectedNode);
            OnTreeNodeChanged();
        }

        /// <summary>
        /// Saves every module file open with changes.
        /// </summary>
        private void buttonSpecHeaderGroupSaveAll_Click(object sender, EventArgs e)
        {
            if (ModulePropertiesManager.Instance.DockPanel == null) return;
            foreach (var form in ModulePropertiesManager.Instance.DockPanel.Contents.OfType<ModulePropertiesForm>().Where(f => f.FileChanged).ToList())
                form.SaveFile();
        }
    }
}
