/*
 * Scans configured directories for new HDF model output files and ASCII time-series files and
 * imports them into the database. Execute loads both lists of directory settings in one session
 * scope, then passes each setting to checkHdfFileToImport or checkTimeSeriesFileToImport inside
 * its own try, so one failing directory does not stop the others. A file counts as imported once
 * an ImportedFile record with its source path is saved, and each file is imported in its own
 * session scope that is rolled back on failure. HDF files can first be copied or moved to a
 * storage directory under a date-prefixed name, while time-series files are moved or deleted after
 * a successful import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using Common.Logging;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using Quartz;

namespace MOHID.Operational.Business
{
    public class ImportFileFromDriveJob : IJob
    {
        /// <summary>
        /// Static, so it is shared by every instance of the job: while one run is in progress, any
        /// later Execute call returns at once without logging or scanning.
        /// </summary>
        private static bool jobInAction = false;

        /// <summary>
        /// Imports the new files found in the configured directories to DB.
        /// </summary>
        public void Execute(IJobExecutionContext context)
        {
            if (!jobInAction)
            {

                ILog log = LogManager.GetLogger(typeof(ImportFileFromDriveJob));
                jobInAction = true;

                log.Info("Checking for new files to import: Start\n");
                try
                {
                    // Both setting lists are read before any file is touched, and the session is
                    // closed before the per-file work opens its own scopes.
                    IList<ImportFileFromDrive> listImportFileConfigurationHDFs, listImportFilePathTimeSeries;
                    using (var session = BDManagerBaseClass.Instance.NewISessionScope(false))
                    {
                        var operationalDAL = new OperationalDAL(session);
                        listImportFileConfigurationHDFs = operationalDAL.ImportFileFromLocalDrive.GetAllHDF();
                        listImportFilePathTimeSeries = operationalDAL.ImportFileFromLocalDrive.GetAllTimeSeries();
                    }

                    foreach (ImportFileFromDrive importFilePath in listImportFileConfigurationHDFs)
                    {
                        try
                        {
                            checkHdfFileToImport(importFilePath);
                        }
                        catch (Exception e)
                        {
                            log.Error("Error Importing File from directory - HDF File to Import! ", e);
                        }
                    }

                    foreach (ImportFileFromDrive importFilePath in listImportFilePathTimeSeries)
                    {
                        try
                        {
                            checkTimeSeriesFileToImport(importFilePath, context);
                        }
                        catch (Exception e)
                        {
                            log.Error("Error Importing File from directory - Time Series File to Import! ", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error Importing File from directory", e);
                }
                finally
                {
                    // Reset in finally so an exception during a run cannot block every later run.
                    jobInAction = false;
                    log.Info("Checking for new files to import: End\n");
                }
            }
        }

        /// <summary>
        /// Imports new HDF files from one configured directory, oldest first, each in its own
        /// session scope, optionally extracting time series and copying or moving the file to
        /// storage before import.
        /// </summary>
        private void checkHdfFileToImport(ImportFileFromDrive importFileConfiguration)
        {
            ILog log = LogManager.GetLogger(typeof(ImportFileFromDriveJob));
            SearchOption searchOption = SearchOption.TopDirectoryOnly;
            IList<ImportedFile> importedHDFs;

            if(importFileConfiguration.CheckSubDirectory)
            {
                searchOption = SearchOption.AllDirectories;
            }

            // A missing directory makes this throw, and the error is logged by the per-setting
            // catch in Execute.
            string[] selectedHDFs = Directory.GetFiles(importFileConfiguration.Directory,
                importFileConfiguration.FileFilter, searchOption);
            
            using (var session = BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                var operationalDAL = new OperationalDAL(session);
                importedHDFs = operationalDAL.ImportedFile.GetAll();
            }

            IList<string> importedFileNames = importedHDFs.Select(f => f.FullFileName).ToList();
            // A file is selected only if its full path is not yet recorded, it was last written
            // within FilterByCreationDate hours, and it is not locked; with a value of 24, a file
            // written 30 hours ago is ignored.
            IList<string> fileOrderBy = selectedHDFs.Where(
                f => !importedFileNames.Contains(f) && (DateTime.Now - new FileInfo(f).LastWriteTime).TotalHours <= importFileConfiguration.FilterByCreationDate && !FileHandler.IsFileLocked(f))
                .ToList();

            // Oldest last write time first, so files are imported in the order they were produced.
            foreach (string tempFile in fileOrderBy.OrderBy(x => new FileInfo(x).LastWriteTime))
            {
                string currentFile = tempFile;
                log.Info("Found new file to import: " + tempFile + "\n");

                // Copy wins when both flags are set; if copying or moving fails, the helper
                // returns the source path and the import runs on the source file.
                if (importFileConfiguration.CopyFileToStoreDirectory)
                {
                    currentFile = copyHdfFilesToStorageDirectory(tempFile, importFileConfiguration.StorageDirectory);
                }
                else if (importFileConfiguration.MoveFileToStoreDirectory)
                {
                    currentFile = moveHdfFilesToStorageDirectory(tempFile, importFileConfiguration.StorageDirectory);
                }

                using (var session = BDManagerBaseClass.Instance.NewISessionScope(true))
                {
                    try
                    {
                        ModelledHDFFileHandler.InsertHDFFileIntoDB(currentFile, importFileConfiguration.ModelDomain, TimeSpan.FromHours(importFileConfiguration.SpinUpHours));
                        
                        if (importFileConfiguration.ExtractTimeSeries)
                            ModelledHDFFileHandler.ExtractTimeseriesIntoDB(currentFile, importFileConfiguration.ModelDomain, TimeSpan.FromHours(importFileConfiguration.SpinUpHours));

                        RecentEventsManager.LogEvent("Imported: " + Path.GetFileName(currentFile));
                        // The record holds the source path, not the stored one, because later
                        // scans compare against paths found in the source directory.
                        session.SaveOrUpdate(new ImportedFile(tempFile));
                    } catch (Exception ex)
                    {
                        // No ImportedFile is saved, so a file still present in the source
                        // directory is picked up again on a later run.
                        session.RollbackAndClose();
                        log.Error("Error on importing HDFs file: Rollback", ex);

                        // The stored copy is removed only if it was copied, differs from the
                        // source and exists. A moved file is the only copy and stays in storage.
                        // The source file itself is never deleted here.
                        if (string.Compare(tempFile, currentFile, StringComparison.InvariantCulture) != 0 && File.Exists(currentFile) && importFileConfiguration.CopyFileToStoreDirectory)
                        {
                            FileHandler.DeleteFileSafe(currentFile);
                            log.Info("Deleting file: " + currentFile);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Imports new ASCII time-series files from one directory, reporting progress through the
        /// job's status object, then moves or deletes each file that was imported.
        /// </summary>
        private void checkTimeSeriesFileToImport(ImportFileFromDrive file, IJobExecutionContext context)
        {
            ILog log = LogManager.GetLogger(typeof(ImportFileFromDriveJob));
            SearchOption searchOption = SearchOption.TopDirectoryOnly;
            IList<ImportedFile> importedTS = new List<ImportedFile>();

            if(file.CheckSubDirectory)
            {
                searchOption = SearchOption.AllDirectories;
            }

            string[] selectedTS = Directory.GetFiles(file.Directory, file.FileFilter, searchOption);

            // The database is queried only when files were found; otherwise the list stays empty
            // and the loop below does nothing.
            if (selectedTS.Length != 0)
            {
                using (var session = BDManagerBaseClass.Instance.NewISessionScope(true))
                {
                    var operationalDAL = new OperationalDAL(session);
                    importedTS = operationalDAL.ImportedFile.GetAll();
                }
            }

            foreach (string fileTS in selectedTS)
            {
                // The match depends on how ImportedFile defines equality, since a new instance
                // built from the path is compared against the stored records.
                if (importedTS.Contains(new ImportedFile(fileTS)))
                {
                    log.Info("File already imported: " + fileTS + "\n");
                    continue;
                }
                else
                {
                    log.Info("Found new file: " + fileTS + "\n");
                }

                // Locked files are skipped without a log entry and are retried on a later run.
                if (FileHandler.IsFileLocked(fileTS))
                {
                    continue;
                }

                // The status comes from the job data under "ProgressStatus" and moves through 16,
                // 44, 61, 83 and 98 percent as the file passes each stage.
                IProgressStatus status = context.JobDetail.JobDataMap["ProgressStatus"] as ProgressStatus;
                status.HasPercentage = true;
                status.TaskName = Path.GetFileName(fileTS);
                status.PercentageCompleted = 16.0;


                // Skips files last written at or before now minus FilterByCreationDate hours: with
                // 24, a file written 25 hours ago compares as earlier, returns a negative value
                // and is skipped.
                if (CompareFileDates(new FileInfo(fileTS), DateTime.Now.AddHours(-file.FilterByCreationDate)) <= 0)
                {
                    continue;
                }

                // Set inside the try; the catch always continues, so it is assigned wherever it is
                // used below.
                string destinationFile;

                using (var session = BDManagerBaseClass.Instance.NewISessionScope(true))
                {
                    try
                    {
                        var timeSeriesFile = TimeSeriesHandler.GetFromASCIIFile(fileTS);

                        // Uses the first series' start and end dates. A file that holds no series, or a
                        // null instant, fails like an import: it is left in place and the next files go on.
                        destinationFile =
                            timeSeriesFile[0].StartInstant.Value.ToString("yyyyMMdd") + "_" +
                            timeSeriesFile[0].EndInstant.Value.ToString("yyyyMMdd") + "_" + Path.GetFileName(fileTS);

                        SharedDAL sharedDAL = new SharedDAL(session);

                        status.PercentageCompleted = 44.0;

                        var monStation = TimeSeriesHandler.GetStationFromASCIIFile(fileTS);

                        // The station named in the file is looked up as a Sensor and created in
                        // this session when it is not found, so the series below always have a
                        // station.
                        var dbStation = sharedDAL.MonitoringStation.GetByNameAndType(monStation.Name, MonitoringStation.MonitoringStationTypes.Sensor);
                        if (dbStation == null)
                        {
                            dbStation = new MonitoringStation(monStation.Name,
                                MonitoringStation.MonitoringStationTypes.Sensor);
                            session.Save(dbStation);
                        }

                        status.PercentageCompleted = 61;

                        foreach (var t in timeSeriesFile)
                        {
                            TimeSeriesHandler.BestTimeSeriesToDataBase(session, dbStation, t);
                        }

                        status.PercentageCompleted = 83;

                        RecentEventsManager.LogEvent("Imported: " + Path.GetFileName(fileTS));
                        session.SaveOrUpdate(new ImportedFile(fileTS));
                    }
                    catch (Exception ex)
                    {
                        session.RollbackAndClose();
                        log.Error("Error on importing TimeSeries file: Rollback", ex);
                        // Skips the move or delete, so a file that failed to import stays where it
                        // was.
                        continue;
                    }


                    status.PercentageCompleted = 98;

                    // Move wins over delete; a failure in either is only logged, because the
                    // ImportedFile record is already in the session and the file will not be
                    // imported again.
                    if (file.MoveFileToStoreDirectory)
                    {
                        try
                        {
                            // File.Move throws when the target name already exists, and the file
                            // then stays in the source directory.
                            File.Move(fileTS, Path.Combine(file.StorageDirectory, destinationFile));
                        }
                        catch (Exception e)
                        {
                            log.Error("Importing TS file from directory: Copy " + Path.GetFileName(fileTS), e);
                        }
                    }
                    else if (file.DeleteFileAfterImport)
                    {
                        try
                        {
                            FileHandler.DeleteFileSafe(fileTS);
                        }
                        catch (Exception e)
                        {
                            log.Error("Importing TS file from directory: Delete " + Path.GetFileName(fileTS), e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Negative when the file was last written before date, zero when equal, positive when
        /// after.
        /// </summary>
        int CompareFileDates(FileInfo file, DateTime date)
        {
            return DateTime.Compare(file.LastWriteTime, date);
        }

        #region Utils

        /// <summary>
        /// Creates the storage folder if needed and copies the file under a name made of its start
        /// and end days (yyyyMMdd) read from the "/Results" group, then the original name. On any
        /// failure it logs and returns the source path, which the caller then imports.
        /// </summary>
        private string copyHdfFilesToStorageDirectory(string currentFile, string destinationFolder)
        {
            ILog log = LogManager.GetLogger(typeof(ImportFileFromDriveJob));

            if (!Directory.Exists(destinationFolder))
            {
                try
                {
                    Directory.CreateDirectory(destinationFolder);
                }
                catch (Exception e)
                {
                    log.Error("Importing HDF file from directory: Error on Copy - Fail to create new directory" + currentFile, e);
                    return currentFile;
                }
            }
            try
            {
                string destinationFile;
                // The HDF file is disposed before File.Copy runs on it.
                using (var file = HDFFileHandler.LoadGridBasedHDFFile(currentFile, "/Results", true))
                {
                    var newfileName = file.StartInstant.ToString("yyyyMMdd") + "_" + file.FinalInstant.ToString("yyyyMMdd") + "_" + Path.GetFileName(currentFile);
                    log.Info("Found new file: " + newfileName);

                    destinationFile = Path.Combine(destinationFolder, newfileName);
                }

                // Overwrites an earlier copy with the same date-prefixed name.
                File.Copy(currentFile, destinationFile, true);

                return destinationFile ;
            }
            catch (Exception e)
            {
                log.Error("Importing HDF file from directory: Error on Copy " + currentFile, e);
                return currentFile;
            }
        }

        /// <summary>
        /// Same naming and fallback as the copy helper, but moves the file; File.Move without
        /// overwrite throws if the target exists, so the source path is returned and the file stays
        /// in place.
        /// </summary>
        private string moveHdfFilesToStorageDirectory(string currentFile, string destinationFolder)
        {
            ILog log = LogManager.GetLogger(typeof(ImportFileFromDriveJob));

            if (!Directory.Exists(destinationFolder))
            {
                try
                {
                    Directory.CreateDirectory(destinationFolder);
                }
                catch (Exception e)
                {
                    log.Error("Importing HDF file from directory: Error on Move - Fail to create new directory" + currentFile, e);
                    return currentFile;
                }
            }
            try
            {
                string destinationFile;
                // The HDF file is disposed before File.Move runs on it.
                using (var file = HDFFileHandler.LoadGridBasedHDFFile(currentFile, "/Results", true))
                {
                    var newfileName = file.StartInstant.ToString("yyyyMMdd") + "_" + file.FinalInstant.ToString("yyyyMMdd") + "_" + Path.GetFileName(currentFile);
                    log.Info("Found new file: " + newfileName);

                    destinationFile = Path.Combine(destinationFolder, newfileName);
                }

                File.Move(currentFile, destinationFile);

                return destinationFile;
            }
            catch (Exception e)
            {
                log.Error("Importing HDF file from directory: Error on Move " + currentFile, e);
                return currentFile;
            }
        }

        #endregion
    }

}
