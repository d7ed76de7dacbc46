/*
 * Pulls daily forest fire risk files from an FTP directory, loads each new and recent one into the
 * risk database, and then tells outdoor devices to update. Execute lists remote names with a fixed
 * prefix and skips any name already present in local storage. It downloads files whose embedded
 * date is recent, reads their dBase rows, and appends a risk status to each county's AreaAtRisk,
 * creating the area when a georeference with that description exists. If at least one file was
 * downloaded, it walks all outdoors and sends an SMS to eligible ones. A static flag makes an
 * overlapping run return at once, and completion is reported through an IProgress taken from the
 * job data map.
 */
using Common.Logging;
using Quartz;
using CalviNor.Comunication.Domain;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.Plugins.Server.ForestFireRiskDownloader.FTP;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using NetTopologySuite.IO;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.GeographicFeatures.Domain;

namespace CalviNor.Plugins.Server.ForestFireRiskDownloader
{
    public class ForestFireRiskDownloadJob : IJob
    {
        #region Fields


        /// <summary>
        /// Read from the job data map on every run; the cast yields null when the "Progress" entry
        /// is not this type, and the final Report then throws into the outer catch, which only
        /// logs.
        /// </summary>
        private IProgress<Tuple<int, string>> progress;
        private ILog logger = LogManager.GetLogger(typeof(ForestFireRiskDownloadJob));
        private Semaphore _semaphore;
        /// <summary>
        /// Static, so every instance of the job in the process sees the same flag.
        /// </summary>
        private static bool jobInExecution = false;

        #endregion

