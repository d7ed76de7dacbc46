/*
 * Adds or edits a Project in a dialog whose controls are bound to it through projectBindingSource,
 * with the model combobox fed by a second binding source over the stored numerical models. The
 * constructor wraps the project in a GenericObjectView together with every stored project and the
 * project validator. Load fills the model list, picks a default model, applies the rules for child
 * projects and then binds the project. The browse buttons write chosen paths straight onto the
 * object and re-read the binding. OK validates, prepares the root directory, saves through the
 * session scope and only then calls the base handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using ComponentFactory.Krypton.Toolkit;
using CalviNor.Utils;
using CalviNor.Generic.UI.Controls;
using MOHID.Studio.Domain;
using MOHID.Studio.Business;
using MOHID.Studio.UI.Properties;
using System.IO;
using MOHID.Studio.Configuration;
using CalviNor.Models.Base;
using PT.FrameworkIntegration.DAL;
using MOHID.Studio.DAL;

namespace MOHID.Studio.UI
{
    public partial class DlgProjectAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// Wraps the edited project with all stored projects and ObjectValidator.ValidateProject.
        /// Its BusinessObject is the instance every handler reads and changes, and ValidateObject
        /// reports problems as one string, empty when valid.
        /// </summary>
        private GenericObjectView<Project> domainObjectOV;
        private KryptonPanel kryptonPanel2;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonLabel kryptonLabel3;
        private KryptonComboBox numericalModelKryptonComboBox;
        private BindingSource numericalModelBindingSource;
        private KryptonLabel kryptonLabel5;
        private KryptonButton kryptonButtonBrowseRootDirectory;
        private KryptonLabel kryptonLabel4;
        private FolderBrowserDialog folderBrowserDialog1;
        private KryptonButton kryptonButtonBrowseDTM;
        private KryptonLabel kryptonLabel6;
        private OpenFileDialog openFileDialog1;
        private BindingSource projectBindingSource;
        private KryptonLabel kryptonLabel7;
        private KryptonComboBox projectKryptonComboBox;
        private KryptonLabel kryptonLabel1;
        private KryptonTextBox executableKryptonTextBox;
        private KryptonTextBox nameKryptonTextBox;
        private KryptonTextBox dTMFileKryptonTextBox;
        private KryptonTextBox rootDirectoryKryptonTextBox;
        private KryptonButton kryptonButtonBrowseExec;
        private KryptonCheckBox kryptonCheckBox1;
        private KryptonLabel kryptonLabel2;

        /// <summary>
        /// InitializeComponent must run first, because the steps below switch controls off. The
        /// list of all projects is read once here through a new StudioDAL over the same scope.
        /// </summary>
        public DlgProjectAddOrEdit(ISessionScope scope, MOHID.Studio.Domain.Project p)
        {
            this.InitializeComponent();
            base.DomainObject = p;
            this.scope = scope;
            IStudioDAL studioDAL = new StudioDAL(scope);

            // A model whose name contains ALWAYS, in any letter case, gets no DTM file input.
            // NumericalModelName is read only when Model is set.
            if (p.Model != null && p.NumericalModelName.ToUpper().Contains("ALWAYS"))
            {
                this.kryptonButtonBrowseDTM.Enabled = false;
                this.dTMFileKryptonTextBox.Enabled = false;
            }

            // A nonzero ID marks a project that is already stored, and its root directory cannot
            // be changed here.
            if (p.ID != 0)
            {
                this.rootDirectoryKryptonTextBox.Enabled = false;
                this.kryptonButtonBrowseRootDirectory.Enabled = false;
            }

            domainObjectOV = new GenericObjectView<Project>(scope, (Project)DomainObject, studioDAL.Project.GetAll(), ObjectValidator.ValidateProject);
        }

        private void DlgProjectAddOrEdit_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, since this step loads models through the scope.
            if (!DesignMode)
            {
                IStudioDAL studioDAL = new StudioDAL(scope);
                IList<NumericalModel> source = studioDAL.NumericalModel.GetAll();
                numericalModelBindingSource.DataSource = source;
                // The handler is attached before the project is bound, so the positioning at the
                // end of this method reaches it and writes the model back onto the project.
                numericalModelBindingSource.CurrentChanged += new EventHandler(numericalModelBindingSource_CurrentChanged);

                if (domainObjectOV.BusinessObject.Model == null)
                {
                    // A project without a model defaults to the one named "mohid water", ignoring
                    // case. SingleOrDefault throws if two models share that name, and
                    // FirstOrDefault falls back to the first listed model, or null on an empty
                    // list.
                    domainObjectOV.BusinessObject.Model = source.Where(x => x.ModelName.ToLower() == "mohid water").SingleOrDefault();

                    if (domainObjectOV.BusinessObject.Model == null)
                        domainObjectOV.BusinessObject.Model = source.FirstOrDefault();
                }

                // A child project follows its parent: its root lies under the parent's folder, it
                // has no executable of its own, and it takes the parent's model.
                if (domainObjectOV.BusinessObject.FatherProject != null)
                {
                    rootDirectoryKryptonTextBox.Enabled = false;
                    kryptonButtonBrowseRootDirectory.Enabled = false;

                    if (domainObjectOV.BusinessObject.ID == 0)
                    {
                        // For a new child, the root is the parent's root joined with the current
                        // name. For example, parent root /data/Bay and name North give
                        // /data/Bay/North, and later name edits keep the two in step.
                        domainObjectOV.BusinessObject.RootDirectory = Path.Combine(domainObjectOV.BusinessObject.FatherProject.RootDirectory, this.nameKryptonTextBox.Text);
                        this.nameKryptonTextBox.TextChanged += new EventHandler(nameTextBox_TextChanged);
                    }

                    this.kryptonCheckBox1.Enabled = false;
                    this.executableKryptonTextBox.Enabled = false;
                    this.kryptonButtonBrowseExec.Enabled = false;

                    // Set before binding, so the locked combobox shows the parent's model.
                    domainObjectOV.BusinessObject.Model = domainObjectOV.BusinessObject.FatherProject.Model;
                    this.numericalModelKryptonComboBox.Enabled = false;
                }

                // Binding the project moves the model list (its SelectedItem binding finds no item on Mono), so
                // the list is then put back on the domain's own model, which CurrentChanged keeps.
                NumericalModel model = domainObjectOV.BusinessObject.Model;
                this.projectBindingSource.DataSource = domainObjectOV.BusinessObject;
                numericalModelBindingSource.Position = source.IndexOf(source.FirstOrDefault(m => m.ID == model.ID));

                // Called directly with null arguments so the executable controls match the
                // checkbox once the bound value has loaded.
                kryptonCheckBox1_CheckedChanged(null, null);
                this.TopMost = true;
            }
        }

        /// <summary>
        /// Hooked only for new child projects. On every name edit it rebuilds the root from the
        /// parent's root and the typed name, then writes the result into the root box, because the
        /// object was changed outside the binding.
        /// </summary>
        void nameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (domainObjectOV.BusinessObject.ID == 0)
            {
                domainObjectOV.BusinessObject.RootDirectory = Path.Combine(domainObjectOV.BusinessObject.FatherProject.RootDirectory, this.nameKryptonTextBox.Text);
                rootDirectoryKryptonTextBox.Text = domainObjectOV.BusinessObject.RootDirectory;
            }
        }

        /// <summary>
        /// Runs whenever the model list's position moves, including the positioning done on load.
        /// For any model it turns the DTM label, box and button back on, and it stores the chosen
        /// model on the bound project.
        /// </summary>
        void numericalModelBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            NumericalModel numericalModel = (numericalModelBindingSource.Current as NumericalModel);
            kryptonLabel6.Enabled = true;
            dTMFileKryptonTextBox.Enabled = true;
            kryptonButtonBrowseDTM.Enabled = true;

            ((Project)projectBindingSource.Current).Model = numericalModel;
        }

        /// <summary>
        /// The order is fixed: the name goes to the object, it is validated, the root directory is
        /// made ready, and only after saving does the base handler run. Setting DialogResult to
        /// None on any failure keeps the dialog open.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // Copies the typed name so validation sees it even if the binding has not yet pushed
            // the edit.
            if (domainObjectOV.BusinessObject.Name != this.nameKryptonTextBox.Text)
                domainObjectOV.BusinessObject.Name = this.nameKryptonTextBox.Text;

            string validationResult = domainObjectOV.ValidateObject();
            if (validationResult != string.Empty)
            {
                MessageBox.Show(validationResult, MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Invalid_Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
            }
            else
            {
                // A missing root is created only when its parent folder is writable. For example,
                // /data/Bay/North needs /data/Bay to be writable.
                if (!Directory.Exists(domainObjectOV.BusinessObject.RootDirectory))
                {
                    if (!FileHandler.IsDirectoryWritable(Path.GetDirectoryName(domainObjectOV.BusinessObject.RootDirectory)))
                    {
                        MessageBox.Show(MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Root_Directory_is_not_writable, MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Invalid_Domain,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                        return;
                    }

                    Directory.CreateDirectory(domainObjectOV.BusinessObject.RootDirectory);
                }

                // A new project also needs an empty, writable root. The directory was created just
                // above if it was absent, so the listing calls can find it.
                if (domainObjectOV.BusinessObject.ID == 0)
                {
                    if (Directory.GetFiles(domainObjectOV.BusinessObject.RootDirectory).Count() + Directory.GetDirectories(domainObjectOV.BusinessObject.RootDirectory).Count() > 0)
                    {
                        MessageBox.Show(MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Root_Directory_is_not_empty, MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Invalid_Domain,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                        return;
                    }

                    if (!FileHandler.IsDirectoryWritable(domainObjectOV.BusinessObject.RootDirectory))
                    {
                        MessageBox.Show(MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Root_Directory_is_not_writable, MOHID.Studio.UI.Properties.Resources.DlgProjectAddOrEdit_btnOK_Click_Invalid_Domain,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                // Saved only after every check passes, and before the base handler runs.
                scope.SaveOrUpdate(domainObjectOV.BusinessObject);
                base.btnOK_Click(sender, e);
            }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Picks the root directory with a folder browser that starts at My Computer.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.RootDirectory = folderBrowserDialog1.SelectedPath;
                // The object was changed outside the binding, so the bound box is refreshed (Mono's ResetCurrentItem
                // leaves it empty, and leaving the empty box then clears the root).
                this.rootDirectoryKryptonTextBox.DataBindings["Text"].ReadValue();
            }
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            // openFileDialog1 is shared with the executable browser, so its filter and title are
            // set again on each call.
            openFileDialog1.Filter = "Grid Data Files|*.dat|All Files|*.*";
            openFileDialog1.Title = "Select DTM File";

            // Starts in the project's root when that folder exists, and otherwise in the
            // configured projects folder. A null root fails Directory.Exists and also takes the
            // fallback.
            if (string.Empty != domainObjectOV.BusinessObject.RootDirectory && Directory.Exists(domainObjectOV.BusinessObject.RootDirectory))
                openFileDialog1.InitialDirectory = domainObjectOV.BusinessObject.RootDirectory;
            else
                openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.DTMFile = openFileDialog1.FileName;
                // ReadValue refreshes the bound box from the object after the direct write.
                this.dTMFileKryptonTextBox.DataBindings["Text"].ReadValue();
            }
        }

        private void kryptonButtonBrowseExec_Click(object sender, EventArgs e)
        {
            // Follows the same pattern as the DTM browser, with an executable filter. The chosen
            // path is written to the object and read back into its box.
            openFileDialog1.Filter = "Executable File|*.exe|All Files|*.*";
            openFileDialog1.Title = "Select Executable File";

            if (string.Empty != domainObjectOV.BusinessObject.RootDirectory && Directory.Exists(domainObjectOV.BusinessObject.RootDirectory))
                openFileDialog1.InitialDirectory = domainObjectOV.BusinessObject.RootDirectory;
            else
                openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.Executable = openFileDialog1.FileName;
                this.executableKryptonTextBox.DataBindings["Text"].ReadValue();
            }
        }

        /// <summary>
        /// The executable box and its button are usable only while the checkbox bound to
        /// UseSpecificExecutable is ticked.
        /// </summary>
        private void kryptonCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.executableKryptonTextBox.Enabled = kryptonCheckBox1.Checked;
            this.kryptonButtonBrowseExec.Enabled = kryptonCheckBox1.Checked;
        }
    }
}
