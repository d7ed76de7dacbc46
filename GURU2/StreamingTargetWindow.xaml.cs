/*
 * Shows the hosts listed by StreamingTargetManager as a tree, each host node holding the sensor
 * names stored for it. Closing the window only hides it, so the same instance can be shown again
 * later.
 */
using System.Windows;
using System.Windows.Controls;
using GURU2.Exports;

namespace GURU2
{
    /// <summary>
    /// The plot server hosts, each with the sensors it accepts.
    /// </summary>
    public partial class StreamingTargetWindow : Window
    {
        public StreamingTargetWindow()
        {
            InitializeComponent();
        }

        public void PopulateTreeview()
        {
            tvTargets.Items.Clear();
            for (int i = 0; i < StreamingTargetManager.Hosts.Count; i++)
            {
                TreeViewItem host = new TreeViewItem { Header = StreamingTargetManager.Hosts[i] };
                // Hosts and HostSensorsByID are matched by index. A host with no sensor entry at
                // its index still appears, with no children.
                if (i < StreamingTargetManager.HostSensorsByID.Count)
                    foreach (string sensor in StreamingTargetManager.HostSensorsByID[i].Values) host.Items.Add(sensor);
                tvTargets.Items.Add(host);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the window from being destroyed.
            e.Cancel = true;
            Hide();
        }
    }
}
