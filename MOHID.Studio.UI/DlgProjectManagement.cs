/*
 * Lists every stored project, sorted by name, with its numerical model and root folder. The
 * Properties button or a double-click opens DlgProjectAddOrEdit for the selected project. After an
 * edit closes with OK, the list is read again from the database so the changes show.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// The domains stored in the database, with their root folders; Properties edits the selected one.
    /// </summary>
    public class DlgProjectManagement : GenericForm
    {
        private readonly ExplorerWindow explorer;
        private readonly ListBox projectsListBox = new ListBox { Dock = DockStyle.Fill };

        public DlgProjectManagement(ExplorerWindow explorer)
        {
            this.explorer = explorer;
            Text = HeaderText = "Manage Domains";
            ClientSize = new Size(520, 360);
            ShowBtnOkCancel = false;
            ShowBtnCloseAsOkBtn = true;
            var properties = new KryptonButton { Text = "Properties", Dock = DockStyle.Right };
            properties.Click += (s, e) => editProject();
            projectsListBox.DoubleClick += (s, e) => editProject();
            panel1.Controls.Add(projectsListBox);
            panel1.Controls.Add(properties);
            Load += (s, e) => refresh();
        }

        private void refresh()
        {
            // Each project is wrapped in a ProjectItem because the list box, having no
            // DisplayMember, shows ToString. Every refresh runs a new query.
            projectsListBox.DataSource = new StudioDAL(scope).Project.GetAll().OrderBy(p => p.Name).Select(p => new ProjectItem(p)).ToList();
        }

        private void editProject()
        {
            var item = projectsListBox.SelectedItem as ProjectItem;
            // With no selection there is nothing to edit.
            if (item == null) return;
            using (var dlg = new DlgProjectAddOrEdit(scope, item.Project))
                if (dlg.ShowDialog() == DialogResult.OK) refresh();
        }

        private class ProjectItem
        {
            public readonly Project Project;

            public ProjectItem(Project project)
            {
                Project = project;
            }

            public override string ToString()
            {
                // For example, a project Estuary of model MOHID Water in D:\Estuary gives "Estuary
                // (MOHID Water) - D:\Estuary".
                return Project.Name + " (" + Project.NumericalModelName + ") - " + Project.RootDirectory;
            }
        }
    }
}
