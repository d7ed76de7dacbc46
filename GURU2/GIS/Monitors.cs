using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using GURU.Core.Threading;
using GURU2.Data.Metadata;
using GURU2.Rendering;

namespace GURU2.GIS
{
    /// <summary>
    /// The polygons of an IEM watch or warning shapefile (a zip of .shp and .dbf), polled every two
    /// minutes from a URL while enabled, each with the time it is valid (ISSUED to EXPIRED), and
    /// drawn as outlines. Only records of one significance (SIG: W warnings, A watches) are kept
    /// when the table has that column.
    /// </summary>
    public class PolygonMonitor
    {
        private readonly string Name, Significance;
        private readonly Func<string> URL;
        private Wrapper<bool> ExitTrigger = new Wrapper<bool>();
        private bool isRunning = false;
        public List<Feature> Features = new List<Feature>();
        public List<DateTime[]> Valid = new List<DateTime[]>();
        public GISGeometry Geometry;

        public PolygonMonitor(string Name, string Significance, Func<string> URL)
        {
            this.Name = Name; this.Significance = Significance; this.URL = URL;
        }

        public void SetStatus(bool NewStatus)
        {
            if (NewStatus == isRunning) return;
            isRunning = NewStatus;
            if (NewStatus) ThreadManager.LaunchThread(Monitor, ref ExitTrigger, Name, ThreadPriority.Normal);
            else ExitTrigger.Value = true;
        }

        private void Monitor()
        {
            HttpClient client = new HttpClient();
            while (!ExitTrigger.Value)
            {
                try { ProcessZIP(client.GetByteArrayAsync(URL()).Result); }
                catch (Exception e) { Program.Print(System.Drawing.Color.Red, Name, e.Message); }
                for (int i = 0; i < 1200 && !ExitTrigger.Value; i++) Thread.Sleep(100);
            }
        }

        public void ProcessZIP(byte[] content)
        {
            ZipArchive archive = new ZipArchive(new MemoryStream(content));
            MemoryStream shp = new MemoryStream(), dbf = new MemoryStream();
            using (Stream s = archive.Entries.First(x => x.Name.EndsWith(".shp")).Open()) s.CopyTo(shp);
            using (Stream s = archive.Entries.First(x => x.Name.EndsWith(".dbf")).Open()) s.CopyTo(dbf);
            shp.Position = 0; dbf.Position = 0;
            List<Feature> features = new Shapefile(shp).Features;
            DBFTable table = new DBFTable(dbf);
            List<string> columns = table.Columns.Select(x => x.FieldName.Trim()).ToList();
            int sig = columns.IndexOf("SIG"), issued = columns.IndexOf("ISSUED"), expired = columns.IndexOf("EXPIRED");
            // Times are yyyyMMddHHmm in UTC; a table without them leaves the polygon always valid.
            DateTime Time(DBFRow r, int column, DateTime none) => column < 0 ? none : DateTime.ParseExact(r.Values[column].ToString().Trim(), "yyyyMMddHHmm", CultureInfo.InvariantCulture);
            List<DBFRow> rows = table.Records.Where(x => sig < 0 || x.Values[sig].ToString().Trim() == Significance).ToList();
            Valid = rows.Select(x => new[] { Time(x, issued, DateTime.MinValue), Time(x, expired, DateTime.MaxValue) }).ToList();
            Features = rows.Select(x => features[x.ID]).ToList();
            Select(DateTime.MinValue);
        }

        /// <summary>
        /// Builds the outlines of the polygons valid at Time (of all of them for DateTime.MinValue).
        /// </summary>
        public void Select(DateTime Time)
        {
            List<int> lats = new List<int>(), lons = new List<int>(), indices = new List<int>();
            for (int i = 0; i < Features.Count; i++)
            {
                Polyline p = Features[i] as Polyline;
                if (p == null || (Time != DateTime.MinValue && (Time < Valid[i][0] || Time >= Valid[i][1]))) continue;
                for (int part = 0; part < p.PartIndices.Count; part++)
                {
                    int end = part + 1 < p.PartIndices.Count ? p.PartIndices[part + 1] : p.Points.Count;
                    for (int j = p.PartIndices[part]; j < end; j++)
                    {
                        if (j > p.PartIndices[part]) { indices.Add(lats.Count - 1); indices.Add(lats.Count); }
                        lats.Add((int)(p.Points[j].Y * 23860929.4222222));
                        lons.Add((int)(p.Points[j].X * 11930464.7111111));
                    }
                }
            }
            Geometry = indices.Count == 0 ? null : new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, lats.ToArray(), lons.ToArray(), new int[lats.Count], indices.ToArray());
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Draws the outlines as the dual-Doppler regions draw theirs: a wide black line, then a
        /// narrower one in Colour on top.
        /// </summary>
        public void Draw(float WindowWidth, float WindowHeight, System.Drawing.Color Colour)
        {
            GISGeometry geometry = Geometry;
            if (geometry == null) return;
            Renderer.SHP_DisableMembership.Set(1f);
            Renderer.SHP_FilterVisibility.Set(0f);
            Renderer.SHP_DrawDepth.Set(0f);
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = geometry.PrimitiveTopology;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(geometry.VertexBuffer, geometry.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(geometry.IndexBuffer, geometry.IndexBufferFormat, 0);
            foreach (var pass in new[] { new { C = System.Drawing.Color.Black, W = 3.5f }, new { C = Colour, W = 1.5f } })
            {
                Renderer.SHP_A.Set(1f); Renderer.SHP_R.Set(pass.C.R / 255f); Renderer.SHP_G.Set(pass.C.G / 255f); Renderer.SHP_B.Set(pass.C.B / 255f);
                Renderer.SHP_XHalfLineWidth.Set(pass.W / WindowWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(pass.W / WindowHeight * (float)Renderer.DPIScale);
                Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, geometry.PrimitiveCount * 2);
            }
        }
    }

