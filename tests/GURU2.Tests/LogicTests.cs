using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Cudafy;
using GURU2.CUDA.Tasks;
using GURU2.Data.Datasets;
using GURU2.GIS.Projections;
using GURU2.Operations;
using GURU2.Utilities;
using Xunit;

namespace GURU2.Tests
{
    public class LogicTests
    {
        [Fact]
        public void Statistics_MedianPercentileStdDevAndClosestIndex()
        {
            var v = new List<double> { 4, 1, 3, 2 };
            Assert.Equal(2.5, Statistics.Median(v), 6);
            Assert.Equal(Math.Sqrt(5.0 / 3.0), Statistics.StdDev(v), 6);
            Assert.Equal(double.NegativeInfinity, Statistics.StdDev(new double[0]));
            Assert.Equal(1.4, Statistics.Percentile(new float[] { 5, 1, 3, 2, 4 }, 10), 5);
            Assert.Equal(2, v.GetClosestIndex(2.9));
            Assert.Equal(1, new[] { new DateTime(2020, 1, 1), new DateTime(2020, 1, 3) }.GetClosestIndex(new DateTime(2020, 1, 2, 13, 0, 0)));
        }

        [Fact]
        public void LocationTrack_FoundAtAnyTimeInItsSpan()
        {
            // Fixes at 0 s and 180 s: minute 1 holds none, and 180 s ends the third minute.
            var start = new DateTime(2022, 5, 1, 12, 0, 0);
            string filler = string.Concat(Enumerable.Repeat("0 ", 20));
            var track = new BasicLocationSet("t lon lat\n0 " + filler + "-97.5 35.5\n180 " + filler + "-97.4 35.6", start);
            Assert.Equal(35.5, track.GetLocation(start.AddSeconds(70)).Latitude);
            Assert.Equal(35.6, track.GetLocation(start.AddSeconds(180)).Latitude);
            // A track of one fix.
            string csv = "DOW7_track\n\n\n2022-05-01 12:00:00,0,0,0,0,0,0,0,0,35,30,-97,-30";
            var one = new BasicLocationSet(new MemoryStream(Encoding.ASCII.GetBytes(csv)));
            Assert.Equal(-97.5, one.Locations[0].Longitude);
        }

        [Fact]
        public void BarnesKernels_SkippedCellGetsNoDataInItsOwnColumns()
        {
            // One skipped cell; the group under test fills columns 2 and 3, another group 0 and 1.
            var thread = new GThread { blockDim = new dim3 { x = 1 }, gridDim = new dim3 { x = 1 } };
            float[] floats = { 0.3f, 250f, 1.33f, 1000f };
            int[] ints = { 2, 0, 2, 2, 1, 1, 1 };
            float[,] first = { { 5f, 6f, 0f, 0f } }, corrected = { { 5f, 6f, 0f, 0f } };
            Barnes.FirstPassSW(thread, new float[1, 3], first, new float[1, 4], new float[0, 3], new float[0, 2], new int[0], floats, ints, new[] { 1 });
            Barnes.SuccessiveCorrectionSW(thread, new float[1, 3], new float[1, 4], corrected, new float[1, 4], new float[0, 3], new float[0, 2], new int[0], floats, ints, new[] { 1 });
            foreach (var g in new[] { first, corrected })
                Assert.Equal(new[] { 5f, 6f, float.NaN, float.NaN }, new[] { g[0, 0], g[0, 1], g[0, 2], g[0, 3] });
        }

        [Fact]
        public void Projections_RoundTrip()
        {
            double lat = 35.2, lon = -97.4;
            var lambert = new Lambert(35, -98, 35);
            double[] xy = lambert.GetProjectedCoordinates(lat, lon);
            double[] back = lambert.GetGeographicCoordinates(xy[0], xy[1]);
            Assert.Equal(lon, back[0], 6);
            Assert.Equal(lat, back[1], 6);
            var tm = new TransverseMercator(lon + 1, 6378137.0, 6356752.314245);
            double[] xy2 = tm.GetProjectedCoordinates(lat, lon);
            double[] back2 = tm.GetGeographicCoordinates(xy2[0], xy2[1]);
            Assert.Equal(lat, back2[0], 5);
            Assert.Equal(lon, back2[1], 5);
        }

        [Fact]
        public void DeployedMesonet_SavedLineReadsBackTransectAndLabelOffset()
        {
            var m = new DeployedMesonet { Name = "M1", Latitude = 35.1, Longitude = -97.2, TSBgnLat = 35.0, TSBgnLon = -97.0, TSEndLat = 36.0, TSEndLon = -96.0, LabelOffset = 0.01 };
            var back = DeployedMesonet.FromString2(m.ToString().Split(','));
            Assert.Equal(new[] { 35.0, -97.0, 36.0, -96.0, 0.01 }, new[] { back.TSBgnLat, back.TSBgnLon, back.TSEndLat, back.TSEndLon, back.LabelOffset });
            Assert.Equal(0.02, DeployedMesonet.FromString2("MESONET2,2,M2,35,-97,False,0.02,".Split(',')).LabelOffset);
        }

