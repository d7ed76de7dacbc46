/*
 * Lists the flow structures whose both ends are among the water containers chosen in Step3, with
 * pumps and turbines as child nodes, and lets the user set start and stop conditions and a pump or
 * turbine status on each. OnLoad finds Step3 and loads every logical test once. OnShowStep
 * rebuilds the condition lists and the tree from those two sources. Selecting a node binds its
 * object to iManageableObjectBindingSource, and the combo handlers write the user's choices
 * straight onto that bound domain object. SelectedFlowStructures and SelectedOperatingConditions
 * read the results back from the tree nodes' Tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
using CalviNor.LogicalTests.DAL;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.Generic.UI.Controls;



namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public class Step6 : TSWizards.BaseStep
    {
        /// <summary>
        /// Session passed to every DAL this step creates, for logical tests and connectors alike.
        /// </summary>
        private PT.FrameworkIntegration.DAL.ISessionScope scope;
        /// <summary>
        /// Set in OnLoad; OnShowStep reads its SelectedWaterContainers, so OnLoad must run before
        /// the first Next arrival.
        /// </summary>
        private Step3 _step3 = null;
        /// <summary>
        /// All logical tests ordered by name, loaded once in OnLoad; each Next arrival filters the
        /// combo lists from this copy instead of querying again.
        /// </summary>
        private IList<CalviNor.LogicalTests.Domain.LogicalTest> _allTests;
        /// <summary>
        /// Null when the hosting wizard is not a DlgCreateProjectWizzard; OnShowStep then takes
        /// connectors from the DAL instead of the edited sub system.
        /// </summary>
        private DlgCreateProjectWizzard baseWizzard = null;

        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private System.Windows.Forms.BindingSource iManageableObjectBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxStopCondition;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxStartCondition;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxStatus;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;

        /// <summary>
        /// Get Selected Structures objects
        /// </summary>
        public IList<WaterObjectConnector> SelectedFlowStructures
        {
            // Walks only the top-level nodes, so pump and turbine children are not returned, and
            // any node whose Tag is not a WaterObjectConnector is skipped. The order is the tree
            // order, which OnShowStep sets by name.
            get
            {
                IList<WaterObjectConnector> sources = new List<WaterObjectConnector>();
                foreach (TreeNode node in kryptonTreeView1.Nodes.Cast<TreeNode>())
                {
                    if (node.Tag is WaterObjectConnector)
                        sources.Add(node.Tag as WaterObjectConnector);
                }
                return sources;
            }
        }

        /// <summary>
        /// Get the selected start and stop conditions non-recurrent
        /// </summary>
        public IList<LogicalTest> SelectedOperatingConditions
        {
            // A structure that is itself an IManageableObject takes the first branch, so its pump
            // or turbine branch is never checked. Example: a pumping station with a manual pump
            // (start A, stop B) and an off pump (start C) yields A, B; two gates that share
            // condition A still yield A once.
            get
            {
                IList<LogicalTest> results = new List<LogicalTest>();
                // loop on selected structures
                foreach (WaterObjectConnector structure in SelectedFlowStructures)
                {
                    // if the structure has a start and stop condition
                    if (structure is IManageableObject)
                    {
                        this.addTestFromManagableObject(structure as IManageableObject, results);
                    }
                    // if the strucure has pumps
                    else if (structure is PumpingStation)
                    {
                        foreach (Pump pump in (structure as PumpingStation).Pumps.Where(x => x.PumpStatusType == Pump.PumpStatusTypes.manual))
                        {
                            this.addTestFromManagableObject(pump, results);
                        }
                    }
                    else if (structure is PowerPlant)
                    {
                        foreach (Turbine turbine in (structure as PowerPlant).Turbines)
                        {
                            this.addTestFromManagableObject(turbine, results);
                        }
                    }

                }

                return results;
            }
        }

        /// <summary>
        /// Start is added before stop, and a condition already in results (by Contains equality) or
        /// null is skipped, so results keeps first-seen order with no repeats.
        /// </summary>
        private void addTestFromManagableObject(IManageableObject selectedFlowStructure, IList<LogicalTest> results)
        {
            LogicalTest lt = selectedFlowStructure.StartOperationCondition;
            if (lt != null && !results.Contains(lt)) results.Add(lt);

            lt = selectedFlowStructure.StopOperationCondition;
            if (lt != null && !results.Contains(lt)) results.Add(lt);
        }


        public Step6(ISessionScope scope)
        {
            // Stored before InitializeComponent so the scope is ready before any later DAL call.
            this.scope = scope;

            InitializeComponent();

            SideBarImage = Properties.Resources.customSideBarImage;
            // The tree gets a new, empty image list; the ImageIndex values 4 and 6 set in
            // OnShowStep refer to this list.
            kryptonTreeView1.ImageList = new ImageList();

        }

        protected override void OnLoad(EventArgs e)
        {
            baseWizzard = Wizard as DlgCreateProjectWizzard;

            // The cast yields null if the step named Step3 is not a Step3.
            _step3 = Wizard.GetStep("Step3") as Step3;

            LogicalTestDAL tests = new LogicalTestDAL(scope);
            // ToList runs the query now, so later filtering works on memory and not on the
            // session.
            _allTests = tests.GetAllQueryable().OrderBy(x => x.Name).ToList();
            kryptonComboBoxStartCondition.DisplayMember = "Name";
            kryptonComboBoxStopCondition.DisplayMember = "Name";
        }

        protected override void OnShowStep(TSWizards.ShowStepEventArgs e)
        {
            // The tree and the condition lists are rebuilt only when the step is shown with the
            // Next direction. Showing it any other way keeps the previous content and the
            // user's edits on the tree objects.
            if (e.Direction == TSWizards.BaseWizard.StepDirection.Next)
            {
                // selectedTests holds the water-level tests on containers not chosen in Step3, and
                // Except removes them. Example: containers A and B chosen, tests Level A, Level C
                // and Time; both combos offer Level A and Time. Except also drops duplicate tests.
                IList<WaterContainer> sources = _step3.SelectedWaterContainers;
                IList<String> sourcesNames = sources.Select(x => x.Name).ToList();
                IList<LogicalTest> selectedTests = _allTests.Where(lt => lt is WaterLevelInWaterContainer && !sourcesNames.Contains((lt as WaterLevelInWaterContainer).WaterContainerName)).ToList();
                // Each combo gets its own list instance; two combos bound to one list would share
                // a currency manager in the same binding context and move their selections
                // together.
                kryptonComboBoxStartCondition.DataSource = _allTests.Except(selectedTests).ToList();
                kryptonComboBoxStartCondition.DisplayMember = "Name";
                kryptonComboBoxStopCondition.DataSource = _allTests.Except(selectedTests).ToList();
                kryptonComboBoxStopCondition.DisplayMember = "Name";


                HydraulicStructuresDAL structureDAL = new HydraulicStructuresDAL(scope);
                // filter flow structures
                // the flow structures are not both side are in the current WaterContainers
                IList<WaterObjectConnector> flowStructures;

                // Both branches keep only connectors whose From and To are both among the chosen
                // containers, ordered by name; the tree below follows that order.
                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    // if the project is in edit mode a get the Subsystem objects from the sub system
                    flowStructures = baseWizzard.SubSystem.WaterObjectConnectores
                        .Where(x => sources.Contains(x.From) && sources.Contains(x.To))
                        .OrderBy(x => x.Name).ToList();
                }
                else
                {
                    // if the project is a new project a get the Subsystem objects from the previous steps
                    flowStructures = (structureDAL.WaterObjectConnector.GetAllQueryable())
                        .Where(x => (sources.Contains(x.From) && sources.Contains(x.To)))
                        .OrderBy(x => x.Name).ToList();
                }


                //sort the flow structures with the from and to 
                IDictionary<WaterContainer, IList<WaterObjectConnector>> flowStructureDictionnary =
                    new Dictionary<WaterContainer, IList<WaterObjectConnector>>();

                // First pass: each connector is filed under its From container, once even if it
                // appears twice; a connector with a null From is skipped here.
                foreach (WaterObjectConnector flowStructure in flowStructures)
                {
                    WaterObjectConnector temp = flowStructure;
                    WaterContainer from = temp.From;
                    if (from != null)
                    {
                        if (flowStructureDictionnary.ContainsKey(from))
                        {
                            if (!flowStructureDictionnary[from].Contains(temp))
                            {
                                flowStructureDictionnary[from].Add(temp);
                            }
                        }
                        else
                        {
                            flowStructureDictionnary.Add(from, new List<WaterObjectConnector>());
                            flowStructureDictionnary[from].Add(temp);
                        }
                    }


                }

                // if the from and the to are not null, and the flow structure is not in the from or the to instance
                // this means that the flow structure is an intersection flow but we need to consider the flow structure once 
                // so the from/To is considered only once
                foreach (WaterObjectConnector flowStructure in flowStructures)
                {
                    WaterObjectConnector temp = flowStructure;
                    WaterContainer from = temp.From;
                    WaterContainer to = temp.To;

                    // A connector goes under its To container only when the first pass did not
                    // already file it under its From, so each connector sits in at most one list.
                    if (!(flowStructureDictionnary.ContainsKey(from) && flowStructureDictionnary[from].Contains(temp)))
                    {
                        if (to != null)
                        {
                            if (flowStructureDictionnary.ContainsKey(to))
                            {
                                if (!flowStructureDictionnary[to].Contains(temp))
                                {
                                    flowStructureDictionnary[to].Add(temp);
                                }
                            }
                            else
                            {
                                flowStructureDictionnary.Add(to, new List<WaterObjectConnector>());
                                flowStructureDictionnary[to].Add(temp);
                            }
                        }
                    }
                }

                // Clearing first keeps a second Next arrival from adding every node twice, and it
                // also removes the nodes the designer loaded.
                this.kryptonTreeView1.Nodes.Clear();

                foreach (WaterObjectConnector wos in flowStructures)
                {
                    // The Tag carries the domain object itself; SelectedFlowStructures and the
                    // AfterSelect handler read it back from here.
                    KryptonTreeNode node = new KryptonTreeNode(wos.Name) { Tag = wos };
                    if (wos is Gate)
                    {
                        node.ImageIndex = 4;
                        node.SelectedImageIndex = 4;
                    }
                    else
                    {
                        node.ImageIndex = 6;
                        node.SelectedImageIndex = 6;
                    }
                    // Child nodes are picked by ConnectorType and then cast; each child's Tag is
                    // the Pump or Turbine, so the user can select and edit it on its own.
                    if (wos.ConnectorType == WaterObjectConnector.ConnectorTypes.pumping_station)
                    {
                        // add pump node in case of pump
                        PumpingStation pSt = wos as Domain.PumpingStation;
                        foreach (Pump p in pSt.Pumps)
                        {
                            KryptonTreeNode psnode = new KryptonTreeNode(p.Name) { Tag = p };
                            node.Nodes.Add(psnode);
                        }
                    }
                    else if (wos.ConnectorType == WaterObjectConnector.ConnectorTypes.power_plant)
                    {
                        // add turbine node in case of power plant
                        PowerPlant pPlt = wos as Domain.PowerPlant;
                        foreach (Turbine p in pPlt.Turbines)
                        {
                            KryptonTreeNode psnode = new KryptonTreeNode(p.Name) { Tag = p };
                            node.Nodes.Add(psnode);
                        }
                    }
                    kryptonTreeView1.Nodes.Add(node);
                }
            }
        }

        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only objects that have start and stop conditions enable the edit panels; any other
            // Tag, a connector that is not manageable for example, clears the binding and disables
            // them.
            if (e.Node.Tag is IManageableObject)
            {

                IManageableObject selectedFlowStructure = e.Node.Tag as IManageableObject;

                ManualGate mG = selectedFlowStructure as ManualGate;
                ValleyDamedReservoir external = null;
                // external stays null for anything but a manual gate whose To is a
                // ValleyDamedReservoir, and in that case the panels are enabled. Example: a gate
                // into such a reservoir with CalculateLevel false and IsExternalReforce true takes
                // the else branch.
                if (mG != null) external = mG.To as ValleyDamedReservoir;

                // A manual gate that flows into a valley reservoir with external reinforcement and
                // no calculated level is not edited here. For it the panels are disabled and
                // unbound.
                if (external == null || (external.CalculateLevel || !external.IsExternalReforce))
                {
                    kryptonHeaderGroup3.Enabled = true;
                    kryptonHeaderGroup4.Enabled = true;

                    // The combo handlers below use this binding to know which object a committed
                    // choice belongs to.
                    iManageableObjectBindingSource.DataSource = e.Node.Tag;

                    // Setting SelectedItem from code does not raise SelectionChangeCommitted, so
                    // showing the current conditions does not write them back.
                    kryptonComboBoxStartCondition.SelectedItem = selectedFlowStructure.StartOperationCondition;
                    kryptonComboBoxStopCondition.SelectedItem = selectedFlowStructure.StopOperationCondition;

                    // Disabled by default; only a pump or a turbine gets the two choices manual
                    // and off.
                    kryptonComboBoxStatus.Enabled = false;
                    if (selectedFlowStructure is Pump)
                    {
                        kryptonComboBoxStatus.Enabled = true;
                        kryptonComboBoxStatus.DataSource = new Pump.PumpStatusTypes[]{
                        Pump.PumpStatusTypes.manual,
                        Pump.PumpStatusTypes.off
                    };
                        kryptonComboBoxStatus.SelectedItem = (selectedFlowStructure as Pump).PumpStatusType;

                    }
                    else if (selectedFlowStructure is Turbine)
                    {
                        kryptonComboBoxStatus.Enabled = true;
                        kryptonComboBoxStatus.DataSource = new Turbine.TurbineStatusTypes[]{
                        Turbine.TurbineStatusTypes.manual,
                        Turbine.TurbineStatusTypes.off
                    };
                        kryptonComboBoxStatus.SelectedItem = (selectedFlowStructure as Turbine).TurbineStatusType;
                    }
                }
                else
                {
                    iManageableObjectBindingSource.DataSource = null;
                    kryptonHeaderGroup3.Enabled = false;
                    kryptonHeaderGroup4.Enabled = false;
                }

            }
            else
            {
                iManageableObjectBindingSource.DataSource = null;
                kryptonHeaderGroup3.Enabled = false;
                kryptonHeaderGroup4.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the choice straight onto the bound domain object. Until a node is bound,
        /// DataSource is the Type set by the designer or null, so the is check fails and nothing
        /// changes.
        /// </summary>
        private void kryptonComboBoxStartCondition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (iManageableObjectBindingSource.DataSource is IManageableObject)
            {
                IManageableObject current = iManageableObjectBindingSource.DataSource as IManageableObject;
                current.StartOperationCondition = kryptonComboBoxStartCondition.SelectedItem as LogicalTest;
            }
        }

        private void kryptonComboBoxStopCondition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (iManageableObjectBindingSource.DataSource is IManageableObject)
            {
                IManageableObject current = iManageableObjectBindingSource.DataSource as IManageableObject;
                current.StopOperationCondition = kryptonComboBoxStopCondition.SelectedItem as LogicalTest;
            }
        }

        /// <summary>
        /// Current is the single bound object here; the cast of SelectedItem matches because
        /// AfterSelect filled the list with the enum of that same object.
        /// </summary>
        private void kryptonComboBoxStatus_SelectionChangeCommitted(object sender, EventArgs e)
        {
            IManageableObject current = iManageableObjectBindingSource.Current as IManageableObject;
            if (current is Pump)
            {
                (current as Pump).PumpStatusType = (Pump.PumpStatusTypes)kryptonComboBoxStatus.SelectedItem;
            }
            else if (current is Turbine)
            {
                (current as Turbine).TurbineStatusType = (Turbine.TurbineStatusTypes)kryptonComboBoxStatus.SelectedItem;
            }
        }

        /// <summary>
        /// Call when the user go the next Step
        /// </summary>
        protected override void OnNext()
        {
            // base.OnNext moves the wizard on only when errors is empty; otherwise the message is
            // shown and the step stays.
            string errors = "";

            if (String.IsNullOrEmpty(errors))
                base.OnNext();
            else
            {
				MessageBoxHandler.ShowInfoMessage(CalviNor.Generic.UI.Controls.Properties.Resources.Step6_OnNext_1 + errors, CalviNor.Generic.UI.Controls.Properties.Resources.Step6_OnNext_Error_Settings);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the binding source, so disposing it here releases that binding too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources, hooks AfterSelect and the three
        /// SelectionChangeCommitted handlers, and names Step7 as the next step and Step501 as the
        /// previous one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step6));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxStatus = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonComboBoxStopCondition = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonComboBoxStartCondition = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.iManageableObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStopCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStartCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageableObjectBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTreeView1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonTreeView1
            // 
            this.kryptonTreeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.kryptonTreeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlClient;
            this.kryptonTreeView1.HideSelection = false;
            this.kryptonTreeView1.ItemHeight = 24;
            this.kryptonTreeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.InputControl;
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("kryptonTreeView1.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("kryptonTreeView1.Nodes1")))});
            this.kryptonTreeView1.ShowNodeToolTips = true;
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonComboBoxStatus);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonComboBoxStopCondition);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonComboBoxStartCondition);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonComboBoxStatus
            // 
            this.kryptonComboBoxStatus.DropDownWidth = 319;
            resources.ApplyResources(this.kryptonComboBoxStatus, "kryptonComboBoxStatus");
            this.kryptonComboBoxStatus.Name = "kryptonComboBoxStatus";
            this.kryptonComboBoxStatus.SelectionChangeCommitted += new System.EventHandler(this.kryptonComboBoxStatus_SelectionChangeCommitted);
            // 
            // kryptonComboBoxStopCondition
            // 
            this.kryptonComboBoxStopCondition.DropDownWidth = 319;
            resources.ApplyResources(this.kryptonComboBoxStopCondition, "kryptonComboBoxStopCondition");
            this.kryptonComboBoxStopCondition.Name = "kryptonComboBoxStopCondition";
            this.kryptonComboBoxStopCondition.SelectionChangeCommitted += new System.EventHandler(this.kryptonComboBoxStopCondition_SelectionChangeCommitted);
            // 
            // kryptonComboBoxStartCondition
            // 
            this.kryptonComboBoxStartCondition.DropDownWidth = 319;
            resources.ApplyResources(this.kryptonComboBoxStartCondition, "kryptonComboBoxStartCondition");
            this.kryptonComboBoxStartCondition.Name = "kryptonComboBoxStartCondition";
            this.kryptonComboBoxStartCondition.SelectionChangeCommitted += new System.EventHandler(this.kryptonComboBoxStartCondition_SelectionChangeCommitted);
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
            // iManageableObjectBindingSource
            // 
            this.iManageableObjectBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IManageableObject);
            // 
            // Step6
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step6";
            this.NextStep = "Step7";
            this.PreviousStep = "Step501";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStopCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxStartCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageableObjectBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