    /// <summary>
    /// Polls the IEM current watches and warnings (current_ww.zip, from the URL of the setting WatchURL)
    /// every two minutes while enabled and draws the warnings' polygons; the watches are polled with them (WatchMonitor).
    /// </summary>
    public static class WarningMonitor
    {
        private static PolygonMonitor Warnings = new PolygonMonitor("WW Monitor", "W", () => ConfigurationManager.AppSettings["WatchURL"]);
        public static List<Feature> Features { get { return Warnings.Features; } }

        public static void SetStatus(bool NewStatus)
        {
            Warnings.SetStatus(NewStatus);
            WatchMonitor.SetStatus(NewStatus);
        }

        public static void ProcessZIP(string path)
        {
            Warnings.ProcessZIP(File.ReadAllBytes(path));
        }

        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            Warnings.Draw(WindowWidth, WindowHeight, System.Drawing.Color.Red);
        }
    }

    /// <summary>
    /// The watches, polled with the warnings from the URL of the setting WatchURL (the program's
    /// .config); those shown are the ones valid at the time set (all until one is set).
    /// </summary>
    public static class WatchMonitor
    {
        public static DateTime ValidTime = DateTime.MinValue;
        private static PolygonMonitor Watches = new PolygonMonitor("Watch Monitor", "A", () => ConfigurationManager.AppSettings["WatchURL"]);

        public static void SetStatus(bool NewStatus)
        {
            Watches.SetStatus(NewStatus);
        }

        public static void SetValidTime(DateTime Time)
        {
            ValidTime = Time;
            Watches.Select(Time);
        }

        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            Watches.Draw(WindowWidth, WindowHeight, System.Drawing.Color.Yellow);
        }
    }

    /// <summary>
    /// Winsond soundings arrive as files through the data folders (WinsondOverlay); polling only
    /// records whether it is wanted. Over everything, each sounding's track so far (trails) and
    /// its balloon's position at the time shown are drawn, as the settings ask.
    /// </summary>
    public static class WinsondMonitor
    {
        public static bool Polling = false;

        public static void SetStatus(bool NewStatus) { Polling = NewStatus; }

        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            foreach (WinsondOverlay sounding in OverlayManager.TestOverlays.OfType<WinsondOverlay>())
            {
                if (App.Winsond_ShowTrails > 0) sounding.DrawMarkers(WindowWidth, WindowHeight, UnixTime, rs, 2, 1);
                if (App.Winsond_ShowBalloons > 0) sounding.DrawMarkers(WindowWidth, WindowHeight, UnixTime, rs, sounding.Radius + 4, 0);
            }
        }
    }

    /// <summary>
    /// This station's own GNSS receiver on the serial port of the settings (App.GPSPort), read as
    /// NMEA sentences while connected.
    /// </summary>
    public static class LocalGNSS
    {
        public static bool UserConnect = false;
        public static List<LocalGNSSPosition> Positions = new List<LocalGNSSPosition>();
        private static VehicleOverlay Marker;

        public static void Initialize()
        {
            App.GPSPort.DataReceived += (s, e) =>
            {
                try { while (App.GPSPort.BytesToRead > 0) GURU.Core.Data.Georeference.NMEA.Parse(App.GPSPort.ReadLine()); }
                catch { }
                AddFix(DateTime.UtcNow, GURU.Core.Data.Georeference.NMEA.LastLatitude, GURU.Core.Data.Georeference.NMEA.LastLongitude);
            };
        }

        /// <summary>
        /// Keeps a new fix, when the receiver has moved, and marks it on the map.
        /// </summary>
        public static void AddFix(DateTime Time, double Latitude, double Longitude)
        {
            if (Positions.Count > 0 && Positions.Last().Latitude == Latitude && Positions.Last().Longitude == Longitude) return;
            Positions.Add(new LocalGNSSPosition(Time, Latitude, Longitude, 0));
            Marker = new VehicleOverlay("GNSS", new[] { new GURU.Core.ALPACAS.ALPACASPosition(0, 0, 0, Latitude, Longitude, 0, 0, 1) }) { Fill = System.Drawing.Color.DeepSkyBlue };
            Renderer.RerenderAll();
        }

        public static void Begin()
        {
            if (UserConnect && !App.GPSPort.IsOpen) App.GPSPort.Open();
        }

        public static void End()
        {
            if (App.GPSPort.IsOpen) App.GPSPort.Close();
        }

        /// <summary>The receiver's last position, whatever the time shown.</summary>
        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            Marker?.DrawMarkers(WindowWidth, WindowHeight, UnixTime, rs, Marker.Radius, 1);
        }
    }
}
