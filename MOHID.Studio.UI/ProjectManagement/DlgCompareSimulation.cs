/*
 * Shows a dialog for comparing two simulations of a solution. On load, the solution is read again
 * from the database and the same project and simulation tree is built into two tree views, with
 * the constructor's simulation ID marked in each. Compare reloads the two selected simulations,
 * groups their modules by name and diffs each shared data file line by line after collapsing
 * spaces. The results go through compareResultsBindingSource to the grid, and the double-click
 * handler reads the current row from that source and shows its diffs in the text editor.
 */
using PT.FrameworkIntegration.DAL;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.ModuleProperties;
using MOHID.Studio.UI.Properties;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Document;
using System.IO;
using PT.FrameworkIntegration.UI;
using MOHID.Studio.DAL;
using MOHID.Studio.Business;
using CalviNor.Models.Base;
using CalviNor.Utils.DiffMatchPatch;

namespace MOHID.Studio.UI.ProjectManagement
{
    /// <summary>
    /// Dialog for choosing two simulations of a solution and listing each module's input file as
    /// equal, different, or present in only one of them.
    /// </summary>
    public class DlgCompareSimulation : GenericForm
    {
        /// <summary>
        /// Simulation ID given to the constructor. The tree builders compare every simulation's ID
        /// against it to find the node to mark.
        /// </summary>
        private int selectedSimulationID;
        private ImageList imageList1;

        /// <summary>
        /// Node that matched selectedSimulationID in the most recent tree build. Each
        /// createRootTreeNode call replaces it, so it refers to treeView2's node once loading
        /// finishes.
        /// </summary>
        private SimulationTreeNode selectedSimultion = null;

        #region Fields
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private KryptonTreeView treeView2;
        private KryptonButton kryptonButtonCompare;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonTreeView treeView1;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonLabel kryptonLabel1;
        private ICSharpCode.TextEditor.TextEditorControl textEditorControl1;
        private KryptonDataGridView kryptonDataGridView1;
        private System.ComponentModel.IContainer components = null;
        private BindingSource compareResultsBindingSource;
        private KryptonLabel kryptonLabel2;
        private KryptonDataGridViewTextBoxColumn moduleNameDataGridViewTextBoxColumn;
        private KryptonDataGridViewTextBoxColumn resultStringDataGridViewTextBoxColumn;
        #endregion

        /// <summary>
        /// Stores the solution model
        /// </summary>
        private Solution solution;
        /// <summary>
        /// createRootTreeNode reads this property, and the Load handler replaces it with the
        /// reloaded solution before any tree is built.
        /// </summary>
        private Solution Solution
        {
            get { return solution; }
            set { solution = value; }
        }

        /// <summary>
        /// Only fields are set here. The trees are filled later by the Load handler, so an ID not
        /// present in the solution just leaves treeView1 without a selection.
        /// </summary>
        public DlgCompareSimulation(MOHID.Studio.Domain.Solution solution, int simulationID)
        {
            ShowBtnOkCancel = false;
            Solution = solution;
            selectedSimulationID = simulationID;
            InitializeComponent();
        }

        /// <summary>
        /// Handles the form's Load event, which InitializeComponent wires up. It has to run before
        /// Compare can be used, because both trees start with only designer nodes.
        /// </summary>
        private void DlgScheduleSimulations_Load(object sender, System.EventArgs e)
        {
            // Load tree node icons
            foreach (INumericalModel model in SolutionHandler.InstalledModels)
            {
                if (model.Icon != null)
                {
                    // Images are keyed by model name, and each key is added to both trees' image
                    // lists.
                    treeView1.ImageList.Images.Add(model.Name, model.Icon);
                    treeView2.ImageList.Images.Add(model.Name, model.Icon);
                }
            }
            // Requery the database
            IStudioDAL dal = new StudioDAL(scope);
            // The solution is reloaded from the database so both trees show its current projects
            // and simulations.
            Solution = dal.Solution.GetByID(Solution.ID);
            // BeginUpdate/EndUpdate stop repainting during the rebuild, and Clear drops the two
            // placeholder nodes that InitializeComponent loads from resources.
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();

            // Add Root Solution Node
            // Solution Node
            treeView1.Nodes.Add(createRootTreeNode());
            // selectedSimultion is set while createRootTreeNode builds the tree. It is null when
            // selectedSimulationID is not found in the solution.
            if (selectedSimultion != null)
                selectedSimultion.EnsureVisible();
            treeView1.SelectedNode = selectedSimultion;
            treeView1.EndUpdate();

            treeView2.BeginUpdate();
            treeView2.Nodes.Clear();
            // Rebuilding the tree reassigns selectedSimultion to the matching node in treeView2,
            // so the next line scrolls that tree. No node is selected in treeView2.
            treeView2.Nodes.Add(createRootTreeNode());
            if (selectedSimultion != null)
                selectedSimultion.EnsureVisible();
            treeView2.EndUpdate();

        }

