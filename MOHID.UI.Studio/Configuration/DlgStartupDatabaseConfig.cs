using System;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.BDManager;
using CalviNor.Generic.UI.Controls;

namespace MOHID.Studio.UI.Configuration
{
    /// <summary>
    /// Asked at start-up (when the settings say so): the connection string of the studio's database. OK uses it
    /// and, when that database is missing, offers to create it.
    /// </summary>
    public class DlgStartupDatabaseConfig : Form
    {
        private readonly TextBox connectionTextBox = new TextBox { Dock = DockStyle.Top, Text = BDManagerBaseClassNH.ConnectionString };

        public DlgStartupDatabaseConfig()
        {
            Text = "Database";
            ClientSize = new Size(480, 90);
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += ok_Click;
            Controls.Add(ok);
            Controls.Add(connectionTextBox);
            Controls.Add(new Label { Text = "Connection string", Dock = DockStyle.Top });
            AcceptButton = ok;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            BDManagerBaseClassNH.ConnectionString = connectionTextBox.Text;
            if (!BDManagerBaseClassNH.ValidateDatabaseExistence())
                using (var dlg = new DlgSetupDatabase_v2(CalviNorApplications.CalviNorHydrology))
                    dlg.ShowDialog(this);
            DialogResult = DialogResult.OK;
        }
    }
}
