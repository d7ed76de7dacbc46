using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GURU.Core.Threading;
using GURU2.Data;
using GURU2.Data.DataSources;

namespace GURU2.IO
{
    /// <summary>
    /// Loads files opened by the user: each is sniffed (DataFile), and the ingestible ones are
    /// handed to the main window by sensor, which makes a new analysis series or offers the open ones.
    /// </summary>
    public class FileLoaderDaemon
    {
        readonly MainWindow Parent;
        readonly ConcurrentQueue<string> Pending = new ConcurrentQueue<string>();
        Wrapper<bool> ThreadKill = new Wrapper<bool>();
        volatile bool isLoading = false;

        public FileLoaderDaemon(MainWindow Parent)
        {
            this.Parent = Parent;
        }

        /// <summary>Files still waiting to be sniffed.</summary>
        public int GetQueueSize()
        {
            return Pending.Count;
        }

        public void QueueFiles(string[] Paths, bool ShowOutput)
        {
            foreach (string p in Paths) Pending.Enqueue(p);
            if (isLoading) return;
            isLoading = true;
            ThreadManager.LaunchThread(() => Load(ShowOutput), ref ThreadKill, "File Loader", ThreadPriority.Normal);
        }

        void Load(bool ShowOutput)
        {
            List<DataFile> files = new List<DataFile>();
            string path;
            while (Pending.TryDequeue(out path))
            {
                DataFile df = new DataFile(path);
                if (df.isIngestible) files.Add(df);
                else if (ShowOutput) Program.Print(System.Drawing.Color.Red, "Loader", "Unknown file type: " + path);
            }
            isLoading = false;
            Parent.DataFilesLoaded(files.GroupBy(x => x.SensorName).ToDictionary(x => x.Key, x => x.ToList()));
        }
    }
}
