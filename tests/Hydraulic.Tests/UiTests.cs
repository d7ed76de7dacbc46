/*
 * Drives the hydraulic-structures plug-in's forms end to end against the shared test database.
 * Most tests store domain objects in a fresh session scope, open a tool, a layer query, a details
 * dialog or the project wizard, and then read the outcome back through a new scope. Modal dialogs
 * are answered from inside their own message loops. Handlers on Application.Idle or Forms timers
 * find the dialog among Application.OpenForms, change its controls or bound objects, and press OK,
 * Cancel or Next. Non-public members of the wizard, combo boxes and tree views are reached by
 * reflection to raise the events a user's input would. Tests that leave connectors, consumers or
 * channels behind delete them at the end, and tests that write project folders restore the working
 * directory before removing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI;
using CalviNor.LogicalTests.Domain;
using CalviNor.Models.HydraulicStructures.NumericalModel;
using CalviNor.HydraulicStructures.UI.ProjectWizzard;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using TSWizards;
using Xunit;

namespace Hydraulic.Tests
{
    /// <summary>The studio plug-in: its tools and the simulation wizard (run under xvfb-run).</summary>
    [Collection("Hydraulic database")]
    public class UiTests
    {
        /// <summary>
        /// A wizard subclass that gives the tests the step on show and a Next that acts like a
        /// user's click, both built from protected members of the dialog it derives from.
        /// </summary>
        public class TestWizard : DlgCreateProjectWizzard
        {
            /// <summary>
            /// Takes the first control of the step panel as the step on show. This holds only while
            /// the panel carries just the current step, and the cast throws if that control is not
            /// a BaseStep.
            /// </summary>
            public BaseStep Current { get { return (BaseStep)panelStep.Controls[0]; } }

            public void Next()
            {
                next.PerformClick();
                // Pumps the queued messages so the step switch caused by the click has happened
                // before a caller reads Current; the wizard tests rely on this to record or act on
                // each step in turn.
                Application.DoEvents();
            }
        }

        /// <summary>A Hydraulic Structures domain named name in folder, in a new solution of that name, and a weather scenario.</summary>
        private static Project HydraulicDomainWithAWeatherScenario(ISessionScope scope, string name, string folder)
        {
            // The model is added to the installed list only when no model of that name is found,
            // so calling this from several tests does not register it twice.
            if (SolutionHandler.GetModelByName("Hydraulic Structures") == null)
                SolutionHandler.InstalledModels.Add(new HydraulicStructuresModel());
            // The weather scenario is named after the domain, so the name "Explorer" gives
            // "Explorer Weather", and it is saved in the caller's scope.
            scope.Save(new CalviNor.Shared.Domain.SimulationScenario(name + " Weather", "", CalviNor.Shared.Domain.SimulationScenario.SimulationScenarioTypes.WeatherConditions));
            var project = new Project { Name = name, RootDirectory = folder, Model = SolutionHandler.GetNumericalModelFromDB("Hydraulic Structures") };
            // Folders are created under RootDirectory before the project goes into the new
            // solution, which gets the project's name; the caller owns the scope and when it
            // commits.
            SolutionHandler.CreateProjectDirectories(project);
            SolutionHandler.InsertProjectIntoSolution(scope, SolutionHandler.CreateNewSolution(scope, name), project);
            return project;
        }

        /// <summary>
        /// Loads the tools into a host form, checks the plug-in's tool names and licences, then
        /// opens the synchronisation tool and reads what its dialog offers.
        /// </summary>
        [Fact]
        public void StudioFindsTheToolsAndTheSynchronizationOffersTheNamedDatabases()
        {
            using (var form = new ToolHost())
            {
                form.LoadTools();
                var tools = form.Tools.OfType<HydraulicStructuresTool>().ToList();
                // The names are sorted before comparing, so the host's load order does not matter,
                // but any tool added, dropped or renamed fails here.
                Assert.Equal(new[] { "Channels", "Create Simulation", "Crop Groups", "Cultivated Areas Shapefile", "Energy Tariff Schedules", "Irrigation Consumption", "Pumps", "Setup TORRENIA", "Synchronize Database" }, tools.Select(t => t.ToolName).OrderBy(n => n));
                Assert.All(tools, t => Assert.True(t.ToolLicensed));

                var layerManager = new LayerManager();
                // InitializeTool returns with the dialog still open, so the dialog is looked up
                // among the open forms; Single fails if none or more than one is showing.
                tools.Single(t => t.ToolName == "Synchronize Database").InitializeTool(form, layerManager, null, null);
                var dialog = Application.OpenForms.OfType<DlgSynchronizeBD>().Single();
                // Lets the dialog finish loading before its combo's data source is read.
                Application.DoEvents();

                // The dialog must hold exactly one Krypton combo, whose data source is a list of
                // database names that includes the fixture's reference database.
                Assert.Contains(DatabaseFixture.Reference, (IEnumerable<string>)Forms.Descendants(dialog).OfType<KryptonComboBox>().Single().DataSource);
                // Initialising the tool is also expected to register a Reservoir layer with the
                // layer manager passed in.
                Assert.Contains("Reservoir", layerManager.AllLayersAvailable.Select(l => l.LayerName));
                dialog.Close();
            }
        }

        [Fact]
        public void CreateSimulationWithNoHydraulicDomainCurrentSaysWhatItNeedsAndOpensNoWizard()
        {
            // The solution node selected: no domain is current.
            WorkSpaceManager.Instance.CurrentProjectId = -1;
            using (var form = new ToolHost())
            {
                form.LoadTools();
                var said = new List<string>();
                // On each idle moment, every open form whose type is declared inside MessageBox is
                // taken as a message box. Its caption is recorded and it is closed, so the
                // blocking call that showed it returns.
                EventHandler answer = (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToList().ForEach(f => { said.Add(f.Text); f.Close(); });
                Application.Idle += answer;
                form.Tools.OfType<CreateSimulationTool>().Single().InitializeTool(form, new LayerManager(), null, null);
                // Removed once the tool returns, so later tests in the same process are not
                // answered by it.
                Application.Idle -= answer;
                Assert.Empty(Application.OpenForms.OfType<DlgCreateProjectWizzard>());
                // Exactly one box, captioned with the tool's name, is expected, and the assert
                // above requires that no wizard remain open.
                Assert.Equal(new[] { "Create Simulation" }, said);
            }
        }

        [Fact]
        public void CreateSimulationPutsTheSimulationItMadeUnderTheSelectedDomainInTheSolutionExplorer()
        {
            // One declaration holds a unique temporary root for the project and the working
            // directory to restore afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "HydraulicExplorer_" + Guid.NewGuid().ToString("N")), directory = Environment.CurrentDirectory;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var reservoir = ModelTests.Reservoir("Explorer Dam", 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                // Reservoir, domain and weather scenario are all saved in one scope, which is
                // disposed before any form is built.
                scope.Save(reservoir);
                HydraulicDomainWithAWeatherScenario(scope, "Explorer", folder);
            }
            var layerManager = new LayerManager();
            // The properties manager singleton is given a fresh dock panel before the host and
            // explorer are built; the explorer window itself is never shown or docked.
            MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            try
            {
                using (var form = new ToolHost())
                using (var explorer = new MOHID.Studio.UI.ExplorerWindow())
                {
                    form.LoadTools();
                    // The explorer's tree is private, so it is read by reflection. Reading Handle
                    // on the next line creates the tree's native window, and the assertion checks
                    // that one was made.
                    var tree = (TreeView)typeof(MOHID.Studio.UI.ExplorerWindow).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(explorer);
                    Assert.NotEqual(IntPtr.Zero, tree.Handle);
                    // Creating the workspace named after the solution and making it active fills
                    // the explorer tree: its root is the solution node, with the domain as its
                    // only project node.
                    WorkSpaceManager.Instance.CreateNewWorkSpace("Explorer", layerManager);
                    WorkSpaceManager.Instance.SetActiveSolution("Explorer");
                    var domain = tree.Nodes[0].Nodes.OfType<MOHID.Studio.UI.ProjectTreeNode>().Single();
                    // The domain node is selected, as a user would before running the tool; the
                    // test expects the new simulation to appear beneath it.
                    tree.SelectedNode = domain;
                    // The wizard is walked to its finish with the reservoir ticked on Step3.
                    var walk = new Timer { Interval = 100, Enabled = true };
                    walk.Tick += (s, e) =>
                    {
                        // Nothing happens until a wizard appears, and SingleOrDefault throws
                        // inside the tick if more than one is open.
                        var wizard = Application.OpenForms.OfType<DlgCreateProjectWizzard>().SingleOrDefault();
                        if (wizard == null) return;
                        // GetStep finds Step3 even when another step is on show, so the dam is
                        // ticked again on every tick, which changes nothing once it is set. The
                        // private next button of BaseWizard is then clicked through reflection.
                        foreach (var node in Forms.Descendants(wizard.GetStep("Step3")).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Where(n => n.Text == "Explorer Dam"))
                            node.Checked = true;
                        ((KryptonButton)typeof(BaseWizard).GetField("next", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard)).PerformClick();
                    };
                    form.Tools.OfType<CreateSimulationTool>().Single().InitializeTool(form, layerManager, null, explorer);
                    // Until the wizard is gone, should the tool have returned with it still open.
                    for (var end = DateTime.Now.AddMinutes(2); Application.OpenForms.OfType<DlgCreateProjectWizzard>().Any() && DateTime.Now < end; )
                        Application.DoEvents();
                    // Disposed at once so the timer stops clicking into wizards opened later in
                    // the process.
                    walk.Dispose();

                    // The domain node must now hold exactly one simulation node. That node must be
                    // the selected one, and its simulation ID must be the workspace's current
                    // simulation.
                    var simulation = domain.Nodes.OfType<MOHID.Studio.UI.SimulationTreeNode>().Single();
                    Assert.Same(simulation, tree.SelectedNode);
                    Assert.Equal(simulation.Simulation.ID, WorkSpaceManager.Instance.CurrentSimulationId);
                    // Closing the workspace without saving ends the active solution before the
                    // temporary folder is removed.
                    WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
                }
            }
            finally
            {
                // The wizard's finish works in the project's data folder.
                Environment.CurrentDirectory = directory;
                // Runs whether or not the test failed, and removes the project tree recursively
                // once the working directory points back outside it.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AStructureQueriedOnItsMapLayerIsEditedInItsDetailsAndSaved()
        {
            var reservoir = ModelTests.Reservoir("Queried Dam", 0);
            reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
            // Saved and committed in its own scope before the layer reads it, so the query finds
            // the row.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(reservoir);
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler edit = null;
            edit = (s, e) =>
            {
                // Idle fires again and again; until the details dialog is open, the handler
                // returns at once.
                var details = Application.OpenForms.OfType<DlgValleyDamedReservoirDetails>().FirstOrDefault();
                if (details == null) return;
                // Unsubscribing before acting keeps later idle moments, including those while the
                // dialog closes, from editing and clicking a second time.
                Application.Idle -= edit;
                ((ValleyDamedReservoir)details.DomainObject).FullStorgeLevel = 95;
                // The level 95 is set straight on the dialog's domain object, and the first button
                // captioned OK is pressed. The value read back through a new scope shows whether
                // OK stored that object.
                Forms.Descendants(details).OfType<KryptonButton>().First(b => b.Text == "OK").PerformClick();
            };
            Application.Idle += edit;

            var actions = new ReservoirBOActions();
            // The query opens the details dialog for the one matching reservoir. The handler above
            // answers it, and the read below runs only after this call returns.
            actions.DoQueryLayerAction(actions.GetDataAction().Cast<Reservoir>().Where(r => r.Name == "Queried Dam").ToList());

            // A fresh scope and DAL read the stored row, not the instance the dialog edited.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(95, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).ValleyDamedReservoir.GetAll().Single(r => r.Name == "Queried Dam").FullStorgeLevel);
        }

        [Fact]
        public void CancelInTheDetailsOfAStructureQueriedOnItsMapLayerLeavesItsRowAsItWas()
        {
            var reservoir = ModelTests.Reservoir("Cancelled Dam", 0);
            // 80 is the stored level the row must still hold after the cancelled edit to 81.5.
            reservoir.InitialWaterLevel = 80;
            reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(reservoir);
            EventHandler cancel = null;
            // Does nothing until a details dialog is open; the handler removes itself on the first
            // dialog it acts on, so later idle moments do nothing.
            cancel = (s, e) => Application.OpenForms.OfType<DlgValleyDamedReservoirDetails>().ToList().ForEach(details =>
            {
                Application.Idle -= cancel;
                ((ValleyDamedReservoir)details.DomainObject).InitialWaterLevel = 81.5;
                // Single requires exactly one Cancel button. Pressing it after the domain object
                // already holds 81.5 checks that cancelling discards changes made on the object
                // itself, not only in the controls.
                Forms.Descendants(details).OfType<KryptonButton>().Single(b => b.Text == "Cancel").PerformClick();
            });
            Application.Idle += cancel;

            var layer = new ReservoirBOActions();
            // Selecting by ID rather than by name picks exactly the row saved above.
            layer.DoQueryLayerAction(layer.GetDataAction().Cast<Reservoir>().Where(r => r.ID == reservoir.ID).ToList());

            // 80 is expected: 81.5 must not have reached the database.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(80, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).ValleyDamedReservoir.GetByID(reservoir.ID).InitialWaterLevel);
        }

        [Fact]
        public void ClosingTheDetailsOfAPowerStationQueriedOnItsMapLayerLeavesItsRowAsItWas()
        {
            // The plant is stored with the description "as stored", which the row must still hold
            // at the end.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new PowerPlant { Name = "Closed Plant", Description = "as stored", ConnectorType = WaterObjectConnector.ConnectorTypes.PowerPlant, Geometry = new NetTopologySuite.Geometries.Point(-8, 38) });
            var layer = new PowerPlantActions();
            // Read before the handler is hooked up, and this same list is queried below; its ID is
            // used afterwards to read the row back.
            var plants = layer.GetDataAction().Cast<PowerPlant>().Where(p => p.Name == "Closed Plant").ToList();
            EventHandler close = null;
            close = (s, e) => Application.OpenForms.OfType<DlgPowerPlantDetails>().ToList().ForEach(details =>
            {
                Application.Idle -= close;
                // The dialog's only rich text box is taken as the description box.
                var description = Forms.Descendants(details).OfType<KryptonRichTextBox>().Single();
                description.Text = "edited";
                // WriteValue pushes the typed text through the binding into the plant object at
                // once, so the edit has really reached the object before the dialog closes.
                description.DataBindings["Text"].WriteValue();
                // Closed with neither OK nor Cancel; the test expects that path to leave the
                // stored row unchanged.
                details.Close();
            });
            Application.Idle += close;

            layer.DoQueryLayerAction(plants);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var plant = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).PowerPlant.GetByID(plants[0].ID);
                Assert.Equal("as stored", plant.Description);
                // A local connector the reference database doesn't hold stops a later synchronisation (first-commit rule).
                scope.Delete(plant);
            }
        }

        [Fact]
        public void APumpingStationQueriedOnItsLayerIsGivenAnEnergyTariffInItsDetails()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new EnergyTariff { Name = "Tri-hourly" });
                // Two tariffs are stored, so picking Tetra-hourly is a real choice between
                // entries.
                scope.Save(new EnergyTariff { Name = "Tetra-hourly" });
                scope.Save(new PumpingStation("Tariff Station") { ConnectorType = WaterObjectConnector.ConnectorTypes.PumpingStation });
            }
            EventHandler edit = null;
            edit = (s, e) =>
            {
                var details = Application.OpenForms.OfType<DlgPumpingStationDetails>().FirstOrDefault();
                if (details == null) return;
                Application.Idle -= edit;
                // The dialog must hold exactly one Krypton combo, the tariff list, whose items are
                // EnergyTariff objects.
                var tariffs = Forms.Descendants(details).OfType<KryptonComboBox>().Single();
                // Single throws if the tariff is listed twice or not at all.
                tariffs.SelectedItem = tariffs.Items.Cast<EnergyTariff>().Single(t => t.Name == "Tetra-hourly");
                // What the combo's validation writes when a click on OK takes the focus.
                tariffs.DataBindings["SelectedItem"].WriteValue();
                // The tariff read back through a new scope afterwards shows whether this choice
                // was stored.
                Forms.ClickOk(details);
            };
            Application.Idle += edit;

            var actions = new PumpingStationActions();
            // The handler answers the details dialog opened for the one station before the read
            // below runs.
            actions.DoQueryLayerAction(actions.GetDataAction().Cast<PumpingStation>().Where(p => p.Name == "Tariff Station").ToList());

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var station = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).PumpingStation.GetAll().Single(p => p.Name == "Tariff Station");
                Assert.Equal("Tetra-hourly", station.EnergyTariff.Name);
                // A local connector the reference database doesn't hold stops a later synchronisation (first-commit rule).
                scope.Delete(station);
            }
        }

        [Fact]
        public void TextTypedIntoTheChannelsOutletLetsTheFocusGoAndKeepsTheOutlet()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var head = ModelTests.Reservoir("Canal Head", 0);
                var tail = ModelTests.Reservoir("Canal Tail", 0);
                scope.Save(head);
                scope.Save(tail);
                // The channel links the two reservoirs saved just before it, with Canal Tail as
                // its outlet; that outlet is what must survive the typed key.
                scope.Save(new Channel { Name = "Typed Canal", InletContainer = head, OutletContainer = tail });
            }
            // Both are set inside the handler but checked after the dialog has closed, so a
            // failure shows in the asserts rather than being thrown inside the message loop.
            bool left = false;
            string shown = null;
            EventHandler edit = null;
            edit = (s, e) =>
            {
                var details = Application.OpenForms.OfType<DlgChannelDetails>().FirstOrDefault();
                if (details == null) return;
                Application.Idle -= edit;
                // Controls are found by their designer names; Single fails if the name is missing
                // or repeated.
                var outlet = Forms.Descendants(details).OfType<KryptonComboBox>().Single(c => c.Name == "kryptonComboBoxTo");
                var name = Forms.Descendants(details).OfType<KryptonTextBox>().Single(t => t.Name == "kryptonTextBoxName");
                // The outlet combo is focused first, so that moving the focus to the name box
                // afterwards leaves it, as a user's Tab would.
                outlet.Focus();
                // A key typed into the combo's box (Mono clears the selection), giving a text that names no container.
                var box = (TextBox)typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(outlet);
                // OnKeyPress is protected on Control, so it is invoked by reflection on the
                // combo's inner text box. AppendText then adds the character itself, leaving text
                // that matches no container name.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('Z') });
                box.AppendText("Z");
                name.Focus();
                // Focused is read straight after the Focus call; false means the combo kept the
                // focus and would not let the user leave.
                left = name.Focused;
                // The combo's text must be back to the stored outlet's name, Canal Tail, and not
                // the typed text.
                shown = outlet.Text;
                Forms.ClickOk(details);
                // If OK did not close the dialog, setting DialogResult to Cancel ends ShowDialog,
                // so the test finishes and fails on its asserts instead of hanging.
                if (details.Visible) details.DialogResult = DialogResult.Cancel;
            };
            Application.Idle += edit;

            // Here the dialog is built directly on the channel read through its own scope and
            // shown modally; the idle handler does all the input inside that modal loop.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var details = new DlgChannelDetails(scope, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).Channel.GetAll().Single(c => c.Name == "Typed Canal")))
                details.ShowDialog();

            Assert.True(left, "the Outlet combo held the focus");
            Assert.Equal("Canal Tail", shown);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var saved = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).Channel.GetAll().Single(c => c.Name == "Typed Canal");
                // The stored outlet must still be Canal Tail, so the typed text was neither saved
                // nor turned into another container.
                Assert.Equal("Canal Tail", saved.OutletContainer.Name);
                // A local channel the reference database lacks stops the synchronisation.
                scope.Delete(saved);
            }
        }

        [Fact]
        public void ASubBlockQueriedOnItsLayerIsSavedWithItsWaterSource()
        {
            var reservoir = ModelTests.Reservoir("Sub-block Dam", 0);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(reservoir);
                // The sub-block is saved with the reservoir as Source and a loss of 10, which the
                // handler changes to 12.
                scope.Save(new IrrigationUnit { Name = "Queried Sub-block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock, Source = reservoir, DistributionLoss = 10 });
            }
            var actions = new IrrigationSubBlocks();
            // The one sub-block object the layer returns is kept, both to query it and to edit it
            // in the handler.
            var subBlock = actions.GetDataAction().Cast<IrrigationUnit>().Single(u => u.Name == "Queried Sub-block");
            Exception onOk = null;
            EventHandler edit = null;
            edit = (s, e) =>
            {
                var details = Application.OpenForms.OfType<DlgIrrigationUnitDetails>().FirstOrDefault();
                if (details == null) return;
                Application.Idle -= edit;
                // The change is made on the object handed to the query, not through a control;
                // reading 12 back later requires the dialog to store that very instance.
                subBlock.DistributionLoss = 12;
                // An exception from OK is kept for the Null assert below, and the dialog is closed
                // so the query call still returns.
                try { Forms.ClickOk(details); }
                catch (Exception ex) { onOk = ex; details.Close(); }
            };
            Application.Idle += edit;

            actions.DoQueryLayerAction(new List<IrrigationUnit> { subBlock });

            Assert.Null(onOk);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var saved = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).IrrigationUnit.GetAll().Single(u => u.Name == "Queried Sub-block");
                Assert.Equal(12, saved.DistributionLoss);
                // The source must come back as the same reservoir, so saving the sub-block kept
                // its water source.
                Assert.Equal("Sub-block Dam", saved.Source.Name);
            }
        }

        [Fact]
        public void StructuresQueriedAgainOnTheirLayersShowTheObjectsTheyReferTo()
        {
            // One reach is the source of both the sub-block and the consumer; its name, as it
            // stands, is the text their combos must show.
            var reach = new ChannelReach { Name = "ID=Source Reach" };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(reach);
                var subBlock = new IrrigationUnit { Name = "Reach Sub-block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock, Source = reach };
                scope.Save(subBlock);
                // A block whose parent unit is the sub-block is saved too, so the sub-block has a
                // unit below it when it is queried.
                scope.Save(new IrrigationUnit { Name = "Reach Block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block, ParentUnit = subBlock });
                var tariff = new EnergyTariff { Name = "Bi-hourly" };
                scope.Save(tariff);
                scope.Save(new PumpingStation("Twice Station") { EnergyTariff = tariff, ConnectorType = WaterObjectConnector.ConnectorTypes.PumpingStation });
                // The station and the plant share one tariff, so both must show Bi-hourly.
                scope.Save(new PowerPlant { Name = "Twice Plant", EnergyTariff = tariff, ConnectorType = WaterObjectConnector.ConnectorTypes.PowerPlant });
                scope.Save(new GenericWaterConsumer("Reach Consumer", "Fed by a reach") { Source = reach });
            }
            var shown = new List<string>();
            // On every idle moment, each open detail form that still has no DialogResult is
            // answered; forms that already have one are closing and are skipped, so none is
            // counted twice.
            EventHandler ok = (s, e) => Application.OpenForms.OfType<CalviNor.Generic.UI.Controls.GenericDetailForm>().Where(d => d.DialogResult == DialogResult.None).ToList().ForEach(details =>
            {
                var combos = Forms.Descendants(details).OfType<KryptonComboBox>();
                // The water-source or tariff combo is read when the form has one, otherwise the
                // form's only combo. The selected item's text is recorded, or null if nothing is
                // selected.
                shown.Add((combos.SingleOrDefault(c => c.Name == "kryptonComboBoxWaterSource" || c.Name == "kryptonComboBoxEnergyTariffs") ?? combos.Single()).SelectedItem?.ToString());
                // A NullReferenceException on OK is swallowed and the form is closed, so the query
                // returns; the shown list and the stored source still decide the test.
                try { Forms.ClickOk(details); }
                catch (NullReferenceException) { details.Close(); }
            });
            Application.Idle += ok;

            var subBlocks = new IrrigationSubBlocks();
            var stations = new PumpingStationActions();
            var queriedSubBlock = subBlocks.GetDataAction().Cast<IrrigationUnit>().Where(u => u.Name == "Reach Sub-block").ToList();
            var queriedStation = stations.GetDataAction().Cast<PumpingStation>().Where(p => p.Name == "Twice Station").ToList();
            var plants = new PowerPlantActions();
            var consumers = new WaterConsumerActions();
            var queriedPlant = plants.GetDataAction().Cast<PowerPlant>().Where(p => p.Name == "Twice Plant").ToList();
            var queriedConsumer = consumers.GetDataAction().Cast<GenericWaterConsumer>().Where(c => c.Name == "Reach Consumer").ToList();
            // Each structure is queried twice in the same order, so shown gets eight entries:
            // sub-block, station, plant and consumer give source, tariff, tariff and source, and
            // the second round repeats them. The second round checks that a dialog reopened on an
            // object already shown still shows what it refers to.
            for (int i = 0; i < 2; i++)
            {
                subBlocks.DoQueryLayerAction(queriedSubBlock);
                stations.DoQueryLayerAction(queriedStation);
                plants.DoQueryLayerAction(queriedPlant);
                consumers.DoQueryLayerAction(queriedConsumer);
            }
            // Unsubscribed only after all eight queries, because this handler never removes
            // itself.
            Application.Idle -= ok;

            Assert.Equal(new[] { "ID=Source Reach", "Bi-hourly", "Bi-hourly", "ID=Source Reach", "ID=Source Reach", "Bi-hourly", "Bi-hourly", "ID=Source Reach" }, shown);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope);
                // After two OKs, the sub-block must still point at the same reach ID.
                Assert.Equal(reach.ID, dal.IrrigationUnit.GetAll().Single(u => u.Name == "Reach Sub-block").Source.ID);
                // A local connector or consumer the reference database doesn't hold stops a later synchronisation (first-commit rule).
                scope.Delete(dal.PumpingStation.GetAll().Single(p => p.Name == "Twice Station"));
                scope.Delete(dal.PowerPlant.GetAll().Single(p => p.Name == "Twice Plant"));
                scope.Delete(dal.GenericWaterConsume.GetAll().Single(c => c.Name == "Reach Consumer"));
            }
        }

        [Fact]
        public void OkOnASubBlocksDetailsAfterACancelledSubUnitStoresTheSubBlock()
        {
            var subBlock = new IrrigationUnit { Name = "Parent Sub-block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock };
            var subUnit = new IrrigationUnit { Name = "Cancelled Sub-unit", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block, DistributionLoss = 10 };
            // The sub-unit is attached to the sub-block before both are saved; its loss of 10 and
            // its null description are what must be stored at the end.
            subBlock.AddSubUnit(subUnit);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(subBlock);
                scope.Save(subUnit);
            }
            Exception onOk = null;
            EventHandler edit = null;
            edit = (s, e) =>
            {
                // The handler works as a small state machine, driven by the number of open details
                // dialogs and by the sub-block's description, which starts as null.
                var open = Application.OpenForms.OfType<DlgIrrigationUnitDetails>().ToList();
                // State one: only the sub-block's dialog is open and its description is still
                // null, so its View Sub-block button is pressed, which opens the sub-unit's dialog
                // as the second open form.
                if (open.Count == 1 && ((IrrigationUnit)open[0].DomainObject).Description == null)
                    Forms.Descendants(open[0]).OfType<KryptonButton>().Single(b => b.Name == "kryptonButtonViewSubBlock").PerformClick();
                else if (open.Count == 2)
                {
                    // State two: both dialogs are open, the second being the sub-unit's. Its loss
                    // of 55 and a description are set on its object and Cancel is pressed. The
                    // sub-block's description then becomes kept, which marks the move to state
                    // three and is also the change OK must store.
                    var unit = (IrrigationUnit)open[1].DomainObject;
                    unit.DistributionLoss = 55;
                    unit.Description = "cancelled";
                    Forms.Descendants(open[1]).OfType<KryptonButton>().Single(b => b.Text == "Cancel").PerformClick();
                    ((IrrigationUnit)open[0].DomainObject).Description = "kept";
                }
                else if (open.Count == 1)
                {
                    // State three: one dialog is open again, with a description set. The handler
                    // removes itself and presses OK; any exception is recorded and the dialog
                    // closed so the query returns.
                    Application.Idle -= edit;
                    try { Forms.ClickOk(open[0]); }
                    catch (Exception ex) { onOk = ex; open[0].Close(); }
                }
            };
            Application.Idle += edit;

            var actions = new IrrigationSubBlocks();
            actions.DoQueryLayerAction(actions.GetDataAction().Cast<IrrigationUnit>().Where(u => u.Name == "Parent Sub-block").ToList());

            Assert.Null(onOk);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope);
                Assert.Equal("kept", dal.IrrigationUnit.GetByID(subBlock.ID).Description);
                // The cancelled sub-unit must keep 10 and a null description, although its object
                // was changed before Cancel.
                Assert.Equal(10, dal.IrrigationUnit.GetByID(subUnit.ID).DistributionLoss);
                Assert.Null(dal.IrrigationUnit.GetByID(subUnit.ID).Description);
            }
        }

        [Fact]
        public void EditInTheListOfTwoSubBlocksQueriedOnTheirLayerOpensTheDetails()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new IrrigationUnit { Name = "Listed Sub-block A", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock });
                scope.Save(new IrrigationUnit { Name = "Listed Sub-block B", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock });
            }
            string opened = null;
            // Ensures the Edit button is pressed only once, even though idle moments keep coming
            // while the list is open.
            bool clicked = false;
            EventHandler edit = null;
            edit = (s, e) =>
            {
                // An open details dialog means Edit worked: the name it shows is recorded and the
                // dialog is closed. This branch is checked first, so it also runs while the Edit
                // click below is still under way.
                var details = Application.OpenForms.OfType<DlgIrrigationUnitDetails>().FirstOrDefault();
                if (details != null)
                {
                    opened = Forms.Descendants(details).OfType<KryptonTextBox>().Single(t => t.Name == "kryptonTextBoxName").Text;
                    details.Close();
                    return;
                }
                var list = Application.OpenForms.OfType<DlgIrrigationUnit>().FirstOrDefault();
                if (list == null || clicked) return;
                clicked = true;
                // If the click throws, the exception's type name takes the place of the opened
                // name, so the assert below shows what went wrong.
                try { Forms.Descendants(list).OfType<KryptonButton>().Single(b => b.Text == "Edit").PerformClick(); }
                catch (Exception ex) { opened = ex.GetType().Name; }
                // The handler stays hooked up during the click above, so a details dialog opened
                // by Edit is still answered; only afterwards is it removed and the list closed.
                Application.Idle -= edit;
                list.Close();
            };
            Application.Idle += edit;

            var actions = new IrrigationSubBlocks();
            // Querying two sub-blocks opens the list dialog rather than the details. Sorting by
            // name puts A first, and Edit is expected to open A's details.
            actions.DoQueryLayerAction(actions.GetDataAction().Cast<IrrigationUnit>().Where(u => u.Name.StartsWith("Listed Sub-block")).OrderBy(u => u.Name).ToList());

            Assert.Equal("Listed Sub-block A", opened);
        }

        [Fact]
        public void CropGroupDetailsChartTheWaterNeedsOfTheCurrentScenario()
        {
            var group = new CropGroup { CultureGroup = "Cereals" };
            var values = new CalviNor.Shared.Domain.TimeSeries { IsCyclic = true };
            // A cyclic series of twelve monthly values, each on the 15th from January 1900; the
            // numerator rises by 10 each month, from 20 for January to 130 for December.
            for (int i = 0; i < 12; i++)
                values.AddSeriesValue(new CalviNor.Shared.Domain.TimeSeriesValue(new DateTime(1900, 1, 15).AddMonths(i), (20 + 10 * i) / 2592000000.0));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(group);
                scope.Save(values);
                // The water needs link the group to the series, with null as the second argument,
                // and the group is given the needs after they are saved.
                var needs = new WaterNeeds(group, null) { WaterNeedsValues = values };
                scope.Save(needs);
                group.AddWaterNeeds(needs);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dialog = new DlgCropGroupDetails(scope, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).CropGroup.GetByID(group.ID)))
            {
                // Shown non-modally and pumped once, so the chart is laid out before it is
                // inspected.
                dialog.Show();
                Application.DoEvents();
                var chart = Forms.Descendants(dialog).OfType<System.Windows.Forms.DataVisualization.Charting.Chart>().Single();
                // One series with a point for each monthly value, twelve in all.
                Assert.Equal(12, chart.Series.Single().Points.Count);
                // The chart draws its plot beside the legend only when it has room for both.
                Assert.True(chart.Width > dialog.ClientSize.Width / 2, "chart " + chart.Width + " px wide");
                dialog.Close();
            }
        }

        [Fact]
        public void ChannelDetailsListTheReachesByNameAndDescription()
        {
            var channel = new Channel { Name = "Listed Canal" };
            // Two reaches, Reach 1 with Stretch 1 and Reach 2 with Stretch 2, are added to the
            // channel and saved after it.
            foreach (var n in new[] { "1", "2" })
                channel.AddChannelReach(new ChannelReach { Name = "Reach " + n, Description = "Stretch " + n });
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(channel);
                foreach (var reach in channel.Reaches)
                    scope.Save(reach);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dialog = new DlgChannelDetails(scope, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).Channel.GetByID(channel.ID)))
            {
                dialog.Show();
                Application.DoEvents();
                var grid = Forms.Descendants(dialog).OfType<DataGridView>().Single(g => g.Name == "subDomainKryptonDataGridView");
                // Each row becomes its cells' formatted values joined with " / ", so the grid must
                // show exactly two columns, name then description, in that order.
                var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" / ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToList();
                Assert.Equal(new[] { "Reach 1 / Stretch 1", "Reach 2 / Stretch 2" }, rows);
                dialog.Close();
            }
            // A local channel the reference database doesn't hold stops a later synchronisation (first-commit rule).
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Reaches are deleted before their channel.
                foreach (var reach in channel.Reaches)
                    scope.Delete(reach);
                scope.Delete(channel);
            }
        }

        [Fact]
        public void ReachDetailsShowTheCrossSectionOfTheReach()
        {
            var channel = new Channel { Name = "Sectioned Canal" };
            channel.AddChannelReach(new ChannelReach { Name = "Sectioned Reach" });
            var reach = channel.Reaches.Single();
            reach.CrossSection.CrossSectionType = CrossSection.CrossSectionTypes.Circular;
            // A circular section with Geometry1 set to 2, which the dialog must show in the
            // diameter box.
            reach.CrossSection.Geometry1 = 2;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(channel);
                scope.Save(reach);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dialog = new DlgChannelReachDetails(scope, new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).ChannelReach.GetByID(reach.ID)))
            {
                dialog.Show();
                Application.DoEvents();
                var boxes = Forms.Descendants(dialog).OfType<KryptonTextBox>().ToList();
                Assert.Equal("Circular", boxes.Single(b => b.Name == "kryptonTextBoxCSType").Text);
                var diameter = boxes.Single(b => b.Name == "kryptonTextBoxGeometry1");
                // The number 2 must show without decimals.
                Assert.Equal("2", diameter.Text);
                // On the row of its label (Diameter).
                Assert.InRange(diameter.Top - Forms.Descendants(dialog).OfType<KryptonLabel>().Single(l => l.Name == "kryptonLabelGeometry1").Top, -5, 5);
                dialog.Close();
            }
            // A local channel the reference database doesn't hold stops a later synchronisation (first-commit rule).
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Reach before channel, as in the other cleanups.
                scope.Delete(reach);
                scope.Delete(channel);
            }
        }

        /// <summary>Runs Setup TORRENIA, irrigation units only, on an archive holding the link file alone; returns its log.</summary>
        static string SetupTorrenia(string links)
        {
            // A fresh folder holds the single link file, and the archive gets a unique name in the
            // system temp folder.
            string folder = Temp.Folder(), zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            // The link file is written with the given text; an empty string gives an empty file.
            File.WriteAllText(Path.Combine(folder, "LigacaoBlocoRegaWaterConsumer.dat"), links);
            // FastZip packs the folder's files into the archive, without subfolders and with no
            // filter.
            new ICSharpCode.SharpZipLib.Zip.FastZip().CreateZip(zip, folder, false, null);
            string log;
            using (var dialog = new DlgSetupTorrenia())
            {
                dialog.Show();
                Application.DoEvents();
                var controls = Forms.Descendants(dialog).ToList();
                // The archive path goes into the dialog's path box, and both option boxes are then
                // cleared, so only the irrigation units are set up.
                controls.Single(c => c.Name == "kryptonTextBox1").Text = zip;
                ((CheckBox)controls.Single(c => c.Name == "kryptonCheckBoxBaseParameters")).Checked = false;
                ((CheckBox)controls.Single(c => c.Name == "kryptonCheckBoxFiles")).Checked = false;
                var start = (Button)controls.Single(c => c.Name == "kryptonButton1");
                start.PerformClick();
                // The start button is treated as disabled while the setup runs. The loop pumps
                // messages until it is enabled again or a minute has passed, then the log is read
                // as it stands.
                for (var end = DateTime.Now.AddMinutes(1); !start.Enabled && DateTime.Now < end; )
                    Application.DoEvents();
                log = controls.Single(c => c.Name == "kryptonRichTextBox1").Text;
                dialog.Close();
            }
            // Folder and archive are removed after the dialog is closed; nothing else created by
            // the run is touched.
            Directory.Delete(folder, true);
            File.Delete(zip);
            return log;
        }

        [Fact]
        public void SetupTorreniaWithoutBaseParametersImportsNone()
        {
            // Counts subsystems through its own scope on each call, so the second call sees what
            // the setup committed.
            Func<int> subSystems = () => { using (var scope = BDManagerBaseClass.Instance.NewISessionScope()) return new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).SubSystem.GetAll().Count; };
            int before = subSystems();

            // An empty link file leaves nothing to link.
            string log = SetupTorrenia("");

            // Only the irrigation units are imported: no subsystem, scenario or tariff is added.
            Assert.DoesNotContain("Creating Parameters", log);
            Assert.Equal(before, subSystems());
        }

        [Fact]
        public void SetupTorreniaWhoseImportFailsSaysSo()
        {
            var said = new List<string>();
            // The box opens in the click's continuation, in a loop of its own: a timer answers it.
            using (var answer = new Timer { Interval = 100, Enabled = true })
            {
                // On each tick, any form declared inside MessageBox is recorded by its caption and
                // closed; the using block disposes the timer once the setup returns.
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToList().ForEach(f => { said.Add(f.Text); f.Close(); });

                // A link line without its container.
                SetupTorrenia("Bloco X;Sub-bloco 1\n");
            }

            // Exactly one box, captioned Errors Found, must appear for the bad link line.
            Assert.Equal(new[] { "Errors Found" }, said);
        }

        [Fact]
        public void ScheduleListShowsTheDescriptionsOfTheSchedules()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Two schedules that differ in period, day, type and times; the date part is fixed
                // at 1 January 1900, and only hours and minutes are shown.
                scope.Save(new EnergyTariffSchedule { EnergyTariffScheduleType = EnergyTariffSchedule.EnergyTariffScheduleTypes.superVazio, DaylightSavingTimePeriod = EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeek = DayOfWeekTypes.Saturday, TimeStart = new DateTime(1900, 1, 1, 2, 0, 0), TimeEnd = new DateTime(1900, 1, 1, 6, 0, 0) });
                scope.Save(new EnergyTariffSchedule { EnergyTariffScheduleType = EnergyTariffSchedule.EnergyTariffScheduleTypes.ponta, DaylightSavingTimePeriod = EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime, DayOfWeek = DayOfWeekTypes.Workday, TimeStart = new DateTime(1900, 1, 1, 9, 30, 0), TimeEnd = new DateTime(1900, 1, 1, 12, 0, 0) });
            }
            using (var dialog = new DlgEnergyTariffSchedule())
            {
                dialog.Show();
                Application.DoEvents();
                // Each row is its visible cells' formatted values joined by spaces, with hidden
                // columns left out, so the visible columns must run period, day, type, start, end.
                var rows = Forms.Descendants(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => c.FormattedValue))).ToList();
                // superVazio must show as Super Vazio, and times as hours and minutes, so 2:00
                // shows as 02:00.
                Assert.Contains("Wintertime Saturday Super Vazio 02:00 06:00", rows);
                Assert.Contains("Summertime Workday Ponta 09:30 12:00", rows);
                dialog.Close();
            }
        }

        [Fact]
        public void WizardStepsFromTheScenarioToTheSummary()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var reservoir = ModelTests.Reservoir("Wizard Dam", 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(reservoir);
            }
            using (var wizard = new TestWizard())
            {
                wizard.Show();
                Application.DoEvents();
                // The first step is recorded before any Next.
                var visited = new List<string> { wizard.Current.GetType().Name };
                // At most 20 steps are walked, so a wizard that never reaches Step8 ends the loop
                // and fails the assert below rather than spinning.
                while (!(wizard.Current is Step8) && visited.Count < 20)
                {
                    // At Step3 the test's reservoir is ticked before moving on; Single fails if
                    // the list shows it twice or not at all.
                    if (wizard.Current is Step3)
                        Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == "Wizard Dam").Checked = true;
                    wizard.Next();
                    visited.Add(wizard.Current.GetType().Name);
                }

                // Fourteen steps in this order; any step added, dropped or reordered on this path,
                // with one reservoir ticked, fails here.
                Assert.Equal(new[] { "Step1", "Step2", "Step3", "Step301", "Step302", "Step303", "Step4", "Step401", "Step403", "Step5", "Step501", "Step6", "Step7", "Step8" }, visited);
                // GetStep reads Step3 back after the wizard has left it, so its selection must
                // survive the moves.
                var reservoirs = ((Step3)wizard.GetStep("Step3")).SelectedReservoirs;
                Assert.Equal("Wizard Dam", reservoirs.Single().Name);
                // Step301 gave the reservoir the series of the hydrological scenario (none stored: zero monthly series).
                Assert.Equal(12, reservoirs.Single().NaturalInflowSeries.Values.Count);
                // The summary at Step8 must have eleven root nodes in its kryptonTreeView1 tree.
                Assert.Equal(11, Forms.Descendants(wizard.Current).OfType<TreeView>().Single(t => t.Name == "kryptonTreeView1").Nodes.Count);
                wizard.Close();
            }
        }

        [Fact]
        public void Step401ListsTheStoredCropsAndMethodsAndAddsTheAreaOfThoseChosen()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var reservoir = ModelTests.Reservoir("Culture Dam", 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(reservoir);
                var block = new IrrigationUnit { Name = "Culture Block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block };
                // The sub-block, fed by the reservoir and shaped as a small buffer around the
                // reservoir's point, is added to the block, and only the block is saved.
                block.AddSubUnit(new IrrigationUnit { Name = "Culture Sub-block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock, Source = reservoir, Geometry = new NetTopologySuite.Geometries.Point(-8, 38).Buffer(0.01) });
                scope.Save(block);
                // Sorted by name, the first crop and method are others.
                foreach (var name in new[] { "Milho", "Sorgo" })
                    scope.Save(new Crop(name));
                scope.Save(new IrrigationMethod("Aspersao", 75));
                scope.Save(new IrrigationMethod("Gota-a-gota", 90));
            }
            using (var wizard = new TestWizard())
            {
                wizard.Show();
                Application.DoEvents();
                // Walks to Step401 with no step limit, ticking the dam at Step3 and the block's
                // first sub-unit at Step4.
                while (!(wizard.Current is Step401))
                {
                    if (wizard.Current is Step3)
                        Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == "Culture Dam").Checked = true;
                    if (wizard.Current is Step4)
                        Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == "Culture Block").Nodes[0].Checked = true;
                    wizard.Next();
                }
                var step = wizard.Current;
                var tree = Forms.Descendants(step).OfType<TreeView>().Single(t => t.Name == "kryptonTreeView1");
                // The node three levels below the first root node is selected, so the chosen crop
                // and method apply to it.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                var culture = Forms.Descendants(step).OfType<KryptonComboBox>().Single(c => c.Name == "kryptonComboBoxCulture");
                var method = Forms.Descendants(step).OfType<KryptonComboBox>().Single(c => c.Name == "kryptonComboBoxIrrigation");
                // FindStringExact returns -1 when the text is missing, which would leave no crop
                // selected rather than a wrong one.
                culture.SelectedIndex = culture.FindStringExact("Sorgo");
                method.SelectedIndex = method.FindStringExact("Gota-a-gota");
                // kryptonButton1 adds a consumption row for the selection, and the first grid row
                // is checked next.
                Forms.Descendants(step).OfType<KryptonButton>().Single(b => b.Name == "kryptonButton1").PerformClick();

                // The bound item of the first row is an IrrigationWaterConsumption that carries
                // the chosen crop and method names.
                var row = (IrrigationWaterConsumption)Forms.Descendants(step).OfType<DataGridView>().Single().Rows[0].DataBoundItem;
                Assert.Equal("Sorgo / Gota-a-gota", row.CultureName + " / " + row.IrrigationMethod);
                wizard.Close();
            }
        }

        [Fact]
        public void AChannelWithNoInletIsTickedUnderTheReservoirItFlowsInto()
        {
            var channel = new Channel { Name = "Inletless Canal" };
            var feeder = new Channel { Name = "Feeder Canal" };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var reservoir = ModelTests.Reservoir("Inletless Dam", 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(reservoir);
                // The first channel has only an outlet, the dam, and no inlet to be placed by.
                channel.OutletContainer = reservoir;
                scope.Save(channel);
                var head = ModelTests.Reservoir("Feeder Dam", 0);
                head.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(head);
                feeder.InletContainer = head;
                feeder.OutletContainer = reservoir;
                // The feeder runs from its own head reservoir into the same dam.
                scope.Save(feeder);
            }
            using (var wizard = new TestWizard())
            {
                wizard.Show();
                Application.DoEvents();
                // Step3 is reached with nothing ticked.
                while (!(wizard.Current is Step3))
                    wizard.Next();
                var nodes = Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().ToList();
                var dam = nodes.Single(n => n.Text == "Inletless Dam");
                dam.Checked = true;
                // The inletless canal appears as a child of the dam it flows into.
                dam.Nodes.Cast<TreeNode>().Single(n => n.Text == "Inletless Canal").Checked = true;

                Assert.Equal("Inletless Canal", ((Step3)wizard.Current).SelectedChannels.Single().Name);

                // The feeder ticked at the dam ticks its head reservoir; unticked there, it leaves the dam and its other channel ticked.
                dam.Nodes.Cast<TreeNode>().Single(n => n.Text == "Feeder Canal").Checked = true;
                // Single requires the feeder to be the only child shown under its head reservoir.
                nodes.Single(n => n.Text == "Feeder Dam").Nodes.Cast<TreeNode>().Single().Checked = false;
                Assert.Equal(new[] { "Inletless Dam" }, ((Step3)wizard.Current).SelectedReservoirs.Select(r => r.Name));
                Assert.Equal("Inletless Canal", ((Step3)wizard.Current).SelectedChannels.Single().Name);
                wizard.Close();
            }
            // A local channel the reference database doesn't hold stops a later synchronisation (first-commit rule).
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (var saved in new[] { channel, feeder })
                    scope.Delete(new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).Channel.GetByID(saved.ID));
        }

        [Fact]
        public void Step4PlacesABlockAtTheCentreOfItsSubBlocksFedByTheChosenReservoirs()
        {
            var block = new IrrigationUnit { Name = "Centre Block", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var reservoir = ModelTests.Reservoir("Centre Dam", 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(reservoir);
                // The first sub-block is fed by no chosen reservoir.
                block.AddSubUnit(new IrrigationUnit { Name = "Centre Sub-block A", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock, Geometry = new NetTopologySuite.Geometries.Point(-9, 39).Buffer(0.01) });
                // B is fed by the dam and lies at (-8, 38), while A at (-9, 39) has no source. The
                // expected centre (-8, 38) is B's alone; had A counted, the centre would be about
                // (-8.5, 38.5).
                block.AddSubUnit(new IrrigationUnit { Name = "Centre Sub-block B", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock, Source = reservoir, Geometry = new NetTopologySuite.Geometries.Point(-8, 38).Buffer(0.01) });
                scope.Save(block);
            }
            using (var wizard = new TestWizard())
            {
                wizard.Show();
                Application.DoEvents();
                while (!(wizard.Current is Step4))
                {
                    if (wizard.Current is Step3)
                        Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == "Centre Dam").Checked = true;
                    wizard.Next();
                }
                // The block node's Tag holds the IrrigationUnit, and its Geometry coordinate is
                // the centre Step4 placed.
                var centre = ((IrrigationUnit)Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == "Centre Block").Tag).Geometry.Coordinate;

                // Rounded to six decimals, since the centre of the buffered circle is computed and
                // need not hit -8 and 38 exactly.
                Assert.Equal(new[] { -8.0, 38.0 }, new[] { Math.Round(centre.X, 6), Math.Round(centre.Y, 6) });
                wizard.Close();
            }
            // Closed before its finish, the wizard stores nothing.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Null(new CalviNor.HydraulicStructures.DAL.HydraulicStructuresDAL(scope).IrrigationUnit.GetByID(block.ID).Geometry);
        }

        /// <summary>Saves an external-reforce source reservoir of each name.</summary>
        private static void SaveReforceSources(ISessionScope scope, params string[] names)
        {
            foreach (var name in names)
            {
                var reservoir = ModelTests.Reservoir(name, 0);
                // Each source is saved with level calculation off, marked as an external reforce,
                // and placed at the same point.
                reservoir.CalculateLevel = false;
                reservoir.IsExternalReforce = true;
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                scope.Save(reservoir);
            }
        }

        /// <summary>Shows the wizard, ticks the named sources at Step3, goes on to Step501 and adds a reforce there:
        /// the reforces' tree, with the new one selected.</summary>
        private static TreeView AddAReforceAtStep501(TestWizard wizard, params string[] sources)
        {
            wizard.Show();
            Application.DoEvents();
            while (!(wizard.Current is Step501))
            {
                // Every named source is ticked at Step3; Single fails if one is missing.
                if (wizard.Current is Step3)
                    foreach (var source in sources)
                        Forms.Descendants(wizard.Current).OfType<TreeView>().First().Nodes.Cast<TreeNode>().Single(n => n.Text == source).Checked = true;
                wizard.Next();
            }
            // The header ToolStrips sit beside the tree, under its grandparent, and the last
            // button across all of them is taken as Add.
            var tree = Forms.Descendants(wizard.Current).OfType<TreeView>().Single(t => t.Name == "kryptonTreeView1");
            // The list's header buttons are Remove and Add.
            tree.Parent.Parent.Controls.OfType<ToolStrip>().SelectMany(h => h.Items.OfType<ToolStripButton>()).Last().PerformClick();
            // The new reforce, the only one, is the first root node; it is selected so the step's
            // boxes show it.
            tree.SelectedNode = tree.Nodes[0];
            return tree;
        }

        [Fact]
        public void AReforceGivenTheSecondSourceReservoirInItsComboIsWrittenWithThatSource()
        {
            string folder = Path.Combine(Path.GetTempPath(), "HydraulicReforce_" + Guid.NewGuid().ToString("N")), directory = Environment.CurrentDirectory;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                SaveReforceSources(scope, "Reforce Source A", "Reforce Source B");
                var project = HydraulicDomainWithAWeatherScenario(scope, "Reforce", folder);
                // Pending saves are flushed before the project's ID is made current, so the wizard
                // opened later works against this domain.
                scope.Flush();
                WorkSpaceManager.Instance.CurrentProjectId = project.ID;
            }
            try
            {
                using (var wizard = new TestWizard())
                {
                    var tree = AddAReforceAtStep501(wizard, "Reforce Source A", "Reforce Source B");
                    var step = wizard.Current;
                    // The node's Tag is the reforce the step's controls are bound to.
                    var reforce = (ReservoirReforce)tree.Nodes[0].Tag;
                    var source = Forms.Descendants(step).OfType<KryptonComboBox>().Single(c => c.Name == "kryptonComboBoxWaterSource");
                    // The combo lists both sources, in the order they were saved.
                    Assert.Equal(new[] { "Reforce Source A", "Reforce Source B" }, source.Items.Cast<WaterContainer>().Select(c => c.Name));
                    // The start and end pickers must show the reforce's own dates.
                    Assert.Equal(reforce.StartDate, Forms.Descendants(step).OfType<DateTimePicker>().Single(d => d.Name == "kryptonDateTimePickerStart").Value);
                    Assert.Equal(reforce.EndDate, Forms.Descendants(step).OfType<DateTimePicker>().Single(d => d.Name == "kryptonDateTimePickerEnd").Value);

                    // What the combo does when the second item is picked in its list.
                    source.SelectedIndex = 1;
                    // OnSelectionChangeCommitted is protected, so it is raised by reflection after
                    // SelectedIndex is set.
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(source, new object[] { EventArgs.Empty });
                    // Step501 lets no reforce without a volume on.
                    reforce.TotalVolume = 1000;
                    // Next is pressed up to Step8, then once more there to finish.
                    while (!(wizard.Current is Step8))
                        wizard.Next();
                    wizard.Next();
                    // Waits up to two minutes for the finish to hide the wizard.
                    for (var end = DateTime.Now.AddMinutes(2); wizard.Visible && DateTime.Now < end; )
                        Application.DoEvents();
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                }
                // Among all .dat files under the project folder, exactly one must contain
                // SOURCE_NAME; Single fails on none or several.
                string consumers = Directory.GetFiles(folder, "*.dat", SearchOption.AllDirectories).Select(File.ReadAllText).Single(t => t.Contains("SOURCE_NAME"));
                // The pattern allows spaces around the colon, but the source must be B, the second
                // item.
                Assert.Matches(@"SOURCE_NAME\s*:\s*Reforce Source B", consumers);
            }
            finally
            {
                // The wizard's finish works in the project's data folder.
                Environment.CurrentDirectory = directory;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AVolumeTypedInHm3IsShownInM3AndKeptWhenTheFocusPassesThatBox()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                SaveReforceSources(scope, "Volume Source");
            using (var wizard = new TestWizard())
            {
                var tree = AddAReforceAtStep501(wizard, "Volume Source");
                var step = wizard.Current;
                var hm3 = Forms.Descendants(step).OfType<KryptonTextBox>().Single(t => t.Name == "kryptonTextBox2");
                var m3 = Forms.Descendants(step).OfType<KryptonTextBox>().Single(t => t.Name == "kryptonTextBoxVolume");
                // Typed in the hm3 box, then the focus goes through the m3 box to the next one.
                hm3.Focus();
                // 2 hm3 is 2,000,000 m3, since one cubic hectometre is a million cubic metres.
                hm3.Text = "2";
                m3.Focus();
                // Messages are pumped so the focus change and its validation run before the m3
                // text is read.
                Application.DoEvents();
                var shown = m3.Text;
                // The focus then leaves the m3 box too, and the volume must stay 2000000 rather
                // than be rewritten from that box.
                Forms.Descendants(step).OfType<DateTimePicker>().First().Focus();
                Application.DoEvents();

                // Compared as one array, so a failure shows both the text "2000000" and the stored
                // double.
                Assert.Equal(new object[] { "2000000", 2000000.0 }, new object[] { shown, ((ReservoirReforce)tree.Nodes[0].Tag).TotalVolume });
                wizard.Close();
            }
        }

        [Fact]
        public void AReforceRenamedInTheTreeTakesTheNewName()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                SaveReforceSources(scope, "Renamed Source");
            using (var wizard = new TestWizard())
            {
                // No label is typed: the tree's protected OnAfterLabelEdit is invoked with the new
                // text for the first node.
                var tree = AddAReforceAtStep501(wizard, "Renamed Source");
                // What the tree does when a label typed over the node's is accepted.
                typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new NodeLabelEditEventArgs(tree.Nodes[0], "Upper Reforce") });

                // The reforce behind the node must carry the accepted label as its name.
                Assert.Equal("Upper Reforce", ((ReservoirReforce)tree.Nodes[0].Tag).Name);
                wizard.Close();
            }
        }
    }
}
