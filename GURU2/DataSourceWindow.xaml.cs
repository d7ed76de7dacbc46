/*
 * Edits the FTP and GRLevelX source lists held by DataSourceManager. The list box shows both
 * kinds, and each item's Tag holds its source. Selecting an item first writes the text boxes back
 * into the previously selected source, then loads the new one into the boxes, so edits carry over
 * between selections. Saving writes the config and reinitializes the manager, and closing only
 * hides the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GURU2.Data;

namespace GURU2
{
    /// <summary>
    /// Edits the configured FTP and GRLevelX data sources: adds, removes and changes them, and saves
    /// them to FTP.cfg and GRLevelX.cfg, after which sources not yet reached list their sites.
    /// </summary>
    public partial class DataSourceWindow : Window
    {
        /// <summary>
        /// The source whose values fill the boxes; Apply writes into it, so it must change only
        /// after Apply has run.
        /// </summary>
        private DataSource Selected;

        public DataSourceWindow()
        {
            InitializeComponent();
            // Rebuilds the list each time the window is shown, since the sources may have changed
            // while it was hidden.
            IsVisibleChanged += (s, e) => { if (IsVisible) ListSources(null); };
        }

        private void ListSources(DataSource select)
        {
            // Clearing drops the selection and raises SelectionChanged, whose Apply saves the
            // boxes into Selected before it is set to null.
            lbSources.Items.Clear();
            foreach (FTPDataSource f in DataSourceManager.FTPSources) lbSources.Items.Add(new ListBoxItem { Content = "FTP: " + f.Name, Tag = f });
            foreach (NEXRADL2DataSource g in DataSourceManager.GRLevelXSources) lbSources.Items.Add(new ListBoxItem { Content = "GRLevelX: " + g.Name, Tag = g });
            // Compares by reference; with null nothing matches and nothing is selected. Setting
            // SelectedItem runs the selection handler, which fills the boxes.
            foreach (ListBoxItem item in lbSources.Items) if (item.Tag == select) lbSources.SelectedItem = item;
        }

        private void lbSources_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saves the edits into the source being left before Selected moves on.
            Apply();
            Selected = (lbSources.SelectedItem as ListBoxItem)?.Tag as DataSource;
            FTPDataSource ftp = Selected as FTPDataSource;
            txtName.Text = Selected?.Name ?? "";
            // The host box shows the FTP host or the GRLevelX URL.
            txtHost.Text = ftp != null ? ftp.Host : (Selected as NEXRADL2DataSource)?.URL ?? "";
            txtPort.Text = ftp?.Port.ToString() ?? "";
            txtDirectory.Text = ftp?.RootDirectory ?? "";
            txtUsername.Text = ftp?.Username ?? "";
            txtPassword.Text = ftp?.Password ?? "";
            txtInterval.Text = Selected?.IntervalSeconds.ToString() ?? "";
            // Port, directory, username and password apply only to FTP, so they are disabled for
            // GRLevelX or when nothing is selected.
            foreach (TextBox box in new[] { txtPort, txtDirectory, txtUsername, txtPassword }) box.IsEnabled = ftp != null;
        }

        /// <summary>Writes the boxes into the selected source; numbers that don't parse are kept.</summary>
        private void Apply()
        {
            if (Selected == null) return;
            Selected.Name = txtName.Text;
            int number;
            if (int.TryParse(txtInterval.Text, out number)) Selected.IntervalSeconds = number;
            FTPDataSource ftp = Selected as FTPDataSource;
            // Any source that is not FTP is taken as GRLevelX, whose only extra field is its URL,
            // held in the host box.
            if (ftp == null) { ((NEXRADL2DataSource)Selected).URL = txtHost.Text; return; }
            ftp.Host = txtHost.Text;
            if (int.TryParse(txtPort.Text, out number)) ftp.Port = number;
            ftp.RootDirectory = txtDirectory.Text;
            ftp.Username = txtUsername.Text;
            ftp.Password = txtPassword.Text;
        }

        private void AddFTP_Click(object sender, RoutedEventArgs e)
        {
            Apply();
            // Passing the new source selects it in the rebuilt list.
            ListSources(DataSourceManager.CreateFTPDataSource());
        }

        private void AddGRLevelX_Click(object sender, RoutedEventArgs e)
        {
            Apply();
            ListSources(DataSourceManager.CreateGRLevelXDataSource());
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (Selected is FTPDataSource) DataSourceManager.FTPSources.Remove((FTPDataSource)Selected);
            else if (Selected != null) DataSourceManager.GRLevelXSources.Remove((NEXRADL2DataSource)Selected);
            // Cleared before the list is rebuilt, so Apply finds nothing to write into the removed
            // source; its unsaved edits are dropped.
            Selected = null;
            ListSources(null);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Edits are applied before writing, and the config is written before Reinitialize,
            // which reloads the sources.
            Apply();
            DataSourceManager.WriteConfig();
            DataSourceManager.Reinitialize();
            ListSources(Selected);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling and hiding keeps one window to reopen; IsVisibleChanged refills its list
            // when it is shown again.
            e.Cancel = true;
            Hide();
        }
    }
}
