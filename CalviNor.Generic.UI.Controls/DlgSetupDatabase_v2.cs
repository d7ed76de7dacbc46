using System;
using System.Windows.Forms;
using CalviNor.BDManager;
using Npgsql;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// Opened when the database of the application is missing: Create makes the database and its
    /// schema, then runs DeployMethod. ErrorCode stays empty only when all of it succeeded.
    /// </summary>
    public partial class DlgSetupDatabase_v2 : Form
    {
        /// <summary>
        /// Fills the new database with what the application needs.
        /// </summary>
        public Action DeployMethod { get; set; }

        /// <summary>
        /// Why the database is not set up; null after a successful setup.
        /// </summary>
        public string ErrorCode { get; private set; }

        public DlgSetupDatabase_v2(CalviNorApplications application)
        {
            InitializeComponent();
            Text += " - " + application;
            var connection = new NpgsqlConnectionStringBuilder(BDManagerBaseClassNH.ConnectionString);
            lblInfo.Text = string.Format(lblInfo.Text, connection.Database, connection.Host);
            ErrorCode = "Cancelled";
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                BDManagerBaseClassNH.CreateDatabase();
                DeployMethod?.Invoke();
                ErrorCode = null;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorCode = ex.Message;
                DialogResult = DialogResult.Abort;
            }
        }
    }
}
