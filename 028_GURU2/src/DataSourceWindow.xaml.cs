using System.Windows;
using GURU2.Data;

namespace GURU2
{
    /// <summary>
    /// Lists the configured FTP and GRLevelX data sources each time it is shown.
    /// </summary>
    public partial class DataSourceWindow : Window
    {
        public DataSourceWindow()
        {
            InitializeComponent();
            IsVisibleChanged += (s, e) =>
            {
                lbSources.Items.Clear();
                foreach (FTPDataSource f in DataSourceManager.FTPSources) lbSources.Items.Add("FTP: " + f);
                foreach (NEXRADL2DataSource g in DataSourceManager.GRLevelXSources) lbSources.Items.Add("GRLevelX: " + g);
            };
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
