/*
 * Polls a web directory listing for a 24-hour storm-report shapefile archive. When the timestamp
 * listed for the archive changes, it downloads it and turns its tornado, hail, wind and flood
 * records into time-stamped place-label vertex buffers, which Draw renders each frame. SetStatus
 * launches or stops a background thread running Monitor; they coordinate through ExitTrigger and
 * isRunning, guarded by LockObject. Monitor calls GetFileUpdateTime, then GetFile and ProcessZIP.
 * ProcessZIP builds all four geometries before swapping them into the static fields and disposing
 * the old ones.
 */
using GURU.Core.Threading;
using GURU2.Data;
using GURU2.Data.Metadata;
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace GURU2.GIS
{
    public static class LSRMonitor
    {
        /// <summary>
        /// Directory listing page: GetFileUpdateTime scrapes its HTML, and GetFile appends File to
        /// it to form the download address.
        /// </summary>
        private static string URL = "https://mesonet.agron.iastate.edu/data/gis/shape/4326/us/";
        /// <summary>
        /// Archive name; ProcessZIP derives the .shp and .dbf entry names by replacing ".zip", so
        /// the archive must hold entries with the same base name.
        /// </summary>
        private static string File = "lsr_24hour.zip";
        /// <summary>
        /// Listing timestamp of the last archive handled; MinValue at start, which is also what
        /// GetFileUpdateTime returns on failure, so nothing is downloaded until a real timestamp is
        /// read.
        /// </summary>
        private static DateTime LastUpdate = DateTime.MinValue;
        /// <summary>
        /// Written only by Monitor as it starts and ends, under LockObject; SetStatus reads it to
        /// choose between launching and signalling.
        /// </summary>
        private static bool isRunning = false;
        /// <summary>
        /// Shared stop flag, cleared before each launch and set to ask the loop to end; the loop
        /// checks it once per iteration.
        /// </summary>
        private static Wrapper<bool> ExitTrigger = new Wrapper<bool>();
        private static object LockObject = new object();
        private static HttpClient client = new HttpClient();

        /// <summary>
        /// true starts the monitor if it is not running, false asks a running one to stop; a
        /// request matching the current state does nothing.
        /// </summary>
        public static void SetStatus(bool NewStatus)
        {
            lock (LockObject)
            {
                if (NewStatus == isRunning) return;
                if (NewStatus == true && isRunning == false)
                {
                    ExitTrigger.Value = false;
                    ThreadManager.LaunchThread(() => Monitor(), ref ExitTrigger, "LSR Monitor", ThreadPriority.Normal);
                }
                else if (NewStatus == false && isRunning == true)
                {
                    // Only raises the flag: Monitor finishes its current iteration, which may
                    // include a download, before printing "Stopped." and clearing isRunning.
                    ExitTrigger.Value = true;
                }
            }
        }

        /// <summary>
        /// Finds the archive's link text in the listing, then the next cell opened by "right"&gt;,
        /// and parses the text up to the following &lt;/td&gt; as the modification time; network
        /// failure or a missing marker gives MinValue.
        /// </summary>
        private async static Task<DateTime> GetFileUpdateTime()
        {
            string content;
            try
            {
                content = await client.GetStringAsync(URL);
            }
            catch 
            {
                return DateTime.MinValue;
            }
            
            if (content == null) return DateTime.MinValue;

            int start_index = content.IndexOf(File + "</a>");
            if (start_index == -1) return DateTime.MinValue;
            start_index = content.IndexOf("\"right\">", start_index);
            if (start_index == -1) return DateTime.MinValue;
            // Skips the 8 characters of "right"> so the substring starts at the cell text.
            start_index += 8;
            // If no </td> follows, Substring throws, and so does DateTime.Parse on unparsable
            // text; both exceptions reach Monitor's catch block.
            int end_index = content.IndexOf("</td>", start_index);
            string date_str = content.Substring(start_index, end_index - start_index).Trim();
            return DateTime.Parse(date_str);
        }

        /// <summary>
        /// Returns the archive bytes, or null if the request fails for any reason.
        /// </summary>
        private async static Task<byte[]> GetFile()
        {
            try
            {
                return await client.GetByteArrayAsync(URL + File);
            }
            catch 
            {
                return null;
            }
        }

        private async static void Monitor()
        {
            lock (LockObject) { isRunning = true; }

            DateTime LastTimeCheck = DateTime.MinValue;
            Program.Print(Color.LightSteelBlue, "NWS-LSR", "Starting.");
            while (ExitTrigger.Value == false)
            {
                // LastTimeCheck starts at MinValue, so the first iteration checks at once; after
                // that a check runs once more than 60 seconds have passed, whether the last one
                // succeeded or not.
                if ((DateTime.Now - LastTimeCheck).TotalSeconds > 60.0)
                {
                    try
                    {
                    DateTime LastModified = await GetFileUpdateTime();
                    // Any difference triggers a download, including a change back to MinValue
                    // after the listing becomes unreadable.
                    if (LastModified != LastUpdate)
                    {
                        byte[] file_content = await GetFile();
                        if (file_content != null)
                        {
                            ProcessZIP(file_content);
                        }

                        // Advances even when GetFile returned null, so that archive is not fetched
                        // again until the listed time changes.
                        LastUpdate = LastModified;
                        Program.Print(Color.LightSteelBlue, "NWS-LSR", "Updated local storm reports (" + LastUpdate.ToString("HH:mm") + ").");
                    }
                    }
                    catch (Exception ex)
                    {
                        Program.Print(Color.LightSteelBlue, "NWS-LSR", "Update failed: " + ex.Message);
                    }
                    LastTimeCheck = DateTime.Now;
                }
                
                // The one-second sleep bounds how long a stop request waits to be seen.
                Thread.Sleep(1000);
            }

            Program.Print(Color.LightSteelBlue, "NWS-LSR", "Stopped.");
            lock (LockObject) { isRunning = false; }
        }

        /// <summary>
        /// Processes a local archive through the same path; it does not touch LastUpdate.
        /// </summary>
        public static void ProcessZIP(string path)
        {
            ProcessZIP(System.IO.File.ReadAllBytes(path));
        }

        /// <summary>
        /// Copies the .shp and .dbf entries into memory streams, parses them, and builds one label
        /// geometry per category. A missing entry makes GetEntry return null and Open throw.
        /// </summary>
        private static void ProcessZIP(byte[] file_content)
        {
            //read buffers
            string SHP_FILE = File.Replace(".zip", ".shp");
            string DBF_FILE = File.Replace(".zip", ".dbf");

            MemoryStream zip = new MemoryStream(file_content);
            ZipArchive archive = new ZipArchive(zip);
            Stream shp_file = archive.GetEntry(SHP_FILE).Open();
            MemoryStream shp_ms = new MemoryStream();
            shp_file.CopyTo(shp_ms);
            shp_file.Close();
            // Rewinds after CopyTo so the parsers read from the start.
            shp_ms.Position = 0;

            Stream dbf_file = archive.GetEntry(DBF_FILE).Open();
            MemoryStream dbf_ms = new MemoryStream();
            dbf_file.CopyTo(dbf_ms);
            dbf_file.Close();
            dbf_ms.Position = 0;

            //extract features
            DBFTable dbf = new DBFTable(dbf_ms);
            Shapefile shp = new Shapefile(shp_ms);

            // Unix epoch; report times become seconds since it as uint, the same scale as Draw's
            // UnixTime.
            DateTime BaseTime = new DateTime(1970, 1, 1, 0, 0, 0);

            // TORNADO
            DBFRow[] torn = dbf.Records.Where(x => x.Values[4].ToString() == "TORNADO").ToArray();
            Feature[] torn_geom = torn.Select(x => shp.Features[x.ID]).ToArray();
            List<double[]> torn_points = torn_geom.Select(x => x.GetPoints()[0]).Select(x => new double[] { x.X, x.Y }).ToList();
            List<float> torn_font = torn_geom.Select(x => App.BasePlaceLabelFontSize).ToList();
            List<string> torn_text = torn_geom.Select(x => "T").ToList();
            // Time string parsed with the invariant culture, minus the epoch, truncated to whole
            // seconds.
            List<uint> torn_time1 = torn.Select(x => (uint)(DateTime.ParseExact(x.Values[0].ToString(), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture) - BaseTime).TotalSeconds).ToList();
            // Every label gets the same second time value, 3600 seconds.
            List<uint> torn_time2 = torn_geom.Select(x => 3600U).ToList();
            TemporalPlaceLabelGeometry LSR_Geometry_Tornado_Calc = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(torn_points, torn_font, torn_text, torn_time1, torn_time2);

            // HAIL
            DBFRow[] hail = dbf.Records.Where(x => x.Values[4].ToString() == "HAIL").ToArray();
            Feature[] hail_geom = hail.Select(x => shp.Features[x.ID]).ToArray();
            List<double[]> hail_points = hail_geom.Select(x => x.GetPoints()[0]).Select(x => new double[] { x.X, x.Y }).ToList();
            List<float> hail_font = hail_geom.Select(x => App.BasePlaceLabelFontSize).ToList();
            // Label is "H " plus the magnitude text, e.g. magnitude "1.75" gives "H 1.75".
            List<string> hail_text = hail.Select(x => "H " + x.Values[1].ToString()).ToList();
            List<uint> hail_time1 = hail.Select(x => (uint)(DateTime.ParseExact(x.Values[0].ToString(), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture) - BaseTime).TotalSeconds).ToList();
            List<uint> hail_time2 = hail_geom.Select(x => 3600U).ToList();
            TemporalPlaceLabelGeometry LSR_Geometry_Hail_Calc = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(hail_points, hail_font, hail_text, hail_time1, hail_time2);

            // WIND
            DBFRow[] wind = dbf.Records.Where(x => x.Values[4].ToString() == "TSTM WND GST" || x.Values[4].ToString() == "TSTM WND DMG").ToArray();
            Feature[] wind_geom = wind.Select(x => shp.Features[x.ID]).ToArray();
            List<double[]> wind_points = wind_geom.Select(x => x.GetPoints()[0]).Select(x => new double[] { x.X, x.Y }).ToList();
            List<float> wind_font = wind_geom.Select(x => App.BasePlaceLabelFontSize).ToList();
            // A magnitude of "0" gives a bare "W"; "60" gives "W 60".
            List<string> wind_text = wind.Select(x => "W" + (x.Values[1].ToString() == "0" ? "" : " " + x.Values[1].ToString())).ToList();
            List<uint> wind_time1 = wind.Select(x => (uint)(DateTime.ParseExact(x.Values[0].ToString(), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture) - BaseTime).TotalSeconds).ToList();
            List<uint> wind_time2 = wind_geom.Select(x => 3600U).ToList();
            TemporalPlaceLabelGeometry LSR_Geometry_Wind_Calc = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(wind_points, wind_font, wind_text, wind_time1, wind_time2);

            // FLOOD
            DBFRow[] flood = dbf.Records.Where(x => x.Values[4].ToString() == "FLOOD" || x.Values[4].ToString() == "FLASH FLOOD").ToArray();
            Feature[] flood_geom = flood.Select(x => shp.Features[x.ID]).ToArray();
            List<double[]> flood_points = flood_geom.Select(x => x.GetPoints()[0]).Select(x => new double[] { x.X, x.Y }).ToList();
            List<float> flood_font = flood_geom.Select(x => App.BasePlaceLabelFontSize).ToList();
            // Flash floods are labelled "FF", other floods "F".
            List<string> flood_text = flood.Select(x => x.Values[4].ToString() == "FLASH FLOOD" ? "FF" : "F").ToList();
            List<uint> flood_time1 = flood.Select(x => (uint)(DateTime.ParseExact(x.Values[0].ToString(), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture) - BaseTime).TotalSeconds).ToList();
            List<uint> flood_time2 = flood_geom.Select(x => 3600U).ToList();
            TemporalPlaceLabelGeometry LSR_Geometry_Flood_Calc = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(flood_points, flood_font, flood_text, flood_time1, flood_time2);

            // All four geometries are built before any swap, so an exception while building leaves
            // every old geometry in place. Each old buffer is disposed only after its field points
            // to the new one.
            var oldvbo = LSR_Geometry_Tornado;
            LSR_Geometry_Tornado = LSR_Geometry_Tornado_Calc;
            if (oldvbo != null) oldvbo.Dispose();

            var oldvbo2 = LSR_Geometry_Hail;
            LSR_Geometry_Hail = LSR_Geometry_Hail_Calc;
            if (oldvbo2 != null) oldvbo2.Dispose();

            var oldvbo3 = LSR_Geometry_Wind;
            LSR_Geometry_Wind = LSR_Geometry_Wind_Calc;
            if (oldvbo3 != null) oldvbo3.Dispose();

            var oldvbo4 = LSR_Geometry_Flood;
            LSR_Geometry_Flood = LSR_Geometry_Flood_Calc;
            if (oldvbo4 != null) oldvbo4.Dispose();
        }

        /// <summary>
        /// Null until the first successful ProcessZIP; Draw skips null categories.
        /// </summary>
        private static TemporalPlaceLabelGeometry LSR_Geometry_Tornado = null;
        private static TemporalPlaceLabelGeometry LSR_Geometry_Hail = null;
        private static TemporalPlaceLabelGeometry LSR_Geometry_Wind = null;
        private static TemporalPlaceLabelGeometry LSR_Geometry_Flood = null;

        /// <summary>
        /// Sets point-list topology, the temporal text layout and shared shader values once, then
        /// draws each category whose geometry exists and whose App toggle is above zero. Each is
        /// drawn with its own fill color over every pass of the temporal text technique.
        /// </summary>
        public static void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalTemporalInputLayout;

            // Scale comes from the viewport for the GeoPPI layer type; the other shared values are
            // the current time and zeroed visibility filter and depth.
            Renderer.TXT_MetersPerPoint.Set(((float)rs.viewport.GetScale(DatasetLayerType.GeoPPI)));
            Renderer.TXT_CurrentTime.Set(UnixTime);
            Renderer.TXT_FilterVisibility.Set(0.0f);
            Renderer.TXT_DrawDepth.Set(0);

            if (LSR_Geometry_Tornado != null && App.LSR_ShowTorn > 0)
            {
                Renderer.TXT_FillColor.Set(new SlimDX.Color4(1.0f, 1.0f, 0.0f, 0.0f));
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LSR_Geometry_Tornado.VertexBuffer, LSR_Geometry_Tornado.VertexSize, 0));
                // Each pass is applied and the whole buffer drawn, VertexCount points from vertex
                // 0.
                for (int pass = 0; pass < Renderer.TXT_RenderGeographicalTextTemporal.Description.PassCount; pass++)
                {
                    Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(pass).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(LSR_Geometry_Tornado.VertexCount, 0);
                }
            }

            if (LSR_Geometry_Hail != null && App.LSR_ShowHail > 0)
            {
                Renderer.TXT_FillColor.Set(new SlimDX.Color4(1.0f, 0.0f, 1.0f, 0.0f));
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LSR_Geometry_Hail.VertexBuffer, LSR_Geometry_Hail.VertexSize, 0));
                for (int pass = 0; pass < Renderer.TXT_RenderGeographicalTextTemporal.Description.PassCount; pass++)
                {
                    Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(pass).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(LSR_Geometry_Hail.VertexCount, 0);
                }
            }

            if (LSR_Geometry_Wind != null && App.LSR_ShowWind > 0)
            {
                Renderer.TXT_FillColor.Set(new SlimDX.Color4(1.0f, 0.4f, 0.7f, 1.0f));
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LSR_Geometry_Wind.VertexBuffer, LSR_Geometry_Wind.VertexSize, 0));
                for (int pass = 0; pass < Renderer.TXT_RenderGeographicalTextTemporal.Description.PassCount; pass++)
                {
                    Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(pass).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(LSR_Geometry_Wind.VertexCount, 0);
                }
            }

            if (LSR_Geometry_Flood != null && App.LSR_ShowFlood > 0)
            {
                Renderer.TXT_FillColor.Set(new SlimDX.Color4(1.0f, 0.0f, 0.75f, 0.0f));
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LSR_Geometry_Flood.VertexBuffer, LSR_Geometry_Flood.VertexSize, 0));
                for (int pass = 0; pass < Renderer.TXT_RenderGeographicalTextTemporal.Description.PassCount; pass++)
                {
                    Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(pass).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(LSR_Geometry_Flood.VertexCount, 0);
                }
            }
            // Restores an all-ones fill color after the category colors, leaving a neutral value
            // for later text drawing.
            Renderer.TXT_FillColor.Set(new SlimDX.Color4(1.0f, 1.0f, 1.0f, 1.0f));
        }
    }
}
