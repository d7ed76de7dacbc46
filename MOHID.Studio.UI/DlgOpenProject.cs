/*
 * Lists by name the Project objects the caller puts in Projects, and returns the selected one. OK
 * and a double-click close the dialog only when something is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Chooses one of the domains stored in the database (Projects); Project is the chosen one.
    /// </summary>
    public class DlgOpenProject : GenericForm
    {
        private readonly ListBox projectsListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public DlgOpenProject()
        {
            Text = HeaderText = "Open Domain";
            ClientSize = new Size(400, 320);
            CreateScope = false;
            panel1.Controls.Add(projectsListBox);
            projectsListBox.DoubleClick += (s, e) => btnOK_Click(s, e);
            // The list is bound on Load because Projects is assigned after construction.
            Load += (s, e) => projectsListBox.DataSource = Projects;
        }

        public IList<Project> Projects { get; set; }

        public Project Project
        {
            get { return projectsListBox.SelectedItem as Project; }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click is ignored and the dialog stays open.
            if (Project != null) base.btnOK_Click(sender, e);
        }
    }
}
