/*
 * Creates or edits a local model domain in a dialog bound to a GenericObjectView that wraps the
 * domain, the full domain list and a validator. Load fills the type, parent and boundary-condition
 * binding sources, syncs the controls by calling the handlers by hand, and then attaches the
 * change events. Picking MohidLand or MohidWater switches to a project combo filtered by model
 * name, while other types use a working directory picked by hand. On OK, the parent is written
 * from the checkbox and CheckAndAssociateUserOptions checks the project and copies its grid, ID
 * and exe directory onto the domain before the view validates and saves. Boundary conditions are
 * added, edited and removed through a child dialog that shares the same scope.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Operational.Business;
using MOHID.Operational.Configuration;
using MOHID.Operational.UI.Properties;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using System.Linq;
using MOHID.Studio.DAL;
using System.IO;

namespace MOHID.Operational.UI
{
    /// <summary>
    /// Class to handle local model domain addition or editing
    /// </summary>
    public class DlgModelDomainLocalAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// Wraps the domain being edited. Every handler reads and writes the domain through
        /// BusinessObject, and this view runs the validation and the save.
        /// </summary>
        private GenericObjectView<ModelDomain> _domainObjectOV;
        /// <summary>
        /// Read by the model type handler and by CheckAndAssociateUserOptions. It therefore needs
        /// its value before the dialog loads, because Load runs the type handler once.
        /// </summary>
        private bool _editingExistingModelDomain;
        /// <summary>
        /// Defines if is in editing mode
        /// </summary>
        public bool EditingExistingModelDomain
        {
            get
            {
                return _editingExistingModelDomain;
            }
            set
            {
                _editingExistingModelDomain = value;
            }
        }

        /// <summary>
        /// The last non-null item of the project combo, set through
        /// studioProjectsBindingSource_CurrentChanged. It stays null until a project list with a
        /// current item has been bound, and CheckAndAssociateUserOptions reloads it by ID.
        /// </summary>
        private Project currentProject;

        /// <summary>
        /// The designer passes this container to the binding sources when it creates them. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor that receives the scope and the object to change
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="domain"></param>
        public DlgModelDomainLocalAddOrEdit(ISessionScope scope, ModelDomain domain)
        {
            // The designer controls are built first. The scope assigned next is a field of the
            // base form and is used by every DAL created in this class.
            InitializeComponent();
            this.scope = scope;
            // The full domain list, not only the local domains, is handed to the object view
            // together with the validator delegate.
            IOperationalDAL operationalDal = new OperationalDAL(scope);
            _domainObjectOV = new GenericObjectView<ModelDomain>(scope, domain, operationalDal.ModelDomain.GetAll(), ObjectValidator.ValidateModelDomain);
        }

        #region Events

        /// <summary>
        /// Order matters here: data sources are set first, then each handler is called once by hand
        /// to sync the controls, and only then are the CurrentChanged and ListChanged
        /// handlers attached, so they do not fire while the bindings are still being filled.
        /// </summary>
        private void DlgModelDomainLocalAddOrEdit_Load(object sender, EventArgs e)
        {
            // The combo's SelectedItem is bound to ModelType, so choosing a value writes it
            // straight onto the domain.
            modelDomain_ModelTypesBindingSource.DataSource = Enum.GetValues(typeof(ModelDomain.ModelTypes));

            IOperationalDAL operationalDal = new OperationalDAL(scope);
            // Only local domains are offered as parents. The list returned here is changed in
            // place by the Remove below.
            IList<ModelDomain> localModelDomainList = operationalDal.ModelDomain.GetLocal();
            // The domain being edited is taken out of the parent candidates, so it can never be
            // chosen as its own parent.
            localModelDomainList.Remove(_domainObjectOV.BusinessObject);
            modelDomainBindingSourceParent.DataSource = localModelDomainList;

            // With no other local domain there is nothing to pick as a parent, so both the
            // checkbox and the combo stay disabled.
            if (localModelDomainList.Count == 0)
            {
                kryptonCheckBoxParentDomain.Enabled = false;
                modelDomainKryptonComboBox.Enabled = false;
            }
            else
            {
                // The manual CheckedChanged call further down sets this again from the checkbox,
                // so the combo ends up enabled only if a saved parent ticked the box.
                modelDomainKryptonComboBox.Enabled = true;

                // With no saved parent the checkbox keeps its designer state, and btnOK_Click then
                // saves the domain without a parent unless the user ticks it.
                if (_domainObjectOV.BusinessObject.FatherDomain != null)
                {
                    kryptonCheckBoxParentDomain.Checked = true;
                    // Selects the saved parent in the combo. IndexOf relies on the list holding
                    // the same instance or an equal one.
                    modelDomainBindingSourceParent.Position = localModelDomainList.IndexOf(_domainObjectOV.BusinessObject.FatherDomain);
                }
            }

            // From here on, the designer bindings (Name, WorkingDirectory, GridFile,
            // StorageDirectory, CronExpression, the hour boxes and the checkboxes) read from and
            // write to this one domain object.
            modelDomainBindingSource.DataSource = _domainObjectOV.BusinessObject;
            // The grid shows the domain's own BoundaryConditions collection, so adding or removing
            // on that collection appears once the source is reset.
            boundaryConditionBindingSource.DataSource = _domainObjectOV.BusinessObject.BoundaryConditions;
            // Called directly so the parent combo's enabled state matches the checkbox before any
            // user input.
            kryptonCheckBoxParentDomain_CheckedChanged(sender, e);
            // The arguments are unused. The handler lays out the controls for the current type
            // and, for MohidLand or MohidWater, fills the project list and may show the
            // missing-project warning once when the dialog opens.
            modelDomain_ModelTypesBindingSource_CurrentChanged(null, null);

            // Must come after the type handler, because only then does the project source hold the
            // filtered list and any preselected project. Example: while editing, SelectedItem was
            // set above but CurrentChanged was not yet attached, so this call is what stores that
            // project in currentProject.
            studioProjectsBindingSource_CurrentChanged(null, null);
            // Syncs the storage controls with the CleanUpLocalProject value that the bound
            // checkbox already shows.
            cleanUpkryptonCheckBox_CheckedChanged(null, null);

            // Sets the Edit and Remove state for the conditions loaded with the domain.
            boundaryConditionBindingSource_DataSourceChanged(null, null);

            // Attached only after the manual calls above, so the initial sync does not run twice.
            modelDomain_ModelTypesBindingSource.CurrentChanged += modelDomain_ModelTypesBindingSource_CurrentChanged;
            // From now on every project choice, including the one made by replacing the data
            // source on a later type change, updates currentProject.
            studioProjectsBindingSource.CurrentChanged += studioProjectsBindingSource_CurrentChanged;
            // The same handler also serves ListChanged, so the resets after Add and Remove keep
            // the Edit and Remove buttons in step.
            boundaryConditionBindingSource.ListChanged += boundaryConditionBindingSource_DataSourceChanged;
        }

        /// <summary>
        /// Edit and Remove act on the current row, so they are enabled only while the list has at
        /// least one condition.
        /// </summary>
        private void boundaryConditionBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            // Example: removing the only condition resets the source, so Count is 0 and both
            // buttons turn off. Add is not touched here.
            btnEdit.Enabled = boundaryConditionBindingSource.Count > 0;
            btnRemove.Enabled = boundaryConditionBindingSource.Count > 0;
        }

        /// <summary>
        /// A null Current (empty project list) leaves the previous project in place rather than
        /// clearing it.
        /// </summary>
        private void studioProjectsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (studioProjectsBindingSource.Current != null)
            {
                // After the type handler has run, the source holds only Project items, so this
                // cast matches what the combo lists.
                currentProject = (Project) studioProjectsBindingSource.Current;
            }            
        }

        /// <summary>
        /// MohidLand and MohidWater domains run inside a local modelling project, chosen from a
        /// combo. Any other type uses a working directory picked by hand. The grid file controls
        /// are hidden in both cases.
        /// </summary>
        private void modelDomain_ModelTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Null only if the type source has no current item. In that case the layout is left as
            // it is.
            if (modelDomain_ModelTypesBindingSource.Current != null)
            {
                ModelDomain.ModelTypes currentType = (ModelDomain.ModelTypes)modelDomain_ModelTypesBindingSource.Current;
                // Both project-based types share one layout and differ only in the model name used
                // to filter projects.
                if (currentType == ModelDomain.ModelTypes.MohidLand || currentType == ModelDomain.ModelTypes.MohidWater)
                {                    
                    // The project combo replaces the working directory box and its browse button.
                    // The clean-up checkbox is shown only for these types.
                    kryptonComboBoxProject.Visible = true;
                    workingDirectoryTextBox.Visible = false;
                    kryptonButton3.Visible = false;
                    kryptonLabelProjectOrDirectory.Text = "Run in Local Project:";
                    kryptonLabel6.Visible = false;
                    gridFileTextBox.Visible = false;
                    kryptonButton4.Visible = false;
                    cleanUpkryptonCheckBox.Visible = true;

                    // A new StudioDAL over the dialog's scope is created on each type change.
                    IStudioDAL studioDal = new StudioDAL(scope);
                    IList<Project> projects;

                    // Projects are filtered by the model name stored on the project. Only those
                    // matching the chosen type are listed, sorted by name.
                    if (currentType == ModelDomain.ModelTypes.MohidLand )
                    {
                        // The match is exact and case-sensitive. Example: a project whose model
                        // name is "Mohid Land" appears only under MohidLand, and one named "mohid
                        // land" appears under neither type.
                        projects = (from project in studioDal.Project.GetAll()
                                    where project.Model.ModelName == "Mohid Land"
                                    orderby project.Name ascending
                                    select project).ToList();
                    }
                    else
                    {
                        projects = (from project in studioDal.Project.GetAll()
                                    where project.Model.ModelName == "Mohid Water"
                                    orderby project.Name ascending
                                    select project).ToList();
                    }
                    // Replacing the list moves the current item to the first project, or to null
                    // if none match. After Load this also updates currentProject through
                    // CurrentChanged.
                    studioProjectsBindingSource.DataSource = projects;
                    // Forces the project combo to rebuild after the data source is replaced.
                    studioProjectsBindingSource.ResetBindings(true);

                    //if we are editing and exiting domain, try to get the current one, if not select the first in the list
                    if (EditingExistingModelDomain)
                    {
                        // When editing, the saved project is preselected. If it is missing from
                        // the filtered list, the user is warned and the combo keeps its first
                        // entry.
                        Project project = studioDal.Project.GetByID(_domainObjectOV.BusinessObject.LocalProjectID);

                        // If GetByID finds no project, it is null and not in the list, so the
                        // warning is shown as well.
                        if (studioProjectsBindingSource.Contains(project))
                        {
                            // Setting SelectedItem moves the binding source's position, which is
                            // what currentProject follows.
                            kryptonComboBoxProject.SelectedItem = project;
                        }
                        else
                        {
                            // Only a warning. The first project stays selected and is used on OK
                            // unless the user picks another.
                            MessageBox.Show("Editing a Model domain that has an associated project that no longer exists.\nPlease specify the new correct project, otherwise the first on the list will be used.",
                                "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // Other types keep the working directory picked with kryptonButton3. The
                    // clean-up checkbox is hidden, but its bound CleanUpLocalProject value is left
                    // unchanged.
                    kryptonComboBoxProject.Visible = false;
                    workingDirectoryTextBox.Visible = true;
                    kryptonButton3.Visible = true;
                    kryptonLabelProjectOrDirectory.Text = "Working Directory:";
                    kryptonLabel6.Visible = false;
                    gridFileTextBox.Visible = false;
                    kryptonButton4.Visible = false;
                    cleanUpkryptonCheckBox.Visible = false;
                }
            }          
        }

        /// <summary>
        /// The parent combo is usable only while the parent checkbox is ticked.
        /// </summary>
        private void kryptonCheckBoxParentDomain_CheckedChanged(object sender, System.EventArgs e)
        {
            // Also called by hand from Load, so the combo follows a checkbox that was ticked for a
            // saved parent.
            if (kryptonCheckBoxParentDomain.Checked)
            {
                modelDomainKryptonComboBox.Enabled = true;
            }
            else
            {
                modelDomainKryptonComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the folder browser at the configured operational root. After a selection,
        /// ResetBindings pushes the new WorkingDirectory value back into the bound textbox.
        /// </summary>
        private void kryptonButton3_Click(object sender, System.EventArgs e)
        {
            // The folder browser starts at the operational root folder from the current
            // configuration.
            folderBrowserDialogWorkingDir.SelectedPath = Configuration.Configuration.CurrentConfiguration.OperationalRootFolder;
            if (folderBrowserDialogWorkingDir.ShowDialog() == DialogResult.OK)
            {
                // The path goes straight onto the object, not through the textbox.
                _domainObjectOV.BusinessObject.WorkingDirectory = folderBrowserDialogWorkingDir.SelectedPath;
                // Rereads every bound property of the domain. The false argument keeps the
                // property metadata as it is.
                modelDomainBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Same pattern as the working directory, for StorageDirectory.
        /// </summary>
        private void kryptonButton9_Click(object sender, EventArgs e)
        {
            // Starts from the same operational root folder as the working directory browser.
            folderBrowserDialogStorageDir.SelectedPath = Configuration.Configuration.CurrentConfiguration.OperationalRootFolder;
            if (folderBrowserDialogStorageDir.ShowDialog() == DialogResult.OK)
            {
                _domainObjectOV.BusinessObject.StorageDirectory = folderBrowserDialogStorageDir.SelectedPath;
                modelDomainBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Same pattern for GridFile, using a file dialog that starts at the operational root.
        /// </summary>
        private void kryptonButton4_Click(object sender, EventArgs e)
        {
            // RestoreDirectory, set in the designer, puts the process's current directory back
            // after the dialog closes.
            openFileDialogGridFile.InitialDirectory = Configuration.Configuration.CurrentConfiguration.OperationalRootFolder;
            if (openFileDialogGridFile.ShowDialog() == DialogResult.OK)
            {
                _domainObjectOV.BusinessObject.GridFile = openFileDialogGridFile.FileName;
                // Refreshes the bindings of the current item only, which is the single domain this
                // source holds.
                modelDomainBindingSource.ResetCurrentItem();
            }
        }

        /// <summary>
        /// Unlike the other checkbox handlers, this one is not called by hand from Load. The cron
        /// box state on open comes only from this event firing when the bound CheckState is
        /// applied.
        /// </summary>
        private void enableSchedulingKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            cronExpressionTextBox.Enabled = enableSchedulingKryptonCheckBox.Checked;
        }

        #endregion Events

        /// <summary>
        /// Overrides the base OnClick method to save the current objects on the object view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // The parent is written from the combo only when the checkbox is ticked. Otherwise it
            // is cleared, so an unticked box always saves a domain with no parent.
            if (kryptonCheckBoxParentDomain.Checked)
            {
                // The as cast gives null when the parent list has no current item, so a ticked box
                // with no candidates still saves no parent.
                _domainObjectOV.BusinessObject.FatherDomain = modelDomainBindingSourceParent.Current as ModelDomain;
            }
            else
            {
                _domainObjectOV.BusinessObject.FatherDomain = null;
            }
            // Must run after FatherDomain is set, because resolving a relative DTM path depends on
            // whether the domain has a parent. A refused project saves nothing and keeps the dialog open.
            if (!CheckAndAssociateUserOptions())
                return;
            // An empty string means the domain passed validation. Any other text is the error
            // report shown below.
            string result = _domainObjectOV.ValidateAndSaveObject();

            if (result != string.Empty)
            {
                MessageBox.Show(result, Resources.DlgModelDomainLocalAddOrEdit_btnOK_Click_Invalid_Model_Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // DialogResult None keeps the dialog open so the user can correct the reported
                // errors.
                DialogResult = DialogResult.None;
            }
            else
            {
                // Reached only after a successful save. The base OK handling runs last.
                base.btnOK_Click(sender, e);
            }
        }

        /// <summary>
        /// For MohidLand and MohidWater domains, this checks the chosen project and copies its grid
        /// file, ID and exe directory onto the domain. Each failed check shows a message, sets
        /// DialogResult to None and returns false without changing the domain.
        /// </summary>
        private bool CheckAndAssociateUserOptions()
        {
            // A null type, or a type that is not project-based, skips every check and returns true
            // with the domain untouched.
            if (modelDomain_ModelTypesBindingSource.Current != null)            
            {
                ModelDomain.ModelTypes currentType = (ModelDomain.ModelTypes)modelDomain_ModelTypesBindingSource.Current;

                if (currentType == ModelDomain.ModelTypes.MohidLand || currentType == ModelDomain.ModelTypes.MohidWater)
                {                    
                    // Created as the concrete StudioDAL and passed to GetRootProject through the
                    // IStudioDAL interface.
                    StudioDAL studioDal = new StudioDAL(scope);

                    // The project is reloaded by ID through this scope rather than using the
                    // combo's instance.
                    Project project = currentProject != null ? studioDal.Project.GetByID(currentProject.ID) : null;

                    // With no selected project, nothing is checked or copied and the method still
                    // returns true, so the domain keeps its earlier project fields.
                    if (project != null)
                    {
                        Simulation hotStartS = null;

                        // Only template simulations count. Ordinary simulations of the project are
                        // ignored by the checks below.
                        var templateSimulations = project.Simulations.Where(x => x.IsTemplateSimulation).ToList();
                        
                        // The cold start template has no previous simulation and exactly one
                        // child. The hot start template follows the cold start and has no
                        // children.
                        var coldStartSim = templateSimulations.FirstOrDefault(x => x.PreviousSimulation == null && x.ChildSimulations.Count == 1);
                        
                        // The hot start must point back to this same cold start instance.
                        if (coldStartSim != null)
                        {
                            hotStartS = templateSimulations.FirstOrDefault(x => x.PreviousSimulation == coldStartSim && x.ChildSimulations.Count == 0);
                        }                            

                        //only a cold start and a hot start template simulation are accepted
                        if (templateSimulations.Count != 2 || coldStartSim == null || hotStartS == null)
                        {
                            MessageBox.Show("MOHID project needs to have exactly 2 template simulations (father - cold start and son - hot start)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            DialogResult = DialogResult.None;
                            return false;
                        }

                        // Stays empty only if neither branch below assigns it, which does not
                        // happen on this path.
                        string dtmFile = "";

                        //if one has specific dtm, it needs to have a specific that needs to be similar in both.
                        //another option is the project dtm
                        if (coldStartSim.UseSpecificDtm || hotStartS.UseSpecificDtm)
                        {
                            //if one of those is true, we need to check if they both are True and also have similar files...
                            if (coldStartSim.SpecificDtmFile != hotStartS.SpecificDtmFile)
                            {
                                MessageBox.Show("MOHID project needs to have the 2 template simulations with same specific DTM. Correct it before continuing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                DialogResult = DialogResult.None;
                                return false;
                            }
                            else
                            {
                                // Both files are equal here, so taking the cold start's file is
                                // the same as taking the hot start's.
                                dtmFile = coldStartSim.SpecificDtmFile;
                            }
                        }
                        else
                        {
                            // Neither template uses a specific DTM, so the project's own DTM file
                            // is used.
                            dtmFile = project.DTMFile;
                        }

                        //should be a path, if it isnt, check if its a father domain and guess it
                        if (!Path.IsPathRooted(dtmFile))
                        {
                            if (_domainObjectOV.BusinessObject.FatherDomain == null)
                            {
                                // Example: ExeDirectory "D:\Models\Exe" and dtmFile
                                // "Data\grid.dat" give "D:\Models\Exe\Data\grid.dat".
                                dtmFile = Path.Combine(project.ExeDirectory, dtmFile);
                            }
                            else
                            {                                
                                // A nested domain resolves the path against the exe directory of
                                // the top domain's project, not the project chosen here.
                                Project rootProject = GetRootProject(_domainObjectOV.BusinessObject, studioDal);
                                if (rootProject != null)
                                {
                                    // If no root project is found, dtmFile stays relative, and
                                    // File.Exists below then resolves it against the process's
                                    // current directory.
                                    dtmFile = Path.Combine(rootProject.ExeDirectory, dtmFile);
                                }
                            }
                        }

                        // The resolved DTM must exist on disk before it can become the domain's
                        // grid file.
                        if (!File.Exists(dtmFile))
                        {
                            // Each failure sets DialogResult to None so the calling OK handler
                            // leaves the dialog open.
                            MessageBox.Show("DTM defined in the template simulations or in project does not exist. \nDefine the correct DTM before continuing",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            DialogResult = DialogResult.None;
                            return false;
                        }

                        // An existing domain cannot change its grid. Choosing a project whose
                        // resolved DTM differs from the stored grid file is refused. A null stored
                        // grid allows any project.
                        if (EditingExistingModelDomain)
                        {
                            // Compared as plain strings, so the check is ordinal and
                            // case-sensitive. Example: "D:\a\grid.dat" and "d:\a\grid.dat" count
                            // as different and are refused.
                            string model_grid = _domainObjectOV.BusinessObject.GridFile;

                            if ((model_grid != null) && (dtmFile != model_grid))
                            {
                                MessageBox.Show("Selected a project with different bathymetry than Model Domain. \nCan not change the model domain grid. Select a project with same bathymetry as Model Domain.",
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                DialogResult = DialogResult.None;
                                return false;

                            }
                        }

                        
                        // The binding is cleared before GridFile is assigned, so the hidden grid
                        // textbox does not push its old text back over the derived path.
                        gridFileTextBox.DataBindings.Clear();
                        // The derived DTM path becomes the domain's grid file. The textbox binding
                        // is not restored afterwards.
                        _domainObjectOV.BusinessObject.GridFile = dtmFile;

                        // The project's ID is stored so that a later edit can preselect the same
                        // project in the combo.
                        _domainObjectOV.BusinessObject.LocalProjectID = project.ID;
                        // For project-based domains, the working directory always follows the
                        // project's exe directory.
                        _domainObjectOV.BusinessObject.WorkingDirectory = project.ExeDirectory;
                        // The bound boxes show the derived values, so closing (which on Mono validates every box) writes them back unchanged.
                        modelDomainBindingSource.ResetBindings(false);
                    }
                }
            }
            // Every path that reaches here either passed all checks or had nothing to check.
            return true;
        }

        /// <summary>
        /// Walks FatherDomain links up to the domain with no parent and returns that domain's
        /// project by LocalProjectID. Returns null if no project has that ID.
        /// </summary>
        private Project GetRootProject(ModelDomain domain, IStudioDAL studioDal)
        {
            // The depth of the recursion equals the number of parent links above the starting
            // domain.
            Project project = null;
            if (domain.FatherDomain != null)
            {
                // Example: for a chain C to B to A, where A has no parent, the calls go C, B, A
                // and return A's project.
                project = GetRootProject(domain.FatherDomain, studioDal);
            }
            else
            {
                // Only the top domain's LocalProjectID is used. The project IDs stored on
                // intermediate domains are ignored.
                project = studioDal.Project.GetByID(domain.LocalProjectID);
            }

            return project;

        }

        /// <summary>
        /// A domain with ID 0 has not been saved yet. The user must agree to save it before a
        /// boundary condition can be created for it. No or Cancel leaves it unchanged and adds
        /// nothing.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // An ID of 0 means the domain has not been saved, and the new condition needs a saved
            // owner.
            if (_domainObjectOV.BusinessObject.ID == 0)
            {
                // Only Yes goes on. No and Cancel both return below without adding anything.
                DialogResult dialogRes = MessageBox.Show(Resources.DlgModelDomainLocalAddOrEdit_btnAdd_Click_1, "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dialogRes == DialogResult.Yes)
                {
                    // The same parent, project checks and validation as OK are applied before the save.
                    // A refused project saves nothing and adds no condition.
                    _domainObjectOV.BusinessObject.FatherDomain = kryptonCheckBoxParentDomain.Checked ? modelDomainBindingSourceParent.Current as ModelDomain : null;
                    // CheckAndAssociateUserOptions may set DialogResult to None here, which has no
                    // further effect because this is not the OK path.
                    if (!CheckAndAssociateUserOptions())
                        return;
                    string result = _domainObjectOV.ValidateAndSaveObject();

                    if (result != string.Empty)
                    {
                        // On failure the domain stays unsaved and no condition dialog is opened.
                        MessageBox.Show(result, Resources.DlgModelDomainLocalAddOrEdit_btnOK_Click_Invalid_Model_Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _domainObjectOV.SaveObject();
                }
                else
                {
                    return;
                }
            }

            // The new condition is created against this domain but is added to its list only when
            // the condition dialog returns OK.
            BoundaryCondition bc = new BoundaryCondition(BoundaryCondition.BoundaryConditionTypes.None, _domainObjectOV.BusinessObject);
            // The child dialog works on the new instance through the same scope as this dialog.
            DlgBoundaryConditionAddOrEdit dialog = new DlgBoundaryConditionAddOrEdit(scope, bc);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The condition joins the collection only after OK. A cancelled dialog leaves the
                // list as it was.
                _domainObjectOV.BusinessObject.AddBoundaryCondition(bc);
                // The reset raises ListChanged, which turns Edit and Remove on once the list has
                // its first entry.
                boundaryConditionBindingSource.ResetBindings(true);

            }
        }

        /// <summary>
        /// The child dialog edits the selected condition in place, so its changes are already on
        /// the shared instance when it returns.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // A null current item, which happens on an empty list, does nothing. The button is
            // disabled in that case as well.
            if (boundaryConditionBindingSource.Current != null)
            {
                BoundaryCondition bc = boundaryConditionBindingSource.Current as BoundaryCondition;
                DlgBoundaryConditionAddOrEdit dialog = new DlgBoundaryConditionAddOrEdit(scope, bc);
                // Puts the child dialog into edit mode for an existing condition.
                dialog.Editing = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Redraws the edited row with the new values.
                    boundaryConditionBindingSource.ResetCurrentItem();
                    // Re-sorts the grid because the edit may change the values it is ordered by.
                    ReSort(boundaryConditionKryptonDataGridView);
                }
                else
                {
                    // if ok was not pressed we must refresh the associated business object
                    scope.Refresh(bc);
                    // Refreshing from the scope discards changes the cancelled dialog made to the
                    // shared instance. ResetCurrentItem then redraws the row.
                    boundaryConditionBindingSource.ResetCurrentItem();
                }
            }
        }

        /// <summary>
        /// Removes the condition from the domain's collection only. It is persisted when the domain
        /// is saved.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Acts only when a row is selected. The removal is not saved here, because persistence
            // happens when the domain is saved.
            if (boundaryConditionBindingSource.Current != null)
            {
                BoundaryCondition bc = boundaryConditionBindingSource.Current as BoundaryCondition;
                _domainObjectOV.BusinessObject.BoundaryConditions.Remove(bc);
                // Rebinds so the grid and the Edit and Remove state follow the shorter list.
                boundaryConditionBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// The storage folder is editable only when project clean-up is ticked.
        /// </summary>
        private void cleanUpkryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Also called by hand from Load, so these controls match the bound CleanUpLocalProject
            // value when the dialog opens.
            storageTextBox.Enabled = cleanUpkryptonCheckBox.Checked;
            kryptonButton9.Enabled = cleanUpkryptonCheckBox.Checked;
            kryptonLabel14.Enabled = cleanUpkryptonCheckBox.Checked;
        }

        #region Dispose

        /// <summary>
        /// Releases the components container that holds the binding sources, then lets the base
        /// form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, binds the textboxes and checkboxes to properties of
        /// modelDomainBindingSource, and wires the Click, CheckedChanged and Load handlers. The
        /// CurrentChanged and ListChanged handlers are attached later in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgModelDomainLocalAddOrEdit));
            this.kryptonHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.cleanUpkryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.modelDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxProject = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.studioProjectsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxModelType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.modelDomain_ModelTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.showOnMapKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.modelDomainKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.modelDomainBindingSourceParent = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonCheckBoxParentDomain = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.storageTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel14 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton9 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton4 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.gridFileTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.modelDomainNameTextBox = new System.Windows.Forms.TextBox();
            this.workingDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabelProjectOrDirectory = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton3 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup6 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.cronExpressionTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.forecastHoursTextBox = new System.Windows.Forms.TextBox();
            this.enableSchedulingKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.hindcastHoursTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.spinUpHoursTextBox = new System.Windows.Forms.TextBox();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.folderBrowserDialogWorkingDir = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialogGridFile = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialogStorageDir = new System.Windows.Forms.FolderBrowserDialog();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.boundaryConditionKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.boundaryConditionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnEdit = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).BeginInit();
            this.kryptonHeaderGroup5.Panel.SuspendLayout();
            this.kryptonHeaderGroup5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.studioProjectsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxModelType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomain_ModelTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSourceParent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).BeginInit();
            this.kryptonHeaderGroup6.Panel.SuspendLayout();
            this.kryptonHeaderGroup6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.panel1.Controls.Add(this.kryptonHeaderGroup6);
            this.panel1.Controls.Add(this.kryptonHeaderGroup5);
            // 
            // kryptonHeaderGroup5
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5, "kryptonHeaderGroup5");
            this.kryptonHeaderGroup5.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup5.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup5.Name = "kryptonHeaderGroup5";
            // 
            // kryptonHeaderGroup5.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup5.Panel, "kryptonHeaderGroup5.Panel");
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.cleanUpkryptonCheckBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonComboBoxProject);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonComboBoxModelType);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.showOnMapKryptonCheckBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.modelDomainKryptonComboBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonCheckBoxParentDomain);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.storageTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel14);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton9);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton4);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.gridFileTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.modelDomainNameTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.workingDirectoryTextBox);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonLabelProjectOrDirectory);
            this.kryptonHeaderGroup5.Panel.Controls.Add(this.kryptonButton3);
            this.kryptonHeaderGroup5.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup5.ValuesPrimary.Heading");
            this.kryptonHeaderGroup5.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup5.ValuesPrimary.Image")));
            // 
            // cleanUpkryptonCheckBox
            // 
            resources.ApplyResources(this.cleanUpkryptonCheckBox, "cleanUpkryptonCheckBox");
            this.cleanUpkryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.modelDomainBindingSource, "CleanUpLocalProject", true));
            this.cleanUpkryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cleanUpkryptonCheckBox.Name = "cleanUpkryptonCheckBox";
            this.cleanUpkryptonCheckBox.Values.Text = resources.GetString("cleanUpkryptonCheckBox.Values.Text");
            this.cleanUpkryptonCheckBox.CheckedChanged += new System.EventHandler(this.cleanUpkryptonCheckBox_CheckedChanged);
            // 
            // modelDomainBindingSource
            // 
            this.modelDomainBindingSource.DataSource = typeof(MOHID.Operational.Domain.ModelDomain);
            // 
            // kryptonComboBoxProject
            // 
            this.kryptonComboBoxProject.DataSource = this.studioProjectsBindingSource;
            this.kryptonComboBoxProject.DisplayMember = "Name";
            this.kryptonComboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.kryptonComboBoxProject.DropDownWidth = 150;
            resources.ApplyResources(this.kryptonComboBoxProject, "kryptonComboBoxProject");
            this.kryptonComboBoxProject.Name = "kryptonComboBoxProject";
            this.kryptonComboBoxProject.ValueMember = "ID";
            // 
            // studioProjectsBindingSource
            // 
            this.studioProjectsBindingSource.DataSource = typeof(MOHID.Studio.Domain.Project);
            // 
            // kryptonComboBoxModelType
            // 
            this.kryptonComboBoxModelType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.modelDomainBindingSource, "ModelType", true));
            this.kryptonComboBoxModelType.DataSource = this.modelDomain_ModelTypesBindingSource;
            this.kryptonComboBoxModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.kryptonComboBoxModelType.DropDownWidth = 150;
            resources.ApplyResources(this.kryptonComboBoxModelType, "kryptonComboBoxModelType");
            this.kryptonComboBoxModelType.Name = "kryptonComboBoxModelType";
            // 
            // modelDomain_ModelTypesBindingSource
            // 
            this.modelDomain_ModelTypesBindingSource.DataSource = typeof(MOHID.Operational.Domain.ModelDomain.ModelTypes);
            // 
            // showOnMapKryptonCheckBox
            // 
            this.showOnMapKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.modelDomainBindingSource, "ShowOnMap", true));
            this.showOnMapKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.showOnMapKryptonCheckBox, "showOnMapKryptonCheckBox");
            this.showOnMapKryptonCheckBox.Name = "showOnMapKryptonCheckBox";
            this.showOnMapKryptonCheckBox.Values.Text = resources.GetString("showOnMapKryptonCheckBox.Values.Text");
            // 
            // modelDomainKryptonComboBox
            // 
            this.modelDomainKryptonComboBox.DataSource = this.modelDomainBindingSourceParent;
            this.modelDomainKryptonComboBox.DisplayMember = "Name";
            this.modelDomainKryptonComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modelDomainKryptonComboBox.DropDownWidth = 150;
            resources.ApplyResources(this.modelDomainKryptonComboBox, "modelDomainKryptonComboBox");
            this.modelDomainKryptonComboBox.Name = "modelDomainKryptonComboBox";
            this.modelDomainKryptonComboBox.ValueMember = "ID";
            // 
            // modelDomainBindingSourceParent
            // 
            this.modelDomainBindingSourceParent.DataSource = typeof(MOHID.Operational.Domain.ModelDomain);
            // 
            // kryptonCheckBoxParentDomain
            // 
            this.kryptonCheckBoxParentDomain.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxParentDomain, "kryptonCheckBoxParentDomain");
            this.kryptonCheckBoxParentDomain.Name = "kryptonCheckBoxParentDomain";
            this.kryptonCheckBoxParentDomain.Values.Text = resources.GetString("kryptonCheckBoxParentDomain.Values.Text");
            this.kryptonCheckBoxParentDomain.CheckedChanged += new System.EventHandler(this.kryptonCheckBoxParentDomain_CheckedChanged);
            // 
            // storageTextBox
            // 
            resources.ApplyResources(this.storageTextBox, "storageTextBox");
            this.storageTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "StorageDirectory", true));
            this.storageTextBox.Name = "storageTextBox";
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(this.kryptonLabel14, "kryptonLabel14");
            this.kryptonLabel14.Name = "kryptonLabel14";
            this.kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // kryptonButton9
            // 
            resources.ApplyResources(this.kryptonButton9, "kryptonButton9");
            this.kryptonButton9.Name = "kryptonButton9";
            this.kryptonButton9.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButton9.Values.Text = resources.GetString("kryptonButton9.Values.Text");
            this.kryptonButton9.Click += new System.EventHandler(this.kryptonButton9_Click);
            // 
            // kryptonButton4
            // 
            resources.ApplyResources(this.kryptonButton4, "kryptonButton4");
            this.kryptonButton4.Name = "kryptonButton4";
            this.kryptonButton4.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButton4.Values.Text = resources.GetString("kryptonButton4.Values.Text");
            this.kryptonButton4.Click += new System.EventHandler(this.kryptonButton4_Click);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // gridFileTextBox
            // 
            resources.ApplyResources(this.gridFileTextBox, "gridFileTextBox");
            this.gridFileTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "GridFile", true));
            this.gridFileTextBox.Name = "gridFileTextBox";
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // modelDomainNameTextBox
            // 
            this.modelDomainNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "Name", true));
            resources.ApplyResources(this.modelDomainNameTextBox, "modelDomainNameTextBox");
            this.modelDomainNameTextBox.Name = "modelDomainNameTextBox";
            // 
            // workingDirectoryTextBox
            // 
            resources.ApplyResources(this.workingDirectoryTextBox, "workingDirectoryTextBox");
            this.workingDirectoryTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "WorkingDirectory", true));
            this.workingDirectoryTextBox.Name = "workingDirectoryTextBox";
            // 
            // kryptonLabelProjectOrDirectory
            // 
            resources.ApplyResources(this.kryptonLabelProjectOrDirectory, "kryptonLabelProjectOrDirectory");
            this.kryptonLabelProjectOrDirectory.Name = "kryptonLabelProjectOrDirectory";
            this.kryptonLabelProjectOrDirectory.Values.Text = resources.GetString("kryptonLabelProjectOrDirectory.Values.Text");
            // 
            // kryptonButton3
            // 
            resources.ApplyResources(this.kryptonButton3, "kryptonButton3");
            this.kryptonButton3.Name = "kryptonButton3";
            this.kryptonButton3.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButton3.Values.Text = resources.GetString("kryptonButton3.Values.Text");
            this.kryptonButton3.Click += new System.EventHandler(this.kryptonButton3_Click);
            // 
            // kryptonHeaderGroup6
            // 
            this.kryptonHeaderGroup6.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup6.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup6, "kryptonHeaderGroup6");
            this.kryptonHeaderGroup6.Name = "kryptonHeaderGroup6";
            // 
            // kryptonHeaderGroup6.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup6.Panel, "kryptonHeaderGroup6.Panel");
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel13);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.cronExpressionTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.forecastHoursTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.enableSchedulingKryptonCheckBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.hindcastHoursTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.spinUpHoursTextBox);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup6.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup6.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup6.ValuesPrimary.Heading");
            this.kryptonHeaderGroup6.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup6.ValuesPrimary.Image")));
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(this.kryptonLabel13, "kryptonLabel13");
            this.kryptonLabel13.Name = "kryptonLabel13";
            this.kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // cronExpressionTextBox
            // 
            this.cronExpressionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "CronExpression", true));
            resources.ApplyResources(this.cronExpressionTextBox, "cronExpressionTextBox");
            this.cronExpressionTextBox.Name = "cronExpressionTextBox";
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // forecastHoursTextBox
            // 
            this.forecastHoursTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "ForecastHours", true));
            resources.ApplyResources(this.forecastHoursTextBox, "forecastHoursTextBox");
            this.forecastHoursTextBox.Name = "forecastHoursTextBox";
            // 
            // enableSchedulingKryptonCheckBox
            // 
            this.enableSchedulingKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.modelDomainBindingSource, "EnableScheduling", true));
            this.enableSchedulingKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.enableSchedulingKryptonCheckBox, "enableSchedulingKryptonCheckBox");
            this.enableSchedulingKryptonCheckBox.Name = "enableSchedulingKryptonCheckBox";
            this.enableSchedulingKryptonCheckBox.Values.Text = resources.GetString("enableSchedulingKryptonCheckBox.Values.Text");
            this.enableSchedulingKryptonCheckBox.CheckedChanged += new System.EventHandler(this.enableSchedulingKryptonCheckBox_CheckedChanged);
            // 
            // hindcastHoursTextBox
            // 
            this.hindcastHoursTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "HindcastHours", true));
            resources.ApplyResources(this.hindcastHoursTextBox, "hindcastHoursTextBox");
            this.hindcastHoursTextBox.Name = "hindcastHoursTextBox";
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // spinUpHoursTextBox
            // 
            this.spinUpHoursTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.modelDomainBindingSource, "SpinUpHours", true));
            resources.ApplyResources(this.spinUpHoursTextBox, "spinUpHoursTextBox");
            this.spinUpHoursTextBox.Name = "spinUpHoursTextBox";
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // folderBrowserDialogWorkingDir
            // 
            resources.ApplyResources(this.folderBrowserDialogWorkingDir, "folderBrowserDialogWorkingDir");
            // 
            // openFileDialogGridFile
            // 
            resources.ApplyResources(this.openFileDialogGridFile, "openFileDialogGridFile");
            this.openFileDialogGridFile.RestoreDirectory = true;
            // 
            // folderBrowserDialogStorageDir
            // 
            resources.ApplyResources(this.folderBrowserDialogStorageDir, "folderBrowserDialogStorageDir");
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonSplitContainer1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisiblePrimary = false;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.boundaryConditionKryptonDataGridView);
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // boundaryConditionKryptonDataGridView
            // 
            this.boundaryConditionKryptonDataGridView.AllowUserToAddRows = false;
            this.boundaryConditionKryptonDataGridView.AllowUserToDeleteRows = false;
            this.boundaryConditionKryptonDataGridView.AllowUserToResizeRows = false;
            this.boundaryConditionKryptonDataGridView.AutoGenerateColumns = false;
            this.boundaryConditionKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn5,
            this.Parameter,
            this.dataGridViewTextBoxColumn3});
            this.boundaryConditionKryptonDataGridView.DataSource = this.boundaryConditionBindingSource;
            resources.ApplyResources(this.boundaryConditionKryptonDataGridView, "boundaryConditionKryptonDataGridView");
            this.boundaryConditionKryptonDataGridView.Name = "boundaryConditionKryptonDataGridView";
            this.boundaryConditionKryptonDataGridView.ReadOnly = true;
            this.boundaryConditionKryptonDataGridView.RowHeadersVisible = false;
            this.boundaryConditionKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.boundaryConditionKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "BcType";
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // Parameter
            // 
            this.Parameter.DataPropertyName = "ParameterName";
            resources.ApplyResources(this.Parameter, "Parameter");
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "TargetFile";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // boundaryConditionBindingSource
            // 
            this.boundaryConditionBindingSource.DataSource = typeof(MOHID.Operational.Domain.BoundaryCondition);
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnAdd);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnRemove);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.btnEdit);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Add;
            this.btnAdd.Values.Text = resources.GetString("btnAdd.Values.Text");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Delete;
            this.btnRemove.Values.Text = resources.GetString("btnRemove.Values.Text");
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Edit;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // DlgModelDomainLocalAddOrEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "DlgModelDomainLocalAddOrEdit";
            this.Load += new System.EventHandler(this.DlgModelDomainLocalAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5.Panel)).EndInit();
            this.kryptonHeaderGroup5.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup5.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup5)).EndInit();
            this.kryptonHeaderGroup5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.studioProjectsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxModelType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomain_ModelTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSourceParent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6.Panel)).EndInit();
            this.kryptonHeaderGroup6.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup6.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup6)).EndInit();
            this.kryptonHeaderGroup6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
        #region Components
        public ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        public ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        public ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        protected ComponentFactory.Krypton.Toolkit.KryptonButton btnAdd;
        protected ComponentFactory.Krypton.Toolkit.KryptonButton btnRemove;
        protected ComponentFactory.Krypton.Toolkit.KryptonButton btnEdit;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView boundaryConditionKryptonDataGridView;
        /// <summary>
        /// Set to the domain's BoundaryConditions in Load. The read-only grid shows BcType,
        /// ParameterName and TargetFile from it.
        /// </summary>
        private System.Windows.Forms.BindingSource boundaryConditionBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        #endregion Components

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup5;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox modelDomainKryptonComboBox;
        /// <summary>
        /// Holds the candidate parent domains, which are the local domains minus the one being
        /// edited. btnOK_Click reads its Current item.
        /// </summary>
        private System.Windows.Forms.BindingSource modelDomainBindingSourceParent;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBoxParentDomain;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox enableSchedulingKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private System.Windows.Forms.TextBox cronExpressionTextBox;
        /// <summary>
        /// Holds the single domain being edited. All the field bindings on the form point at it.
        /// </summary>
        private System.Windows.Forms.BindingSource modelDomainBindingSource;
        /// <summary>
        /// Browse button for GridFile. The type handler hides it for every model type.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        /// <summary>
        /// Bound to GridFile until CheckAndAssociateUserOptions clears its binding before writing a
        /// derived grid path.
        /// </summary>
        private System.Windows.Forms.TextBox gridFileTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox showOnMapKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private System.Windows.Forms.TextBox modelDomainNameTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel14;
        /// <summary>
        /// Browse button for StorageDirectory. It is enabled only while the clean-up checkbox is
        /// ticked.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton9;
        private System.Windows.Forms.TextBox storageTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel13;
        private System.Windows.Forms.TextBox forecastHoursTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private System.Windows.Forms.TextBox spinUpHoursTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private System.Windows.Forms.TextBox hindcastHoursTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxModelType;
        /// <summary>
        /// Lists every ModelTypes value. Its CurrentChanged decides which layout the form shows.
        /// </summary>
        private System.Windows.Forms.BindingSource modelDomain_ModelTypesBindingSource;

        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxProject;
        /// <summary>
        /// Holds the projects filtered by model type. Its current item feeds currentProject.
        /// </summary>
        private System.Windows.Forms.BindingSource studioProjectsBindingSource;
        private System.Windows.Forms.TextBox workingDirectoryTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelProjectOrDirectory;
        /// <summary>
        /// Browse button for WorkingDirectory. It is shown only for types that are not
        /// project-based.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogWorkingDir;
        private System.Windows.Forms.OpenFileDialog openFileDialogGridFile;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogStorageDir;
        /// <summary>
        /// Bound to CleanUpLocalProject. It is shown only for MohidLand and MohidWater and controls
        /// whether the storage folder can be edited.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cleanUpkryptonCheckBox;
    }
}
