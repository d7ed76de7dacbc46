/*
 * One dialog with two modes, chosen at construction. Create shows a name box filled with a
 * proposed name and stores a new solution on OK. Open lists the stored solution names and returns
 * the chosen one. In both modes the caller reads the result from NewSolutionName after OK.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Creates a solution under a new name (create) or chooses a stored one; NewSolutionName is its name.
    /// </summary>
    public class DlgSolution : GenericForm
    {
        private readonly bool create;
        private readonly KryptonTextBox nameTextBox = new KryptonTextBox { Dock = DockStyle.Top };
        private readonly ListBox solutionsListBox = new ListBox { Dock = DockStyle.Fill };

        public DlgSolution(bool create)
        {
            this.create = create;
            Text = HeaderText = create ? "New Solution" : "Open Solution";
            ClientSize = new Size(400, create ? 130 : 320);
            // Only the control for the current mode is added. The list's double-click handler is
            // attached either way but matters only in open mode.
            panel1.Controls.Add(create ? (Control)nameTextBox : solutionsListBox);
            solutionsListBox.DoubleClick += (s, e) => btnOK_Click(s, e);
            Load += (s, e) =>
            {
                // The proposal comes from SolutionHandler, using the base text "New Solution".
                if (create) nameTextBox.Text = SolutionHandler.GenerateNewSolutionName(scope, "New Solution");
                else solutionsListBox.DataSource = new StudioDAL(scope).Solution.GetAll().Select(x => x.SolutionName).OrderBy(n => n).ToList();
            };
        }

        public string NewSolutionName { get; private set; }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            NewSolutionName = create ? nameTextBox.Text : solutionsListBox.SelectedItem as string;
            // An empty name, or no selection, leaves the dialog open.
            if (string.IsNullOrEmpty(NewSolutionName)) return;
            if (create)
            {
                // The name is checked on OK because the user may have typed over the proposal.
                if (new StudioDAL(scope).Solution.GetByName(NewSolutionName) != null)
                {
                    MessageBox.Show("A solution with this name already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SolutionHandler.CreateNewSolution(scope, NewSolutionName);
                // The new solution is committed without closing the scope, before the dialog
                // closes.
                scope.CommitWithoutClose();
            }
            base.btnOK_Click(sender, e);
        }
    }
}
