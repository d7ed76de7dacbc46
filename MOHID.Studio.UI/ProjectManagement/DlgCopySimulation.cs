/*
 * A dialog that copies module data files from one simulation of a solution into one or more other
 * simulations. On load it reloads the solution and builds two trees. The left tree, treeView1,
 * shows projects, simulations and their modules, with modules whose data file is in selectedFiles
 * already checked. The right tree, treeView2, shows the same projects and simulations without
 * modules, as copy targets. The Copy button checks that all checked modules share one simulation
 * and that the source is not among the checked targets. Inside a new session scope it then adds
 * missing modules to each target, copies each data file, can rewrite "Simulation_N" tokens in the
 * copy, and can copy three per-simulation folders. The source tree must be built before the target
 * tree because building it sets simulationID.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.Models.Base;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.Properties;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MOHID.Studio.UI.ProjectManagement
{
    public class DlgCopySimulation : GenericForm
    {
        /// <summary>
        /// Data file paths whose modules start checked in the source tree; a module matches only on
        /// an exact string match against its DataFileName through Contains.
        /// </summary>
        IList<string> selectedFiles;
        /// <summary>
        /// ID of the last simulation, in tree-building order, that owns a preselected module. It is
        /// written while building the source tree and read while building the target tree. If no
        /// module matches it keeps its default of zero.
        /// </summary>
        int simulationID;

        // Solution 
        Solution solution;
        /// <summary>
        /// The last preselected module node found while building the source tree; Load scrolls it
        /// into view.
        /// </summary>
        private TreeNode lastModuleNode = null;
        /// <summary>
        /// The target-tree node whose simulation ID equals simulationID; Load scrolls it into view.
        /// </summary>
        private TreeNode lastSimulationNode = null;

        #region Constructors and Private Methods

        /// <summary>
        /// Create a new copy simulation dialog with an existing solution
        /// </summary>
        /// <param name="solution">The solution presented in the form</param>
        public DlgCopySimulation(Solution solution, List<string> selectedFiles)
        {
            ShowBtnOkCancel = false;

            this.solution = solution;
            this.selectedFiles = selectedFiles;

            // The solution and file list are stored before the designer code runs, and the Load
            // handler reads both.
            InitializeComponent();
        }

        /// <summary>
        /// When the form is loaded the form will parse the solution objects in to the form, so that they can be easily manipulated
        /// </summary>
        private void DlgScheduleSimulations_Load(object sender, EventArgs e)
        {
            // for each model installed add an icon
            foreach (INumericalModel model in SolutionHandler.InstalledModels)
            {
                // Only models that have an icon get an image, keyed by model name, so tree nodes
                // can refer to it by that key.
                if (model.Icon != null)
                {
                    treeView1.ImageList.Images.Add(model.Name, model.Icon);
                    treeView2.ImageList.Images.Add(model.Name, model.Icon);
                }
            }

            // Always fetch the solution from bd?!
            IStudioDAL dal = new StudioDAL(scope);
            // Reloads the solution by ID through a DAL bound to the form's scope, so the trees
            // show the stored projects and simulations rather than the object passed in.
            solution = dal.Solution.GetByID(solution.ID);

            // Check nodes that match the source and add indexes to the result
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            // The source tree is built with modules. This sets simulationID and lastModuleNode,
            // and the target tree built below depends on simulationID.
            treeView1.Nodes.Add(createRootTreeNode(true));
            if (lastModuleNode != null) lastModuleNode.EnsureVisible();
            treeView1.EndUpdate();

            // Check nodes that match the source and add indexes to the result
            treeView2.BeginUpdate();
            treeView2.Nodes.Clear();
            // The target tree is built without modules. While building it, lastSimulationNode is
            // set to the node whose simulation ID equals simulationID.
            treeView2.Nodes.Add(createRootTreeNode(false));
            if (lastSimulationNode != null) lastSimulationNode.EnsureVisible();
            treeView2.EndUpdate();

            // Subscribed only after both trees are built, so the Checked assignments made during
            // construction do not run the cascade logic.
            treeView1.AfterCheck += treeView1_AfterCheck;


        }

        /// <summary>
        /// Builds the solution node. A project is attached directly only when it has no father or
        /// its father is outside this solution. Nested projects are attached under their father
        /// through addChildProjectNodes.
        /// </summary>
        private TreeNode createRootTreeNode(bool addModuleFiles)
        {
            TreeNode tn = new SolutionTreeNode(solution);

            foreach (Project project in solution.Projects)
            {
                //the project does not have a father or the father project is not in this solution
                if (project.FatherProject == null || !solution.Projects.Contains(project.FatherProject))
                {
                    ProjectTreeNode ptn = new ProjectTreeNode(project);
                    tn.Nodes.Add(ptn);

                    //add the simulations
                    addRootSimulationNodes(ptn, project, addModuleFiles);

                    foreach (Project childProject in project.ChildProjects)
                    {
                        addChildProjectNodes(ptn, childProject, addModuleFiles);
                    }
                }
            }
            return tn;
        }

        /// <summary>
        /// Adds the nodes corresponding to the simulation and all its descendants
        /// </summary>
        private void addRootSimulationNodes(TreeNode pn, Project project, bool addModuleFiles)
        {
            SimulationTreeNode stn;
            foreach (Simulation sim in project.Simulations)
            {
                // Only simulations with no PreviousSimulation start a chain here; later
                // simulations are reached through ChildSimulations and appear nested under their
                // predecessor.
                if (sim.PreviousSimulation == null)
                {
                    stn = new SimulationTreeNode(project, sim);
                    // In the source tree the simulation gets module nodes. In the target tree it
                    // is instead compared with simulationID to find the node to reveal.
                    if (addModuleFiles) addModuleNodes(project, sim, stn);
                    else
                        if (sim.ID == simulationID) lastSimulationNode = stn;
                    pn.Nodes.Add(stn);

                    foreach (Simulation childSim in sim.ChildSimulations)
                        addSimulationNodes(stn, project, childSim, addModuleFiles);
                }

            }
        }

        /// <summary>
        /// Recursively adds a project node under its parent project node, then that project's root
        /// simulations, then its child projects, depth first.
        /// </summary>
        private void addChildProjectNodes(ProjectTreeNode pn, Project project, bool addModuleFiles)
        {
            ProjectTreeNode ctn = new ProjectTreeNode(project);
            pn.Nodes.Add(ctn);
            addRootSimulationNodes(ctn, project, addModuleFiles);
            foreach (Project childProject in project.ChildProjects)
            {
                addChildProjectNodes(ctn, childProject, addModuleFiles);
            }
        }

        /// <summary>
        /// Adds the nodes corresponding to the simulation and all its descendants
        /// </summary>
        private void addSimulationNodes(SimulationTreeNode sn, Project project, Simulation sim, bool addModuleFiles)
        {
            // Same per-simulation step as addRootSimulationNodes, applied to descendants and
            // recursing depth first through ChildSimulations.
            SimulationTreeNode stn = new SimulationTreeNode(project, sim);
            sn.Nodes.Add(stn);
            if (addModuleFiles) addModuleNodes(project, sim, stn);
            else
                if (sim.ID == simulationID) lastSimulationNode = stn;

            foreach (Simulation childSim in sim.ChildSimulations)
                addSimulationNodes(stn, project, childSim, addModuleFiles);
        }

        /// <summary>
        /// Adds one module node per module, sorted by ModuleName. When a module's data file is in
        /// selectedFiles, the module and its simulation node are checked and simulationID is
        /// overwritten. For example, if selected files belong to simulations 3 and then 7 in tree
        /// order, simulationID ends as 7.
        /// </summary>
        private void addModuleNodes(Project project, Simulation sim, SimulationTreeNode simc)
        {
            INumericalModule module;
            ModuleTreeNode mtn;
            foreach (ModuleInSimulation simmod in sim.Modules.OrderBy(o => o.ModuleName))
            {
                // Resolves the module definition from the project's numerical model name and the
                // module name stored on the simulation.
                module = SolutionHandler.GetModuleByName(project.NumericalModelName, simmod.ModuleName);
                mtn = new ModuleTreeNode(project, sim, module);

                if (selectedFiles.Contains(simmod.DataFileName))
                {
                    mtn.Checked = true;
                    simc.Checked = true;
                    lastModuleNode = mtn;
                    simulationID = sim.ID;
                }
                else mtn.Checked = false;

                simc.Nodes.Add(mtn);
            }
        }

        /// <summary>
        /// Runs the checks in order (some source module checked, a single source simulation, some
        /// target checked, source not among targets) and returns after a message on the first
        /// failure. Only then does it ask for confirmation and copy.
        /// </summary>
        private void kryptonButtonCopy_Click(object sender, EventArgs e)
        {
            TreeNode rootNode;

            //Get the only source module
            IList<ModuleTreeNode> checkedSourceNodes = new List<ModuleTreeNode>();
            // Walks each root of the source tree. The root itself is not tested; only its
            // descendants are collected.
            foreach (TreeNode node in treeView1.Nodes)
            {
                rootNode = node;
                addCheckedModuleNodes(rootNode, checkedSourceNodes);
            }

            if (checkedSourceNodes.Count == 0)
            {
                MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_1, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Information,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            // Counts distinct simulations behind the checked modules. For example, modules of
            // simulations 4 and 4 give 1 and pass, while 4 and 9 give 2 and are rejected.
            Int32 count = checkedSourceNodes.Select(mtn => mtn.Simulation.ID).Distinct().Count();

            if (count != 1)
            {
                MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_2, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Information,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IList<SimulationTreeNode> checkedTargetNodes = new List<SimulationTreeNode>();
            foreach (TreeNode node in treeView2.Nodes)
            {
                rootNode = node;
                addCheckedSimulationNodes(rootNode, checkedTargetNodes);
            }

            if (checkedTargetNodes.Count == 0)
            {
                MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_3, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Information,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Rejects the copy when the source simulation, compared by ID, is also checked as a
            // target.
            if (checkedTargetNodes.Where(s => s.Simulation.ID == checkedSourceNodes[0].Simulation.ID).Count() > 0)
            {
                MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_4, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Information,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Only Yes starts the copy; No and Cancel both leave everything unchanged.
            if (MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_Copy_Module_Data_Files_, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Question,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A separate session scope is used for all target loads and saves and is disposed
                // when the using block ends.
                using (ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IStudioDAL dal = new StudioDAL(scope);
                    foreach (var checkedTargetSimulation in checkedTargetNodes)
                    {
                        // Each target is reloaded through this scope. The source simulation is
                        // still the object held by the tree node, loaded through the form's scope.
                        Simulation targetSimulation = dal.Simulation.GetByID(checkedTargetSimulation.Simulation.ID);

                        // The specific DTM settings are copied to the reloaded target only when
                        // the checkbox is on and the first source simulation uses a specific DTM;
                        // otherwise the target's settings are not touched.
                        if (kryptonCheckBoxCopySpecificDTM.Checked && checkedSourceNodes[0].Simulation.UseSpecificDtm)
                        {
                            targetSimulation.UseSpecificDtm = true;
                            targetSimulation.SpecificDtmFile = checkedSourceNodes[0].Simulation.SpecificDtmFile;
                        }

                        foreach (var checkedSourceNode in checkedSourceNodes)
                        {
                            Simulation sourceSimulation = checkedSourceNode.Simulation;


                            // Finds the target's module with the same name. The result is null
                            // when the target lacks it, and SingleOrDefault throws if several
                            // modules share the name.
                            ModuleInSimulation targetModuleInSimulation = targetSimulation.Modules.
                                Where(s => s.ModuleName == checkedSourceNode.Module.Name).SingleOrDefault();

                            if (targetModuleInSimulation == null)
                            {
                                // A missing module is inserted and the target is saved before the
                                // copy, so targetModuleInSimulation has a data file path to copy
                                // onto.
                                targetModuleInSimulation = SolutionHandler.InsertModuleIntoSimulation(targetSimulation, checkedSourceNode.Module);
                                scope.Save(targetSimulation);
                            }
                            ModuleInSimulation sourceModuleInSimulation = checkedSourceNode.Simulation.Modules.
                                Where(s => s.ModuleName == checkedSourceNode.Module.Name).SingleOrDefault();

                            try
                            {
                                // Overwrites any existing target file. The file is copied before
                                // the rewrite below so the rewrite edits the target's copy, not
                                // the source.
                                System.IO.File.Copy(sourceModuleInSimulation.DataFileName, targetModuleInSimulation.DataFileName, true);
                                kryptonLabel2.Text = Resources.DlgCopySimulation_kryptonButtonCopy_Click_Copying_ +
                                            Path.GetFileName(sourceModuleInSimulation.DataFileName);

                                // Replaces every "Simulation_<source SimulationID>" with the
                                // target's; for example, with source 5 and target 12,
                                // "Simulation_5" becomes "Simulation_12". SimulationID is used
                                // here, not ID.
                                if (kryptonCheckBoxCopySimulationDataFiles.Checked)
                                {
                                    // Correcting File Paths to the correct simulation
                                    UpdateRelativePath(targetModuleInSimulation.DataFileName, String.Format("Simulation_{0}", sourceSimulation.SimulationID), 
                                        String.Format("Simulation_{0}", targetSimulation.SimulationID));
                                }

                            }
                            catch (Exception)
                            {
                                // Any exception in the copy or the rewrite shows an error naming
                                // both paths and then continues. The folder copy below still runs
                                // for this module.
                                MessageBox.Show(String.Format(Resources.DlgCopySimulation_kryptonButtonCopy_Click_5, sourceModuleInSimulation.DataFileName,
                                                            targetModuleInSimulation.DataFileName),
                                                            Resources.DlgCopySimulation_kryptonButtonCopy_Click_Error,
                                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // This runs once per checked source module, so the same three folders
                            // are copied again for each module; the overwrite flag makes later
                            // passes replace the earlier files.
                            if (kryptonCheckBoxCopySimulationDataFiles.Checked)
                            {
                                string sourceBCFolder = Path.Combine(checkedSourceNode.Simulation.Project.BoundaryConditionsConditionsDirectory,
                                    String.Format("Simulation_{0}", sourceSimulation.SimulationID));
                                string sourceDTMFolder = Path.Combine(checkedSourceNode.Simulation.Project.DigitalTerrainDirectory,
                                    String.Format("Simulation_{0}", sourceSimulation.SimulationID));
                                string sourceICFolder = Path.Combine(checkedSourceNode.Simulation.Project.InitialConditionsDirectory,
                                    String.Format("Simulation_{0}", sourceSimulation.SimulationID));

                                string destinationBCFolder = Path.Combine(targetSimulation.Project.BoundaryConditionsConditionsDirectory,
                                    String.Format("Simulation_{0}", targetSimulation.SimulationID));
                                string destinationDTMFolder = Path.Combine(targetSimulation.Project.DigitalTerrainDirectory,
                                    String.Format("Simulation_{0}", targetSimulation.SimulationID));
                                string destinationICFolder = Path.Combine(targetSimulation.Project.InitialConditionsDirectory,
                                    String.Format("Simulation_{0}", targetSimulation.SimulationID));

                                string[] sourceFolders = new[] { sourceBCFolder, sourceDTMFolder, sourceICFolder };
                                string[] destinationFolders = new[] { destinationBCFolder, destinationDTMFolder, destinationICFolder };

                                // sourceFolders and destinationFolders are parallel arrays indexed
                                // the same way: boundary conditions, digital terrain, initial
                                // conditions.
                                for (int i = 0; i < sourceFolders.Count(); i++)
                                {
                                    var sourceFolder = sourceFolders[i];
                                    var destinationFolder = destinationFolders[i];

                                    // A missing source folder is skipped. Only files at the
                                    // folder's top level are copied, not subfolders. Errors here
                                    // are not inside the try above and are not caught in this
                                    // method.
                                    if (Directory.Exists(sourceFolder))
                                    {
                                        // If doesn't exists, create directory
                                        if (Directory.Exists(destinationFolder) == false)
                                        {
                                            Directory.CreateDirectory(destinationFolder);
                                        }

                                        foreach (string file in Directory.GetFiles(sourceFolder))
                                        {
                                            string destinationSubFilename = Path.Combine(destinationFolder, Path.GetFileName(file));
                                            File.Copy(file, destinationSubFilename, true);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Set after every target and module has been processed; the label shows per-file
                // progress during the loop.
                kryptonLabel2.Text = Resources.DlgCopySimulation_kryptonButtonCopy_Click_Done_;

                // Yes closes the dialog; any other answer keeps it open for another copy.
                if (MessageBox.Show(Resources.DlgCopySimulation_kryptonButtonCopy_Click_7, Resources.DlgCopySimulation_kryptonButtonCopy_Click_Question,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                    Close();
            }
        }


        /// <summary>
        /// Updates the paths in the transfered text files.
        /// </summary>

        private void UpdateRelativePath(string filePath, string sourceSimulationExpression, string targetSimulationExpression)
        {
            // Check if file exists
            if (File.Exists(filePath))
            {

                //Load all of the files, notice Encoding set, as it will preserve Portuguese Accents.
                string AllText = File.ReadAllText(filePath, Encoding.Default);

                //Check if the current simulation name is in the folder path, and change it; the line endings stay.
                string newData = AllText.Replace(sourceSimulationExpression, targetSimulationExpression);

                //Write file again.
                File.WriteAllText(filePath, newData, Encoding.Default);

            }

        }


        /// <summary>
        /// Depth-first collection of checked module nodes below rootNode, in display order, so
        /// checkedSourceNodes[0] is the first checked module shown.
        /// </summary>
        private void addCheckedModuleNodes(TreeNode rootNode, IList<ModuleTreeNode> checkedSourceNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                if (node is ModuleTreeNode && node.Checked) checkedSourceNode.Add(node as ModuleTreeNode);
                addCheckedModuleNodes(node, checkedSourceNode);
            }
        }
        /// <summary>
        /// Depth-first collection of checked simulation nodes below rootNode, in display order.
        /// Project and solution nodes are ignored even when checked.
        /// </summary>
        private void addCheckedSimulationNodes(TreeNode rootNode, IList<SimulationTreeNode> checkedTargetNodes)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                if (node is SimulationTreeNode && node.Checked) checkedTargetNodes.Add(node as SimulationTreeNode);
                addCheckedSimulationNodes(node, checkedTargetNodes);
            }
        }

        /// <summary>
        /// The handler unsubscribes itself while it changes other nodes' Checked state, because
        /// each assignment raises AfterCheck again; it resubscribes at the end.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            treeView1.AfterCheck -= treeView1_AfterCheck;

            if (e.Node is SimulationTreeNode)
            {
                // When a simulation is checked all modules are also checked
                foreach (TreeNode node in e.Node.Nodes)
                {
                    // A simulation node passes its new state to each direct child, which in the
                    // source tree are its module nodes.
                    node.Checked = e.Node.Checked;
                }
            }
            else
                if (e.Node is ModuleTreeNode)
                {

                    // verify if all module nodes are checked and check or uncheck the simulation node
                    bool temp = false;
                    // The parent simulation stays checked while at least one of its module nodes
                    // is checked, and is unchecked only when none are.
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                        if (node is ModuleTreeNode && node.Checked) temp = true;
                    e.Node.Parent.Checked = temp;
                }


            treeView1.AfterCheck += treeView1_AfterCheck;
        }

        #endregion

        #region Dispose and InicializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds imageList1, before the base form is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both trees show checkboxes and share imageList1. Their resource-loaded
        /// nodes are cleared in Load. Both option checkboxes start checked, and the Load and Copy
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCopySimulation));
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.treeView2 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.treeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonButtonCopy = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonCheckBoxCopySimulationDataFiles = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckBoxCopySpecificDTM = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup2);
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.panel1.Controls.Add(this.kryptonHeaderGroup3);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.treeView2);
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            this.kryptonHeaderGroup3.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesSecondary.Heading");
            // 
            // treeView2
            // 
            this.treeView2.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.treeView2.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.treeView2.CheckBoxes = true;
            resources.ApplyResources(this.treeView2, "treeView2");
            this.treeView2.HideSelection = false;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.ItemHeight = 24;
            this.treeView2.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.treeView2.Name = "treeView2";
            this.treeView2.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView2.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView2.Nodes1")))});
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Solution.png");
            this.imageList1.Images.SetKeyName(1, "DomainWater24.png");
            this.imageList1.Images.SetKeyName(2, "DomainLand24.png");
            this.imageList1.Images.SetKeyName(3, "DomainRiver24.png");
            this.imageList1.Images.SetKeyName(4, "Simulation24BW.png");
            this.imageList1.Images.SetKeyName(5, "Simulation1.png");
            this.imageList1.Images.SetKeyName(6, "FolderClose.png");
            this.imageList1.Images.SetKeyName(7, "FolderOpen.png");
            this.imageList1.Images.SetKeyName(8, "folder_closed.png");
            this.imageList1.Images.SetKeyName(9, "folder_gear.png");
            this.imageList1.Images.SetKeyName(10, "SolutionBW24.png");
            this.imageList1.Images.SetKeyName(11, "Clock24.2.png");
            this.imageList1.Images.SetKeyName(12, "DomainLandBW24.png");
            this.imageList1.Images.SetKeyName(13, "document24.png");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.treeView1);
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesSecondary.Heading");
            // 
            // treeView1
            // 
            this.treeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.treeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.treeView1.CheckBoxes = true;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.ItemHeight = 24;
            this.treeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes1")))});
            // 
            // kryptonButtonCopy
            // 
            resources.ApplyResources(this.kryptonButtonCopy, "kryptonButtonCopy");
            this.kryptonButtonCopy.Name = "kryptonButtonCopy";
            this.kryptonButtonCopy.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            this.kryptonButtonCopy.Values.Text = resources.GetString("kryptonButtonCopy.Values.Text");
            this.kryptonButtonCopy.Click += new System.EventHandler(this.kryptonButtonCopy_Click);
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonCheckBoxCopySpecificDTM);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonCheckBoxCopySimulationDataFiles);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonCopy);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonCheckBoxCopySimulationDataFiles
            // 
            this.kryptonCheckBoxCopySimulationDataFiles.Checked = true;
            this.kryptonCheckBoxCopySimulationDataFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxCopySimulationDataFiles.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxCopySimulationDataFiles, "kryptonCheckBoxCopySimulationDataFiles");
            this.kryptonCheckBoxCopySimulationDataFiles.Name = "kryptonCheckBoxCopySimulationDataFiles";
            this.kryptonCheckBoxCopySimulationDataFiles.Values.Text = resources.GetString("kryptonCheckBoxCopySimulationDataFiles.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonCheckBoxCopySpecificDTM
            // 
            this.kryptonCheckBoxCopySpecificDTM.Checked = true;
            this.kryptonCheckBoxCopySpecificDTM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBoxCopySpecificDTM.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxCopySpecificDTM, "kryptonCheckBoxCopySpecificDTM");
            this.kryptonCheckBoxCopySpecificDTM.Name = "kryptonCheckBoxCopySpecificDTM";
            this.kryptonCheckBoxCopySpecificDTM.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // DlgCopySimulation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.KeyPreview = true;
            this.Name = "DlgCopySimulation";
            this.Load += new System.EventHandler(this.DlgScheduleSimulations_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container; imageList1 is created with it and is disposed through it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imageList1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView treeView2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonCopy;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView treeView1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxCopySimulationDataFiles;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxCopySpecificDTM;

    }
}
