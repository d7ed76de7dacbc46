/*
 * When a radar volume finishes loading for its live series, drives the main window to render each
 * configured product, screenshots each one, uploads the images by FTP and posts a form describing
 * them to the host. The plot configuration is a tab-separated header line followed by a
 * tab-separated product list. It is fetched here only if the series has none;
 * UpdateWebPlotConfigTask refreshes the same PlotConfig on each poll. Sensor names, credentials
 * and naming values come from StreamingTargetManager tables indexed by the host's position in
 * Hosts. A static lock lets only one run at a time drive the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using GURU2.Data;
using GURU2.Exports;
using GURU2.Rendering;
using GURU2.Operations;

namespace GURU2.Events.Tasks
{
    public class ImageStreamTask : TriggerableTask
    {
        LiveDataSeries TargetDataSeries;
        string Host = null;
        string SensorName = null;
        int Sensor = -1;

        public ImageStreamTask(LiveDataSeries ds, string Host, int Sensor)
        {
            this.Name = "XmitImg";
            this.TargetDataSeries = ds;
            this.Host = Host;
            this.Sensor = Sensor;
            // The sensor name is looked up first by the host's index in Hosts and then by sensor
            // ID, so both tables must list hosts in the same order.
            this.SensorName = StreamingTargetManager.HostSensorsByID[StreamingTargetManager.Hosts.IndexOf(this.Host)][this.Sensor];
        }

        /// <summary>
        /// The lock is static, so every instance shares it. Runs for different hosts or sensors
        /// still wait for each other, because all of them use the same window and its first render
        /// surface.
        /// </summary>
        static Object PlotRunLock = new Object[0];

        public override bool ConditionsMet(Event e)
        {
            // The combined as/is pattern yields a typed event only for a RadarVolumeLoadedEvent;
            // every other event type fails the condition.
            if (!(e as RadarVolumeLoadedEvent is RadarVolumeLoadedEvent evt)) return false;

            return evt.DataSeries == TargetDataSeries;
        }

        public override void Run(Object e)
        {
            lock (PlotRunLock)
            {
                // The configuration is downloaded only when the series has none. An empty reply
                // leaves it null, and the run ends at the check below. The URL is Host plus a
                // relative path, so Host must end with a slash. A download exception is not caught
                // here; it leaves Run, and the lock is released.
                if (this.TargetDataSeries.PlotConfig == null)
                {
                    string cfg = "";
                    using (System.Net.WebClient wc = new System.Net.WebClient())
                    {
                        cfg = wc.DownloadString(this.Host + "api/plot-cfg.php?id=" + this.Sensor);
                    }
                    if (cfg.Length > 0) this.TargetDataSeries.PlotConfig = cfg;
                }

                if (this.TargetDataSeries.PlotConfig == null) return;

                RadarVolumeLoadedEvent re = (e as RadarVolumeLoadedEvent);
                RadarVolume rv = re.RadarVolume;
                System.Threading.Thread.Sleep(10);

                MainWindow mw = Program.winMain;
                string[] Contents = this.TargetDataSeries.PlotConfig.Split("\n".ToCharArray());
                string[] Header = Contents[0].Split("\t".ToCharArray());
                // The configuration needs at least two lines, and the header needs at least 17
                // tab-separated fields because index 16 is read below. Empty entries in the
                // product line are dropped, so doubled tabs create no blank products.
                string[] Elements = Contents[1].Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);


                // Parse the plot header

                string Sensor = Header[0];
                double xWRel = Convert.ToDouble(Header[1], System.Globalization.CultureInfo.InvariantCulture);
                double yWRel = Convert.ToDouble(Header[2], System.Globalization.CultureInfo.InvariantCulture);
                double nMeters = Convert.ToDouble(Header[3], System.Globalization.CultureInfo.InvariantCulture);
                double Heading_Deg = Convert.ToDouble(Header[4], System.Globalization.CultureInfo.InvariantCulture);

                double xA = Convert.ToDouble(Header[5], System.Globalization.CultureInfo.InvariantCulture);
                double yA = Convert.ToDouble(Header[6], System.Globalization.CultureInfo.InvariantCulture);
                double zA = Convert.ToDouble(Header[7], System.Globalization.CultureInfo.InvariantCulture);
                double fZA = Convert.ToDouble(Header[8], System.Globalization.CultureInfo.InvariantCulture);
                int iSweepNum = Convert.ToInt32(Header[9], System.Globalization.CultureInfo.InvariantCulture);

                double xC = Convert.ToDouble(Header[14], System.Globalization.CultureInfo.InvariantCulture);
                double yC = Convert.ToDouble(Header[15], System.Globalization.CultureInfo.InvariantCulture);
                double vtC = Convert.ToDouble(Header[16], System.Globalization.CultureInfo.InvariantCulture);


                // Select the appropriate data frame

                LiveDataSeries lds = re.DataSeries as LiveDataSeries;
                // Shows the frame at the volume's start time and waits for a redraw before the
                // geometry and palette are changed.
                lds.Bindings[0].SelectByTime(rv.GetStartTime());
                mw.AwaitRerender(100);


                // Update the deployment geometry

                DeployedRadar dr = Deployment.GetRadar(lds.SensorName);
                // An existing radar is found by the series' sensor name, and only its heading
                // changes. Otherwise a new radar named from header field 0 is added to the
                // deployment.
                if (dr != null) { dr.Heading = Heading_Deg; }
                else
                {
                    dr = new DeployedRadar();
                    dr.Name = Sensor;
                    dr.Heading = Heading_Deg;
                    Deployment.Radars.Add(dr);
                }


                // Update other settings

                lds.RequiresCorrection = true;
                // The velocity palette is rescaled to 100 divided by header field 5; for example,
                // 25 gives a scaler of 4.
                ColorPaletteManager.Get("VEL").UserScaler = 100d / xA;
                ColorPaletteManager.Get("VEL").UpdateLegend();


                // Select the appropriate dataset layer group (sweep)

                DatasetLayerGroup dlg = re.DataSeries.Bindings[0].GetSelectedDatasetLayerGroup();
                // With no selected sweep, the run ends before any screenshot or upload, though
                // PlotConfig stays cached for later volumes.
                if (dlg == null) return;


                // Get the scan type of the sweep

                Sweep sw = dlg.GetAllLayers()[0] as Sweep;
                // Only GeoPPI and GeoRHI get names. Any other layer type keeps UNK, which then
                // appears in image names and the posted ScanType.
                string sType = "UNK";
                switch (sw.Type)
                {
                    case DatasetLayerType.GeoPPI: sType = "PPI"; break;
                    case DatasetLayerType.GeoRHI: sType = "RHI"; break;
                }

                
                // Compute new geographic center

                double dC = Math.Sqrt(xWRel * xWRel + yWRel * yWRel);
                // The header offset (x, y) becomes a distance and a compass bearing: 90 minus the
                // math angle turns counterclockwise-from-east into clockwise-from-north. Example:
                // x 0, y 1000 gives bearing 0 and distance 1000; x -1000, y -1000 gives 90 minus
                // -135, or 225. The view center is then placed that far from the sweep's radar on
                // the WGS84 ellipsoid.
                double IHC = GURU2.Utilities.AngleMath.BoundAngle(90d - GURU2.Utilities.AngleMath.Degrees(Math.Atan2(yWRel, xWRel)));
                var gc = new Gavaghan.Geodesy.GeodeticCalculator();
                var endPosition = gc.CalculateEndingGlobalCoordinates(Gavaghan.Geodesy.Ellipsoid.WGS84,
                    new Gavaghan.Geodesy.GlobalCoordinates(sw.RadarInfo.Latitude, sw.RadarInfo.Longitude), IHC, dC);

                RenderSurface rs = mw.RenderSurfaces[0];
                // The third SetLocation argument and the RHI meters per pixel are both divided by
                // the control height, so they follow the current window size; with height 1000, a
                // vtC of 20 gives 20 meters per pixel. The RHI origin adds half the control width
                // and height converted to meters. For example, xC 5000, width 1200 and 20 m/px
                // give 17000.
                rs.viewport.GeoVP.SetLocation(endPosition.Longitude.Degrees, endPosition.Latitude.Degrees, nMeters * 100000d / rs.control.ActualHeight);
                rs.viewport.Viewports[DatasetLayerType.GeoRHI].MetersPerPixel = vtC * 1000d / rs.control.ActualHeight;
                rs.viewport.Viewports[DatasetLayerType.GeoRHI].Origin = new System.Windows.Point(xC + (rs.control.ActualWidth / 2d) * rs.viewport.Viewports[DatasetLayerType.GeoRHI].MetersPerPixel,
                    yC + (rs.control.ActualHeight / 2d) * rs.viewport.Viewports[DatasetLayerType.GeoRHI].MetersPerPixel);
            

                while (!re.DataSeries.Datasets.Contains(rv)) System.Threading.Thread.Sleep(10);


                // Before this, the code polls every 10 ms, still holding the lock, until the
                // loaded volume has been added to the series. The frame is then chosen at one
                // second past the volume start.
                DataBinding db = re.DataSeries.Bindings[0];
                db.SelectByTime(rv.GetStartTime().AddSeconds(1));
                
                // ProdToSave collects the full paths of renamed images in configuration order.
                // ProdNoSave collects products that have no layer in the frame or whose old image
                // could not be removed.
                List<string> ProdToSave = new List<string>();
                List<string> ProdNoSave = new List<string>();

                foreach (var p in Elements)
                {
                    // Each product is selected, rendered and given a further 250 ms before the
                    // layer check. The screenshot runs on the window's thread through the
                    // Dispatcher, and LastScreenshot is read only after that call returns.
                    mw.RenderSurfaces[0].SelectProduct(p);
                    mw.RenderSurfaces[0].control.AwaitRerender();
                    System.Threading.Thread.Sleep(250);
                    if (db.GetSelectedDatasetLayer(p) != null)
                    {
                        mw.Dispatcher.Invoke(mw.SaveScreenshot);
                        string src = mw.LastScreenshot;
                        // Names follow sensor-scantype-product-timestamp-PID.png, with the
                        // timestamp in yyyyMMddHHmmss. A rerun for the same volume in the same
                        // process therefore targets the same file.
                        string ImageName = SensorName + "-" + sType + "-" + p + "-" + rv.GetStartTime().ToString("yyyyMMddHHmmss") + "-" + Program.PID + ".png";
                        // The directory is everything through the last backslash; a path with no
                        // backslash gives an empty prefix, since -1 plus 1 is 0.
                        string AbsPath = src.Substring(0, src.LastIndexOf('\\') + 1);

                        // An old image with the same name is removed first, with up to 10 tries
                        // 100 ms apart, because File.Delete throws while the file is in use. If
                        // the old image survives, the product is reported as aborted and the new
                        // screenshot keeps its original name.
                        if (File.Exists(AbsPath + ImageName))
                        {
                            for (int attempt = 0; attempt < 10; attempt++)
                            {
                                try
                                {
                                    File.Delete(AbsPath + ImageName);
                                    break;
                                }
                                catch { System.Threading.Thread.Sleep(100); }
                            }
                        }

                        if (File.Exists(AbsPath + ImageName))
                        {
                            Program.Print(Color.PowderBlue, Name, "Aborted: " + ImageName);
                            ProdNoSave.Add(p);

                        }
                        else
                        {
                            File.Move(src, AbsPath + ImageName);
                            ProdToSave.Add(AbsPath + ImageName);

                            Program.Print(Color.PowderBlue, Name, "Saved: " + ImageName);
                        }
                    }
                    else
                    {
                        ProdNoSave.Add(p);
                    }
                }

                // A host missing from Hosts ends the run here, after the images were already
                // renamed on disk.
                int netID = StreamingTargetManager.Hosts.IndexOf(this.Host);
                if (netID == -1) return;


                // Elements is cut down to the products that were saved, keeping configuration
                // order. ProdToSave follows the same order, so index i of each list refers to the
                // same product, which the form fields below rely on.
                List<string> remaining = new List<string>(Elements);
                foreach (var u in ProdNoSave)
                    remaining.Remove(u);
                Elements = remaining.ToArray();

                foreach (var f in ProdToSave)
                {
                    string path = f.Substring(0, f.LastIndexOf('\\') + 1);
                    string file = f.Substring(f.LastIndexOf('\\') + 1);

                    byte[] image = File.ReadAllBytes(path + file);
                    try
                    {
                        string Hostname = this.Host.Substring(this.Host.IndexOf("://") + 3);
                        Hostname = Hostname.Substring(0, Hostname.IndexOf("/"));

                        System.Net.FtpWebRequest ftpReq;
                        ftpReq = (System.Net.FtpWebRequest)System.Net.FtpWebRequest.Create("ftp://" + (Hostname + "/" + this.Sensor + "/" + file));
                        ftpReq.Credentials = new System.Net.NetworkCredential(StreamingTargetManager.Usernames[netID], StreamingTargetManager.Passwords[netID]);
                        ftpReq.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                        ftpReq.Timeout = 60000;
                        ftpReq.UsePassive = true;

                        System.IO.Stream ftpStream = ftpReq.GetRequestStream();
                        ftpStream.Write(image, 0, image.Length);
                        ftpStream.Close();

                        System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpReq.GetResponse();
                        response.Close();
                    }
                    catch (Exception ex)
                    {
                        Program.Print(Color.PowderBlue, Name, "Error: " + ex.Message);
                    }
                    Program.Print(Color.PowderBlue, Name, "Uploaded: " + file);
                    System.Threading.Thread.Sleep(1000);
                }





                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (compatible; GURU2/1.0)");

                // Joins the remaining product names with commas, so DBZ and VEL give DBZ,VEL. The
                // last comma is cut, and an empty list stays empty.
                string ProdList = "";
                Elements.ToList().ForEach(x => ProdList += x + ",");
                if (ProdList.Length > 0) ProdList = ProdList.Substring(0, ProdList.Length - 1);

                var values = new Dictionary<string, string>
                {
                    { "SensorID", this.Sensor.ToString() },
                    { "Sensor", this.SensorName },
                    { "DateTime", rv.GetStartTime().ToString("yyyyMMddHHmmss") },
                    { "ProdList", ProdList },
                    { "ScanType", sType }
                };

                for (int i = 0; i < Elements.Length; i++)
                    values.Add(Elements[i], ProdToSave[i].Substring(ProdToSave[i].LastIndexOf('\\') + 1));

                // Position fields are sent only for geolocated sweeps; the fix time is whole
                // seconds from the Unix epoch to the sweep start.
                if (sw.Geolocated)
                {
                    values.Add("SensorLatitude", sw.RadarInfo.Latitude.ToString("0.000000"));
                    values.Add("SensorLongitude", sw.RadarInfo.Longitude.ToString("0.000000"));
                    values.Add("SensorAltitude", sw.RadarInfo.AltitudeMSL.ToString("0.000000"));
                    values.Add("SensorFixTime", (sw.GetStartTime() - new DateTime(1970, 1, 1)).TotalSeconds.ToString("0"));
                }

                string ScanStratName = "default";
                var scanNamingTarget = StreamingTargetManager.HostSecretsByID[netID];
                // The naming value is looked up by sensor ID in the host's table and falls back to
                // default.
                if (scanNamingTarget.ContainsKey(this.Sensor)) ScanStratName = scanNamingTarget[this.Sensor];

                string CompleteFormat = "live-plot-guru-" + rv.GetStartTime().ToString("yyyyMMddHHmmss") + "-" + this.SensorName + "#" + this.Sensor + "-" + ScanStratName;
                var md5Hasher = System.Security.Cryptography.MD5.Create();
                // The token is the MD5 of live-plot-guru-<timestamp>-<sensor name>#<sensor
                // ID>-<naming value>. Each character is cast to one byte, and the 16-byte hash is
                // written as 32 lowercase hex digits.
                var hashed = md5Hasher.ComputeHash(CompleteFormat.ToCharArray().Select(x => (byte)x).ToArray());


                string md5_str = "";
                hashed.ToList().ForEach(x => md5_str += x.ToString("x2"));
                values.Add("Token", md5_str);



                var content = new System.Net.Http.FormUrlEncodedContent(values);

                try
                {
                    // Both async steps are waited on by polling with 1 ms sleeps, so Run stays
                    // synchronous inside the lock. Any failure in the post is swallowed, and the
                    // run ends normally.
                    var task = client.PostAsync(this.Host + "api/plot-rcv.php", content);
                    while (!task.IsCompleted) System.Threading.Thread.Sleep(1);

                    var task2 = task.Result.Content.ReadAsStringAsync();
                    while (!task2.IsCompleted) System.Threading.Thread.Sleep(1);

                    string responseString = task2.Result;


                }
                catch { }



            }
        }
    }
}
