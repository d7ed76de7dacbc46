/*
 * Builds a line layer of roads and waterways from a polyline shapefile and its DBF table, saves it
 * as binary files in a working folder, and draws it into an offscreen float render target so that
 * a pixel can be turned back into a feature label. Initialize lists the available shapefiles,
 * loads any saved layer and creates a one-shot 100 ms timer. TriggerSampling restarts that timer.
 * Each tick resizes the textures if needed and calls RenderLookupTable, which fills RoadLookup for
 * GetRoadName to read. BeginLayerGeneration runs GenerateLayer on a worker thread, which replaces
 * the saved files and the shared static geometry, style and names.
 */
using GURU.Core.Threading;
using GURU2.Data;
using GURU2.Data.Metadata;
using GURU2.GIS.RTree;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Utilities;
using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using Viewport = SlimDX.Direct3D11.Viewport;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace GURU2.GIS
{
    /// <summary>
    /// All state is held in static fields, so there is one current layer per process, shared by the
    /// UI thread and the generation thread.
    /// </summary>
    public static class OpenStreetMap
    {
        /// <summary>
        /// Working folder for the saved layer files. Initialize sets it, and Clear,
        /// LoadCurrentLayer and GenerateLayer all build paths from it, so Initialize must run
        /// before they do.
        /// </summary>
        public static string geometry_path = null;
        /// <summary>
        /// Maps a display name to the full path of a .shp file. A name seen twice keeps the last
        /// path.
        /// </summary>
        public static Dictionary<string, string> Domains = null;
        /// <summary>
        /// Clear resets this and SpatialIndexIDMap to null.
        /// </summary>
        public static RTree<int> SpatialIndex = null;
        public static int[] SpatialIndexIDMap = null;
        /// <summary>
        /// GPU line geometry of the current layer. It stays null until a layer is loaded or
        /// generated, and RenderLookupTable draws nothing while it is null.
        /// </summary>
        public static GISGeometry geometry = null;
        /// <summary>
        /// Style texture with six floats per road class, in the order red, green, blue, a value
        /// from 0.2 to under 0.3, thickness and maximum scale.
        /// </summary>
        public static TextureObject2D style = null;
        /// <summary>
        /// Clear disposes the MembershipTexture of each entry, and GenerateLayer replaces the list
        /// with an empty one.
        /// </summary>
        public static List<FeatureLayerMetadata> layers = null;
        public static int Records = 0;
        /// <summary>
        /// Label per feature ID, with keys starting at 1. ID 0 means no feature was hit.
        /// </summary>
        public static Dictionary<uint, string> names = null;

        /// <summary>
        /// Index into Renderer.RenderSurfaces of the panel to sample. A value of -1 turns sampling
        /// off in the timer tick.
        /// </summary>
        public static int SamplingPanel = -1;
        public static PlaceLabelGeometry OSM_RoadLabel = null;
        /// <summary>
        /// ID found by the last GetRoadName call, or -1 when the pixel held 0.
        /// </summary>
        public static int OSM_SelectedRoad = -1;
        /// <summary>
        /// CPU copy of the staging texture with four floats per pixel. It is set to null while a
        /// new sample is pending.
        /// </summary>
        static float[] RoadLookup = null;
        /// <summary>
        /// Row length of RoadLookup in floats, which is the mapped row pitch in bytes divided by 4.
        /// It can be larger than width × 4 when rows are padded.
        /// </summary>
        static int RowPitch = -1;
        /// <summary>
        /// Current texture size. It stays -1 until UpdateTextures succeeds, and RenderLookupTable
        /// does nothing until then.
        /// </summary>
        static int CurrentWidth = -1;
        static int CurrentHeight = -1;
        static Wrapper<bool> LayerGenerationExit = new Wrapper<bool>();
        /// <summary>
        /// An empty string means idle. Otherwise it holds the path of the shapefile being
        /// generated.
        /// </summary>
        static string LayerToGenerate = "";
        static DispatcherTimer SamplingTimer = null;
        /// <summary>
        /// Blend state with blending off, all colour channels written and alpha-to-coverage on.
        /// </summary>
        static BlendStateDescription bsd;
        /// <summary>
        /// The render target, depth texture, staging texture and both views are always recreated
        /// together by UpdateTextures.
        /// </summary>
        static Texture2D RenderTexture = null;
        static Texture2D DepthTexture = null;
        static Texture2D StagingTexture = null;
        static RenderTargetView RenderTextureView = null;
        static DepthStencilView DepthTextureView = null;

        /// <summary>
        /// Loads the list of shapefiles, any saved layer and the sampling timer. It creates the
        /// working folder if it is missing.
        /// </summary>
        public static void Initialize()
        {
            string folder = ApplicationData.Folders["OpenStreetMap"];
            // Appending directly to the folder string assumes the stored folder path ends with a
            // separator.
            geometry_path = folder + @".current_layer\";
            if (!Directory.Exists(geometry_path))
            {
                DirectoryInfo di = Directory.CreateDirectory(geometry_path);
            }
            // Each subfolder is treated as a domain, and the .shp files inside it become its
            // layers.
            string[] dirPaths = Directory.GetDirectories(folder);
            Dictionary<string, string> domains = new Dictionary<string, string>();
            foreach (string dirPath in dirPaths)
            {
                string domain = dirPath.Substring(dirPath.LastIndexOf('\\') + 1);
                string[] shpFiles = Directory.GetFiles(dirPath).Where(x => x.EndsWith(".shp")).ToArray();
                foreach (string shpFile in shpFiles)
                {
                    string layer = shpFile.Substring(shpFile.LastIndexOf('\\') + 1).Replace(".shp", "");
                    string item = domain + " / " + layer;
                    // For example, domain "asia" with layer "rivers" gives "asia / rivers", while
                    // a layer named "asia-rivers" is used on its own because it already contains
                    // the domain.
                    if (layer.Contains(domain))
                        item = layer;
                    item = item.Replace("_", "__");
                    domains[item] = shpFile;
                }
            }
            Domains = domains;
            bsd = new BlendStateDescription();
            bsd.IndependentBlendEnable = false;
            bsd.RenderTargets[0].BlendEnable = false;
            bsd.RenderTargets[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
            bsd.RenderTargets[0].SourceBlend = BlendOption.One;
            bsd.RenderTargets[0].DestinationBlend = BlendOption.Zero;
            bsd.RenderTargets[0].BlendOperation = BlendOperation.Add;
            bsd.RenderTargets[0].SourceBlendAlpha = BlendOption.SourceAlpha;
            bsd.RenderTargets[0].DestinationBlendAlpha = BlendOption.Zero;
            bsd.RenderTargets[0].BlendOperationAlpha = BlendOperation.Add;
            bsd.AlphaToCoverageEnable = true;
            // The saved layer loads before the timer exists, so a TriggerSampling call made during
            // loading returns early.
            LoadCurrentLayer();
            SamplingTimer = new DispatcherTimer();
            SamplingTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            SamplingTimer.Tick += SamplingTimer_Tick;
        }

        /// <summary>
        /// Stopping first makes the timer fire only once per trigger. Clearing RoadLookup makes
        /// GetRoadName return "" until a new read-back finishes.
        /// </summary>
        private static void SamplingTimer_Tick(object sender, EventArgs e)
        {
            SamplingTimer.Stop();
            if (SamplingPanel > -1)
            {
                int width = Rendering.Renderer.RenderSurfaces[SamplingPanel].control.RenderEngine.TextureWidth;
                int height = Rendering.Renderer.RenderSurfaces[SamplingPanel].control.RenderEngine.TextureHeight;
                RoadLookup = null;
                // Textures are rebuilt only when the panel's texture size changes.
                if (width != CurrentWidth || height != CurrentHeight)
                    UpdateTextures(width, height);
                RenderLookupTable();
            }
        }

        /// <summary>
        /// X and Y are pixel coordinates in the lookup texture. The red float of that pixel is
        /// rounded to an ID and looked up in names. For example, with RowPitch 1024, x=10 and y=2
        /// give idx = 2048 + 40 = 2088.
        /// </summary>
        public static string GetRoadName(double X, double Y)
        {
            if (RoadLookup == null || names == null)
                return "";

            uint rID = 0;
            System.Windows.Size canvasDim = Rendering.Renderer.RenderSurfaces[SamplingPanel].GetClientSize();
            int x = (int)X;
            int y = (int)Y;
            
            int idx = (y * RowPitch) + (x * 4);
            // Coordinates outside the array leave rID at 0, which gives an empty result.
            if (RoadLookup != null && idx >= 0 && idx < RoadLookup.Length)
            {
                rID = (uint)Math.Round(RoadLookup[idx]);
            }

            OpenStreetMap.OSM_SelectedRoad = (int)rID;
            if (OpenStreetMap.OSM_SelectedRoad == 0)
                OpenStreetMap.OSM_SelectedRoad = -1;

            string name = null;

            // ID 0 gives "", and an unknown nonzero ID returns the fixed report string.
            if (names.TryGetValue(rID, out name))
            {
                return name;
            }
            else if (rID != 0)
                return "***ID NOT FOUND, PLEASE REPORT***";
            else
                return "";
        }

        /// <summary>
        /// Runs under the device lock. It draws the layer into the float target, waits for the GPU
        /// through queries and copies the pixels into RoadLookup. If the query fetch fails, it
        /// restarts the timer to try again.
        /// </summary>
        static void RenderLookupTable()
        {
            lock (Rendering.Renderer.device)
            {
                if (CurrentHeight == -1 || CurrentWidth == -1)
                    return;

                // One occlusion query and two timestamps surround the draw. FrameQuerySet uses
                // them to tell when the GPU has finished before the copy.
                var desc = new QueryDescription(QueryType.Occlusion, QueryFlags.None);
                Query occlusionQuery = new Query(Rendering.Renderer.device, desc);

                var desc2 = new QueryDescription(QueryType.Timestamp, QueryFlags.None);
                Query timestampQuery1 = new Query(Rendering.Renderer.device, desc2);
                Query timestampQuery2 = new Query(Rendering.Renderer.device, desc2);

                Rendering.Renderer.device.ImmediateContext.Begin(occlusionQuery);
                Rendering.Renderer.device.ImmediateContext.End(timestampQuery1);
                Rendering.Renderer.device.ImmediateContext.OutputMerger.SetTargets(RenderTextureView);
                Rendering.Renderer.device.ImmediateContext.Rasterizer.SetViewports(new Viewport(0, 0, CurrentWidth, CurrentHeight, 0, 1));
                Rendering.Renderer.device.ImmediateContext.ClearRenderTargetView(RenderTextureView, new Color4(0, 0, 0, 0));
                Rendering.Renderer.device.ImmediateContext.ClearDepthStencilView(DepthTextureView, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1.0f, 0);

                System.Windows.Size size = Rendering.Renderer.RenderSurfaces[SamplingPanel].GetClientSize();
                // A zero or infinite width is replaced by 1 × 1 so that the inverse half-sizes
                // below stay finite.
                if (size.Width == 0 || double.IsInfinity(size.Width))
                {
                    size.Width = 1;
                    size.Height = 1;
                }
                // For example, a client width of 800 at scale 1.5 gives width 1200, halfWidth 600
                // and inv_halfWidth 1/600.
                double scale = Rendering.Renderer.RenderSurfaces[SamplingPanel].viewport.GetScale(DatasetLayerType.GeoPPI);
                double width = size.Width * scale;
                double height = size.Height * scale;
                double halfWidth = width / 2.0;
                double halfHeight = height / 2.0;
                double inv_halfWidth = 1.0 / halfWidth;
                double inv_halfHeight = 1.0 / halfHeight;

                Rendering.Renderer.SHP_InverseCanvasHalfWidth.Set((float)inv_halfWidth);
                Rendering.Renderer.SHP_InverseCanvasHalfHeight.Set((float)inv_halfHeight);
                // Passes the panel's Lambert projection parameters to the shader, so the lookup
                // image uses the same projection as the panel.
                GIS.Projections.Lambert p = (Rendering.Renderer.RenderSurfaces[SamplingPanel].viewport.Viewports[DatasetLayerType.GeoPPI] as LambertViewport).projection;
                Rendering.Renderer.SHP_SP0.Set((float)p.SP0);
                // This is the same factor GenerateLayer applies to vertex X, so the reference
                // longitude and the vertices share one integer scale.
                Rendering.Renderer.SHP_RLon.Set((int)(p.ReferenceLongitude * 11930464.7111112));
                Rendering.Renderer.SHP_p0.Set((float)p.p0);
                Rendering.Renderer.SHP_n.Set((float)p.n);
                Rendering.Renderer.SHP_F.Set((float)p.F);

                // When there is no layer or the layer is hidden, nothing is copied and RoadLookup
                // stays null.
                if (geometry != null && style != null && App.OSM_ShowLayer != 0)
                {
                    float DPIScale = (float)Rendering.Renderer.DPIScale;
                    Rendering.Renderer.SHP_TextureWidth.Set((float)CurrentWidth);
                    Rendering.Renderer.SHP_TextureHeight.Set((float)CurrentHeight);
                    Rendering.Renderer.SHP_DPIScale.Set(1);
                    Rendering.Renderer.SHP_GeographicScale.Set((float)Rendering.Renderer.RenderSurfaces[SamplingPanel].viewport.GeoVP.GetScaleDenominator());
                    Rendering.Renderer.SHP_StyleData.SetResource(style.TextureSRV);
                    Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = Rendering.Renderer.SHP_InputLayoutStyled;
                    Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = geometry.PrimitiveTopology;
                    Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geometry.VertexBuffer, geometry.VertexSize, 0));
                    Rendering.Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(geometry.IndexBuffer, geometry.IndexBufferFormat, 0);
                    // The indices form a line list, so the index count is two per primitive.
                    Rendering.Renderer.ExecuteTechniqueIndexed(Rendering.Renderer.SHP_RenderLinesStyledID, geometry.PrimitiveCount * 2);

                    Rendering.Renderer.device.ImmediateContext.End(timestampQuery2);
                    Rendering.Renderer.device.ImmediateContext.End(occlusionQuery);
                    var frameQuerySet = new Rendering.FrameQuerySet(null, occlusionQuery, timestampQuery1, timestampQuery2);

                    // Flush sends the commands to the GPU before the query results are polled.
                    Rendering.Renderer.device.ImmediateContext.Flush();
                    try
                    {
                        // If fetching the results throws, the timer is restarted so that a new
                        // attempt runs 100 ms later, and RoadLookup stays null meanwhile.
                        frameQuerySet.TryFetchResult();
                        frameQuerySet.Free();
                    }
                    catch
                    {
                        SamplingTimer.Start();
                        return;
                    }

                    // CopyResource needs the staging texture to match the render target in size
                    // and format, which UpdateTextures guarantees.
                    Rendering.Renderer.device.ImmediateContext.CopyResource(RenderTexture, StagingTexture);
                    DataBox db = Rendering.Renderer.device.ImmediateContext.MapSubresource(StagingTexture, 0, MapMode.Read, SlimDX.Direct3D11.MapFlags.None);

                    // The mapped length in bytes divided by 4 gives the number of floats,
                    // including any row padding.
                    float[] values = db.Data.ReadRange<float>((int)db.Data.Length / 4);
                    
                    Rendering.Renderer.device.ImmediateContext.UnmapSubresource(StagingTexture, 0);
                    RoadLookup = values;
                    RowPitch = db.RowPitch / 4;
                }
            }
        }

        /// <summary>
        /// Writes the current lookup as a PNG in the Test folder. Each distinct ID gets a random
        /// colour and ID 0 is black. It does nothing until a read-back has set RowPitch and
        /// RoadLookup.
        /// </summary>
        public static void SaveLookupTexture()
        {
            if (RowPitch < 1)
                return;

            if (RoadLookup == null)
                return;
            Bitmap bmp = new Bitmap(CurrentWidth, CurrentHeight);

            int idx = 0;
            int width = RowPitch;
            int height = RoadLookup.Length / width;
            var colors = new Dictionary<uint, System.Drawing.Color> { { 0, Color.Black } };
            var random = new Random();
            for (int y = 0; y < CurrentHeight; y++)
            {
                // Each row starts at y × RowPitch rather than y × width × 4, so padded rows are
                // skipped.
                idx = y * RowPitch;
                for (int x = 0; x < CurrentWidth; x++)
                {
                    try
                    {
                        // Only the red float of each pixel is read. The index then steps 4 floats
                        // to the next pixel.
                        uint currentFID = (uint)RoadLookup[idx];

                        if (!colors.ContainsKey(currentFID))
                            colors.Add(currentFID, Color.FromArgb(random.Next(255), random.Next(255), random.Next(255)));
                        bmp.SetPixel(x, y, colors[currentFID]);
                    }
                    catch (Exception e)
                    {
                        // A pixel that fails is logged and left blank, and the loop carries on.
                        Console.WriteLine(e.Message);
                    }
                    idx += 4;
                }
            }

            bmp.Save(ApplicationData.Folders["Test"] + "IDs.png");
        }

        /// <summary>
        /// Recreates the render target, depth and staging textures at the new size. A zero size
        /// returns early and keeps the old textures and size.
        /// </summary>
        private static void UpdateTextures(int Width, int Height)
        {
            if (Width == 0 || Height == 0) return;
            // Primary texture
            var TD1 = new Texture2DDescription()
            {
                BindFlags = BindFlags.RenderTarget,
                Format = Format.R32G32B32A32_Float,
                Width = Width,
                Height = Height,
                MipLevels = 1,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                OptionFlags = ResourceOptionFlags.None,
                CpuAccessFlags = CpuAccessFlags.None,
                ArraySize = 1
            };
            // Depth texture with 32-bit float depth and 8-bit stencil.
            var TD2 = new Texture2DDescription()
            {
                BindFlags = BindFlags.DepthStencil,
                Format = Format.D32_Float_S8X24_UInt,
                Width = Width,
                Height = Height,
                MipLevels = 1,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                OptionFlags = ResourceOptionFlags.None,
                CpuAccessFlags = CpuAccessFlags.None,
                ArraySize = 1
            };
            // Staging copy with the same size and format as the render target, readable by the
            // CPU.
            var TD3 = new Texture2DDescription()
            {
                BindFlags = BindFlags.None,
                Format = Format.R32G32B32A32_Float,
                Width = Width,
                Height = Height,
                MipLevels = 1,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Staging,
                OptionFlags = ResourceOptionFlags.None,
                CpuAccessFlags = CpuAccessFlags.Read | CpuAccessFlags.Write,
                ArraySize = 1
            };
            Texture2D NewRenderTexture = new Texture2D(Renderer.device, TD1);
            Texture2D NewDepthTexture = new Texture2D(Renderer.device, TD2);
            Texture2D NewStagingTexture = new Texture2D(Renderer.device, TD3);
            RenderTargetView NewRenderTextureView = new RenderTargetView(Rendering.Renderer.device, NewRenderTexture);
            DepthStencilView NewDepthTextureView = new DepthStencilView(Rendering.Renderer.device, NewDepthTexture);
            // The new resources are created and stored in the fields before the old ones are
            // disposed, so the fields never point at disposed objects.
            Texture2D OldRenderTexture = RenderTexture;
            Texture2D OldDepthTexture = DepthTexture;
            Texture2D OldStagingTexture = StagingTexture;
            RenderTargetView OldRenderTextureView = RenderTextureView;
            DepthStencilView OldDepthTextureView = DepthTextureView;
            RenderTexture = NewRenderTexture;
            DepthTexture = NewDepthTexture;
            StagingTexture = NewStagingTexture;
            RenderTextureView = NewRenderTextureView;
            DepthTextureView = NewDepthTextureView;
            if (OldRenderTexture != null) OldRenderTexture.Dispose();
            if (OldDepthTexture != null) OldDepthTexture.Dispose();
            if (OldStagingTexture != null) OldStagingTexture.Dispose();
            if (OldRenderTextureView != null) OldRenderTextureView.Dispose();
            if (OldDepthTextureView != null) OldDepthTextureView.Dispose();
            // The size is recorded only after all five resources exist, and the timer tick
            // compares against it.
            CurrentWidth = Width;
            CurrentHeight = Height;
        }

        /// <summary>
        /// Restarting the timer delays sampling. A burst of calls leads to one sample 100 ms after
        /// the last call. It does nothing before Initialize.
        /// </summary>
        public static void TriggerSampling()
        {
            if (SamplingTimer == null) return;
            SamplingTimer.Stop();
            SamplingTimer.Start();
        }

        /// <summary>
        /// Deletes the saved layer files and the per-class .rtx files, drops the spatial index,
        /// disposes the geometry and membership textures, then redraws all panels.
        /// </summary>
        public static void Clear()
        {
            if (File.Exists(geometry_path + "current_layer.ovb"))
                File.Delete(geometry_path + "current_layer.ovb");
            if (File.Exists(geometry_path + "current_layer.oib"))
                File.Delete(geometry_path + "current_layer.oib");
            if (File.Exists(geometry_path + "current_layer.osf"))
                File.Delete(geometry_path + "current_layer.osf");
            if (File.Exists(geometry_path + "current_layer.oss"))
                File.Delete(geometry_path + "current_layer.oss");
            if (File.Exists(geometry_path + "current_layer.ldx"))
                File.Delete(geometry_path + "current_layer.ldx");
            if (File.Exists(geometry_path + "current_layer.lrx"))
                File.Delete(geometry_path + "current_layer.lrx");
            if (File.Exists(geometry_path + "current_layer.lvx"))
                File.Delete(geometry_path + "current_layer.lvx");
            if (File.Exists(geometry_path + "current_layer.rtm"))
                File.Delete(geometry_path + "current_layer.rtm");
            if (File.Exists(geometry_path + "current_layer.rtx"))
                File.Delete(geometry_path + "current_layer.rtx");
            if (File.Exists(geometry_path + "motorway.rtx"))
                File.Delete(geometry_path + "motorway.rtx");
            if (File.Exists(geometry_path + "trunk.rtx"))
                File.Delete(geometry_path + "trunk.rtx");
            if (File.Exists(geometry_path + "primary.rtx"))
                File.Delete(geometry_path + "primary.rtx");
            if (File.Exists(geometry_path + "secondary.rtx"))
                File.Delete(geometry_path + "secondary.rtx");
            if (File.Exists(geometry_path + "tertiary.rtx"))
                File.Delete(geometry_path + "tertiary.rtx");
            if (File.Exists(geometry_path + "other.rtx"))
                File.Delete(geometry_path + "other.rtx");
            if (File.Exists(geometry_path + "water.rtx"))
                File.Delete(geometry_path + "water.rtx");
            SpatialIndex = null;
            SpatialIndexIDMap = null;
            GISGeometry geometry_prev = geometry;
            // The field is set to null before Dispose, so readers see null rather than a disposed
            // object.
            geometry = null;
            if (geometry_prev != null) geometry_prev.Dispose();
            List<FeatureLayerMetadata> layers_prev = layers;
            layers = null;
            if(layers_prev != null && layers_prev.Count > 0)
            {
                foreach(FeatureLayerMetadata flm_d in layers_prev)
                {
                    flm_d.MembershipTexture.Dispose();
                }
            }
            Renderer.RerenderAll();
        }
        
        /// <summary>
        /// Starts generation on a thread named "OSM" unless one is already in progress.
        /// GenerateLayer sets LayerToGenerate back to "" when it finishes or fails a check.
        /// </summary>
        public static void BeginLayerGeneration(string path)
        {
            lock (LayerToGenerate)
            {
                if (LayerToGenerate != "")
                {
                    System.Windows.MessageBox.Show("Layer generation in progress!");
                    return;
                }
                LayerToGenerate = path;
                ThreadManager.LaunchThread(GenerateLayer, ref LayerGenerationExit, "OSM", ThreadPriority.Normal);
            }
        }

        /// <summary>
        /// Loads the saved layer if all four files exist, and otherwise leaves the current state as
        /// it is. The fields are assigned only at the end, so a read that throws partway keeps the
        /// previous layer.
        /// </summary>
        public static void LoadCurrentLayer()
        {
            bool exists = true;

            exists &= File.Exists(geometry_path + "current_layer.ovb");
            exists &= File.Exists(geometry_path + "current_layer.oib");
            exists &= File.Exists(geometry_path + "current_layer.osf");
            exists &= File.Exists(geometry_path + "current_layer.oss");

            if (!exists)
                return;

            byte[] raw11 = File.ReadAllBytes(geometry_path + "current_layer.ovb");
            byte[] raw12 = File.ReadAllBytes(geometry_path + "current_layer.oib");
            byte[] raw21 = File.ReadAllBytes(geometry_path + "current_layer.osf");
            byte[] raw22 = File.ReadAllBytes(geometry_path + "current_layer.oss");

            // Vertex and index bytes are passed through as they are, with 13 bytes per vertex to
            // match the layout GenerateLayer writes.
            GISGeometry  g = new GISGeometry(GISTopology.Lines, 13, raw11, raw12);

            MemoryStream ms1 = new MemoryStream(raw21);
            BinaryReader br1 = new BinaryReader(ms1);

            // Each style record is 6 floats, or 24 bytes, so seven classes give 168 bytes and
            // length1 = 7.
            int length1 = raw21.Length / 24;
            float[,] raw31 = new float[6, length1];

            for (int i = 0; i < length1; i++)
            {
                raw31[0, i] = br1.ReadSingle();
                raw31[1, i] = br1.ReadSingle();
                raw31[2, i] = br1.ReadSingle();
                raw31[3, i] = br1.ReadSingle();
                raw31[4, i] = br1.ReadSingle();
                raw31[5, i] = br1.ReadSingle();
            }

            TextureObject2D s = new TextureObject2D(raw31);

            MemoryStream ms2 = new MemoryStream(raw22);
            BinaryReader br2 = new BinaryReader(ms2);
            // The label file holds an int count, then an int length and that many ASCII bytes for
            // each label.
            int length2 = br2.ReadInt32();
            Dictionary<uint, string> ns = new Dictionary<uint, string>(length2);

            for (uint i = 0; i < length2; i++)
            {
                int length_chars = br2.ReadInt32();
                if (length_chars == 0)
                {
                    // Empty labels load as "[unnamed]", while a fresh GenerateLayer stores "" for
                    // the same entry.
                    ns.Add(i + 1, "[unnamed]");
                    continue;
                }

                byte[] chars = br2.ReadBytes(length_chars);
                string name = System.Text.Encoding.ASCII.GetString(chars, 0, length_chars);

                ns.Add(i + 1, name);
            }
            
            geometry = g;
            style = s;
            names = ns;
        }

        /// <summary>
        /// Runs on the worker thread. It clears the old layer, splits the features into seven
        /// classes by fclass and builds the vertex, index, style and label buffers. It then writes
        /// the files and installs the new geometry.
        /// </summary>
        public static void GenerateLayer()
        {
            Clear();
            layers = new List<FeatureLayerMetadata>();
            string path = null;
            // The path is copied while the lock is held, so later reads do not touch the shared
            // field.
            lock (LayerToGenerate)
            {
                if (LayerToGenerate != "")
                {
                    path = LayerToGenerate.ToString();
                }
            }

            if (path == null)
                return;

            // For example, "C:\osm\roads.shp" gives dir "C:\osm\", filename_noext "roads" and
            // dbfPath "C:\osm\roads.dbf".
            string dir = path.Substring(0, path.LastIndexOf('\\') + 1);
            string filename = path.Substring(path.LastIndexOf('\\') + 1);
            string filename_noext = filename.Substring(0, filename.LastIndexOf('.'));
            string dbfPath = dir + filename_noext + ".dbf";
            // Every early return resets LayerToGenerate so that a new generation can start.
            if (!File.Exists(dbfPath) || !File.Exists(path))
            {
                System.Windows.MessageBox.Show("Missing files!");
                lock (LayerToGenerate)
                {
                    LayerToGenerate = "";
                }
                return;
            }
            byte[] bytes_shp = File.ReadAllBytes(path);
            MemoryStream ms_shp = new MemoryStream(bytes_shp);
            Shapefile shp = new Shapefile(ms_shp);

            // Only Polyline, PolylineZ and PolylineM shapefiles are accepted.
            if (shp.ShapeType != ShapeIdentifier.Polyline && shp.ShapeType != ShapeIdentifier.PolylineZ && shp.ShapeType != ShapeIdentifier.PolylineM)
            {
                System.Windows.MessageBox.Show("Shapefile was not polylines!");
                lock (LayerToGenerate)
                {
                    LayerToGenerate = "";
                }
                return;
            }

            DBFTable dbf = new DBFTable(dbfPath);

            Feature[] features = shp.Features.Where(x => x.GetShapeType() != ShapeIdentifier.NullShape).ToArray();
            features = features.Where(x => x.GetShapeType() == shp.ShapeType).ToArray();
            
            List<string> lbls = new List<string>(features.Length);
            // Each column index is -1 when the column is missing, and the label then uses "" for
            // that field.
            int name_index = dbf.Columns.Select(x => x.FieldName).ToList().IndexOf("name");
            int ref_index = dbf.Columns.Select(x => x.FieldName).ToList().IndexOf("ref");
            int totalchars = 0;

            // There is one label per DBF record in record order, so label k pairs with ID k + 1 in
            // names.
            for (int i = 0; (uint)i < dbf.RecordCount; i++)
            {
                string lbl_i = name_index < 0 ? "" : dbf.Records[i].Values[name_index].ToString();
                string lbl_j = ref_index < 0 ? "" : dbf.Records[i].Values[ref_index].ToString();
                string lbl = null;

                // With ref "A1" and name "Main St" the label is "A1 (Main St)". With only one of
                // them the label is that one, and with neither it is "".
                if (lbl_i.Length == 0 && lbl_j.Length > 0)
                    lbl = lbl_j;
                else if (lbl_i.Length > 0 && lbl_j.Length == 0)
                    lbl = lbl_i;
                else if (lbl_i.Length > 0 && lbl_j.Length > 0)
                    lbl = lbl_j + " (" + lbl_i + ")";
                else
                    lbl = "";

                totalchars += lbl.Length;
                lbls.Add(lbl);
            }

            // The arrays below are parallel and indexed by class: motorway, trunk, primary,
            // secondary, tertiary, other and water.
            string[] styles = new string[] { "motorway", "trunk", "primary", "secondary", "tertiary", "other", "water" };
            byte[] reds   = new byte[] {255, 255, 225, 175, 90, 80, 0};
            byte[] greens = new byte[] {0, 120, 175, 125, 130, 80, 0};
            byte[] blues  = new byte[] {30, 0, 0, 0, 40, 80, 255};
            float[] thicks = new float[] { 3, 2.75f, 2.75f, 2.5f, 2.5f, 2, 2.5f };
            double[] maxscales = new double[] { 1417324.0,
                                                1417324.0,
                                                850394.0,
                                                340158.0,
                                                226772.0,
                                                113386.0,
                                                850394.0};
            int[] shapetypes = new int[] { 2, 2, 2, 2, 2, 5, 3 };
            // fclass values that belong to each class. Values in no list are left out of the
            // layer.
            string[][] class_tags = new string[][]
                                    {
                                        new string []{"motorway", "motorway_link"},
                                        new string []{"trunk", "trunk_link"},
                                        new string []{"primary", "primary_link"},
                                        new string []{"secondary", "secondary_link"},
                                        new string []{"tertiary", "tertiary_link"},
                                        new string []{"residential", "unclassified", "unknown", "track", "service"},
                                        new string []{"canal", "stream", "river"}
                                    };
            int fclass_idx = dbf.Columns.Select(x => x.FieldName).ToList().IndexOf("fclass");
            Feature[][] flms = new Feature[class_tags.Length][];
            for (int c = 0; c < class_tags.Length; c++)
            {
                string[] flm_fclasses = class_tags[c].ToArray();
                List<DBFRow> flm = new List<DBFRow>();
                for (int v = 0; v < flm_fclasses.Length; v++)
                {
                    // An IndexOutOfRangeException, such as from a missing fclass column, ends the
                    // tag loop for that class and keeps the rows gathered so far.
                    try
                    {
                        var selected_v = dbf.Records.Where(x => ((string)x.Values[fclass_idx]) == flm_fclasses[v]).ToList();
                        flm = flm.Union(selected_v).ToList();
                    }
                    catch (IndexOutOfRangeException)
                    {
                        break;
                    }
                }
                // Row ID indexes shp.Features. Within a class, features follow tag order and then
                // DBF order.
                flms[c] = flm.Select(x => shp.Features[x.ID]).ToArray();
            }

            // Each vertex is int X, int Y, int record number and one class byte, which is 4 + 4 +
            // 4 + 1 = 13 bytes.
            int totalvars = 13;
            int totalvertx = flms.Sum(x => x.Sum(y => y.GetVertexCount()));
            // A part with n points gives n - 1 segments of 2 indices each. For example, parts of 4
            // and 3 points give (7 - 2) × 2 = 10 indices.
            int totalinx = flms.Sum(x => x.Sum(y => y.GetVertexCount() - y.GetPartCount())) * 2;

            float[,] styledata = new float[6, flms.Length];
            byte[] vbuffer = new byte[totalvars*totalvertx];
            byte[] ibuffer = new byte[4*totalinx];
            byte[] sbuffer = new byte[6*flms.Length*4];
            // The label buffer holds 4 bytes for the count, plus 4 bytes of length per label, plus
            // one ASCII byte per character.
            byte[] lbuffer = new byte[totalchars + lbls.Count * 4 + 4];
            // The DataStreams write straight into the byte arrays that are saved below.
            var dsv = new DataStream(vbuffer, true, true);
            var dsi = new DataStream(ibuffer, true, true);
            var dss = new DataStream(sbuffer, true, true);

            int startIndex = 0;
            for (int v = 0; v < flms.Length; v++)
            {
                //current style index
                styledata[0, v] = ((float)reds[v])/255;
                styledata[1, v] = ((float)greens[v])/255;
                styledata[2, v] = ((float)blues[v])/255;
                // The value rises with the class index, from 0.2 for v = 0 to about 0.286 for v =
                // 6 of 7.
                styledata[3, v] = 0.2f + v * (0.1f / flms.Length);
                styledata[4, v] = thicks[v];
                styledata[5, v] = (float)maxscales[v];

                //write layer styles
                for (int i = 0; i < 6; i++)
                    dss.Write(styledata[i, v]);

                //VERTEX, INDEX BUFFERS
                for (int i = 0; i < flms[v].Length; i++)
                {
                    var cField = flms[v][i] as Polyline;
                    //VERTEX BUFFER
                    for (int j = 0; j < cField.Points.Count; j++)
                    {
                        // X uses the same factor as the reference longitude in RenderLookupTable,
                        // and Y uses twice that factor.
                        dsv.Write((int)(cField.Points[j].X * 11930464.7111112));
                        dsv.Write((int)(cField.Points[j].Y * 23860929.4222224));
                        // Shapefile record numbers start at 1, which matches the 1-based keys of
                        // names that GetRoadName uses.
                        dsv.Write(cField.RecordNumber);
                        // The class index selects this vertex's row in the style texture.
                        dsv.Write((byte)v);
                    }

                    //INDEX BUFFER
                    for (int j = 0; j < cField.NumParts; j++)
                    {
                        int pointstart = cField.PartIndices[j];
                        int pointend;
                        // The last part ends at NumPoints, and every other part ends where the
                        // next part starts.
                        if (j == (cField.NumParts - 1))
                            pointend = cField.NumPoints;
                        else
                            pointend = cField.PartIndices[j + 1];

                        for (int k = pointstart; k < pointend - 1; k++)
                        {
                            // startIndex turns per-feature point indices into positions in the
                            // shared vertex buffer.
                            dsi.Write(startIndex + k);
                            dsi.Write(startIndex + k + 1);
                        }
                    }

                    startIndex += cField.Points.Count;
                }
            }

            // Keys run from 1 to the number of records, in the same order as the .oss file.
            var lookuptbl = new Dictionary<uint, string>(lbls.Count);
            var ms = new MemoryStream(lbuffer);
            var bw = new BinaryWriter(ms);
            bw.Write(lbls.Count);
            for (uint i = 0; i < lbls.Count; i++)
            {
                lookuptbl.Add(i + 1, lbls[(int)i]);
                bw.Write(lbls[(int)i].Length);
                if (lbls[(int)i].Length > 0)
                    bw.Write(System.Text.Encoding.ASCII.GetBytes(lbls[(int)i]));
            }

            // Files are written even when too few vertices are made to build GPU geometry below.
            File.WriteAllBytes(geometry_path + "current_layer.ovb", vbuffer);
            File.WriteAllBytes(geometry_path + "current_layer.oib", ibuffer);
            File.WriteAllBytes(geometry_path + "current_layer.osf", sbuffer);
            File.WriteAllBytes(geometry_path + "current_layer.oss", lbuffer);

            // With 2 or fewer vertices, geometry stays null after Clear, so nothing is drawn.
            if (totalvertx > 2)
            {
                geometry = new GISGeometry(GISTopology.Lines, totalvars, vbuffer, ibuffer);
                style = new TextureObject2D(styledata);

                names = lookuptbl;
            }

            // Marks generation as finished so that BeginLayerGeneration will accept a new path.
            lock (LayerToGenerate)
            {
                LayerToGenerate = "";
            }
            Renderer.RerenderAll();
        }
    }
}
