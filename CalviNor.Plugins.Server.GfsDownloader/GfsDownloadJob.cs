/*
 * Runs one scheduled GFS cycle: it downloads forecast files, optionally converts each download
 * directory into a single HDF5 file, and optionally registers that file and its time series in the
 * operational database. The 3D branch runs first and the surface branch second. Each branch goes
 * through the same steps: download, check that the directory exists, convert, find or create the
 * model domain, insert the file, and extract time series. Every setting is read from the shared
 * GfsDownloadConfiguration.CurrentConfiguration. A static flag keeps a second firing from starting
 * while a run is still active.
 */
using System;
using CalviNor.Plugins.Server.Base;
using CalviNor.Server;
using Common.Logging;
using MOHID.Operational.Business.GFS;
using MOHID.Operational.DAL;
using Quartz;

namespace CalviNor.Plugins.Server.GfsDownloader
{
    public class GfsDownloadJob : IJob
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(GfsPlugin));
        #region Data members
        /// <summary>
        /// Static, so the flag is shared by every GfsDownloadJob instance in the process, even
        /// though Quartz creates a new job object for each firing.
        /// </summary>
        private static bool jobInExecution = false;
        IProgress<Tuple<int, string>> progress = null;
        #endregion

        public void Execute(IJobExecutionContext context)
        {
            // If another instance of this job is running, return
            if (jobInExecution)
            {
                logger.Warn("Job already in execution");
                return;
            }

            // The flag is set before any work starts, so a trigger that fires while downloads are
            // still running returns at the check above.
            jobInExecution = true;

            // Execute contents
            try
            {
                // Try to get the progress object. 
                progress = context.JobDetail.JobDataMap["Progress"] as IProgress<Tuple<int, string>>;

                // 3D download
                if (GfsDownloadConfiguration.CurrentConfiguration.Download3D)
                {
                    // The returned directory path drives the rest of this branch, and its folder
                    // name becomes part of the HDF5 file name. The final argument is false here
                    // and true in the surface branch.
                    string downloadDir = GfsDownloadHandler.DownloadGfsFiles(GfsDownloadConfiguration.CurrentConfiguration.StorageDirectoryBin,
                        GfsDownloadConfiguration.CurrentConfiguration.ForecastDays,
                        GfsDownloadConfiguration.CurrentConfiguration.MaxParallelThreads, false);

                    // If the returned path is not an existing directory, conversion and database
                    // steps are skipped for this branch without logging.
                    if (System.IO.Directory.Exists(downloadDir) && GfsDownloadConfiguration.CurrentConfiguration.ConvertToHDF5)
                    {
                        // For example, a download directory ending in "run1" yields
                        // "GFS_run1.hdf5" inside StorageDirectoryHdf.
                        string hdfFile = System.IO.Path.Combine(GfsDownloadConfiguration.CurrentConfiguration.StorageDirectoryHdf,
                            "GFS_" + System.IO.Path.GetFileName(downloadDir) + ".hdf5");

                        string convStatus = GfsDownloadHandler.ConvertGfsFileToHDF(downloadDir, hdfFile, GfsDownloadConfiguration.CurrentConfiguration.PathToWgribTool, false);

                        // Database steps run only when the conversion status is null or empty; any
                        // other returned text skips them silently.
                        if (String.IsNullOrEmpty(convStatus) && GfsDownloadConfiguration.CurrentConfiguration.InsertIntoDataBase)
                        {
                            MOHID.Operational.Domain.ModelDomain selectedDomain;

                            using (var session = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
                            {
                                var dal = new OperationalDAL(session);
                                // Looked up by fixed name. On the first run it is created and
                                // saved, so later runs reuse the same domain row.
                                selectedDomain = dal.ModelDomain.GetByName("GFS_World_0.5");
                                // If it does not exist, create it.
                                if (selectedDomain == null)
                                {
                                    selectedDomain = new MOHID.Operational.Domain.ModelDomain("GFS_World_0.5", MOHID.Operational.Domain.ModelDomain.ModelTypes.GFS);
                                    session.Save(selectedDomain);
                                }
                            }

                            // 3D Results file
                            MOHID.Operational.Business.ModelledHDFFileHandler.InsertHDFFileIntoDB(hdfFile, selectedDomain);

                            // Extraction reads the same HDF5 file and domain, after the file
                            // itself has been inserted.
                            if (GfsDownloadConfiguration.CurrentConfiguration.ExtractTimeSeries)
                            {
                                // Time series
                                MOHID.Operational.Business.ModelledHDFFileHandler.ExtractTimeseriesIntoDB(hdfFile, selectedDomain);
                            }
                        }
                    }
                }

                // Surface download
                if (GfsDownloadConfiguration.CurrentConfiguration.DownloadSurface)
                {
                    // 0.25 degree surface download
                    string downloadDir = GfsDownloadHandler.DownloadGfsFiles(GfsDownloadConfiguration.CurrentConfiguration.SurfaceStorageDirectoryBin,
                        GfsDownloadConfiguration.CurrentConfiguration.ForecastDays,
                        GfsDownloadConfiguration.CurrentConfiguration.MaxParallelThreads, true);

                    if (System.IO.Directory.Exists(downloadDir) && GfsDownloadConfiguration.CurrentConfiguration.ConvertToHDF5)
                    {
                        // There is no underscore after "GFS_Surface", so a directory named "run1"
                        // gives "GFS_Surfacerun1.hdf5" in SurfaceStorageDirectoryHdf.
                        string hdfFile = System.IO.Path.Combine(GfsDownloadConfiguration.CurrentConfiguration.SurfaceStorageDirectoryHdf,
                            "GFS_Surface" + System.IO.Path.GetFileName(downloadDir) + ".hdf5");

                        string convStatus = GfsDownloadHandler.ConvertGfsFileToHDF(downloadDir, hdfFile, GfsDownloadConfiguration.CurrentConfiguration.PathToWgribTool, true);

                        if (String.IsNullOrEmpty(convStatus) && GfsDownloadConfiguration.CurrentConfiguration.InsertIntoDataBase)
                        {

                            MOHID.Operational.Domain.ModelDomain selectedDomain;

                            using (var session = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
                            {
                                var dal = new OperationalDAL(session);
                                // The surface data uses its own domain, separate from the 3D
                                // branch's "GFS_World_0.5".
                                selectedDomain = dal.ModelDomain.GetByName("GFS_World_0.25");
                                // If it does not exist, create it.
                                if (selectedDomain == null)
                                {
                                    selectedDomain = new MOHID.Operational.Domain.ModelDomain("GFS_World_0.25", MOHID.Operational.Domain.ModelDomain.ModelTypes.GFS);
                                    session.Save(selectedDomain);
                                }
                            }

                            // Surface results file
                            MOHID.Operational.Business.ModelledHDFFileHandler.InsertHDFFileIntoDB(hdfFile, selectedDomain);

                            if (GfsDownloadConfiguration.CurrentConfiguration.ExtractTimeSeries)
                            {
                                // Time series
                                MOHID.Operational.Business.ModelledHDFFileHandler.ExtractTimeseriesIntoDB(hdfFile, selectedDomain);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // One try block covers both branches, so an exception in the 3D branch also skips
                // the surface branch. The exception is logged and not rethrown.
                logger.Error("Unknown error during GFS download", ex);
            }
            finally
            {
                // The flag is cleared even after a failure, so the next scheduled firing can run.
                jobInExecution = false;
            }
        }
    }
}
