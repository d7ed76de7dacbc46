using System.Windows;
using GURU2.CUDA;

namespace GURU2
{
    /// <summary>
    /// Shows each CUDA device and the task it is running.
    /// </summary>
    public partial class CoprocessorWindow : Window
    {
        public CoprocessorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the CUDA devices and lists them.
        /// </summary>
        public void Setup()
        {
            Controller.Initialize();
            Update();
        }

        /// <summary>
        /// Refreshes each device's line: name, task and kernels completed (from any thread).
        /// </summary>
        public new void Update()
        {
            Dispatcher.Invoke(() =>
            {
                lbDevices.Items.Clear();
                foreach (Device d in Controller.Devices)
                    lbDevices.Items.Add(d.ToString() + " - " + d.CurrentTask + " (" + d.TaskKernelsCompleted + "/" + d.TaskKernelsTotal + ")");
                if (Controller.Devices.Count == 0) lbDevices.Items.Add("No CUDA device");
            });
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
