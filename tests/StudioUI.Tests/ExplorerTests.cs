/*
 * Drives the studio's explorer window through its tree and dialogs against the shared test
 * database and folder. Each test creates a solution, usually with domains and simulations, through
 * SolutionHandler, opens a workspace on a new LayerManager, and makes the solution active so the
 * explorer fills its tree. It then acts through the explorer's public commands, its private
 * handlers and fields reached by reflection, and StudioUIFixture.Answer for the windows those
 * commands open. Every test first gives ModulePropertiesManager.Instance a DockPanel, and ends by
 * closing its workspace without saving, which empties the tree as the first test checks. Tree
 * paths run solution, then domain, then simulation or general data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI;
using MOHID.Studio.UI.ModuleProperties;
using MOHID.Studio.UI.ProjectManagement;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace StudioUI.Tests
{
    [Collection("StudioUI")]
    public class ExplorerTests
    {
        private readonly StudioUIFixture fixture;

        public ExplorerTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Explorer_CreatesADomainAndASimulationOfTheOpenSolution()
        {
            string root = Path.Combine(fixture.Folder, "Estuary");
            var layerManager = new LayerManager();
            // A bare DockPanel serves here; the module editor test sets the shown main form's
            // panel instead.
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            using (var explorer = new ExplorerWindow())
            {
                var tree = (TreeView)typeof(ExplorerWindow).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(explorer);
                // Reading Handle creates the tree's window, so it raises selection events although
                // the explorer is never shown.
                Assert.NotEqual(System.IntPtr.Zero, tree.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Explorer", layerManager);
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                    SolutionHandler.CreateNewSolution(scope, "Estuary");
                // Activating the solution fills the tree and makes its solution node current.
                WorkSpaceManager.Instance.SetActiveSolution("Estuary");
                Assert.IsType<SolutionTreeNode>(explorer.CurrentNode);

                // The root directory is browsed for and shown in its box, which keeps it when left.
                Directory.CreateDirectory(root);
                string shown = null;
                // The domain dialog's folder browser gets its SelectedPath before the private
                // browse handler runs, so the browser only needs OK and the text box then shows
                // the chosen root.
                StudioUIFixture.Answer(explorer.CreateNewProject, dlg =>
                {
                    Field<FolderBrowserDialog>(dlg, "folderBrowserDialog1").SelectedPath = root;
                    StudioUIFixture.Answer(() => typeof(DlgProjectAddOrEdit).GetMethod("kryptonButton1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty }), browser => StudioUIFixture.Click(browser, "OK"));
                    shown = Forms.Descendants(dlg).Single(c => c.Name == "rootDirectoryKryptonTextBox").Text;
                    StudioUIFixture.Click(dlg, "OK");
                });
                Assert.Equal(root, shown);
                int changes = 0;
                explorer.CurrentNodeChanged += (s, e) => changes++;
                // Selecting the new domain node is expected to raise CurrentNodeChanged exactly
                // once.
                tree.SelectedNode = tree.Nodes[0].Nodes.OfType<ProjectTreeNode>().Single();
                Assert.Equal(1, changes);
                Assert.Equal(root, explorer.CurrentProject.RootDirectory);
                // The new project is also expected in the user's settings list of projects.
                Assert.Contains(UserSettings.Projects, p => p.ID == explorer.CurrentProject.ID);

                // Accepting the defaults names the first simulation "Simulation 1" and writes its
                // model data file with suffix _1 into the data folder.
                StudioUIFixture.Answer(explorer.CreateNewSimulation, dlg => StudioUIFixture.Click(dlg, "OK"));
                Assert.Equal("Simulation 1", explorer.CurrentSimulation.Name);
                Assert.True(File.Exists(Path.Combine(root, "data", "Model_1.dat")));
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                    Assert.Single(new StudioDAL(scope).Solution.GetByName("Estuary").Projects.Single().Simulations);

                // A template simulation (as the operational runs copy) that follows the selected one.
                StudioUIFixture.Answer(explorer.CreateNewSimulation, dlg =>
                {
                    Forms.Descendants(dlg).OfType<CheckBox>().Single(c => c.Text == "Template simulation").Checked = true;
                    StudioUIFixture.Click(dlg, "OK");
                });
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    // The template is found by its flag; its previous simulation is the one
                    // selected when it was created.
                    Simulation template = new StudioDAL(scope).Solution.GetByName("Estuary").Projects.Single().Simulations.Single(s => s.IsTemplateSimulation);
                    Assert.Equal("Simulation 1", template.PreviousSimulation.Name);
                }

                // Properties makes Simulation 1 a template too: Delete then refuses it.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.OfType<SimulationTreeNode>().Single(n => n.Text == "Simulation 1");
                StudioUIFixture.Answer(explorer.ShowSimulationProperties, dlg =>
                {
                    Forms.Descendants(dlg).OfType<CheckBox>().Single(c => c.Text == "Template simulation").Checked = true;
                    StudioUIFixture.Click(dlg, "OK");
                });
                string caption = null;
                // The delete attempt raises a box whose caption is kept; its last visible button
                // closes it.
                StudioUIFixture.Answer(explorer.DeleteSimulation, box => { caption = box.Text; Forms.Descendants(box).OfType<Button>().Last(b => b.Visible).PerformClick(); });
                Assert.Equal("Warning", caption);

                // Closing without saving empties the explorer's tree.
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
                Assert.Empty(tree.Nodes);
            }
        }

        [Fact]
        public void Explorer_RunsTheSelectedSimulationInsideTheStudio()
        {
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var solution = SolutionHandler.CreateNewSolution(scope, "Lagoon");
                var project = new Project { Name = "Lagoon", RootDirectory = Path.Combine(fixture.Folder, "Lagoon"), Model = SolutionHandler.GetNumericalModelFromDB("Mohid Water") };
                SolutionHandler.CreateProjectDirectories(project);
                SolutionHandler.InsertProjectIntoSolution(scope, solution, project);
                SolutionHandler.CreateSimulation_v2(scope, project, null);
            }
            // The default executable points at an engine copy in the test's base directory, so the
            // run starts it from there.
            SolutionHandler.GetModelByName("Mohid Water").DefaultExecutable = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MohidEngine.exe");
            using (var explorer = new ExplorerWindow())
            {
                Assert.NotEqual(System.IntPtr.Zero, explorer.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Run", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Lagoon");
                var tree = (TreeView)typeof(ExplorerWindow).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(explorer);
                // A time series of the simulation's Run folder is listed with Load to Graph offered once the simulation is chosen.
                // A general data folder's data and HDF files are offered for editing and as layers.
                File.WriteAllText(Path.Combine(fixture.Folder, "Lagoon", "General Data", "Bathymetry.dat"), "");
                File.WriteAllText(Path.Combine(fixture.Folder, "Lagoon", "General Data", "Result.hdf5"), "");
                // Empty files of each kind are in place before the domain's first general data
                // folder node is selected.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.OfType<GeneralDataFolderTreeNode>().First();
                Assert.Equal(ComponentFactory.Krypton.Toolkit.ButtonEnabled.True, Field<ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup>(explorer, "buttonSpecHeaderGroupEditFile").Enabled);
                Assert.Equal(ComponentFactory.Krypton.Toolkit.ButtonEnabled.True, Field<ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup>(explorer, "buttonSpecHeaderGroupAddHDFPoly").Enabled);
                // Deleting the HDF file: the domain's folder watcher rebuilds the general data nodes, and the folder stays chosen with the file left in it.
                var folder = tree.SelectedNode;
                var api = SolutionHandler.ExplorerAPI;
                // The static ExplorerAPI is pointed at this explorer during the delete and
                // restored afterwards, so later tests see its previous value.
                SolutionHandler.ExplorerAPI = explorer;
                var delete = typeof(ExplorerWindow).GetMethod("deleteToolStripMenuItemHdfFile_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                // The private delete handler asks for confirmation, answered Yes.
                StudioUIFixture.Answer(() => delete.Invoke(explorer, new object[] { null, EventArgs.Empty }), box => StudioUIFixture.Click(box, "Yes"));
                // Messages are pumped until the old folder node has left the domain's children, or
                // ten seconds pass.
                for (var waited = System.Diagnostics.Stopwatch.StartNew(); tree.Nodes[0].Nodes[0].Nodes.Contains(folder) && waited.ElapsedMilliseconds < 10000; )
                    Application.DoEvents();
                SolutionHandler.ExplorerAPI = api;
                Assert.IsType<GeneralDataFolderTreeNode>(tree.SelectedNode);
                // The folder's file view is expected to list only the data file left.
                Assert.Equal(new[] { "Bathymetry.dat" }, Field<BindingSource>(explorer, "fileViewBindingSourceData").List.Cast<MOHID.Studio.Business.Views.FileView>().Select(f => f.FileName));
                Directory.CreateDirectory(Path.Combine(fixture.Folder, "Lagoon", "res", "Run1"));
                // An empty series file in the run folder is enough for Load to Graph to enable
                // once the simulation node is selected.
                File.WriteAllText(Path.Combine(fixture.Folder, "Lagoon", "res", "Run1", "Gauge.srh"), "");
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.OfType<SimulationTreeNode>().Single();
                Assert.Equal(ComponentFactory.Krypton.Toolkit.ButtonEnabled.True, Field<ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup>(explorer, "buttonSpecHeaderGroupLoadTSToGraph").Enabled);
                // The run goes through this private BackgroundWorker, so messages are pumped until
                // it stops being busy.
                var worker = (System.ComponentModel.BackgroundWorker)typeof(ExplorerWindow).GetField("backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(explorer);
                string message = null;
                StudioUIFixture.Answer(() =>
                {
                    explorer.ExecuteSimulation(null, false);
                    while (worker.IsBusy) Application.DoEvents();
                }, box => { message = box.Text; StudioUIFixture.Click(box, "OK"); });

                // message stays null unless a box appeared during the run; the engine's log and a
                // final hydrodynamic file with suffix _1 show it ran.
                Assert.Null(message);
                Assert.True(File.Exists(Path.Combine(fixture.Folder, "Lagoon", "exe", "Error_and_Messages_1.log")));
                Assert.True(File.Exists(Path.Combine(fixture.Folder, "Lagoon", "res", "Hydrodynamic_1.fin")));

                // The Model Run panel's Output shows the log of the running engine in a scrolling window.
                typeof(ExplorerWindow).GetField("currentRunningEngine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(explorer, SolutionHandler.GetModelByName("Mohid Water").ModelEngine);
                var output = typeof(UCModelController).GetMethod("kryptonButtonSeeModelOutput_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                // The output button raises a box, closed with OK, and opens the Model Output form,
                // whose text box scrolling both ways must hold the engine's shutdown text.
                StudioUIFixture.Answer(() => output.Invoke(Field<UCModelController>(explorer, "ucModelController1"), new object[] { null, EventArgs.Empty }), box => StudioUIFixture.Click(box, "OK"));
                using (Form log = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Model Output"))
                    Assert.Contains("Shuting down", Forms.Descendants(log).OfType<TextBox>().Single(t => t.ScrollBars == ScrollBars.Both).Text);
                // The workspace is closed without saving so the next test starts without it.
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        [Fact]
        public void Explorer_CopiesAModuleFileIntoAnotherSimulationAndComparesThemOnPaste()
        {
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            ModuleInSimulation source, target;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var solution = SolutionHandler.CreateNewSolution(scope, "Ria");
                var project = new Project { Name = "Ria", RootDirectory = Path.Combine(fixture.Folder, "Ria"), Model = SolutionHandler.GetNumericalModelFromDB("Mohid Water") };
                SolutionHandler.CreateProjectDirectories(project);
                SolutionHandler.InsertProjectIntoSolution(scope, solution, project);
                source = SolutionHandler.CreateSimulation_v2(scope, project, null).Modules.First();
                // Both simulations get the same modules; the target's module is matched by name to
                // the source's first one.
                target = SolutionHandler.CreateSimulation_v2(scope, project, null).Modules.Single(m => m.ModuleName == source.ModuleName);
            }
            // A marker line is appended to the source file so its copy can be recognised in the
            // target.
            File.AppendAllText(source.DataFileName, "! Copied" + Environment.NewLine);
            using (var explorer = new ExplorerWindow())
            {
                Assert.NotEqual(IntPtr.Zero, explorer.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Copy", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Ria");
                var tree = Field<TreeView>(explorer, "treeView1");
                var simulations = tree.Nodes[0].Nodes[0].Nodes.OfType<SimulationTreeNode>().ToList();
                // Reading the handles creates the explorer and its file grid windows without
                // showing them.
                Assert.NotEqual(IntPtr.Zero, Field<DataGridView>(explorer, "fileViewKryptonDataGridView").Handle);
                tree.SelectedNode = simulations[0];
                StudioUIFixture.Answer(explorer.CopyCurrentDataFiles, dlg =>
                {
                    // In the copy dialog's second tree, solution, domain, then the second
                    // simulation is ticked as the destination.
                    Field<TreeView>(dlg, "treeView2").Nodes[0].Nodes[0].Nodes[1].Checked = true;
                    // Copy is clicked through BeginInvoke so it runs after this handler returns;
                    // the next two handlers answer Yes to the boxes that follow, in order.
                    dlg.BeginInvoke((Action)(() => StudioUIFixture.Click(dlg, "Copy")));
                }, copy => StudioUIFixture.Click(copy, "Yes"), close => StudioUIFixture.Click(close, "Yes"));
                // The target file must now end with the marker line.
                Assert.EndsWith("! Copied" + Environment.NewLine, File.ReadAllText(target.DataFileName));

                tree.SelectedNode = simulations[1];
                IList<CompareResults> results = null;
                // With the second simulation selected, paste opens a comparison dialog; the first
                // simulation is chosen in its second tree and Compare fills the binding source
                // read back here.
                StudioUIFixture.Answer(explorer.PasteCurrentDataFiles, dlg =>
                {
                    var other = Field<TreeView>(dlg, "treeView2");
                    other.SelectedNode = other.Nodes[0].Nodes[0].Nodes[0];
                    StudioUIFixture.Click(dlg, "Compare");
                    results = (IList<CompareResults>)Field<BindingSource>(dlg, "compareResultsBindingSource").DataSource;
                    dlg.Close();
                });
                // The copied module is expected to compare equal between the two simulations.
                Assert.Equal("Files are equal", results.Single(r => r.ModuleName == source.ModuleName).ResultString);
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        [Fact]
        public void Explorer_OpensTheSolutionOfALoadedWorkspace()
        {
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            var manager = WorkSpaceManager.Instance;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                SolutionHandler.CreateNewSolution(scope, "Harbour");
            manager.CreateNewWorkSpace("Harbour", layerManager);
            manager.SetActiveSolution("Harbour");
            // The workspace is saved with its active solution and closed, so loading it has to
            // reopen the solution from the database.
            manager.SaveCurrentWorkSpace(layerManager);
            manager.CloseWorkSpaceWithoutSaving(layerManager);
            WorkSpace workSpace;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                workSpace = new StudioDAL(scope).WorkSpace.GetByName("Harbour");
            using (var explorer = new ExplorerWindow())
            {
                Assert.NotEqual(IntPtr.Zero, explorer.Handle);
                // LoadWorkSpace returns an empty string on success; progress reports are ignored
                // and no cancellation is requested.
                Assert.Equal("", manager.LoadWorkSpace(workSpace, layerManager, explorer, new Progress<Tuple<int, string>>(), CancellationToken.None));
                Assert.Equal("Harbour", manager.CurrentSolution.SolutionName);
                Assert.IsType<SolutionTreeNode>(explorer.CurrentNode);
                manager.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        [Fact]
        public void Explorer_DomainPropertiesKeepTheDomainsModelAndRemovedItemsLeaveTheTree()
        {
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var solution = SolutionHandler.CreateNewSolution(scope, "Sado");
                // Two domains under one solution, each with a first simulation.
                foreach (var name in new[] { "Sado", "Mira" })
                {
                    var project = new Project { Name = name, RootDirectory = Path.Combine(fixture.Folder, name), Model = SolutionHandler.GetNumericalModelFromDB("Mohid Water") };
                    SolutionHandler.CreateProjectDirectories(project);
                    SolutionHandler.InsertProjectIntoSolution(scope, solution, project);
                    SolutionHandler.CreateSimulation_v2(scope, project, null);
                }
            }
            using (var explorer = new ExplorerWindow())
            {
                Assert.NotEqual(IntPtr.Zero, explorer.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Sado", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Sado");
                var tree = Field<TreeView>(explorer, "treeView1");
                var domains = tree.Nodes[0].Nodes.OfType<ProjectTreeNode>().ToList();
                tree.SelectedNode = domains[0];
                string shown = null;
                // The properties dialog is only confirmed; both the model shown and the stored
                // model name must stay unchanged.
                StudioUIFixture.Answer(explorer.ShowProjectProperties, dlg =>
                {
                    shown = global::Tests.Common.Forms.Descendants(dlg).Single(c => c.Name == "numericalModelKryptonComboBox").Text;
                    StudioUIFixture.Click(dlg, "OK");
                });
                Assert.Equal("Mohid Water", shown);
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                    Assert.Equal("Mohid Water", new StudioDAL(scope).Project.GetByID(domains[0].Project.ID).NumericalModelName);

                tree.SelectedNode = domains[0].Nodes.OfType<SimulationTreeNode>().Single();
                // Deleting the domain's only simulation, confirmed Yes, removes its node.
                StudioUIFixture.Answer(explorer.DeleteSimulation, box => StudioUIFixture.Click(box, "Yes"));
                Assert.Empty(domains[0].Nodes.OfType<SimulationTreeNode>());
                tree.SelectedNode = domains[1];
                // Removing the second domain, confirmed Yes, leaves one domain node.
                StudioUIFixture.Answer(explorer.RemoveProject, box => StudioUIFixture.Click(box, "Yes"));
                Assert.Single(tree.Nodes[0].Nodes.OfType<ProjectTreeNode>());
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        [Fact]
        public void Explorer_RenamingAGeneralDataFolderMovesItWithItsFiles()
        {
            var layerManager = new LayerManager();
            ModulePropertiesManager.Instance.DockPanel = new DockPanel();
            string root = Path.Combine(fixture.Folder, "Douro");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var project = new Project { Name = "Douro", RootDirectory = root, Model = SolutionHandler.GetNumericalModelFromDB("Mohid Water") };
                SolutionHandler.CreateProjectDirectories(project);
                SolutionHandler.InsertProjectIntoSolution(scope, SolutionHandler.CreateNewSolution(scope, "Douro"), project);
            }
            // A subfolder holding one file under General Data appears as a child node of the
            // general data folder node.
            string old = Directory.CreateDirectory(Path.Combine(root, "General Data", "Soundings")).FullName;
            File.WriteAllText(Path.Combine(old, "Survey.xyz"), "");
            using (var explorer = new ExplorerWindow())
            {
                Assert.NotEqual(IntPtr.Zero, explorer.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Douro", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Douro");
                var tree = Field<TreeView>(explorer, "treeView1");
                var folder = tree.Nodes[0].Nodes[0].Nodes.OfType<GeneralDataFolderTreeNode>().Single().Nodes.Cast<TreeNode>().Single(n => n.Text == "Soundings");
                // OnAfterLabelEdit is protected; invoking it raises AfterLabelEdit as if the user
                // typed the new name, and the folder is expected to move on disk with its file.
                typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new NodeLabelEditEventArgs(folder, "Bathymetry") });
                Assert.True(File.Exists(Path.Combine(root, "General Data", "Bathymetry", "Survey.xyz")));
                Assert.False(Directory.Exists(old));
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        [Fact]
        public void Explorer_ChangingTheSolutionLeavesAChangedModuleFileUnsavedWhenTheUserAnswersNo()
        {
            string file = Path.Combine(fixture.Folder, "Turbulence_1.dat");
            File.WriteAllText(file, "MIXING : 1\n");
            // The editor reads its syntax files beside the entry assembly, as in ModulePropertiesTests.
            if (Assembly.GetEntryAssembly() == null)
            {
                // A minimal executable is compiled and run in this domain so that
                // Assembly.GetEntryAssembly stops returning null.
                var options = new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(fixture.Folder, "Entry.exe") };
                new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, "class Entry { static void Main() { } }");
                AppDomain.CurrentDomain.ExecuteAssembly(options.OutputAssembly);
            }
            var layerManager = new LayerManager();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                SolutionHandler.CreateNewSolution(scope, "Mondego");
                SolutionHandler.CreateNewSolution(scope, "Minho");
            }
            using (var main = new PT.FrameworkIntegration.UI.Forms.GenericMainForm())
            using (var explorer = new ExplorerWindow())
            {
                main.Show();
                // Here the module editor docks into the shown main form's panel.
                ModulePropertiesManager.Instance.DockPanel = main.dockPanelMain;
                Assert.NotEqual(IntPtr.Zero, explorer.Handle);
                WorkSpaceManager.Instance.CreateNewWorkSpace("Mondego", layerManager);
                WorkSpaceManager.Instance.SetActiveSolution("Mondego");
                ModulePropertiesManager.Instance.DisplayModuleProperties(file);
                var editor = ModulePropertiesManager.Instance.GetByFileName(file);
                // Inserting text into the editor's document marks it changed without touching the
                // file.
                Field<ICSharpCode.TextEditor.TextEditorControl>(editor, "textEditorControl1").Document.Insert(0, "! draft\n");
                Assert.True(editor.FileChanged);

                // Switching solution asks about the unsaved editor; answering No leaves the file
                // as first written.
                StudioUIFixture.Answer(() => WorkSpaceManager.Instance.SetActiveSolution("Minho"), box => StudioUIFixture.Click(box, "No"));
                Assert.Equal("MIXING : 1\n", File.ReadAllText(file));
                // The editor is closed without saving before the workspace, so the file keeps its
                // original text.
                editor.CloseWithoutSaving();
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
            }
        }

        /// <summary>
        /// GetField on the runtime type does not return private fields declared on a base class, so
        /// the field must be declared on the object's own type.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