        /// <summary>
        /// Builds a new node hierarchy on every call. Each tree gets its own copy because a
        /// WinForms TreeNode can belong to only one TreeView at a time.
        /// </summary>
        private TreeNode createRootTreeNode()
        {
            TreeNode tn = new SolutionTreeNode(Solution);
            //Projects
            ProjectTreeNode rootProjectNode;
            foreach (Project project in Solution.Projects)
            {
                // Only projects without a father become top-level nodes; child projects are added
                // below them recursively.
                if (project.FatherProject == null)
                {
                    rootProjectNode = new ProjectTreeNode(project);
                    tn.Nodes.Add(rootProjectNode);
                    addRootSimulationNodes(rootProjectNode, project);
                    foreach (Project childProject in project.ChildProjects)
                    {
                        addChildProjectNodes(rootProjectNode, childProject);
                    }
                }
            }
            return tn;
        }

        /// <summary>
        /// Adds the simulations of a project that start a chain. addSimulationNodes then nests each
        /// follower below the simulation it follows.
        /// </summary>
        private void addRootSimulationNodes(TreeNode pn, Project project)
        {
            SimulationTreeNode simNode;
            foreach (Simulation sim in project.Simulations)
            {
                // Only simulations without a previous simulation are added at project level; the
                // rest are reached recursively through ChildSimulations.
                if (sim.PreviousSimulation == null)
                {
                    // The node keeps both project and simulation, and the Compare handler later
                    // reads the Simulation back from the selected node.
                    simNode = new SimulationTreeNode(project, sim);
                    if (sim.ID == selectedSimulationID)
                        selectedSimultion = simNode;
                    pn.Nodes.Add(simNode);
                    foreach (Simulation childSim in sim.ChildSimulations)
                        addSimulationNodes(simNode, project, childSim);
                }
            }
        }

        /// <summary>
        /// Recurses through ChildProjects, so the tree is as deep as the project nesting, and each
        /// level gets its own chain-start simulations.
        /// </summary>
        private void addChildProjectNodes(TreeNode pn, Project project)
        {
            ProjectTreeNode projectNode = new ProjectTreeNode(project);
            pn.Nodes.Add(projectNode);
            addRootSimulationNodes(projectNode, project);
            foreach (Project childProject in project.ChildProjects)
            {
                addChildProjectNodes(projectNode, childProject);
            }
        }

        /// <summary>
        /// Recursive step. The same project is passed down unchanged, because child simulations are
        /// shown under the project of their chain's first simulation.
        /// </summary>
        private void addSimulationNodes(SimulationTreeNode sn, Project project, Simulation sim)
        {
            SimulationTreeNode simNode = new SimulationTreeNode(project, sim);
            sn.Nodes.Add(simNode);
            if (sim.ID == selectedSimulationID)
                selectedSimultion = simNode;
            foreach (Simulation childSim in sim.ChildSimulations)
                addSimulationNodes(simNode, project, childSim);
        }

