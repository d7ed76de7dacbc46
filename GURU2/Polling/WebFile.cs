/*
 * Polls web sources for radar and gridded data files and turns their file names into timestamps.
 * GURUPoller reads a plain directory listing and builds WebFile entries from size and name pairs.
 * MRMSPoller scrapes one listing per product and keeps only timestamps present in every product.
 * For each such time it downloads the files, zips them with a descriptor into a package, and hands
 * the package to the data series for ingestion. Its polling loop and the archive job share
 * DownloadFiles and the GeneratedPKs record of packages already ingested. WebFile and GOESFileInfo
 * derive times and product fields by fixed positions in each naming scheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using GURU2.Data;
using System.Drawing;

namespace GURU2.Polling
{
    public class GURUPoller : HTTPPoller
    {
        /// <summary>
        /// The base receives NEXRADMessage, and ExpectedFormat is then overwritten with CFRadial,
        /// which is also the format GetFiles uses for every entry.
        /// </summary>
        public GURUPoller(LiveDataSeries liveDataSeries, string Sensor, int IntervalMilliseconds, string Datastore, string URL) : base(liveDataSeries, Sensor, GURU2.Data.DataSources.FileFormat.NEXRADMessage, IntervalMilliseconds, Datastore, URL) 
        {
            Initialize(liveDataSeries, Sensor, IntervalMilliseconds, Datastore);
            ExpectedFormat = GURU2.Data.DataSources.FileFormat.CFRadial;
        }

        public override List<WebFile> GetFiles()
        {
            List<WebFile> Files = new List<WebFile>();
            try
            {
                string Path = DataSeries.PollingSource.SubPath;
                // Normalizes SubPath to start and end with a slash, so "abc" becomes "/abc/" and
                // an empty path becomes "/". The listing is then requested from URL + SensorName +
                // path + "dir.list".
                if (Path.Length > 0)
                {
                    if (!Path.StartsWith("/"))
                        Path = "/" + Path;
                    if (!Path.EndsWith("/"))
                        Path = Path + "/";
                }
                else
                    Path = "/";
                HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (compatible; GURU2/1.0)");
                httpClient.Timeout = new TimeSpan(0, 2, 0);
                var requestURL = URL + SensorName + Path + "dir.list";
                // The calling thread waits, checking every 5 ms until each task completes. The
                // request times out after two minutes.
                Task<System.Net.Http.HttpResponseMessage> response = httpClient.GetAsync(new Uri(requestURL, UriKind.Absolute));
                while (!response.IsCompleted) Thread.Sleep(5);
                Task<string> pollTask = response.Result.Content.ReadAsStringAsync();
                while (!pollTask.IsCompleted) Thread.Sleep(5);
                Program.winMain.UpdateStatusLabel(DataSeries.SensorName + ": " + ((int)(response.Result.StatusCode)).ToString());
                var pollResponse = pollTask.Result;
                // The escaped pattern holds literal backslash characters, not a carriage return
                // and line feed. Each line is then split on real newlines, and empty lines are
                // dropped.
                var files = pollResponse.Replace("<br/>\\r\\n", "\n").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var file in files)
                {
                    var fParts = file.Trim().Split(new char[] { ' ' });
                    // Each line is expected as "size name", separated by single spaces. A line
                    // that does not parse ends the loop through the catch, and only the files read
                    // so far are returned.
                    WebFile nf = new WebFile(fParts[1], Convert.ToInt32(fParts[0]), GURU2.Data.DataSources.FileFormat.CFRadial);
                    Files.Add(nf);
                }
            }
            catch
            {
                dbg("Unable to retrieve file list.");
            }
            return Files;
        }
    }
    public class MRMSPoller : HTTPPoller
    {

        string GPKFormat = "NONE";
        List<MRMSProduct> Products = null;
        GURU.Core.Threading.Wrapper<bool> ArchiveKill = new GURU.Core.Threading.Wrapper<bool>();

        /// <summary>
        /// Names of packages already ingested, so a time is fed to the data series at most once per
        /// poller.
        /// </summary>
        System.Collections.Concurrent.ConcurrentBag<string> GeneratedPKs = new System.Collections.Concurrent.ConcurrentBag<string>();

        public MRMSPoller(GURU2.Data.LiveDataSeries liveDataSeries, string Sensor, List<MRMSProduct> Products, string GPKFormat, GURU2.Data.DataSources.FileFormat ExpectedFormat, int IntervalMilliseconds, string Datastore)
        : base(liveDataSeries, Sensor, ExpectedFormat, IntervalMilliseconds, Datastore)
        {
            this.Products = Products;
            this.GPKFormat = GPKFormat;
        }

        /// <summary>
        /// Downloads one listing per product and returns one list per product, in the order of
        /// Products. It collects every href target in the HTML.
        /// </summary>
        public List<List<WebFile>> GetProductFiles()
        {
            List<List<WebFile>> FileList = new List<List<WebFile>>();
            for (int i = 0; i < Products.Count; i++)
            {
                WebClient wc = new WebClient();
                string RequestURL = @"https://mrms.ncep.noaa.gov/data/" + Products[i].Dimension + @"D/" + Products[i].Name + @"/";
                string Response = wc.DownloadString(RequestURL);
                List<WebFile> files = new List<WebFile>();
                // Each pass moves pos to the closing quote of the last href, so the scan always
                // moves forward and stops when no further href is found.
                for (int pos = 0; pos < Response.Length;)
                {
                    if (Response.IndexOf("href=\"", pos) < 0)
                        break;
                    int SBegin = Response.IndexOf("href=\"", pos) + 6;
                    int SEnd = Response.IndexOf("\"", SBegin);
                    string Name = Response.Substring(SBegin, SEnd - SBegin);
                    pos = SEnd;
                    // Links must start with "MRMS" and be longer than the product name plus 21
                    // characters. For a 10-character product name that means more than 31
                    // characters, which filters out short navigation links.
                    if (Name.StartsWith("MRMS") && Name.Length > Products[i].Name.Length + 21)
                    {
                        WebFile wf = new WebFile(Name, RequestURL + Name, 0, GURU2.Data.DataSources.FileFormat.MRMS);
                        files.Add(wf);
                    }
                }
                FileList.Add(files);
            }
            return FileList;
        }

        /// <summary>
        /// Runs DoArchive on a thread-pool thread. ArchiverActive stays true until that pass
        /// finishes.
        /// </summary>
        public override void GetArchive(int DurationMinutes)
        {
            ArchiverActive = true;

            ThreadPool.QueueUserWorkItem(new WaitCallback(DoArchive), DurationMinutes);
        }

        /// <summary>
        /// StateInfo holds the look-back window in minutes as a boxed int.
        /// </summary>
        void DoArchive(object StateInfo)
        {
            try
            {
                // Keeps only files newer than the current time minus the window, separately for
                // each product.
                List<List<WebFile>> AvailableFiles = GetProductFiles().Select(x => x.Where(y => y.Time > DateTime.UtcNow.Subtract(new TimeSpan(0, (int)StateInfo, 0))).ToList()).ToList();

                List<List<WebFile>> SyncedFiles = new List<List<WebFile>>();

                List<List<DateTime>> SubTimes = AvailableFiles.Select(x => x.Select(y => y.Time).ToList()).ToList();
                // A time from the first product is used only if every other product has a file
                // with exactly the same Time. For example, times {12:00, 12:02} in the first
                // product and {12:02} in the second give a single set for 12:02. Each set holds
                // one file per product, in product order.
                for (int i = 0; i < AvailableFiles[0].Count; i++)
                {
                    List<int> ContainingIndices = new List<int>();
                    ContainingIndices.Add(i);
                    for(int j = 1; j < SubTimes.Count; j++)
                        ContainingIndices.Add(SubTimes[j].IndexOf(SubTimes[0][i]));
                    if (!ContainingIndices.Contains(-1))
                    {
                        SyncedFiles.Add(new List<WebFile>());
                        for (int k = 0; k < AvailableFiles.Count; k++)
                            SyncedFiles.Last().Add(AvailableFiles[k][ContainingIndices[k]]);
                    }
                }

                // Sets are downloaded in reverse of the first product's listing order. Any failure
                // ends the whole pass silently.
                for (int i = SyncedFiles.Count - 1; i >= 0; i--)
                {
                    DownloadFiles(SyncedFiles[i].ToList());
                }
            }
            catch
            {
            }

            ArchiverActive = false;

        }

        /// <summary>
        /// Creates the destination folder and removes packages whose name time is more than 24
        /// hours old. A name that fails to parse yields 1970 and is therefore removed too. It then
        /// archives the last 15 minutes once per polling interval until ThreadKill is set.
        /// </summary>
        public override void Loop()
        {
            System.IO.Directory.CreateDirectory(DestinationDirectory);
            var Files = System.IO.Directory.GetFiles(DestinationDirectory);
            foreach (var file in Files)
            {
                try
                {
                    DateTime ftime = WebFile.ParseFilename(file.Substring(file.LastIndexOf('\\') + 1), ExpectedFormat);
                    if ((DateTime.UtcNow - ftime).TotalHours > 24)
                    {
                        System.IO.File.Delete(file);
                    }
                }
                catch { }
            }

            while (!ThreadKill.Value)
            {

                DoArchive(15);
                
                System.Threading.Thread.Sleep(PollingIntervalMilliseconds);
            }
            isAlive = false;
        }
        
        /// <summary>
        /// The archive job and the polling loop enter one at a time, so a step that both take is
        /// built once and then skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void DownloadFiles(List<WebFile> Files)
        {
            // Builds the name "GPK.GRID.<sensor>.<product count>.<yyyyMMdd.HHmmss>.zip" from the
            // first file's time. Split on dots, fields 4 and 5 are the date and time, which is the
            // layout ParseFilename reads for GURU_PK as long as the sensor name has no dots.
            string FileName = @"GPK.GRID." + SensorName + "." + Products.Count + @"." + Files[0].Time.ToString("yyyyMMdd.HHmmss") + @".zip";
            if (GeneratedPKs.Contains(FileName))
                return;

            // A package already in DestinationDirectory is not downloaded again, but it is still
            // ingested below. The path is joined by plain concatenation, so DestinationDirectory
            // must end with a separator.
            if (!System.IO.File.Exists(DestinationDirectory + FileName))
            {
                List<string> Filenames = new List<string>();
                for (int i = 0; i < Files.Count; i++)
                {
                    HttpWebRequest webRequest = WebRequest.CreateHttp(Files[i].FullURL);
                    WebResponse response = webRequest.GetResponse();
                    BinaryReader SR = new BinaryReader(response.GetResponseStream());
                    string Filename = Files[i].FileName.Substring(Files[i].FileName.LastIndexOf('/') + 1);
                    Filenames.Add(Filename);
                    FileStream FS = new FileStream(Utilities.ApplicationData.Folders["Staging"] + Filename, FileMode.OpenOrCreate);
                    // The body is read into memory using the length the server reported. A ".gz"
                    // file is decompressed while it is written to staging, and other files are
                    // copied unchanged.
                    var ms = new MemoryStream((int)response.ContentLength);
                    ms.Write(SR.ReadBytes((int)response.ContentLength), 0, (int)response.ContentLength);
                    ms.Position = 0;
                    if (Filename.EndsWith(".gz"))
                    {
                        var FD = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);
                        FD.CopyTo(FS);
                        FD.Close();
                        FS.Close();
                    }
                    else
                    {
                        ms.CopyTo(FS);
                    }
                    FS.Close();
                    response.Close();
                    SR.Close();
                }

                string fullFileName = Utilities.ApplicationData.Folders["Staging"] + FileName;
                // The package is assembled in staging and moved into the destination only when
                // complete, so the age cleanup in Loop and the existence check never see a
                // half-written zip.
                FileStream GPKFS = new FileStream(fullFileName, FileMode.Create);
                ZipArchive Arch = new ZipArchive(GPKFS, System.IO.Compression.ZipArchiveMode.Create);
                foreach (string file in Filenames)
                    ZipFileExtensions.CreateEntryFromFile(Arch, Utilities.ApplicationData.Folders["Staging"] + file, file);
                // The guru-pk.txt entry records the descriptor version, GPKFormat, the sensor, and
                // one DATA line per packaged file, in product order.
                StreamWriter DescWriter = new StreamWriter(Arch.CreateEntry("guru-pk.txt").Open());
                DescWriter.WriteLine(@"[GURU-PK]");
                DescWriter.WriteLine(@"VRSN 1");
                DescWriter.WriteLine(@"FRMT " + GPKFormat);
                DescWriter.WriteLine(@"SNSR " + SensorName);
                foreach (string file in Filenames)
                    DescWriter.WriteLine(@"DATA " + file);
                DescWriter.Close();
                Arch.Dispose();

                foreach (string file in Filenames)
                    System.IO.File.Delete(Utilities.ApplicationData.Folders["Staging"] + file);
                
                System.IO.File.Move(fullFileName, DestinationDirectory + FileName);
            }
            // When the thread is being stopped, the package stays on disk but is neither recorded
            // nor ingested.
            if (ThreadKill.Value)
                return;
            GeneratedPKs.Add(FileName);
            GURU2.Data.DataSources.DataFile GPKDataFile = new GURU2.Data.DataSources.DataFile(DestinationDirectory + FileName);
            GPKDataFile.Format = GURU2.Data.DataSources.FileFormat.GURU_PK;
            DataSeries.IngestDataFile(GPKDataFile);
        }
    }

    /// <summary>
    /// Describes one remote file. FullURL is set only by the constructor that takes a URL.
    /// </summary>
    public class WebFile
    {
        public int Size;
        public string FileName;
        public DateTime Time;
        public string FullURL = null;

        public WebFile(string Name, int Size, GURU2.Data.DataSources.FileFormat Format)
        {
            this.Size = Size;
            this.FileName = Name;
            this.Time = ParseFilename(Name, Format);
        }

        public WebFile(string Name, string URL, int Size, GURU2.Data.DataSources.FileFormat Format)
        {
            this.Size = Size;
            this.FileName = Name;
            this.Time = ParseFilename(Name, Format);
            this.FullURL = URL;
        }
        public WebFile(string Name, int Size, DateTime FileTime)
        {
            this.Size = Size;
            this.FileName = Name;
            this.Time = FileTime;

        }
        /// <summary>
        /// Reads the timestamp at the position fixed by each format. On a parse failure, or a
        /// format with no case, it returns 1970-01-01. Only failures are logged.
        /// </summary>
        public static DateTime ParseFilename(string InitialName, GURU2.Data.DataSources.FileFormat Format)
        {
            try
            {
                switch (Format)
                {
                    case GURU2.Data.DataSources.FileFormat.NEXRADMessage:
                        // Underscores are removed first. The 12 characters after the first four
                        // are read as yyyyMMddHHmm, and seconds are set to zero.
                        string NTime = InitialName.Replace("_", "").Substring(4, 12);
                        int year = Convert.ToInt32(NTime.Substring(0, 4));
                        int month = Convert.ToInt32(NTime.Substring(4, 2));
                        int day = Convert.ToInt32(NTime.Substring(6, 2));
                        int hour = Convert.ToInt32(NTime.Substring(8, 2));
                        int minute = Convert.ToInt32(NTime.Substring(10, 2));
                        return new DateTime(year, month, day, hour, minute, 0);
                    case GURU2.Data.DataSources.FileFormat.GURU_PK:
                        // Dot-separated fields 4 and 5 are the date and time written by
                        // DownloadFiles.
                        string[] ffp = InitialName.Split(".".ToCharArray());
                        string fdate = ffp[4];
                        string ftime = ffp[5];
                        return DateTime.ParseExact(fdate + ftime, (@"yyyyMMddHHmmss"), System.Globalization.CultureInfo.InvariantCulture);
                    case GURU2.Data.DataSources.FileFormat.MRMS:
                        // The 13 characters after the last underscore are read as yyyyMMdd-HHmm,
                        // so any seconds in the name are dropped.
                        string Time = InitialName.Substring(InitialName.LastIndexOf('_') + 1, 13);
                        return DateTime.ParseExact(Time, (@"yyyyMMdd\-HHmm"), System.Globalization.CultureInfo.InvariantCulture);
                    case GURU2.Data.DataSources.FileFormat.CFRadial:
                        string[] p = InitialName.Split(".".ToCharArray());
                        string t = p[1];
                        // The second dot-separated field starts with yyyyMMdd_HHmmss. Anything
                        // after its first 15 characters is ignored.
                        return DateTime.ParseExact(t.Substring(0, 15), (@"yyyyMMdd\_HHmmss"), System.Globalization.CultureInfo.InvariantCulture);
                    default:
                        break;
                }
            }
            catch(Exception e)
            {
                Program.Print(Color.Red, "WebFile", e.Message + "\n" + e.StackTrace);
            }
            return new DateTime(1970, 1, 1);
        }
        /// <summary>
        /// Picks the scheme from the name itself. Everything up to the last '/' is stripped, then
        /// the "GPK." and "cfrad." prefixes are checked. Any other name goes through the same
        /// positional rule as NEXRADMessage.
        /// </summary>
        public static DateTime ParseFilename(string InitialName)
        {
            try
            {
                if (InitialName.Contains("/"))
                    InitialName = InitialName.Substring(InitialName.LastIndexOf('/') + 1);
                if (InitialName.StartsWith("GPK."))
                {
                    string[] p = InitialName.Split(".".ToCharArray());
                    string date = p[4];
                    string time = p[5];
                    return DateTime.ParseExact(date + time, (@"yyyyMMddHHmmss"), System.Globalization.CultureInfo.InvariantCulture);
                }
                else if(InitialName.StartsWith("cfrad."))
                {
                    string[] p = InitialName.Split(".".ToCharArray());
                    string t = p[1];
                    return DateTime.ParseExact(t.Substring(0, 15), (@"yyyyMMdd\_HHmmss"), System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    string NTime = InitialName.Replace("_", "").Substring(4, 12);
                    int year = Convert.ToInt32(NTime.Substring(0, 4));
                    int month = Convert.ToInt32(NTime.Substring(4, 2));
                    int day = Convert.ToInt32(NTime.Substring(6, 2));
                    int hour = Convert.ToInt32(NTime.Substring(8, 2));
                    int minute = Convert.ToInt32(NTime.Substring(10, 2));
                    return new DateTime(year, month, day, hour, minute, 0);
                }
            }
            catch(Exception e)
            {
                Program.Print(Color.Red, "WebFile", e.Message + "\n" + e.StackTrace + "\nFile: " + InitialName);
            }
            return new DateTime(1970, 1, 1);
        }
    }

    /// <summary>
    /// Fields parsed from an object key whose file name follows the ABI naming layout, plus the
    /// download URL built from the bucket.
    /// </summary>
    public class GOESFileInfo
    {
        public string Path;
        public string Name;
        public string URL;
        public string Satellite;
        public string Product;
        public string Sector;
        public int Mode = -1;
        public int Band = -1;
        public int Size;
        public DateTime StartTime;
        public DateTime EndTime;

        /// <summary>
        /// The Sector argument is used only for its length. The stored Sector is cut from the name
        /// itself.
        /// </summary>
        public GOESFileInfo(string Bucket, string Filename, string Sector, int Size)
        {
            //Convert://ABI - L2 - CMIPF / 2018 / 301 / 13 / OR_ABI - L2 - CMIPF - M6C13_G16_s20183011300421_e20183011305194_c20183011305275.nc
            //To://OR_ABI-L2-CMIPF-M6C13_G16_s20183011300421_e20183011305194_c20183011305275
            //Split: { { OR, ABI - L2 - CMIPF - M6C13, G16, s20183011300421, e20183011305194, c20183011305275.nc }, 2018 301 13 }
            Path = Filename;
            this.Size = Size;
            Name = Filename.Replace('\\', '/');
            Name = Name.Substring(Name.LastIndexOf('/') + 1);
            URL = @"https://" + Bucket + @".s3.amazonaws.com/" + Path;
            // Splitting on underscores gives the prefix, the product block, the satellite, and the
            // start, end and creation times. The product block splits on dashes, and its third
            // part holds product plus sector.
            var Components = Name.Split("_".ToCharArray());
            Satellite = Components[2];
            var info = Components[1].Split("-".ToCharArray());
            // With "CMIPF" and a one-character sector, Product becomes "CMIP" and Sector becomes
            // "F".
            Product = info[2].Substring(0, info[2].Length - Sector.Length);
            this.Sector = info[2].Substring(info[2].Length - Sector.Length, Sector.Length);
            // For "M6C13", Mode is read between 'M' and 'C' as 6, and Band after 'C' as 13.
            Mode = Convert.ToInt32(info[3].Substring(1, info[3].IndexOf('C') - 1));
            Band = Convert.ToInt32(info[3].Substring(info[3].IndexOf('C') + 1));

            StartTime = ParseGOESTime(Components[3]);
            EndTime = ParseGOESTime(Components[4]);
        }

        /// <summary>
        /// After the leading letter come a four-digit year, a three-digit day of year, then hours,
        /// minutes and seconds. Any later digit is ignored.
        /// </summary>
        public static DateTime ParseGOESTime(string GOESTime)
        {
            string GOESTime2 = GOESTime.Substring(1);
            int year = Convert.ToInt32(GOESTime2.Substring(0, 4));
            // Day of year is 1-based, so it is lowered by one before adding to January 1. Day 032
            // therefore lands on February 1.
            int doy = Convert.ToInt32(GOESTime2.Substring(4, 3)) - 1;
            int hh = Convert.ToInt32(GOESTime2.Substring(7, 2));
            int mm = Convert.ToInt32(GOESTime2.Substring(9, 2));
            int ss = Convert.ToInt32(GOESTime2.Substring(11, 2));
            DateTime pdate = new DateTime(year, 1, 1);
            pdate = pdate.AddDays(doy);
            return pdate.Add(new TimeSpan(hh, mm, ss));
        }
    }
}
