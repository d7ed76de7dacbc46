/*
 * Keeps one file system watcher per project folder in the shared FilesSrv.FileWatchers list, and
 * routes folder changes back into the explorer tree. InitializeProjectWatcher replaces any watcher
 * already on the GeneralDataDirectory, DataDirectory and ResDirectory folders. Each new watcher
 * forwards created, deleted and renamed entries, including those in subfolders, to
 * FilesSrv.EatEvents. UpdateAndRefreshTreeNode can be called from any thread: it moves the work to
 * the tree's UI thread, selects the project that owns the given general data folder, and rebuilds
 * the layer tree.
 */
using CalviNor.Studio.API;
using CalviNor.Utils;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.FileAssociation;
using MOHID.Studio.UI.Work;
using Ninject;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.Studio.UI
{
    public partial class ExplorerWindow : DockContent, IExplorerWindowAPI
    {

        public void InitializeProjectWatcher(MOHID.Studio.Domain.Project p)
        {
            // Walks backward so RemoveAt does not shift entries not yet checked. Paths are
            // compared as exact strings, so the same folder written differently, say with a
            // trailing backslash, is not replaced.
            int numWatchers = FilesSrv.FileWatchers.Count;
            for (int i = numWatchers - 1; i >= 0; i--) if (FilesSrv.FileWatchers[i].Path == p.GeneralDataDirectory) { FilesSrv.FileWatchers[i].EnableRaisingEvents = false; FilesSrv.FileWatchers[i].Dispose(); FilesSrv.FileWatchers.RemoveAt(i); }

            FileSystemWatcher watcher = new FileSystemWatcher();
            watcher.Path = p.GeneralDataDirectory;
            watcher.Filter = "*.*";
            // Only name changes are reported: creating, deleting or renaming a file or folder, not
            // edits to file contents.
            watcher.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.FileName;
            watcher.EnableRaisingEvents = true;
            watcher.IncludeSubdirectories = true;
            // These handlers run on a thread-pool thread, not on the UI thread.
            watcher.Deleted += (_, e) => FilesSrv.EatEvents(e);
            watcher.Created += (_, e) => FilesSrv.EatEvents(e);
            watcher.Renamed += (_, e) => FilesSrv.EatEvents(e);

            FilesSrv.FileWatchers.Add(watcher);

            numWatchers = FilesSrv.FileWatchers.Count;
            // This loop also sees the watcher just added, so if DataDirectory equals
            // GeneralDataDirectory, that watcher is disposed and only the new one remains for the
            // path.
            for (int i = numWatchers - 1; i >= 0; i--) if (FilesSrv.FileWatchers[i].Path == p.DataDirectory) { FilesSrv.FileWatchers[i].EnableRaisingEvents = false; FilesSrv.FileWatchers[i].Dispose(); FilesSrv.FileWatchers.RemoveAt(i); }
            watcher = new FileSystemWatcher();
            watcher.Path = p.DataDirectory;
            watcher.Filter = "*.*";
            watcher.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.FileName;
            watcher.EnableRaisingEvents = true;
            watcher.IncludeSubdirectories = true;
            watcher.Deleted += (_, e) => FilesSrv.EatEvents(e);
            watcher.Created += (_, e) => FilesSrv.EatEvents(e);
            watcher.Renamed += (_, e) => FilesSrv.EatEvents(e);
            FilesSrv.FileWatchers.Add(watcher);



            numWatchers = FilesSrv.FileWatchers.Count;
            for (int i = numWatchers - 1; i >= 0; i--) if (FilesSrv.FileWatchers[i].Path == p.ResDirectory) { FilesSrv.FileWatchers[i].EnableRaisingEvents = false; FilesSrv.FileWatchers[i].Dispose(); FilesSrv.FileWatchers.RemoveAt(i); }
            watcher = new FileSystemWatcher();
            watcher.Path = p.ResDirectory;
            watcher.Filter = "*.*";
            watcher.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.FileName;
            watcher.EnableRaisingEvents = true;
            watcher.IncludeSubdirectories = true;
            watcher.Deleted += (_, e) => FilesSrv.EatEvents(e);
            watcher.Created += (_, e) => FilesSrv.EatEvents(e);
            watcher.Renamed += (_, e) => FilesSrv.EatEvents(e);

            FilesSrv.FileWatchers.Add(watcher);           
        }

        public void UpdateAndRefreshTreeNode(string directory)
        {
            // BeginInvoke queues the update and returns at once, so the tree may still be
            // unchanged when this method returns.
            if (LayersTreeView.InvokeRequired)
                LayersTreeView.BeginInvoke((MethodInvoker)delegate () { updateTreeNodeFolder(directory); });
            else updateTreeNodeFolder(directory);
        }


        private void updateTreeNodeFolder(string directory)
        {
            // First throws InvalidOperationException when no project in UserSettings.Projects has
            // this general data folder. SelectedProject is set before the three tree calls run.
            SelectedProject = Domain.UserSettings.Projects.First(p => p.GeneralDataDirectory == directory);


            ClearTreeviewAfterDelete();
            UpdateItemsForLayerTree();
            RefreshLayerExplorer();
        }
    }
}
