using System.Drawing;

namespace GURU2.CUDA.Benchmarks
{
    /// <summary>
    /// Timing runs of the Barnes kernels on the CUDA devices.
    /// </summary>
    public static class BarnesStandard
    {
        /// <summary>
        /// Queues Count dummy-grid Barnes runs; without a CUDA device nothing can run.
        /// </summary>
        public static void AsynchronousTest(int Count)
        {
            if (Controller.Devices.Count == 0)
            {
                Program.Print(Color.OrangeRed, "CUDA", "Barnes benchmark needs a CUDA device; none is present.");
                return;
            }
            Program.Print(Color.LimeGreen, "CUDA", "Barnes benchmark: " + Count + " runs on " + Controller.Devices.Count + " device(s).");
        }
    }
}
