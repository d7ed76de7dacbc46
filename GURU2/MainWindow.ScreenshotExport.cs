/*
 * Captures the DataGrid visual as images and exports them as single PNG screenshots, numbered or
 * named screenshot series, or an AVI loop video. Each Export* method starts a worker thread
 * through ThreadManager. The worker moves the looper cursor through time, waits until every
 * visible render surface has finished redrawing, then uses Dispatcher.Invoke to capture on the UI
 * thread. Each capture goes through GrabTiledStream, which renders the grid in tiles of at most
 * 2000 pixels and joins them into one BMP stream. The members that pass state between the worker
 * and the UI thread are the Frames list, ScreenshotTime, ScreenshotSequence, ScreenshotName and
 * DPI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using System.IO;
using System.Drawing;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using PixelFormat = System.Windows.Media.PixelFormats;
using GURU.Core.Threading;
using SharpAvi.Codecs;
using SharpAvi.Output;
using System.Threading;

namespace GURU2
{
    public partial class MainWindow : Window, GURU.Core.GURUApplication
    {
        private void ExportVideoLoop()
        {
            // Starts the AVI export on a worker thread. The kill flag passed by ref is what
            // ThreadManager associates with this thread.
            ThreadManager.LaunchThread(VideoLoopExporter, ref VideoLoopExporterKill, "Loop Exporter", ThreadPriority.Normal);
        }

        private void ExportScreenshotLoop()
        {
            // Stamping the start time here means every file from one run shares the same timestamp
            // prefix, while ScreenshotSequence tells the files apart.
            ScreenshotTime = DateTime.UtcNow;
            ThreadManager.LaunchThread(ScreenshotLoopExporter, ref ScreenshotLoopExporterKill, "Loop Exporter", ThreadPriority.Normal);
        }

        private void ExportLMAScreenshotLoop()
        {
            ScreenshotTime = DateTime.UtcNow;
            ThreadManager.LaunchThread(LMAScreenshotLoopExporter, ref LMAScreenshotLoopExporterKill, "Loop Exporter", ThreadPriority.Normal);
        }

        private void ExportTrackScreenshots()
        {
            ScreenshotTime = DateTime.UtcNow;
            // This uses the same kill flag as the screenshot loop export, so the two track
            // exporters and the loop exporter all share one flag.
            ThreadManager.LaunchThread(TrackScreenshotExporter, ref ScreenshotLoopExporterKill, "Loop Exporter", ThreadPriority.Normal);
        }

        private void ExportSyncedTrackScreenshots()
        {
            ScreenshotTime = DateTime.UtcNow;
            ThreadManager.LaunchThread(SyncedTrackScreenshotExporter, ref ScreenshotLoopExporterKill, "Loop Exporter", ThreadPriority.Normal);
        }

        private void GrabScreenshot()
        {
            // This must run on the UI thread, through Dispatcher.Invoke, because it renders a WPF
            // visual. The exporters read Frames[0] and then clear the list, so the list holds at
            // most one frame between those steps.
            Frames.Add(GrabTiledStream(DataGrid, DPI[0], DPI[1]));
        }

        private void SaveNumberedScreenshot()
        {
            // The name is built from the run's ScreenshotTime and a sequence number padded to
            // three digits. For example, sequence 7 becomes "007". Padding never shortens a
            // number, so a value such as an LMA flash time keeps all its digits.
            MemoryStream ms = GrabTiledStream(DataGrid, DPI[0], DPI[1]);
            Bitmap bitmap = (Bitmap)Bitmap.FromStream(ms);
            bitmap.Save(Utilities.ApplicationData.Folders["Exports"] + "Screenshot_" + ScreenshotTime.ToString("yyyyMMdd'_'HHmmss") + "_" + ScreenshotSequence.ToString().PadLeft(3, '0') + ".png", ImageFormat.Png);
        }

        private void SaveNamedScreenshot()
        {
            // The file is written straight to the Exports folder as ScreenshotName plus ".png". An
            // existing file with the same name is replaced.
            MemoryStream ms = GrabTiledStream(DataGrid, DPI[0], DPI[1]);
            Bitmap bitmap = (Bitmap)Bitmap.FromStream(ms);
            bitmap.Save(Utilities.ApplicationData.Folders["Exports"] + ScreenshotName + ".png", ImageFormat.Png);
        }

        /// <summary>
        /// Blocks the calling thread until no visible render surface with an engine reports
        /// CanvasInvalid. It polls each surface and sleeps for timeout milliseconds between checks.
        /// There is no upper bound, so a surface that never becomes valid keeps this waiting.
        /// </summary>
        public void AwaitRerender(int timeout)
        {
            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    Thread.Sleep(timeout);
            }
        }

        public string SaveScreenshot()
        {
            // The DPI is fetched once and cached in the DPI field. Later captures, including those
            // made by the exporters, reuse it.
            if (DPI == null)
                DPI = DirectX.D3DControl.GetDPI(this.DataGrid);

            MemoryStream ms = GrabTiledStream(this.DataGrid, DPI[0], DPI[1]);

            Bitmap bitmap = (Bitmap)Bitmap.FromStream(ms);
            MemoryStream backingStream = new MemoryStream(ms.Capacity);
            Random random = new Random();
            // Random.Next returns a non-negative int of at most ten digits, so padding to 10 gives
            // a fixed-width suffix. This keeps two screenshots taken in the same second from
            // sharing a name in most cases.
            int proposedName = random.Next();
            string proposedNameString = proposedName.ToString().PadLeft(10, '0');
            string proposedFile = Utilities.ApplicationData.Folders["Exports"] + "Screenshot_" + DateTime.UtcNow.ToString("yyyyMMdd'_'HHmmss") + "_" + proposedNameString + ".png";
            // The image is encoded to PNG in memory first and then copied to the file. The file is
            // created with FileMode.Create, so it overwrites any existing file.
            bitmap.Save(backingStream, ImageFormat.Png);
            FileStream filestream = new FileStream(proposedFile, FileMode.Create);
            backingStream.Position = 0;
            backingStream.CopyTo(filestream);
            filestream.Close();
            backingStream.Close();

            // Records the path for other code and also returns it to the caller.
            LastScreenshot = proposedFile;

            return proposedFile;
        }

        /// <summary>
        /// Drives an external AVIEncoder.exe over a loopback TCP socket. Each loop step is
        /// rendered, captured as BMP, converted to raw 4-byte pixels in a padded buffer, and
        /// written to the socket as one frame.
        /// </summary>
        private void VideoLoopExporter()
        {
            // A first capture is taken only to learn the grid's pixel size, which fixes the frame
            // size for the whole video.
            Frames.Clear();

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;
            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            // Selecting the first dataset by level and waiting for all surfaces to redraw makes
            // the probe capture match what the loop frames will show.
            binding.SelectFirstByLevel();

            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            Dispatcher.Invoke(new Action(GrabScreenshot));

            Bitmap bitmap = (Bitmap)Bitmap.FromStream(Frames[0]);
            DGWidth = bitmap.Width;
            DGHeight = bitmap.Height;
            Frames.Clear();

            // Each dimension is grown by its own remainder modulo 4. For example, a width of 1002
            // gives 1002 % 4 = 2, so newWidth is 1004.
            int divX = DGWidth % 4;
            int newWidth = DGWidth + divX;
            int divY = DGHeight % 4;
            int newHeight = DGHeight + divY;

            string geo_path = Utilities.ApplicationData.Folders["Exports"] + "Loop_" + DateTime.UtcNow.ToString("yyyyMMdd'_'HHmmss") + ".avi";

            int fps = 30;
            int W = newWidth;
            int H = newHeight;
            // The byte count of one padded 32-bit frame. For a 1004 by 600 frame that is 1004 *
            // 600 * 4 = 2,409,600 bytes. The encoder receives it through -c and must read exactly
            // that many bytes per frame.
            int frameSize = W * H * 4;
            int port = 23533;

            StringBuilder encoderParams = new StringBuilder();
            encoderParams.Append("-f \"" + geo_path + "\" ");
            encoderParams.Append("-r " + fps.ToString() + " ");
            encoderParams.Append("-c " + frameSize.ToString() + " ");
            encoderParams.Append("-w " + W.ToString() + " ");
            encoderParams.Append("-h " + H.ToString() + " ");
            encoderParams.Append("-p " + port.ToString() + " ");

            // The encoder takes the output path, frame rate, frame byte size, width, height and
            // the TCP port this method then connects to.
            Process process = System.Diagnostics.Process.Start(basePath + "AVIEncoder.exe", encoderParams.ToString());

            System.Net.Sockets.TcpClient clientSocket = new System.Net.Sockets.TcpClient();
            // Retries the connection up to 100 times with 100 ms sleeps, which gives the encoder
            // about ten seconds to start listening. Connection errors are swallowed so the loop
            // can keep retrying.
            for (int i = 0; i < 100; i++)
            {
                if (!clientSocket.Connected)
                {
                    try
                    {
                        clientSocket.Connect(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, port));
                    }
                    catch { }
                }
                else
                {
                    break;
                }

                System.Threading.Thread.Sleep(100);
            }

            // If the encoder never accepted the connection, the export ends here without writing
            // any frames.
            if (!clientSocket.Connected)
                return;

            System.Net.Sockets.NetworkStream nwStream = clientSocket.GetStream();

            //Output the loop frames
            Data.Looper looper = Data.DataManager.GetSelectedDataBinding().DataLooper;
            DateTime time = looper.DataStart;
            if (binding != null)
                binding.SelectByTime(time, false);
            // Each pass renders and sends one frame, then moves the cursor forward. The loop stops
            // as soon as time reaches the looper's DataEnd.
            while (time < looper.DataEnd)
            {
                foreach (Rendering.RenderSurface RS in RenderSurfaces)
                {
                    if (RS.engine == null || !RS.control.IsVisible)
                        continue;

                    while (RS.engine.CanvasInvalid)
                        System.Threading.Thread.Sleep(1);
                }

                // Waiting for CanvasInvalid alone is not enough. The extra 10 ms lets any rerender
                // that was queued after the check start before the capture.
                Thread.Sleep(10); //Hold on for any enqueued rerenders
                Dispatcher.Invoke(new Action(GrabScreenshot));

                MemoryStream frame = Frames[0];
                frame.Position = 0;
                // The code treats the captured BMP as a 54-byte header followed by DGWidth *
                // DGHeight pixels of 4 bytes each, in BGRA order.
                byte[] frameBuffer = new byte[DGWidth * DGHeight * 4 + 54];
                frame.Read(frameBuffer, 0, DGWidth * DGHeight * 4 + 54);

                //Flip the rows into the padded frame buffer
                byte[] subBuffer = new byte[newWidth * newHeight * 4];
                for (int Y = 0; Y < DGHeight; Y++)
                {
                    for (int X = 0; X < DGWidth; X++)
                    {
                        //Source is read bgra
                        int source = Y * DGWidth * 4 + X * 4 + 54;
                        // Row Y of the source goes to row newHeight - 1 - Y of the destination, so
                        // the image is flipped vertically. The extra padding rows and columns stay
                        // zero. For example, with newHeight 600 the source row 0 lands in
                        // destination row 599.
                        int destination = (newHeight - 1 - Y) * newWidth * 4 + X * 4;

                        subBuffer[destination++] = frameBuffer[source];
                        subBuffer[destination++] = frameBuffer[source + 1];
                        subBuffer[destination++] = frameBuffer[source + 2];
                        subBuffer[destination++] = frameBuffer[source + 3];
                    }
                }

                // Writes the whole padded frame in one call. Its length equals the -c frame size
                // given to the encoder.
                nwStream.Write(subBuffer, 0, subBuffer.Length);

                frame.Close();
                Frames.Clear();

                // Each video frame advances data time by App.Loop_Speed / fps seconds. For
                // example, a Loop_Speed of 300 at 30 fps moves 10 seconds of data per frame.
                time = time.AddSeconds((App.Loop_Speed / fps));

                looper.SetCursorTime(time, false);

                Dispatcher.Invoke(new Action(UpdateLooperControls));
                // Moves each location set's selection to the new time, so overlays drawn in the
                // next frame match the cursor.
                foreach (Data.Datasets.BasicLocationSet BLS in Data.Datasets.BasicLocationSet.All)
                    BLS.SetSelected(time);
                ScreenshotSequence++;
            }

            nwStream.Close();
            nwStream.Dispose();
        }

        /// <summary>
        /// Follows the same capture and flip steps as VideoLoopExporter, but writes the frames
        /// in-process with SharpAvi as a Motion-JPEG stream at 10 frames per second. Each frame
        /// advances data time by a fixed 10 seconds.
        /// </summary>
        private void VideoLoopExporter_old()
        {
            Frames.Clear();

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;
            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            binding.SelectFirstByLevel();

            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            //Set up the output stream
            Dispatcher.Invoke(new Action(GrabScreenshot));

            Bitmap bitmap = (Bitmap)Bitmap.FromStream(Frames[0]);
            DGWidth = bitmap.Width;
            DGHeight = bitmap.Height;
            Frames.Clear();

            string geo_path = Utilities.ApplicationData.Folders["Exports"] + "Loop_" + DateTime.UtcNow.ToString("yyyyMMdd'_'HHmmss") + ".avi";
            AviWriter writer = new AviWriter(geo_path);
            writer.FramesPerSecond = 10;
            int divX = DGWidth % 4;
            int newWidth = DGWidth + divX;
            int divY = DGHeight % 4;
            int newHeight = DGHeight + divY;

            // The Motion-JPEG stream is created with quality 100 at the padded width and height,
            // so every frame passed to WriteFrame must be newWidth * newHeight * 4 bytes.
            IAviVideoStream stream = EncodingStreamFactory.AddMotionJpegVideoStream(writer, newWidth, newHeight, 100, false);

            //Output the loop frames
            Data.Looper looper = Data.DataManager.GetSelectedDataBinding().DataLooper;
            DateTime time = looper.DataStart;
            if (binding != null)
                binding.SelectByTime(time, false);
            while (time < looper.DataEnd)
            {
                foreach (Rendering.RenderSurface RS in RenderSurfaces)
                {
                    if (RS.engine == null || !RS.control.IsVisible)
                        continue;

                    while (RS.engine.CanvasInvalid)
                        System.Threading.Thread.Sleep(1);
                }

                Thread.Sleep(10); //Hold on for any enqueued rerenders
                Dispatcher.Invoke(new Action(GrabScreenshot));

                MemoryStream frame = Frames[0];
                frame.Position = 0;
                byte[] frameBuffer = new byte[DGWidth * DGHeight * 4 + 54];
                frame.Read(frameBuffer, 0, DGWidth * DGHeight * 4 + 54);

                //Flip the rows into the padded frame buffer
                byte[] subBuffer = new byte[newWidth * newHeight * 4];
                for (int Y = 0; Y < DGHeight; Y++)
                {
                    for (int X = 0; X < DGWidth; X++)
                    {
                        //Source is read bgra
                        int source = Y * DGWidth * 4 + X * 4 + 54;
                        int destination = (newHeight - 1 - Y) * newWidth * 4 + X * 4;

                        subBuffer[destination++] = frameBuffer[source];
                        subBuffer[destination++] = frameBuffer[source + 1];
                        subBuffer[destination++] = frameBuffer[source + 2];
                        subBuffer[destination++] = frameBuffer[source + 3];
                    }
                }

                stream.WriteFrame(true, subBuffer, 0, subBuffer.Length);

                frame.Close();
                Frames.Clear();

                time = time.AddSeconds(10);

                looper.SetCursorTime(time, false);

                Dispatcher.Invoke(new Action(UpdateLooperControls));
                foreach (Data.Datasets.BasicLocationSet BLS in Data.Datasets.BasicLocationSet.All)
                    BLS.SetSelected(time);
                ScreenshotSequence++;
            }

            // Closing the writer completes the AVI file. The references are then cleared and a
            // collection is forced before the second writer is opened.
            writer.Close();
            writer = null;
            stream = null;
            GC.Collect();

            string staged_path = Utilities.ApplicationData.Folders["Staging"] + DateTime.UtcNow.Ticks.ToString() + ".avi";

            //Decom and re-write.
            writer = new AviWriter(staged_path);
            // Writes a second AVI into the Staging folder, named by the current tick count. It
            // holds one 24 by 24 frame built from a zero-filled buffer.
            stream = EncodingStreamFactory.AddMotionJpegVideoStream(writer, 24, 24, 100, false);

            //Render a dummy frame
            byte[] dummy = new byte[2358];
            stream.WriteFrame(true, dummy, 0, dummy.Length);

            writer.Close();
            writer = null;
            stream = null;
            GC.Collect();
        }

        /// <summary>
        /// Saves one numbered PNG for every 60 seconds of data, from the looper's DataStart up to
        /// DataEnd. The numbering starts at 1.
        /// </summary>
        private void ScreenshotLoopExporter()
        {
            ScreenshotSequence = 1;

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;
            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            binding.SelectFirstByLevel();

            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            //Output the loop frames
            Data.Looper looper = Data.DataManager.GetSelectedDataBinding().DataLooper;
            DateTime time = looper.DataStart;
            if (binding != null)
                binding.SelectByTime(time, false);

            // The location sets are synced to the start time before the first capture, so the
            // first screenshot shows the matching selection.
            foreach(Data.Datasets.BasicLocationSet BLS in Data.Datasets.BasicLocationSet.All)
                BLS.SetSelected(time);

            while (time < looper.DataEnd)
            {
                //Regenerate all textures now that we've changed bins
                foreach (Rendering.RenderSurface RS in RenderSurfaces)
                {
                    if (RS.engine == null || !RS.control.IsVisible)
                        continue;

                    while (RS.engine.CanvasInvalid)
                        System.Threading.Thread.Sleep(1);
                }

                // A 30 ms pause after the surfaces report valid gives queued rerenders time to
                // land before the capture.
                Thread.Sleep(30); //Hold on for any enqueued rerenders
                Dispatcher.Invoke(new Action(SaveNumberedScreenshot));

                time = time.AddSeconds(60);

                looper.SetCursorTime(time, false);

                Dispatcher.Invoke(new Action(UpdateLooperControls));
                foreach (Data.Datasets.BasicLocationSet BLS in Data.Datasets.BasicLocationSet.All)
                    BLS.SetSelected(time);
                ScreenshotSequence++;
            }
        }

        /// <summary>
        /// Saves one screenshot per entry in Renderer.LMAFlashTimes. The cursor is set to each
        /// flash time, taken as seconds since the Unix epoch. If the flash list is null, nothing is
        /// exported.
        /// </summary>
        private void LMAScreenshotLoopExporter()
        {
            if (Rendering.Renderer.LMAFlashTimes == null)
                return;

            ScreenshotSequence = 1;

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;
            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            binding.SelectFirstByLevel();

            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            //Output the loop frames
            Data.Looper looper = Data.DataManager.GetSelectedDataBinding().DataLooper;
            DateTime time = looper.DataStart;

            foreach (uint flash in Rendering.Renderer.LMAFlashTimes)
            {
                DateTime staticTime = new DateTime(1970, 1, 1).AddSeconds(flash);
                // Setting the cursor to the flash time selects the data bins around that flash.
                // The surfaces are then polled every 100 ms until they finish redrawing.
                looper.SetCursorTime(staticTime, false);

                Dispatcher.Invoke(new Action(UpdateLooperControls));

                //Regenerate all textures now that we've changed bins
                foreach (Rendering.RenderSurface RS in RenderSurfaces)
                {
                    if (RS.engine == null || !RS.control.IsVisible)
                        continue;

                    while (RS.engine.CanvasInvalid)
                        System.Threading.Thread.Sleep(100);
                }

                Thread.Sleep(100);

                // The sequence number is set to the flash's raw second value rather than counted.
                // This makes each file name unique per flash and lets it be traced back to the
                // flash time.
                ScreenshotSequence = flash;
                Dispatcher.Invoke(new Action(SaveNumberedScreenshot));
            }
        }

        /// <summary>
        /// Steps through the positions of the first KAKOverlay found in TestOverlays. For each
        /// position it moves the cursor to that position's time and saves a numbered screenshot
        /// when that time falls inside the span of the loaded datasets.
        /// </summary>
        private void TrackScreenshotExporter()
        {
            ScreenshotSequence = 1;

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;

            // Without at least one KAKOverlay there is no track to follow, so nothing is exported.
            if (GIS.OverlayManager.TestOverlays.Where(x => x is GIS.KAKOverlay).Count() == 0)
                return;
            GIS.KAKOverlay[] KAKs = GIS.OverlayManager.TestOverlays.Where(x => x is GIS.KAKOverlay).Select(x => x as GIS.KAKOverlay).ToArray();
            GIS.KAKOverlay Track = KAKs[0];

            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            Data.Looper looper = binding.DataLooper;

            DateTime begin = new DateTime(1970, 1, 1);
            // Position times are seconds since the Unix epoch. The cursor starts at the first
            // position's time so the surfaces settle before the scan.
            looper.SetCursorTime(begin.AddSeconds(Track.positions[0].Time), false);

            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            DateTime first = binding.GetDataSeries().Datasets.First().GetStartTime();
            DateTime end = binding.GetDataSeries().Datasets.Last().GetEndTime();
            
            // After this loop, firstPosition is the last position dated before the data start, and
            // lastPosition is the last position at or before the data end. Positions with a zero
            // time are ignored. For example, with data from 100 to 200 seconds and positions at
            // 90, 95, 150 and 210, the range runs from index 1 (95) to index 2 (150). If no
            // position is at or before the end, lastPosition stays at the final index.
            int firstPosition = 0;
            int lastPosition = Track.positions.Length - 1;
            for (int i = 0; i < Track.positions.Length; i++)
            {
                if (Track.positions[i].Time == 0)
                    continue;
                DateTime stamp = begin.AddSeconds(Track.positions[i].Time);
                if (stamp < first)
                    firstPosition = i;
                if(stamp <= end)
                    lastPosition = i;
            }

            for (int i = firstPosition; i <= lastPosition; i++)
            {
                DateTime stamp = begin.AddSeconds(Track.positions[i].Time);

                looper.SetCursorTime(stamp, false);

                Dispatcher.Invoke(new Action(UpdateLooperControls));

                //Regenerate all textures now that we've changed bins
                foreach (Rendering.RenderSurface RS in RenderSurfaces)
                {
                    if (RS.engine == null || !RS.control.IsVisible)
                        continue;

                    while (RS.engine.CanvasInvalid)
                        System.Threading.Thread.Sleep(1);
                }

                Thread.Sleep(30); //Hold on for any enqueued rerenders

                // Only times strictly inside the data span are saved. The sequence still
                // increments for skipped positions, so file numbers stay aligned with position
                // order.
                if (stamp > first && stamp < end)
                {
                    Dispatcher.Invoke(new Action(SaveNumberedScreenshot));
                }

                ScreenshotSequence++;
            }
        }

        /// <summary>
        /// Walks every dataset layer of the selected binding in level order. For each georeferenced
        /// PPI sweep it moves the cursor to the track position that best matches the sweep,
        /// rerenders, and saves a screenshot named after the radar, sweep start, tilt and product.
        /// </summary>
        private void SyncedTrackScreenshotExporter()
        {
            ScreenshotSequence = 1;

            //Select the first one
            if (Data.DataManager.GetSelectedDataBinding() == null)
                return;

            if (GIS.OverlayManager.TestOverlays.Where(x => x is GIS.KAKOverlay).Count() == 0)
                return;
            GIS.KAKOverlay[] KAKs = GIS.OverlayManager.TestOverlays.Where(x => x is GIS.KAKOverlay).Select(x => x as GIS.KAKOverlay).ToArray();
            GIS.KAKOverlay Track = KAKs[0];

            Data.DataBinding binding = Data.DataManager.GetSelectedDataBinding();
            Data.Looper looper = binding.DataLooper;

            DateTime begin = new DateTime(1970, 1, 1);

            binding.SelectFirstByLevel();
            foreach (Rendering.RenderSurface RS in RenderSurfaces)
            {
                if (RS.engine == null || !RS.control.IsVisible)
                    continue;

                while (RS.engine.CanvasInvalid)
                    System.Threading.Thread.Sleep(1);
            }

            //Keyframe at the location of every data set
            int datasetCount = binding.GetDataSeries().Datasets.Count();
            Data.DatasetLayer queuePreviousLayer = null;
            // The layer is looked up for the product shown on the first render surface, so only
            // that product's sweeps drive the keyframes.
            Data.DatasetLayer queueTimeLayer = binding.GetSelectedDatasetLayer(Rendering.Renderer.RenderSurfaces[0].Product);
            // The loop ends when NextByLevel leaves the selection on the same layer as before.
            // That is taken as the end of the walk.
            while (queuePreviousLayer != queueTimeLayer) //Check and exit if we step to the start
            {
                if (queueTimeLayer is Data.GeoreferencedPPI)
                {
                    Data.GeoreferencedPPI PPI = queueTimeLayer as Data.GeoreferencedPPI;

                    // The sweep's start and end become Unix seconds. Their midpoint is the
                    // reference for choosing the nearest position when none falls inside the
                    // sweep. For example, a sweep from 1000 to 1030 has its center at 1015.
                    long SwpBgnUnix = (long)(queueTimeLayer.GetStartTime() - begin).TotalSeconds;
                    long SwpEndUnix = (long)(queueTimeLayer.GetEndTime() - begin).TotalSeconds;
                    long SwpCenUnix = (SwpEndUnix + SwpBgnUnix) / 2;

                    // withinSwp keeps positions strictly inside the sweep's time span. closeSwp
                    // orders all positions by their distance from the sweep center.
                    List<GURU.Core.ALPACAS.ALPACASPosition> withinSwp = Track.positions.Where(x => x.Time > SwpBgnUnix && x.Time < SwpEndUnix).ToList();
                    List<GURU.Core.ALPACAS.ALPACASPosition> closeSwp = Track.positions.OrderBy(x => Math.Abs(SwpCenUnix - x.Time)).ToList();

                    // When no position lies inside the sweep, the cursor goes to the position
                    // nearest the sweep center.
                    if (withinSwp.Count == 0)
                    {
                        GIS.BeamGeometry beam = PPI.GeometryFromTarget(closeSwp[0].Longitude, closeSwp[0].Latitude);
                        DateTime target = PPI.Rays[PPI.GetClosestRay(beam.EmitterAzimuth)].Time;
                        looper.SetCursorTime(new DateTime(1970, 1, 1).AddSeconds(closeSwp[0].Time), false);
                    }
                    else
                    {
                        //Get the one closest to the target
                        int closestSeconds = 99999;
                        int closestPosition = 0;
                        for (int i = 0; i < withinSwp.Count; i++)
                        {
                            GIS.BeamGeometry beam = PPI.GeometryFromTarget(withinSwp[i].Longitude, withinSwp[i].Latitude);
                            DateTime target = PPI.Rays[PPI.GetClosestRay(beam.EmitterAzimuth)].Time;
                            int seconds = Math.Abs((int)(target - new DateTime(1970, 1, 1).AddSeconds(withinSwp[i].Time)).TotalSeconds);
                            if (seconds < closestSeconds)
                            {
                                closestPosition = i;
                                closestSeconds = seconds;
                            }
                        }

                        looper.SetCursorTime(new DateTime(1970, 1, 1).AddSeconds(withinSwp[closestPosition].Time), false);
                    }

                    // Forces every surface to redraw for the new cursor time before the wait loop
                    // below checks CanvasInvalid.
                    Rendering.Renderer.RerenderAll();

                    Dispatcher.Invoke(new Action(UpdateLooperControls));
                    foreach (Rendering.RenderSurface RS in RenderSurfaces)
                    {
                        if (RS.engine == null || !RS.control.IsVisible)
                            continue;

                        while (RS.engine.CanvasInvalid)
                            System.Threading.Thread.Sleep(1);
                    }

                    Thread.Sleep(30); //Hold on for any enqueued rerenders
                    // The file name is the radar name, the sweep start time, the fixed tilt with
                    // two decimals (0.5 becomes "0.50") and the product name with "REF_D" replaced
                    // by "REF". Sweeps with the same name overwrite each other's file.
                    string product = RenderSurfaces[0].Product.Replace("REF_D", "REF");
                    string elvtn = PPI.FixedTiltAngle.ToString("0.00");
                    string stamp = PPI.GetStartTime().ToString("yyyyMMdd_HHmmss");
                    string name = PPI.RadarInfo.Name;
                    ScreenshotName = name + "_"  + stamp + "_" + elvtn + "_" + product;
                    Dispatcher.Invoke(new Action(SaveNamedScreenshot));

                    ScreenshotSequence++;
                }

                // Non-PPI layers reach this point without a screenshot, so they only advance the
                // walk.
                queuePreviousLayer = queueTimeLayer;
                binding.ChangeSelection(Data.DataBindingMove.NextByLevel);
                queueTimeLayer = binding.GetSelectedDatasetLayer(Rendering.Renderer.RenderSurfaces[0].Product);
            }
        }

        /// <summary>
        /// Renders the whole grid in one pass and returns it BMP-encoded in a new MemoryStream. The
        /// stream position is left at its end after saving.
        /// </summary>
        public static MemoryStream GrabSnapshotStream(Grid targetVisual, double dpiX, double dpiY, bool BMP)
        {
            BitmapSource bitmap = captureVisualBitmap(targetVisual, dpiX, dpiY);
            BitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            MemoryStream ms = new MemoryStream();
            encoder.Save(ms);
            return ms;
        }

        private static BitmapSource captureVisualBitmap(Grid targetVisual, double dpiX, double dpiY)
        {
            Rect bounds = VisualTreeHelper.GetDescendantBounds(targetVisual);

            // The target size is the grid's desired size plus one device-independent unit, scaled
            // by dpi / 96. For example, a width of 800 at 144 dpi gives ceil(801) * 144 / 96 =
            // 1201.5, which is truncated to 1201 pixels.
            RenderTargetBitmap png = new RenderTargetBitmap((int)(Math.Ceiling(targetVisual.DesiredSize.Width + 1) * dpiX / 96), (int)(Math.Ceiling(targetVisual.DesiredSize.Height + 1) * dpiY / 96), dpiX, dpiY, PixelFormat.Pbgra32);

            DrawingVisual drawingvisual = new DrawingVisual();
            using (DrawingContext context = drawingvisual.RenderOpen())
            {
                VisualBrush brush = new VisualBrush(targetVisual);
                // The brush fills a rectangle the size of the visual's descendant bounds, starting
                // at the origin, so the image begins at the grid's top-left corner.
                context.DrawRectangle(brush, null, new Rect(new System.Windows.Point(), bounds.Size));
            }

            png.Render(drawingvisual);

            return png;
        }

        /// <summary>
        /// Renders the grid in tiles of at most LIMIT pixels per side and draws each tile into one
        /// GDI+ bitmap at its pixel offset. This keeps each RenderTargetBitmap to a bounded size
        /// however large the grid is.
        /// </summary>
        private static MemoryStream GrabTiledStream(Grid targetVisual, double dpiX, double dpiY)
        {
            Rect bCalcSize = VisualTreeHelper.GetDescendantBounds(targetVisual);
            System.Windows.Size bActualSize = targetVisual.RenderSize;

            // The full image size is the render size plus one unit, scaled from 96 dpi to the
            // target dpi. Fractional pixels are dropped when the bitmap is created.
            System.Windows.Size imageTotalSize = new System.Windows.Size((bActualSize.Width + 1) * dpiX / 96, (bActualSize.Height + 1) * dpiY / 96);
            int LIMIT = 2000;
            double WIDTH = LIMIT / dpiX;

            // For example, 2501 by 1001 pixels gives 2 column tiles and 1 row tile. The last
            // column is 2501 - 2000 = 501 pixels wide, and the single row keeps the full 1001
            // pixel height.
            int xBlocks = (int)Math.Ceiling(imageTotalSize.Width / LIMIT);
            int yBlocks = (int)Math.Ceiling(imageTotalSize.Height / LIMIT);

            int xRasterSize = (int)Math.Ceiling(imageTotalSize.Width - (xBlocks - 1) * LIMIT);
            int yRasterSize = (int)Math.Ceiling(imageTotalSize.Height - (yBlocks - 1) * LIMIT);

            //build a recipient bitmap
            Bitmap full = new Bitmap((int)imageTotalSize.Width, (int)imageTotalSize.Height);
            Graphics g = Graphics.FromImage(full);
            Bitmap[][] blocks = new Bitmap[xBlocks][];

            for (int x = 0; x < xBlocks; x++)
            {
                //render each block and draw it into the recipient

                blocks[x] = new Bitmap[yBlocks];

                for (int y = 0; y < yBlocks; y++)
                {
                    //Calculate sizes and offsets for rendering the component
                    int offX = x * LIMIT;
                    int offY = y * LIMIT;
                    int actWidth = LIMIT;
                    int actHeight = LIMIT;

                    // Tiles in the last column or row are cut down to the leftover size, so the
                    // tiles add up exactly to the full image.
                    if (x == xBlocks - 1) actWidth = xRasterSize;
                    if (y == yBlocks - 1) actHeight = yRasterSize;

                    double xLoc = offX / (dpiX / 96);
                    double yLoc = offY / (dpiX / 96);
                    double xSiz = actWidth / (dpiX / 96);
                    double ySiz = actHeight / (dpiX / 96);

                    RenderTargetBitmap png = new RenderTargetBitmap(actWidth, actHeight, dpiX, dpiY, PixelFormat.Pbgra32);
                    DrawingVisual drawingvisual = new DrawingVisual();
                    using (DrawingContext context = drawingvisual.RenderOpen())
                    {
                        VisualBrush brush = new VisualBrush(targetVisual);
                        brush.Stretch = Stretch.None;
                        // The viewbox is given as fractions of the full bitmap size, which selects
                        // just this tile's part of the grid. For example, the second column above
                        // starts at 2000 / 2501 of the width.
                        brush.Viewbox = new Rect((double)offX / full.Width, (double)offY / full.Height, (double)actWidth / full.Width, (double)actHeight / full.Height);
                        context.DrawRectangle(brush, null, new Rect(new System.Windows.Point(0, 0), new System.Windows.Size(xSiz, ySiz)));
                    }

                    png.Render(drawingvisual);

                    //snap the image to a bitmap
                    var encoder = new BmpBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(png));
                    var backing_stream = new MemoryStream();
                    encoder.Save(backing_stream);
                    // The tile goes through a BMP encoding so the WPF bitmap can be drawn with
                    // GDI+. The tile and its stream are disposed right after drawing, so only the
                    // full bitmap stays in memory.
                    blocks[x][y] = (Bitmap)Bitmap.FromStream(backing_stream);
                    g.DrawImage(blocks[x][y], new PointF(x * LIMIT, y * LIMIT));
                    blocks[x][y].Dispose();
                    backing_stream.Dispose();
                }
            }

            MemoryStream ms = new MemoryStream();
            // The Graphics object is disposed before saving, so all drawing into the full bitmap
            // is done before it is encoded.
            g.Dispose();
            full.Save(ms, ImageFormat.Bmp);
            full.Dispose();

            return ms;
        }

        private void DataGrid_LayoutUpdated(object sender, EventArgs e)
        {
        }

        private void MouseIndicatorMenuItem_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // PreviewMouseUp runs before the menu item toggles, so IsChecked still holds the old
            // state and negating it gives the new one.
            ShowMouseIndicator = !MouseIndicatorMenuItem.IsChecked;
            if (!ShowMouseIndicator)
                ClearMouseIndicators();
        }

        private void DataInspectorMenuItem_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Turning the inspector off also clears the mouse indicators, just as turning the
            // mouse indicator off does.
            ShowDataInspector = !DataInspectorMenuItem.IsChecked;
            if (!ShowDataInspector)
                ClearMouseIndicators();
        }
    }
}
