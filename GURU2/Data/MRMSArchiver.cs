/*
 * Downloads a time range of MRMS products from the public S3 bucket and packs them into one zip
 * for each two-minute step. Setup checks a request and stores the product names and an even-minute
 * start time in static fields, and Run relies on those fields. Run lists each product's files in
 * the one or two day folders the range covers. For every step it picks each product's file,
 * downloads it, and writes it into the zip (decompressed if it is gzipped) together with a
 * guru-pk.txt manifest. A flag guarded by a lock makes Setup and Run return early while a run is
 * in progress.
 */
using Amazon.S3;
using Amazon.S3.Model;
using GURU2.Polling;
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;

namespace GURU2.Data
{
    public static class MRMSArchiver
    {
        /// <summary>
        /// Guards only isRunning; the other static fields are written outside the lock.
        /// </summary>
        private static object MRMSLock = new object();
        private static bool isRunning = false;

        private static string ArchiveName = null;
        private static string ProductCollection = null;
        private static List<string> Products = null;
        private static DateTime BgnTime = DateTime.MinValue;
        private static DateTime EndTime = DateTime.MaxValue;
        public static void Setup(string ArchiveName, string ProductCollection, uint UnixTime, uint Duration)
        {

            lock (MRMSLock)
            {
                if (isRunning)
                {
                    Program.Print(Color.LightSteelBlue, "MRMS Archiver", "MRMS archiver already running.");
                    return;
                }
            }

            // Limits the span to one day (86400 s), so at most two day folders are listed.
            if (Duration > 86400)
            {
                Program.Print(Color.LightSteelBlue, "MRMS Archiver", "Duration too long.");
                return;
            }

            if (Directory.Exists(ApplicationData.Folders["Archive"] + ArchiveName))
            {
                Program.Print(Color.LightSteelBlue, "MRMS Archiver", "Archive folder already exists.");
                return;
            }

            List<MRMSProduct> MRMSProducts = MRMSGRIB2.GetProductInfo(ProductCollection, true);
            // A null product list means the collection name was not recognised.
            if (MRMSProducts == null)
            {
                Program.Print(Color.LightSteelBlue, "MRMS Archiver", "Invalid MRMS product collection.");
                return;
            }

            MRMSArchiver.ArchiveName = ArchiveName;
            MRMSArchiver.ProductCollection = ProductCollection;
            MRMSArchiver.Products = MRMSProducts.Select(x => x.Name).ToList();
            // The start is Unix seconds counted from the epoch. EndTime is computed from the exact
            // start, and only afterwards is the start cut to the minute and moved back to an even
            // minute. For example, a start of 12:37:45 becomes 12:36:00, while the end stays
            // duration seconds after 12:37:45.
            MRMSArchiver.BgnTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(UnixTime);
            MRMSArchiver.EndTime = BgnTime.AddSeconds(Duration);
            MRMSArchiver.BgnTime = MRMSArchiver.BgnTime.AddSeconds(BgnTime.Second * -1);
            if (MRMSArchiver.BgnTime.Minute % 2 > 0) MRMSArchiver.BgnTime = MRMSArchiver.BgnTime.AddMinutes(-1);
            Program.Print(Color.LightSteelBlue, "MRMS Archiver", "MRMS archiver configured: " + MRMSArchiver.BgnTime.ToString("yyyy-MM-dd HH:mm:ss") + " - " + MRMSArchiver.EndTime.ToString("yyyy-MM-dd HH:mm:ss"));

        }

