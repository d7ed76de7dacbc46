/*
 * Validates edits to model domains and watched folders by returning an empty string when every
 * rule passes, or else the message of the first rule that fails. Both watched-folder validators
 * first run validateFileWatcher, which checks the directory, the filter and duplicates, and then
 * add their own storage-directory rules. Duplicate checks skip the edited object itself, so
 * re-validating an object that is already in the list does not report it as its own duplicate.
 */
using System.Collections.Generic;
using System.Linq;
using MOHID.Operational.Domain;

namespace MOHID.Operational.Business
{
    /// <summary>
    /// Validators of the edit dialogs: each returns an empty string when the object is valid,
    /// otherwise the message for the first rule that fails.
    /// </summary>
    public static class ObjectValidator
    {
        public static string ValidateModelDomain(ModelDomain modelDomain, IList<ModelDomain> allModelDomains)
        {
            if (string.IsNullOrEmpty(modelDomain.Name))
            {
                return "No name given";
            }
            else if (allModelDomains.Any(md => md.Equals(modelDomain) == false && md.Name == modelDomain.Name))
            {
                // ModelDomain.Equals compares stored IDs, so another loaded copy of the edited
                // domain is skipped, while an unsaved domain (ID 0) skips only itself; names are
                // compared exactly and case-sensitively.
                return "A Model Domain with the same name already exists";
            }
            else if (modelDomain.EnableScheduling && string.IsNullOrEmpty(modelDomain.CronExpression))
            {
                // A cron expression is required only when scheduling is enabled, since
                // ModelManager builds the trigger from it.
                return "No cron expression given for the scheduling";
            }
            else if (modelDomain.CleanUpLocalProject && string.IsNullOrEmpty(modelDomain.StorageDirectory))
            {
                return "No storage directory given for the results";
            }

            return string.Empty;
        }

        public static string ValidateFileWatcherTS(ImportFileFromDrive fileWatcher, IList<ImportFileFromDrive> allFileWatchers)
        {
            string error = validateFileWatcher(fileWatcher, allFileWatchers);
            // Moving a time-series file needs a storage directory, but copying does not; this
            // check runs only when the shared checks pass.
            if (error == string.Empty && fileWatcher.MoveFileToStoreDirectory && string.IsNullOrEmpty(fileWatcher.StorageDirectory))
            {
                return "No storage directory given";
            }

            return error;
        }

        public static string ValidateFileWatcherHDF(ImportFileFromDrive fileWatcher, IList<ImportFileFromDrive> allFileWatchers)
        {
            string error = validateFileWatcher(fileWatcher, allFileWatchers);
            if (error != string.Empty)
            {
                return error;
            }
            else if (fileWatcher.ModelDomain == null)
            {
                // An HDF watcher must name the domain that its files are imported into.
                return "Model Domain is not selected";
            }
            else if ((fileWatcher.CopyFileToStoreDirectory || fileWatcher.MoveFileToStoreDirectory) && string.IsNullOrEmpty(fileWatcher.StorageDirectory))
            {
                return "No storage directory given";
            }

            return string.Empty;
        }

        private static string validateFileWatcher(ImportFileFromDrive fileWatcher, IList<ImportFileFromDrive> allFileWatchers)
        {
            if (string.IsNullOrEmpty(fileWatcher.Directory))
            {
                return "No directory given";
            }
            else if (string.IsNullOrEmpty(fileWatcher.FileFilter))
            {
                return "No file filter given";
            }
            else if (allFileWatchers.Any(fw => fw.Equals(fileWatcher) == false && fw.Directory == fileWatcher.Directory && fw.FileFilter == fileWatcher.FileFilter))
            {
                // ImportFileFromDrive has no Equals override, so only the same instance is
                // skipped; two watchers clash when both their directory and filter strings match
                // exactly.
                return "The directory is already watched with the same filter";
            }

            return string.Empty;
        }
    }
}