        [Fact]
        public void GoesBandPoller_ArchiveStaysActiveUntilItsOwnJobEnds()
        {
            var poller = new GURU2.Polling.GOESBandPoller(null, "GOES-16", "CMI", GURU2.Data.DataSources.FileFormat.Unknown, 0, Path.Combine(Path.GetTempPath(), "guru2-tests", "goes"), "noaa-goes16", "C", new List<string>(), new List<int>());
            // An archive job is still running (GetArchive set the flag) while the polling loop ends a pass.
            poller.ArchiverActive = true;
            poller.End();
            poller.Loop();
            Assert.True(poller.ArchiverActive);
            // The job itself clears the flag when it ends.
            poller.ArchiverActive = false;
            poller.GetArchive(15);
            for (int i = 0; i < 100 && poller.ArchiverActive; i++) System.Threading.Thread.Sleep(100);
            Assert.False(poller.ArchiverActive);
        }

        [Fact]
        public void GoesAndMrmsPollers_StepTakenByArchiveAndLoopAtOnceIsBuiltOnce()
        {
            // The band server answers after half a second, so both callers have passed their
            // checks for the step before either has its file.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            string url = "http://localhost:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                while (server.IsListening)
                    try
                    {
                        var c = server.GetContext();
                        ThreadPool.QueueUserWorkItem(__ => { Thread.Sleep(500); c.Response.ContentLength64 = 3; c.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3); c.Response.Close(); });
                    }
                    catch { }
            });
            string store = Path.Combine(Path.GetTempPath(), "guru2-tests", "goes-step") + Path.DirectorySeparatorChar;
            if (Directory.Exists(store)) Directory.Delete(store, true);
            Directory.CreateDirectory(store);
            ApplicationData.SetupFolders();
            var series = new RecordingSeries();
            var poller = new GURU2.Polling.GOESBandPoller(series, "GOES-16", "CMI", GURU2.Data.DataSources.FileFormat.Unknown, 0, store, "noaa-goes16", "C", new List<string>(), new List<int>()) { Satellite = "G16" };
            var step = new List<GURU2.Polling.WebFile> { new GURU2.Polling.WebFile(url + "OR_ABI-L2-CMIPC-M6C13_G16_s20221211200.nc", 3, new DateTime(2022, 5, 1, 12, 0, 0)) };
            Assert.Empty(TwoAtOnce(() => poller.DownloadFiles(step)));
            Assert.Equal(new[] { "GPK.SAT.G16C.CMI.20220501.120000.zip" }, series.Ingested);
            using (var gpk = ZipFile.OpenRead(Directory.GetFiles(store).Single()))
                Assert.Equal(new[] { "OR_ABI-L2-CMIPC-M6C13_G16_s20221211200.nc", "guru-pk.txt" }, gpk.Entries.Select(x => x.Name));

            // The MRMS poller builds its grid packages the same way.
            Directory.Delete(store, true);
            Directory.CreateDirectory(store);
            series = new RecordingSeries();
            var mrms = new GURU2.Polling.MRMSPoller(series, "MRMS", new List<GURU2.Data.MRMSProduct>(), "mrms-grid-01", GURU2.Data.DataSources.FileFormat.GURU_PK, 0, store);
            step[0].FullURL = step[0].FileName;
            Assert.Empty(TwoAtOnce(() => mrms.DownloadFiles(step)));
            server.Stop();
            Assert.Equal(new[] { "GPK.GRID.MRMS.0.20220501.120000.zip" }, series.Ingested);
        }

        /// <summary>Runs the job on two threads at once and returns what they threw.</summary>
        static List<Exception> TwoAtOnce(Action job)
        {
            var errors = new ConcurrentBag<Exception>();
            var callers = Enumerable.Range(0, 2).Select(i => new Thread(() => { try { job(); } catch (Exception e) { errors.Add(e); } })).ToList();
            callers.ForEach(t => t.Start());
            callers.ForEach(t => t.Join());
            return errors.ToList();
        }

        /// <summary>A live series that records the files handed to it.</summary>
        class RecordingSeries : GURU2.Data.LiveDataSeries
        {
            public ConcurrentBag<string> Ingested = new ConcurrentBag<string>();
            public RecordingSeries() : base("GOES-16 / Live", "GOES-16", null) { }
            public override void IngestDataFile(GURU2.Data.DataSources.DataFile df) { Ingested.Add(df.FileName); }
        }

        [Fact]
        public void DeploymentData_ReadsEveryLineOfACrLfText()
        {
            var dd = new DeploymentData("POD2,1,P1,35.1,-97.2,0.01,\r\nPOD2,2,P2,35.2,-97.3,0.02,\r\n");
            Assert.Equal(new[] { "P1", "P2" }, dd.Pods.Select(p => p.Name));
        }
    }
}
