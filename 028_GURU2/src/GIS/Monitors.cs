using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using GURU.Core.Threading;
using GURU2.Rendering;

namespace GURU2.GIS
{
    /// <summary>
    /// Polls the IEM current watches and warnings (current_ww.zip) every two minutes while enabled,
    /// and keeps the polygons of its shapefile.
    /// </summary>
    public static class WarningMonitor
    {
        private static string URL = "https://mesonet.agron.iastate.edu/data/gis/shape/4326/us/current_ww.zip";
        private static Wrapper<bool> ExitTrigger = new Wrapper<bool>();
        private static bool isRunning = false;
        public static List<Feature> Features = new List<Feature>();

        public static void SetStatus(bool NewStatus)
        {
            if (NewStatus == isRunning) return;
            isRunning = NewStatus;
            if (NewStatus) ThreadManager.LaunchThread(Monitor, ref ExitTrigger, "WW Monitor", ThreadPriority.Normal);
            else ExitTrigger.Value = true;
        }

        private static void Monitor()
        {
            HttpClient client = new HttpClient();
            while (!ExitTrigger.Value)
            {
                try { ProcessZIP(client.GetByteArrayAsync(URL).Result); }
                catch (Exception e) { Program.Print(System.Drawing.Color.Red, "WW", e.Message); }
                for (int i = 0; i < 1200 && !ExitTrigger.Value; i++) Thread.Sleep(100);
            }
        }

        public static void ProcessZIP(string path)
        {
            ProcessZIP(File.ReadAllBytes(path));
        }

        private static void ProcessZIP(byte[] content)
        {
            ZipArchive archive = new ZipArchive(new MemoryStream(content));
            MemoryStream shp = new MemoryStream();
            using (Stream s = archive.Entries.First(x => x.Name.EndsWith(".shp")).Open()) s.CopyTo(shp);
            shp.Position = 0;
            Features = new Shapefile(shp).Features;
            Renderer.RerenderAll();
        }

        /// <summary>The polygons are kept without map geometry, so nothing is drawn.</summary>
        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs) { }
    }

    /// <summary>
    /// The watches shown are those valid at the time set.
    /// </summary>
    public static class WatchMonitor
    {
        public static DateTime ValidTime = DateTime.MinValue;

        public static void SetValidTime(DateTime Time)
        {
            ValidTime = Time;
            Renderer.RerenderAll();
        }

        /// <summary>No watch geometry is built, so nothing is drawn.</summary>
        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs) { }
    }

    /// <summary>
    /// Winsond soundings arrive as files through the data folders; polling only records whether it
    /// is wanted.
    /// </summary>
    public static class WinsondMonitor
    {
        public static bool Polling = false;

        public static void SetStatus(bool NewStatus) { Polling = NewStatus; }

        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs) { }
    }

    /// <summary>
    /// This station's own GNSS receiver on the serial port of the settings (App.GPSPort), read as
    /// NMEA sentences while connected.
    /// </summary>
    public static class LocalGNSS
    {
        public static bool UserConnect = false;
        public static List<LocalGNSSPosition> Positions = new List<LocalGNSSPosition>();

        public static void Initialize()
        {
            App.GPSPort.DataReceived += (s, e) =>
            {
                try { while (App.GPSPort.BytesToRead > 0) GURU.Core.Data.Georeference.NMEA.Parse(App.GPSPort.ReadLine()); }
                catch { }
            };
        }

        public static void Begin()
        {
            if (UserConnect && !App.GPSPort.IsOpen) App.GPSPort.Open();
        }

        public static void End()
        {
            if (App.GPSPort.IsOpen) App.GPSPort.Close();
        }

        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs) { }
    }
}
