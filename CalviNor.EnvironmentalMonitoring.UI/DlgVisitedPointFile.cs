/*
 * Provides a dialog that loads a file from disk into a VisitedPointFile. The user picks a path by
 * browsing or by typing, and adds a description. OK checks that the path exists and then copies in
 * the file's bytes, file name and description. The dialog itself does not save through the scope.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    /// <summary>
    /// Dialog that attaches a file to a visited point: OK reads the chosen file into the
    /// VisitedPointFile with its name and description; the caller adds it to the visit.
    /// </summary>
    public class DlgVisitedPointFile : CalviNor.Generic.UI.Controls.GenericDetailForm
    {
        private readonly VisitedPointFile visitedPointFile;
        private readonly KryptonTextBox fileKryptonTextBox = new KryptonTextBox();
        private readonly KryptonButton browseKryptonButton = new KryptonButton { Text = "Browse...", Image = Resources.Folder };
        private readonly KryptonRichTextBox descriptionKryptonRichTextBox = new KryptonRichTextBox();

        public DlgVisitedPointFile(ISessionScope scope, VisitedPointFile visitedPointFile)
        {
            this.scope = scope;
            this.visitedPointFile = visitedPointFile;
            DomainObject = visitedPointFile;
            Text = HeaderText = "Visited Point File";
            // The three columns hold a label, the path box and the browse button. The description
            // box spans the last two columns of the second row.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            table.Controls.AddRange(new Control[] { new KryptonLabel { Text = "File:" }, fileKryptonTextBox, browseKryptonButton, new KryptonLabel { Text = "Description:" } });
            table.Controls.Add(descriptionKryptonRichTextBox);
            table.SetColumnSpan(descriptionKryptonRichTextBox, 2);
            foreach (Control control in table.Controls)
                control.Dock = DockStyle.Fill;
            panel1.Controls.Add(table);
            ClientSize = new System.Drawing.Size(460, 200);
            descriptionKryptonRichTextBox.Text = visitedPointFile.Description;
            // Browsing only fills the path box, and the path can also be typed by hand, so the
            // file is checked again when OK is pressed.
            browseKryptonButton.Click += (s, e) =>
            {
                using (var openFileDialog = new OpenFileDialog())
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                        fileKryptonTextBox.Text = openFileDialog.FileName;
            };
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // File.Exists is false for an empty or invalid path as well as for a missing file, so
            // all of these keep the dialog open.
            if (!File.Exists(fileKryptonTextBox.Text))
            {
                MessageBox.Show(Resources.DlgVisitedPointFile_btnOK_Click_The_selected_file_was_not_found_in_this_path_, Resources.DlgVisitedPointFile_btnOK_Click_File_Not_Found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }

            // The whole file is read into memory as one byte array. A file deleted between the
            // check and this read makes ReadAllBytes throw.
            visitedPointFile.StorageFile = File.ReadAllBytes(fileKryptonTextBox.Text);
            // Only the name and extension are kept; the directory of the chosen path is dropped.
            visitedPointFile.FileName = Path.GetFileName(fileKryptonTextBox.Text);
            visitedPointFile.Description = descriptionKryptonRichTextBox.Text;
            base.btnOK_Click(sender, e);
        }
    }
}
