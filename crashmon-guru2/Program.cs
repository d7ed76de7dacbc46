using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace GURU2.CrashMonitor
{
    /// <summary>
    /// Watches the viewer's process (-p) from a hidden window titled -n. The viewer closes that window
    /// when it exits normally; if the process ends while the window is still open, the viewer crashed,
    /// and the monitor says so with the build (-b).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            int pid = Convert.ToInt32(args[Array.IndexOf(args, "-p") + 1]);
            string title = args[Array.IndexOf(args, "-n") + 1], build = args[Array.IndexOf(args, "-b") + 1];
            Process watched = Process.GetProcessById(pid);

            Form window = new Form { Text = title, ShowInTaskbar = false, WindowState = FormWindowState.Minimized, Opacity = 0 };
            Timer poll = new Timer { Interval = 1000, Enabled = true };
            poll.Tick += (s, e) =>
            {
                if (!watched.HasExited) return;
                poll.Stop();
                MessageBox.Show("GURU2 (build " + build + ", process " + pid + ") ended unexpectedly.", "GURU2 crash monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                window.Close();
            };
            Application.Run(window);
        }
    }
}
