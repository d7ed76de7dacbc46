/*
 * Runs one WRF forecast cycle as a Quartz job, and registers a server plugin that schedules this
 * job with the configured cron expression. On each firing, WrfRunnerJob.Execute finds the current
 * GFS cycle. If that cycle's folder holds Status.log and no .nc result exists yet, it clears the
 * working directory, rewrites both namelists and copies the GFS files in as GRIBFILE.AAA,
 * GRIBFILE.AAB and so on. It then runs ungrib, metgrid, real and wrf one after another through
 * runProcess. The wrfout file is copied to storage, optionally converted to HDF5 and imported into
 * the database, and then the working directory is cleared again.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using CalviNor.Plugins.Server.Base;
using CalviNor.Server;
using Common.Logging;
using MOHID.Operational.Business;
using MOHID.Operational.Business.GFS;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using Quartz;

namespace CalviNor.Plugins.Server.WrfRunner
{
    public class WrfRunnerJob : IJob
    {
        private ILog logger = LogManager.GetLogger(typeof(WrfRunnerJob));
        /// <summary>
        /// Static, so all job instances share it; a firing that finds it set logs a warning and
        /// returns without touching any files.
        /// </summary>
        private static bool jobInExecution = false;

        public WrfRunnerJob()
        { }

        #region IJob Members

        public void Execute(IJobExecutionContext context)
        {
            if (jobInExecution)
            {
                logger.Warn("Job already in execution");
                return;
            }

            jobInExecution = true;

            // Every exception is caught and logged below, so the flag is cleared after each run,
            // whether it finished or failed.
            try
            {
                DateTime resultCycleDate = GfsDownloadHandler.GetResultCyleTime();

                // Two-digit cycle hour, for example 06; together with yyyyMMdd it forms the GFS
                // folder name and the suffix of both result files.
                string hour = resultCycleDate.ToString("HH");

                DateTime startDate = resultCycleDate;
                // ForecastDays may be fractional: 2.5 puts the end 60 hours after the cycle time.
                DateTime endDate = resultCycleDate.AddDays(WrfRunnerConfiguration.CurrentConfiguration.ForecastDays);

                string gfsStatusFile = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.GfsStorageDirectory, resultCycleDate.ToString("yyyyMMdd") + hour, "Status.log");


                // Once this .nc file exists, the cycle counts as done, and later firings for the
                // same cycle skip the whole chain.
                string destinationFile = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.StorageDirectory, WrfRunnerConfiguration.CurrentConfiguration.ModelDomainName + "_" + resultCycleDate.ToString("yyyyMMdd") + hour + ".nc");
                string destinationFileHdf5 = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.StorageDirectory, WrfRunnerConfiguration.CurrentConfiguration.ModelDomainName + "_" + resultCycleDate.ToString("yyyyMMdd") + hour + ".hdf5");


                // The chain runs only when the GFS download for this cycle has written Status.log
                // and no result for this cycle has been stored yet.
                if (File.Exists(gfsStatusFile) && !File.Exists(destinationFile))
                {
                    logger.Info("Deleting temporary files");
                    // This runs first because File.Copy in copyGfsFilesToLocalFolder does not
                    // overwrite, so a GRIBFILE left from an earlier run would make the copy throw.
                    deleteWrfTemporaryFiles();

                    logger.Info("Creating name lists");
                    // Both namelists are rewritten before any WRF executable starts, so every step
                    // sees the same start and end times.
                    createNamelistFiles(startDate, endDate);

                    logger.Info("Copying and renaming GFS Files");
                    copyGfsFilesToLocalFolder(startDate, resultCycleDate, hour, endDate);

                    logger.Info("Running UnGrib");
                    // Each call blocks until its process exits, so the steps run strictly in
                    // order, each using the files the previous one left in the working directory.
                    runProcess(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "ungrib.exe"));

                    logger.Info("Running MetGrid");
                    runProcess(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "metgrid.exe"));

                    logger.Info("Running Real");
                    runProcess(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "real.exe"));

                    logger.Info("Running Wrf");

                    if (WrfRunnerConfiguration.CurrentConfiguration.UseMpi)// Run with MPI
                    {
                        // With NumberOfCores 4, the arguments are -n 4 -localonly -wdir "<working
                        // directory>" wrf.exe; the output log is then named after the mpiexec
                        // executable instead of wrf.
                        runProcess(WrfRunnerConfiguration.CurrentConfiguration.PathToMpiExec,
                                   "-n " + WrfRunnerConfiguration.CurrentConfiguration.NumberOfCores +
                                   " -localonly -wdir \"" + WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory + "\" wrf.exe");
                    }
                    else // Run without MPI
                    {
                        runProcess(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "wrf.exe"));
                    }

                    logger.Info("Copying result file");
                    // Expected name of the first-domain output, built from the start time with
                    // underscores in the time part; for a 06 cycle it ends in _06_00_00.
                    string resultOutputFileName = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "wrfout_d01_" + startDate.ToString("yyyy-MM-dd_HH_mm_ss"));
                    if (!Directory.Exists(WrfRunnerConfiguration.CurrentConfiguration.StorageDirectory))
                        Directory.CreateDirectory(WrfRunnerConfiguration.CurrentConfiguration.StorageDirectory);
                    // Overwrites any earlier copy; this is the file whose presence marks the cycle
                    // as done.
                    File.Copy(resultOutputFileName, destinationFile, true);

                    if (WrfRunnerConfiguration.CurrentConfiguration.ConvertToHDF5)
                    {
                        logger.Info("Creating ConvertToHdf5Action");
                        string[] convertToHdf5File = File.ReadAllLines(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "ConvertToHDF5Action.dat"), Encoding.UTF8);
                        string tempHdfFile = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "temp.hdf5");

                        // Only the lines starting with FILENAME or OUTPUTFILENAME are replaced
                        // whole, and every other line of the action file is written back
                        // unchanged.
                        for (int i = 0; i < convertToHdf5File.Count(); i++)
                        {
                            if (convertToHdf5File[i].Trim().StartsWith("FILENAME"))
                                convertToHdf5File[i] = "FILENAME : " + resultOutputFileName;

                            if (convertToHdf5File[i].Trim().StartsWith("OUTPUTFILENAME"))
                                convertToHdf5File[i] = "OUTPUTFILENAME : " + tempHdfFile;
                        }

                        File.WriteAllLines(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "ConvertToHDF5Action.dat"), convertToHdf5File);

                        logger.Info("Running ConvertToHdf5");
                        // Runs with the working directory as its current directory, next to the
                        // rewritten action file; the temp.hdf5 it produces is then copied to
                        // storage and deleted.
                        runProcess(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "ConvertToHdf5_release_double_x86.exe"));

                        File.Copy(tempHdfFile, destinationFileHdf5, true);

                        File.Delete(tempHdfFile);

                        ModelDomain model;
                        // Looks up the model domain by its configured name and creates it when
                        // missing, so the imports below get a stored domain.
                        using (var session = BDManagerBaseClass.Instance.NewISessionScope(false))
                        {
                            var operationalDAL = new OperationalDAL(session);
                            model = operationalDAL.ModelDomain.GetByName(WrfRunnerConfiguration.CurrentConfiguration.ModelDomainName);


                            if (model == null)
                            {
                                model = new ModelDomain(WrfRunnerConfiguration.CurrentConfiguration.ModelDomainName, ModelDomain.ModelTypes.MeteorologicalModel);

                                session.Save(model);
                            }
                        }


                        logger.Info("Inserting HDF to database");

                        // SpinUpHours becomes a TimeSpan, for example 12 gives 12 hours, and the
                        // same offset is passed to the time-series extraction.
                        ModelledHDFFileHandler.InsertHDFFileIntoDB(destinationFileHdf5, model, TimeSpan.FromHours(WrfRunnerConfiguration.CurrentConfiguration.SpinUpHours));

                        if (WrfRunnerConfiguration.CurrentConfiguration.ExtractTimeSeries)
                        {
                            logger.Info("Extracting Timeseries");
                            ModelledHDFFileHandler.ExtractTimeseriesIntoDB(destinationFileHdf5, model, TimeSpan.FromHours(WrfRunnerConfiguration.CurrentConfiguration.SpinUpHours));
                        }
                    }

                    logger.Info("Deleting temporary files");
                    // This also deletes the wrfout file, which has already been copied to storage.
                    deleteWrfTemporaryFiles();
                }
                else
                {
                    // When the result file already exists, nothing is logged.
                    if (!File.Exists(gfsStatusFile))
                        logger.Info("GFS results not yet ready");
                }
            }
            catch (Exception ex)
            {
                logger.Error("Exception during WRF Execution", ex);
            }
            jobInExecution = false;
        }


        #endregion



        /// <summary>
        /// Copies the cycle's files, sorted by path, into the working directory under sequential
        /// GRIBFILE names, and stops once the copied 3-hour steps pass the end date.
        /// </summary>
        private void copyGfsFilesToLocalFolder(DateTime startDate, DateTime resultCyleTime, string hour, DateTime endDate)
        {
            int i = 1;
            int j = 1;
            int k = 1;

            DateTime tempTime = startDate;

            foreach (var file in Directory.GetFiles(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.GfsStorageDirectory, resultCyleTime.ToString("yyyyMMdd") + hour)).OrderBy(x => x))
            {
                // i, j and k each run from 1 to 26, and adding 64 gives 'A' to 'Z', so the names
                // go AAA, AAB, …, AAZ, and the 27th file gets ABA.
                char[] charArray = new char[] { (char)(i + 64), (char)(j + 64), (char)(k + 64) };

                var tempName = new string(charArray);

                File.Copy(file, Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "GRIBFILE." + tempName));

                k++;
                if (k > 26)
                {
                    k = 1;
                    j++;
                    if (j > 26)
                    {
                        j = 1;
                        i++;
                    }
                }

                // Each file counts as 3 hours: with 7 days (168 hours), tempTime first passes
                // endDate after the 57th file, which covers offsets 0 to 168 hours.
                tempTime = tempTime.AddHours(3);

                if (tempTime > endDate)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the run window into namelist.wps and namelist.input by replacing each line whose
        /// trimmed text starts with a known key; a replaced line holds a single value, and all
        /// other lines are kept as they are.
        /// </summary>
        private void createNamelistFiles(DateTime startDate, DateTime endDate)
        {
            string namelistWpsFile = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "namelist.wps");
            string[] namelistWps = File.ReadAllLines(namelistWpsFile, Encoding.UTF8);

            for (int i = 0; i < namelistWps.Count(); i++)
            {
                if (namelistWps[i].Trim().StartsWith("start_date"))
                    namelistWps[i] = "start_date = '" + startDate.ToString("yyyy-MM-dd_HH:mm:ss") + "',";
                if (namelistWps[i].Trim().StartsWith("end_date"))
                    namelistWps[i] = "end_date = '" + endDate.ToString("yyyy-MM-dd_HH:mm:ss") + "',";
            }

            File.WriteAllLines(namelistWpsFile, namelistWps);

            string namelistInputFile = Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "namelist.input");

            // The run length is split into parts: 7 days gives run_days 7 and zeros for the rest,
            // while 2.5 days gives run_days 2 and run_hours 12.
            TimeSpan runTime = TimeSpan.FromDays(WrfRunnerConfiguration.CurrentConfiguration.ForecastDays);

            string[] namelistInput = File.ReadAllLines(namelistInputFile, Encoding.UTF8);

            for (int i = 0; i < namelistInput.Count(); i++)
            {
                if (namelistInput[i].Trim().StartsWith("run_days"))
                    namelistInput[i] = "run_days          = " + runTime.Days + ",";
                if (namelistInput[i].Trim().StartsWith("run_hours"))
                    namelistInput[i] = "run_hours          = " + runTime.Hours + ",";
                if (namelistInput[i].Trim().StartsWith("run_minutes"))
                    namelistInput[i] = "run_minutes          = " + runTime.Minutes + ",";
                if (namelistInput[i].Trim().StartsWith("run_seconds"))
                    namelistInput[i] = "run_seconds          = " + runTime.Seconds + ",";

                // The start and end fields come from the same two dates as namelist.wps, so both
                // namelists describe one window.
                if (namelistInput[i].Trim().StartsWith("start_year"))
                    namelistInput[i] = "start_year          = " + startDate.Year + ",";
                if (namelistInput[i].Trim().StartsWith("start_month"))
                    namelistInput[i] = "start_month          = " + startDate.Month + ",";
                if (namelistInput[i].Trim().StartsWith("start_day"))
                    namelistInput[i] = "start_day          = " + startDate.Day + ",";
                if (namelistInput[i].Trim().StartsWith("start_hour"))
                    namelistInput[i] = "start_hour          = " + startDate.Hour + ",";
                if (namelistInput[i].Trim().StartsWith("start_minute"))
                    namelistInput[i] = "start_minute          = " + startDate.Minute + ",";
                if (namelistInput[i].Trim().StartsWith("start_second"))
                    namelistInput[i] = "start_second          = " + startDate.Second + ",";

                if (namelistInput[i].Trim().StartsWith("end_year"))
                    namelistInput[i] = "end_year          = " + endDate.Year + ",";
                if (namelistInput[i].Trim().StartsWith("end_month"))
                    namelistInput[i] = "end_month          = " + endDate.Month + ",";
                if (namelistInput[i].Trim().StartsWith("end_day"))
                    namelistInput[i] = "end_day          = " + endDate.Day + ",";
                if (namelistInput[i].Trim().StartsWith("end_hour"))
                    namelistInput[i] = "end_hour          = " + endDate.Hour + ",";
                if (namelistInput[i].Trim().StartsWith("end_minute"))
                    namelistInput[i] = "end_minute          = " + endDate.Minute + ",";
                if (namelistInput[i].Trim().StartsWith("end_second"))
                    namelistInput[i] = "end_second          = " + endDate.Second + ",";
            }

            File.WriteAllLines(namelistInputFile, namelistInput);
        }

        /// <summary>
        /// This removes everything the chain produces in the working directory.
        /// </summary>
        private void deleteWrfTemporaryFiles()
        {
            logger.Info("Step 1 - Deleting Files");

            // Directory.GetFiles throws if the working directory is missing, and Execute then logs
            // the run as failed; the GRIBFILE copies come from copyGfsFilesToLocalFolder.
            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "GRIBFILE.*"))
            {
                File.Delete(file);
            }

            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "FILE_*"))
            {
                File.Delete(file);
            }

            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "met_em*"))
            {
                File.Delete(file);
            }

            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "wrfbdy*"))
            {
                File.Delete(file);
            }

            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "wrfinput*"))
            {
                File.Delete(file);
            }

            foreach (var file in Directory.GetFiles(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, "wrfout*"))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Starts the executable in the working directory, waits for it to exit, and saves its
        /// standard output to a .log named after it, such as real.log; the exit code is not read.
        /// </summary>
        private void runProcess(string fileName, string arguments = null)
        {
            Process process = new Process();

            process.StartInfo.FileName = fileName;
            if (arguments != null) process.StartInfo.Arguments = arguments;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WorkingDirectory = WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory;

            process.ErrorDataReceived += new DataReceivedEventHandler(process_ErrorDataReceived);

            process.Start();

            // Standard error is drained asynchronously while standard output is read to the end,
            // so neither pipe can fill up and stall the child process.
            process.BeginErrorReadLine();

            string output = process.StandardOutput.ReadToEnd();

            process.WaitForExit();

            // Overwrites the log left by the previous run of the same executable.
            File.WriteAllText(Path.Combine(WrfRunnerConfiguration.CurrentConfiguration.WorkingDirectory, Path.GetFileNameWithoutExtension(fileName) + ".log"), output);
        }

        /// <summary>
        /// Receives standard error lines and discards them.
        /// </summary>
        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
        }
    }

    /// <summary>
    /// MEF export, so the server can discover this plugin as an IServerPlugin.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class WrfRunnerPlugin : ServerPluginBase
    {
        public override string Name
        {
            get { return "Wrf Runner Plugin"; }
        }

        public override string CronExpression
        {
            get
            {
                // Comes from the cached configuration, so a changed file is not picked up until
                // the process restarts.
                return WrfRunnerConfiguration.CurrentConfiguration.CronExpression;
            }
        }

        public override IJobDetail JobDetail
        {
            get
            {

                // Built once and kept in the base-class field, with the identity "Wrf Runner
                // Plugin Job" in "Group 1".
                if (jobDetail == null)
                    jobDetail = JobBuilder.Create<WrfRunnerJob>()
                            .WithIdentity(Name + " Job", "Group 1")
                            .Build();

                return jobDetail;
            }
        }

        public WrfRunnerPlugin()
        {
            logger = LogManager.GetLogger(typeof(WrfRunnerPlugin));
            status = ServerPluginStatus.Stopped;
        }
    }
}
