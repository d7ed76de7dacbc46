/*
 * Final page of the project wizard, which turns the selections made on earlier steps into a saved
 * Simulation. When the page is shown it reads those selections into a summary tree, and selecting
 * a node shows that node's Tag in the property grid. On finish, a thread-pool task reads the same
 * selections again and builds the simulation through ProjectWizzardHandler. It then saves the
 * simulation and its project in the session scope, commits and disposes the scope. The UI thread
 * waits behind a splash with a cancel button that signals the shared token, and OnShowStep must
 * have run first because it sets baseWizzard, which finish reads.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using TSWizards;
using CalviNor.HydraulicStructures.UI.Properties;
using MOHID.Studio.DAL;
using MOHID.UI.Studio;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// Last wizard page. The designer sets NextStep to "FINISHED", PreviousStep to "Step7" and
    /// IsFinished to true.
    /// </summary>
    public class Step8 : BaseStep
    {
        /// <summary>
        /// Set in OnShowStep from the hosting wizard. It stays null when the host is not a
        /// DlgCreateProjectWizzard, and then no previous simulation is passed to the builder.
        /// </summary>
        private DlgCreateProjectWizzard baseWizzard = null;
        /// <summary>
        /// Session scope given by the caller. It is used to load the project, build the simulation
        /// and save it, and it is disposed at the end of a successful run.
        /// </summary>
        private ISessionScope scope;
        /// <summary>
        /// Created anew on each finish and null until the first one. A cancelled source stays
        /// cancelled, so it cannot be reused.
        /// </summary>
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// Token from tokenSource, stored in a field so the worker thread can pass it to the
        /// builder.
        /// </summary>
        CancellationToken ct;
        /// <summary>
        /// Written on the worker thread and read by the cancel button handler on the UI thread.
        /// </summary>
        private bool isRuningSimulationTask;

        /// <summary>
        /// The scope is stored before InitializeComponent runs. The side bar image is set
        /// afterwards, so it replaces any designer value.
        /// </summary>
        public Step8(ISessionScope scope)
        {
            this.scope = scope;
            InitializeComponent();
            SideBarImage = Resources.customSideBarImage;
        }

        /// <summary>
        /// Result of the last finish. It is written on the worker thread, and it is null while a
        /// run is in progress and after a failed run.
        /// </summary>
        public Simulation Simulation { get; set; }

        /// <summary>
        /// Loaded in RunSimulationCreation and read by OnFinish's catch block to find the folders
        /// to delete. It is still null if the failure came before the load, and then every folder
        /// check is skipped.
        /// </summary>
        private Project Project { get; set; }

        /// <summary>
        /// Runs from the UI thread. Navigation stays disabled until the background work ends.
        /// base.OnFinish only runs after a successful build and save, so a failed or cancelled run
        /// keeps the wizard open on this step.
        /// </summary>
        protected override async void OnFinish()
        {
            // Navigation and the splash are restored only in the catch block below. On success
            // they stay as set here while base.OnFinish runs.
            Wizard.NextEnabled = false;
            Wizard.BackEnabled = false;
            Wizard.CancelEnabled = false;
            kryptonHeaderGroupSplash.Visible = true;
            // Marquee style is used because the builder reports no progress amount.
            progressBar1.Style = ProgressBarStyle.Marquee;
            // A fresh source on each attempt means a cancel from an earlier, failed attempt does
            // not stop the new one.
            tokenSource = new CancellationTokenSource();
            ct = tokenSource.Token;


            try
            {
                // The token given to StartNew only stops the task if it is cancelled before it
                // starts. Once it is running, cancellation relies on ct, which is passed on to
                // GenerateSimulationInformation.
                object res = await Task.Factory.StartNew(() =>
                    RunSimulationCreation(), tokenSource.Token);
                // After the await, execution returns to the UI thread through the captured
                // WinForms context, so base.OnFinish runs there. It runs only if the task
                // completed without throwing.
                base.OnFinish();
            }
            catch (Exception ex)
            {
                // A cancellation skips cleanup and the error message, but it still falls through
                // to re-enable navigation and hide the splash.
                if (!(ex is OperationCanceledException))
                {
                    // This takes the folder suffix from the project's next id minus one. For
                    // example, NextSimID 5 removes the Simulation_4 folders.
                    int lastSimulationId = Project != null ? Project.NextSimID-1 : 0;

                    // The same Simulation_n folder is removed from each of the boundary
                    // conditions, digital terrain and initial conditions directories, if it
                    // exists.
                    if (Project != null && Directory.Exists(Path.Combine(Project.BoundaryConditionsConditionsDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString()))))
                        Directory.Delete(Path.Combine(Project.BoundaryConditionsConditionsDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString())), true);
                    
                    if(Project != null && Directory.Exists(Path.Combine(Project.DigitalTerrainDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString()))))
                        Directory.Delete(Path.Combine(Project.DigitalTerrainDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString())),true);

                    if (Project != null && Directory.Exists(Path.Combine(Project.InitialConditionsDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString()))))
                        Directory.Delete(Path.Combine(Project.InitialConditionsDirectory, String.Format("Simulation_{0}", lastSimulationId.ToString())), true);

                    // This clears the result so callers never see a partly built Simulation after
                    // a failure.
                    Simulation = null;
                    // The exception is passed along with its message, so the handler receives the
                    // full error and not just the text.
                    MessageBoxHandler.ShowErrorMessage("Error generating the Simulation: " + ex.Message,
                        "Error", ex);
                }
                // The wizard stays on this step with its controls enabled again, so the user can
                // go Back, change selections and finish again.
                Wizard.NextEnabled = true;
                Wizard.BackEnabled = true;
                Wizard.CancelEnabled = true;
                kryptonHeaderGroupSplash.Visible = false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The return value is always null and serves only to give
        /// the task a result for the await.
        /// </summary>
        private object RunSimulationCreation()
        {
            // While this flag is true the cancel button signals the token. It is reset only at the
            // end of a successful run.
            isRuningSimulationTask = true;
            // Cleared first, so if this run throws before the builder returns, no simulation from
            // an earlier run is left behind.
            Simulation = null;

            // Steps are found by name and cast with as. A missing or renamed step gives null, and
            // the first property read on it throws NullReferenceException, which OnFinish's catch
            // block then reports.
            Step2 step2 = Wizard.GetStep("Step2") as Step2;
            Step3 step3 = Wizard.GetStep("Step3") as Step3;
            Step301 step301 = Wizard.GetStep("Step301") as Step301;
            Step302 step302 = Wizard.GetStep("Step302") as Step302;
            Step4 step4 = Wizard.GetStep("Step4") as Step4;
            Step401 step401 = Wizard.GetStep("Step401") as Step401;
            Step403 step403 = Wizard.GetStep("Step403") as Step403;
            Step5 step5 = Wizard.GetStep("Step5") as Step5;
            Step501 step501 = Wizard.GetStep("Step501") as Step501;
            Step6 step6 = Wizard.GetStep("Step6") as Step6;
            Step7 step7 = Wizard.GetStep("Step7") as Step7;
            // The step selections are read here, at finish time, so changes made on earlier steps
            // after this page was shown are still picked up.
            var moduleModel = step2.ModuleModel;
            var selectedChannelstoSim = step3.SelectedChannels;
            var selectedReservoirsToSim = step3.SelectedReservoirs;
            var selectedRainfallIrrigationConsumptions = step401.IrrigationWaterConsumptions;
            var selectedCropGroups = step403.CropGroups;
            var selectedIrrigationMethods = step403.IrrigationMethods;
            var selectedSimulationScenario = step2.HidrologicalScenario;
            var selectedRainfallDomesticIndustrialeConsumptions = step5.SelectedWaterConsumers;
            var selectedReservoirReforces = step501.SelectedReservoirReforces;
            var selectedOperatingConditions = step6.SelectedOperatingConditions;
            var selectedFlowStructures = step6.SelectedFlowStructures;
            var moduleOptimiztion = step7.ModuleOptimization;
            

            // The DAL is built over the same scope that is later cleared, saved and committed
            // below.
            StudioDAL studioDAL = new StudioDAL(scope);
            // The project is reloaded through the session scope so that the saved simulation and
            // project belong to the same scope.
            Project = studioDAL.Project.GetByID(WorkSpaceManager.Instance.CurrentProjectId);

            // A simulation is built from a previous one only when the hosting wizard is
            // DlgCreateProjectWizzard and holds a previous simulation. Otherwise null is passed.
            if (baseWizzard != null && baseWizzard.PreviousSimulation != null)
            {
                // Union drops duplicates across the domestic/industrial consumers, irrigation
                // consumptions and reservoir reinforcements, and keeps first-seen order.
                Simulation = ProjectWizzardHandler.GenerateSimulationInformation(scope, Project, baseWizzard.PreviousSimulation, moduleModel, selectedReservoirsToSim, selectedChannelstoSim, selectedRainfallDomesticIndustrialeConsumptions.Union(selectedRainfallIrrigationConsumptions).Union(selectedReservoirReforces).ToList(), selectedOperatingConditions, selectedFlowStructures, selectedCropGroups, selectedIrrigationMethods, moduleOptimiztion, selectedSimulationScenario, ct);
            }
            else
            {
                // Same call as above except for the previous simulation argument. Any change to
                // the argument list must be made in both calls.
                Simulation = ProjectWizzardHandler.GenerateSimulationInformation(scope, Project, null, moduleModel, selectedReservoirsToSim, selectedChannelstoSim, selectedRainfallDomesticIndustrialeConsumptions.Union(selectedRainfallIrrigationConsumptions).Union(selectedReservoirReforces).ToList(), selectedOperatingConditions, selectedFlowStructures, selectedCropGroups, selectedIrrigationMethods, moduleOptimiztion, selectedSimulationScenario, ct);
            }

            // The scope is cleared before saving, so only the new simulation and its project are
            // written in this commit.
            scope.Clear();
            // The simulation is saved before its project, and both are saved before the commit.
            scope.SaveOrUpdate(Simulation);
            // The project saved is the one attached to the returned simulation, not the Project
            // property loaded above.
            scope.SaveOrUpdate(Simulation.Project);
            // Commit comes before Dispose. If either the saves or the commit throw, the flag reset
            // and the scope disposal below are skipped.
            scope.CommitAndClose();
            // The scope passed to the constructor is disposed here. After a successful run it
            // cannot be reused by this step.
            scope.Dispose();
            // Reached only when every step above succeeded.
            isRuningSimulationTask = false;
            return null;
        }

        /// <summary>
        /// The summary tree is rebuilt every time the step is shown, so going Back and returning
        /// reflects the current selections.
        /// </summary>
        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // These lookups mirror the ones in RunSimulationCreation. Keeping the two lists of
            // selections matched makes the summary show what finish will build.
            Step2 step2 = (Wizard.GetStep("Step2") as Step2);
            Step3 step3 = (Wizard.GetStep("Step3") as Step3);
            Step301 step301 = Wizard.GetStep("Step301") as Step301;
            Step302 step302 = Wizard.GetStep("Step302") as Step302;
            Step4 step4 = (Wizard.GetStep("Step4") as Step4);
            Step401 step401 = (Wizard.GetStep("Step401") as Step401);
            Step403 step403 = Wizard.GetStep("Step403") as Step403;
            Step5 step5 = (Wizard.GetStep("Step5") as Step5);
            Step501 step501 = Wizard.GetStep("Step501") as Step501;
            Step6 step6 = (Wizard.GetStep("Step6") as Step6);
            Step7 step7 = (Wizard.GetStep("Step7") as Step7);
            // RunSimulationCreation relies on this assignment, so the host wizard is captured each
            // time the page is shown.
            baseWizzard = Wizard as DlgCreateProjectWizzard;

            var moduleModel = step2.ModuleModel;
            var selectedChannelstoSim = step3.SelectedChannels;
            var selectedReservoirsToSim = step3.SelectedReservoirs;
            var selectedRainfallIrrigationConsumptions = step401.IrrigationWaterConsumptions;
            var selectedSimulationScenario = step2.HidrologicalScenario;
            var selectedRainfallDomesticIndustrialeConsumptions = step5.SelectedWaterConsumers;
            var selectedReservoirReforces = step501.SelectedReservoirReforces;
            var selectedOperatingConditions = step6.SelectedOperatingConditions;
            var selectedFlowStructures = step6.SelectedFlowStructures;
            var moduleOptimiztion = step7.ModuleOptimization;

            // This binds the scenario name and description boxes to the chosen module model.
            moduleModelBindingSource.DataSource = moduleModel;
            // Cleared so that showing the page again does not append a second set of nodes.
            kryptonTreeView1.Nodes.Clear();

            // Each node's Tag is the object shown in the property grid. Lists are wrapped in
            // helper objects so the grid shows them as collections.
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Scenario_Settings) { Tag = moduleModel });
            // BindingList<T> wraps the list it is given rather than copying it, so these nodes
            // show the earlier steps' own lists.
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Reservoirs) { Tag = new ReservoirHelper { Reservoirs = new BindingList<ValleyDamedReservoir>(selectedReservoirsToSim) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Channels) { Tag = new ChannelHelper { Channels = new BindingList<Channel>(selectedChannelstoSim) } });
            // Cast and ToList build a new list here, so unlike its neighbours this node holds a
            // copy. An element that is not a WaterConsumer throws InvalidCastException at ToList.
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Agriculture_Water_Consumers) { Tag = new WaterConsumersHelper { WaterConsumers = new BindingList<WaterConsumer>(selectedRainfallIrrigationConsumptions.Cast<WaterConsumer>().ToList()) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.HydraulicStructures.UI.Properties.Resources.Step8_OnShowStep_Agriculture_Conditions) { Tag = new AgricultureHelper { CropGroups = new BindingList<CropGroup>(step403.CropGroups), IrrigationMethods = new BindingList<IrrigationMethod>(step403.IrrigationMethods) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Weather_Scenarios) { Tag = new ExpandableObjectWrapper<SimulationScenario>(selectedSimulationScenario) });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Domestic_Industrial_Water_Consumers) { Tag = new WaterConsumersHelper { WaterConsumers = new BindingList<WaterConsumer>(selectedRainfallDomesticIndustrialeConsumptions) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_ReservoirRefoces) { Tag = new WaterConsumersHelper { WaterConsumers = new BindingList<WaterConsumer>(selectedReservoirReforces) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Managable_Flow_Structures) { Tag = new WaterObjectConnectorHelper { WaterConnectors = new BindingList<WaterObjectConnector>(selectedFlowStructures) } });
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Conditional_Operating_Conditions) { Tag = new OperatingConditionsHelper(){LogicalTests = new BindingList<LogicalTest>(selectedOperatingConditions)}});
            kryptonTreeView1.Nodes.Add(new TreeNode(CalviNor.Generic.UI.Controls.Properties.Resources.Step8_OnShowStep_Optimization_Conditions) {Tag = moduleOptimiztion } );
            // Selecting the first node raises AfterSelect, which fills the property grid with the
            // scenario settings.
            kryptonTreeView1.SelectedNode = kryptonTreeView1.Nodes[0];


            // The base call comes after the tree is built and the first node is selected.
            base.OnShowStep(e);
        }

        #region User Events

        /// <summary>
        /// This handler is shared by kryptonTreeView1 and kryptonTreeView3. A node without a Tag
        /// leaves the current grid selection as it is.
        /// </summary>
        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null)
                propertyGridControl1.SelectedObject = e.Node.Tag;
        }
        /// <summary>
        /// Click handler for the splash's cancel button. It is only visible while the splash is
        /// shown during finish.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // The flag check keeps this from touching tokenSource before any build has started,
            // when it is still null.
            if (isRuningSimulationTask)
            {
                // Cancellation is cooperative: the running task stops only where ct is checked
                // further down the build. An OperationCanceledException that reaches OnFinish then
                // skips cleanup.
                tokenSource.Cancel();
            }
        }
        private void kryptonHeaderGroup3_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds components created with a container, here the binding source. Child controls are
        /// disposed through the control tree instead.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView2;
        /// <summary>
        /// Shows the Tag of the node selected in kryptonTreeView1 or kryptonTreeView3.
        /// </summary>
        private CalviNor.Generic.PropertyGridControl propertyGridControl1;
        /// <summary>
        /// Hidden until finish starts. The designer sets it to child index 0 last, which puts it in
        /// front of the other groups so it covers them.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroupSplash;
        private System.Windows.Forms.ProgressBar progressBar1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView3;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBoxDescription;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxSimulationName;
        /// <summary>
        /// Its design-time source is the ModuleModel type. OnShowStep replaces it with the chosen
        /// model instance, and the name and description boxes bind to its ScenarioName and
        /// ScenarioDescription.
        /// </summary>
        private System.Windows.Forms.BindingSource moduleModelBindingSource;

        /// <summary>
        /// The components container is disposed before the base call, which handles the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, taking most text, images and layout from the resource
        /// file. It also wires AfterSelect on two of the tree views and the cancel button's Click.
        /// Each group is set to child index 0 in turn, so the last one set, the splash, ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step8));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.propertyGridControl1 = new CalviNor.Generic.PropertyGridControl();
            this.kryptonTreeView2 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.kryptonHeaderGroupSplash = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonRichTextBoxDescription = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.moduleModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxSimulationName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTreeView3 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupSplash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupSplash.Panel)).BeginInit();
            this.kryptonHeaderGroupSplash.Panel.SuspendLayout();
            this.kryptonHeaderGroupSplash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moduleModelBindingSource)).BeginInit();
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
            this.kryptonTreeView1.BackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(34));
            this.kryptonTreeView1.BorderStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBorderStyle)(34));
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ((ComponentFactory.Krypton.Toolkit.ButtonStyle)(12));
            this.kryptonTreeView1.Name = "kryptonTreeView1";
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.propertyGridControl1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTreeView2);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // propertyGridControl1
            // 
            resources.ApplyResources(this.propertyGridControl1, "propertyGridControl1");
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            // 
            // kryptonTreeView2
            // 
            this.kryptonTreeView2.BackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(34));
            this.kryptonTreeView2.BorderStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBorderStyle)(34));
            this.kryptonTreeView2.CheckBoxes = true;
            resources.ApplyResources(this.kryptonTreeView2, "kryptonTreeView2");
            this.kryptonTreeView2.ItemHeight = 21;
            this.kryptonTreeView2.ItemStyle = ((ComponentFactory.Krypton.Toolkit.ButtonStyle)(12));
            this.kryptonTreeView2.Name = "kryptonTreeView2";
            // 
            // kryptonHeaderGroupSplash
            // 
            this.kryptonHeaderGroupSplash.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroupSplash, "kryptonHeaderGroupSplash");
            this.kryptonHeaderGroupSplash.Name = "kryptonHeaderGroupSplash";
            // 
            // kryptonHeaderGroupSplash.Panel
            // 
            this.kryptonHeaderGroupSplash.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroupSplash.Panel.Controls.Add(this.progressBar1);
            this.kryptonHeaderGroupSplash.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroupSplash.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroupSplash.ValuesPrimary.Heading");
            this.kryptonHeaderGroupSplash.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroupSplash.ValuesPrimary.Image")));
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = CalviNor.HydraulicStructures.UI.Properties.Resources.Cancel;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonRichTextBoxDescription);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxSimulationName);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTreeView3);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            this.kryptonHeaderGroup3.Paint += new System.Windows.Forms.PaintEventHandler(this.kryptonHeaderGroup3_Paint);
            // 
            // kryptonRichTextBoxDescription
            // 
            this.kryptonRichTextBoxDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "ScenarioDescription", true));
            resources.ApplyResources(this.kryptonRichTextBoxDescription, "kryptonRichTextBoxDescription");
            this.kryptonRichTextBoxDescription.Name = "kryptonRichTextBoxDescription";
            this.kryptonRichTextBoxDescription.StateNormal.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.False;
            this.kryptonRichTextBoxDescription.StateNormal.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            // 
            // moduleModelBindingSource
            // 
            this.moduleModelBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Business.Modules.ModuleModel);
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonTextBoxSimulationName
            // 
            this.kryptonTextBoxSimulationName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "ScenarioName", true));
            resources.ApplyResources(this.kryptonTextBoxSimulationName, "kryptonTextBoxSimulationName");
            this.kryptonTextBoxSimulationName.Name = "kryptonTextBoxSimulationName";
            // 
            // kryptonTreeView3
            // 
            this.kryptonTreeView3.BackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(34));
            this.kryptonTreeView3.BorderStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBorderStyle)(34));
            resources.ApplyResources(this.kryptonTreeView3, "kryptonTreeView3");
            this.kryptonTreeView3.ItemHeight = 21;
            this.kryptonTreeView3.ItemStyle = ((ComponentFactory.Krypton.Toolkit.ButtonStyle)(12));
            this.kryptonTreeView3.Name = "kryptonTreeView3";
            this.kryptonTreeView3.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // Step8
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroupSplash);
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup3);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.IsFinished = true;
            this.Name = "Step8";
            this.NextStep = "FINISHED";
            this.PreviousStep = "Step7";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup3, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroupSplash, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupSplash.Panel)).EndInit();
            this.kryptonHeaderGroupSplash.Panel.ResumeLayout(false);
            this.kryptonHeaderGroupSplash.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupSplash)).EndInit();
            this.kryptonHeaderGroupSplash.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.moduleModelBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
