/*
 * Keeps an in-memory list of recently used files, loaded once from the database when the single
 * instance is built, and writes each change back to storage. Callers reach it through Instance,
 * which creates the object on first use. Query methods filter the cached list and return the
 * matches newest access first. AddFile, RemoveFile and ClearAllRecentFiles update the cache, write
 * through a new session scope, then raise RecentFileListChanged so listeners can reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Shared.Business
{
    public sealed class RecentFileManager
    {
        //singleton
        private static RecentFileManager _instance = null;
        public RecentFileManager()
        {

         
            // _instance is assigned only at the end of this constructor, so calling it directly
            // after Instance has been read throws.
            if (_instance != null)
                throw new System.Exception("This is a Singleton, use Instance instead...");

         
            using (ISessionScope ss = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ISharedDAL sharedDAL = new SharedDAL(ss);
                // The loaded list becomes the cache that every query and change below works on.
                recentFiles = sharedDAL.RecentFile.GetAll();
            }

            if (this.RecentFileListChanged != null)
                this.RecentFileListChanged(this, new EventArgs());

            _instance = this;
        }

        public static RecentFileManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RecentFileManager();
                return _instance;
            }

        }

        private IList<RecentFile> recentFiles;

        public event EventHandler<EventArgs> RecentFileListChanged;

        #region Methods

        public IList<RecentFile> GetFilesByType(FileTypes fileType)
        {
            var files = 
                from x in recentFiles
                where x.FileType == fileType
                orderby x.LastAccessTime descending
                select x;
            // ToList copies the matches into a new list, so callers can change the returned list
            // without altering the cache.
            return files.ToList();
        }

        public IList<RecentFile> GetFilesByType(IList<FileTypes> fileTypes)
        {
            var files =
                from x in recentFiles
                where fileTypes.Contains(x.FileType)
                orderby x.LastAccessTime descending
                select x;
            return files.ToList();
        }

        public IList<RecentFile> GetFilesByTypeAndSubType(FileTypes fileType, FileSubTypes fileSubType)
        {
            var files =
                from x in recentFiles
                where x.FileType == fileType && x.FileSubType == fileSubType
                orderby x.LastAccessTime descending
                select x;
            return files.ToList();
        }

        public void AddFile(string path, FileTypes fileType, FileSubTypes subType = FileSubTypes.None)
        {
            // Paths compare case-insensitively through ToLower, so "C:\A.txt" and "c:\a.txt" are
            // one entry; SingleOrDefault throws if the cache holds two such matches.
            var existentFile = recentFiles.SingleOrDefault(x => x.FullPath.ToLower() == path.ToLower());
            if (existentFile == null)
            {
                existentFile = new RecentFile(path, fileType, subType);
                recentFiles.Add(existentFile);
            }

            // An existing entry keeps its stored type and subtype and only gets a new access time,
            // which moves it to the top of the queries.
            existentFile.LastAccessTime = System.DateTime.Now;

            using (ISessionScope ss = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // SaveOrUpdate covers both a newly created entry and one already stored.
                ss.SaveOrUpdate(existentFile);
            }

            if (this.RecentFileListChanged != null)
                this.RecentFileListChanged(this, new EventArgs());
        }

        public void ClearAllRecentFiles()
        {
            using (ISessionScope ss = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ISharedDAL sharedDAL = new SharedDAL(ss);
                // Deletes the rows read fresh from the database rather than the cached objects,
                // and the cache is then emptied to match.
                foreach (var file in sharedDAL.RecentFile.GetAll())
                    ss.Delete(file);
            }

            recentFiles.Clear();

            if (this.RecentFileListChanged != null)
                this.RecentFileListChanged(this, new EventArgs());
        }

        public void RemoveFile(RecentFile recentFile)
        {
            // Membership is decided by Equals, and the delete below runs whether or not the file
            // was in the cache.
            if (recentFiles.Any(x => x.Equals(recentFile)))
            {
                recentFiles.Remove(recentFile);
            }

            using (ISessionScope ss = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                ss.Delete(recentFile);
            }


            if (this.RecentFileListChanged != null)
                this.RecentFileListChanged(this, new EventArgs());
        }

        #endregion
    }
}
