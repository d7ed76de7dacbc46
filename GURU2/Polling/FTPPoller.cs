/*
 * Polls an FTP directory for one sensor, downloads files whose timestamps fall in a recent window,
 * and passes ingestible ones to the live data series. The constructor builds the remote path and
 * calls Initialize, which deletes every file at the top level of the datastore folder. Begin
 * starts Loop on a managed thread. Loop prunes old local files, runs one 15-minute backfill, then
 * calls Poll every interval until End raises the kill flag. GetFiles produces the remote listing
 * and DownloadFile fetches each file whole. GetArchive runs the same backfill on the thread pool.
 */
using GURU.Core;
using GURU2.Data;
using GURU2.Data.DataSources;
using GURU2.Events;
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace GURU2.Polling
{
    public class FTPPoller : Poller
    {
        /// <summary>
        /// GetFiles puts this directly in front of PathToData to build each listing URL, so it
        /// holds the scheme and server with no trailing slash; PathToData always begins with '/'.
        /// </summary>
        public string Host = "";
        public string Username = "";
        public string Password = "";
        public string PathToData = "";

        bool FirstRun = true;
        /// <summary>
        /// Loop checks this flag before each cycle and End sets it, so a stop request takes effect
        /// after the current sleep at the latest.
        /// </summary>
        GURU.Core.Threading.Wrapper<bool> ThreadKill = new GURU.Core.Threading.Wrapper<bool>();
        /// <summary>
        /// Holds the remote URLs of files that were ingested, so DownloadFile never fetches them
        /// again. A file that was not ingestible is not added and is retried on later polls.
        /// </summary>
        List<string> DownloadedFiles = new List<string>();
        string LastProcessedFile = null;
        /// <summary>
        /// Starts at construction time; GetFiles compares its day with the current UTC day to
        /// detect a date rollover between listings.
        /// </summary>
        public DateTime LastCheck = DateTime.UtcNow;

        public FTPPoller(LiveDataSeries DataSeries, string Radar, int IntervalMilliseconds, string Datastore, string inHost, string inUsername, string inPassword, string inPathToData)
        {
            SensorName = Radar;
            Host = inHost;
            Username = inUsername;
            Password = inPassword;
            PathToData = inPathToData;
            DataStore = Datastore;
            // Only one leading slash is stripped before the sensor folder is prefixed. For
            // example, Radar "R1" and path "/data/" give "data/" and then "/R1/data/".
            if (PathToData.StartsWith("/"))
                PathToData = PathToData.Substring(1);
            PathToData = "/" + SensorName + "/" + PathToData;
            Initialize(DataSeries, SensorName, IntervalMilliseconds, Datastore);
        }

        public override void Initialize(LiveDataSeries DataSeries, string Sensor, int IntervalMilliseconds, string Datastore)
        {
            PollingIntervalMilliseconds = IntervalMilliseconds;
            this.DataSeries = DataSeries;
            string destination_directory = Datastore;
            // Deleting the existing files means each run starts with an empty datastore, so the
            // first downloads are never compared against files left from an earlier session.
            System.IO.Directory.CreateDirectory(destination_directory);
            var files = Directory.GetFiles(destination_directory);
            foreach (var file in files)
                File.Delete(file);
        }

        public override void GetArchive(int DurationMinutes)
        {
            // The flag is cleared at the end of DoArchive. Loop also calls DoArchive directly, so
            // a startup pass clears the flag too.
            ArchiverActive = true;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoArchive), DurationMinutes);
        }

        void DoArchive(object StateInfo)
        {
            int DurationMinutes = (int)StateInfo;
            try
            {
                // The timestamp is parsed from the full remote URL. Keeping only files younger
                // than DurationMinutes limits the backfill to that window. If parsing fails for
                // any listed name, the query throws and the whole pass is silently abandoned.
                var files = (from x in GetFiles() where !x.EndsWith(".php") && (DateTime.UtcNow - WebFile.ParseFilename(x)).TotalMinutes < DurationMinutes select x).ToList();
                foreach (var file in files)
                    DownloadFile(file);
            }
            catch
            {
            }
            ArchiverActive = false;
        }

        void Poll(int duration)
        {
            int DurationMinutes = duration;
            try
            {
                // Same selection as DoArchive, but it leaves ArchiverActive alone, so routine
                // polling never reports an archive job as finished.
                var files = (from x in GetFiles() where !x.EndsWith(".php") && (DateTime.UtcNow - WebFile.ParseFilename(x)).TotalMinutes < DurationMinutes select x).ToList();
                foreach (var file in files)
                    DownloadFile(file);
            }
            catch
            {
            }
        }

        public override void Begin()
        {
            ThreadKill.Value = false;
            GURU.Core.Threading.ThreadManager.LaunchThread(new System.Threading.ThreadStart(Loop), ref ThreadKill, SensorName + " Polling", System.Threading.ThreadPriority.Normal);
        }

        public override void End()
        {
            ThreadKill.Value = true;
        }

        public void Loop()
        {
            Directory.CreateDirectory(DataStore);
            // Startup cleanup: files whose names parse to a time more than 24 hours old are
            // deleted. Files whose names do not parse are kept, because the exception is swallowed
            // per file.
            var files = Directory.GetFiles(DataStore);
            foreach (var file in files)
            {
                try
                {
                    var dt = WebFile.ParseFilename(file.Substring(file.LastIndexOf('\\') + 1), ExpectedFormat);
                    if ((DateTime.UtcNow - dt).TotalHours > 24) File.Delete(file);
                }
                catch
                {
                }
            }
            // A 15-minute backfill runs before the first sleep, so recent data appears as soon as
            // the thread starts.
            DoArchive(15);

            System.Threading.Thread.Sleep(PollingIntervalMilliseconds);
            while (!ThreadKill.Value)
            {
                Poll(15);
                // The event is sent after every poll cycle, whether or not any file was
                // downloaded.
                Dispatcher.SendEvent(new DataSourcePolledEvent(DataSeries));
                System.Threading.Thread.Sleep(PollingIntervalMilliseconds);
            }
            isAlive = false;
        }

        public void DownloadFile(string File)
        {
            try
            {
                // Local copies go under the Polling folder, then the polling source name, then the
                // sensor, not under DataStore. The size comparison below reads from this path.
                string destination_directory = ApplicationData.Folders["Polling"] + DataSeries.PollingSource.Name + "\\" + SensorName + "\\";
                // LocalFileName throws on a name containing directory parts. The catch below logs
                // it, so a bad listing entry can never write outside the destination folder.
                string destination_path = destination_directory + LocalFileName(File.Substring(File.LastIndexOf('/') + 1));
                string fullpath = File;
                // Files already ingested are skipped before any network request is made.
                if (DownloadedFiles.Contains(fullpath)) return;
                int existing_size = 0;
                if (System.IO.File.Exists(destination_path))
                {
                    var info = new System.IO.FileInfo(destination_path);
                    existing_size = (int)info.Length;
                }

                FtpWebRequest req = (FtpWebRequest)WebRequest.Create(File);
                req.Credentials = new NetworkCredential(
                    Username,
                    Password);
                req.Method = WebRequestMethods.Ftp.DownloadFile;
                req.Timeout = 100000;

                FtpWebResponse response = (FtpWebResponse)req.GetResponse();
                Stream datastream = response.GetResponseStream();

                MemoryStream responsestream = new MemoryStream();
                datastream.CopyTo(responsestream);

                datastream.Close();
                response.Dispose();

                responsestream.Position = 0;

                // The download replaces the local copy only when it is larger. For example, a
                // 4000-byte local file and a 5000-byte download cause an overwrite and an ingest
                // attempt. A 4000-byte download returns early and is not ingested.
                if (responsestream.Length > existing_size)
                {
                    FileStream fs = new FileStream(destination_path, FileMode.Create);
                    responsestream.CopyTo(fs);
                    fs.Close();
                }
                else
                {
                    return;
                }

                var newfile = new Data.DataSources.DataFile(destination_path);
                // When the series overrides the sensor name, the file is relabelled and the
                // poller's own name is kept as the radar name, with NMEA data turned on.
                if (DataSeries.OverrideSensorName != null)
                {
                    newfile.SensorName = DataSeries.OverrideSensorName;
                    newfile.OverrideRadarName = SensorName;
                    newfile.UseNMEAData = true;
                }
                if (newfile.isIngestible)
                {
                    DataSeries.IngestDataFile(newfile);
                    DownloadedFiles.Add(File);
                }
                else
                    newfile.Free();
                LastProcessedFile = File;
            }
            catch (Exception ex)
            {
                dbg("File download failed: " + ex.Message);
            }
        }

        public List<string> GetFiles()
        {
            try
            {
                List<string> files = null;
                string url = PathToData;

                // Without the %UTC_DATE% token there is one fixed listing. Hidden dot-files and
                // .php entries are removed by the final name segment.
                if (PathToData.IndexOf("%UTC_DATE%") < 0)
                {
                    files = GetDirectoryListing(Host + PathToData).Where(x => !x.Substring(x.LastIndexOf('/') + 1).StartsWith(".") && !x.EndsWith(".php")).ToList();
                }
                else
                {
                    var ProcessDT = DateTime.UtcNow;
                    var DateString = ProcessDT.ToString("yyyyMMdd");

                    // The token is replaced with the current UTC date as yyyyMMdd, so each day's
                    // files are expected in their own folder.
                    var UTCFiles = GetDirectoryListing((Host + PathToData).Replace("%UTC_DATE%", DateString));

                    // After a UTC day change since the last listing, yesterday's folder is listed
                    // as well, so files written just before midnight are not missed. Yesterday's
                    // entries come first.
                    if (LastCheck.Day != DateTime.UtcNow.Day)
                    {
                        ProcessDT = DateTime.UtcNow;
                        ProcessDT = ProcessDT.Subtract(new TimeSpan(24, 0, 0));
                        var YesterdayString = ProcessDT.ToString("yyyyMMdd");

                        var YesterdayFiles = GetDirectoryListing((Host + PathToData).Replace("%UTC_DATE%", YesterdayString));

                        files = YesterdayFiles.Concat(UTCFiles).ToList();
                    }
                    else
                    {
                        files = UTCFiles;
                    }
                    // Updated only on the token path. Paths without the token never read this
                    // value.
                    LastCheck = DateTime.UtcNow;
                }

                return files;
            }
            catch
            {
                // Any failure while listing yields an empty list, so callers simply download
                // nothing that cycle.
                return new List<string>();
            }
        }

        public List<string> GetDirectoryListing(string URL)
        {
            var ret = new List<string>();
            FtpWebRequest req = (FtpWebRequest)WebRequest.Create(URL);
            req.Credentials = new NetworkCredential(
                Username,
                Password);
            req.Method = WebRequestMethods.Ftp.ListDirectory;
            req.Timeout = 100000;

            FtpWebResponse response;
            try
            {
                response = (FtpWebResponse)req.GetResponse();
            }
            catch
            {
                // A failed FTP request, such as a missing date folder, also returns an empty list
                // instead of throwing.
                return ret;
            }

            StreamReader Reader = new StreamReader(response.GetResponseStream());
            string Entry = Reader.ReadLine();
            // Reading stops at the first empty line. Each entry is appended to URL as is, so URL
            // must end with '/' for the results to be usable download paths.
            while (!string.IsNullOrEmpty(Entry))
            {
                ret.Add(URL + Entry);
                Entry = Reader.ReadLine();
            }
            Reader.Close();
            response.Close();
            req.Abort();

            // Entries ending in .tmp are removed from the result.
            return ret.Where(x=>!x.EndsWith(".tmp")).ToList();
        }

        private static string LocalFileName(string name)
        {
            // Path.GetFileName removes any directory part. A name that changes under it, or that
            // is "." or "..", is rejected. For example, "a/b.dat" becomes "b.dat", so it throws.
            if (name != Path.GetFileName(name) || name == "." || name == "..")
                throw new IOException("Invalid file name: " + name);
            return name;
        }

        protected static void dbg(string text)
        {
            Program.Print(System.Drawing.Color.IndianRed, "Poller", text);
        }

        public override void SetPollingInterval(int IntervalMilliseconds)
        {
            PollingIntervalMilliseconds = IntervalMilliseconds;
        }
    }
}
