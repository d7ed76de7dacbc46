/*
 * Edits one ImportFileFromDrive watcher entry in a dialog that works in one of two modes, time
 * series or HDF, fixed by a constructor flag. The constructor wraps the entry in a
 * GenericObjectView with a mode-specific validator. On Load, the dialog hides the controls the
 * mode does not use, loads model domains (HDF only), wires the radio-button handlers and sets the
 * radio buttons from the entry's flags, then binds the entry to the form. On OK, the radio states
 * that have no data binding are copied back to the entry before validating and saving; on an error
 * the dialog stays open. FormClosing removes the handlers that Load added.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MOHID.Operational.UI
{
    public partial class DlgImportFileFromDriveDetails : GenericDetailForm
    {
        /// <summary>
        /// Holds the edited entry; BusinessObject is the instance that the binding source, the
        /// browse handlers and OK all read and write, and ValidateAndSaveObject is called on it.
        /// </summary>
        private GenericObjectView<ImportFileFromDrive> domainObjectOV;

        /// <summary>
        /// Sibling entries, handed to the object view together with the edited entry.
        /// </summary>
        private IList<ImportFileFromDrive> importFiles;

        /// <summary>
        /// Starts as an empty list, and only the HDF branch of Load refills it from the DAL, so the
        /// time-series path never holds null here.
        /// </summary>
        IList<ModelDomain> modelDomains = new List<ModelDomain>();

        /// <summary>
        /// Only the constructor sets this, and only to true; Load, OK and FormClosing each branch
        /// on it, so it must not change after construction.
        /// </summary>
        public bool isTheFileTypeTimeSeries;

        #region Construtor/LifeCycle/Dispose

        public DlgImportFileFromDriveDetails(ISessionScope scope, ImportFileFromDrive domainObject, bool isTheFileTypeTimeSeries, IList<ImportFileFromDrive> importFiles)
        {
            // Must run first so the designer controls and binding sources exist before Load or any
            // handler touches them.
            InitializeComponent();
            this.scope = scope;
            this.importFiles = importFiles;
           
            if (isTheFileTypeTimeSeries)
            {
                // Time-series mode uses the TS validator; the else branch uses the HDF one, and
                // this flag keeps its default false.
                this.domainObjectOV = new GenericObjectView<ImportFileFromDrive>(scope, domainObject, importFiles, ObjectValidator.ValidateFileWatcherTS);
                this.isTheFileTypeTimeSeries = true;
            }
            else
            {
                this.domainObjectOV = new GenericObjectView<ImportFileFromDrive>(scope, domainObject, importFiles, ObjectValidator.ValidateFileWatcherHDF);
            }


        }

        /// <summary>
        /// The handlers are attached before the saved flags set Checked, so setting a radio fires
        /// its handler and enables the storage-directory controls to match the loaded entry.
        /// </summary>
        private void DlgImportFileFromDriveProperties_Load(object sender, EventArgs e)
        {
            // Default start folder for both browse buttons; each browse handler replaces it with
            // the entry's stored path when that folder exists.
            this.folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (isTheFileTypeTimeSeries)
            {
                base.HeaderText = Properties.Resources.DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_Time_Series_Watcher_File;
                this.kryptonLabelHDF1.Visible = false;
                this.kryptonLabelHDF3.Visible = false;
                this.spinUpHoursKryptonNumericUpDown.Visible = false;
                this.modelDomainKryptonComboBox.Visible = false;
                this.copyFileToStoreDirectoryKryptonRadioButton.Visible = false;

                this.moveFileToStoreDirectoryKryptonRadioButton.CheckedChanged += new System.EventHandler(this.moveFileToStorageDirectory_CheckedChanged);

                //SET WATCHER FILE REACTION
                if (domainObjectOV.BusinessObject.DeleteFileAfterImport)
                {
                    deleteFileAfterImportKryptonRadioButton.Checked = true;
                }
                else
                {
                    if (domainObjectOV.BusinessObject.MoveFileToStoreDirectory)
                    {
                        moveFileToStoreDirectoryKryptonRadioButton.Checked = true;
                    }
                }
            }
            else
            {
                base.HeaderText = Properties.Resources.DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_HDF_Watcher_File;
                this.extractTimeSeriesKryptonCheckBox.Visible = true;
                this.deleteFileAfterImportKryptonRadioButton.Visible = false;
                this.copyFileToStoreDirectoryKryptonRadioButton.Visible = true;

                // The DAL uses this dialog's session scope, so the loaded domains belong to the
                // same session as the edited entry.
                IOperationalDAL dal = new OperationalDAL(this.scope);
                this.modelDomains = dal.ModelDomain.GetAll();

                //PRESENTACION VALUES
                this.filterByTimeKryptonNumericUpDown.Value = Convert.ToDecimal(domainObjectOV.BusinessObject.FilterByCreationDate);
                this.spinUpHoursKryptonNumericUpDown.Value = Convert.ToDecimal(domainObjectOV.BusinessObject.SpinUpHours);
                // This replaces the designer's modelDomainBindingSource as the list, while
                // SelectedItem stays bound to the entry's ModelDomain.
                this.modelDomainKryptonComboBox.DataSource = modelDomains;

                this.moveFileToStoreDirectoryKryptonRadioButton.CheckedChanged += new System.EventHandler(this.moveFileToStorageDirectory_CheckedChanged);
                this.copyFileToStoreDirectoryKryptonRadioButton.CheckedChanged += new System.EventHandler(this.copyFileToStorageDirectory_CheckedChanged);

                //SET WATCHER FILE REACTION
                if (domainObjectOV.BusinessObject.CopyFileToStoreDirectory)
                {
                    copyFileToStoreDirectoryKryptonRadioButton.Checked = true;
                }
                else
                {
                    if(domainObjectOV.BusinessObject.MoveFileToStoreDirectory)
                    {
                        moveFileToStoreDirectoryKryptonRadioButton.Checked = true;
                    }
                }

                // With no domain chosen, placeholder text is shown instead of an item.
                if (domainObjectOV.BusinessObject.ModelDomain == null)
                    this.modelDomainKryptonComboBox.Text = Properties.Resources.DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load__Select____;
            }

            // The real entry replaces the designer's type-only DataSource here, after the manual
            // control values above have been set.
            this.importFileFromDriveBindingSource.DataSource = domainObjectOV.BusinessObject;
            scope.Reconnect(domainObjectOV.BusinessObject);
        }

        /// <summary>
        /// Fires on both check and uncheck. For example, moving from Copy to another radio raises
        /// this with Checked false, which disables the storage controls.
        /// </summary>
        private void copyFileToStorageDirectory_CheckedChanged(object sender, EventArgs e)
        {
            enableStorageDirectory(copyFileToStoreDirectoryKryptonRadioButton.Checked);
        }

        private void moveFileToStorageDirectory_CheckedChanged(object sender, EventArgs e)
        {
            enableStorageDirectory(moveFileToStoreDirectoryKryptonRadioButton.Checked);
        }

        /// <summary>
        /// Enables the storage controls if either the move or the copy radio is checked, and
        /// disables them otherwise.
        /// </summary>
        private void enableStorageDirectory()
        {
            if (moveFileToStoreDirectoryKryptonRadioButton.Checked || copyFileToStoreDirectoryKryptonRadioButton.Checked)
            {
                enableStorageDirectory(true);
            }
            else
            {
                enableStorageDirectory(false);
            }
        }

        /// <summary>
        /// The label, text box and browse button are always switched together, so the storage path
        /// can only be edited while move or copy is chosen.
        /// </summary>
        private void enableStorageDirectory(bool status)
        {
            kryptonLabelStorageDirectory.Enabled = status;
            storageDirectoryKryptonTextBox.Enabled = status;
            kryptonButtonBrowseFolderStorageDirectory.Enabled = status;
        }

        private void kryptonButtonBrowseDirectory_Click(object sender, EventArgs e)
        {
            // The null check comes first, so Directory.Exists is only called with a real path.
            if (domainObjectOV.BusinessObject.Directory != null && Directory.Exists(domainObjectOV.BusinessObject.Directory))
            {
                folderBrowserDialog1.SelectedPath = domainObjectOV.BusinessObject.Directory;
            }

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.Directory = folderBrowserDialog1.SelectedPath;
                // The path was written straight to the entry and not through the text box, so the
                // bindings must re-read the values (false means the schema is unchanged) for the
                // text box to show it.
                importFileFromDriveBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Same flow as the source-directory browse, but it reads and writes StorageDirectory and
        /// shares the same dialog instance.
        /// </summary>
        private void kryptonButtonBrowseFolderStorageDirectory_Click(object sender, EventArgs e)
        {
            if (domainObjectOV.BusinessObject.StorageDirectory != null && Directory.Exists(domainObjectOV.BusinessObject.StorageDirectory))
            {
                folderBrowserDialog1.SelectedPath = domainObjectOV.BusinessObject.StorageDirectory;
            }

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.StorageDirectory = folderBrowserDialog1.SelectedPath;
                importFileFromDriveBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Move and copy have no data bindings, so their state only reaches the entry here; delete
        /// is set as well, even though it is also bound.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {

            if (isTheFileTypeTimeSeries)
            {
                domainObjectOV.BusinessObject.DeleteFileAfterImport = this.deleteFileAfterImportKryptonRadioButton.Checked;
                domainObjectOV.BusinessObject.MoveFileToStoreDirectory = this.moveFileToStoreDirectoryKryptonRadioButton.Checked;
            }
            else
            {
                domainObjectOV.BusinessObject.CopyFileToStoreDirectory = this.copyFileToStoreDirectoryKryptonRadioButton.Checked;
                domainObjectOV.BusinessObject.MoveFileToStoreDirectory = this.moveFileToStoreDirectoryKryptonRadioButton.Checked;
            }

            // An empty string means the entry passed validation and was saved; any other text is
            // the message to show.
            string error = domainObjectOV.ValidateAndSaveObject();

            if (error != string.Empty)
            {
                MessageBox.Show(error, Properties.Resources.DlgImportFileFromDriveDetails_btnOK_Click_Invalid_File_Watcher, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Resetting DialogResult stops the form from closing, so the user can correct the
                // input; the base OK handler runs only on success.
                base.DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Mirrors the Load branches. Removing a newly created delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        private void DlgImportFileFromDriveDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isTheFileTypeTimeSeries)
            {
                this.moveFileToStoreDirectoryKryptonRadioButton.CheckedChanged -= new System.EventHandler(this.moveFileToStorageDirectory_CheckedChanged);
            }
            else
            {
                this.moveFileToStoreDirectoryKryptonRadioButton.CheckedChanged -= new System.EventHandler(this.moveFileToStorageDirectory_CheckedChanged);
                this.copyFileToStoreDirectoryKryptonRadioButton.CheckedChanged -= new System.EventHandler(this.copyFileToStorageDirectory_CheckedChanged);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding sources created with it, so they are disposed here
            // together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer binds only delete, the check boxes, the numeric values, the text boxes and
        /// the model domain to the entry; move and copy are set by hand in Load and OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportFileFromDriveDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.extractTimeSeriesKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.importFileFromDriveBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.copyFileToStoreDirectoryKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.moveFileToStoreDirectoryKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.deleteFileAfterImportKryptonRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButtonDoNothing = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabelHDF3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowseFolderStorageDirectory = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabelStorageDirectory = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelHDF2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelHDF1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelImportFile = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonBrowseDirectory = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.modelDomainKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.modelDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.filterByTimeKryptonNumericUpDown = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.spinUpHoursKryptonNumericUpDown = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.storageDirectoryKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.checkSubDirectoryKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.fileFilterKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.directoryKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importFileFromDriveBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.panel1, "panel1");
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
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.extractTimeSeriesKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.copyFileToStoreDirectoryKryptonRadioButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.moveFileToStoreDirectoryKryptonRadioButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.deleteFileAfterImportKryptonRadioButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRadioButtonDoNothing);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelHDF3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonBrowseFolderStorageDirectory);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelStorageDirectory);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelHDF2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelHDF1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelImportFile);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonBrowseDirectory);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.modelDomainKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.filterByTimeKryptonNumericUpDown);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.spinUpHoursKryptonNumericUpDown);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.storageDirectoryKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.checkSubDirectoryKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.fileFilterKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.directoryKryptonTextBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // extractTimeSeriesKryptonCheckBox
            // 
            this.extractTimeSeriesKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.importFileFromDriveBindingSource, "ExtractTimeSeries", true));
            this.extractTimeSeriesKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.extractTimeSeriesKryptonCheckBox, "extractTimeSeriesKryptonCheckBox");
            this.extractTimeSeriesKryptonCheckBox.Name = "extractTimeSeriesKryptonCheckBox";
            this.extractTimeSeriesKryptonCheckBox.Values.Text = resources.GetString("extractTimeSeriesKryptonCheckBox.Values.Text");
            // 
            // importFileFromDriveBindingSource
            // 
            this.importFileFromDriveBindingSource.DataSource = typeof(MOHID.Operational.Domain.ImportFileFromDrive);
            // 
            // copyFileToStoreDirectoryKryptonRadioButton
            // 
            resources.ApplyResources(this.copyFileToStoreDirectoryKryptonRadioButton, "copyFileToStoreDirectoryKryptonRadioButton");
            this.copyFileToStoreDirectoryKryptonRadioButton.Name = "copyFileToStoreDirectoryKryptonRadioButton";
            this.copyFileToStoreDirectoryKryptonRadioButton.Values.Text = resources.GetString("copyFileToStoreDirectoryKryptonRadioButton.Values.Text");
            // 
            // moveFileToStoreDirectoryKryptonRadioButton
            // 
            resources.ApplyResources(this.moveFileToStoreDirectoryKryptonRadioButton, "moveFileToStoreDirectoryKryptonRadioButton");
            this.moveFileToStoreDirectoryKryptonRadioButton.Name = "moveFileToStoreDirectoryKryptonRadioButton";
            this.moveFileToStoreDirectoryKryptonRadioButton.Values.Text = resources.GetString("moveFileToStoreDirectoryKryptonRadioButton.Values.Text");
            // 
            // deleteFileAfterImportKryptonRadioButton
            // 
            this.deleteFileAfterImportKryptonRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.importFileFromDriveBindingSource, "DeleteFileAfterImport", true));
            resources.ApplyResources(this.deleteFileAfterImportKryptonRadioButton, "deleteFileAfterImportKryptonRadioButton");
            this.deleteFileAfterImportKryptonRadioButton.Name = "deleteFileAfterImportKryptonRadioButton";
            this.deleteFileAfterImportKryptonRadioButton.Values.Text = resources.GetString("deleteFileAfterImportKryptonRadioButton.Values.Text");
            // 
            // kryptonRadioButtonDoNothing
            // 
            this.kryptonRadioButtonDoNothing.Checked = true;
            resources.ApplyResources(this.kryptonRadioButtonDoNothing, "kryptonRadioButtonDoNothing");
            this.kryptonRadioButtonDoNothing.Name = "kryptonRadioButtonDoNothing";
            this.kryptonRadioButtonDoNothing.Values.Text = resources.GetString("kryptonRadioButtonDoNothing.Values.Text");
            // 
            // kryptonLabelHDF3
            // 
            resources.ApplyResources(this.kryptonLabelHDF3, "kryptonLabelHDF3");
            this.kryptonLabelHDF3.Name = "kryptonLabelHDF3";
            this.kryptonLabelHDF3.Values.Text = resources.GetString("kryptonLabelHDF3.Values.Text");
            // 
            // kryptonButtonBrowseFolderStorageDirectory
            // 
            resources.ApplyResources(this.kryptonButtonBrowseFolderStorageDirectory, "kryptonButtonBrowseFolderStorageDirectory");
            this.kryptonButtonBrowseFolderStorageDirectory.Name = "kryptonButtonBrowseFolderStorageDirectory";
            this.kryptonButtonBrowseFolderStorageDirectory.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowseFolderStorageDirectory.Values.Text = resources.GetString("kryptonButtonBrowseFolderStorageDirectory.Values.Text");
            this.kryptonButtonBrowseFolderStorageDirectory.Click += new System.EventHandler(this.kryptonButtonBrowseFolderStorageDirectory_Click);
            // 
            // kryptonLabelStorageDirectory
            // 
            resources.ApplyResources(this.kryptonLabelStorageDirectory, "kryptonLabelStorageDirectory");
            this.kryptonLabelStorageDirectory.Name = "kryptonLabelStorageDirectory";
            this.kryptonLabelStorageDirectory.Values.Text = resources.GetString("kryptonLabelStorageDirectory.Values.Text");
            // 
            // kryptonLabelHDF2
            // 
            resources.ApplyResources(this.kryptonLabelHDF2, "kryptonLabelHDF2");
            this.kryptonLabelHDF2.Name = "kryptonLabelHDF2";
            this.kryptonLabelHDF2.Values.Text = resources.GetString("kryptonLabelHDF2.Values.Text");
            // 
            // kryptonLabelHDF1
            // 
            resources.ApplyResources(this.kryptonLabelHDF1, "kryptonLabelHDF1");
            this.kryptonLabelHDF1.Name = "kryptonLabelHDF1";
            this.kryptonLabelHDF1.Values.Text = resources.GetString("kryptonLabelHDF1.Values.Text");
            // 
            // kryptonLabelImportFile
            // 
            resources.ApplyResources(this.kryptonLabelImportFile, "kryptonLabelImportFile");
            this.kryptonLabelImportFile.Name = "kryptonLabelImportFile";
            this.kryptonLabelImportFile.Values.Text = resources.GetString("kryptonLabelImportFile.Values.Text");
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
            // kryptonButtonBrowseDirectory
            // 
            resources.ApplyResources(this.kryptonButtonBrowseDirectory, "kryptonButtonBrowseDirectory");
            this.kryptonButtonBrowseDirectory.Name = "kryptonButtonBrowseDirectory";
            this.kryptonButtonBrowseDirectory.Values.Image = global::MOHID.Operational.UI.Properties.Resources.Folder;
            this.kryptonButtonBrowseDirectory.Values.Text = resources.GetString("kryptonButtonBrowseDirectory.Values.Text");
            this.kryptonButtonBrowseDirectory.Click += new System.EventHandler(this.kryptonButtonBrowseDirectory_Click);
            // 
            // modelDomainKryptonComboBox
            // 
            this.modelDomainKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.importFileFromDriveBindingSource, "ModelDomain", true));
            this.modelDomainKryptonComboBox.DataSource = this.modelDomainBindingSource;
            this.modelDomainKryptonComboBox.DisplayMember = "Name";
            this.modelDomainKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.modelDomainKryptonComboBox, "modelDomainKryptonComboBox");
            this.modelDomainKryptonComboBox.Name = "modelDomainKryptonComboBox";
            this.modelDomainKryptonComboBox.ValueMember = "BoundaryConditions";
            // 
            // modelDomainBindingSource
            // 
            this.modelDomainBindingSource.DataSource = typeof(MOHID.Operational.Domain.ModelDomain);
            // 
            // filterByTimeKryptonNumericUpDown
            // 
            this.filterByTimeKryptonNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.importFileFromDriveBindingSource, "FilterByCreationDate", true));
            resources.ApplyResources(this.filterByTimeKryptonNumericUpDown, "filterByTimeKryptonNumericUpDown");
            this.filterByTimeKryptonNumericUpDown.Maximum = new decimal(new int[] {
            2400,
            0,
            0,
            0});
            this.filterByTimeKryptonNumericUpDown.Name = "filterByTimeKryptonNumericUpDown";
            // 
            // spinUpHoursKryptonNumericUpDown
            // 
            this.spinUpHoursKryptonNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.importFileFromDriveBindingSource, "SpinUpHours", true));
            resources.ApplyResources(this.spinUpHoursKryptonNumericUpDown, "spinUpHoursKryptonNumericUpDown");
            this.spinUpHoursKryptonNumericUpDown.Name = "spinUpHoursKryptonNumericUpDown";
            // 
            // storageDirectoryKryptonTextBox
            // 
            this.storageDirectoryKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.importFileFromDriveBindingSource, "StorageDirectory", true));
            resources.ApplyResources(this.storageDirectoryKryptonTextBox, "storageDirectoryKryptonTextBox");
            this.storageDirectoryKryptonTextBox.Name = "storageDirectoryKryptonTextBox";
            // 
            // checkSubDirectoryKryptonCheckBox
            // 
            this.checkSubDirectoryKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.importFileFromDriveBindingSource, "CheckSubDirectory", true));
            this.checkSubDirectoryKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.checkSubDirectoryKryptonCheckBox, "checkSubDirectoryKryptonCheckBox");
            this.checkSubDirectoryKryptonCheckBox.Name = "checkSubDirectoryKryptonCheckBox";
            this.checkSubDirectoryKryptonCheckBox.Values.Text = resources.GetString("checkSubDirectoryKryptonCheckBox.Values.Text");
            // 
            // fileFilterKryptonTextBox
            // 
            this.fileFilterKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.importFileFromDriveBindingSource, "FileFilter", true));
            resources.ApplyResources(this.fileFilterKryptonTextBox, "fileFilterKryptonTextBox");
            this.fileFilterKryptonTextBox.Name = "fileFilterKryptonTextBox";
            // 
            // directoryKryptonTextBox
            // 
            this.directoryKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.importFileFromDriveBindingSource, "Directory", true));
            resources.ApplyResources(this.directoryKryptonTextBox, "directoryKryptonTextBox");
            this.directoryKryptonTextBox.Name = "directoryKryptonTextBox";
            // 
            // folderBrowserDialog1
            // 
            resources.ApplyResources(this.folderBrowserDialog1, "folderBrowserDialog1");
            // 
            // DlgImportFileFromDriveDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgImportFileFromDriveDetails";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgImportFileFromDriveDetails_FormClosing);
            this.Load += new System.EventHandler(this.DlgImportFileFromDriveProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.importFileFromDriveBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelDomainBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Container passed to both BindingSource constructors, so they are disposed through
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox storageDirectoryKryptonTextBox;
        private BindingSource importFileFromDriveBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox checkSubDirectoryKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox fileFilterKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox directoryKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox modelDomainKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown filterByTimeKryptonNumericUpDown;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown spinUpHoursKryptonNumericUpDown;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowseDirectory;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelHDF2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelHDF1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelImportFile;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonBrowseFolderStorageDirectory;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelStorageDirectory;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelHDF3;
        /// <summary>
        /// The designer checks this by default, so it stays selected when the entry has none of the
        /// delete, move or copy flags set.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonDoNothing;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton copyFileToStoreDirectoryKryptonRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton moveFileToStoreDirectoryKryptonRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton deleteFileAfterImportKryptonRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox extractTimeSeriesKryptonCheckBox;
        private BindingSource modelDomainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
    }
}
