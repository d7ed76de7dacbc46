using System.Diagnostics;
using System.IO;
using CalviNor.Models.Base;
using CalviNor.Utils.Progress;

namespace CalviNor.Models.HydraulicStructures.NumericalModel
{
    /// <summary>
    /// Runs the hydraulic structures model program in the simulation's working folder: its console output is
    /// the model log and its exit code the exit status.
    /// </summary>
    public class HydraulicStructuresEngine : IModelEngine
    {
        private Process process;

        public IProgressStatus Status { get; set; }
        public string Executable { get; set; }
        public string ModelLog { get; private set; }
        public ModelEngineExitStatus ExitStatus { get; private set; }

        public void ExecuteEngine(string workingDir, int simulationID)
        {
            ModelLog = string.Empty;
            if (!File.Exists(Executable))
            {
                ExitStatus = ModelEngineExitStatus.MissingExecutable;
                return;
            }
            if (!Directory.Exists(workingDir))
            {
                ExitStatus = ModelEngineExitStatus.MissingDirectory;
                return;
            }
            process = Process.Start(new ProcessStartInfo(Executable) { WorkingDirectory = workingDir, UseShellExecute = false, CreateNoWindow = true, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            // The program waits for Enter after a data error: no one is there to press it.
            process.StandardInput.Close();
            var errors = process.StandardError.ReadToEndAsync();
            ModelLog = process.StandardOutput.ReadToEnd() + errors.Result;
            process.WaitForExit();
            ExitStatus = process.ExitCode == 0 ? ModelEngineExitStatus.Success : ModelEngineExitStatus.ModelError;
        }

        public void ShutDownEngine()
        {
            if (process != null && !process.HasExited)
                process.Kill();
        }
    }
}