        public void Execute(IJobExecutionContext context)
        {
            // A run that starts while another is active logs a warning and returns without
            // touching the flag, so the active run still owns resetting it.
            if (jobInExecution)
            {
                logger.Warn("Job already in execution");
                return;
            }
            // Set before the outer try; it is cleared after both catches, so an exception in the
            // run still releases it.
            jobInExecution = true;

            try
            {
                progress = context.JobDetail.JobDataMap["Progress"] as IProgress<Tuple<int, string>>;

                FTPclient ftpClient = null;
                IList<string> directoryList = null;
                IList<string> filesList = null;
                // Counts files downloaded in this run; only a non-zero count triggers the outdoor
                // SMS pass.
                int countOfValidFiles = 0;
                try
                {
                    logger.Info("Try to fetch FTP files");
                    ftpClient = new FTPclient(ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPHost,
                        ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPUsername,
                        ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPPassword);

                    ftpClient.UsePassive = true;
                    ftpClient.CurrentDirectory = ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPDirectory;

                    directoryList = ftpClient.ListDirectory(ftpClient.CurrentDirectory);
                    // The prefix is 12 characters long, which is why the date is read starting at
                    // index 12.
                    filesList = directoryList.Where(name => name.StartsWith("rcm_stats24_")).ToList();

                    // for each file in FTP server
                    //  1. Check if file exists in local storage.
                    //     1.1 If exists - skip it (file is already into database)
                    //     1.2 If not - download it from FTP. After downloaded start processing the file into database             
                    foreach (var file in filesList)
                    {
                        // The local copy doubles as the record of imported files: a name already
                        // stored here is never downloaded or imported again.
                        string localDownloadedFile = Path.Combine(ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPStorageDirectory, file);

                        if (File.Exists(localDownloadedFile) == false)
                        {
                            try
                            {
                                // Characters 12 to 21 must hold a dd-MM-yyyy date; a shorter name
                                // or a bad date throws, and the per-file catch logs it and moves
                                // to the next file.
                                string dateString = file.Substring(12, 10);
                                DateTime date = DateTime.ParseExact(dateString, "dd-MM-yyyy", null);

                                // Dates parse to midnight, so at noon today a file dated two days
                                // ago passes while one dated three days ago fails; skipped files
                                // are not stored locally and are checked again on the next run.
                                if (date > DateTime.Now.AddDays(-3))
                                {
                                    // The download comes before the database import, so if the
                                    // import fails the local file already exists and the file is
                                    // not retried.
                                    ftpClient.Download(ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPDirectory + file, localDownloadedFile, true);
                                    countOfValidFiles++;

                                    // Each file gets its own session, and the areas, georeferences
                                    // and levels are reloaded for each file.
                                    using (ISessionScope session = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                                    {
                                        RiskType riskType;
                                        IRiskManagementDAL dal = new RiskManagementDAL(session);
                                        IGeographicFeaturesDAL geoDal = new GeographicFeaturesDAL(session);

                                        riskType = dal.RiskType.GetByType(CalviNor.RiskManagement.Domain.RiskType.RiskTypes.ForestFireRisk);

                                        // This list grows as rows create new areas, so later rows
                                        // in the same file find them.
                                        IList<AreaAtRisk> areasAtRisk = dal.AreaAtRisk.GetAllByRiskTypeExtended(riskType);
                                        IList<GeoReferenceBase> georeferences = geoDal.GeoReferenceBase.GetAll();
                                        IList<RiskLevel> levels = dal.RiskLevel.GetAllSortByNameOrder(CalviNor.RiskManagement.Domain.RiskType.RiskTypes.ForestFireRisk);

                                        DbaseFileReader dbReader = new DbaseFileReader(localDownloadedFile);
                                        DbaseFileHeader header = dbReader.GetHeader();
                                        String countyCode;
                                        int riskLevel;
                                        IEnumerator enumerator = dbReader.GetEnumerator();
                                        
                                        while (enumerator.MoveNext())
                                        {
                                            ArrayList record = enumerator.Current as ArrayList;
                                            // Column 0 is matched against a georeference
                                            // Description, and column 13 is converted to the
                                            // integer compared with RiskLevel.Level.
                                            countyCode = record[0].ToString();
                                            riskLevel = Convert.ToInt32(record[13]);
                                            // The status is dated a day and a half after the file
                                            // date, i.e. noon of the following day.
                                            DateTime statusDate = date.AddDays(1.5);

                                            try
                                            {
                                                // SingleOrDefault throws when two areas share the
                                                // description; the row catch logs it and the loop
                                                // continues with the next row.
                                                var areaAtRisk = areasAtRisk
                                                    .Where(a => a.GeoReferenceBase.Description == countyCode && a.RiskType == riskType)
                                                    .SingleOrDefault();

                                                if (areaAtRisk == null)
                                                {
                                                    var georeference = georeferences.Where(reference => reference.Description == countyCode).SingleOrDefault();

                                                    if (georeference != null)
                                                    {
                                                        areaAtRisk = new AreaAtRisk(georeference, riskType);

                                                        // Save and add it before changes
                                                        session.Save(areaAtRisk);
                                                        session.Flush();
                                                        // Adding the saved area to the cached list makes a
                                                        // repeated county code in the same file reuse it
                                                        // instead of creating a second area.
                                                        areasAtRisk.Add(areaAtRisk);
                                                    }
                                                }

                                                if (areaAtRisk != null)
                                                {
                                                    // A status is only added when it is strictly newer
                                                    // than the area's last one, so importing a file with
                                                    // the same or an older date adds nothing.
                                                    if (areaAtRisk.LastStatus == null || (areaAtRisk.LastStatus != null && DateTime.Compare(statusDate, areaAtRisk.LastStatus.Date) > 0))
                                                    {
                                                        // An unknown level gives a null risk, and no status
                                                        // is added for that row.
                                                        var risk = levels.Where(level => level.Level == riskLevel).SingleOrDefault();

                                                        if (risk != null)
                                                        {
                                                            areaAtRisk.AddNewState(new RiskStatus(statusDate, risk));
                                                            session.SaveOrUpdate(areaAtRisk);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failing row is logged with its county code and
                                                // does not stop the rest of the file.
                                                logger.Error("Error processing risk for (AreaCode = " + countyCode + ").\n", ex);
                                            }
                                        }
                                    }

                                    logger.Info("Downloaded file from FTP (" + file + ") and was successfully added into the database.");
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error("Download Failed of file " + file, ex);
                            }
                        }
                    }

                    // The SMS pass runs only when this run downloaded at least one file.
                    if (countOfValidFiles > 0)
                    {
                        using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                        {
                            var dal = new RiskManagementDAL(scope);
                            foreach (var outdoor in dal.Outdoor.GetAll())
                            {
                                var countyAreaAtRisk = dal.AreaAtRisk.GetAreaAtRiskByRiskType(outdoor.County, CalviNor.RiskManagement.Domain.RiskType.RiskTypes.ForestFireRisk);
                                if (countyAreaAtRisk != null && countyAreaAtRisk.LastStatus != null && outdoor.AutomaticUpdateMode && outdoor.Operational)
                                {
                                    // Only day-of-year values are compared; a file dated yesterday
                                    // gives a status at noon today, which matches.
                                    if (countyAreaAtRisk.LastStatus.Date.DayOfYear == DateTime.Now.DayOfYear)
                                    {
                                        // At most one SMS per outdoor per day: outdoors whose last
                                        // status update falls on today's day-of-year are skipped.
                                        if (outdoor.LastStatus == null || outdoor.LastStatus.UpdateDate.DayOfYear != DateTime.Now.DayOfYear)
                                        {
                                            // Sends the county's latest risk level with mid
                                            // priority, through the same session scope.
                                            OutdoorHandler.SendSMSToOutdoorToUpdatePointerDefiningLevel(scope, outdoor, countyAreaAtRisk.LastStatus.RiskLevel.Level, SMSMessage.SMSPriorityTypes.Mid);
                                        }
                                    }
                                }
                            }                            
                        }
                    }
                }
                catch (Exception ex)
                {                    
                    // A failure to connect, list or run the SMS pass lands here and ends the
                    // remaining work for this run.
                    logger.Error("Download failure: The FTP files were not successfully downloaded.\n", ex);
                }

                // Reports 100 even when the downloads failed, since the inner catch only logs.
                progress.Report(Tuple.Create<int, string>(100, "Finished"));
            }
            catch (Exception ex)
            {
                logger.Error("Unknown exception during Forest Fire Risk Download", ex);
            }

            jobInExecution = false;
        }

    }
}
