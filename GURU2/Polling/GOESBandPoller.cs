/*
 * Builds multi-band satellite packages from an S3 bucket. It reuses the HTTPPoller thread, cleanup
 * and ingest path, but replaces how files are listed and fetched. The constructor groups the
 * requested bands by product. GetBandFiles lists the previous and current UTC hours and returns
 * one time-ordered file list per band. DoArchive pairs files across bands by identical time, and
 * DownloadFiles zips each complete time step with a manifest before ingesting it as a GURU_PK
 * file. Loop repeats DoArchive with a 15-minute window every interval, and GeneratedPKs keeps any
 * step from being ingested twice.
 */
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using GURU.Core;
using GURU2.Events;
using GURU2.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GURU2.Polling
{
    public class GOESBandPoller : HTTPPoller
    {
        /// <summary>
        /// Stays null until the first non-empty S3 listing supplies it. It is part of every package
        /// name.
        /// </summary>
        public string Satellite;
        public string Bucket;
        public string Sector;
        public string Product;
        public List<string> Products;
        public List<int> Bands;
        public List<string> UniqueProducts;
        /// <summary>
        /// Parallel to UniqueProducts: entry i holds the bands requested from product i, in the
        /// order they were given.
        /// </summary>
        public List<List<int>> ProductBands;

        private GURU.Core.Threading.Wrapper<bool> ArchiveKill = new GURU.Core.Threading.Wrapper<bool>();
        /// <summary>
        /// Package names already ingested by this instance. It is checked before any download, so a
        /// repeated step costs no network traffic.
        /// </summary>
        ConcurrentBag<string> GeneratedPKs = new ConcurrentBag<string>();

        public GOESBandPoller(Data.LiveDataSeries liveDataSeries, string Sensor, string ProductName, Data.DataSources.FileFormat ExpectedFormat, int IntervalMilliseconds, string Datastore, string Bucket, string Sector, List<string> Products, List<int> Bands)
        : base(liveDataSeries, Sensor, ExpectedFormat, IntervalMilliseconds, Datastore)
        {
            this.Bucket = Bucket;
            this.Sector = Sector;
            this.Products = Products;
            this.Bands = Bands;
            this.Product = ProductName;
            UniqueProducts = Products.Distinct().ToList();
            ProductBands = new List<List<int>>();
            UniqueProducts.ForEach(x => ProductBands.Add(new List<int>()));
            // Products and Bands are parallel lists. For example, Products [A, A, B] with Bands
            // [1, 2, 13] give UniqueProducts [A, B] and ProductBands [[1, 2], [13]]. Products
            // needs at least as many entries as Bands.
            for (int z = 0; z < Bands.Count; z++)
                ProductBands[UniqueProducts.IndexOf(Products[z])].Add(Bands[z]);
        }

        public List<List<WebFile>> GetBandFiles()
        {
            var DT1 = DateTime.UtcNow.Subtract(new TimeSpan(1, 0, 0));
            var DT2 = DateTime.UtcNow;
            var DTList = new List<DateTime>() { DT1 };
            // The hour one hour ago is always listed. The current hour is added when its hour
            // number differs, so files near the top of the hour are found in either folder.
            if (DT2.Hour != DT1.Hour) DTList.Add(DT2);
            AmazonS3Client Client = new AmazonS3Client("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", RegionEndpoint.USEast1);
            List<List<WebFile>> Files = new List<List<WebFile>>();

            foreach (var DT in DTList)
            {
                // The bucket layout uses the day of the year, zero-padded to three digits, and a
                // two-digit hour. For example, February 1 at hour 5 gives ".../032/05/".
                int day_of_year = (int)(DT - new DateTime(DT.Year, 1, 1)).TotalDays + 1;
                int count = 0;
                for (int i = 0; i < UniqueProducts.Count; i++)
                {
                    var files = new List<GOESFileInfo>();
                    var request = new ListObjectsV2Request()
                    {
                        BucketName = Bucket,
                        MaxKeys = 1000,
                        Prefix = UniqueProducts[i] + "/" + DT.Year + "/" + day_of_year.ToString().PadLeft(3, '0') + "/" + DT.Hour.ToString().PadLeft(2, '0') + "/",
                        Delimiter = "/"
                    };
                    try
                    {
                        ListObjectsV2Response response;
                        do
                        {
                            response = Client.ListObjectsV2(request);

                            foreach (var obj in response.S3Objects)
                            {
                                files.Add(new GOESFileInfo(Bucket, obj.Key, Sector, (int)obj.Size));
                            }

                            // The continuation token pages through listings longer than MaxKeys
                            // until the response is no longer truncated.
                            request.ContinuationToken = response.NextContinuationToken;

                        } while (response.IsTruncated);
                    }
                    catch (Exception ex)
                    {
                        // A listing failure is only printed. The product then contributes whatever
                        // files were gathered before the error, possibly none.
                        Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
                    }

                    if (Satellite == null && files.Count > 0) Satellite = files[0].Satellite;

                    for (int j = 0; j < ProductBands[i].Count; j++)
                    {
                        // Each file is kept only if its band and sector match the requested ones,
                        // and it becomes a WebFile carrying its URL, size and start time.
                        var band_files = (from x in files where x.Band == ProductBands[i][j] && x.Sector == Sector select new WebFile(x.URL, x.Size, x.StartTime)).ToList();
                        // Output slots follow the flattened ProductBands order, offset by count
                        // for each product. With [[1, 2], [13]], slots 0, 1 and 2 hold bands 1, 2
                        // and 13. The first hour creates the slots; the second hour appends to the
                        // same slots.
                        if (Files.Count < Bands.Count) Files.Add(band_files);
                        else Files[j + count] = Files[j + count].Concat(band_files).ToList();
                    }
                    count += ProductBands[i].Count;
                }
            }

            return Files;
        }

        /// <summary>
        /// Runs on the thread pool. ArchiverActive stays true until this job's DoArchive finishes;
        /// the polling loop's own passes leave it alone.
        /// </summary>
        public override void GetArchive(int DurationMinutes)
        {
            ArchiverActive = true;
            ThreadPool.QueueUserWorkItem(StateInfo => { DoArchive(StateInfo); ArchiverActive = false; }, DurationMinutes);
        }

        void DoArchive(object StateInfo)
        {
            try
            {
                // Each band's list is cut to files whose time is later than now minus StateInfo
                // minutes.
                var QueueableFiles = (from x in GetBandFiles() select (from y in x where y.Time > DateTime.UtcNow.Subtract(new TimeSpan(0, (int)StateInfo, 0)) select y).ToList()).ToList();

                var CompleteList = new List<List<WebFile>>();
                var LatestStepTimes = (from x in QueueableFiles select (from y in x select y.Time).ToList()).ToList();

                // A time step counts as complete only when every band has a file with exactly the
                // same time as band 0's file. Steps missing any band are skipped. An empty band
                // list makes the indexing throw, which the catch turns into a pass with no
                // downloads.
                for (int i = 0; i < QueueableFiles[0].Count; i++)
                {
                    var index = new List<int>() { i };
                    for (int j = 1; j < LatestStepTimes.Count; j++)
                        index.Add(LatestStepTimes[j].IndexOf(LatestStepTimes[0][i]));

                    if (!index.Contains(-1))
                    {
                        CompleteList.Add(new List<WebFile>());
                        for (int j = 0; j < QueueableFiles.Count; j++)
                            CompleteList.Last().Add(QueueableFiles[j][index[j]]);
                    }
                }

                // Steps are downloaded from the end of band 0's listing back to the start.
                for (int i = CompleteList.Count - 1; i >= 0; i--)
                {
                    DownloadFiles((from x in CompleteList[i] select x).ToList());
                }
            }
            catch
            {
            }
        }

        public override void Loop()
        {
            Directory.CreateDirectory(DestinationDirectory);
            var files = Directory.GetFiles(DestinationDirectory);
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

            // Uses the same 15-minute window as the DoArchive passes below.
            var QueueableFiles = (from x in GetBandFiles() select (from y in x where y.Time > DateTime.UtcNow.Subtract(new TimeSpan(0, 15, 0)) select y).ToList()).ToList();

            DoArchive(15);
            Thread.Sleep(PollingIntervalMilliseconds);
            while (!ThreadKill.Value)
            {
                // Each cycle reruns the windowed pass. Steps already packaged are cut short in
                // DownloadFiles by GeneratedPKs.
                DoArchive(15);
                Thread.Sleep(PollingIntervalMilliseconds);
            }
            isAlive = false;
        }

        /// <summary>
        /// Files holds one file per band for a single time step. The archive name is built from the
        /// satellite, sector, product and the first file's time. The archive job and the polling
        /// loop enter one at a time, so a step that both take is built once and then skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void DownloadFiles(List<WebFile> Files)
        {
            //Check if file exists already

            var PK = LocalFileName("GPK.SAT." + Satellite + Sector + "." + Product + "." + Files[0].Time.ToString("yyyyMMdd.HHmmss") + ".zip");
            // A step already ingested returns at once. A package already on disk but not in this
            // set, for example one kept by the startup cleanup, skips the download and goes
            // straight to ingestion.
            if (GeneratedPKs.Contains(PK)) return;
            if (!File.Exists(DestinationDirectory + PK))
            {
                List<string> Filenames = new List<string>();

                for (int i = 0; i < Files.Count; i++)
                {
                    // Each band file is fetched whole over HTTP into the Staging folder, under the
                    // last segment of its URL. That segment goes through the same name check as
                    // the package name.
                    var request = WebRequest.CreateHttp(Files[i].FileName);
                    request.Timeout = 60 * 1000;
                    var response = request.GetResponse();
                    BinaryReader reader = new BinaryReader(response.GetResponseStream());
                    var Filename = LocalFileName(Files[i].FileName.Substring(Files[i].FileName.LastIndexOf('/') + 1));
                    Filenames.Add(Filename);
                    var fs = new FileStream(ApplicationData.Folders["Staging"] + Filename, FileMode.OpenOrCreate);
                    // The read length comes from the response's Content-Length header.
                    fs.Write(reader.ReadBytes((int)response.ContentLength), 0, (int)response.ContentLength);
                    fs.Close();
                    response.Close();
                    reader.Close();
                }

                var ZipName = ApplicationData.Folders["Staging"] + PK;

                var PKFile = new FileStream(ZipName, FileMode.Create);
                var ZipFile = new ZipArchive(PKFile, ZipArchiveMode.Create);
                foreach (var file in Filenames)
                    ZipFile.CreateEntryFromFile(ApplicationData.Folders["Staging"] + file, file);

                // The manifest is the last entry written and names the sensor and every data entry
                // in the package.
                StreamWriter PKEntry = new StreamWriter(ZipFile.CreateEntry("guru-pk.txt").Open());
                PKEntry.WriteLine("[GURU-PK]");
                PKEntry.WriteLine("VRSN 1");
                PKEntry.WriteLine("FRMT satellite-multiproduct-01");
                PKEntry.WriteLine("SNSR " + SensorName);
                foreach (var file in Filenames)
                    PKEntry.WriteLine("DATA " + file);
                PKEntry.Close();
                // Disposing the archive finishes the zip and, by ZipArchive's default, closes the
                // underlying file stream. This has to happen before the staging files are deleted
                // and the package is moved.
                ZipFile.Dispose();

                foreach (var file in Filenames)
                    File.Delete(ApplicationData.Folders["Staging"] + file);

                // The package is built in Staging and moved only when complete, so the destination
                // folder never holds a partly written zip.
                File.Move(ApplicationData.Folders["Staging"] + PK, DestinationDirectory + PK);
            }

            // After a stop request the package stays on disk but is neither recorded nor ingested.
            if (!ThreadKill.Value)
            {
                GeneratedPKs.Add(PK);
                var datafile = new Data.DataSources.DataFile(DestinationDirectory + PK);
                datafile.Format = Data.DataSources.FileFormat.GURU_PK;
                DataSeries.IngestDataFile(datafile);
            }
        }

        private static string LocalFileName(string name)
        {
            if (name != Path.GetFileName(name) || name == "." || name == "..")
                throw new IOException("Invalid file name: " + name);
            return name;
        }
    }
}