        public static void Run()
        {

            lock (MRMSLock)
            {
                if (isRunning)
                {
                    Program.Print(Color.LightSteelBlue, "MRMS Archiver", "MRMS archiver already running.");
                    return;
                }
                // The flag is set inside the lock so a second caller sees it. The finally block
                // clears it even when listing or downloading throws.
                isRunning = true;
            }

            try
            {

            AmazonS3Client s3client = new AmazonS3Client("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", Amazon.RegionEndpoint.USEast1);

            List<string> Prefixes = new List<string>();

            // Listing goes by day folder. A second prefix is added only when the end falls on a
            // different day of the month.
            Prefixes.Add(BgnTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            if (BgnTime.Day != EndTime.Day) Prefixes.Add((EndTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));

            List<List<WebFile>> ProductFiles = new List<List<WebFile>>();
            for (int i = 0; i < Products.Count; i++)
            {
                ProductFiles.Add(new List<WebFile>());
                for (int j = 0; j < Prefixes.Count; j++)
                {
                    try
                    {
                        // Lists the keys under CONUS/<product>/<yyyyMMdd>/. The delimiter keeps
                        // the listing from going below that level.
                        ListObjectsV2Request req = new ListObjectsV2Request
                        {
                            BucketName = "noaa-mrms-pds",
                            MaxKeys = 1440,
                            Prefix = "CONUS/" + Products[i] + "/" + Prefixes[j] + "/",
                            Delimiter = "/",
                        };

                        ListObjectsV2Response resp;
                        do
                        {
                            resp = s3client.ListObjectsV2(req);
                            foreach (S3Object obj in resp.S3Objects)
                            {
                                string key = obj.Key;
                                // The 15 characters before ".grib2" are parsed as the file's time.
                                // A key without that pattern makes Substring or ParseExact throw.
                                // The catch below prints that error to the console and drops the
                                // rest of that folder's listing.
                                string ISOTimestamp = (key.Substring(key.IndexOf(".grib2") - 15, 15));
                                DateTime DT = DateTime.ParseExact(ISOTimestamp, "yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
                                WebFile WF = new WebFile(key, (int)obj.Size, DT);
                                ProductFiles[i].Add(WF);
                            }

                            // Results come in pages. Each response's continuation token requests
                            // the next page until IsTruncated is false.
                            req.ContinuationToken = resp.NextContinuationToken;

                        } while (resp.IsTruncated);
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message + "\n" + e.StackTrace);
                    }
                }
            }

            List<int> BgnIndex = new List<int>();
            List<int> EndIndex = new List<int>();
            List<List<DateTime>> ProductTimes = new List<List<DateTime>>();
            for (int i = 0; i < Products.Count; i++)
            {
                ProductTimes.Add(ProductFiles[i].Select(x => x.Time).ToList());
                BgnIndex.Add(ProductTimes[i].GetClosestIndex(BgnTime));
                EndIndex.Add(ProductTimes[i].GetClosestIndex(EndTime));
            }

            WebClient downloader = new WebClient();

            Directory.CreateDirectory(ApplicationData.Folders["Archive"] + ArchiveName);

            // Makes one archive every two minutes, from BgnTime up to but not including EndTime.
            // For example, a 3600 s span starting on an even minute gives 30 files.
            for (DateTime DT = BgnTime; DT < EndTime; DT = DT.AddMinutes(2))
            {

                string filename = "GPK." + ProductCollection + "." + DT.ToString("yyyyMMdd_HHmm", CultureInfo.InvariantCulture) + ".zip";
                string fullfilename = ApplicationData.Folders["Archive"] + ArchiveName + "\\" + filename;

                FileStream fs = new FileStream(fullfilename, FileMode.Create);
                ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Create);
                // The manifest header names the collection as both the format and the sensor. One
                // DATA line per product is added below it.
                string config = "[GURU-PK]\r\nVRSN 1\r\nFRMT "+ProductCollection+"\r\nSNSR "+ ProductCollection + "\r\n";

                for (int i = 0; i < Products.Count; i++)
                {
                    // ProductTimes[i] was built from ProductFiles[i] in the same order, so the
                    // index GetClosestIndex returns selects the matching listed file.
                    int index = ProductTimes[i].GetClosestIndex(DT);
                    WebFile WF = ProductFiles[i][index];
                    string productname = WF.FileName.Substring(WF.FileName.LastIndexOf('/') + 1);
                    string url = "https://noaa-mrms-pds.s3.amazonaws.com/" + WF.FileName;
                    Program.Print(Color.LightSteelBlue, "MRMS Archiver", "download: " + productname);
                    byte[] dlfile = downloader.DownloadData(url);
                    ZipArchiveEntry entry = archive.CreateEntry((productname));
                    Stream stream = entry.Open();
                    // Gzipped files are stored decompressed but keep their .gz name, and the
                    // manifest lists that name.
                    if (productname.EndsWith(".gz"))
                    {
                        // decompress now
                        GZipStream gzipStream = new GZipStream(new MemoryStream(dlfile), CompressionMode.Decompress);
                        gzipStream.CopyTo(stream);
                        gzipStream.Close();
                    }
                    else
                    {
                        stream.Write(dlfile, 0, dlfile.Length);
                    }
                    stream.Close();
                    config += "DATA " + productname + "\r\n";
                }
                // The manifest entry is added after all product entries.
                ZipArchiveEntry gurupkentry = archive.CreateEntry("guru-pk.txt");
                Stream gurupk = gurupkentry.Open();
                StreamWriter sw = new StreamWriter(gurupk);
                sw.Write(config);
                sw.Close();
                
                // Disposing the archive writes the zip directory and also closes the file stream
                // under it.
                archive.Dispose();
                Program.Print(Color.LightSteelBlue, "MRMS Archiver", "complete: " + filename);
            }

            }
            finally
            {
                lock (MRMSLock)
                {
                    isRunning = false;
                }
            }

        }

    }
}
