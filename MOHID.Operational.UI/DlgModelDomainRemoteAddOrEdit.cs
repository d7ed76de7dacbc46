using System;
using System.Windows.Forms;
using System.Resources;
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using MOHID.Operational.Domain;
using MOHID.Operational.Configuration;
using MOHID.Operational.DAL;
using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.UI
{
    public partial class DlgModelDomainRemoteAddOrEdit : GenericDetailForm
    {
        private GenericObjectView<ModelDomain> domainObjectOV; // the reference to the work object

        public DlgModelDomainRemoteAddOrEdit(ISessionScope scope, ModelDomain domain)
        {
            InitializeComponent();
            this.scope = scope;
            this.modelTypeComboBox.DataBindings["Text"].Parse += new ConvertEventHandler(modelTypeComboBox_TextParse);

            // All existing domains are loaded and passed to the object view together with the
            // validator.
            IOperationalDAL operationalDAL = new OperationalDAL(scope);

            // initialize the work object
            domainObjectOV = new GenericObjectView<ModelDomain>(scope,
                                                                domain,
                                                                operationalDAL.ModelDomain.GetAll(),
                                                                new GenericObjectView<ModelDomain>.ObjectValidatorDelegate(MOHID.Operational.Business.ObjectValidator.ValidateModelDomain));

        }

        private void DlgModelDomainRemoteAddOrEdit_Load(object sender, EventArgs e)
        {
            // set the data sources
            this.modelDomain_ModelTypesBindingSource.DataSource = Enum.GetValues(typeof(ModelDomain.ModelTypes));
            // The combo boxes list their enum values from these sources, and they are filled
            // before the domain is bound so its current values can be selected.
            this.fTPConnectionInfo_FTPConnectionTypesBindingSource.DataSource = Enum.GetValues(typeof(FTPConnectionInfo.FTPConnectionTypes));
            this.modelDomainBindingSource.DataSource = domainObjectOV.BusinessObject;
            // The FTP fields bind to the domain's own FTPConnectionInfo object. If that property
            // is null, those controls have no object to edit.
            this.fTPConnectionInfoBindingSource.DataSource = domainObjectOV.BusinessObject.FTPConnectionInfo;
        }

        #region UI events implementation


        private void kryptonButton9_Click(object sender, EventArgs e)
        {
            // set the default directory from Configuration
            folderBrowserDialogStorageDir.SelectedPath = MOHID.Operational.Configuration.Configuration.CurrentConfiguration.OperationalRootFolder;

            if (folderBrowserDialogStorageDir.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.StorageDirectory = folderBrowserDialogStorageDir.SelectedPath;
                // The business object was changed directly rather than through the bound text box,
                // so the binding source has to be reset before the control shows the new path.
                this.modelDomainBindingSource.ResetCurrentItem();
            }

        }

        private void kryptonButton4_Click(object sender, EventArgs e)
        {
            // set the default directory from Configuration
            openFileDialogGridFile.InitialDirectory = MOHID.Operational.Configuration.Configuration.CurrentConfiguration.OperationalRootFolder;

            if (openFileDialogGridFile.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.GridFile = openFileDialogGridFile.FileName;
                // The grid file is set on the object directly, so the bound text box keeps its old
                // value until the current item is reset.
                this.modelDomainBindingSource.ResetCurrentItem();
            }

        }




        /// <summary>Typed text that names no model type gives way to the bound value, as a failed parse leaves it on .NET: Mono's
        /// Binding keeps the text and fails the combo's validation, so the combo held the focus and OK and Cancel did nothing.</summary>
        private void modelTypeComboBox_TextParse(object sender, ConvertEventArgs e)
        {
            if (modelTypeComboBox.FindStringExact((string)e.Value) >= 0) return;
            ((Binding)sender).ReadValue();
            e.Value = modelTypeComboBox.SelectedItem;
        }

        private void enableSchedulingKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the enabled state is changed here. The cron expression stays bound, so it is
            // still saved when scheduling is off.
            cronExpressionTextBox.Enabled = enableSchedulingKryptonCheckBox.Checked;

        }



        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // the ok button has been clicked.
            // let's try to validate and save the object
            string validation_error = domainObjectOV.ValidateAndSaveObject();

            // ValidateAndSaveObject reports success with an empty string. Any other text,
            // including whitespace, is treated as an error message and shown to the user.
            if (validation_error != string.Empty)
            {
                // there is validation errors
                MessageBox.Show(validation_error,
                                Properties.Resources.DlgModelDomainRemoteAddOrEdit_btnOK_Click_Invalid_Model_Domain,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                // Setting DialogResult to None keeps the modal dialog open after a failed save, so
                // the user can correct the fields without losing what was typed.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                // no error were found. Let the base class finish the modal window with an ok result
                base.btnOK_Click(sender, e);
            }
        }

        #endregion


    }
}
