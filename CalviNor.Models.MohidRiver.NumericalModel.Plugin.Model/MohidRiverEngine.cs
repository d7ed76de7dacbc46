/*
 * Runs the river simulator executable as a hidden child process in a given working directory and
 * turns its console output into a log file and progress updates. ExecuteEngine blocks for the
 * whole run. It streams standard output line by line into a log file and parses progress keywords
 * into Status, while standard error is gathered in the background. It then closes the log and sets
 * ExitStatus from the simulator's message file. The log stream and writer are shared with the
 * ModelLog getter, which may be read while a run is in progress, and LOCKER serializes every
 * access to them. ShutDownEngine kills the run through the stored ProcessID, and ExecuteEngine
 * then finishes its normal closing steps.
 */
using CalviNor.Models.Base;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CalviNor.Models.MohidRiver.NumericalModel
{
    public class MohidRiverEngine : IModelEngine
    {
        /// <summary>
        /// Open only while ExecuteEngine runs and null otherwise; ModelLog uses that to choose
        /// between the live stream and the file on disk.
        /// </summary>
        private FileStream fileStream;

        private StreamWriter streamWriter;

        /// <summary>
        /// Guards streamWriter and fileStream, which ExecuteEngine writes while ModelLog may read
        /// them at the same time.
        /// </summary>
        private object LOCKER = new object();

        public IProgressStatus Status
        {
            get;
            set;
        }

        public string Executable
        {
            get;
            set;
        }


        public int ProcessID { get; set; }

        /// <summary>
        /// Returns the run's console log from one of three sources: the open stream during a run,
        /// LogFile on disk after a run, or an empty string when neither exists.
        /// </summary>
        public string ModelLog
        {
            get
            {
                string result;
                if (this.fileStream != null)
                {
                    string text = string.Empty;
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(LOCKER, ref lockTaken);
                        // Flushing first makes lines still buffered in the writer part of the text
                        // read back.
                        this.streamWriter.Flush();
                        // The reader rewinds the shared stream to the start and reads to the end,
                        // which leaves the position at the end so the writer's next lines keep
                        // appending.
                        text = new StreamReader(this.fileStream)
                        {
                            BaseStream =
                            {
                                Position = 0L
                            }
                        }.ReadToEnd();
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(LOCKER);
                        }
                    }
                    result = text;
                    return result;
                }
                if (File.Exists(this.LogFile))
                {
                    result = File.ReadAllText(this.LogFile);
                    return result;
                }
                result = string.Empty;
                return result;
            }
        }

        public string LogFile { get; set; }

        public ModelEngineExitStatus ExitStatus { get; private set; }

        public MohidRiverEngine(string executable)
        {
            Executable = executable;
            Status = new ProgressStatus("Mohid River Model");
        }

        /// <summary>
        /// Blocks until the simulator process exits. A missing executable or working directory only
        /// sets ExitStatus and returns before anything is created or deleted.
        /// </summary>
        public void ExecuteEngine(string workingDir, int simulationID)
        {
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
            // Example: simulationID 7 gives ModelLog_7 in the working directory, with no
            // extension.
            LogFile = Path.Combine(workingDir, "ModelLog_" + simulationID);
            if (File.Exists(this.LogFile))
            {
                File.Delete(this.LogFile);
            }
            // File.Delete does nothing if the file is absent, so a first run in a fresh directory
            // does not fail here.
            File.Delete(Path.Combine(workingDir, "Error_and_Messages_1.log"));
            // FileShare.ReadWrite lets the log be opened elsewhere while this stream holds it.
            this.fileStream = new FileStream(this.LogFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            this.streamWriter = new StreamWriter(this.fileStream, Encoding.Default);
            Process process = new Process();
            Task<string> errorRead = null;
            process.StartInfo.FileName = Path.GetFullPath(this.Executable);
            process.StartInfo.WorkingDirectory = workingDir;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            // UseShellExecute must be false for standard output and error to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            if (process.Start())
            {
                this.Status.TaskName = "Starting";
                StreamReader standardOutput = process.StandardOutput;
                StreamReader standardError = process.StandardError;
                // Standard error is drained asynchronously so a full error pipe cannot stall the
                // child while this thread blocks on standard output.
                errorRead = standardError.ReadToEndAsync();
                // Priority can only be set after Start, once the process exists.
                process.PriorityClass = ProcessPriorityClass.BelowNormal;
                // Stored so ShutDownEngine can find and kill this process.
                this.ProcessID = process.Id;
                // Polls every 100 ms. Each pass first raises a status change when no percentage is
                // known, then drains standard output.
                while (!process.HasExited)
                {
                    try
                    {
                        Thread.Sleep(100);
                        if (!this.Status.HasPercentage)
                        {
                            this.Status.OnStatusChanged();
                        }
                        // EndOfStream waits for more output, so this loop keeps reading until the
                        // child closes standard output.
                        while (!standardOutput.EndOfStream)
                        {
                            string text = standardOutput.ReadLine();
                            if (text != null)
                            {
                                bool lockTaken = false;
                                try
                                {
                                    Monitor.Enter(LOCKER, ref lockTaken);
                                    this.streamWriter.WriteLine(text);
                                }
                                finally
                                {
                                    if (lockTaken)
                                    {
                                        Monitor.Exit(LOCKER);
                                    }
                                }
                                // Progress keywords are matched on the trimmed line: Running
                                // switches to percentage mode, Completed carries the percentage,
                                // and Shuting leaves percentage mode.
                                if (text.Trim().StartsWith("Running"))
                                {
                                    this.Status.HasPercentage = true;
                                    this.Status.TaskName = "Running";
                                }
                                if (text.Trim().StartsWith("Completed"))
                                {
                                    // Takes everything after the first colon, so "Completed: 42.5"
                                    // gives 42.5. The invariant culture makes the dot the decimal
                                    // separator on any locale.
                                    this.Status.PercentageCompleted = Convert.ToDouble(text.Substring(text.IndexOf(":") + 1), CultureInfo.InvariantCulture);
                                }
                                if (text.Trim().StartsWith("Shuting"))
                                {
                                    this.Status.HasPercentage = false;
                                    this.Status.TaskName = "Shuting Down";
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failing parse or read is caught here, and polling continues while the
                        // process is alive.
                        ExitStatus = ModelEngineExitStatus.UnexpectedExit;
                    }
                }
                bool lockTaken2 = false;
                try
                {
                    Monitor.Enter(LOCKER, ref lockTaken2);
                    // Writes any output produced between the last poll and the exit.
                    this.streamWriter.Write(standardOutput.ReadToEnd());
                }
                finally
                {
                    if (lockTaken2)
                    {
                        Monitor.Exit(LOCKER);
                    }
                }
            }
            bool lockTaken3 = false;
            try
            {
                Monitor.Enter(LOCKER, ref lockTaken3);
                // Standard error is collected while the process runs, and it is appended
                // after all of standard output.
                this.streamWriter.Write(errorRead != null ? errorRead.Result : process.StandardError.ReadToEnd());
            }
            finally
            {
                if (lockTaken3)
                {
                    Monitor.Exit(LOCKER);
                }
            }
            bool lockTaken4 = false;
            try
            {
                Monitor.Enter(LOCKER, ref lockTaken4);
                // The fields are nulled after closing so that ModelLog falls back to reading
                // LogFile from disk.
                this.streamWriter.Close();
                this.fileStream.Close();
                this.streamWriter.Dispose();
                this.fileStream.Dispose();
                streamWriter = null;
                this.fileStream = null;
            }
            finally
            {
                if (lockTaken4)
                {
                    Monitor.Exit(LOCKER);
                }
            }
            // Success is decided only by the SUCCESSFUL keyword in the simulator's message file in
            // the working directory, not by the process exit code. The file of an earlier run is
            // deleted at the start, and ReadWrite reads a missing file as empty: a run that wrote
            // none returned errors.
            EnterData enterData = new EnterData(Path.Combine(process.StartInfo.WorkingDirectory, "Error_and_Messages_1.log"), FileAccess.ReadWrite, true);
            using (enterData)
            {
                bool successful = false;
                enterData.GetData("SUCCESSFUL", ref successful);
                if (successful)
                {
                    this.ExitStatus = ModelEngineExitStatus.Success;
                }
                else
                {
                    this.ExitStatus = ModelEngineExitStatus.ReturnedErrorsInExit;
                }
            }
            // Resets progress for the next run. Setting ProcessID to zero makes a later
            // ShutDownEngine skip the kill.
            this.Status.HasPercentage = true;
            this.Status.TaskName = "";
            this.Status.PercentageCompleted = 0.0;
            this.ProcessID = 0;
        }

        /// <summary>
        /// Kills the running simulator by its stored ID and ignores any failure, such as the
        /// process having already exited. ExecuteEngine then sees the exit and still closes the log
        /// and sets ExitStatus.
        /// </summary>
        public void ShutDownEngine()
        {
            if (this.ProcessID != 0)
            {
                try
                {
                    Process processById = Process.GetProcessById(this.ProcessID);
                    processById.Kill();
                }
                catch (Exception)
                {
                }
            }
            this.Status.TaskName = "";
        }
    }
}
