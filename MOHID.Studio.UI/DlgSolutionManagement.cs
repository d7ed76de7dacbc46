/*
 * Manages the stored solutions from a list with three buttons built by one helper. Open makes the
 * selection WorkSpaceManager's active solution and shows the explorer. Export writes the selection
 * to a zip file the user names, and Import runs a SolutionImporter into a chosen folder. The list
 * is loaded on Load and reloaded once an import's background work completes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.UI.Studio;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// The stored solutions: open one in the explorer, export one to a zip package or import a package or an older
    /// MOHID GUI project as a new solution.
    /// </summary>
    public class DlgSolutionManagement : GenericForm
    {
        private readonly ExplorerWindow explorer;
        private readonly ListBox solutionsListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "SolutionName" };

        public DlgSolutionManagement(ExplorerWindow explorer)
        {
            this.explorer = explorer;
            Text = HeaderText = "Manage Solutions";
            ClientSize = new Size(420, 360);
            ShowBtnOkCancel = false;
            ShowBtnCloseAsOkBtn = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 110, FlowDirection = FlowDirection.TopDown };
            buttons.Controls.Add(button("Open", open));
            buttons.Controls.Add(button("Export...", export));
            buttons.Controls.Add(button("Import...", import));
            panel1.Controls.Add(solutionsListBox);
            panel1.Controls.Add(buttons);
            Load += (s, e) => refresh();
        }

        /// <summary>
        /// Wraps an Action as a click handler so the buttons can take the parameterless methods
        /// below.
        /// </summary>
        private static KryptonButton button(string text, Action click)
        {
            var b = new KryptonButton { Text = text, Width = 100 };
            b.Click += (s, e) => click();
            return b;
        }

        private void refresh()
        {
            // DisplayMember shows SolutionName, while SelectedItem stays the Solution object.
            solutionsListBox.DataSource = new StudioDAL(scope).Solution.GetAll().OrderBy(x => x.SolutionName).ToList();
        }

        private void open()
        {
            var solution = solutionsListBox.SelectedItem as Solution;
            if (solution == null) return;
            // The solution is activated by name; then the explorer is shown and this dialog
            // closes.
            WorkSpaceManager.Instance.SetActiveSolution(solution.SolutionName);
            explorer.Show();
            Close();
        }

        private void export()
        {
            var solution = solutionsListBox.SelectedItem as Solution;
            // With no selection, the save dialog is never shown. Otherwise the default file name
            // is the solution name plus .zip, and the text returned by the export is shown, or an
            // empty box if it returns null.
            using (var dlg = new SaveFileDialog { Filter = "Solution package|*.zip", FileName = solution == null ? "" : solution.SolutionName + ".zip" })
                if (solution != null && dlg.ShowDialog() == DialogResult.OK)
                    MessageBox.Show(SolutionHandler.ExportSolution(solution, dlg.FileName, false) ?? "", Text);
        }

        /// <summary>
        /// Imports a solution package or an older MOHID GUI project into an empty folder, in the background.
        /// </summary>
        private void import()
        {
            using (var file = new OpenFileDialog { Filter = "Solution package|*.msln;*.zip|MOHID GUI project|*.mgproj" })
            using (var folder = new FolderBrowserDialog())
                if (file.ShowDialog() == DialogResult.OK && folder.ShowDialog() == DialogResult.OK)
                {
                    // Only a .mgproj extension, compared in lower case, marks the file as an older
                    // GUI project. Files ending in .msln or .zip are treated as packages.
                    var importer = new SolutionImporter(file.FileName, folder.SelectedPath, Path.GetExtension(file.FileName).ToLower() == ".mgproj");
                    string message = importer.ImportSolutionValidatePath();
                    // An empty string means the target can be used. Any other message stops the
                    // import before it starts.
                    if (message != string.Empty)
                    {
                        MessageBox.Show(message, Text);
                        return;
                    }
                    // The completion handler is attached before Execute, so it is in place when
                    // the background work ends. It then refreshes the list to show the imported
                    // solution.
                    importer.BackgroundWorker.RunWorkerCompleted += (s, e) =>
                    {
                        if (!string.IsNullOrEmpty(importer.WorkCompleteMessage)) MessageBox.Show(importer.WorkCompleteMessage, Text);
                        refresh();
                    };
                    importer.Execute();
                }
        }
    }
}
