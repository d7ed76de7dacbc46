/*
 * Downloads the newest file for one sensor over HTTP and ingests it into a live data series. It
 * can append only the new bytes of a file that is still growing. This class serves as a base: its
 * GetFiles returns null, and subclasses supply the listing. Begin starts Loop on a managed thread.
 * Loop prunes old local files, runs a 15-minute backfill, then checks the listing every interval
 * until End raises the kill flag. DownloadFile records how many bytes of each file it has in
 * FileDownloadProgress, so later calls request only the bytes beyond that count.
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
using System.Threading;

namespace GURU2.Polling
{
    public class HTTPPoller : Poller
    {
        protected string URL = "";
        protected string DestinationDirectory = "";

        bool FirstRun = true;
        /// <summary>
        /// Internal so the GOES subclass can read it. Loop and GOESBandPoller.DownloadFiles both
        /// check it.
        /// </summary>
        internal GURU.Core.Threading.Wrapper<bool> ThreadKill = new GURU.Core.Threading.Wrapper<bool>();
        /// <summary>
        /// Maps file names to the byte count already written locally. It lives only in memory, so
        /// after a restart the first download of a file is a full one.
        /// </summary>
        Dictionary<string, int> FileDownloadProgress = new Dictionary<string, int>();
        /// <summary>
        /// The last file handled. Loop compares its name and size with the newest listed file to
        /// decide whether to download again.
        /// </summary>
        WebFile LastProcessedFile = null;

        public HTTPPoller(LiveDataSeries liveDataSeries, string Sensor, Data.DataSources.FileFormat ExpectedFormat, int IntervalMilliseconds, string Datastore, string URL)
        {
            this.URL = URL;
            this.ExpectedFormat = ExpectedFormat;
            Initialize(liveDataSeries, Sensor, IntervalMilliseconds, Datastore);
        }

        /// <summary>
        /// Used by subclasses that fetch files themselves. URL stays empty.
        /// </summary>
        protected HTTPPoller(LiveDataSeries liveDataSeries, string Sensor, Data.DataSources.FileFormat ExpectedFormat, int IntervalMilliseconds, string Datastore)
        {
            URL = "";
            this.ExpectedFormat = ExpectedFormat;
            Initialize(liveDataSeries, Sensor, IntervalMilliseconds, Datastore);
        }

        public override void Initialize(LiveDataSeries DataSeries, string Sensor, int IntervalMilliseconds, string Datastore)
        {
            SensorName = Sensor;
            DestinationDirectory = Datastore;
            PollingIntervalMilliseconds = IntervalMilliseconds;
            this.DataSeries = DataSeries;
        }

        public override void Begin()
        {
            // isAlive is set before the thread starts and cleared when Loop leaves its cycle.
            isAlive = true;
            GURU.Core.Threading.ThreadManager.LaunchThread(new ThreadStart(Loop), ref ThreadKill, SensorName + " Polling", System.Threading.ThreadPriority.Normal);
        }

        public override void End()
        {
            ThreadKill.Value = true;
        }

        public override void GetArchive(int DurationMinutes)
        {
            ArchiverActive = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoArchive), DurationMinutes);
        }

        void DoArchive(object StateInfo)
        {
            int DurationMinutes = (int)StateInfo;
            try
            {
                // A file is backfilled when its listed time is less than DurationMinutes old. A
                // failure anywhere ends the pass silently.
                var files = (from x in GetFiles() where (DateTime.UtcNow - x.Time).TotalMinutes < DurationMinutes select x).ToList();
                foreach (var f in files)
                    DownloadFile(f);
            }
            catch
            {
            }
            ArchiverActive = false;
        }

        public virtual void Loop()
        {
            Directory.CreateDirectory(DestinationDirectory);
            var files = Directory.GetFiles(DestinationDirectory);
            foreach (var file in files)
            {
                try
                {
                    // Local file names are parsed with the expected format. Files more than 24
                    // hours old are deleted, and names that fail to parse are left in place.
                    var dt = WebFile.ParseFilename(file.Substring(file.LastIndexOf('\\') + 1), ExpectedFormat);
                    if ((DateTime.UtcNow - dt).TotalHours > 24) File.Delete(file);
                }
                catch
                {
                }
            }
            DoArchive(15);

            List<WebFile> Filenames = GetFiles();

            System.Threading.Thread.Sleep(PollingIntervalMilliseconds);
            while (!ThreadKill.Value)
            {
                Filenames = GetFiles();
                // For NEXRADMessage data, a new newest file means the previous one is finished
                // growing. The second-to-last file is downloaded once more to pick up its final
                // bytes.
                if (ExpectedFormat == Data.DataSources.FileFormat.NEXRADMessage)
                    if (Filenames.Count > 1)
                        if(LastProcessedFile != null)
                            if (Filenames.Last().FileName != LastProcessedFile.FileName)
                            {
                                dbg(LastProcessedFile.FileName + ": Completed. Rechecking...");
                                DownloadFile(Filenames[Filenames.Count - 2]);
                            }

                if (Filenames.Count > 0)
                {
                    // NEXRADMessage files are re-downloaded whenever the newest file's size
                    // changes, to follow a growing file. For example, the last processed file X
                    // had 1000 bytes and X now lists 1500, so DownloadFile fetches the 500 new
                    // bytes. Other formats download only when the newest name changes.
                    if ((ExpectedFormat == Data.DataSources.FileFormat.NEXRADMessage) && (LastProcessedFile == null || (Filenames.Last().Size != LastProcessedFile.Size)))
                    {
                        DownloadFile(Filenames[Filenames.Count - 1]);    // Always try to reprocess incomplete data files
                    }
                    else if (LastProcessedFile == null || (Filenames.Last().FileName != LastProcessedFile.FileName))
                    {
                        DownloadFile(Filenames[Filenames.Count - 1]);
                    }
                }

                Dispatcher.SendEvent(new DataSourcePolledEvent(DataSeries));
                System.Threading.Thread.Sleep(PollingIntervalMilliseconds);
            }

            isAlive = false;
        }

        public void DownloadFile(WebFile File)
        {
            Program.winMain.UpdateStatusLabel(DataSeries.SensorName + ": " + File.Size.ToString() + " bytes");
            try
            {
                // LocalFileName rejects names with directory parts. The outer catch logs the
                // rejection.
                string destination_path = DestinationDirectory + LocalFileName(File.FileName);

                // The remote address is the base URL, the sensor name, the normalized subpath,
                // then the file name.
                string fullpath = URL + SensorName + SubPathSegment() + File.FileName; 

                if (System.IO.File.Exists(destination_path))
                {
                    try
                    {
                        var info = new System.IO.FileInfo(destination_path);
                        // A local copy whose size matches the listed size is ingested from disk
                        // with no network request. Progress is recorded as complete, so later
                        // calls find no new bytes.
                        if (info.Length == File.Size)
                        {
                            var newfile1 = new Data.DataSources.DataFile(destination_path);
                            if (newfile1.isIngestible)
                            {
                                if (!FileDownloadProgress.ContainsKey(File.FileName))
                                    FileDownloadProgress.Add(File.FileName, 0);
                                FileDownloadProgress[File.FileName] = File.Size;
                                DataSeries.IngestDataFile(newfile1);
                                LastProcessedFile = File; 
                            }
                            else newfile1.Free();
                            return;
                        }
                    }
                    catch
                    {
                    }
                }

                var request = WebRequest.CreateHttp(fullpath);
                request.Timeout = 60 * 1000;
                // This request is used only for its Content-Length. When that header gives a
                // positive value, it replaces the listed size on the caller's WebFile.
                var response = request.GetResponse();

                var actual_size = (int)response.ContentLength;
                if (actual_size > 0) File.Size = actual_size;
                response.Dispose();

                int downloaded_size = 0;
                if (FileDownloadProgress.ContainsKey(File.FileName)) downloaded_size = FileDownloadProgress[File.FileName];

                // The number of bytes still missing. For example, 1000 already downloaded and a
                // size of 1500 leave 500 new bytes. Zero or less counts as no change.
                int new_bytes = File.Size - downloaded_size;
                if (new_bytes > 0)
                {
                    dbg(File.FileName + ": " + new_bytes.ToString() + " new bytes");
                    System.IO.Directory.CreateDirectory(DestinationDirectory);

                    FileStream fs = null;

                    if (downloaded_size != 0)
                    {
                        var requestSeg = WebRequest.CreateHttp(fullpath);
                        // With an earlier partial download, only the range starting at the saved
                        // offset is requested. The bytes read are appended at the current end of
                        // the local file.
                        requestSeg.AddRange(downloaded_size, File.Size);
                        requestSeg.Timeout = 50 * 1000;
                        WebResponse responseSeg;
                        try
                        {
                            responseSeg = requestSeg.GetResponse();
                        }
                        catch
                        {
                            // If the range request fails, the method returns without recording
                            // progress or updating LastProcessedFile, so the next cycle tries
                            // again.
                            return;
                        }
                        BinaryReader reader = null;
                        try
                        {
                        var stream = responseSeg.GetResponseStream();

                        reader = new BinaryReader(stream);

                        fs = new FileStream(destination_path, FileMode.OpenOrCreate);
                        fs.Position = fs.Length;
                        fs.Write(reader.ReadBytes(new_bytes), 0, new_bytes);
                        }
                        finally
                        {
                            if (fs != null) fs.Close();
                            if (reader != null) reader.Close();
                            responseSeg.Close();
                        }
                    }
                    else
                    {
                        fs = new FileStream(destination_path, FileMode.OpenOrCreate);
                        try
                        {
                        // With no recorded progress, the whole file is downloaded and written from
                        // the start of the local file.
                        System.Net.WebClient Client = new System.Net.WebClient();

                        byte[] data = Client.DownloadData(fullpath);
                        fs.Write(data, 0, data.Length);
                        }
                        finally
                        {
                            fs.Close();
                        }
                    }

                    if (!FileDownloadProgress.ContainsKey(File.FileName))
                        FileDownloadProgress.Add(File.FileName, 0);
                    // Progress is set to the full size before ingestion, so the next call for the
                    // same file fetches only what grows beyond it.
                    FileDownloadProgress[File.FileName] = File.Size;

                    var newfile = new Data.DataSources.DataFile(destination_path);
                    if (DataSeries.OverrideSensorName != null)
                    {
                        newfile.SensorName = DataSeries.OverrideSensorName;
                        newfile.OverrideRadarName = SensorName;
                    }
                    if (newfile.isIngestible)
                        DataSeries.IngestDataFile(newfile);
                    else
                        newfile.Free();
                }
                else
                {
                    dbg(File.FileName + ": no change");
                }
                // Updated even when nothing changed, so Loop does not request the same unchanged
                // newest file again.
                LastProcessedFile = File;
            }
            catch (Exception ex)
            {
                dbg("File download failed: " + ex.Message);
            }
        }

        public virtual List<WebFile> GetFiles()
        {
            // Subclasses override this to supply the remote listing. Callers read the last entry
            // as the newest file.
            return null;
        }

        private static string LocalFileName(string name)
        {
            if (name != Path.GetFileName(name) || name == "." || name == "..")
                throw new IOException("Invalid file name: " + name);
            return name;
        }

        private string SubPathSegment()
        {
            string Subpath = DataSeries.PollingSource.SubPath;
            // The subpath is normalized to start and end with '/'. For example, "level2" becomes
            // "/level2/", and an empty subpath becomes "/".
            if (Subpath.Length > 0)
            {
                if (!Subpath.StartsWith("/")) Subpath = "/" + Subpath;
                if (!Subpath.EndsWith("/")) Subpath = Subpath + "/";
            }
            else
                Subpath = "/";
            return Subpath;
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
