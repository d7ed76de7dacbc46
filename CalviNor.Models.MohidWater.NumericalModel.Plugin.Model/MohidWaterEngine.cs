/*
 * Runs an external model executable in a working directory and copies its standard output, line by
 * line, into a log file for each simulation. Lines starting with "Running", "Completed" or
 * "Shuting" become progress updates. When the run ends, the outcome is read from an
 * error-and-messages file that the executable leaves behind. ExecuteEngine opens the log stream
 * that ModelLog reads during a run, and both take the same lock; the stream is closed and set to
 * null at the end, so later reads go to the file on disk. ShutDownEngine kills the process using
 * the ID stored during the run, and that ID is reset to zero when ExecuteEngine finishes.
 */
using CalviNor.Models.Base;
using CalviNor.Utils.Progress;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CalviNor.Models.MohidWater.NumericalModel
{
    /// <summary>
    /// This class represents a Model Engine, executable that as input an model data file
    /// </summary>
    public class MohidWaterEngine : IModelEngine
    {
        #region Properties

        /// <summary>
        /// Gets or sets the model status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public IProgressStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the executable.
        /// </summary>
        /// <value>
        /// The executable.
        /// </value>
        public string Executable { get; set; }

        /// <summary>
        /// Gets or sets the Engine Process ID.
        /// </summary>
        /// <value>
        /// The process ID.
        /// </value>
        public int ProcessID { get; set; }

        /// <summary>
        /// Gets the model log.
        /// </summary>
        /// <value>
        /// The model log.
        /// </value>
        public string ModelLog
        {
            get
            {
                // A non-null stream means a run is writing the log, so the live stream is read
                // instead of the file.
                if (fileStream != null)
                {
                    string content = string.Empty;
                    lock (LOCKER)
                    {
                        // Flushing first puts buffered lines into the stream, and rewinding to
                        // position 0 returns the whole log. The reader is not disposed, because
                        // disposing it would close the shared stream.
                        streamWriter.Flush();
                        StreamReader sr = new StreamReader(fileStream) { BaseStream = { Position = 0 } };
                        content = sr.ReadToEnd();
                    }

                    return content;
                }
                else if (File.Exists(LogFile))
                {
                    // Between runs the log is read from the path that ExecuteEngine last set.
                    return File.ReadAllText(LogFile);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the exit status.
        /// </summary>
        /// <value>
        /// The exit status.
        /// </value>
        public ModelEngineExitStatus ExitStatus { get; private set; }

        /// <summary>
        /// Gets or sets the Log file.
        /// </summary>
        /// <value>
        /// The Log file.
        /// </value>
        public string LogFile { get; set; }

        #endregion

        #region Fields

        private FileStream fileStream = null;
        private StreamWriter streamWriter = null;

        /// <summary>
        /// Serialises access to fileStream and streamWriter between the running ExecuteEngine and
        /// callers of ModelLog.
        /// </summary>
        private object LOCKER = new object();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MohidWaterEngine"/> class.
        /// </summary>
        /// <param name="executable">The executable.</param>
        public MohidWaterEngine(string executable)
        {
            Executable = executable;
            Status = new ProgressStatus("Mohid Water Model");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes this Model engine
        /// </summary>
        /// <param name="workingDir">Working directory.</param>
        /// <param name="simulationID">The simulation ID.</param>
        public void ExecuteEngine(string workingDir, int simulationID)
        {
            // A failed precondition sets ExitStatus and returns before any log is opened, so
            // LogFile and ProcessID keep their earlier values.
            if (!File.Exists(Executable))
            {
                ExitStatus = ModelEngineExitStatus.FileNotFound;
                return;
            }
            if (!Directory.Exists(workingDir))
            {
                ExitStatus = ModelEngineExitStatus.WorkingDirectoryDontExists;
                return;
            }
            // For example, workingDir "C:\run" and simulationID 7 give "C:\run\ModelLog_7", with
            // no extension.
            LogFile = Path.Combine(workingDir, "ModelLog_" + simulationID);
            if (File.Exists(LogFile)) File.Delete(LogFile);
            // Deleting the previous error file keeps the success check at the end from reading a
            // result left by an earlier run.
            File.Delete(Path.Combine(workingDir, "Error_and_Messages_1.log"));
            // FileShare.ReadWrite lets the log be opened elsewhere while this run writes it.
            fileStream = new FileStream(LogFile, System.IO.FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            streamWriter = new StreamWriter(fileStream, Encoding.Default);

            Process pMohidLand = new Process();
            // By its full path: Mono starts a relative name from the WorkingDirectory, not from where File.Exists looked.
            pMohidLand.StartInfo.FileName = Path.GetFullPath(Executable);
            pMohidLand.StartInfo.WorkingDirectory = workingDir;
            pMohidLand.StartInfo.RedirectStandardOutput = true;
            pMohidLand.StartInfo.RedirectStandardError = true;
            pMohidLand.StartInfo.UseShellExecute = false;
            pMohidLand.StartInfo.CreateNoWindow = true;            

            ExitStatus = ModelEngineExitStatus.UnknowExecutionError;
            // If Start returns false this stays null, and the standard error read below falls back
            // to a direct blocking read.
            System.Threading.Tasks.Task<string> errorTask = null;

            if (pMohidLand.Start())
            {
                Status.TaskName = "Starting";
                StreamReader outputReader = pMohidLand.StandardOutput;
                StreamReader errorReader = pMohidLand.StandardError;
                // Standard error is read in the background while this thread reads standard
                // output, so a full error pipe cannot stall the child process.
                errorTask = errorReader.ReadToEndAsync();

                // The priority can only be set once the process exists, so it follows Start.
                pMohidLand.PriorityClass = ProcessPriorityClass.BelowNormal;

                ProcessID = pMohidLand.Id;
                while (!pMohidLand.HasExited)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(100);
                        // Until a "Running" line turns on percentages, a status change is raised
                        // on every 100 ms pass.
                        if (!Status.HasPercentage)
                        {
                            Status.OnStatusChanged();
                        }
                        while (!outputReader.EndOfStream)
                        {
                            string line = outputReader.ReadLine();
                            if (line != null)
                            {
                                lock (LOCKER)
                                {
                                    streamWriter.WriteLine(line);
                                }
                                if (line.Trim().StartsWith("Running"))
                                {
                                    Status.HasPercentage = true;
                                    Status.TaskName = "Running";
                                }
                                if (line.Trim().StartsWith("Completed"))
                                {
                                    // For "Completed: 42.5", the text after the first colon, "
                                    // 42.5", parses to 42.5 with a dot decimal. A line with no
                                    // colon parses the whole line, which throws and is caught
                                    // below.
                                    Status.PercentageCompleted = Convert.ToDouble(line.Substring(line.IndexOf(":") + 1), System.Globalization.CultureInfo.InvariantCulture);
                                }
                                if (line.Trim().StartsWith("Shuting"))
                                {
                                    Status.HasPercentage = false;
                                    Status.TaskName = "Shuting Down";
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any read or parse error in one pass is swallowed and polling goes on
                        // until the process exits.
                        ExitStatus = ModelEngineExitStatus.UnknowExecutionError;
                    }
                }
                lock (LOCKER)
                {
                    // Output still buffered when the process exited is appended in one piece.
                    streamWriter.Write(outputReader.ReadToEnd());
                }
            }
            // Stderr is read in the background during the run and written after stdout is drained.
            lock (LOCKER)
            {
                // Result waits until the child closes its error stream.
                streamWriter.Write(errorTask != null ? errorTask.Result : pMohidLand.StandardError.ReadToEnd());
            }
            lock (LOCKER)
            {
                // Closing under the lock keeps a concurrent ModelLog read from using a disposed
                // stream. Setting both fields to null sends later reads to the file on disk.
                streamWriter.Close();
                fileStream.Close();

                streamWriter.Dispose();
                fileStream.Dispose();
                streamWriter = null;
                fileStream = null;
            }

            // The executable's own file decides the result: its SUCCESSFUL value, read as a bool,
            // chooses Success or ModelError. A missing file counts as ModelError whatever happened
            // before.
            string errorLog = Path.Combine(pMohidLand.StartInfo.WorkingDirectory, "Error_and_Messages_1.log");
            if (File.Exists(errorLog))
            {
                using (CalviNor.Utils.EnterData ed = new CalviNor.Utils.EnterData(errorLog, FileAccess.Read, true))
                {
                    bool success = false;

                    ed.GetData("SUCCESSFUL", ref success);

                    if (success)
                        ExitStatus = ModelEngineExitStatus.Success;
                    else
                        ExitStatus = ModelEngineExitStatus.ModelError;
                }
            }
            else
            {
                ExitStatus = ModelEngineExitStatus.ModelError;
            }
            // The status and ProcessID are reset after every started run, so a later
            // ShutDownEngine call has nothing to kill.
            Status.HasPercentage = true;
            Status.TaskName = "";
            Status.PercentageCompleted = 0;
            ProcessID = 0;
        }

        /// <summary>
        /// Shuts down the engine.
        /// </summary>
        public void ShutDownEngine()
        {
            // Zero means no run is active. Errors from looking up or killing the process, such as
            // one that has already exited, are ignored.
            if (ProcessID != 0)
            {
                try
                {
                    Process agentProcess = Process.GetProcessById(ProcessID);
                    agentProcess.Kill();
                }
                catch (Exception)
                {
                }
            }
            // The task name is cleared even when there was no process to kill.
            Status.TaskName = "";
        }

        #endregion
    }
}
