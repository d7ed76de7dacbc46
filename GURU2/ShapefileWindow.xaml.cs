using System;
using System.Collections.Generic;

using System.IO;

using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Timers;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Globalization;
using GURU.Core.Threading;
using GURU2.Data.Metadata;
using GURU2.GIS;
using GURU2.Utilities;
using GURU2.Rendering;
using Microsoft.Win32;
using TriangleNet.Geometry;
using TriangleNet.Meshing;

namespace GURU2
{
    public partial class ShapefileWindow : Window
    {
        /// <summary>
        /// Delegate shapes for passing the UI-side helpers below to Dispatcher.Invoke from worker
        /// threads, which cannot touch WPF controls directly.
        /// </summary>
        private delegate void IntArgDelegate(int Capacity);
        private delegate void StringArgDelegate(string str);
        private delegate void VoidDelegate();

        /// <summary>
        /// Operator picked in cbLogicalComparison. None means no operator has been resolved;
        /// ConditionalSelect then matches no case and produces a null selection.
        /// </summary>
        private enum LogicalComparison
        {
            Equal,
            NotEqual,
            LessThan,
            LessThanEqual,
            GreaterThan,
            GreaterThanEqual,
            None
        }

        /// <summary>
        /// How a new conditional match combines with the existing selection.
        /// cbSelectionOperation_SelectionChanged casts the combo box index straight to this enum,
        /// so the member order must match the order of the combo items (0 New, 1 Add, 2 Subtract).
        /// </summary>
        private enum SelectionOperation
        {
            New,
            Add,
            Subtract
        }

        #region Shapefile Import

        #region Variable Fields

        /// <summary>
        /// Created once in the constructor and reused for every value preview; DoPreviewValues
        /// refills it and shows it modally.
        /// </summary>
        private PreviewValuesWindow pvw = null;
        /// <summary>
        /// Dots of the busy spinner shown while a worker thread holds the interface locked.
        /// </summary>
        private Ellipse[] ellipses;
        /// <summary>
        /// Fires every 30 ms on a timer thread once LockInterface starts it; UnlockInterface stops
        /// it again.
        /// </summary>
        private System.Timers.Timer EllipseTimer = new System.Timers.Timer(30);
        /// <summary>
        /// Spinner rotation phase in radians, advanced a fixed step per tick and wrapped back after
        /// passing 2π.
        /// </summary>
        private double BaseAngle = 0;
        /// <summary>
        /// Offset that shifts which dot is drawn darkest, stepped once per tick to make the shading
        /// appear to travel round the ring.
        /// </summary>
        private int BaseDot = 0;
        /// <summary>
        /// Full path chosen in the browse dialog; an empty string means nothing is chosen and
        /// btnImport_PreviewMouseDown does nothing. ImportFinishedCallback clears it after success
        /// and failure alike.
        /// </summary>
        private string PathToImport = "";
        private Wrapper<bool> ThreadKill = new Wrapper<bool>();
        /// <summary>
        /// True only while the constructor runs its cache scan, so DoCacheUpdate reports each
        /// package it reads to the startup splash screen.
        /// </summary>
        private bool SplashOutput = false;
        /// <summary>
        /// Kill flag passed by reference to ThreadManager.LaunchThread for the background cache
        /// rescan.
        /// </summary>
        private Wrapper<bool> CacheThreadKill = new Wrapper<bool>();
        #endregion

        /// <summary>
        /// Builds the window and then runs the first cache scan synchronously on the UI thread. The
        /// Dispatcher.Invoke calls inside DoCacheUpdate run inline here, because the calling thread
        /// already owns the dispatcher. GIS settings are loaded only after the package list exists,
        /// the layer tree is built from both, and the spinner dots are created before anything can
        /// call LockInterface, which iterates them.
        /// </summary>
        public ShapefileWindow()
        {
            InitializeComponent();

            // Bracketing the scan with this flag limits splash-screen output to startup; later
            // rescans run with it false.
            SplashOutput = true;
            DoCacheUpdate();
            SplashOutput = false;

            Geographer.LoadGISSettings();

            Geographer.UpdateGISLayers();
            PopulateGISLayerInterface();
            Geographer.RefreshGeometry(true);

            // Ten dots; LockInterface and UnlockInterface walk this array, so it must exist before
            // the first worker is launched.
            CreateEllipses(10);

            // Only the handler is attached here; ticks begin when LockInterface starts the timer.
            EllipseTimer.Elapsed += new ElapsedEventHandler(EllipseTimer_Elapsed);
            pvw = new PreviewValuesWindow();
        }

