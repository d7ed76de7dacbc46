/*
 * Asks for a workspace name and proposes one generated from the stored workspaces. The dialog
 * closes only when ObjectValidator finds no problem with the typed name against those same
 * workspaces.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Asks the name under which a workspace that was never saved is stored; the name must be new.
    /// </summary>
    public class DlgSaveUnitializedWorkspace : GenericForm
    {
        private readonly KryptonTextBox nameTextBox = new KryptonTextBox { Dock = DockStyle.Top };

        public DlgSaveUnitializedWorkspace()
        {
            Text = HeaderText = "Save Workspace";
            ClientSize = new Size(360, 130);
            panel1.Controls.Add(nameTextBox);
            panel1.Controls.Add(new KryptonLabel { Text = "Workspace name", Dock = DockStyle.Top });
            // The proposal is generated from an empty base name and the list of stored workspaces.
            Load += (s, e) => nameTextBox.Text = ObjectValidator.WorkspaceNameGenerator("", new StudioDAL(scope).WorkSpace.GetAll());
        }

        public string WorkSpaceName
        {
            get { return nameTextBox.Text; }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            string message = ObjectValidator.ValidateWorkspaceName(WorkSpaceName, new StudioDAL(scope).WorkSpace.GetAll());
            // An empty message means the name passed; any other text is shown and the dialog stays
            // open. The workspaces are read again at click time, so ones stored in the meantime
            // are counted.
            if (message != "")
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                base.btnOK_Click(sender, e);
        }
    }
}
