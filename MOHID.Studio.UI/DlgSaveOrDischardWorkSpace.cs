/*
 * Asks whether to save a workspace under a name or discard it, and reports the choice through
 * DialogResult and WorkSpaceName. Load adapts the texts and the default selection to exitMode. It
 * then fills the name from the given workspace, or generates one from the existing names read
 * through a StudioDAL on the form's scope. btnOK_Click maps discard to Ignore, and maps save to OK
 * only after the name is validated against all stored workspaces.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;

using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;

using Ninject.Syntax;

namespace MOHID.Studio.UI
{
    public partial class DlgSaveOrDischardWorkSpace : GenericForm
    {
        GenericObjectView<WorkSpace> domainObjectOV;

        private WorkSpace _workspace;
        public WorkSpace WorkSpace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        public string WorkSpaceName
        {
            get { return kryptonTextBox1.Text; }
        }

        /// <summary>
        /// Called when trying to exit the app. Will display two options: save or discard
        /// </summary>
        private bool exitMode = false;

        /// <summary>
        /// Load reads both exitMode and the workspace, so they must be set here before the form is
        /// shown.
        /// </summary>
        public DlgSaveOrDischardWorkSpace(bool exitMode, WorkSpace workspace )
        {
            InitializeComponent();
            this.exitMode = exitMode;
            WorkSpace = workspace;
        }

        private void DlgSaveOrDischardWorkSpace_Load(object sender, EventArgs e)
        {
            // Outside exit mode the dialog becomes a plain save prompt: radio 2 is relabelled as
            // save and preselected, radio 1 as discard, and the heading changes.
            if (!this.exitMode)
            {                
                kryptonRadioButton2.Text =  CalviNor.Generic.UI.Controls.Properties.Resources.DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Save_workspace;
                kryptonRadioButton1.Text = CalviNor.Generic.UI.Controls.Properties.Resources.DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Discard_workspace_changes;
                kryptonTextBox1.Enabled = true;
                kryptonRadioButton2.Checked = true;
                kryptonLabel1.Enabled = true;
                kryptonHeaderGroup1.ValuesPrimary.Heading = CalviNor.Generic.UI.Controls.Properties.Resources.DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Saving;
            }

            // A supplied workspace preloads its name and selects save, even in exit mode.
            if (WorkSpace != null)
            {
                kryptonTextBox1.Text = WorkSpace.Name;
                kryptonRadioButton2.Checked = true;
            }
            else
            {
                IStudioDAL _studioDAL = new StudioDAL(scope);

                IList<WorkSpace> _workSpaces = _studioDAL.WorkSpace.GetAll();

                // With no workspace, the name is generated from the "New Workspace" seed and every
                // stored workspace.
                kryptonTextBox1.Text =  ObjectValidator.WorkspaceNameGenerator("New Workspace", _workSpaces);
            }          
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // Discard is reported as Ignore, so the caller can tell it apart from a save, which is
            // reported as OK; radio 1 must also be visible for this branch.
            if (kryptonRadioButton1.Visible && kryptonRadioButton1.Checked)
            {
                DialogResult = System.Windows.Forms.DialogResult.Ignore;
                base.btnCancel_Click(sender, e);
            }
            else
            {
                IStudioDAL _studioDAL = new StudioDAL(scope);                

                string msg = ObjectValidator.ValidateWorkspaceName(this.WorkSpaceName, _studioDAL.WorkSpace.GetAll());
                if (!string.IsNullOrEmpty(msg))    
                {
                    MessageBox.Show(msg, CalviNor.Generic.UI.Controls.Properties.Resources.DlgSaveOrDischardWorkSpace_btnOK_Click_Saving_Workspace, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // None keeps the dialog open after the error message; this branch sets
                    // DialogResult directly rather than calling base.btnOK_Click.
                    DialogResult = System.Windows.Forms.DialogResult.None;
                }
                else
                    DialogResult = System.Windows.Forms.DialogResult.OK;
            }              
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            base.btnCancel_Click(sender, e);
        }

        private void kryptonRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // The name box and its label are disabled while discard is selected, because no name
            // is needed then.
            kryptonTextBox1.Enabled = !kryptonRadioButton1.Checked;
            kryptonLabel1.Enabled = !kryptonRadioButton1.Checked;
        }
    }
}