        #region User Interface
        /// <summary>
        /// Elapsed is raised on a timer thread, so the redraw is marshalled onto the UI thread,
        /// which owns the ellipses.
        /// </summary>
        void EllipseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new VoidDelegate(UpdateEllipsePositions));
        }



        /// <summary>
        /// Creates ct hidden dots in cell (0,0) of gridCurrentSelection, left-aligned and
        /// vertically centred so that UpdateEllipsePositions can place them with margins alone,
        /// then positions them once before they are first shown.
        /// </summary>
        private void CreateEllipses(int ct)
        {
            ellipses = new Ellipse[ct];
            for (int a = 0; a < ct; a++)
            {
                Ellipse e = new Ellipse();
                this.gridCurrentSelection.Children.Add(e);
                e.Visibility = Visibility.Hidden;
                e.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Grid.SetColumn(e, 0);
                Grid.SetRow(e, 0);
                ellipses[a] = e;
            }
            UpdateEllipsePositions();
        }

        /// <summary>
        /// Disables the selection, preview and extraction controls while a worker thread uses the
        /// shared selection state, and starts the spinner. The workers launched after this call
        /// UnlockInterface through the dispatcher when they finish.
        /// </summary>
        private void LockInterface()
        {
            this.btnAll.IsEnabled = false;
            this.btnNone.IsEnabled = false;
            this.btnInvert.IsEnabled = false;
            this.btnUnk.IsEnabled = false;
            this.btnPreviewValues.IsEnabled = false;
            this.btnOkDoIt.IsEnabled = false;
            this.btnCreateLayer.IsEnabled = false;

            this.txtComparisonValue.IsEnabled = false;
            this.txtExtractedLayerName.IsEnabled = false;

            EllipseTimer.Start();
            for (int a = 0; a < ellipses.Length; a++)
            {
                ellipses[a].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reverses LockInterface: re-enables the same controls, hides the dots and stops the
        /// timer. Window_Closing also calls it, so a hidden window does not reopen with disabled
        /// controls.
        /// </summary>
        private void UnlockInterface()
        {
            this.btnAll.IsEnabled = true;
            this.btnNone.IsEnabled = true;
            this.btnInvert.IsEnabled = true;
            this.btnUnk.IsEnabled = true;
            this.btnPreviewValues.IsEnabled = true;
            this.btnOkDoIt.IsEnabled = true;
            this.btnCreateLayer.IsEnabled = true;

            this.txtComparisonValue.IsEnabled = true;
            this.txtExtractedLayerName.IsEnabled = true;

            for (int a = 0; a < ellipses.Length; a++)
            {
                ellipses[a].Visibility = Visibility.Hidden;
            }

            EllipseTimer.Stop();
        }

        /// <summary>
        /// Advances the spinner by one frame. The ring rotates by BaseVelocity radians per tick,
        /// its radius breathes with sin(BaseAngle), and each dot's opacity depends on its position
        /// relative to BaseDot. Returns at once if the dots have not been created yet.
        /// </summary>
        private void UpdateEllipsePositions()
        {
            if (ellipses == null || ellipses.Length == 0) return;

            int EllipseCount = ellipses.Length;
            // Opacity step between neighbouring dots: with 10 dots, 255/10 = 25, so alphas run
            // 255, 230, 205 … down to 30.
            int Darkness = 255/EllipseCount;

            double BaseRadius = 33;

            // With radius 33 the circumference is about 207.35, so Velocity is about 3.456 and
            // BaseVelocity (Velocity / 33.33) about 0.1037 radians per tick. At one tick per 30 ms
            // the ring turns once in about 60 ticks, roughly 1.8 seconds.
            double Cirumfrence = BaseRadius * (2 * Math.PI);
            double Velocity = Cirumfrence / 60;

            double BaseFPS = 1000.0 / 30;
            double BaseVelocity = Velocity / BaseFPS;

            BaseAngle += BaseVelocity;

            // Keeps the phase bounded so the sine and cosine inputs stay small however long the
            // spinner runs.
            if (BaseAngle > 2 * Math.PI)
                BaseAngle -= 2 * Math.PI;

            BaseDot--;
            if (BaseDot >= EllipseCount)
                BaseDot = 0;

            // Even angular spacing of the dots: 2π/10 = 0.628 radians apart for ten dots.
            double DifAngle = 2 * Math.PI / EllipseCount;

            // Ring radius oscillates between 13 and 17 as sin(BaseAngle) swings from -1 to 1.
            float R = 15 + (float)(Math.Sin(BaseAngle) * 2);
            // Dot radius, so each dot is drawn 6 by 6 units.
            float j = 3;

            for (int a = 0; a < EllipseCount; a++)
            {
                Ellipse e = ellipses[a];
                e.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                e.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                double cos = Math.Cos(a * DifAngle + BaseAngle) * R;
                double sin = Math.Sin(a * DifAngle + BaseAngle) * R;

                // Places the dot's top-left corner. Horizontally, the ring is centred on x = 175
                // and mirrored by subtracting cos. Vertically, sin is doubled and negated, so the
                // ring is twice as tall as it is wide. Subtracting j centres the dot on its point.
                e.Margin = new Thickness(175 - cos - j, sin * -2 - j, 0, 0);

                e.Height = j * 2;
                e.Width = j * 2;

                // Rank of this dot from the darkest one; a negative difference is wrapped by one
                // EllipseCount, so with BaseDot 0 dot 0 has rank 0 and is fully opaque.
                int newBase = a - BaseDot;
                if (newBase < 0) newBase += EllipseCount;

                // Alpha is 255 minus rank times Darkness; for example, rank 3 with 10 dots gives
                // 255 - 75 = 180.
                e.Fill = new SolidColorBrush(Color.FromArgb((byte)(255 - (Darkness * newBase)), 0, 0, 0));
            }
        }

        #region Import GUI and Functionality

        /// <summary>
        /// Lets the user pick a .shp file starting in the documents folder; a cancelled dialog
        /// leaves both the text box and PathToImport unchanged.
        /// </summary>
        private void btnBrowse_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dialog.Filter = "ESRI Shapefiles (*.shp)|*.shp";

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                this.txtPath.Text = dialog.FileName;
                this.PathToImport = dialog.FileName;
            }
        }

        /// <summary>
        /// Runs on a pool thread via DoShapefileImport. It turns one shapefile into a zip package
        /// in the GIS cache: it copies the sibling files, records metadata and DBF field
        /// statistics, writes fixed-point geometry buffers, triangle meshes for polygons and
        /// bounding-box records, and adds a checksum. It returns the package file name on success
        /// and "ERROR" when anything inside the try block throws, after logging the exception.
        /// Progress and status updates reach the window through Dispatcher.Invoke.
        /// </summary>
        private string ShapefileCopy(string path)
        {
            string r = "ERROR";
            string Timestamp = System.DateTime.UtcNow.ToString("yyyyMMdd'.'HHmmss");
            string path_dir = path;
            // Paths are split on backslashes. For C:\maps\roads.shp this gives DirectoryPath
            // "C:\maps\" (trailing slash kept), path_shp "roads.shp" and ShapefileName "roads".
            string DirectoryPath = path_dir.Substring(0, path_dir.LastIndexOf('\\') + 1);

            string path_shp = path.Substring(path.LastIndexOf('\\') + 1);
            string ShapefileName = path_shp.Substring(0, path_shp.LastIndexOf('.'));

            // Gives GPK.SHP.roads.zip for the example above. DoCacheUpdate discovers packages by
            // the GPK.SHP prefix, and btnImport_PreviewMouseDown refuses names already in the
            // package list before this runs, because FileMode.Create truncates any existing file
            // of that name.
            string CacheFilename = "GPK.SHP." + ShapefileName + ".zip";
            string CachePath = ApplicationData.Folders["GIS"] + CacheFilename;

            // The cache file and archive are opened before the try block so the catch can dispose
            // the archive; Update mode is needed to read the copied .shp back out of the same
            // archive.
            FileStream package = new FileStream(CachePath, FileMode.Create);
            ZipArchive pkgZip = new ZipArchive(package, ZipArchiveMode.Update);

            try
            {
                string[] FullFilespec = Directory.GetFiles(DirectoryPath);
                // Keeps files whose name, up to the last dot, equals ShapefileName exactly.
                // roads.shp, roads.dbf and roads.shx match; roads_old.dbf and roads.shp.xml do
                // not; a file with no extension fails the first test and is skipped.
                string[] ShapefileFamily = FullFilespec.Where(x => x.LastIndexOf('.') > x.LastIndexOf('\\') && (x.Substring(x.LastIndexOf('\\') + 1, x.LastIndexOf('.') - x.LastIndexOf('\\') - 1) == ShapefileName)).ToArray();

                // The progress bar counts one step per copied sibling file.
                this.Dispatcher.Invoke(new VoidDelegate(ResetProgressBar));
                this.Dispatcher.Invoke(new IntArgDelegate(SetProgressBarCapacity), ShapefileFamily.Length);

                Dispatcher.Invoke(new VoidDelegate(PBStatusOkay));
                foreach (string file in ShapefileFamily)
                {
                    // Underscores are doubled because a WPF Label treats a single underscore as an
                    // access-key marker and would hide it.
                    Dispatcher.Invoke(new StringArgDelegate(UpdateStatusLabel), "Copying: " + file.Substring(file.LastIndexOf('\\') + 1).Replace("_","__"));
                    // Entries are stored flat under their bare file names, which is how the .shp
                    // is found again below and how later readers locate the .dbf and .shp by
                    // extension.
                    pkgZip.CreateEntryFromFile(file, file.Substring(file.LastIndexOf('\\') + 1));
                    Dispatcher.Invoke(new VoidDelegate(IncrementProgressBar));
                }

                // Small marker entry that identifies the archive as a package in the gis-cache-01
                // layout.
                ZipArchiveEntry guru = pkgZip.CreateEntry("guru-pk.txt", CompressionLevel.Optimal);
                Stream gstream = guru.Open();

                StreamWriter gwrite = new StreamWriter(gstream);
                gwrite.WriteLine("[GURU-PK]");
                gwrite.WriteLine("VRSN 1");
                gwrite.WriteLine("FRMT gis-cache-01");
                gwrite.Flush();
                gwrite.Close();

                // Metadata is tied to the cache path so it can later be rewritten into this
                // archive.
                ShapefileMetadata md = new ShapefileMetadata(CachePath);
                // Parses the shapes from the copy inside the archive rather than from the source
                // folder, so the metadata describes exactly what was packaged.
                Stream shp = pkgZip.GetEntry(path_shp).Open();
                GURU2.GIS.Shapefile _shp = new GURU2.GIS.Shapefile(shp);

                md.Name = ShapefileName;
                md.Type = _shp.ShapeType.ToString();
                md.Records = _shp.Features.Count;
                // Parts is the sum of part counts over all parsed features, including those
                // removed as invalid further down.
                md.Parts = _shp.Features.Select(x => x.GetPartCount()).Sum();

                // The entry is opened a second time because the parser has already consumed the
                // first stream; copying it into memory yields its uncompressed length, which
                // becomes Size.
                shp = pkgZip.GetEntry(path_shp).Open();
                MemoryStream ms = new MemoryStream();
                shp.CopyTo(ms);
                shp.Close();
                md.Size = (int)ms.Position;
                ms.Dispose();

                // Check for associated DBF files
                List<ZipArchiveEntry> DBF = pkgZip.Entries.Where(x => x.Name.EndsWith(".dbf")).ToList();

                // Only the first entry ending in lower-case ".dbf" is used, because the match is
                // case-sensitive; with no match, the field lists stay empty and the attribute
                // tools have nothing to offer.
                if (DBF.Count > 0)
                {
                    Stream DBFStream = DBF[0].Open();

                    DBFTable DBFData = new DBFTable(DBFStream);

                    // FieldNames, FieldTypes and FieldUniqueValueCount are appended together once
                    // per column, so they stay parallel; UpdateShapefileMetadata and the selection
                    // code index all three with one field index.
                    foreach (DBFField col in DBFData.Columns)
                    {
                        md.FieldNames.Add(col.FieldName);
                        md.FieldTypes.Add(col.FieldType);

                        // Character fields count distinct strings. Numeric and float fields count
                        // distinct values after an unboxing cast to float, which throws, and so
                        // fails the whole import, unless the table stores those values as boxed
                        // floats. Any other type records -1.
                        if (col.FieldType == 'C')
                        {
                            List<string> UniqueStrings = DBFData.Records.Select(x => x.Values[col.FieldIndex] as string).Distinct().ToList();
                            md.FieldUniqueValueCount.Add(UniqueStrings.Count);
                        }
                        else if (col.FieldType == 'N' || col.FieldType == 'F')
                        {
                            List<float> UniqueFloats = DBFData.Records.Select(x => (float)x.Values[col.FieldIndex]).Distinct().ToList();
                            md.FieldUniqueValueCount.Add(UniqueFloats.Count);
                        }
                        else md.FieldUniqueValueCount.Add(-1);
                    }
                }


                // Remove all invalid shapes
                Feature[] Shapes = _shp.Features.Where(x => x.GetShapeType() != 0).ToArray();
                // Null shapes (type 0) were dropped above; this keeps only features whose type
                // equals the file header's type. Shapes can therefore be shorter than Features,
                // and every per-shape array below follows Shapes order, with record numbers
                // linking back to the DBF.
                Shapes = Shapes.Where(x => x.GetShapeType() == _shp.ShapeType).ToArray();

                // Which of these arrays end up non-null decides which entries are written later:
                // points give .crx/.cvx, polylines give .lrx/.lvx/.ldx, and polygons give the
                // polyline set plus .prx/.pvx/.pdx.
                int[][] Spoint_packaged = null;
                int[][] Polyline_packaged = null;
                int[][] PolylineIndices_packaged = null;
                int[][] PolygonTriVertices_packaged = null;
                int[][] PolygonTriIndices_packaged = null;

                // Point, polyline and polygon families are packaged; the other shape types throw
                // NotSupportedException, which the catch below turns into an ERROR result.
                switch (_shp.ShapeType)
                {
                    case ShapeIdentifier.Point:
                    case ShapeIdentifier.PointZ:
                    case ShapeIdentifier.PointM:

                        // Two ints per point: X and Y each multiplied by a fixed factor and
                        // truncated toward zero. For example, X = 1.5 becomes (int)(1.5 ×
                        // 11930464.711…) = 17895697. btnCreateLabels_Click divides by the same
                        // factors to recover coordinates.
                        Spoint_packaged = new int[Shapes.Length][];
                        for (int y = 0; y < Shapes.Length; y++)
                        {
                            Spoint_packaged[y] = new int[2];
                            SPoint sp = Shapes[y] as SPoint;

                            Spoint_packaged[y][0] = (int)(sp.X * 11930464.711111112);
                            Spoint_packaged[y][1] = (int)(sp.Y * 23860929.422222223);
                        }

                        break;

                    case ShapeIdentifier.MultiPoint:
                    case ShapeIdentifier.MultiPointZ:
                    case ShapeIdentifier.MultiPointM:

                        throw new NotSupportedException();

                    case ShapeIdentifier.Polyline:
                    case ShapeIdentifier.PolylineZ:
                    case ShapeIdentifier.PolylineM:

                        Polyline_packaged = new int[Shapes.Length][];
                        PolylineIndices_packaged = new int[Shapes.Length][];

                        for (int y = 0; y < Shapes.Length; y++)
                        {
                            // Two ints per vertex for coordinates and two per segment for indices.
                            // Each part of n vertices yields n - 1 segments, so two parts of 4 and
                            // 3 vertices give 7 vertices, 5 segments and a 10-int index array.
                            Polyline_packaged[y] = new int[Shapes[y].GetVertexCount() * 2];
                            PolylineIndices_packaged[y] = new int[(Shapes[y].GetVertexCount() - Shapes[y].GetPartCount()) * 2];

                            GURU2.GIS.Polyline p = Shapes[y] as GURU2.GIS.Polyline;

                            for (int z = 0; z < p.Points.Count; z++)
                            {
                                Polyline_packaged[y][z * 2] = (int)(p.Points[z].X * 11930464.711111112);
                                Polyline_packaged[y][z * 2 + 1] = (int)(p.Points[z].Y * 23860929.422222223);
                            }

                            int PolyPrebufferIndex = 0;

                            for (int b = 0; b < p.NumParts; b++)
                            {
                                int pstart = p.PartIndices[b];
                                // A part ends where the next one starts; the last part ends at
                                // NumPoints, so each range is half-open.
                                int pend = (b == p.NumParts - 1) ? p.NumPoints : p.PartIndices[b + 1];

                                // Emits the segment pairs (c, c+1) within one part. Indices are
                                // local to the feature, starting at 0, and are never joined across
                                // part boundaries.
                                for (int c = pstart; c < pend - 1; c++)
                                {
                                    PolylineIndices_packaged[y][PolyPrebufferIndex++] = c;
                                    PolylineIndices_packaged[y][PolyPrebufferIndex++] = c + 1;
                                }
                            }

                            PolyPrebufferIndex = 0;
                        }
                        break;

                    case ShapeIdentifier.Polygon:
                    case ShapeIdentifier.PolygonZ:
                    case ShapeIdentifier.PolygonM:

                        // Polygons keep the same outline buffers as polylines and also get
                        // per-feature triangle vertex and index arrays for filled drawing.
                        Polyline_packaged = new int[Shapes.Length][];
                        PolylineIndices_packaged = new int[Shapes.Length][];

                        PolygonTriVertices_packaged = new int[Shapes.Length][];
                        PolygonTriIndices_packaged = new int[Shapes.Length][];

                        for (int y = 0; y < Shapes.Length; y++)
                        {
                            Polyline_packaged[y] = new int[Shapes[y].GetVertexCount() * 2];
                            PolylineIndices_packaged[y] = new int[(Shapes[y].GetVertexCount() - Shapes[y].GetPartCount()) * 2];

                            GURU2.GIS.Polygon p = Shapes[y] as GURU2.GIS.Polygon;

                            // A feature that is not a Polygon instance or has no point list is
                            // skipped, with its outline buffers left at their allocated zeros.
                            if (p == null || p.Points == null)
                                continue;

                            // The triangulator input is built from the raw, unscaled coordinates;
                            // only the results are converted to fixed point.
                            TriangleNet.Geometry.Polygon poly = new TriangleNet.Geometry.Polygon();

                            for (int z = 0; z < p.Points.Count; z++)
                            {
                                Polyline_packaged[y][z * 2] = (int)(p.Points[z].X * 11930464.711111112);
                                Polyline_packaged[y][z * 2 + 1] = (int)(p.Points[z].Y * 23860929.422222223);

                                // Vertices go into the triangulator in the same order as p.Points,
                                // so poly.Points[c] below refers to the same vertex as index c in
                                // the outline buffers.
                                poly.Add(new Vertex(p.Points[z].X,p.Points[z].Y));
                            }


                            int PolyPrebufferIndex = 0;

                            for (int b = 0; b < p.NumParts; b++)
                            {
                                int pstart = p.PartIndices[b];
                                int pend = (b == p.NumParts - 1) ? p.NumPoints : p.PartIndices[b + 1];

                                for (int c = pstart; c < pend - 1; c++)
                                {
                                    PolylineIndices_packaged[y][PolyPrebufferIndex++] = c;
                                    PolylineIndices_packaged[y][PolyPrebufferIndex++] = c + 1;

                                    // Each ring edge becomes a constraint segment, so triangles
                                    // follow the outline and holes. Shapefile rings repeat their
                                    // first vertex at the end, which makes the last edge of each
                                    // part close the ring.
                                    poly.Segments.Add(new Segment(poly.Points[c], poly.Points[c + 1]));
                                }
                            }



                            PolyPrebufferIndex = 0;



                            QualityOptions quality = new QualityOptions();
                            quality.MinimumAngle = 25;
                            quality.MaximumArea = 0.01;

                            // The mesh may report a different number of vertices than the input,
                            // so the output buffers below are sized from mesh.Vertices and
                            // mesh.Triangles, not from the source polygon.
                            TriangleNet.Mesh mesh = (TriangleNet.Mesh)TriangleNet.Geometry.ExtensionMethods.Triangulate(poly);

                            PolygonTriVertices_packaged[y] = new int[mesh.Vertices.Count * 2];

                            Vertex[] meshvert = mesh.Vertices.ToArray();


                            for (int vtx = 0; vtx < mesh.Vertices.Count; vtx++)
                            {
                                // If the truncated X comes out with the opposite sign from the
                                // coordinate, it is replaced by the int extreme of the correct
                                // sign: a positive coordinate gives int.MaxValue and a negative
                                // one int.MinValue.
                                int xConst = (int)(meshvert[vtx].X * 11930464.711111112);
                                if (xConst < 0 && meshvert[vtx].X > 0) xConst = int.MaxValue;
                                if (xConst > 0 && meshvert[vtx].X < 0) xConst = int.MinValue;

                                PolygonTriVertices_packaged[y][vtx * 2] = xConst;
                                PolygonTriVertices_packaged[y][vtx * 2 + 1] = (int)(meshvert[vtx].Y * 23860929.422222223);
                            }

                            // Three ints per triangle, holding the vertex IDs reported by the mesh
                            // for its three corners.
                            PolygonTriIndices_packaged[y] = new int[mesh.Triangles.Count * 3];

                            TriangleNet.Topology.Triangle[] meshtri = mesh.Triangles.ToArray();

                            for (int i = 0; i < mesh.Triangles.Count; i++)
                            {
                                PolygonTriIndices_packaged[y][i * 3] = meshtri[i].GetVertex(0).ID;
                                PolygonTriIndices_packaged[y][i * 3 + 1] = meshtri[i].GetVertex(1).ID;
                                PolygonTriIndices_packaged[y][i * 3 + 2] = meshtri[i].GetVertex(2).ID;
                            }
                            mesh = null;
                        }
                        break;

                    case ShapeIdentifier.NullShape:
                    case ShapeIdentifier.MultiPatch:
                        throw new NotSupportedException();
                }

                // Store vertex indices of features contained within package

                if (Spoint_packaged != null)
                {
                    // For points, .crx holds one record number per kept shape in Shapes order, and
                    // .cvx the matching X,Y fixed-point pairs. BinaryWriter writes each int as
                    // four little-endian bytes.
                    ZipArchiveEntry packed_crx = pkgZip.CreateEntry(ShapefileName + ".crx");
                    Stream pStream_crx = packed_crx.Open();
                    BinaryWriter pWriter_crx = new BinaryWriter(pStream_crx);

                    for (int a = 0; a < Shapes.Length; a++)
                    {
                        pWriter_crx.Write(Shapes[a].GetRecordNumber());
                    }

                    pWriter_crx.Close();

                    ZipArchiveEntry packed_cvx = pkgZip.CreateEntry(ShapefileName + ".cvx");
                    Stream pStream_cvx = packed_cvx.Open();
                    BinaryWriter pWriter_cvx = new BinaryWriter(pStream_cvx);

                    for (int a = 0; a < Spoint_packaged.Length; a++)
                    {
                        for (int b = 0; b < Spoint_packaged[a].Length; b++)
                            pWriter_cvx.Write(Spoint_packaged[a][b]);
                    }

                    pWriter_cvx.Close();
                }

                if (Polyline_packaged != null)
                {
                    // One (record number, vertex count, segment count) triple per shape.
                    // btnCreateLabels_Click reads these triples and uses the two counts to step
                    // through .lvx and .ldx, so all three entries must keep the same feature
                    // order.
                    ZipArchiveEntry packed_lrx = pkgZip.CreateEntry(ShapefileName + ".lrx");
                    Stream pStream_lrx = packed_lrx.Open();
                    BinaryWriter pWriter_lrx = new BinaryWriter(pStream_lrx);

                    for (int a = 0; a < Shapes.Length; a++)
                    {
                        pWriter_lrx.Write(Shapes[a].GetRecordNumber());
                        pWriter_lrx.Write(Shapes[a].GetVertexCount());
                        pWriter_lrx.Write(PolylineIndices_packaged[a].Length / 2);
                    }

                    pWriter_lrx.Close();

                    // All features' fixed-point vertex pairs concatenated with no separators; the
                    // vertex counts in .lrx mark where each feature's block ends.
                    ZipArchiveEntry packed_lvx = pkgZip.CreateEntry(ShapefileName + ".lvx");
                    Stream pStream_lvx = packed_lvx.Open();
                    BinaryWriter pWriter_lvx = new BinaryWriter(pStream_lvx);

                    for (int a = 0; a < Polyline_packaged.Length; a++)
                    {
                        for (int b = 0; b < Polyline_packaged[a].Length; b++)
                            pWriter_lvx.Write(Polyline_packaged[a][b]);
                    }

                    pWriter_lvx.Close();

                    // All features' local segment index pairs concatenated; each feature's indices
                    // restart at 0 and are offset by that feature's vertex block when read.
                    ZipArchiveEntry packed_ldx = pkgZip.CreateEntry(ShapefileName + ".ldx");
                    Stream pStream_ldx = packed_ldx.Open();
                    BinaryWriter pWriter_ldx = new BinaryWriter(pStream_ldx);

                    for (int a = 0; a < PolylineIndices_packaged.Length; a++)
                    {
                        for (int b = 0; b < PolylineIndices_packaged[a].Length; b++)
                            pWriter_ldx.Write(PolylineIndices_packaged[a][b]);
                    }

                    pWriter_ldx.Close();
                }

                if (PolygonTriVertices_packaged != null)
                {
                    // One (record number, mesh vertex count, triangle count) triple per shape,
                    // which delimits the concatenated blocks in .pvx and .pdx.
                    ZipArchiveEntry packed_prx = pkgZip.CreateEntry(ShapefileName + ".prx");
                    Stream pStream_prx = packed_prx.Open();
                    BinaryWriter pWriter_prx = new BinaryWriter(pStream_prx);

                    for (int a = 0; a < Shapes.Length; a++)
                    {
                        pWriter_prx.Write(Shapes[a].GetRecordNumber());
                        pWriter_prx.Write(PolygonTriVertices_packaged[a].Length / 2);
                        pWriter_prx.Write(PolygonTriIndices_packaged[a].Length / 3);
                    }

                    pWriter_prx.Close();

                    ZipArchiveEntry packed_pvx = pkgZip.CreateEntry(ShapefileName + ".pvx");
                    Stream pStream_pvx = packed_pvx.Open();
                    BinaryWriter pWriter_pvx = new BinaryWriter(pStream_pvx);

                    for (int a = 0; a < PolygonTriVertices_packaged.Length; a++)
                    {
                        for (int b = 0; b < PolygonTriVertices_packaged[a].Length; b++)
                            pWriter_pvx.Write(PolygonTriVertices_packaged[a][b]);
                    }

                    pWriter_pvx.Close();

                    ZipArchiveEntry packed_pdx = pkgZip.CreateEntry(ShapefileName + ".pdx");
                    Stream pStream_pdx = packed_pdx.Open();
                    BinaryWriter pWriter_pdx = new BinaryWriter(pStream_pdx);

                    for (int a = 0; a < PolygonTriIndices_packaged.Length; a++)
                    {
                        for (int b = 0; b < PolygonTriIndices_packaged[a].Length; b++)
                            pWriter_pdx.Write(PolygonTriIndices_packaged[a][b]);
                    }

                    pWriter_pdx.Close();
                }

                // Written after the geometry so the metadata holds the final counts and field
                // statistics; DoCacheUpdate reads it back with ShapefileMetadata.FromStream.
                ZipArchiveEntry metadata = pkgZip.CreateEntry("metadata.txt");
                Stream MetadataStream = metadata.Open();

                md.ToStream(MetadataStream);
                MetadataStream.Close();


                // Create rtree
                ZipArchiveEntry packed_rtx = pkgZip.CreateEntry(ShapefileName + ".rtx", CompressionLevel.Optimal);
                // Each record holds four bound doubles from GetBounds followed by a sequential int
                // id. A feature that SplitDateline breaks into several pieces gets one record per
                // piece, so ids count pieces, not features.
                BinaryWriter pWriter_rtx = new BinaryWriter(packed_rtx.Open());

                int recnum = 0;
                // Pre-sized for up to two pieces per shape on average; the list grows if more are
                // produced.
                List<int> rectolookup = new List<int>(Shapes.Length * 2);

                foreach (Feature f in Shapes)
                {
                    // For example, if record 7 is split into two pieces, it produces two .rtx
                    // records with consecutive ids, and .rtm receives 7 twice.
                    Feature[] cpy = f.SplitDateline();

                    foreach (Feature h in cpy)
                    {
                        double[] fatts = h.GetBounds();
                        pWriter_rtx.Write(fatts[0]);
                        pWriter_rtx.Write(fatts[1]);
                        pWriter_rtx.Write(fatts[2]);
                        pWriter_rtx.Write(fatts[3]);
                        pWriter_rtx.Write(recnum++);

                        rectolookup.Add(h.GetRecordNumber());
                    }
                }

                pWriter_rtx.Close();

                // Create rtree lookup
                ZipArchiveEntry packed_rtm = pkgZip.CreateEntry(ShapefileName + ".rtm", CompressionLevel.Optimal);
                pWriter_rtx = new BinaryWriter(packed_rtm.Open());

                // Position i in .rtm holds the record number for .rtx id i, so the lookup must be
                // written in the same order as the records above.
                rectolookup.ForEach(x => pWriter_rtx.Write(x));

                pWriter_rtx.Close();


                // Create and append the MD5 md5 file to the zip archive
                pkgZip.Dispose();
                package = new FileStream(CachePath, FileMode.Open);
                // The archive is disposed first so that every entry is flushed to the file, then
                // reopened so the checksum is computed over the finished contents. DoCacheUpdate
                // discards packages whose ValidateMD5 check fails.
                pkgZip = new ZipArchive(package, ZipArchiveMode.Update);

                GURUPK.GenerateMD5(pkgZip);
            }
            catch (Exception ex)
            {
                // Logged to the program console with the stack trace; the caller only sees the
                // ERROR string.
                Program.Print(System.Drawing.Color.Red, "GPK", ex.Message
                    + "\r" + ex.StackTrace);
                    
                pkgZip.Dispose();
                return "ERROR";
            }

            pkgZip.Dispose();
            // The layer tree is refreshed here, but the new package joins
            // Geographer.ShapefilePackages only when ImportFinishedCallback starts the cache
            // rescan that reads it from disk.
            Geographer.UpdateGISLayers();
            this.Dispatcher.Invoke(new VoidDelegate(PopulateGISLayerInterface));


            r = CacheFilename;
            return r;
        }

        /// <summary>
        /// Progress and status helpers touch controls directly, so worker threads reach them only
        /// through Dispatcher.Invoke.
        /// </summary>
        private void ResetProgressBar()
        {
            this.progressBar.Value = 0;
        }

        private void SetProgressBarCapacity(int Capacity)
        {
            this.progressBar.Maximum = Capacity;
        }

        private void IncrementProgressBar()
        {
            this.progressBar.Value++;
        }

        private void UpdateStatusLabel(string status)
        {
            this.lblStatus.Content = status;
        }

        /// <summary>
        /// Green marks a running or successful import; red, set on failure, stays until the next
        /// import resets it.
        /// </summary>
        private void PBStatusOkay()
        {
            this.progressBar.Foreground = Brushes.Green;
        }

        private void PBStatusError()
        {
            this.progressBar.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Counterparts for the overlay bar that DoCacheUpdate advances once per package file.
        /// </summary>
        private void ResetCacheProgressBar()
        {
            this.UpdatingCacheProgressBar.Value = 0;
        }

        private void SetCacheProgressBarCapacity(int Capacity)
        {
            this.UpdatingCacheProgressBar.Maximum = Capacity;
        }

        private void IncrementCacheProgressBar()
        {
            this.UpdatingCacheProgressBar.Value++;
        }

        /// <summary>
        /// The import button is disabled during a cache rescan, so an import cannot start while the
        /// package list is being replaced.
        /// </summary>
        private void EnableImport()
        {
            this.btnImport.IsEnabled = true;
        }

        private void DisableImport()
        {
            this.btnImport.IsEnabled = false;
        }

        /// <summary>
        /// Covers the window while DoCacheUpdate runs; HideCacheUpdateOverlay removes it when the
        /// scan ends.
        /// </summary>
        private void ShowCacheUpdateOverlay()
        {
            this.UpdatingCacheLabel.Visibility = Visibility.Visible;
            this.UpdatingCacheProgressBar.Visibility = Visibility.Visible;
            this.UpdatingCacheRect.Visibility = Visibility.Visible;
        }

        private void HideCacheUpdateOverlay()
        {
            this.UpdatingCacheLabel.Visibility = Visibility.Hidden;
            this.UpdatingCacheProgressBar.Visibility = Visibility.Hidden;
            this.UpdatingCacheRect.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Closing is cancelled and the window hidden instead, so this instance and its selections
        /// survive to be shown again. Controls are re-enabled first so they are not still disabled
        /// when the window reopens.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.UnlockInterface();
            this.Hide();
        }

        /// <summary>
        /// Starts an import of PathToImport on a pool thread. It refuses a shapefile whose base
        /// name already matches a package name, because ShapefileCopy would otherwise recreate the
        /// same GPK.SHP.&lt;name&gt;.zip file.
        /// </summary>
        private void btnImport_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.PathToImport == "") return;

            string path = this.PathToImport;

            string DirectoryPath = path.Substring(0, path.LastIndexOf('\\') + 1);

            string path_full = path.Substring(path.LastIndexOf('\\') + 1);
            string path_short = path_full.Substring(0, path_full.LastIndexOf('.'));

            List<string> exist = Geographer.ShapefilePackages.Select(x => x.Name).ToList();

            // For example, importing D:\other\roads.shp while a package named roads exists shows
            // the message and imports nothing.
            if (exist.Contains(path_short))
            {
                MessageBox.Show("If you wish to replace an existing shapefile, please delete it before re-importing.");
                return;
            }

            // The button is re-enabled by ImportFinishedCallback, which the worker calls on every
            // exit path.
            this.btnImport.IsEnabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoShapefileImport), new object());
        }

        /// <summary>
        /// Pool-thread body of an import. The finally block ensures ImportFinishedCallback runs on
        /// the UI thread whether ShapefileCopy returns or throws, passing "ERROR" in the failure
        /// cases.
        /// </summary>
        private void DoShapefileImport(Object StateInfo)
        {
            /* The design intent for this import functionality is to simply
             * copy all of the files from the original shapefile package 
             * directly to the shapefile cache, retrieving the metadata 
             * as it goes.
             * 
             * Since this is a simple import, however, we need to ensure
             * that all of the matching filenames are copied over to the
             * cache. 
             * 
             * If we can't obtain these files due to an error, notify the
             * user and provide feedback about the import failure.
             * 
             * After completing the import successfully, we need to make
             * sure to update all information via the UI thread.
            */

            string r = "";

            try
            {
                r = ShapefileCopy(PathToImport);
            }
            catch (Exception ex)
            {
                Program.Print(System.Drawing.Color.Red, "SHP", ex.Message + "\n" + ex.StackTrace);
                r = "ERROR";
            }
            finally
            {
                Dispatcher.Invoke(new StringArgDelegate(ImportFinishedCallback), r);
            }
        }

        /// <summary>
        /// Runs on the UI thread after an import: it re-enables importing and clears the chosen
        /// path. On success it resets the bar and refills the lists; on failure it shows a message
        /// and turns the bar red. Both paths then start a cache rescan.
        /// </summary>
        private void ImportFinishedCallback(string result)
        {
            this.btnImport.IsEnabled = true;

            if (result != "ERROR")
            {
                // Success
                this.txtPath.Text = "";
                this.PathToImport = "";
                this.lblStatus.Content = "Finished.";
                this.ResetProgressBar();
                this.Populate();
            }
            else
            {
                // Failure
                this.txtPath.Text = "";
                this.PathToImport = "";
                this.lblStatus.Content = "An error occurred during import.";
                this.PBStatusError();
            }

            // The rescan is what loads the new package file into Geographer.ShapefilePackages.
            this.BeginCacheUpdate();
        }

        #endregion
        #region Cache Functionality
        /// <summary>
        /// Runs DoCacheUpdate on a managed background thread so the window stays responsive during
        /// the scan.
        /// </summary>
        private void BeginCacheUpdate()
        {
            ThreadManager.LaunchThread(DoCacheUpdate, ref CacheThreadKill, "Shapefile Import", ThreadPriority.Normal);
        }

        /// <summary>
        /// Replaces Geographer.ShapefilePackages with the packages that currently pass validation
        /// on disk. Each GPK.SHP file is read into memory, its checksum is checked, and its
        /// metadata is parsed. A package whose name is already loaded keeps its existing in-memory
        /// metadata object, so feature layers and flags held there carry over; packages no longer
        /// on disk drop out. Runs on the UI thread from the constructor and on a worker thread
        /// afterwards, so all control access goes through the dispatcher.
        /// </summary>
        public void DoCacheUpdate()
        {
            this.Dispatcher.Invoke(new VoidDelegate(DisableImport));

            /*
             * There is no metadata rebuilding here, we are only
             * caching discovered shapefiles/packages.
             * Their metadata is read to memory and stored there.
            */

            // Set up a progress bar capacity
            string CacheDirectory = ApplicationData.Folders["GIS"];

            // Matches on the file name alone, so GPK.SHP.roads.zip qualifies while a file that
            // merely sits in the folder does not.
            string[] ShapefilePackagesOnDisk = Directory.GetFiles(CacheDirectory).Where(x => x.Substring(x.LastIndexOf('\\') + 1).StartsWith("GPK.SHP")).ToArray();
            this.Dispatcher.Invoke(new IntArgDelegate(SetCacheProgressBarCapacity), ShapefilePackagesOnDisk.Length);
            this.Dispatcher.Invoke(new VoidDelegate(ShowCacheUpdateOverlay));

            List<ShapefileMetadata> Validated_Shapefiles = new List<ShapefileMetadata>();


            // Snapshot of the current names; its indices line up with Geographer.ShapefilePackages
            // because the list is not replaced until after the loop.
            List<string> PreExisting = Geographer.ShapefilePackages.Select(x => x.Name).ToList();

            foreach (string package in ShapefilePackagesOnDisk)
            {
                try
                {
                    // The whole file is copied into memory and the file handle closed before the
                    // archive is parsed, so the package file is not held open during validation
                    // and metadata reading.
                    FileStream FileIn = new FileStream(package, FileMode.Open);
                    MemoryStream MSPackage = new MemoryStream((int)FileIn.Length);
                    FileIn.CopyTo(MSPackage);
                    MSPackage.Position = 0;
                    FileIn.Close();

                    ZipArchive PackageZip = new ZipArchive(MSPackage, ZipArchiveMode.Read);

                    bool valid = GURUPK.ValidateMD5(PackageZip);

                    // A failed checksum is logged as damaged and the package is left out of the
                    // new list.
                    if (!valid)
                    {
                        Program.Print(System.Drawing.Color.Orange, "GPK", "Error: " + package.Substring(package.LastIndexOf('\\') + 1) + " is damaged.");
                        continue;
                    }

                    if (SplashOutput) Program.winMain.splash.UpdateText("Reading: " + package.Substring(package.LastIndexOf('\\') + 1));

                    ZipArchiveEntry ZipMetadata = PackageZip.GetEntry("metadata.txt");
                    Stream MetadataFile = ZipMetadata.Open();

                    // The package path is passed in so the metadata knows which file to reopen
                    // later, for example in CacheDBF and DoLayerCreation.
                    ShapefileMetadata md = ShapefileMetadata.FromStream(package, MetadataFile);

                    // check if already exist
                    int idx = PreExisting.IndexOf(md.Name);

                    // A new name gets the freshly read metadata; a known name reuses the existing
                    // object at the same index instead of the copy just parsed.
                    if (idx == -1) {
                        Validated_Shapefiles.Add(md);
                    }
                    else
                    {
                        Validated_Shapefiles.Add(Geographer.ShapefilePackages[idx]);
                    }

                    PackageZip.Dispose();
                    
                }
                catch { }
                this.Dispatcher.Invoke(new VoidDelegate(IncrementCacheProgressBar));
            }


            Geographer.ShapefilePackages = Validated_Shapefiles;
            Geographer.UpdateGISLayers();
            Geographer.RefreshGeometry(false);

            // Resets the attribute tools' package index to the first package after the list has
            // been replaced.
            this.SelectedShapefilePK = 0;

            // The overlay is hidden first, then the package lists and GIS tree are rebuilt, and
            // importing is re-enabled last.
            this.Dispatcher.Invoke(new VoidDelegate(HideCacheUpdateOverlay));
            this.Dispatcher.Invoke(new VoidDelegate(CacheUpdateFinishedCallback));
            this.Dispatcher.Invoke(new VoidDelegate(PopulateGISLayerInterface));

            this.Dispatcher.Invoke(new VoidDelegate(EnableImport));
        }

        /// <summary>
        /// Refills the package list and combo box after a rescan.
        /// </summary>
        private void CacheUpdateFinishedCallback()
        {
            this.Populate();
        }

        #endregion
        #endregion
        #endregion
        #region Client/Viewport Interface

        /// <summary>
        /// Hold each checkbox and list item that Populate creates for the package list.
        /// </summary>
        private List<CheckBox> SHPCheckboxes = new List<CheckBox>();
        private List<ListViewItem> SHPListViewItems = new List<ListViewItem>();
        /// <summary>
        /// Index of the package chosen in lbShapefiles, used directly as an index into
        /// Geographer.ShapefilePackages because Populate adds both in the same order; -1 means
        /// none.
        /// </summary>
        private int SelectedItem = -1;

        /// <summary>
        /// Loaded lazily by CacheDBF for SelectedShapefilePK, and set back to null when
        /// cbShapefiles changes so the next selection operation reloads them from the newly chosen
        /// package.
        /// </summary>
        private GURU2.GIS.Shapefile CurrentShapefile = null;
        private DBFTable CurrentTable = null;
        /// <summary>
        /// Current record selection. Null means there is no selection (labels show n/a), which
        /// differs from an empty array (Records: 0).
        /// </summary>
        private DBFRow[] SelectedRows = null;
        /// <summary>
        /// Sum of vertex counts of the selected records' features, recomputed by
        /// GetSelectedVertices after each selection change.
        /// </summary>
        private int SelectedVertices = 0;

        /// <summary>
        /// Marks the click as unhandled so it keeps routing to the enclosing list item.
        /// </summary>
        private void Listbox_CheckBox_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = false;
        }

        /// <summary>
        /// The checkboxes are not hit-testable, so a double-click on the list item is how a package
        /// is toggled; the toggle raises Checked or Unchecked, which
        /// cbShapefilePackage_CheckChanged turns into a saved LoadGeometry change.
        /// </summary>
        private void Shapefile_ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // If double left-click, toggle enable status
            CheckBox dindex = ((ListBoxItem)sender).Content as CheckBox;
            dindex.IsChecked = !dindex.IsChecked;
        }

        /// <summary>
        /// Rebuilds the package list and the package combo box in Geographer.ShapefilePackages
        /// order, so list positions equal package indices. It then selects the first entry, which
        /// raises both SelectionChanged handlers.
        /// </summary>
        private void Populate()
        {
            lbShapefiles.Items.Clear();
            cbShapefiles.Items.Clear();

            foreach (ShapefileMetadata meta in Geographer.ShapefilePackages)
            {
                CheckBox ckb = new CheckBox();
                ckb.Content = meta.Name;
                ckb.IsHitTestVisible = false;
                ckb.Tag = meta;
                // The initial check state is set before the handlers are attached, so filling the
                // list does not mark packages as changed or trigger a save.
                ckb.IsChecked = meta.LoadGeometry;

                ckb.Checked += new RoutedEventHandler(cbShapefilePackage_CheckChanged);
                ckb.Unchecked += new RoutedEventHandler(cbShapefilePackage_CheckChanged);

                SHPCheckboxes.Add(ckb);

                ListViewItem lvi = new ListViewItem();
                lvi.Content = ckb;
                lvi.MouseDoubleClick += new MouseButtonEventHandler(Shapefile_ListBoxItem_MouseDoubleClick);

                SHPListViewItems.Add(lvi);

                lbShapefiles.Items.Add(lvi);
                cbShapefiles.Items.Add(meta.Name);
            }

            if (lbShapefiles.Items.Count > 0)
            {
                lbShapefiles.SelectedIndex = 0;
                cbShapefiles.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Stores the new load flag on the package's metadata, marks it for writing, restarts the
        /// save countdown, and refreshes drawn geometry at once rather than waiting for the save.
        /// </summary>
        private void cbShapefilePackage_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox ckb = sender as CheckBox;
            ShapefileMetadata meta = ckb.Tag as ShapefileMetadata;
            meta.LoadGeometry = ckb.IsChecked.Value;
            meta.UncommittedChanges = true;

            TriggerSave();

            Geographer.RefreshGeometry(false);
        }

        #endregion

        #region Viewport Interface

        #region Attribute Browser & Conditional Selection 

        /// <summary>
        /// Called on the UI thread, so the Invoke simply runs UpdateShapefileMetadata inline.
        /// </summary>
        private void lbShapefiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedItem = lbShapefiles.SelectedIndex;
            this.Dispatcher.Invoke(new VoidDelegate(this.UpdateShapefileMetadata));
        }

        /// <summary>
        /// Fills the attribute browser for SelectedItem: name, record count, part count, .shp byte
        /// size, and one row per DBF field from the three parallel field lists. An out-of-range
        /// index blanks everything.
        /// </summary>
        private void UpdateShapefileMetadata()
        {
            if (SelectedItem >= lbShapefiles.Items.Count || SelectedItem < 0)
            {
                lblSHPName.Content = "";
                lblSHPRecords.Content = "";
                lblSHPParts.Content = "";
                lblSHPSize.Content = "";

                lvSHPAttributes.Items.Clear();
                return;
            }

            ShapefileMetadata meta = Geographer.ShapefilePackages[SelectedItem];

            lblSHPName.Content = meta.Name;
            lblSHPRecords.Content = meta.Records.ToString();
            lblSHPParts.Content = meta.Parts.ToString();
            lblSHPSize.Content = meta.Size.ToString();

            lvSHPAttributes.Items.Clear();
            for (int a = 0; a < meta.FieldNames.Count; a++)
            {
                lvSHPAttributes.Items.Add(new ShapefileAttributeRow()
                {
                    Field = meta.FieldNames[a],
                    Type = meta.FieldTypes[a],
                    Unique = meta.FieldUniqueValueCount[a]
                });
            }
        }
        #endregion

        #region Geometry Selection

        /// <summary>
        /// Needs a package chosen in cbShapefiles, because SelectAll loads that package's table.
        /// </summary>
        private void All_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbShapefiles.SelectedIndex == -1) return;

            LockInterface();
            BeginSelectAll();
        }

        private Wrapper<bool> SelectAllThreadKill = new Wrapper<bool>();

        private void BeginSelectAll()
        {
            ThreadManager.LaunchThread(SelectAll, ref SelectAllThreadKill, "DBF Select All", ThreadPriority.Normal);
        }

        /// <summary>
        /// Worker body that selects every DBF record of the current package. It loads the table and
        /// shapes if needed and counts their vertices; on any exception it logs the error and
        /// clears the selection. It always unlocks the interface and refreshes the labels on the UI
        /// thread. Invert also calls it directly on its own worker thread.
        /// </summary>
        private void SelectAll()
        {
            try
            {
                CacheDBF();

                // Every record is taken, including ones marked deleted; DoLayerCreation filters
                // those out later.
                SelectedRows = CurrentTable.Records.ToArray();
                GetSelectedVertices();
            }
            catch (Exception e)
            {
                Program.Print(System.Drawing.Color.Red, "shp", e.Message);
                Program.Print(System.Drawing.Color.Red, "shp", e.StackTrace);
                SelectedRows = null;
            }

            this.Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
            this.Dispatcher.Invoke(new VoidDelegate(UpdateRecordLabels));
        }

        /// <summary>
        /// Clearing needs no table access, so it runs directly on the UI thread without locking the
        /// interface.
        /// </summary>
        private void None_Click(object sender, RoutedEventArgs e)
        {
            SelectedRows = null;
            GetSelectedVertices();
            
            UpdateRecordLabels();
        }

        #endregion
        #region Conditional Selection

        /// <summary>
        /// Switches the attribute tools to another package. It rebuilds the feature-layer list and
        /// its settings panel, drops the cached table and shapes so CacheDBF reloads them, clears
        /// the selection, and refills the field list. Selecting the first field then raises
        /// cbWhereFieldName_SelectionChanged, which fills the operator list.
        /// </summary>
        private void cbShapefiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedShapefilePK = cbShapefiles.SelectedIndex;

            this.PopulateLayers();
            this.SetupFeatureLayerConfigurationGUI();

            CurrentShapefile = null;
            CurrentTable = null;
            SelectedRows = null;

            this.UpdateRecordLabels();


            cbWhereFieldName.Items.Clear();

            if (SelectedShapefilePK != -1)
            {
                foreach (string s in Geographer.ShapefilePackages[SelectedShapefilePK].FieldNames)
                    cbWhereFieldName.Items.Add(s);
            }

            if (cbWhereFieldName.Items.Count > 0)
                cbWhereFieldName.SelectedIndex = 0;
        }

        /// <summary>
        /// Sums vertex counts of the features at each selected row's ID, treating row.ID as a
        /// zero-based index into CurrentShapefile.Features. For example, rows with IDs 0 and 4,
        /// whose features have 12 and 30 vertices, give 42. The rows come from CurrentTable, so
        /// CacheDBF must already have loaded the matching shapes.
        /// </summary>
        private void GetSelectedVertices()
        {
            if (SelectedRows == null)
            {
                SelectedVertices = 0;
                return;
            }

            int Vertices = 0;

            foreach (Data.Metadata.DBFRow row in SelectedRows)
            {
                Vertices += CurrentShapefile.Features[row.ID].GetVertexCount();
            }

            this.SelectedVertices = Vertices;
        }

        private void UpdateRecordLabels()
        {
            if (SelectedRows != null)
            {
                lblSelectedRecords.Content = "Records: " + SelectedRows.Length;
                lblSelectedVertices.Content = "Vertices: " + SelectedVertices;
            }
            else
            {
                lblSelectedRecords.Content = "Records: n/a";
                lblSelectedVertices.Content = "Vertices: n/a";
            }
        }

        /// <summary>
        /// Package index used by the attribute, selection and feature-layer panels, set from
        /// cbShapefiles; this is separate from SelectedItem, which follows the package list box.
        /// </summary>
        private int SelectedShapefilePK = -1;
        /// <summary>
        /// Index of the chosen field, used both in the metadata field lists and as the column index
        /// into DBFRow.Values.
        /// </summary>
        private int SelectedField = -1;
        private LogicalComparison SelectedComparison = LogicalComparison.None;
        private SelectionOperation SelectedOperation = SelectionOperation.New;

        /// <summary>
        /// Kill flags for the preview, conditional-select and invert worker threads.
        /// </summary>
        private Wrapper<bool> PreviewKill = new Wrapper<bool>();
        private Wrapper<bool> ConditionalSelectKill = new Wrapper<bool>();
        private Wrapper<bool> InvertThreadKill = new Wrapper<bool>();

        /// <summary>
        /// Rebuilds the operator list for the chosen field's type: numeric ('F' or 'N') fields get
        /// all six comparisons and character fields get equality and inequality. Any other type
        /// leaves the list empty, so SelectedComparison falls back to None. Items.Count is only
        /// non-zero after cbShapefiles_SelectionChanged has filled the list for a valid package.
        /// </summary>
        private void cbWhereFieldName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedField = cbWhereFieldName.SelectedIndex;

            if (cbWhereFieldName.Items.Count > 0)
            {
                this.cbLogicalComparison.Items.Clear();

                switch (Geographer.ShapefilePackages[SelectedShapefilePK].FieldTypes[cbWhereFieldName.SelectedIndex])
                {
                    case 'F':
                    case 'N': 
                        cbLogicalComparison.Items.Add("==");
                        cbLogicalComparison.Items.Add("!=");
                        cbLogicalComparison.Items.Add("<");
                        cbLogicalComparison.Items.Add("<=");
                        cbLogicalComparison.Items.Add(">");
                        cbLogicalComparison.Items.Add(">=");

                        cbLogicalComparison.SelectedIndex = 0;
                    break;

                    case 'C':
                        cbLogicalComparison.Items.Add("==");
                        cbLogicalComparison.Items.Add("!=");
                        cbLogicalComparison.SelectedIndex = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// Copy of the comparison text box kept in a field so ConditionalSelect can read it on its
        /// worker thread without touching the control.
        /// </summary>
        private string LogicalComparisonInput = "";
        /// <summary>
        /// Maps the operator text in the combo box to LogicalComparison. It reads only sender,
        /// which lets btnOkDoIt_Click call it with null event arguments; an empty selection leaves
        /// None.
        /// </summary>
        private void cbLogicalComparison_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedComparison = LogicalComparison.None;
            if (((ComboBox)sender).SelectedIndex == -1) return;

            switch (((ComboBox)sender).SelectedItem.ToString())
            {
                case "==":
                    SelectedComparison = LogicalComparison.Equal;
                break;
                case "!=":
                    SelectedComparison = LogicalComparison.NotEqual;
                break;
                case ">":
                    SelectedComparison = LogicalComparison.GreaterThan;
                break;
                case ">=":
                    SelectedComparison = LogicalComparison.GreaterThanEqual;
                break;
                case "<":
                    SelectedComparison = LogicalComparison.LessThan;
                break;
                case "<=":
                    SelectedComparison = LogicalComparison.LessThanEqual;
                break;
            }
        }

        /// <summary>
        /// The interface is locked before the worker starts; DoPreviewValues unlocks it on both of
        /// its exit paths.
        /// </summary>
        private void btnPreviewValues_Click(object sender, RoutedEventArgs e)
        {
            LockInterface();
            ThreadManager.LaunchThread(DoPreviewValues, ref PreviewKill, "DBF Value Preview", ThreadPriority.Normal);
        }

        /// <summary>
        /// Worker body that collects up to 100 distinct values of the chosen field, in first-seen
        /// order, and hands them with the field name to the preview window. The Invoke that shows
        /// the dialog blocks this worker until the user closes it.
        /// </summary>
        void DoPreviewValues()
        {
            if (SelectedField == -1)
            {
                this.Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
                return;
            }

            CacheDBF();

            char fieldtype = Geographer.ShapefilePackages[SelectedShapefilePK].FieldTypes[this.SelectedField];

            int count = 100;
            List<string> strings;
            if (fieldtype == 'N' || fieldtype == 'F')
            {
                // Numeric values are unboxed as float before Distinct, so two values that round to
                // the same float count as one.
                List<float> floats = this.CurrentTable.Records.Select(x => (float)x.Values[this.SelectedField]).Distinct().ToList();
                strings = floats.Select(x => x.ToString()).ToList();

                // Removes the element at index 100 until 100 remain; for example, 250 distinct
                // values take 150 removals.
                while (strings.Count > count)
                    strings.RemoveAt(count);
            }
            else
            {
                List<string> strings_raw = this.CurrentTable.Records.Select(x => x.Values[this.SelectedField].ToString()).Distinct().ToList();
                strings = strings_raw.Select(x => x.ToString()).ToList();

                while (strings.Count > count)
                    strings.RemoveAt(count);
            }

            this.Dispatcher.Invoke(new PreviewValuesWindow.PVWUpdateDelegate(pvw.Update), Geographer.ShapefilePackages[SelectedShapefilePK].FieldNames[this.SelectedField], strings);
            this.Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
            this.Dispatcher.Invoke(new Func<bool?>(pvw.ShowDialog));
        }

        /// <summary>
        /// Loads the DBF table and parsed shapes of the current package the first time they are
        /// needed, using the first .dbf and first .shp entries in its archive. If a save countdown
        /// is pending, DBFPause halts it so DelayedSave does not write while the package is being
        /// read. The package's own lock serialises this read with other code that takes the same
        /// lock.
        /// </summary>
        private void CacheDBF()
        {
            if (CurrentTable == null || CurrentShapefile == null)
            {
                if (SaveTimeout > 0)
                    DBFPause = true;

                ShapefileMetadata sm = Geographer.ShapefilePackages[SelectedShapefilePK];
                lock (sm.PackageLock)
                {
                    FileStream fs = new FileStream(sm.Path, FileMode.Open);
                    ZipArchive zip = new ZipArchive(fs);

                    ZipArchiveEntry dbf = zip.GetEntry(zip.Entries.Select(x => x.Name).Where(x => x.EndsWith(".dbf")).ToArray()[0]);
                    CurrentTable = new DBFTable(dbf.Open());

                    ZipArchiveEntry shpEntry = zip.GetEntry(zip.Entries.Select(x => x.Name).Where(x => x.EndsWith(".shp")).ToArray()[0]);
                    CurrentShapefile = new GURU2.GIS.Shapefile(shpEntry.Open());

                    zip.Dispose();
                }

                // Cleared on every load, so the countdown resumes whether or not it had been
                // paused.
                DBFPause = false;
            }
        }
        
        #endregion

        /// <summary>
        /// Requires a package and a field. If no operator has been resolved yet, it re-reads the
        /// combo box through its handler before starting the worker.
        /// </summary>
        private void btnOkDoIt_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedShapefilePK == -1) return;
            if (SelectedField == -1) return;

            if (SelectedComparison == LogicalComparison.None)
                cbLogicalComparison_SelectionChanged(cbLogicalComparison, null);

            LockInterface();
            ThreadManager.LaunchThread(ConditionalSelect, ref ConditionalSelectKill, "DBF Conditional Select", ThreadPriority.Normal);
        }

        /// <summary>
        /// Worker body of conditional selection. It loads the table, matches every record against
        /// the typed value with the chosen operator, and combines the matches with the current
        /// selection according to SelectedOperation. Any exception, including input text that will
        /// not parse, clears the selection. It then recounts vertices, updates the labels and
        /// unlocks the interface.
        /// </summary>
        private void ConditionalSelect()
        {
            CacheDBF();

            try
            {

                char fieldtype = Geographer.ShapefilePackages[SelectedShapefilePK].FieldTypes[this.SelectedField];
                Data.Metadata.DBFRow[] NewSelection = null;

                if (fieldtype == 'F' || fieldtype == 'N')
                {
                    // Parsed with the invariant culture, so "2.5" is read as 2.5 while "2,5"
                    // throws and ends in a null selection.
                    double Value = Convert.ToDouble(LogicalComparisonInput, CultureInfo.InvariantCulture);

                    switch (SelectedComparison)
                    {
                        case LogicalComparison.Equal: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) == Value).ToArray(); break;
                        case LogicalComparison.NotEqual: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) != Value).ToArray(); break;
                        case LogicalComparison.GreaterThan: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) > Value).ToArray(); break;
                        case LogicalComparison.GreaterThanEqual: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) >= Value).ToArray(); break;
                        case LogicalComparison.LessThan: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) < Value).ToArray(); break;
                        case LogicalComparison.LessThanEqual: NewSelection = CurrentTable.Records.Where(x => Convert.ToDouble((float)x.Values[SelectedField], CultureInfo.InvariantCulture) <= Value).ToArray(); break;
                    }
                }
                else if (fieldtype == 'C')
                {
                    // Character fields compare the stored string with the typed text exactly,
                    // including case.
                    string Value = LogicalComparisonInput;
                    switch (SelectedComparison)
                    {
                        case LogicalComparison.Equal: NewSelection = CurrentTable.Records.Where(x => (string)x.Values[SelectedField] == Value).ToArray(); break;
                        case LogicalComparison.NotEqual: NewSelection = CurrentTable.Records.Where(x => (string)x.Values[SelectedField] != Value).ToArray(); break;
                    }
                }

                // New replaces the selection. Add starts from the new match when nothing is
                // selected and otherwise takes the union, which drops duplicates. Subtract removes
                // each newly matched row from a copy of the current selection and leaves a null
                // selection untouched.
                switch (SelectedOperation)
                {
                    case SelectionOperation.New: SelectedRows = NewSelection; break;

                    case SelectionOperation.Add:

                        if (SelectedRows == null) SelectedRows = NewSelection;
                        else SelectedRows = SelectedRows.Union(NewSelection).ToArray();

                        break;

                    case SelectionOperation.Subtract:
                        
                        if (SelectedRows == null) break;
                        List<Data.Metadata.DBFRow> sr = new List<Data.Metadata.DBFRow>(SelectedRows);
                        foreach (Data.Metadata.DBFRow r in NewSelection)
                            sr.Remove(r);

                        SelectedRows = sr.ToArray();

                        break;
                }
            }
            catch
            {
                SelectedRows = null;
            }

            // Runs after the try block, so the vertex count and labels also reflect a selection
            // cleared by the catch.
            GetSelectedVertices();

            this.Dispatcher.Invoke(new VoidDelegate(UpdateRecordLabels));
            this.Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
        }

        private void txtComparisonValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            LogicalComparisonInput = txtComparisonValue.Text;
        }

        private void cbSelectionOperation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo index is cast straight to the enum, relying on the combo items being in
            // New, Add, Subtract order.
            SelectedOperation = (SelectionOperation)cbSelectionOperation.SelectedIndex;
        }

        private void Invert_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbShapefiles.SelectedIndex == -1) return;

            LockInterface();
            BeginInvert();
        }

        private void BeginInvert()
        {
            ThreadManager.LaunchThread(Invert, ref InvertThreadKill, "DBF Invert", ThreadPriority.Normal);
        }

        /// <summary>
        /// Worker body that inverts the selection. With no selection or an empty one, it selects
        /// everything instead; that path returns early because SelectAll already unlocks and
        /// updates the labels. Otherwise it blanks the selected rows' positions in a copy of the
        /// record list and keeps the rest. For example, five records with IDs 1 and 3 selected
        /// become 0, 2 and 4. This relies on row.ID equalling the row's position in Records.
        /// </summary>
        private void Invert()
        {
            try
            {
                CacheDBF();

                if (SelectedRows == null || SelectedRows.Length == 0)
                {
                    SelectAll();
                    return;
                }

                List<Data.Metadata.DBFRow> Rows = CurrentTable.Records.ToList();

                for (int a = 0; a < SelectedRows.Length; a++)
                    Rows[SelectedRows[a].ID] = null;

                SelectedRows = Rows.Where(x => x != null).ToArray();

                GetSelectedVertices();
            }
            catch (Exception)
            {
                SelectedRows = null;
            }

            this.Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
            this.Dispatcher.Invoke(new VoidDelegate(UpdateRecordLabels));
        }

        #endregion
        #region Feature Layer Extraction

        /// <summary>
        /// Which color is being edited: 0 foreground, 1 background, 2 fill, matching the Tag of the
        /// swatch rectangles.
        /// </summary>
        int swatch = 0;
        /// <summary>
        /// True while slider or text-box color edits are only previewed and not yet stored in the
        /// feature layer; Apply stores them and Revert or a swatch switch throws them away.
        /// </summary>
        bool UncommittedChanges = false;
        Wrapper<bool> LayerCreateKill = new Wrapper<bool>(); 
        /// <summary>
        /// Requires a non-empty selection, because the new layer is built from the selected
        /// records.
        /// </summary>
        private void CreateLayer_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedRows == null || SelectedRows.Length == 0) return;

            LockInterface();
            ThreadManager.LaunchThread(DoLayerCreation, ref LayerCreateKill, "Feature Extraction", ThreadPriority.Normal);
        }

        /// <summary>
        /// Worker body that saves the selection as a feature layer inside the package. It writes a
        /// bounds file named after the layer, adds a FeatureLayerMetadata with default styling,
        /// rewrites metadata.txt, regenerates the checksum, and refreshes geometry and the lists.
        /// Each archive edit is committed by disposing the archive and reopening the file before
        /// the next step. The new layer is also saved through TriggerSave.
        /// </summary>
        private void DoLayerCreation()
        {
            GURU2.GIS.ShapefileMetadata sm = Geographer.ShapefilePackages[SelectedShapefilePK];
            GURU2.GIS.Shapefile shp = CurrentShapefile;

            // Records marked deleted ('*') and records whose feature is a null shape are skipped.
            // Rows index CurrentShapefile.Features by ID, which holds because the selection
            // operations load the shapes through CacheDBF before any selection exists.
            GURU2.Data.Metadata.DBFRow[] rows = SelectedRows.Where(x => x.DeletionMarker != '*').Where(x => shp.Features[x.ID].GetShapeType() != 0).ToArray();
            string LayerName = txtNewLayerName;
            // An empty name or one already used by a feature layer of this package ends the worker
            // without changes; the text box has already shown the clash in red.
            if (LayerName == "" || Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers.Select(x => x.Name).Contains(LayerName))
            {
                Dispatcher.Invoke(new VoidDelegate(UnlockInterface));
                return;
            }

            GURU2.GIS.Feature[] feat = rows.Select(x => shp.Features[x.ID]).ToArray();


            ZipArchive data = new ZipArchive(
                new FileStream(sm.Path, FileMode.Open), ZipArchiveMode.Update);
            // One record per feature: four bound doubles and the record number. Unlike the
            // import's .rtx, features are not split at the dateline here, so each record number
            // appears once.
            ZipArchiveEntry packed_rtx = data.CreateEntry(LayerName + ".rtx", CompressionLevel.Optimal);
            BinaryWriter pWriter_rtx = new BinaryWriter(packed_rtx.Open());

            foreach (Feature f in feat)
            {
                double[] fatts = f.GetBounds();
                pWriter_rtx.Write(fatts[0]);
                pWriter_rtx.Write(fatts[1]);
                pWriter_rtx.Write(fatts[2]);
                pWriter_rtx.Write(fatts[3]);
                pWriter_rtx.Write(f.GetRecordNumber());
            }
            
            pWriter_rtx.Close();
            
            // Create a new FLM and add it to shapefile package
            FeatureLayerMetadata flm = new FeatureLayerMetadata();
            flm.sm = sm;
            flm.Name = LayerName;
            // -1 is also the value the scale text boxes fall back to when their text does not
            // parse.
            flm.MinScale = -1.0;
            flm.MaxScale = -1.0;
            flm.ForeColor = Colors.White;
            flm.BgndColor = Colors.Black;
            flm.FillColor = Colors.Transparent;

            flm.EnableFG = true;
            flm.EnableBG = true;
            flm.EnableFill = false;

            flm.OverlayFG = false;
            flm.OverlayBG = false;
            flm.OverlayFill = false;
            
            flm.ThicknessFG = 1.0;
            flm.ThicknessBG = 2.0;

            sm.FeatureLayers.Add(flm);
            Geographer.UpdateGISLayers();
            // write metadata of parent shapefile package
            ZipArchiveEntry mdat = data.GetEntry("metadata.txt");
            // The old metadata entry is deleted and the deletion committed before a new one is
            // created, so the package ends with a single metadata.txt that DoCacheUpdate's
            // GetEntry will find.
            mdat.Delete();
            data.Dispose();

            data = new ZipArchive(
                new FileStream(sm.Path, FileMode.Open), ZipArchiveMode.Update);
            mdat = data.CreateEntry("metadata.txt");
            sm.ToStream(mdat.Open());

            // The old checksum is removed because the metadata and the new bounds entry have
            // changed; it is regenerated below over the committed archive.
            data.GetEntry("md5").Delete();
            data.Dispose();

            data = new ZipArchive(
                new FileStream(sm.Path, FileMode.Open), ZipArchiveMode.Update);

            GURUPK.GenerateMD5(data);


            data.Dispose();

            // Cleared so that the following geometry refresh finds no cached vertex data for this
            // package.
            sm.Vertices = null;

            Geographer.RefreshGeometry(false);

            // This runs on a worker thread, so the list rebuilds go through the dispatcher.
            Dispatcher.Invoke(new VoidDelegate(PopulateLayers));
            Dispatcher.Invoke(new VoidDelegate(PopulateGISLayerInterface));

            Dispatcher.Invoke(new VoidDelegate(UnlockInterface));

            sm.UncommittedChanges = true;
            TriggerSave();
        }

        /// <summary>
        /// Layer name typed by the user, with double quotes removed: My "Roads" becomes My Roads.
        /// </summary>
        private string txtNewLayerName = "";
        private void txtExtractedLayerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.txtNewLayerName = this.txtExtractedLayerName.Text.Replace("\"", "");
            if (SelectedShapefilePK < 0 || SelectedShapefilePK >= Geographer.ShapefilePackages.Count) return;

            // A name that already exists for the current package turns the box light red;
            // DoLayerCreation refuses such a name.
            if (Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers.Select(x => x.Name).Contains(this.txtNewLayerName))
            {
                txtExtractedLayerName.Background = Brushes.LightCoral;
            }
            else
            {
                txtExtractedLayerName.Background = Brushes.White;
            }
        }

        #endregion
        #region Visualization

        /// <summary>
        /// Index into the current package's FeatureLayers chosen in lbExtractedLayers; -1 means
        /// none, which blanks the styling panel.
        /// </summary>
        int SelectedFeatureSet = -1;

        /// <summary>
        /// Lists the current package's feature layers and selects the first. That selection raises
        /// lbExtractedLayers_SelectionChanged, which loads the styling panel; clearing the list
        /// raises it with -1, which blanks the panel.
        /// </summary>
        private void PopulateLayers()
        {
            lbExtractedLayers.Items.Clear();
            if (SelectedShapefilePK == -1) return;

            foreach (string name in Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers.Select(x => x.Name))
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Content = name;
                lbExtractedLayers.Items.Add(lvi);
            }

            if (lbExtractedLayers.Items.Count > 0)
            {
                lbExtractedLayers.SelectedIndex = 0;
            }
        }
        
        private void lbExtractedLayers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedFeatureSet = lbExtractedLayers.SelectedIndex;
            this.SetupFeatureLayerConfigurationGUI();
        }

        /// <summary>
        /// Loads the selected feature layer into the styling panel. Change handlers are detached
        /// while the fields are filled from flm, so showing a layer does not write its values back
        /// or start a save, and are reattached afterwards. It then shows the sample shape that fits
        /// the package's geometry type, selects the foreground swatch, and draws the samples from
        /// the stored settings.
        /// </summary>
        private void SetupFeatureLayerConfigurationGUI()
        {
            if (this.SelectedFeatureSet == -1)
            {
                ClearFeatureLayerConfig();
                return;
            }

            FeatureLayerMetadata flm = Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet];

            txtMinScale.TextChanged -= txtMinScale_TextChanged;
            // The "0" format rounds to a whole number, so 1234.6 shows as 1235 and the default -1
            // shows as -1.
            txtMinScale.Text = flm.MinScale.ToString("0");
            txtMinScale.TextChanged += txtMinScale_TextChanged;

            txtMaxScale.TextChanged -= txtMaxScale_TextChanged;
            txtMaxScale.Text = flm.MaxScale.ToString("0");
            txtMaxScale.TextChanged += txtMaxScale_TextChanged;

            ckbEnableFG.Checked -= ckbEnable_CheckChanged;
            ckbEnableBG.Checked -= ckbEnable_CheckChanged;
            ckbEnableFill.Checked -= ckbEnable_CheckChanged;

            ckbEnableFG.Unchecked -= ckbEnable_CheckChanged;
            ckbEnableBG.Unchecked -= ckbEnable_CheckChanged;
            ckbEnableFill.Unchecked -= ckbEnable_CheckChanged;

            txtThicknessFG.TextChanged -= txtThickness_TextChanged;
            txtThicknessBG.TextChanged -= txtThickness_TextChanged;

            ckbEnableFG.IsChecked = flm.EnableFG;
            ckbEnableBG.IsChecked = flm.EnableBG;
            ckbEnableFill.IsChecked = flm.EnableFill;

            ckbOverlayFG.IsChecked = flm.OverlayFG;
            ckbOverlayBG.IsChecked = flm.OverlayBG;
            ckbOverlayFill.IsChecked = flm.OverlayFill;

            txtThicknessFG.Text = flm.ThicknessFG.ToString();
            txtThicknessBG.Text = flm.ThicknessBG.ToString();

            txtLabelFormat.Text = flm.LabelFormat;

            lbFieldNames.Items.Clear();
            flm.sm.FieldNames.ForEach(x => lbFieldNames.Items.Add(x));

            ckbEnableFG.Checked += ckbEnable_CheckChanged;
            ckbEnableBG.Checked += ckbEnable_CheckChanged;
            ckbEnableFill.Checked += ckbEnable_CheckChanged;

            ckbEnableFG.Unchecked += ckbEnable_CheckChanged;
            ckbEnableBG.Unchecked += ckbEnable_CheckChanged;
            ckbEnableFill.Unchecked += ckbEnable_CheckChanged;

            txtThicknessFG.TextChanged += txtThickness_TextChanged;
            txtThicknessBG.TextChanged += txtThickness_TextChanged;

            swatchFG.Fill = new SolidColorBrush(flm.ForeColor);
            swatchBG.Fill = new SolidColorBrush(flm.BgndColor);
            swatchFill.Fill = new SolidColorBrush(flm.FillColor);

            if (SelectedShapefilePK != -1)
            {
                // Type holds the ShapeType name written at import, so these strings must match the
                // enum member names.
                switch (Geographer.ShapefilePackages[SelectedShapefilePK].Type)
                {
                    case "Point":
                    case "PointM":
                    case "PointZ":
                    case "MultiPoint":
                    case "MultiPointM":
                    case "MultiPointZ":

                        ellSamplePoint.Visibility = Visibility.Visible;
                        polylineSampleFG.Visibility = Visibility.Hidden;
                        polylineSampleBG.Visibility = Visibility.Hidden;
                        polygonSampleFG.Visibility = Visibility.Hidden;
                        polygonSampleBG.Visibility = Visibility.Hidden;
                        polygonSampleFill.Visibility = Visibility.Hidden;
                        break;

                    case "Polyline":
                    case "PolylineM":
                    case "PolylineZ":

                        ellSamplePoint.Visibility = Visibility.Hidden;
                        polylineSampleFG.Visibility = Visibility.Visible;
                        polylineSampleBG.Visibility = Visibility.Visible;
                        polygonSampleFG.Visibility = Visibility.Hidden;
                        polygonSampleBG.Visibility = Visibility.Hidden;
                        polygonSampleFill.Visibility = Visibility.Hidden;

                        break;

                    case "Polygon":
                    case "PolygonM":
                    case "PolygonZ":
                    case "MultiPatch":

                        ellSamplePoint.Visibility = Visibility.Hidden;
                        polylineSampleFG.Visibility = Visibility.Hidden;
                        polylineSampleBG.Visibility = Visibility.Hidden;
                        polygonSampleFG.Visibility = Visibility.Visible;
                        polygonSampleBG.Visibility = Visibility.Visible;
                        polygonSampleFill.Visibility = Visibility.Visible;

                        break;
                }
            }

            // Passing the foreground swatch as sender selects swatch 0 and loads its color; the
            // handler does not read the event arguments.
            this.swatch_PreviewMouseUp(swatchFG, null);
            this.MatchSamplesToFLM();
        }


        /// <summary>
        /// Blanks every styling control and hides the swatch markers and sample shapes when no
        /// feature layer is selected.
        /// </summary>
        private void ClearFeatureLayerConfig()
        {
            txtRenameFeatureLayer.Text = "";
            
            txtMinScale.Text = "";
            txtMaxScale.Text = "";

            ckbEnableFG.IsChecked = false;
            ckbEnableBG.IsChecked = false;
            ckbEnableFill.IsChecked = false;

            ckbOverlayFG.IsChecked = false;
            ckbOverlayBG.IsChecked = false;
            ckbOverlayFill.IsChecked = false;

            txtThicknessFG.Text = "";
            txtThicknessBG.Text = "";

            swatchFG.Fill = new SolidColorBrush(Colors.Transparent);
            swatchBG.Fill = new SolidColorBrush(Colors.Transparent);
            swatchFill.Fill = new SolidColorBrush(Colors.Transparent);
           
            polyFG.Visibility = Visibility.Hidden;
            polyBG.Visibility = Visibility.Hidden;
            polyFill.Visibility = Visibility.Hidden;

            this.sldR.Value = 0;
            this.sldG.Value = 0;
            this.sldB.Value = 0;
            this.sldA.Value = 0;

            ellSamplePoint.Visibility = Visibility.Hidden;
            polylineSampleFG.Visibility = Visibility.Hidden;
            polylineSampleBG.Visibility = Visibility.Hidden;
            polygonSampleFG.Visibility = Visibility.Hidden;
            polygonSampleBG.Visibility = Visibility.Hidden;
            polygonSampleFill.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Selects which color role the sliders edit. Switching to another swatch with pending
        /// edits discards them first. Without a package, a feature layer or a sender, it hides the
        /// markers and zeroes the sliders; the MatchColorGUItoFLM call in that branch returns at
        /// once when no feature layer is selected.
        /// </summary>
        private void swatch_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (SelectedShapefilePK == -1 || SelectedFeatureSet == -1 || sender == null)
            {
                polyFG.Visibility = Visibility.Hidden;
                polyBG.Visibility = Visibility.Hidden;
                polyFill.Visibility = Visibility.Hidden;

                this.sldR.Value = 0;
                this.sldG.Value = 0;
                this.sldB.Value = 0;
                this.sldA.Value = 0;

                this.MatchColorGUItoFLM(Colors.Transparent, true);
                return;
            }

            // The rectangle's Tag carries the swatch number, for example "1" for background.
            int MouseSwatch = Convert.ToInt32(((System.Windows.Shapes.Rectangle)sender).Tag);
            if (MouseSwatch != swatch && UncommittedChanges)
            {
                DiscardUncommittedChanges();
            }

            swatch = MouseSwatch;
            switch (swatch)
            {
                case 0:
                    polyFG.Visibility = Visibility.Visible;
                    polyBG.Visibility = Visibility.Hidden;
                    polyFill.Visibility = Visibility.Hidden;

                    this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor, true);
                break;
                case 1:
                    polyFG.Visibility = Visibility.Hidden;
                    polyBG.Visibility = Visibility.Visible;
                    polyFill.Visibility = Visibility.Hidden;

                    this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor, true);
                break;
                case 2:
                    polyFG.Visibility = Visibility.Hidden;
                    polyBG.Visibility = Visibility.Hidden;
                    polyFill.Visibility = Visibility.Visible;

                    this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor, true);
                break;
            }
        }

        /// <summary>
        /// Keeps the numeric text box in step with a dragged slider and previews the resulting
        /// color. The text box handler is detached during the write, so the two controls do not
        /// update each other back and forth. A component whose text is not a valid byte counts as 0
        /// in the preview.
        /// </summary>
        private void ColorSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = (Slider)sender;
            if (s.Tag == null) return;

            string color = s.Tag.ToString();
            TextBox toUpdate = null;
            switch (color)
            {
                case "R": toUpdate = txtR; break;
                case "G": toUpdate = txtG; break;
                case "B": toUpdate = txtB; break;
                case "A": toUpdate = txtA; break;
            }

            toUpdate.TextChanged -= txtColorComponent_TextChanged;
            // The slider value is truncated, so 127.8 shows as 127.
            toUpdate.Text = ((int)e.NewValue).ToString();
            toUpdate.TextChanged += txtColorComponent_TextChanged;

            CreateUncommittedChanges();

            byte A = 0; byte R = 0; byte G = 0; byte B = 0;
            try { A = Convert.ToByte(txtA.Text); }
            catch { }

            try { R = Convert.ToByte(txtR.Text); }
            catch { }

            try { G = Convert.ToByte(txtG.Text); }
            catch { }

            try { B = Convert.ToByte(txtB.Text); }
            catch { }

            this.MatchSamplesToChanges(Color.FromArgb(A, R, G, B));
        }

        /// <summary>
        /// Mirror of ColorSlider_ValueChanged for typed input. Text that is not an integer sets the
        /// slider to 0; text out of byte range, such as 300, also previews that component as 0,
        /// because Convert.ToByte fails.
        /// </summary>
        private void txtColorComponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Tag == null) return;

            string color = t.Tag.ToString();
            Slider toUpdate = null;
            switch (color)
            {
                case "R": toUpdate = sldR; break;
                case "G": toUpdate = sldG; break;
                case "B": toUpdate = sldB; break;
                case "A": toUpdate = sldA; break;
            }

            toUpdate.ValueChanged -= ColorSlider_ValueChanged;
            try { toUpdate.Value = Convert.ToInt32(t.Text); }
            catch { toUpdate.Value = 0; }
            toUpdate.ValueChanged += ColorSlider_ValueChanged;

            CreateUncommittedChanges();

            byte A = 0; byte R = 0; byte G = 0; byte B = 0;
            try { A = Convert.ToByte(txtA.Text); }
            catch { }

            try { R = Convert.ToByte(txtR.Text); }
            catch { }

            try { G = Convert.ToByte(txtG.Text); }
            catch { }

            try { B = Convert.ToByte(txtB.Text); }
            catch { }

            this.MatchSamplesToChanges(Color.FromArgb(A, R, G, B));
        }

        /// <summary>
        /// Loads color c into the text boxes and sliders. With SuppressEvents the change handlers
        /// are detached, so loading a stored color does not mark edits as pending. The sample
        /// shapes and swatches are redrawn from the layer's stored colors, not from c.
        /// </summary>
        private void MatchColorGUItoFLM(Color c, bool SuppressEvents = false)
        {
            if (SelectedFeatureSet == -1) return;

            if (SuppressEvents)
            {
                txtR.TextChanged -= txtColorComponent_TextChanged;
                txtG.TextChanged -= txtColorComponent_TextChanged;
                txtB.TextChanged -= txtColorComponent_TextChanged;
                txtA.TextChanged -= txtColorComponent_TextChanged;

                sldR.ValueChanged -= ColorSlider_ValueChanged;
                sldG.ValueChanged -= ColorSlider_ValueChanged;
                sldB.ValueChanged -= ColorSlider_ValueChanged;
                sldA.ValueChanged -= ColorSlider_ValueChanged;
            }

            txtR.Text = c.R.ToString();
            txtG.Text = c.G.ToString();
            txtB.Text = c.B.ToString();
            txtA.Text = c.A.ToString();

            sldR.Value = c.R;
            sldG.Value = c.G;
            sldB.Value = c.B;
            sldA.Value = c.A;

            SolidColorBrush fg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor);
            SolidColorBrush bg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor);
            SolidColorBrush fill = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor);

            ellSamplePoint.Fill = fg; ellSamplePoint.Stroke = bg;
            polylineSampleFG.Stroke = fg; polylineSampleBG.Stroke = bg;
            polygonSampleFG.Stroke = fg; polygonSampleBG.Stroke = bg; polygonSampleFill.Fill = fill;

            this.swatchFG.Fill = fg;
            this.swatchBG.Fill = bg;
            this.swatchFill.Fill = fill;

            if (SuppressEvents)
            {
                txtR.TextChanged += txtColorComponent_TextChanged;
                txtG.TextChanged += txtColorComponent_TextChanged;
                txtB.TextChanged += txtColorComponent_TextChanged;
                txtA.TextChanged += txtColorComponent_TextChanged;

                sldR.ValueChanged += ColorSlider_ValueChanged;
                sldG.ValueChanged += ColorSlider_ValueChanged;
                sldB.ValueChanged += ColorSlider_ValueChanged;
                sldA.ValueChanged += ColorSlider_ValueChanged;
            }
        }

        /// <summary>
        /// Previews a pending color: only the sample parts and swatch for the active role use c,
        /// and the other roles keep the layer's stored colors.
        /// </summary>
        private void MatchSamplesToChanges(Color c)
        {
            if (SelectedFeatureSet == -1) return;

            SolidColorBrush fg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor);
            SolidColorBrush bg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor);
            SolidColorBrush fill = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor);

            SolidColorBrush override_color = new SolidColorBrush(c);

            switch (swatch)
            {
                case 0:
                    ellSamplePoint.Fill = override_color; ellSamplePoint.Stroke = bg;
                    polylineSampleFG.Stroke = override_color; polylineSampleBG.Stroke = bg;
                    polygonSampleFG.Stroke = override_color; polygonSampleBG.Stroke = bg; polygonSampleFill.Fill = fill;

                    this.swatchFG.Fill = override_color;
                    this.swatchBG.Fill = bg;
                    this.swatchFill.Fill = fill;
                    break;
                case 1:
                    ellSamplePoint.Fill = fg; ellSamplePoint.Stroke = override_color;
                    polylineSampleFG.Stroke = fg; polylineSampleBG.Stroke = override_color;
                    polygonSampleFG.Stroke = fg; polygonSampleBG.Stroke = override_color; polygonSampleFill.Fill = fill;

                    this.swatchFG.Fill = fg;
                    this.swatchBG.Fill = override_color;
                    this.swatchFill.Fill = fill;
                    break;
                case 2:
                    ellSamplePoint.Fill = fg; ellSamplePoint.Stroke = bg;
                    polylineSampleFG.Stroke = fg; polylineSampleBG.Stroke = bg;
                    polygonSampleFG.Stroke = fg; polygonSampleBG.Stroke = bg; polygonSampleFill.Fill = override_color;

                    this.swatchFG.Fill = fg;
                    this.swatchBG.Fill = bg;
                    this.swatchFill.Fill = override_color;
                    break;
            }
        }

        /// <summary>
        /// Draws the sample shape from the stored layer settings for the package's geometry type.
        /// For points, with both FG and BG enabled the dot is filled with FG and outlined with BG
        /// at its current size; with only one enabled it is filled with that color and sized 3 plus
        /// that thickness, so a thickness of 1 gives 4 by 4; with neither it is hidden. Negative
        /// thicknesses are treated as 0. It requires a valid package and feature-layer index.
        /// </summary>
        private void MatchSamplesToFLM()
        {
            SolidColorBrush fg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor);
            SolidColorBrush bg = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor);
            SolidColorBrush fill = new SolidColorBrush(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor);

            FeatureLayerMetadata flm = Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet];

            switch (Geographer.ShapefilePackages[SelectedShapefilePK].Type)
            {

                case "Point":
                case "PointM":
                case "PointZ":
                case "MultiPoint":
                case "MultiPointM":
                case "MultiPointZ":

                    ellSamplePoint.Fill = fg; ellSamplePoint.Stroke = bg;

                    if (!flm.EnableFG && !flm.EnableBG)
                        ellSamplePoint.Visibility = Visibility.Hidden;

                    if (flm.EnableFG && !flm.EnableBG)
                    {
                        ellSamplePoint.Visibility = Visibility.Visible;
                        ellSamplePoint.Fill = fg; 
                        ellSamplePoint.Width = 3.0 + Math.Max(flm.ThicknessFG, 0);
                        ellSamplePoint.Height = 3.0 + Math.Max(flm.ThicknessFG, 0);
                        ellSamplePoint.StrokeThickness = 0;
                    }
                    if (!flm.EnableFG && flm.EnableBG)
                    {
                        ellSamplePoint.Visibility = Visibility.Visible;
                        ellSamplePoint.Fill = bg;
                        ellSamplePoint.Width = 3.0 + Math.Max(flm.ThicknessBG, 0);
                        ellSamplePoint.Height = 3.0 + Math.Max(flm.ThicknessBG, 0);
                        ellSamplePoint.StrokeThickness = 0;
                    }
                break;

                case "Polyline":
                case "PolylineM":
                case "PolylineZ":

                    polylineSampleFG.Stroke = fg; polylineSampleBG.Stroke = bg;

                    if (flm.EnableFG) polylineSampleFG.Visibility = Visibility.Visible;
                    else polylineSampleFG.Visibility = Visibility.Hidden;

                    if (flm.EnableBG) polylineSampleBG.Visibility = Visibility.Visible;
                    else polylineSampleBG.Visibility = Visibility.Hidden;

                    polylineSampleFG.StrokeThickness = Math.Max(flm.ThicknessFG, 0);
                    polylineSampleBG.StrokeThickness = Math.Max(flm.ThicknessBG, 0);
                break;

                case "Polygon":
                case "PolygonM":
                case "PolygonZ":
                case "MultiPatch":
                    
                    polygonSampleFG.Stroke = fg; polygonSampleBG.Stroke = bg; polygonSampleFill.Fill = fill;

                    if (flm.EnableFG) polygonSampleFG.Visibility = Visibility.Visible;
                    else polygonSampleFG.Visibility = Visibility.Hidden;

                    if (flm.EnableBG) polygonSampleBG.Visibility = Visibility.Visible;
                    else polygonSampleBG.Visibility = Visibility.Hidden;

                    if (flm.EnableFill) polygonSampleFill.Visibility = Visibility.Visible;
                    else polygonSampleFill.Visibility = Visibility.Hidden;

                    polygonSampleFG.StrokeThickness = Math.Max(flm.ThicknessFG, 0);
                    polygonSampleBG.StrokeThickness = Math.Max(flm.ThicknessBG, 0);

                break;
            }
        }

        /// <summary>
        /// Flags pending color edits and enables Revert and Apply.
        /// </summary>
        private void CreateUncommittedChanges()
        {
            this.btnRevert.IsEnabled = true;
            this.btnApply.IsEnabled = true;
            this.UncommittedChanges = true;
        }

        /// <summary>
        /// Drops pending color edits, reloads the active swatch's stored color into the controls
        /// without raising their handlers, and redraws the samples from the stored settings.
        /// </summary>
        private void DiscardUncommittedChanges()
        {
            this.btnRevert.IsEnabled = false;
            this.btnApply.IsEnabled = false;
            this.UncommittedChanges = false;

            switch (swatch)
            {
                case 0: this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor, true); break;
                case 1: this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor, true); break;
                case 2: this.MatchColorGUItoFLM(Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor, true); break;
            }
            this.MatchSamplesToFLM();
        }

        private void btnRevert_Click(object sender, RoutedEventArgs e)
        {
            this.DiscardUncommittedChanges();
        }

        /// <summary>
        /// Stores the edited color in the active role of the selected feature layer, then clears
        /// the pending state, which reloads the controls from the newly stored value. Finally it
        /// marks the package for writing and restarts the save countdown. Components that do not
        /// parse as bytes are stored as 0.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            if (!this.UncommittedChanges) return;

            byte A = 0; byte R = 0; byte G = 0; byte B = 0;
            try { A = Convert.ToByte(txtA.Text); }
            catch { }

            try { R = Convert.ToByte(txtR.Text); }
            catch { }

            try { G = Convert.ToByte(txtG.Text); }
            catch { }

            try { B = Convert.ToByte(txtB.Text); }
            catch { }

            Color c = Color.FromArgb(A, R, G, B);

            switch (swatch)
            {
                case 0: Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ForeColor = c; break;
                case 1: Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].BgndColor = c; break;
                case 2: Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].FillColor = c; break;
            }

            DiscardUncommittedChanges();

            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;
            TriggerSave();
        }

        /// <summary>
        /// Handles the FG, BG and Fill enable checkboxes, identified by their Tag. Changes are
        /// ignored when no feature layer is selected or the window is hidden. After redrawing the
        /// samples from the stored settings, it reapplies any pending color preview so the preview
        /// is not lost.
        /// </summary>
        private void ckbEnable_CheckChanged(object sender, RoutedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;
            CheckBox ckb = sender as CheckBox;
            if (ckb.Tag == null) return;

            string tag = ckb.Tag.ToString();
            bool IsChecked = (sender as CheckBox).IsChecked.Value;

            switch (tag)
            {
                case "FG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].EnableFG = IsChecked; break;
                case "BG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].EnableBG = IsChecked; break;
                case "Fill": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].EnableFill = IsChecked; break;
            }

            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();

            this.MatchSamplesToFLM();

            if (this.UncommittedChanges)
            {
                byte A = 0; byte R = 0; byte G = 0; byte B = 0;
                try { A = Convert.ToByte(txtA.Text); }
                catch { }

                try { R = Convert.ToByte(txtR.Text); }
                catch { }

                try { G = Convert.ToByte(txtG.Text); }
                catch { }

                try { B = Convert.ToByte(txtB.Text); }
                catch { }

                this.MatchSamplesToChanges(Color.FromArgb(A, R, G, B));
            }
        }

        /// <summary>
        /// Same pattern as the enable checkboxes, for the overlay flags of the three color roles.
        /// </summary>
        private void ckbOverlay_CheckChanged(object sender, RoutedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;
            CheckBox ckb = sender as CheckBox;
            if (ckb.Tag == null) return;

            string tag = ckb.Tag.ToString();
            bool IsChecked = (sender as CheckBox).IsChecked.Value;

            switch (tag)
            {
                case "FG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].OverlayFG = IsChecked; break;
                case "BG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].OverlayBG = IsChecked; break;
                case "Fill": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].OverlayFill = IsChecked; break;
            }
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();

            this.MatchSamplesToFLM();
        }

        /// <summary>
        /// Stores a typed FG or BG thickness, read with the invariant culture; text that does not
        /// parse stores 1, so "1.5" gives 1.5 and "abc" gives 1. A Fill tag is accepted and
        /// ignored.
        /// </summary>
        private void txtThickness_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;
            TextBox box = sender as TextBox;
            if (box.Tag == null) return;

            string tag = box.Tag.ToString();
            string text = (sender as TextBox).Text;

            double Thickness = 1;
            try { Thickness = Convert.ToDouble(text, CultureInfo.InvariantCulture); }
            catch { }

            switch (tag)
            {
                case "FG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ThicknessFG = Thickness; break;
                case "BG": Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].ThicknessBG = Thickness; break;
                case "Fill": break;
            }
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();

            this.MatchSamplesToFLM();
        }

        /// <summary>
        /// Stores the package's lookup format text as typed and schedules a save.
        /// </summary>
        private void txtSHPFormat_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedShapefilePK == -1) return;

            Geographer.ShapefilePackages[SelectedShapefilePK].LookupFormat = txtSHPFormat.Text;
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();
        }

        // Save logic
        object TimerLocker = new object();
        /// <summary>
        /// Kill flag for the debounced save thread.
        /// </summary>
        Wrapper<bool> SaveWorkerKill = new Wrapper<bool>();
        /// <summary>
        /// Non-null while a DelayedSave thread is counting down; TriggerSave starts a new thread
        /// only when this is null.
        /// </summary>
        Thread SaveWorker;

        /// <summary>
        /// Set by CacheDBF on another thread while it reads a package, so DelayedSave stops
        /// counting down; volatile so the save thread sees each change.
        /// </summary>
        volatile bool DBFPause = false;
        /// <summary>
        /// Milliseconds left before the pending save runs; TriggerSave resets it to 2000.
        /// </summary>
        int SaveTimeout;

        /// <summary>
        /// Debounces saving: each call restarts a two-second countdown, and at most one save thread
        /// runs at a time. For example, three edits 500 ms apart cause one save about two seconds
        /// after the last edit.
        /// </summary>
        void TriggerSave()
        {
            lock (TimerLocker)
            {
                SaveTimeout = 2000;
                if (SaveWorker == null)
                {
                    SaveWorker = ThreadManager.LaunchThread(DelayedSave, ref SaveWorkerKill, "GIS Save", ThreadPriority.Normal);
                }
            }
        }

        /// <summary>
        /// Counts SaveTimeout down by 10 every 10 ms, holding still while DBFPause is set. It then
        /// writes changed package metadata and the GIS layer settings and refreshes geometry,
        /// showing the Saving label during the write.
        /// </summary>
        void DelayedSave()
        {
            while (SaveTimeout > 0)
            {
                if (DBFPause != true)
                {
                    lock (TimerLocker)
                    {
                        SaveTimeout -= 10;
                    }
                }
                Thread.Sleep(10);
            }

            // Cleared before writing, so a TriggerSave that arrives during the write starts a new
            // countdown thread instead of being absorbed by this one.
            SaveWorker = null;

            this.Dispatcher.Invoke(new VoidDelegate(ShowSave));
            Geographer.WriteShapefileMetadataChanges();
            Geographer.SaveGISLayerSettings();
            Geographer.RefreshGeometry(false);
            this.Dispatcher.Invoke(new VoidDelegate(HideSave));
        }

        /// <summary>
        /// Shows or hides the Saving label; called through the dispatcher by the save thread.
        /// </summary>
        void ShowSave()
        {
            lblSaving.Visibility = Visibility.Visible;
        }

        void HideSave()
        {
            lblSaving.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Stores the enable-lookup flag of the selected feature layer and schedules a save;
        /// ignored while no layer is selected or the window is hidden.
        /// </summary>
        private void ckbEnableLookup_Checked(object sender, RoutedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;
            Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].EnableLookup = (sender as CheckBox).IsChecked.Value;
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();
        }

        /// <summary>
        /// Text that does not parse, such as an empty box, stores -1, the same value new layers
        /// start with; parsing uses the invariant culture.
        /// </summary>
        private void txtMinScale_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;

            double MinScale = -1;
            try { MinScale = Convert.ToDouble(txtMinScale.Text, CultureInfo.InvariantCulture); }
            catch { }

            Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].MinScale = MinScale;
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();
        }

        private void txtMaxScale_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedFeatureSet == -1 || !IsVisible) return;

            double MaxScale = -1;
            try { MaxScale = Convert.ToDouble(txtMaxScale.Text, CultureInfo.InvariantCulture); }
            catch { }

            Geographer.ShapefilePackages[SelectedShapefilePK].FeatureLayers[SelectedFeatureSet].MaxScale = MaxScale;
            Geographer.ShapefilePackages[SelectedShapefilePK].UncommittedChanges = true;

            TriggerSave();
        }

        /// <summary>
        /// Adds a GIS layer with the typed name; an empty or duplicate name is ignored. The Invoke
        /// runs inline on the UI thread.
        /// </summary>
        private void btnCreateGISLayer_Click(object sender, RoutedEventArgs e)
        {
            string NewLayerName = txtNewGISLayerName.Text;
            List<string> CurrentNames = Geographer.GISLayers.Select(x => x.Name).ToList();
            if (NewLayerName == "" || CurrentNames.Contains(NewLayerName)) return;

            GISLayerMetadata glm = new GISLayerMetadata(NewLayerName);
            Geographer.GISLayers.Add(glm);
            Geographer.UpdateGISLayers();

            this.Dispatcher.Invoke(new VoidDelegate(this.PopulateGISLayerInterface));
            TriggerSave();
        }

        /// <summary>
        /// Removes the selected GIS layer. If the layer sat above the {Data} entry, DataPosition
        /// moves down one so {Data} keeps its place relative to the remaining layers. For example,
        /// with layers A, B, C and DataPosition 2, deleting A gives DataPosition 1, and {Data}
        /// still sits just before C.
        /// </summary>
        private void btnDeleteGISLayer_Click(object sender, RoutedEventArgs e)
        {
            int Selected = lbGIS_GISLayers.SelectedIndex;
            if (Selected != -1)
            {
                Geographer.GISLayers.RemoveAt(Selected);
                if (Selected < Geographer.DataPosition) Geographer.DataPosition--;

                Geographer.UpdateGISLayers();
            }

            this.Dispatcher.Invoke(new VoidDelegate(this.PopulateGISLayerInterface));
            TriggerSave();
        }

        /// <summary>
        /// Rebuilds the GIS panel from Geographer's state: the flat list of layer names, and a tree
        /// of GIS layers, their packages and the packages' feature layers. It inserts the {Data}
        /// entry at DataPosition, restores the selected item from the TVISelected flags, and lists
        /// unassigned packages. A package name whose metadata is missing is shown with a yellow
        /// background and no children.
        /// </summary>
        private void PopulateGISLayerInterface()
        {
            // Set up the selectable list
            lbGIS_GISLayers.Items.Clear();
            foreach (GISLayerMetadata glm in Geographer.GISLayers)
            {
                lbGIS_GISLayers.Items.Add(glm.Name);
            }

            // Set up the actual treeview
            tviGIS.Items.Clear();
            TreeViewItem NewSelection = null;

            foreach (GISLayerMetadata glm in Geographer.GISLayers)
            {
                TreeViewItem Layer = new TreeViewItem();
                ListViewItem ChildLayer = new ListViewItem();

                Layer.Header = ChildLayer;
                Layer.Tag = glm;
                // Selection and expansion state come from the metadata, and the expand handlers
                // are attached only after IsExpanded is set, so building the tree does not write
                // the state back.
                Layer.IsSelected = glm.TVISelected;
                Layer.IsExpanded = glm.TVIExpanded;
                Layer.Expanded += new RoutedEventHandler(TVI_Expanded);
                Layer.Collapsed += new RoutedEventHandler(TVI_Expanded);

                // When several items carry the selected flag, the last one met in this traversal
                // is the one selected.
                if (glm.TVISelected) NewSelection = Layer;

                ChildLayer.Content = glm.Name;
                ChildLayer.MinWidth = 100;
                ChildLayer.Tag = Layer;

                ChildLayer.PreviewMouseUp += new MouseButtonEventHandler(Lvi_glm_PreviewMouseUp);
                ChildLayer.PreviewMouseDoubleClick += new MouseButtonEventHandler(Lvi_glm_PreviewMouseDoubleClick);

                for (int a = 0; a < glm.SHPNames.Count; a++)
                {
                    // SHPMetadata and SHPNames are parallel lists; a null metadata entry means
                    // only the stored name is known.
                    ShapefileMetadata SHP_Package = glm.SHPMetadata[a];

                    TreeViewItem SHP = new TreeViewItem();
                    ListViewItem ChildSHP = new ListViewItem();

                    SHP.Header = ChildSHP; SHP.Tag = SHP_Package; SHP.IsExpanded = SHP_Package != null && SHP_Package.TVIExpanded;
                    SHP.Expanded += new RoutedEventHandler(TVI_Expanded);
                    SHP.Collapsed += new RoutedEventHandler(TVI_Expanded);

                    if (SHP_Package != null && SHP_Package.TVISelected) NewSelection = SHP;

                    ChildSHP.Content = SHP_Package != null ? SHP_Package.Name : glm.SHPNames[a];
                    ChildSHP.MinWidth = 100;
                    ChildSHP.Tag = SHP;

                    ChildSHP.PreviewMouseUp += new MouseButtonEventHandler(Tvi_sm_PreviewMouseUp);
                    ChildSHP.PreviewMouseDoubleClick += new MouseButtonEventHandler(Tvi_sm_PreviewMouseDoubleClick);

                    if (SHP_Package == null)
                    {
                        ChildSHP.Content = glm.SHPNames[a];
                        ChildSHP.Background = new SolidColorBrush(Colors.Yellow);
                        continue;
                    }
                    else ChildSHP.Content = SHP_Package.Name;

                    foreach (FeatureLayerMetadata flm in SHP_Package.FeatureLayers)
                    {
                        TreeViewItem FLM = new TreeViewItem();

                        FLM.Header = flm.Name;
                        FLM.Tag = flm;
                        SHP.Items.Add(FLM);

                        if (flm.TVISelected) NewSelection = FLM;
                    }
                    Layer.Items.Add(SHP);
                }
                tviGIS.Items.Add(Layer);
            }


            // A negative DataPosition is corrected to 0 and stays corrected in Geographer, since
            // it is assigned back.
            if (Geographer.DataPosition < 0)
            {
                Geographer.DataPosition = 0;
            }

            TreeViewItem DataLayer = new TreeViewItem();
            ListViewItem ChildDataLayer = new ListViewItem();
            ChildDataLayer.Tag = DataLayer;
            ChildDataLayer.Content = "{Data}";
            ChildDataLayer.PreviewMouseUp += new MouseButtonEventHandler(Lvi_glm_PreviewMouseUp);

            DataLayer.Header = ChildDataLayer;
            // The string Tag marks this item as the {Data} entry; the selection handler uses it to
            // skip setting metadata flags for it.
            DataLayer.Tag = "DATA";

            // {Data} is inserted at index DataPosition among the top-level items; with layers A,
            // B, C and DataPosition 1 the order is A, {Data}, B, C.
            if (tviGIS.Items.Count > 0)
                tviGIS.Items.Insert(Geographer.DataPosition, DataLayer);
            else
                tviGIS.Items.Add(DataLayer);

            // Selection is applied after every item is in the tree, so the chosen item can become
            // selected.
            if (NewSelection != null) NewSelection.IsSelected = true;

            // Set up unassigned shapefiles
            lbUnassignedShapefiles.Items.Clear();
            foreach (ShapefileMetadata USP in Geographer.UnassignedShapefiles)
            {
                ListViewItem L = new ListViewItem();
                L.Content = USP.Name;
                L.Tag = USP;
                lbUnassignedShapefiles.Items.Add(L);
            }
        }

        /// <summary>
        /// Saves an item's expanded state in the metadata in its Tag. Expanded and Collapsed
        /// bubble, and sender is the item the handler is attached to, so a bubbled event from a
        /// child only rewrites the parent's unchanged state.
        /// </summary>
        private void TVI_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            GISLayerMetadata glm = tvi.Tag as GISLayerMetadata;
            ShapefileMetadata s = tvi.Tag as ShapefileMetadata;

            if (glm != null) { glm.TVIExpanded = tvi.IsExpanded; }
            if (s != null) { s.TVIExpanded = tvi.IsExpanded; }
        }

        /// <summary>
        /// Each header ListViewItem's Tag is its TreeViewItem. A double-click toggles expansion and
        /// selects the item; a single click only selects it.
        /// </summary>
        private void Tvi_sm_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;
            TreeViewItem tvi = lvi.Tag as TreeViewItem;

            tvi.IsExpanded = !tvi.IsExpanded;
            tvi.IsSelected = true;
        }

        private void Tvi_sm_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;
            TreeViewItem tvi = lvi.Tag as TreeViewItem;

            tvi.IsSelected = true;
        }

        private void Lvi_glm_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;
            TreeViewItem tvi = lvi.Tag as TreeViewItem;

            tvi.IsExpanded = !tvi.IsExpanded;
            tvi.IsSelected = true;
        }

        private void Lvi_glm_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;
            TreeViewItem tvi = lvi.Tag as TreeViewItem;
            tvi.IsSelected = true;
        }

        TreeViewItem SelectedGISComponent = null;
        /// <summary>
        /// Keeps the TVISelected flags in step with the tree: it clears the flag on the previously
        /// selected item unless that item is the {Data} entry, then sets it on the new one.
        /// PopulateGISLayerInterface uses these flags to restore the selection after a rebuild.
        /// </summary>
        private void tviGIS_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateGISButtons();

            // Deselect old
            if (SelectedGISComponent != null && !(SelectedGISComponent.Tag is string) && tviGIS.Items.Count > 0)
            {
                (SelectedGISComponent.Tag as LayerMetadata).TVISelected = false;
            }

            //Select New
            SelectedGISComponent = tviGIS.SelectedItem as TreeViewItem;
            if (SelectedGISComponent != null && ((SelectedGISComponent.Tag as string) == null))
            {
                (SelectedGISComponent.Tag as LayerMetadata).TVISelected = true;
            }
        }

        private void lbUnassignedShapefiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateGISButtons();
        }

        /// <summary>
        /// Enables Assign only when a GIS layer is selected in the tree, and Unassign when a
        /// package is selected in the tree or, with another tree item selected, an unassigned
        /// package is selected in the list. Up and Down are enabled whenever the tree has a
        /// selection.
        /// </summary>
        private void UpdateGISButtons()
        {
            TreeViewItem sel = tviGIS.SelectedItem as TreeViewItem;
            ListViewItem lvi = lbUnassignedShapefiles.SelectedItem as ListViewItem;
            if (sel != null)
            {
                GISLayerMetadata glm = sel.Tag as GISLayerMetadata;
                ShapefileMetadata sm1 = sel.Tag as ShapefileMetadata;
                ShapefileMetadata sm2 = null;

                if (lvi != null)
                    sm2 = lvi.Tag as ShapefileMetadata;

                if (glm != null)
                {
                    btnAssign.IsEnabled = true;
                    btnUnassign.IsEnabled = false;
                    btnUp.IsEnabled = true;
                    btnDown.IsEnabled = true;
                }
                else if (sm1 != null)
                {
                    btnAssign.IsEnabled = false;
                    btnUnassign.IsEnabled = true;
                    btnUp.IsEnabled = true;
                    btnDown.IsEnabled = true;
                }
                else if (sm2 != null)
                {
                    btnAssign.IsEnabled = false;
                    btnUnassign.IsEnabled = true;
                    btnUp.IsEnabled = true;
                    btnDown.IsEnabled = true;
                }
                else // Default
                {
                    btnAssign.IsEnabled = false;
                    btnUnassign.IsEnabled = false;
                    btnUp.IsEnabled = true;
                    btnDown.IsEnabled = true;
                }
            }
            else
            {
                btnAssign.IsEnabled = false;
                btnUnassign.IsEnabled = false;
                btnUp.IsEnabled = false;
                btnDown.IsEnabled = false;
            }
        }

        /// <summary>
        /// Appends the chosen unassigned package to the selected GIS layer, adding to all three
        /// parallel lists at once so they stay aligned; a new entry starts visible.
        /// </summary>
        private void btnAssign_Click(object sender, RoutedEventArgs e)
        {
            ListViewItem lvi = lbUnassignedShapefiles.SelectedItem as ListViewItem;
            TreeViewItem tvi = tviGIS.SelectedItem as TreeViewItem;
            if (lvi == null || tvi == null) return;

            GISLayerMetadata glm = tvi.Tag as GISLayerMetadata;
            ShapefileMetadata sm = lvi.Tag as ShapefileMetadata;

            if (lvi != null && tvi != null && glm != null && sm != null)
            {
                glm.SHPMetadata.Add(sm);
                glm.SHPNames.Add(sm.Name);
                glm.SHPVisibility.Add(true);

                Geographer.UpdateGISLayers();
                PopulateGISLayerInterface();

                TriggerSave();
            }
        }

        /// <summary>
        /// Removes the selected package from its parent GIS layer by taking the item's position
        /// among the parent's children and removing that index from all three parallel lists.
        /// </summary>
        private void btnUnassign_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem stvi = tviGIS.SelectedItem as TreeViewItem;
            TreeViewItem ptvi = stvi.Parent as TreeViewItem;
            if (ptvi == null || stvi == null) return;

            ShapefileMetadata sm = stvi.Tag as ShapefileMetadata;
            GISLayerMetadata glm = ptvi.Tag as GISLayerMetadata;

            if (stvi == null) return;
            int idx = ptvi.Items.IndexOf(stvi);
            if (stvi != null && sm != null && ptvi != null && idx != -1)
            {
                glm.SHPMetadata.RemoveAt(idx);
                glm.SHPNames.RemoveAt(idx);
                glm.SHPVisibility.RemoveAt(idx);
            }

            Geographer.UpdateGISLayers();
            PopulateGISLayerInterface();

            TriggerSave();
        }

        /// <summary>
        /// Moves the selected item one place up. For a GIS layer directly below {Data}, {Data}
        /// moves below the layer instead: with layers A, B and DataPosition 1 (A, {Data}, B),
        /// moving B up sets DataPosition 2 (A, B, {Data}). Otherwise it swaps with the previous
        /// layer. A package swaps with its predecessor in all three lists of its parent, and a
        /// feature layer swaps within its package; items already first stay put.
        /// </summary>
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedGISComponent != null) // Selection is valid
            {
                GISLayerMetadata glm = SelectedGISComponent.Tag as GISLayerMetadata;
                ShapefileMetadata sm = SelectedGISComponent.Tag as ShapefileMetadata;
                FeatureLayerMetadata flm = SelectedGISComponent.Tag as FeatureLayerMetadata;

                // Base layer selected, so move up if possible
                if (glm != null)
                {
                    int idx1 = Geographer.GISLayers.IndexOf(glm);
                    if (idx1 == Geographer.DataPosition)
                    {
                        Geographer.DataPosition++;
                        Geographer.UpdateGISLayers();

                        PopulateGISLayerInterface();
                        TriggerSave();
                        return;
                    }

                    if (idx1 > 0)
                    {
                        Geographer.GISLayers.RemoveAt(idx1);
                        Geographer.GISLayers.Insert(idx1 - 1, glm);
                        Geographer.UpdateGISLayers();

                        PopulateGISLayerInterface();
                        TriggerSave();
                    }
                }

                // Else a Shapefile Package was selected
                if (sm != null)
                {
                    glm = (SelectedGISComponent.Parent as TreeViewItem).Tag as GISLayerMetadata;

                    int idx = glm.SHPMetadata.IndexOf(sm);
                    if (idx == 0) return;

                    bool vis = glm.SHPVisibility[idx];
                    glm.SHPMetadata.RemoveAt(idx);
                    glm.SHPNames.RemoveAt(idx);
                    glm.SHPVisibility.RemoveAt(idx);

                    glm.SHPMetadata.Insert(idx - 1, sm);
                    glm.SHPNames.Insert(idx - 1, sm.Name);
                    glm.SHPVisibility.Insert(idx - 1, vis);

                    Geographer.UpdateGISLayers();
                    PopulateGISLayerInterface();
                    TriggerSave();
                }
                // Else a Feature Layer was selected
                if (flm != null)
                {
                    sm = (SelectedGISComponent.Parent as TreeViewItem).Tag as ShapefileMetadata;
                    int idx = sm.FeatureLayers.IndexOf(flm);

                    if (idx == 0) return;

                    sm.FeatureLayers.RemoveAt(idx);
                    sm.FeatureLayers.Insert(idx - 1, flm);

                    Geographer.UpdateGISLayers();
                    PopulateGISLayerInterface();
                    TriggerSave();
                }
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click. A GIS layer directly above {Data} lets {Data} move above it: with
        /// A, {Data}, B and DataPosition 1, moving A down sets DataPosition 0 ({Data}, A, B).
        /// Packages and feature layers already last stay put.
        /// </summary>
        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedGISComponent != null) // Selection is valid
            {
                GISLayerMetadata glm = SelectedGISComponent.Tag as GISLayerMetadata;
                ShapefileMetadata sm = SelectedGISComponent.Tag as ShapefileMetadata;
                FeatureLayerMetadata flm = SelectedGISComponent.Tag as FeatureLayerMetadata;

                // Base layer selected, so move down if possible
                if (glm != null)
                {
                    int idx1 = Geographer.GISLayers.IndexOf(glm);
                    if (idx1 + 1 == Geographer.DataPosition)
                    {
                        Geographer.DataPosition--;
                        Geographer.UpdateGISLayers();

                        PopulateGISLayerInterface();
                        TriggerSave();
                        return;
                    }

                    if (idx1 < Geographer.GISLayers.Count - 1)
                    {
                        Geographer.GISLayers.RemoveAt(idx1);
                        Geographer.GISLayers.Insert(idx1 + 1, glm);
                        Geographer.UpdateGISLayers();

                        PopulateGISLayerInterface();
                        TriggerSave();
                    }
                }

                // Else a Shapefile Package was selected
                if (sm != null)
                {
                    glm = (SelectedGISComponent.Parent as TreeViewItem).Tag as GISLayerMetadata;

                    int idx = glm.SHPMetadata.IndexOf(sm);
                    if (idx == glm.SHPMetadata.Count - 1) return;

                    bool vis = glm.SHPVisibility[idx];
                    glm.SHPMetadata.RemoveAt(idx);
                    glm.SHPNames.RemoveAt(idx);
                    glm.SHPVisibility.RemoveAt(idx);

                    glm.SHPMetadata.Insert(idx + 1, sm);
                    glm.SHPNames.Insert(idx + 1, sm.Name);
                    glm.SHPVisibility.Insert(idx + 1, vis);

                    Geographer.UpdateGISLayers();
                    PopulateGISLayerInterface();
                    TriggerSave();
                }
                // Else a Feature Layer was selected
                if (flm != null)
                {
                    sm = (SelectedGISComponent.Parent as TreeViewItem).Tag as ShapefileMetadata;
                    int idx = sm.FeatureLayers.IndexOf(flm);

                    if (idx == sm.FeatureLayers.Count - 1) return;

                    sm.FeatureLayers.RemoveAt(idx);
                    sm.FeatureLayers.Insert(idx + 1, flm);

                    Geographer.UpdateGISLayers();
                    PopulateGISLayerInterface();
                    TriggerSave();
                }
            }
        }

        #endregion

        /// <summary>
        /// After confirmation, removes the package chosen in the package list, deleting its file
        /// from disk, and then rebuilds the package list and GIS tree.
        /// </summary>
        private void btnDeleteShapefile_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectedItem == -1) return;

            ShapefileMetadata sm = Geographer.ShapefilePackages[SelectedItem];
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete "
                + sm.Path.Substring(sm.Path.LastIndexOf("\\") + 1) + "?\n\nAny related feature layers will also be deleted.", "!!!", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                DeleteShapefilePackage(SelectedItem);
                this.Populate();

                Geographer.UpdateGISLayers();
                this.PopulateGISLayerInterface();
            }
        }

        /// <summary>
        /// Frees the package's vertex data if it has any, removes the package from
        /// Geographer.ShapefilePackages and deletes its file.
        /// </summary>
        private void DeleteShapefilePackage(int idx)
        {
            ShapefileMetadata sm = Geographer.ShapefilePackages[idx];

            if (sm.Vertices != null)
            {
                sm.Vertices.Dispose();
                sm.Vertices = null;
            }

            Geographer.ShapefilePackages.RemoveAt(SelectedItem);
            File.Delete(sm.Path);
        }

        private void btnDeleteFeatureLayer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectedShapefilePK == -1) return;
            ShapefileMetadata sm = Geographer.ShapefilePackages[SelectedShapefilePK];

            if (SelectedFeatureSet == -1) return;
            FeatureLayerMetadata flm = sm.FeatureLayers[SelectedFeatureSet];

            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete "
                + flm.Name + " from " + sm.Name + "?", "!!!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                DeleteFeatureLayer(sm, SelectedFeatureSet);
                this.PopulateLayers();
                Geographer.UpdateGISLayers();
                this.PopulateGISLayerInterface();
            }
        }

        /// <summary>
        /// Removes the feature layer from its package, disposes its membership texture, and
        /// schedules a save of the package metadata.
        /// </summary>
        private void DeleteFeatureLayer(ShapefileMetadata sm, int idx)
        {
            FeatureLayerMetadata flm = sm.FeatureLayers[idx];
            sm.FeatureLayers.Remove(flm);

            flm.MembershipTexture.Dispose();
            flm = null;

            sm.UncommittedChanges = true;
            TriggerSave();
        }

        /// <summary>
        /// Appends the double-clicked field name to the label format between backslashes, for
        /// example \NAME\.
        /// </summary>
        private void lbFieldNames_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb == null || lb.SelectedIndex == -1) return;

            txtLabelFormat.Text += "\\" + lb.SelectedItem.ToString() + "\\";
        }

        /// <summary>
        /// Builds place labels for polyline packages and does nothing for the point and polygon
        /// types. It reads the .lvx, .ldx and .lrx buffers written at import, walks the .lrx
        /// triples, and for every segment computes the midpoint in unscaled coordinates. Each label
        /// takes its text from the second DBF column of its record, with scale 12. The finished
        /// label geometry replaces the package's previous labels.
        /// </summary>
        private void btnCreateLabels_Click(object sender, RoutedEventArgs e)
        {
            string LabelFormatString = txtLabelFormat.Text;

            string ShapeType = Geographer.ShapefilePackages[SelectedShapefilePK].Type;

            switch (ShapeType)
            {
                case "Point":
                case "PointZ":
                case "PointM":
                break;

                case "Polyline":
                case "PolylineZ":
                case "PolylineM":

                    MemoryStream ms_shpZIP = new MemoryStream(File.ReadAllBytes(Geographer.ShapefilePackages[SelectedShapefilePK].Path));

                    ZipArchive shpZIP = new ZipArchive(ms_shpZIP, ZipArchiveMode.Read);

                    ZipArchiveEntry lvx_entry = shpZIP.Entries.Where(x => x.Name.EndsWith(".lvx")).ToList()[0];

                    Stream lvx_stream = lvx_entry.Open();
                    // ZipArchiveEntry.Length is the uncompressed size, so the fixed array receives
                    // exactly the entry's bytes.
                    byte[] lvx_bytes = new byte[lvx_entry.Length];
                    MemoryStream lvx_ms = new MemoryStream(lvx_bytes);

                    lvx_stream.CopyTo(lvx_ms);
                    lvx_stream.Close();

                    // Every four bytes become one int, in the little-endian order BinaryWriter
                    // used when writing them.
                    int[] lvx = new int[lvx_bytes.Length / 4];
                    Buffer.BlockCopy(lvx_bytes, 0, lvx, 0, lvx_bytes.Length);

                    lvx_ms.Close();
                    lvx_bytes = null;


                    ZipArchiveEntry ldx_entry = shpZIP.Entries.Where(x => x.Name.EndsWith(".ldx")).ToList()[0];

                    Stream ldx_stream = ldx_entry.Open();
                    byte[] ldx_bytes = new byte[ldx_entry.Length];
                    MemoryStream ldx_ms = new MemoryStream(ldx_bytes);

                    ldx_stream.CopyTo(ldx_ms);
                    ldx_stream.Close();

                    int[] ldx = new int[ldx_bytes.Length / 4];
                    Buffer.BlockCopy(ldx_bytes, 0, ldx, 0, ldx_bytes.Length);

                    ldx_ms.Close();
                    ldx_bytes = null;


                    ZipArchiveEntry lrx_entry = shpZIP.Entries.Where(x => x.Name.EndsWith(".lrx")).ToList()[0];

                    Stream lrx_stream = lrx_entry.Open();
                    byte[] lrx_bytes = new byte[lrx_entry.Length];
                    MemoryStream lrx_ms = new MemoryStream(lrx_bytes);

                    lrx_stream.CopyTo(lrx_ms);
                    lrx_stream.Close();

                    int[] lrx = new int[lrx_bytes.Length / 4];
                    Buffer.BlockCopy(lrx_bytes, 0, lrx, 0, lrx_bytes.Length);

                    lrx_ms.Close();
                    lrx_bytes = null;


                    GURU2.Data.Metadata.DBFTable dbf = new Data.Metadata.DBFTable(shpZIP.Entries.Where(x => x.Name.EndsWith(".dbf")).ToList()[0].Open());




                    // Capacity is one label per segment: the .ldx holds two ints per segment
                    // across all features.
                    List<double[]> MidpointsX = new List<double[]>(ldx.Length / 2);
                    List<float> ScalesX = new List<float>(ldx.Length / 2);
                    List<string> LabelsX = new List<string>(ldx.Length / 2);

                    int lrx_p = 0;
                    int lvx_p = 0;
                    int ldx_p = 0;

                    // Each pass consumes one triple (record number, vertex count, segment count)
                    // and then advances the .ldx and .lvx offsets past that feature's blocks,
                    // because the indices inside each block are local to the feature.
                    while (lrx_p < lrx.Length)
                    {
                        try
                        {
                            int rec_num = lrx[lrx_p++];
                            int vertices = lrx[lrx_p++];
                            int line_segs = lrx[lrx_p++];

                            for (int a = 0; a < line_segs; a++)
                            {
                                int idx1 = ldx[ldx_p + a * 2];
                                int idx2 = ldx[ldx_p + a * 2 + 1];

                                // The fixed-point ints are divided by the same factors used at
                                // import. For example, endpoints stored as 11930464 and 35791394
                                // give X values of about 1.0 and 3.0, so the midpoint X is about
                                // 2.0.
                                double midx = (lvx[lvx_p + idx1 * 2] / 11930464.711111112 + lvx[lvx_p + idx2 * 2] / 11930464.711111112) / 2;
                                double midy = (lvx[lvx_p + idx1 * 2 + 1] / 23860929.422222223 + lvx[lvx_p + idx2 * 2 + 1] / 23860929.422222223) / 2;

                                MidpointsX.Add(new double[] { midx, midy });
                                ScalesX.Add(12.0f);
                                // Record numbers start at 1, so record n is table row n - 1.
                                LabelsX.Add(dbf.Records[rec_num - 1].Values[1].ToString());
                            }
                            ldx_p += line_segs * 2;
                            lvx_p += vertices * 2;
                        }
                        catch (Exception ex)
                        {
                            Program.Print(System.Drawing.Color.Red, "gis_label", ex.Message + ex.StackTrace);
                        }
                    }

                    // The label geometry is built from the midpoints, scales and texts collected
                    // above.
                    PlaceLabelGeometry OVerticesX = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(MidpointsX, ScalesX, LabelsX, 0, 0);
                    // Must dispose of old vertexbuffer

                    PlaceLabelGeometry Old = Geographer.ShapefilePackages[SelectedShapefilePK].Labels;
                    // The new labels are assigned before the old ones are disposed, so the package
                    // never holds disposed label geometry.
                    Geographer.ShapefilePackages[SelectedShapefilePK].Labels = OVerticesX;
                    if (Old != null) Old.Dispose();

                    break;

                case "Polygon":
                case "PolygonM":
                case "PolygonZ":
                break;
            }
        }

        private void btnPreviewLayer_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
