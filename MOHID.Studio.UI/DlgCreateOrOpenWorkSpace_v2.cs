/*
 * Lets the user either type a name for a new workspace or pick an existing one from a grid, and
 * reports the choice through CreateNewWorkSpace and WorkSpaceName. Load reads the workspaces
 * sorted by name through a StudioDAL built on the form's scope, binds them to the grid, and picks
 * the starting radio button from the constructor flags and the row count. The radio handlers
 * switch between the name box and the grid. btnOK_Click either validates the typed name or takes
 * the selected row's name, then hands off to the base OK handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;

using Ninject.Syntax;

using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI
{
    public partial class DlgCreateOrOpenWorkSpace_v2 : GenericForm
    {
        /// <summary>
        /// _createNew only decides the initial radio button when workspaces exist; _newOnly forces
        /// the new option and locks out loading.
        /// </summary>
        private bool _createNew;
        private bool _newOnly;

        public bool CreateNewWorkSpace
        {
            // Reads the radio button live, so it reflects the user's final choice rather than the
            // createNew argument given to the constructor.
            get { return kryptonRadioButtonWorkSpaceNew.Checked; }
        }

        private string _workSpaceName;
        public string WorkSpaceName
        {
            get { return _workSpaceName; }
            set { _workSpaceName = value; }
        }

        public DlgCreateOrOpenWorkSpace_v2(bool createNew, bool newOnly = false)
        {
            InitializeComponent();

            _createNew = createNew;
            _newOnly = newOnly;

            HeaderText = CalviNor.Generic.UI.Controls.Properties.Resources.DlgCreateOrOpenWorkSpace_DlgCreateOrOpenWorkSpace_2;
            ShowBtnOkCancel = true; //Show ok/cancel 
        }

        private void DlgCreateOrOpenWorkSpace_Load(object sender, EventArgs e)
        {
            IStudioDAL _studioDAL = new StudioDAL(scope);

            //load datasources into datagridview
            IList<WorkSpace> _workSpaces = _studioDAL.WorkSpace.GetSortByName();
            workSpaceBindingSource.DataSource = new SortableBindingList<WorkSpace>(_workSpaces);

            // The designer-supplied text is the seed, and the generator also receives the loaded
            // list of existing workspaces.
            kryptonTextBoxWorkspaceName.Text = ObjectValidator.WorkspaceNameGenerator(kryptonTextBoxWorkspaceName.Text, _workSpaces);
            // With no stored workspaces the load option stays disabled, leaving New as the only
            // choice.
            kryptonRadioButtonWorkspaceLoad.Enabled = workSpaceBindingSource.Count > 0;

            if (_newOnly)
            {
                //only new workspace are possible
                kryptonRadioButtonWorkSpaceNew.Checked = true;
                kryptonRadioButtonWorkspaceLoad.Enabled = false;
            }
            else
            {
                // Example: three stored workspaces and createNew false select Load; zero
                // workspaces, or createNew true, select New.
                if (workSpaceBindingSource.Count > 0 && !_createNew) //set if exist ds or not given the new datasource option
                    kryptonRadioButtonWorkspaceLoad.Checked = true;
                else
                    kryptonRadioButtonWorkSpaceNew.Checked = true;
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            //Test if workspace name exist
            if (kryptonRadioButtonWorkSpaceNew.Checked)
            {
                IStudioDAL _studioDAL = new StudioDAL(scope);
                //validate unique name
                string msg = ObjectValidator.ValidateWorkspaceName(kryptonTextBoxWorkspaceName.Text, _studioDAL.WorkSpace.GetAll());
                if (msg != "")
                {
                    MessageBox.Show(msg, "Workspace name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // None keeps the modal dialog open so the user can correct the name, and the
                    // return skips the base OK handling.
                    base.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }

                WorkSpaceName = kryptonTextBoxWorkspaceName.Text;
            }
            else
            {
                // Current follows the grid's selected row because the grid is bound to this
                // binding source.
                WorkSpaceName = ((WorkSpace)workSpaceBindingSource.Current).Name;
            }

            base.btnOK_Click(sender, e);

        }
        private void kryptonDataGridView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through the same validation and name capture as the OK button.
            btnOK_Click(null, null);
        }

        private void kryptonRadioButtonWorkSpaceNew_CheckedChanged(object sender, EventArgs e)
        {
            if (kryptonRadioButtonWorkSpaceNew.Checked)
            {
                kryptonGroupEmptyWorkspace.Enabled = true;
                // Only one of the name box and the grid is usable at a time; the load handler
                // below does the reverse.
                kryptonDataGridViewWorkSpacesInDataBase.Enabled = false;
            }
        }

        private void kryptonRadioButtonWorkspaceLoad_CheckedChanged(object sender, EventArgs e)
        {
            if (kryptonRadioButtonWorkspaceLoad.Checked)
            {
                kryptonGroupEmptyWorkspace.Enabled = false;
                kryptonDataGridViewWorkSpacesInDataBase.Enabled = true;
            }
        }
    }
}