        /// <summary>
        /// Rebuilds the whole result list on each click. If the same simulation is chosen in both
        /// trees, every module name appears twice and every file is compared with itself.
        /// </summary>
        private void kryptonButtonCompare_Click(object sender, System.EventArgs e)
        {
            // Both trees must have a simulation node selected; a solution or project node is
            // rejected with a message.
            if (treeView1.SelectedNode == null || !(treeView1.SelectedNode is SimulationTreeNode))
            {
                MessageBox.Show(Resources.DlgCompareSimulation_kryptonButtonCompare_Click_,
                    Resources.DlgCompareSimulation_kryptonButtonCompare_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (treeView2.SelectedNode == null || !(treeView2.SelectedNode is SimulationTreeNode))
            {
                MessageBox.Show(Resources.DlgCompareSimulation_kryptonButtonCompare_Click_2,
                    Resources.DlgCompareSimulation_kryptonButtonCompare_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IList<string> resultStrings = new List<string>();
            // Clears the editor so a diff from an earlier comparison is not shown next to the new
            // results.
            textEditorControl1.Text = "";

            // The scope is disposed at the end of the block, after the results are bound.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IStudioDAL dal = new StudioDAL(scope);

                var s1 = ((SimulationTreeNode)(treeView1.SelectedNode)).Simulation;

                // Both simulations are read again inside this session scope, so their Modules come
                // from the current database state rather than from the tree nodes.
                s1 = dal.Simulation.GetByID(s1.ID);

                var s2 = ((SimulationTreeNode)(treeView2.SelectedNode)).Simulation;

                s2 = dal.Simulation.GetByID(s2.ID);

                var allmodules = s1.Modules.Concat(s2.Modules);

                // Example: s1 has modules A, B and s2 has B, C. The groups are A (one item, only
                // in s1), B (two items, diffed) and C (one item, only in s2).
                var groups = allmodules.GroupBy(s => s.ModuleName);

                var grresults = new List<CompareResults>();

                foreach (var group in groups)
                {
                    // A name that appears exactly twice is taken as a module present in both
                    // simulations. Concat puts s1's modules first, so First() is s1's file and
                    // Last() is s2's. Any other count falls to the "only in" branch.
                    if (group.Count() == 2)
                    {
                        // A missing or unreadable data file throws here. Nothing in this handler
                        // catches it, so the comparison stops without binding any results.
                        var text1 = File.ReadAllText(group.First().DataFileName);
                        var text2 = File.ReadAllText(group.Last().DataFileName);

                        // Runs of spaces are collapsed so lines that differ only in spacing
                        // compare as equal.
                        var cleantxt1 = cleanWhiteSpaces(text1);
                        var cleantxt2 = cleanWhiteSpaces(text2);
                        // diff_lineMode compares whole lines, so each Diff's text is one or more
                        // complete lines, usually ending in a newline.
                        var dmp = new diff_match_patch();
                        var diffs = dmp.diff_lineMode(cleantxt1, cleantxt2);

                        // Semantic cleanup merges small scattered edits into larger, more readable
                        // insert and delete runs.
                        dmp.diff_cleanupSemantic(diffs);
                        // Diffs made only of whitespace are removed so they never count as a
                        // difference or appear in the viewer.
                        diffs = diffs.Where(x => !string.IsNullOrWhiteSpace(x.text)).ToList();

                        // The diffs are kept on the result so the double-click handler can render
                        // them without reading the files again.
                        var val = new CompareResults(group.First().ModuleName, diffs);
                        // Whitespace-only diffs are already dropped, so identical files leave a
                        // single EQUAL diff, and two empty files leave none. Two or more remaining
                        // diffs, or any remaining insert or delete, mean the files differ.
                        if (diffs.Count > 1 || diffs.Any(d => d.operation != Operation.EQUAL))
                            val.ResultString = Resources.DlgCompareSimulation_kryptonButtonCompare_Click_Files_are_different;
                        else
                        {
                            val.ResultString = Resources.DlgCompareSimulation_kryptonButtonCompare_Click_File_are_equal;
                        }
                        grresults.Add(val);
                    }
                    else
                    {
                        // Diffs stays null for one-sided modules; the double-click handler then
                        // shows ResultString instead of a diff.
                        CompareResults val = new CompareResults(group.First().ModuleName, null);
                        // The result is added before ResultString is set. It is the same object
                        // reference, so the grid still shows the final text.
                        grresults.Add(val);
                        // The module is reported as belonging to s1 only if s1's Modules holds
                        // this exact instance; otherwise it is reported under s2's name.
                        if (s1.Modules.Contains(group.First()))
                            val.ResultString = Resources.DlgCompareSimulation_kryptonButtonCompare_Click_Only_in_ + s1.Name;
                        else
                            val.ResultString = Resources.DlgCompareSimulation_kryptonButtonCompare_Click_Only_in_ + s2.Name;
                    }
                }
                // Results are shown in group order, which follows the first appearance of each
                // module name in s1 and then in s2.
                compareResultsBindingSource.DataSource = grresults;
                // ResetBindings(false) makes the grid re-read the list. false means the item
                // type's properties have not changed.
                compareResultsBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Only space characters are collapsed. Tabs and newlines are left alone, so line breaks
        /// and line-mode diffing are preserved.
        /// </summary>
        string cleanWhiteSpaces(string text1)
        {
            var result = text1;
            // The loop repeats because one Replace pass only halves a run. For example, "a    b"
            // (four spaces) becomes "a  b" and then "a b".
            while (result.Contains("  "))
                result = result.Replace("  ", " ");

            return result;
        }

        /// <summary>
        /// Renders the binding source's current row rather than the row in e.RowIndex. With
        /// full-row selection, the double-clicked row is normally the current one.
        /// </summary>
        private void kryptonDataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

            // The folding strategy is set before the new text is loaded, so the loaded document is
            // folded with it.
            textEditorControl1.Document.FoldingManager.FoldingStrategy = new RegionFoldingStrategy();
            textEditorControl1.Document.FoldingManager.UpdateFoldings(null, null);

            // LoadFile reads from disk, so the diff text is written to a temporary file with a
            // .dat extension and deleted once loaded.
            string temppath = Path.GetTempFileName().Replace(".tmp", ".dat");
            string val = "";
            // Current is null when the grid has no rows, and then nothing is shown.
            if (compareResultsBindingSource.Current != null)
            {
                var res = compareResultsBindingSource.Current as CompareResults;
                if (res.Diffs != null)
                {
                    foreach (Diff aux in res.Diffs)
                    {
                        // Example: EQUAL "a\n", DELETE "b\n", INSERT "c\n" produce "a\n", then
                        // "!<--    ############ ", "----b", an empty line, "!-->    ############
                        // ", "++++c" and another empty line. The prefixes mark only the first line
                        // of multi-line text.
                        switch (aux.operation)
                        {
                            case Operation.INSERT:
                                val += "!-->    ############ \n";
                                val = val + "++++" + aux.text + "\n";
                                break;
                            case Operation.DELETE:
                                val += "!<--    ############ \n";
                                val = val + "----" + aux.text + "\n";
                                break;
                            case Operation.EQUAL:
                                val += aux.text;
                                break;
                        }

                    }
                }
                else
                {
                    // Results for modules found in only one simulation have no diffs, so the "Only
                    // in" message is the whole document.
                    val += res.ResultString;
                }

                // The text is written, loaded and deleted in that order. After LoadFile returns,
                // the editor no longer needs the file.
                File.WriteAllText(temppath, val);
                textEditorControl1.LoadFile(temppath);
                File.Delete(temppath);
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the image list and binding source. The base class
            // then releases the form and its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resources. This method also wires the Load, Compare
        /// Click and grid CellDoubleClick handlers, gives both trees the same imageList1, and binds
        /// the two grid columns to ModuleName and ResultString of CompareResults.
        /// AutoGenerateColumns is off, so no other properties appear.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCompareSimulation));
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.treeView2 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.treeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.moduleNameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.resultStringDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.compareResultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textEditorControl1 = new ICSharpCode.TextEditor.TextEditorControl();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonCompare = new ComponentFactory.Krypton.Toolkit.KryptonButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compareResultsBindingSource)).BeginInit();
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
            this.treeView2.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.treeView2.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            resources.ApplyResources(this.treeView2, "treeView2");
            this.treeView2.HideSelection = false;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.ItemHeight = 24;
            this.treeView2.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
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
            this.treeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.treeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.ItemHeight = 24;
            this.treeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ListItem;
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes1")))});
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
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.textEditorControl1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonCompare);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AllowUserToResizeRows = false;
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.moduleNameDataGridViewTextBoxColumn,
            this.resultStringDataGridViewTextBoxColumn});
            this.kryptonDataGridView1.DataSource = this.compareResultsBindingSource;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.ReadOnly = true;
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellDoubleClick);
            // 
            // moduleNameDataGridViewTextBoxColumn
            // 
            this.moduleNameDataGridViewTextBoxColumn.DataPropertyName = "ModuleName";
            resources.ApplyResources(this.moduleNameDataGridViewTextBoxColumn, "moduleNameDataGridViewTextBoxColumn");
            this.moduleNameDataGridViewTextBoxColumn.Name = "moduleNameDataGridViewTextBoxColumn";
            this.moduleNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // resultStringDataGridViewTextBoxColumn
            // 
            this.resultStringDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.resultStringDataGridViewTextBoxColumn.DataPropertyName = "ResultString";
            resources.ApplyResources(this.resultStringDataGridViewTextBoxColumn, "resultStringDataGridViewTextBoxColumn");
            this.resultStringDataGridViewTextBoxColumn.Name = "resultStringDataGridViewTextBoxColumn";
            this.resultStringDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // compareResultsBindingSource
            // 
            this.compareResultsBindingSource.DataSource = typeof(MOHID.Studio.UI.ProjectManagement.CompareResults);
            // 
            // textEditorControl1
            // 
            this.textEditorControl1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textEditorControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textEditorControl1.IsReadOnly = false;
            resources.ApplyResources(this.textEditorControl1, "textEditorControl1");
            this.textEditorControl1.Name = "textEditorControl1";
            this.textEditorControl1.Tag = "";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonButtonCompare
            // 
            resources.ApplyResources(this.kryptonButtonCompare, "kryptonButtonCompare");
            this.kryptonButtonCompare.Name = "kryptonButtonCompare";
            this.kryptonButtonCompare.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            this.kryptonButtonCompare.Values.Text = resources.GetString("kryptonButtonCompare.Values.Text");
            this.kryptonButtonCompare.Click += new System.EventHandler(this.kryptonButtonCompare_Click);
            // 
            // DlgCompareSimulation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.KeyPreview = true;
            this.Name = "DlgCompareSimulation";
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compareResultsBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
