using System.Collections.Generic;
using System.IO;
using System.Linq;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI.Work
{
    /// <summary>
    /// The watchers of the open domains' folders; a file created, deleted or renamed in one of them refreshes the
    /// explorer nodes of that domain.
    /// </summary>
    public static class FilesSrv
    {
        public static List<FileSystemWatcher> FileWatchers = new List<FileSystemWatcher>();

        public static void EatEvents(FileSystemEventArgs e)
        {
            var project = UserSettings.Projects.FirstOrDefault(p => e.FullPath.StartsWith(p.RootDirectory));
            var explorer = SolutionHandler.ExplorerAPI as ExplorerWindow;
            if (project != null && explorer != null && !explorer.IsDisposed)
                explorer.UpdateAndRefreshTreeNode(project.GeneralDataDirectory);
        }
    }
}
