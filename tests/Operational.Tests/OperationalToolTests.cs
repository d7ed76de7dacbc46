/*
 * Tests that drive the operational tools' Windows Forms dialogs the way a user would, and then
 * check what reached the database. A ToolHost loads the tools, and each dialog opened from a tool
 * has its controls found by name, filled in and confirmed. A later session scope reads the saved
 * rows back through OperationalDAL and compares them as tuples. Edit and Add buttons open modal
 * dialogs and block until those close, so Windows Forms timers, which tick inside the modal
 * message loop, fill in, answer or close those dialogs. SaveTemplateProject and the other static
 * helpers prepare projects and answer the dialogs for several tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Operational.UI;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace Operational.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these tests never share the
    /// database with each other at the same moment. Rows saved by one test stay there for the
    /// others, which is why each test uses its own names.
    /// </summary>
    [Collection("Operational database")]
    public class OperationalToolTests
    {
        /// <summary>Types into a bound field and hands the value to the object, as leaving the field does.</summary>
        static void Type(Form dialog, string controlName, string text)
        {
            // Find searches the whole control tree. Single throws when no control or more than one
            // control has the name, so a renamed or duplicated control fails the test here.
            Control control = dialog.Controls.Find(controlName, true).Single();
            control.Text = text;
            // WriteValue pushes the control's current text through its first binding into the data
            // object straight away, without waiting for focus to leave. A control with no binding
            // throws here.
            control.DataBindings[0].WriteValue();
        }

        /// <summary>The domain dialog opened from its tool, for a Mohid Water domain of the project, with the name typed.</summary>
        static Form OpenMohidWaterDomain(ToolHost host, Project project, string name)
        {
            // Tools must be loaded before host.Tools can yield the add-domain tool.
            host.LoadTools();
            Form domain = Forms.Open(host.Tools.OfType<ModelDomainLocalAddTool>().Single(), host);
            ((ComboBox)domain.Controls.Find("kryptonComboBoxModelType", true).Single()).SelectedItem = ModelDomain.ModelTypes.MohidWater;
            ((ComboBox)domain.Controls.Find("kryptonComboBoxProject", true).Single()).SelectedItem = project;
            // The name is typed last, after the model type and project are picked, so selecting
            // them does not reset it.
            Type(domain, "modelDomainNameTextBox", name);
            return domain;
        }

        [Fact]
        public void ToolsSaveALocalDomainAndATimeSeriesFolderAsThePluginReadsThem()
        {
            // The dialogs are driven and closed inside the host. The saved rows are read only
            // after the host is disposed.
            using (var host = new ToolHost())
            {
                host.LoadTools();
                Form domain = Forms.Open(host.Tools.OfType<ModelDomainLocalAddTool>().Single(), host);
                ((ComboBox)domain.Controls.Find("kryptonComboBoxModelType", true).Single()).SelectedItem = ModelDomain.ModelTypes.SWAT;
                // A SWAT domain has its working directory typed in. The Mohid Water tests instead
                // expect it to come from the project.
                Type(domain, "modelDomainNameTextBox", "tool domain");
                Type(domain, "workingDirectoryTextBox", "/tool/work");
                Type(domain, "cronExpressionTextBox", "0 0/5 * * * ?");
                ((CheckBox)domain.Controls.Find("enableSchedulingKryptonCheckBox", true).Single()).Checked = true;
                Forms.ClickOk(domain);

                Form folder = Forms.Open(host.Tools.OfType<ImportTimeSeriesFolderAddTool>().Single(), host);
                Type(folder, "directoryKryptonTextBox", "/tool/ts");
                Type(folder, "fileFilterKryptonTextBox", "*.srh");
                ((RadioButton)folder.Controls.Find("deleteFileAfterImportKryptonRadioButton", true).Single()).Checked = true;
                // Both dialogs are confirmed inside the same host. Each one must save on its own,
                // because the host closes before anything is read.
                Forms.ClickOk(folder);
            }

            // A separate scope reads back only what the dialogs saved.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var dal = new OperationalDAL(scope);
                ModelDomain saved = dal.ModelDomain.GetLocal().Single(d => d.Name == "tool domain");
                // No parent domain was chosen, so the saved domain is expected to be a root
                // domain. The comparison also expects both the scheduling flag and the cron
                // expression to have been saved.
                Assert.Equal((ModelDomain.ModelTypes.SWAT, "/tool/work", true, true, "0 0/5 * * * ?"), (saved.ModelType, saved.WorkingDirectory, saved.IsRootDomain, saved.EnableScheduling, saved.CronExpression));
                // The folder is found by its directory, and its filter and delete-after-import
                // choice are checked.
                ImportFileFromDrive watched = dal.ImportFileFromLocalDrive.GetAllTimeSeries().Single(f => f.Directory == "/tool/ts");
                Assert.Equal(("*.srh", true), (watched.FileFilter, watched.DeleteFileAfterImport));
            }
        }

        [Fact]
        public void TextTypedIntoTheRemoteDomainsModelAndFtpTypesLetsOkSaveTheDomain()
        {
            using (var host = new ToolHost())
            {
                host.LoadTools();
                // The remote-domain dialog is the one whose model type and FTP type combos are
                // exercised here.
                Form domain = Forms.Open(host.Tools.OfType<ModelDomainRemoteAddTool>().Single(), host);
                Type(domain, "modelDomainNameTextBox", "typed remote domain");
                // Both combos get the same keystroke. If either one refuses to give up focus, the
                // dialog stays open.
                foreach (string name in new[] { "modelTypeComboBox", "fTPConnectionInfo_FTPConnectionTypesKryptonComboBox" })
                {
                    // Focus goes to the combo first, as it does for a user. The test then relies
                    // on leaving it to trigger validation.
                    Control combo = domain.Controls.Find(name, true).Single();
                    combo.Focus();
                    // A key typed into the combo's box (Mono clears the selection), giving a text that names no type.
                    var box = (TextBox)typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(combo);
                    // OnKeyPress is protected, so it is called through reflection to let the inner
                    // box's key-press handlers see the key.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('Z') });
                    // AppendText then changes the box's text as the keystroke would have, leaving
                    // "Z" after the cleared selection.
                    box.AppendText("Z");
                }
                Forms.ClickOk(domain);
                // A dialog that is still visible after OK means a combo refused its text and held
                // focus.
                Assert.False(domain.Visible, "a type combo held the dialog");
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // GetByName returns the one domain typed above.
                ModelDomain saved = new OperationalDAL(scope).ModelDomain.GetByName("typed remote domain");
                // The typed "Z" names no type, so the domain is expected to keep MohidWater and
                // the Mercator FTP type.
                Assert.Equal((ModelDomain.ModelTypes.MohidWater, FTPConnectionInfo.FTPConnectionTypes.Mercator), (saved.ModelType, saved.FTPConnectionInfo.FTPConnectionType));
            }
        }

        /// <summary>A Mohid Water project with its DTM and the cold and hot start template simulations, as README's step 1 makes it.</summary>
        internal static Project SaveTemplateProject(string name)
        {
            // The installed models are loaded only once per process. Later calls see a non-zero
            // count and skip the load.
            if (SolutionHandler.InstalledModelsCount == 0)
                SolutionHandler.LoadInstalledModels(null, new List<string>());
            // Each project gets its own temporary root directory, and the DTM file is placed
            // inside it.
            string root = DatabaseFixture.Temp();
            var project = new Project(SolutionHandler.GetNumericalModelFromDB("Mohid Water")) { Name = name, RootDirectory = root, DTMFile = Path.Combine(root, "grid.dat") };
            // An empty file is enough to make the DTM path exist on disk.
            File.WriteAllText(project.DTMFile, "");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // The project's directories are created before the save, so paths such as
                // ExeDirectory exist on disk.
                SolutionHandler.CreateProjectDirectories(project);
                scope.Save(project);
                // The inner call passes null and returns a simulation, which the outer call then
                // receives, so the project ends up with two simulations.
                SolutionHandler.CreateSimulation_v2(scope, project, SolutionHandler.CreateSimulation_v2(scope, project, null));
                // Every simulation of the project, both ones made above, is flagged as a template
                // while the same scope that saved them is still open.
                foreach (Simulation template in project.Simulations)
                    template.IsTemplateSimulation = true;
            }
            return project;
        }

        [Fact]
        public void ALocalMohidDomainIsSavedWithItsProjectsFolderAndGridAndWhatWasTyped()
        {
            // The storage directory is a temporary path of its own, so the test can compare it
            // exactly.
            string storage = DatabaseFixture.Temp();
            Project project = SaveTemplateProject("tool project");
            using (var host = new ToolHost())
            {
                Form domain = OpenMohidWaterDomain(host, project, "tool mohid domain");
                ((CheckBox)domain.Controls.Find("cleanUpkryptonCheckBox", true).Single()).Checked = true;
                Type(domain, "storageTextBox", storage);
                ((CheckBox)domain.Controls.Find("enableSchedulingKryptonCheckBox", true).Single()).Checked = true;
                Type(domain, "cronExpressionTextBox", "0 0 2 * * ?");
                Forms.ClickOk(domain);
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ModelDomain saved = new OperationalDAL(scope).ModelDomain.GetLocal().Single(d => d.Name == "tool mohid domain");
                // The test expects the working directory and grid file to come from the chosen
                // project's ExeDirectory and DTMFile, not from anything typed. The storage
                // directory and cron expression are the typed values.
                Assert.Equal((project.ID, project.ExeDirectory, project.DTMFile, storage, "0 0 2 * * ?"), (saved.LocalProjectID, saved.WorkingDirectory, saved.GridFile, saved.StorageDirectory, saved.CronExpression));
            }
        }

        [Fact]
        public void AStoredLocalDomainIsEditedThroughTheListAndKeepsItsGridAndFolder()
        {
            // Another project comes first in the dialog's list: the domain's own is the one preselected for editing.
            SaveTemplateProject("a listed project");
            // This is the project the domain belongs to, saved second so that it is not first in
            // the list.
            Project project = SaveTemplateProject("listed project");
            // The domain is stored directly, with fields matching what the dialog would derive
            // from the project, so the edit can show that they survive.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new ModelDomain { Name = "listed domain", IsLocalDomain = true, ModelType = ModelDomain.ModelTypes.MohidWater, LocalProjectID = project.ID,
                    WorkingDirectory = project.ExeDirectory, GridFile = project.DTMFile, EnableScheduling = true, CronExpression = "0 0 2 * * ?" });
            // The timer has to exist before Edit is clicked, because the click does not return
            // until the modal dialog is closed.
            using (var host = new ToolHost())
            using (var edit = new Timer { Interval = 200 })
            {
                host.LoadTools();
                Form list = Forms.Open(host.Tools.OfType<ModelDomainsTool>().Single(), host);
                var grid = Forms.Descendants(list).OfType<DataGridView>().Single();
                // Making the domain's row current is what tells Edit which domain to open.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ModelDomain)r.DataBoundItem).Name == "listed domain").Cells[0];
                // The domain's dialog opens modal on Edit: once it is shown it gets the new cron expression and OK.
                edit.Tick += (s, e) =>
                {
                    // Ticks that come before the dialog is shown find nothing and wait for the
                    // next tick.
                    var dialog = Application.OpenForms.OfType<DlgModelDomainLocalAddOrEdit>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    // The timer stops before the dialog is answered, so a later tick cannot answer
                    // it a second time.
                    edit.Stop();
                    Type(dialog, "cronExpressionTextBox", "0 0/2 * * * ?");
                    Forms.ClickOk(dialog);
                    // If OK left the dialog open, closing it lets Edit return, so the test fails
                    // on its assertion instead of hanging.
                    if (dialog.Visible) dialog.Close();
                };
                edit.Start();
                Forms.Descendants(list).OfType<Button>().Single(b => b.Text == "Edit").PerformClick();
                // The list closes only after Edit has returned, meaning the dialog is already
                // gone.
                list.Close();
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ModelDomain saved = new OperationalDAL(scope).ModelDomain.GetByName("listed domain");
                // Project, working directory and grid file must be unchanged after the edit, and
                // only the cron expression takes the new value.
                Assert.Equal((project.ID, project.ExeDirectory, project.DTMFile, "0 0/2 * * * ?"), (saved.LocalProjectID, saved.WorkingDirectory, saved.GridFile, saved.CronExpression));
            }
        }

        [Fact]
        public void AnEditThroughTheListWithNoNameKeepsTheDialogOpenWithWhatWasTyped()
        {
            Project project = SaveTemplateProject("unnamed edit project");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new ModelDomain { Name = "unnamed edit domain", IsLocalDomain = true, ModelType = ModelDomain.ModelTypes.MohidWater, LocalProjectID = project.ID,
                    WorkingDirectory = project.ExeDirectory, GridFile = project.DTMFile, EnableScheduling = true, CronExpression = "0 0 2 * * ?" });
            (string, string) kept = (null, null);
            // Two timers run together. One handles the edit dialog, and the other closes the
            // refusal message whenever it appears.
            using (var host = new ToolHost())
            using (var edit = new Timer { Interval = 200 })
            using (var closeMessage = new Timer { Interval = 200 })
            {
                host.LoadTools();
                Form list = Forms.Open(host.Tools.OfType<ModelDomainsTool>().Single(), host);
                var grid = Forms.Descendants(list).OfType<DataGridView>().Single();
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ModelDomain)r.DataBoundItem).Name == "unnamed edit domain").Cells[0];
                // The refusal's message is closed as the user closes it.
                closeMessage.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Invalid Model Domain").ToList().ForEach(f => f.Close());
                closeMessage.Start();
                // First tick: the name is emptied, the cron changed and OK clicked; the next reads the dialog that stayed open and cancels it.
                bool clicked = false;
                edit.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<DlgModelDomainLocalAddOrEdit>().FirstOrDefault(f => f.Modal);
                    // No modal edit dialog yet, or none any more, so the tick does nothing.
                    if (dialog == null) return;
                    if (!clicked)
                    {
                        clicked = true;
                        // An empty name is the input that OK must refuse.
                        Type(dialog, "modelDomainNameTextBox", "");
                        Type(dialog, "cronExpressionTextBox", "0 0/2 * * * ?");
                        Forms.ClickOk(dialog);
                        // Returning here leaves the timer running, so a later tick can find the
                        // dialog that stayed open.
                        return;
                    }
                    edit.Stop();
                    // The texts are read straight from the controls to show that the refused OK
                    // did not reset what was typed.
                    kept = (dialog.Controls.Find("modelDomainNameTextBox", true).Single().Text, dialog.Controls.Find("cronExpressionTextBox", true).Single().Text);
                    // Closing the dialog lets the blocked Edit click return.
                    dialog.Close();
                };
                edit.Start();
                Forms.Descendants(list).OfType<Button>().Single(b => b.Text == "Edit").PerformClick();
                list.Close();
            }

            // The expected values are the empty name and the new cron expression, the same ones
            // typed on the first tick.
            Assert.Equal(("", "0 0/2 * * * ?"), kept);
        }

        [Fact]
        public void ALocalMohidDomainWhoseProjectHasNoTemplateSimulationsIsNotSaved()
        {
            // The model is the one the other tests' projects use: a second "Mohid Water" model would stop them finding it.
            var project = new Project(SolutionHandler.GetNumericalModelFromDB("Mohid Water")) { Name = "no templates", RootDirectory = DatabaseFixture.Temp() };
            // The project is saved with no DTM and no simulations, so it has no template
            // simulations.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(project);
            using (var host = new ToolHost())
            using (var closeMessage = new Timer { Interval = 200 })
            {
                host.LoadTools();
                Form domain = Forms.Open(host.Tools.OfType<ModelDomainLocalAddTool>().Single(), host);
                ((ComboBox)domain.Controls.Find("kryptonComboBoxProject", true).Single()).SelectedItem = project;
                Type(domain, "modelDomainNameTextBox", "refused domain");
                // The refusal's message box is closed as the user closes it.
                closeMessage.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Error").ToList().ForEach(f => f.Close());
                closeMessage.Start();
                Forms.ClickOk(domain);
                // The dialog is still visible because OK refused to save and close it.
                Assert.True(domain.Visible);
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.DoesNotContain(new OperationalDAL(scope).ModelDomain.GetLocal(), d => d.Name == "refused domain");
        }

        /// <summary>
        /// Clicks Add of a new domain's dialog and answers as the user does: Yes to saving the domain first, OK to an
        /// error message and Cancel to the condition dialog. Returns whether the condition dialog opened.
        /// </summary>
        static bool AddConditionToNewDomain(Form domain)
        {
            // The handler sets this flag when it finds the condition dialog.
            bool opened = false;
            using (var answer = new Timer { Interval = 200 })
            {
                answer.Tick += (s, e) =>
                {
                    // The last visible modal form is the one waiting for an answer at the moment
                    // of the tick.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (box is DlgBoundaryConditionAddOrEdit)
                    {
                        opened = true;
                        box.Close();
                    }
                    else if (box?.Text == "Save?")
                        Forms.Descendants(box).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                    else if (box?.Text == "Error")
                        box.Close();
                };
                answer.Start();
                ((Button)domain.Controls.Find("btnAdd", true).Single()).PerformClick();
            }
            return opened;
        }

        [Fact]
        public void ANewDomainWhoseProjectIsRefusedIsNotSavedToAddABoundaryCondition()
        {
            // The project is saved with no simulations, which is the case the save-first step is
            // expected to refuse.
            var project = new Project(SolutionHandler.GetNumericalModelFromDB("Mohid Water")) { Name = "refused bc project", RootDirectory = DatabaseFixture.Temp() };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(project);
            using (var host = new ToolHost())
            {
                Form domain = OpenMohidWaterDomain(host, project, "refused bc domain");
                // The refused save means the condition dialog never opens.
                Assert.False(AddConditionToNewDomain(domain));
                // The domain dialog is closed by hand because it is still open after the refused
                // save.
                domain.Close();
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.DoesNotContain(new OperationalDAL(scope).ModelDomain.GetLocal(), d => d.Name == "refused bc domain");
        }

        [Fact]
        public void ANewChildDomainSavedToAddABoundaryConditionKeepsItsParentAndTheDtmOfTheRootProject()
        {
            // The root project holds the parent domain's exe folder, which the child's relative
            // DTM is resolved against.
            Project rootProject = SaveTemplateProject("parent domain project");
            var parent = new ModelDomain { Name = "parent domain", IsLocalDomain = true, ModelType = ModelDomain.ModelTypes.MohidWater, LocalProjectID = rootProject.ID,
                WorkingDirectory = rootProject.ExeDirectory, GridFile = rootProject.DTMFile };
            // The child's project names its DTM relative to the exe folder of the root domain's project.
            Project childProject = SaveTemplateProject("relative dtm project");
            // The child grid file is created in the root project's exe folder so that the relative
            // name points at a real file.
            File.WriteAllText(Path.Combine(rootProject.ExeDirectory, "child grid.dat"), "");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(parent);
                // The loaded project's DTM is changed inside the scope, making the stored path
                // relative.
                new StudioDAL(scope).Project.GetByID(childProject.ID).DTMFile = "child grid.dat";
            }
            using (var host = new ToolHost())
            {
                Form domain = OpenMohidWaterDomain(host, childProject, "child domain");
                ((CheckBox)domain.Controls.Find("kryptonCheckBoxParentDomain", true).Single()).Checked = true;
                ((ComboBox)domain.Controls.Find("modelDomainKryptonComboBox", true).Single()).SelectedItem = parent;
                // This time the project has templates, so the save succeeds and the condition
                // dialog opens.
                Assert.True(AddConditionToNewDomain(domain));
                domain.Close();
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ModelDomain saved = new OperationalDAL(scope).ModelDomain.GetByName("child domain");
                // The child's grid is expected as the root project's ExeDirectory combined with
                // the relative name, so "child grid.dat" resolves to a path under the root
                // project's exe folder.
                Assert.Equal(("parent domain", Path.Combine(rootProject.ExeDirectory, "child grid.dat")), (saved.FatherDomain?.Name, saved.GridFile));
            }
        }
    

        [Fact]
        public void AnHdfFolderKeepsTheSpinUpHoursTypedInOneKeystroke()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new ModelDomain { Name = "hdf folder domain" });
            using (var host = new ToolHost())
            {
                host.LoadTools();
                Form folder = Forms.Open(host.Tools.OfType<ImportHdfFolderAddTool>().Single(), host);
                Type(folder, "directoryKryptonTextBox", "/tool/hdf");
                Type(folder, "fileFilterKryptonTextBox", "*.hdf5");
                ((ComboBox)folder.Controls.Find("modelDomainKryptonComboBox", true).Single()).SelectedItem = new OperationalDAL(BDManagerBaseClass.Instance.NewISessionScope(false)).ModelDomain.GetAll().Single(d => d.Name == "hdf folder domain");
                // The one key typed over the shown 0 changes the up-down's text box once; leaving the field validates it.
                Control spinUp = folder.Controls.Find("spinUpHoursKryptonNumericUpDown", true).Single();
                // Setting the inner text box's Text once stands for a single keystroke that
                // replaces the shown value.
                spinUp.Controls.OfType<TextBox>().Single().Text = "6";
                // Validation commits the text of the up-down to its value before OK reads it.
                folder.ValidateChildren();
                Forms.ClickOk(folder);
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal(6, new OperationalDAL(scope).ImportFileFromLocalDrive.GetAllHDF().Single(f => f.Directory == "/tool/hdf").SpinUpHours);
        }
    

        [Fact]
        public void AConditionAddedInTheDomainDialogCanBeEditedAndRemovedAtOnce()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new ModelDomain { Name = "bc list domain", IsLocalDomain = true, ModelType = ModelDomain.ModelTypes.SWAT, WorkingDirectory = "/bc/work" });
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            using (var answer = new Timer { Interval = 200 })
            {
                // The dialog is built directly on a stored domain and flagged as an edit, so Add
                // can work on a domain that already exists.
                var dialog = new DlgModelDomainLocalAddOrEdit(scope, new OperationalDAL(scope).ModelDomain.GetByName("bc list domain")) { EditingExistingModelDomain = true };
                dialog.Show();
                // Processing events lets the shown dialog finish loading before its buttons are
                // used.
                Application.DoEvents();
                // The condition dialog opens modal on Add and is answered with OK.
                answer.Tick += (s, e) =>
                {
                    var condition = Application.OpenForms.OfType<DlgBoundaryConditionAddOrEdit>().FirstOrDefault(f => f.Modal);
                    if (condition == null) return;
                    // The timer stops before OK is clicked, so only the first condition dialog is
                    // answered.
                    answer.Stop();
                    Forms.ClickOk(condition);
                };
                answer.Start();
                ((Button)dialog.Controls.Find("btnAdd", true).Single()).PerformClick();
                // Both buttons must already be enabled once Add returns, without a row being
                // selected.
                Assert.Equal((true, true), (dialog.Controls.Find("btnEdit", true).Single().Enabled, dialog.Controls.Find("btnRemove", true).Single().Enabled));
                dialog.Close();
            }
        }

        [Fact]
        public void ABoundaryConditionKeepsThePickedTypeAndParameterAndListsItsProviders()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Two parameters are stored, so the parameter combo has more than one item to pick
                // from.
                scope.Save(new CalviNor.Shared.Domain.Parameter("bc air temperature"));
                scope.Save(new CalviNor.Shared.Domain.Parameter("bc wind"));
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // The condition starts with type None and an unsaved domain, so the dialog must
                // set the type from the combo.
                var condition = new BoundaryCondition(BoundaryCondition.BoundaryConditionTypes.None, new ModelDomain { Name = "bc domain" });
                var dialog = new DlgBoundaryConditionAddOrEdit(scope, condition);
                dialog.Show();
                Application.DoEvents();
                // The combos are told apart by their order in the control tree, so reordering them
                // in the dialog breaks these indexes.
                List<ComboBox> combos = Forms.Descendants(dialog).OfType<ComboBox>().ToList();
                combos[0].SelectedItem = BoundaryCondition.BoundaryConditionTypes.SpatialTemporal;
                combos[1].SelectedItem = combos[1].Items.Cast<CalviNor.Shared.Domain.Parameter>().Single(p => p.Name == "bc wind");
                combos[2].SelectedIndex = 2;
                Forms.Descendants(dialog).OfType<NumericUpDown>().Single().Value = 3.5m;
                // This Add is the dialog's own button for the row the grid then shows. The text
                // must match exactly one button.
                Forms.Descendants(dialog).OfType<Button>().Single(b => b.Text == "Add").PerformClick();
                DataGridViewRow row = Forms.Descendants(dialog).OfType<DataGridView>().Single().Rows[0];
                // Type and parameter are read from the condition object, while the grid row's
                // cells are checked as formatted text, for example "Constant value 3.5" for the
                // 3.5 set on the up-down.
                Assert.Equal((BoundaryCondition.BoundaryConditionTypes.SpatialTemporal, "bc wind", "1", "Constant value 3.5"),
                    (condition.BcType, condition.Parameter?.Name, row.Cells[0].FormattedValue, row.Cells[1].FormattedValue));
                dialog.Close();
                // The domain gets the condition and is saved with it, so the loop below can load
                // both from the database.
                condition.Domain.AddBoundaryCondition(condition);
                scope.Save(condition.Domain);
                scope.CommitWithoutClose();
            }
            // Edit of the stored condition shows its type and parameter, and OK without a change keeps them (the second Edit reads them back).
            for (int edit = 0; edit < 2; edit++)
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    BoundaryCondition stored = new OperationalDAL(scope).ModelDomain.GetAll().Single(d => d.Name == "bc domain").BoundaryConditions.Single();
                    var dialog = new DlgBoundaryConditionAddOrEdit(scope, stored) { Editing = true };
                    dialog.Show();
                    Application.DoEvents();
                    List<ComboBox> combos = Forms.Descendants(dialog).OfType<ComboBox>().ToList();
                    // The combos' text has to show the stored type's name and the parameter's name
                    // as soon as the dialog opens.
                    Assert.Equal(("SpatialTemporal", "bc wind"), (combos[0].Text, combos[1].Text));
                    Forms.ClickOk(dialog);
                }
        }

        [Fact]
        public void ABoundaryConditionOffersTheTimeSeriesOfThePickedParameterOnly()
        {
            // One station gets one time series for each of two parameters, so filtering by
            // parameter can be seen.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var station = new CalviNor.Shared.Domain.MonitoringStation("bc station");
                scope.Save(station);
                foreach (string name in new[] { "bc series wind", "bc series humidity" })
                {
                    var parameter = new CalviNor.Shared.Domain.Parameter(name);
                    scope.Save(parameter);
                    scope.Save(new CalviNor.Shared.Domain.TimeSeries(station) { Parameter = parameter });
                }
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // Starting as a TimeSeries condition makes the dialog offer series at all.
                var dialog = new DlgBoundaryConditionAddOrEdit(scope, new BoundaryCondition(BoundaryCondition.BoundaryConditionTypes.TimeSeries, new ModelDomain { Name = "bc series domain" }));
                dialog.Show();
                Application.DoEvents();
                List<ComboBox> combos = Forms.Descendants(dialog).OfType<ComboBox>().ToList();
                // Picking a parameter is what should narrow the series list.
                combos[1].SelectedItem = combos[1].Items.Cast<CalviNor.Shared.Domain.Parameter>().Single(p => p.Name == "bc series wind");
                // Only the wind series may be listed, named from the station and the parameter
                // joined by " - ".
                Assert.Equal(new[] { "bc station - bc series wind" }, combos[3].Items.Cast<CalviNor.Shared.Domain.TimeSeries>().Select(ts => ts.Name));
                dialog.Close();
            }
        }
    }
}
