/*
 * Keeps the program's GIS state in static lists and moves it between three places: the GIS.cfg
 * preferences file, zipped shapefile packages on disk, and in-memory render geometry.
 * LoadGISSettings rebuilds layers from GIS.cfg and binds their shapefile names to packages already
 * in ShapefilePackages, and SaveGISLayerSettings writes the same tags back. MergeTIGERRoads
 * combines a folder of zipped shapefiles into one Shapefile and DBFTable. MergedShapefileIngest
 * then turns that into a new package holding binary vertex, segment, triangle and spatial-index
 * entries. RefreshGeometry reads those entries back to build or drop each package's geometry, and
 * UpdateGISLayers assigns draw depths around DataPosition. Metadata edits reach the packages
 * through a debounced background save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using GURU2.Rendering;
using GURU2.Data;
using static GURU2.Rendering.Renderer;
using System.Windows;
using TriangleNet.Geometry;
using GURU2.GIS.RTree;
using GURU2.Data.Metadata;
using GURU.Core.Threading;

namespace GURU2.GIS
{
    /// <summary>
    /// Static only, so every caller shares one set of layer lists, bounds and save state.
    /// </summary>
    public static class Geographer
    {
        /// <summary>
        /// Starts at one ten-thousandth. UpdateGISLayers replaces it with one tenth of the smallest
        /// per-feature-layer depth step, e.g. a step of 0.005 gives 0.0005.
        /// </summary>
        public static float ComponentSeparation = 1.0f / 10000.0f;

        /// <summary>
        /// Ordered by DrawIndex after loading. UpdateGISLayers sends the first DataPosition entries
        /// to LayersAbove and the rest to LayersBelow.
        /// </summary>
        public static List<GISLayerMetadata> GISLayers = new List<GISLayerMetadata>();
        /// <summary>
        /// Every known package. RefreshGeometry loads or frees geometry for these, and layer
        /// entries are matched to them by Name.
        /// </summary>
        public static List<ShapefileMetadata> ShapefilePackages = new List<ShapefileMetadata>();
        /// <summary>
        /// Packages not referenced by any layer, recomputed by LoadGISSettings and UpdateGISLayers.
        /// </summary>
        public static List<ShapefileMetadata> UnassignedShapefiles = new List<ShapefileMetadata>();
        /// <summary>
        /// Set only by UpdateGISLayers and null until it has run; the same holds for LayersAbove.
        /// </summary>
        public static List<GISLayerMetadata> LayersBelow;
        public static List<GISLayerMetadata> LayersAbove;
        /// <summary>
        /// LoadGISSettings adds the bundled cities set on every call, so calling it twice adds the
        /// set twice.
        /// </summary>
        public static List<PlacemarkSet> PlacemarkSets = new List<PlacemarkSet>();

        /// <summary>
        /// Non-null while a debounce worker is counting down; TriggerShapefileMetadataSave starts a
        /// worker only when this is null.
        /// </summary>
        static Thread SaveWorker;
        /// <summary>
        /// Milliseconds left before the delayed save runs. Each trigger resets it to 2000, and the
        /// worker lowers it by 10 per tick.
        /// </summary>
        static int SaveTimeout;
        /// <summary>
        /// Guards SaveTimeout and the check-and-start of SaveWorker.
        /// </summary>
        static object TimerLock = new object();
        /// <summary>
        /// Passed by reference to ThreadManager.LaunchThread when the save worker starts.
        /// </summary>
        static Wrapper<bool> SaveWorkerKill = new Wrapper<bool>();

        /// <summary>
        /// Split point of GISLayers. Layers with an index below this value go to LayersAbove and
        /// the rest to LayersBelow, so it must stay between 0 and GISLayers.Count.
        /// </summary>
        public static int DataPosition = 0;

        /// <summary>
        /// When set, MergeTIGERRoads appends it to the package name after a hyphen.
        /// </summary>
        public static string Subdomain = null;

        /// <summary>
        /// Bounds MergeTIGERRoads uses to keep or skip each input file. With the negative-infinity
        /// defaults every file fails the upper-bound test and is skipped, so these must be set
        /// before a merge.
        /// </summary>
        public static double MinLat = double.NegativeInfinity, MinLon = double.NegativeInfinity;
        public static double MaxLat = double.NegativeInfinity, MaxLon = double.NegativeInfinity;

        /// <summary>
        /// Must run after ShapefilePackages is filled, because layer entries are bound only to
        /// packages already in that list; names with no matching package are dropped from their
        /// layer.
        /// </summary>
        public static void LoadGISSettings()
        {
            // Load placemarks
            string PlacemarkPath = GURU2.Utilities.ApplicationData.Folders["Executable"] + @"Resources\uscities.csv";
            // Registered before the config check, so the placemarks load even when GIS.cfg does
            // not exist.
            PlacemarkSets.Add(new PlacemarkSet(PlacemarkPath, false));

            string Path = GURU2.Utilities.ApplicationData.Folders["Configuration"] + "GIS.cfg";
            // With no saved preferences the layer lists are left as they were and no shapefile is
            // assigned.
            if (!File.Exists(Path))
                return;
            string [] lines = File.ReadAllLines(Path);
            GISLayerMetadata currentLayer = null;
            foreach (string line in lines)
            {
                // Each line must be at least five characters: a four-letter tag, one separator
                // character, then the value; a shorter line throws here. Lines with an unknown tag
                // fall through the switch and are ignored.
                string header = line.Substring(0, 4);
                string data = line.Substring(5);
                switch (header)
                {
                    case "DATA":
                        // Data Position
                        DataPosition = Convert.ToInt32(data);
                        break;
                    case "INDX":
                        // INDX, FEAT, GVIS, SVIS and LVIS all write to currentLayer, so each must
                        // follow a LAYR line; before the first LAYR, currentLayer is null.
                        currentLayer.DrawIndex = Convert.ToInt32(data);
                        break;
                    case "LAYR":
                        // A LAYR tag closes the previous layer. Its shapefile visibility list is
                        // padded with true until it matches the number of FEAT entries, then the
                        // layer is stored.
                        if (currentLayer != null)
                        {
                            while (currentLayer.SHPVisibility.Count < currentLayer.SHPMetadata.Count && currentLayer.SHPMetadata.Count > 0)
                                currentLayer.SHPVisibility.Add(true);
                            GISLayers.Add(currentLayer);
                        }
                        // The text after the tag becomes the layer name.
                        currentLayer = new GISLayerMetadata(data);
                        break;
                    case "FEAT":
                        // Names and metadata stay index-aligned; the null metadata slot is filled
                        // later, when the name is matched to a package.
                        currentLayer.SHPNames.Add(data);
                        currentLayer.SHPMetadata.Add(null);
                        break;
                    case "GVIS":
                        currentLayer.Render = Convert.ToBoolean(data);
                        break;
                    case "SVIS":
                        // Space-separated True/False tokens as SaveGISLayerSettings writes them,
                        // e.g. "SVIS True False " gives [true, false]. The whole list is replaced.
                        currentLayer.SHPVisibility = data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToBoolean(x)).ToList();
                        break;
                    case "LVIS":
                        bool[] set = data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToBoolean(x)).ToArray();
                        // One array is appended per LVIS line; because the saver writes each LVIS
                        // right after its FEAT, the n-th array belongs to the n-th shapefile.
                        currentLayer.LYRVisibility.Add(set);
                        break;
                }
            }
            // Add the last layer
            if (currentLayer != null)
                GISLayers.Add(currentLayer);

            // Process Layers
            if (GISLayers.Count() > 0)
            {

                // GIS Layers are stored as user preferences, including shapefile names, but not metadata.

                GISLayers = GISLayers.OrderBy(x => x.DrawIndex).ToList(); // Ensure order.

                // Matched packages are removed from this copy, so only one layer can claim a
                // package. If two layers name the same package, the layer with the lower DrawIndex
                // keeps it and the other drops the name.
                UnassignedShapefiles = ShapefilePackages.ToList(); // A clone of the original list. Shapefiles will be removed as they're assigned.

                // Kept index-aligned with UnassignedShapefiles, so an IndexOf here gives the
                // position in that list; both lists shrink together.
                List<string> UnassignedNames = UnassignedShapefiles.Select(x => x.Name).ToList(); // Reference from shapefile list to packages
                List<string> NamesAll = ShapefilePackages.Select(x => x.Name).ToList(); // Reference from shapefile list to packages

                foreach (GISLayerMetadata Layer in GISLayers)
                {
                    // Unmatched names are collected and removed after the foreach, because
                    // removing from SHPNames while enumerating it would throw
                    // InvalidOperationException.
                    List<string> delete = new List<string>();
                    foreach (string SHPName in Layer.SHPNames)
                    {
                        int SHPIndex = UnassignedNames.IndexOf(SHPName);
                        if (SHPIndex != -1) // Found it.
                        {
                            ShapefileMetadata Shapefile = UnassignedShapefiles[SHPIndex];
                            // Position within this layer, so the package lands in the metadata
                            // slot paired with its FEAT entry.
                            int plsh = Layer.SHPNames.IndexOf(SHPName);
                            Layer.SHPMetadata[plsh] = Shapefile;
                            UnassignedShapefiles.RemoveAt(SHPIndex);
                            UnassignedNames.RemoveAt(SHPIndex);
                        }
                        else
                        {
                            delete.Add(SHPName); // Shapefile is in user preferences but not available to user. Delete it from prefs.
                        }
                    }
                    // If the stored visibilities are fewer than the shapefile slots, every flag is
                    // reset to true rather than padded. This count still includes names that are
                    // about to be deleted.
                    if(Layer.SHPVisibility.Count < Layer.SHPMetadata.Count)
                        Layer.SHPVisibility = new bool[Layer.SHPMetadata.Count].Select(x => true).ToList();
                    foreach (string removeName in delete)
                    {
                        // Name and metadata are removed at the same position so the two lists stay
                        // aligned.
                        int plsh = Layer.SHPNames.IndexOf(removeName); // Kill it.
                        Layer.SHPNames.RemoveAt(plsh);
                        Layer.SHPMetadata.RemoveAt(plsh);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the format LoadGISSettings reads: DATA first, then for each layer LAYR, INDX,
        /// GVIS, SVIS and one FEAT/LVIS pair per shapefile. FileMode.Create truncates any existing
        /// file.
        /// </summary>
        public static void SaveGISLayerSettings()
        {
            FileStream fls = new FileStream(GURU2.Utilities.ApplicationData.Folders["Configuration"] + "GIS.cfg", FileMode.Create);
            StreamWriter sw = new StreamWriter(fls);

            sw.WriteLine("DATA " + DataPosition);
            int ctr = 0;
            foreach (GISLayerMetadata glm in GISLayers)
            {
                sw.WriteLine("LAYR " + glm.Name);
                // INDX is the layer's current list position, so the saved order is the list order,
                // not the DrawIndex values held in memory.
                sw.WriteLine("INDX " + ctr++);
                sw.WriteLine("GVIS " + glm.Render);
                string svis = "SVIS ";
                // Booleans format as True or False, each followed by a space; the empty-entry
                // split and Convert.ToBoolean accept this on load.
                glm.SHPVisibility.ToList().ForEach(x => svis += x + " ");
                sw.WriteLine(svis);
                for (int i = 0; i < glm.SHPNames.Count; i++)
                {
                    sw.WriteLine("FEAT " + glm.SHPNames[i]);
                    // Every name here needs its metadata set; a null slot throws when its
                    // FeatureLayers are read.
                    ShapefileMetadata meta = glm.SHPMetadata[i];
                    string lvis = "LVIS ";
                    // One flag per feature layer, in the package's feature-layer order.
                    meta.FeatureLayers.ForEach(x => lvis += x.Render + " ");
                    sw.WriteLine(lvis);
                }
            }
            // Closing the writer flushes it and closes the FileStream.
            sw.Close();
        }

        /// <summary>
        /// Debounces metadata saves. Each call pushes the deadline back to 2000 ms, so a burst of
        /// calls produces a single write about two seconds after the last one.
        /// </summary>
        public static void TriggerShapefileMetadataSave()
        {
            lock (TimerLock)
            {
                SaveTimeout = 2000;
                if (SaveWorker == null)
                {
                    // The worker runs WriteSHPMetadataDelayed; because the null check happens
                    // under the lock, at most one countdown runs at a time.
                    SaveWorker = ThreadManager.LaunchThread(WriteSHPMetadataDelayed, ref SaveWorkerKill, "GIS Save", ThreadPriority.Normal);
                }
            }
        }

        /// <summary>
        /// Lowers SaveTimeout by 10 for every 10 ms sleep, so 2000 takes about 200 ticks. It then
        /// writes every package that has pending changes.
        /// </summary>
        static void WriteSHPMetadataDelayed()
        {
            while (SaveTimeout > 0)
            {
                lock (TimerLock)
                {
                    SaveTimeout -= 10;
                }
                Thread.Sleep(10);
            }
            // Cleared before writing, so a trigger that arrives during the write starts a new
            // worker and a later save.
            SaveWorker = null;
            WriteShapefileMetadataChanges();
        }

        /// <summary>
        /// Can also be called directly for an immediate save. Only packages with UncommittedChanges
        /// set are rewritten, and the flag is cleared after each one.
        /// </summary>
        public static void WriteShapefileMetadataChanges()
        {
            for (int i = 0; i < ShapefilePackages.Count; i++)
            {
                ShapefileMetadata shp = ShapefilePackages[i];
                if(!shp.UncommittedChanges) continue;
                // Holding PackageLock keeps RefreshGeometry from reading this package file while
                // its entries are being replaced.
                lock (shp.PackageLock)
                {
                    string shpfile = shp.Path;
                    // Update mode needs a seekable read-write stream, and FileMode.Open requires
                    // the package file to exist.
                    ZipArchive zFile = new ZipArchive(new FileStream(shpfile, FileMode.Open), ZipArchiveMode.Update);

                    // An existing metadata.txt is deleted and the archive disposed, which commits
                    // the deletion to disk, before a new archive is opened to add the fresh entry.
                    if (zFile.Entries.Select(x => x.Name).Contains("metadata.txt"))
                    {
                        zFile.GetEntry("metadata.txt").Delete();
                        zFile.Dispose();
                        zFile = new ZipArchive(new FileStream(shpfile, FileMode.Open), ZipArchiveMode.Update);
                    }
                    // ToStream serialises the in-memory metadata into the new entry, and disposing
                    // the archive afterwards commits it.
                    ZipArchiveEntry entry = zFile.CreateEntry("metadata.txt");
                    System.IO.Stream writer = entry.Open();
                    shp.ToStream(writer);
                    writer.Close();
                    zFile.Dispose();

                    zFile = new ZipArchive(new FileStream(shpfile, FileMode.Open), ZipArchiveMode.Update);
                    // The package must already contain an md5 entry. It is removed in its own
                    // open/dispose cycle, so GenerateMD5 then works on an archive whose content
                    // entries are final.
                    zFile.GetEntry("md5").Delete();
                    zFile.Dispose();

                    zFile = new ZipArchive(new FileStream(shpfile, FileMode.Open), ZipArchiveMode.Update);
                    // The checksum is regenerated last because it has to cover the new
                    // metadata.txt.
                    GURUPK.GenerateMD5(zFile);
                    zFile.Dispose();
                }
                shp.UncommittedChanges = false;
            }
        }


        /// <summary>
        /// Walks a snapshot of the packages and makes each package's in-memory geometry match its
        /// LoadGeometry flag. Loaded packages that are no longer wanted are disposed, and wanted
        /// packages without geometry are read from their zip. Pass output as true to show each
        /// package name on the splash screen.
        /// </summary>
        public static void RefreshGeometry(bool output = false)
        {
            // The loop runs over this array, so packages added to the list during loading do not
            // change the iteration.
            ShapefileMetadata[] ShapefilePackagesClone = ShapefilePackages.ToArray();
            // Check clean sizes
            if (ShapefilePackages.Count != 0 && ShapefilePackagesClone.Length < ShapefilePackages.Count) throw new Exception();


            List<string> names;

            for (int pkg = 0; pkg < ShapefilePackagesClone.Length; pkg++)
            {
                var shpObj = ShapefilePackagesClone[pkg];
                if (output) Program.winMain.splash.UpdateText("Loading: " + shpObj.Name);
                if (shpObj.Vertices != null)
                {
                    // Already loaded and still wanted: nothing to do.
                    if (shpObj.LoadGeometry) continue;
                    //else kill
                    shpObj.Vertices.Dispose();
                    // Clearing both fields marks the package as unloaded for the next call.
                    shpObj.Vertices = null;
                    shpObj.SpatialIndex = null;
                }
                else
                {
                    // If not loaded, but needed
                    if (!shpObj.LoadGeometry) continue;
                    // Load in
                    lock (shpObj.PackageLock)
                    {
                        // The whole file is copied into memory and closed before the archive is
                        // opened, so the file handle is held only for the copy.
                        FileStream fls = new FileStream(shpObj.Path, FileMode.Open);
                        MemoryStream mem = new MemoryStream((int) fls.Length);
                        fls.CopyTo(mem);
                        fls.Close();
                        mem.Position = 0;
                        // Read mode is enough, since loading geometry never changes the package.
                        ZipArchive zar = new ZipArchive(mem, ZipArchiveMode.Read);

                        // Load spatial index
                        ZipArchiveEntry rtreeMetadata = zar.GetEntry(shpObj.Name + ".rtx");
                        // The .rtx entry is a flat run of 36-byte records (four doubles: min X,
                        // min Y, max X, max Y, then an int32 slot), read until the stream ends.
                        MemoryStream rdata = new MemoryStream((int) rtreeMetadata.Length);
                        Stream rmemtrm = rtreeMetadata.Open();
                        rmemtrm.CopyTo(rdata);
                        rdata.Position = 0;
                        rmemtrm.Close();
                        BinaryReader rr = new BinaryReader(rdata);
                        // Bounds are narrowed to float for the R-tree. The value stored with each
                        // rectangle is the slot number, not a record number.
                        shpObj.SpatialIndex = new RTree<int>();
                        while (rr.BaseStream.Position < rr.BaseStream.Length)
                        {
                            float minx = (float) rr.ReadDouble();
                            float miny = (float) rr.ReadDouble();
                            float maxx = (float) rr.ReadDouble();
                            float maxy = (float)rr.ReadDouble();
                            int slot = rr.ReadInt32();
                            shpObj.SpatialIndex.Add(new GURU2.GIS.RTree.Rectangle(minx, miny, maxx, maxy, 0f, 0f), slot);
                        }

                        // The .rtm entry maps each slot to a shapefile record number, one int32
                        // per slot in slot order.
                        rtreeMetadata = zar.GetEntry(shpObj.Name + ".rtm");
                        rdata = new MemoryStream((int) rtreeMetadata.Length);
                        rmemtrm = rtreeMetadata.Open();
                        rmemtrm.CopyTo(rdata);
                        rdata.Position = 0;
                        rmemtrm.Close();
                        rr = new BinaryReader(rdata);
                        int ct = 0;
                        // Sized from the entry length at 4 bytes per slot.
                        int[] sim = new int[rr.BaseStream.Length / 4];
                        while (rr.BaseStream.Position < rr.BaseStream.Length)
                            sim[ct++] = rr.ReadInt32();
                        rr.Close();
                        shpObj.SpatialIndexIDMap = sim;

                        // Record indices to draw. The constructor argument only reserves capacity:
                        // the list starts empty and is filled from the feature layers' own .rtx
                        // entries below.
                        List<int> t = new List<int>(shpObj.Records);
                        for (int shpidx = 0; shpidx < shpObj.FeatureLayers.Count; shpidx++)
                        {
                            FeatureLayerMetadata obj = shpObj.FeatureLayers[shpidx];
                            // Each feature layer has its own .rtx entry named after the layer.
                            // Only the slot field of each record is used here, as a one-based
                            // record number.
                            ZipArchiveEntry rtreeMetadataFL = zar.GetEntry(obj.Name + ".rtx");
                            MemoryStream rdataFL = new MemoryStream((int) rtreeMetadataFL.Length);
                            Stream rmemtrmFl = rtreeMetadataFL.Open();
                            rmemtrmFl.CopyTo(rdataFL);
                            rdataFL.Position = 0;
                            rmemtrmFl.Close();
                            BinaryReader rrFL = new BinaryReader(rdataFL);
                            obj.SpatialIndex = new RTree<int>();

                            // One byte per record: 1 if any entry of this feature layer names the
                            // record, otherwise 0.
                            var membershipData = new byte[shpObj.Records];
                            while (rrFL.BaseStream.Position < rrFL.BaseStream.Length)
                            {
                                float minx = (float)rrFL.ReadDouble();
                                float miny = (float)rrFL.ReadDouble();
                                float maxx = (float)rrFL.ReadDouble();
                                float maxy = (float)rrFL.ReadDouble();
                                int slot = rrFL.ReadInt32();
                                // Slots in these entries are one-based record numbers, so slot 1
                                // marks record index 0.
                                membershipData[slot - 1] = 1; // dont forget to subtract 1
                                // t collects record indices from every feature layer of the
                                // package, in the order they are read; nothing here removes
                                // repeats.
                                t.Add(slot - 1);
                            }

                            // The flags are packed into a float grid 4096 wide: record index r
                            // lands at column r % 4096, row r / 4096, with the value 100 when set.
                            // For 10,000 records, rows is ceil(10000 / 4096) = 3, and the last row
                            // is only partly filled.
                            int samples = 256 * 16;
                            int rows = (int)Math.Ceiling(((double)membershipData.Length) / samples);
                            float[,] data = new float[samples, rows];
                            int y = 0, x = 0;
                            foreach (byte b in membershipData)
                            {
                                data[x++, y] = b * 100;
                                if (x == samples)
                                {
                                    x = 0;
                                    y++;
                                }
                            }

                            obj.MembershipTexture = new TextureObject2D(data);
                            // Holds the grid height computed above, next to the texture built from
                            // that grid.
                            obj.MembershipRows = rows;
                        }

                        // The package type string decides which geometry entries are read. A type
                        // matching none of the three prefixes loads only the spatial index and the
                        // membership textures.
                        if (shpObj.Type.StartsWith("Point"))
                        {
                            // .crx holds one int32 record number per point, and .cvx holds one
                            // longitude/latitude int32 pair per point, in the same order.
                            ZipArchiveEntry cIndexEntry = zar.GetEntry(shpObj.Name + ".crx");
                            ZipArchiveEntry cCoordEntry = zar.GetEntry(shpObj.Name + ".cvx");

                            MemoryStream cIndexFile = new MemoryStream((int)cIndexEntry.Length);
                            cIndexEntry.Open().CopyTo(cIndexFile);
                            cIndexFile.Position = 0;
                            BinaryReader r = new BinaryReader(cIndexFile);

                            // The point count comes from the .crx size at 4 bytes per record, and
                            // .cvx is read using that count.
                            int primitives = (int) cIndexFile.Length / 4;
                            int[] IndicesAll = new int[primitives];
                            for (int i2 = 0; i2 < primitives; i2++)
                            {
                                IndicesAll[i2] = r.ReadInt32();
                            }

                            r.Close();

                            cIndexFile = new MemoryStream();
                            cCoordEntry.Open().CopyTo(cIndexFile);
                            cIndexFile.Position = 0;
                            r = new BinaryReader(cIndexFile);

                            int[] VLatitudes = new int[primitives];
                            int[] VLongitudes = new int[primitives];
                            int[] VGISIDs = new int[primitives];


                            for (int i2 = 0; i2 < primitives; i2++)
                            {
                                // Longitude comes before latitude in each pair, matching the order
                                // MergedShapefileIngest writes.
                                VLongitudes[i2] = r.ReadInt32();
                                VLatitudes[i2] = r.ReadInt32();
                                VGISIDs[i2] = IndicesAll[i2];
                            }

                            r.Close();

                            // The resulting width is int16 below 65,536 primitives and int32
                            // otherwise, e.g. 300 points give int16 and 70,000 give int32.
                            IndexBitWidth bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 8)) bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 16)) bitWidth = IndexBitWidth.int16;
                                else bitWidth = IndexBitWidth.int32;

                            // Points are built only when some feature layer listed a record.
                            // Unlike lines and polygons, the whole point arrays are passed, not
                            // just the records in t.
                            if(t.Count > 0) shpObj.Vertices = new GISGeometry(GISTopology.Points, bitWidth,
                                VLatitudes,
                                VLongitudes,
                                VGISIDs,
                                null);


                        }
                        else if (shpObj.Type.StartsWith("Polyline"))
                        {
                            // .lrx has one 12-byte row per primitive (record number, vertex count,
                            // segment count). .lvx holds each primitive's longitude/latitude pairs
                            // back to back. .ldx holds each primitive's segments as pairs of
                            // vertex indices local to that primitive.
                            ZipArchiveEntry iIndexEntry = zar.GetEntry(shpObj.Name + ".lrx");
                            ZipArchiveEntry iCoordEntry = zar.GetEntry(shpObj.Name + ".lvx");
                            ZipArchiveEntry iIDEntry = zar.GetEntry(shpObj.Name + ".ldx");

                            MemoryStream iIndexFile = new MemoryStream((int) iIndexEntry.Length);
                            iIndexEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            BinaryReader r = new BinaryReader(iIndexFile);

                            // The primitive count comes from the .lrx size at 12 bytes per row.
                            // The other two entries are read using counts from it, so all three
                            // must come from the same ingest.
                            int primitives = (int) iIndexFile.Length / 12;
                            int[] IndicesAll = new int[primitives];
                            int[] VCounts = new int[primitives];
                            int[] LCounts = new int[primitives];

                            for (int i = 0; i < primitives; i++)
                            {
                                IndicesAll[i] = r.ReadInt32();
                                VCounts[i] = r.ReadInt32();
                                LCounts[i] = r.ReadInt32();
                            }

                            r.Close();

                            iIndexFile = new MemoryStream();
                            iCoordEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            r = new BinaryReader(iIndexFile);

                            int[][] VLatitudes = new int[primitives][];
                            int[][] VLongitudes = new int[primitives][];
                            int[][] VGISIDs = new int[primitives][];


                            for (int i = 0; i < primitives; i++)
                            {
                                int[] latitude = new int[VCounts[i]];
                                int[] longitude = new int[VCounts[i]];
                                // Every vertex carries the record number of its primitive, so a
                                // vertex can be traced back to its record.
                                int[] gisid = new int[VCounts[i]].Select(x => IndicesAll[i]).ToArray();
                                for (int j = 0; j < VCounts[i]; j++)
                                {
                                    longitude[j] = r.ReadInt32();
                                    latitude[j] = r.ReadInt32();
                                    gisid[j] = IndicesAll[i];
                                }
                                VLatitudes[i] = latitude;
                                VLongitudes[i] = longitude;
                                VGISIDs[i] = gisid;
                            }

                            r.Close();

                            iIndexFile = new MemoryStream();
                            iIDEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            r = new BinaryReader(iIndexFile);

                            int[][] PIndicesAll = new int[primitives][];
                            for (int i = 0; i < primitives; i++)
                            {
                                // Two indices per segment, so LCounts[i] segments take LCounts[i]
                                // * 2 ints.
                                int[] pIndex = new int[LCounts[i] * 2];
                                for (int j = 0; j < LCounts[i]; j++)
                                {
                                    pIndex[j * 2] = r.ReadInt32();
                                    pIndex[j * 2 + 1] = r.ReadInt32();
                                }
                                PIndicesAll[i] = pIndex;
                            }

                            r.Close();


                            IndexBitWidth bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 8)) bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 16)) bitWidth = IndexBitWidth.int16;
                                else bitWidth = IndexBitWidth.int32;

                            // Totals over the primitives selected in t size the merged arrays.
                            // Values in t index primitives directly, so record index r must be
                            // primitive r in .lrx order.
                            int latcount = t.Select(x => VLatitudes[x].Length).Sum();
                            int loncount = t.Select(x => VLongitudes[x].Length).Sum();
                            int gidcount = t.Select(x => VGISIDs[x].Length).Sum();
                            int lindcount = t.Select(x => PIndicesAll[x].Length).Sum();

                            int[] latitudes = new int[latcount];
                            int[] longitudes = new int[loncount];
                            int[] gids = new int[gidcount];
                            int[] indices = new int[lindcount];

                            int latctr = 0, lonctr = 0, gidctr = 0, indctr = 0;
                            int ctr = 0;
                            // Concatenates the selected primitives into one buffer, adding ctr
                            // (the vertices already emitted) to each primitive's local indices. If
                            // t is [0, 2] and primitive 0 has 4 vertices, primitive 2's local
                            // index 1 becomes 5.
                            for (int line = 0; line < t.Count; line++)
                            {
                                for (int j = 0; j < VLatitudes[t[line]].Length; j++)
                                {
                                    latitudes[latctr++] = VLatitudes[t[line]][j];
                                    longitudes[lonctr++] = VLongitudes[t[line]][j];
                                    gids[gidctr++] = VGISIDs[t[line]][j];
                                }
                                // ctr grows by the previous primitive's vertex count only from the
                                // second primitive on, so the first primitive keeps offset 0.
                                if(line > 0)
                                    ctr += VLatitudes[t[line - 1]].Length;
                                for (int j = 0; j < PIndicesAll[t[line]].Length; j++)
                                {
                                    indices[indctr++] = PIndicesAll[t[line]][j] + ctr;
                                }
                            }

                            // With no selected records, Vertices stays null and the package draws
                            // nothing.
                            if (t.Count > 0)
                                shpObj.Vertices = new GISGeometry(GISTopology.Lines, bitWidth,
                                latitudes,
                                longitudes,
                                gids,
                                indices
                                );
                        }
                        else if (shpObj.Type.StartsWith("Polygon"))
                        {
                            // Polygons load twice: first their outlines, from the same
                            // .lrx/.lvx/.ldx layout as polylines, then their triangulated fill
                            // from .prx/.pvx/.pdx.
                            ZipArchiveEntry iIndexEntry = zar.GetEntry(shpObj.Name + ".lrx");
                            ZipArchiveEntry iCoordEntry = zar.GetEntry(shpObj.Name + ".lvx");
                            ZipArchiveEntry iIDEntry = zar.GetEntry(shpObj.Name + ".ldx");

                            MemoryStream iIndexFile = new MemoryStream((int) iIndexEntry.Length);
                            iIndexEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            BinaryReader r = new BinaryReader(iIndexFile);

                            int primitives = (int) iIndexFile.Length / 12;
                            int[] IndicesAll = new int[primitives];
                            int[] VCounts = new int[primitives];
                            int[] LCounts = new int[primitives];

                            for (int i = 0; i < primitives; i++)
                            {
                                IndicesAll[i] = r.ReadInt32();
                                VCounts[i] = r.ReadInt32();
                                LCounts[i] = r.ReadInt32();
                            }

                            r.Close();

                            iIndexFile = new MemoryStream();
                            iCoordEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            r = new BinaryReader(iIndexFile);

                            int[][] VLatitudes = new int[primitives][];
                            int[][] VLongitudes = new int[primitives][];
                            int[][] VGISIDs = new int[primitives][];


                            for (int i = 0; i < primitives; i++)
                            {
                                int[] latitude = new int[VCounts[i]];
                                int[] longitude = new int[VCounts[i]];
                                int[] gisid = new int[VCounts[i]].Select(x => IndicesAll[i]).ToArray();
                                for (int j = 0; j < VCounts[i]; j++)
                                {
                                    longitude[j] = r.ReadInt32();
                                    latitude[j] = r.ReadInt32();
                                    gisid[j] = IndicesAll[i];
                                }
                                VLatitudes[i] = latitude;
                                VLongitudes[i] = longitude;
                                VGISIDs[i] = gisid;
                            }

                            r.Close();

                            iIndexFile = new MemoryStream();
                            iIDEntry.Open().CopyTo(iIndexFile);
                            iIndexFile.Position = 0;
                            r = new BinaryReader(iIndexFile);

                            int[][] PIndicesAll = new int[primitives][];
                            for (int i = 0; i < primitives; i++)
                            {
                                int[] pIndex = new int[LCounts[i] * 2];
                                for (int j = 0; j < LCounts[i]; j++)
                                {
                                    pIndex[j * 2] = r.ReadInt32();
                                    pIndex[j * 2 + 1] = r.ReadInt32();
                                }
                                PIndicesAll[i] = pIndex;
                            }

                            r.Close();


                            IndexBitWidth bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 8)) bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 16)) bitWidth = IndexBitWidth.int16;
                                else bitWidth = IndexBitWidth.int32;

                            int latcount = t.Select(x => VLatitudes[x].Length).Sum();
                            int loncount = t.Select(x => VLongitudes[x].Length).Sum();
                            int gidcount = t.Select(x => VGISIDs[x].Length).Sum();
                            int lindcount = t.Select(x => PIndicesAll[x].Length).Sum();

                            int[] latitudes = new int[latcount];
                            int[] longitudes = new int[loncount];
                            int[] gids = new int[gidcount];
                            int[] indices = new int[lindcount];

                            int latctr = 0, lonctr = 0, gidctr = 0, indctr = 0;
                            int ctr = 0;
                            for (int line = 0; line < t.Count; line++)
                            {
                                for (int j = 0; j < VLatitudes[t[line]].Length; j++)
                                {
                                    latitudes[latctr++] = VLatitudes[t[line]][j];
                                    longitudes[lonctr++] = VLongitudes[t[line]][j];
                                    gids[gidctr++] = VGISIDs[t[line]][j];
                                }
                                if (line > 0)
                                    ctr += VLatitudes[t[line - 1]].Length;
                                for (int j = 0; j < PIndicesAll[t[line]].Length; j++)
                                {
                                    indices[indctr++] = PIndicesAll[t[line]][j] + ctr;
                                }
                            }

                            // The outline is stored with line topology in Vertices; the fill goes
                            // to Fill below.
                            if (t.Count > 0)
                                shpObj.Vertices = new GISGeometry(GISTopology.Lines, bitWidth,
                                latitudes,
                                longitudes,
                                gids,
                                indices
                                );


                            // .prx rows give record number, mesh vertex count and triangle count.
                            // .pvx holds mesh vertices as longitude/latitude pairs, and .pdx holds
                            // three vertex indices per triangle.
                            ZipArchiveEntry fiIndexEntry = zar.GetEntry(shpObj.Name + ".prx");
                            ZipArchiveEntry fiCoordEntry = zar.GetEntry(shpObj.Name + ".pvx");
                            ZipArchiveEntry fiIDEntry = zar.GetEntry(shpObj.Name + ".pdx");

                            MemoryStream fiIndexFile = new MemoryStream((int)fiIndexEntry.Length);
                            fiIndexEntry.Open().CopyTo(fiIndexFile);
                            fiIndexFile.Position = 0;
                            BinaryReader fr = new BinaryReader(fiIndexFile);

                            // The outline's arrays are reused for the fill, so these counts
                            // replace the ones read for the outline.
                            primitives = (int) fiIndexFile.Length / 12;
                            IndicesAll = new int[primitives];
                            VCounts = new int[primitives];
                            LCounts = new int[primitives];

                            for (int i = 0; i < primitives; i++)
                            {
                                IndicesAll[i] = fr.ReadInt32();
                                VCounts[i] = fr.ReadInt32();
                                LCounts[i] = fr.ReadInt32();
                            }

                            fr.Close();

                            fiIndexFile = new MemoryStream();
                            fiCoordEntry.Open().CopyTo(fiIndexFile);
                            fiIndexFile.Position = 0;
                            fr = new BinaryReader(fiIndexFile);

                            VLatitudes = new int[primitives][];
                            VLongitudes = new int[primitives][];
                            VGISIDs = new int[primitives][];


                            for (int i = 0; i < primitives; i++)
                            {
                                int[] latitude = new int[VCounts[i]];
                                int[] longitude = new int[VCounts[i]];
                                int[] gisid = new int[VCounts[i]].Select(x => IndicesAll[i]).ToArray();
                                for (int j = 0; j < VCounts[i]; j++)
                                {
                                    longitude[j] = fr.ReadInt32();
                                    latitude[j] = fr.ReadInt32();
                                    gisid[j] = IndicesAll[i];
                                }
                                VLatitudes[i] = latitude;
                                VLongitudes[i] = longitude;
                                VGISIDs[i] = gisid;
                            }

                            fr.Close();

                            fiIndexFile = new MemoryStream();
                            fiIDEntry.Open().CopyTo(fiIndexFile);
                            fiIndexFile.Position = 0;
                            fr = new BinaryReader(fiIndexFile);

                            PIndicesAll = new int[primitives][];
                            for (int i = 0; i < primitives; i++)
                            {
                                // Three indices per triangle, placed in reverse of file order, so
                                // each triangle's winding is flipped relative to how
                                // MergedShapefileIngest wrote it.
                                int[] pIndex = new int[LCounts[i] * 3];
                                for (int j = 0; j < LCounts[i]; j++)
                                {
                                    pIndex[j * 3 + 2] = fr.ReadInt32();
                                    pIndex[j * 3 + 1] = fr.ReadInt32();
                                    pIndex[j * 3] = fr.ReadInt32();
                                }
                                PIndicesAll[i] = pIndex;
                            }

                            fr.Close();

                            // The width is recomputed from the fill's own primitive count.
                            if (primitives < Math.Pow(2, 8)) bitWidth = IndexBitWidth.int8;
                            if (primitives < Math.Pow(2, 16)) bitWidth = IndexBitWidth.int16;
                            else bitWidth = IndexBitWidth.int32;

                            latcount = t.Select(x => VLatitudes[x].Length).Sum();
                            loncount = t.Select(x => VLongitudes[x].Length).Sum();
                            gidcount = t.Select(x => VGISIDs[x].Length).Sum();
                            lindcount = t.Select(x => PIndicesAll[x].Length).Sum();

                            latitudes = new int[latcount];
                            longitudes = new int[loncount];
                            gids = new int[gidcount];
                            indices = new int[lindcount];

                            latctr = 0; lonctr = 0; gidctr = 0; indctr = 0;
                            ctr = 0;
                            // Same offsetting as for the outline: each selected primitive's
                            // triangle indices are shifted by the number of mesh vertices emitted
                            // before it.
                            for (int j = 0; j < t.Count; j++)
                            {
                                for (int k = 0; k < VLatitudes[t[j]].Length; k++)
                                {
                                    latitudes[latctr++] = VLatitudes[t[j]][k];
                                    longitudes[lonctr++] = VLongitudes[t[j]][k];
                                    gids[gidctr++] = VGISIDs[t[j]][k];
                                }
                                if (j > 0)
                                    ctr += VLatitudes[t[j - 1]].Length;
                                for (int k = 0; k < PIndicesAll[t[j]].Length; k++)
                                {
                                    indices[indctr++] = PIndicesAll[t[j]][k] + ctr;
                                }
                            }

                            // Fill uses triangle topology and is set only when t has entries.
                            if (t.Count > 0)
                                shpObj.Fill = new GISGeometry(GISTopology.Triangles, bitWidth,
                                    latitudes,
                                    longitudes,
                                    gids,
                                    indices
                                );


                        }

                        // Disposing the archive also disposes the in-memory copy of the file it
                        // wraps.
                        zar.Dispose();

                    }
                    // Rebuilds the list from the snapshot after each package loads, so the list
                    // holds the snapshot's packages in snapshot order.
                    ShapefilePackages = ShapefilePackagesClone.ToList();
                }
            }

            // Rendering is refreshed once, after every package in the snapshot has been processed.
            Renderer.RerenderAll();

            // Remove deleted shapefiles
            names = ShapefilePackages.Select(x => x.Name).ToList();
            for (int i = 0; i > GISLayers.Count; i++)
            {
                GISLayerMetadata Layer = GISLayers[i];
                for (int j = 0; j < Layer.SHPMetadata.Count; j++)
                {
                    ShapefileMetadata shpm = Layer.SHPMetadata[j];
                    if (names.IndexOf(shpm.Name) != -1)
                    {
                        // Still there
                        Layer.SHPMetadata[j] = ShapefilePackagesClone[names.IndexOf(shpm.Name)];
                    }
                    else
                    {
                        // Kill it
                        Layer.SHPNames.RemoveAt(j);
                        Layer.SHPMetadata.RemoveAt(j);
                        j--;
                    }
                }
            }

            // Recomputes layer pruning, depth bands and the unassigned list for the current
            // package set.
            UpdateGISLayers();
        }

        /// <summary>
        /// Drops layer entries whose package is gone, splits GISLayers at DataPosition and gives
        /// every feature layer a distinct DrawDepth. Layers before DataPosition share the band from
        /// 0.3 to 0.4, and the rest share the band from 0.6 to 0.7.
        /// </summary>
        public static void UpdateGISLayers()
        {
            foreach (var L in GISLayers)
            {
                for (int shp = 0; shp < L.SHPMetadata.Count; shp++)
                {
                    var s = L.SHPMetadata[shp];
                    // Matched by Name rather than by reference, so a reloaded package object with
                    // the same name keeps its layer slot.
                    if (!ShapefilePackages.Select(x => x.Name).Contains(s.Name))
                    {
                        // Remove shapefile
                        L.SHPNames.RemoveAt(shp);
                        L.SHPMetadata.RemoveAt(shp);
                        L.SHPVisibility.RemoveAt(shp);
                        shp--;
                        continue;
                    }
                }
            }

            // Starts as every package; each package placed in a layer is removed, which leaves the
            // unassigned ones.
            List<ShapefileMetadata> temp = ShapefilePackages.ToList();

            List<GISLayerMetadata> above = new List<GISLayerMetadata>();
            List<GISLayerMetadata> below = new List<GISLayerMetadata>();

            // DataPosition must lie between 0 and GISLayers.Count, or one of these loops indexes
            // past the list.
            for (int i = 0; i < DataPosition; i++)
                above.Add(GISLayers[i]);
            for (int i = DataPosition; i < GISLayers.Count; i++)
                below.Add(GISLayers[i]);

            float MinZ = 1;
            // Each 0.1 band is split evenly among its layers, then among a layer's shapefiles,
            // then among a shapefile's feature layers. With two layers above, each holding two
            // shapefiles of five feature layers: LayerZ = 0.05, sz = 0.025, fsz = 0.005, and the
            // third feature layer of the second shapefile in the second layer gets 0.3 + 0.05 +
            // 0.025 + 0.01 = 0.385.
            float LayerZ = 0.1f / above.Count;
            for (int i = 0; i < above.Count; i++)
            {
                var layer = above[i];
                float sz = LayerZ / layer.SHPMetadata.Count();
                for (int shp = 0; shp < layer.SHPMetadata.Count; shp++)
                {
                    var shape = layer.SHPMetadata[shp];
                    // Removed by name. A package may appear only once across the layers above; a
                    // second occurrence finds no name, and RemoveAt(-1) throws.
                    temp.RemoveAt(temp.Select(x => x.Name).ToList().IndexOf(shape.Name));
                    float fsz = sz / shape.FeatureLayers.Count;
                    // MinZ tracks the smallest feature-layer step over both bands, starting from
                    // 1.
                    if (fsz < MinZ) MinZ = fsz;

                    for (int ft = 0; ft < shape.FeatureLayers.Count; ft++)
                    {
                        shape.FeatureLayers[ft].DrawDepth = 0.3f + LayerZ * i + sz * shp + fsz * ft;
                    }
                }
            }

            // The same subdivision for the lower band, starting at 0.6.
            float LayerZ2 = 0.1f / below.Count;
            for (int i = 0; i < below.Count; i++)
            {
                var layer = below[i];
                float sz = LayerZ2 / layer.SHPMetadata.Count();
                for (int shp = 0; shp < layer.SHPMetadata.Count; shp++)
                {
                    var shape = layer.SHPMetadata[shp];
                    // Removed by reference here; if the object is not in temp, nothing happens.
                    temp.Remove(shape);
                    float fsz = sz / shape.FeatureLayers.Count;
                    if (fsz < MinZ) MinZ = fsz;

                    for (int ft = 0; ft < shape.FeatureLayers.Count; ft++)
                    {
                        shape.FeatureLayers[ft].DrawDepth = 0.6f + LayerZ2 * i + sz * shp + fsz * ft;
                    }
                }
            }

            UnassignedShapefiles = temp;
            LayersAbove = above;
            LayersBelow = below;
            // One tenth of the smallest step, e.g. 0.005 gives 0.0005.
            ComponentSeparation = MinZ / 10f;
        }
        /// <summary>
        /// Takes a folder path as an object, read through ToString. Merges every .zip in that
        /// folder into one shapefile and attribute table, marks null shapes, drops duplicate names,
        /// renumbers records, then ingests the result as a package. Any exception ends the merge
        /// silently.
        /// </summary>
        public static void MergeTIGERRoads(object obj)
        {
            try
            {
                string path = obj.ToString();
                // The name comes from the text between the last two backslashes: C:\tiger\TX\
                // gives TIGER-TX, while a path without a trailing backslash, such as C:\tiger\TX,
                // gives TIGER-tiger.
                int end = path.LastIndexOf('\\');
                int start = path.LastIndexOf('\\', end - 1);
                string Name = "TIGER-" + path.Substring(start + 1, end - start - 1);

                if (Subdomain != null)
                    Name += "-" + Subdomain;

                // Only files ending in .zip are read, in the order Directory.GetFiles returns
                // them; each one must contain .prj, .shp and .dbf entries.
                string[] TigerFiles = Directory.GetFiles(path).Where(x => x.EndsWith(".zip")).ToArray();

                string prj = null;
                DBFTable dbf = null;
                Shapefile shp = null;

                bool inValid = true;

                foreach (string fl in TigerFiles)
                {

                    Program.Print(System.Drawing.Color.LawnGreen, "TIGER", fl.Substring(fl.LastIndexOf('\\') + 1));
                    var input = new MemoryStream(File.ReadAllBytes(fl));
                    ZipArchive zip = new ZipArchive(input);

                    // Every input must carry the same projection text as the first one. At the
                    // first mismatch the loop stops, and only the files merged so far are used.
                    var entry = zip.Entries.Where(x => x.Name.EndsWith(".prj")).ToArray()[0];
                    var reader = new StreamReader(entry.Open());
                    if (prj == null)
                        prj = reader.ReadToEnd();
                    else
                    {
                        if (prj != reader.ReadToEnd())
                        {
                            inValid = false;
                            break;
                        }
                    }

                    entry = zip.Entries.Where(x => x.Name.EndsWith(".shp")).ToArray()[0];

                    Shapefile fs = new Shapefile(entry.Open());

                    // A file is kept only when its MaxY lies within MinLat..MaxLat and its MinX
                    // within MinLon..MaxLon. Other files are skipped, and their attributes are
                    // never read.
                    if (!(fs.MaxY < MinLat || fs.MaxY > MaxLat || fs.MinX < MinLon || fs.MinX > MaxLon))
                    {
                        // The first kept file becomes the merge target and later ones are merged
                        // into it. DBFTable.Merge returns a table that replaces dbf, while
                        // Shapefile.Merge is called on shp itself.
                        if (shp == null)
                            shp = fs;
                        else
                            shp.Merge(fs);
                        
                        entry = zip.Entries.Where(x => x.Name.EndsWith(".dbf")).ToArray()[0];

                        DBFTable fd = new DBFTable(entry.Open());

                        if (dbf == null)
                            dbf = fd;
                        else
                            dbf = dbf.Merge(fd);

                        zip.Dispose();
                        input.Close();
                    }
                    else
                        Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "skip");
                }

                // Shapes and records are matched by position, so the merge is abandoned when their
                // counts differ. If no file was kept, shp is null, and the resulting exception is
                // swallowed by the catch.
                if (shp.Features.Count != dbf.RecordCount) return;

                // Delete null shapes - needed in Alaska
                for (int i = 0; i < dbf.RecordCount; i++)
                {
                    // '*' is the dBASE deleted-record marker. The record and its null shape stay
                    // in place, so positions still line up.
                    if (shp.Features[i].GetShapeType() == ShapeIdentifier.NullShape)
                    {
                        dbf.Records[i].DeletionMarker = '*';
                    }
                }


                // Remove duplicated elements
                Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Locating duplicates records...");
                HashSet<int> duplicates = new HashSet<int>();
                HashSet<string> lookup = new HashSet<string>();

                // Walks from the last record to the first, keyed on the first column's text, so
                // the highest-numbered record of each name is kept and earlier copies are dropped.
                // Going backwards also means RemoveAt on the features never shifts indices still
                // to be visited.
                for (int i = (int)dbf.RecordCount - 1; i >= 0; i--)
                {
                    string name = dbf.Records[i].Values[0].ToString();
                    if (lookup.Contains(name))
                    {
                        duplicates.Add(i);
                        shp.Features.RemoveAt(i);
                    }
                    else
                        lookup.Add(name);
                }

                Program.Print(System.Drawing.Color.LawnGreen, "TIGER", duplicates.Count.ToString() + " found.");

                int idx = 0;
                // Copies the surviving rows in order. Their features were already removed above,
                // so both sides shrink at the same positions.
                var np = new DBFRow[dbf.RecordCount - duplicates.Count];
                for (int i = 0; i < dbf.RecordCount; i++)
                {
                    if (!duplicates.Contains(i))
                        np[idx++] = dbf.Records[i];
                }

                dbf.Records = np;
                dbf.RecordCount = (uint)dbf.Records.Length;

                // Reassign IDs
                Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Reassigning IDs...");
                for (int i = 0; i < shp.Features.Count; i++)
                {
                    // Record numbers become 1..n in the new order. The same number is also written
                    // into the first four RawData bytes in reverse of BitConverter's order, which
                    // is big-endian on a little-endian machine, as shapefile record headers store
                    // it: 258 becomes 00 00 01 02.
                    shp.Features[i].SetRecordNumber(i + 1);
                    byte[] idx8 = BitConverter.GetBytes(i + 1);
                    shp.Features[i].RawData[0] = idx8[3];
                    shp.Features[i].RawData[1] = idx8[2];
                    shp.Features[i].RawData[2] = idx8[1];
                    shp.Features[i].RawData[3] = idx8[0];
                    // DBF IDs are zero-based, while shape record numbers are one-based.
                    dbf.Records[i].ID = i;
                }

                // A second count check after the removals, before anything is written.
                if (shp.Features.Count != dbf.RecordCount) return;

                MergedShapefileIngest(Name, shp, dbf);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes a new package zip named GPK.SHP.&lt;Name&gt;.zip in the GIS folder, replacing any
        /// file with that name. The package holds a header, the raw .dbf and .shp, field statistics
        /// in metadata.txt, binary geometry for points, lines or polygons, the spatial index with
        /// its slot map, and finally an md5 entry. RefreshGeometry reads the geometry entries back
        /// using the same layouts.
        /// </summary>
        public static void MergedShapefileIngest(string Name, Shapefile shp, DBFTable dbf)
        {
            Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Ingesting...");
            string name = "GPK.SHP." + Name + ".zip";
            string packageFilePath = GURU2.Utilities.ApplicationData.Folders["GIS"] + name;
            Stream stream = new FileStream(packageFilePath, FileMode.Create);
            ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Update);

            // Create package properties metadata
            ZipArchiveEntry PackageMetadata = zip.CreateEntry("guru-pk.txt", CompressionLevel.Optimal);
            // guru-pk.txt records the package format name and version.
            var packagewriter = PackageMetadata.Open();
            var sw = new StreamWriter(packagewriter);
            sw.WriteLine("[GURU-PK]");
            sw.WriteLine("VRSN " + 1);
            sw.WriteLine("FRMT gis-cache-01");
            sw.Flush();
            sw.Close();

            // Create shapefile properties...
            ShapefileMetadata shapefileMetadata = new ShapefileMetadata(packageFilePath);
            shapefileMetadata.Name = Name;
            shapefileMetadata.Type = shp.ShapeType.ToString();
            // Records and Parts count all features of the merged shapefile.
            shapefileMetadata.Records = shp.Features.Count;
            shapefileMetadata.Parts = shp.Features.Select(x => x.GetPartCount()).Sum();

            var dbfmem = zip.CreateEntry(Name + ".dbf");
            // The attribute table and shapefile are stored unchanged beside the derived entries.
            dbf.Write().CopyTo(dbfmem.Open());

            var shpmem = zip.CreateEntry(Name + ".shp");
            shp.ToStream().CopyTo(shpmem.Open());

            // Get all DBF files and read fields for sorting
            var dbfs = zip.Entries.Where(x => x.Name.EndsWith(".dbf")).ToList();
            if (dbf != null)
            {
                // Adds one entry per column to each of three lists, kept index-aligned: field
                // name, type code and number of distinct values.
                foreach (DBFField col in dbf.Columns)
                {
                    shapefileMetadata.FieldNames.Add(col.FieldName);
                    shapefileMetadata.FieldTypes.Add(col.FieldType);
                    if (col.FieldType == 'C')
                    {
                        //String
                        List<string> vals = dbf.Records.Select(x => x.Values[col.FieldIndex] as string).Distinct().ToList();
                        // Each distinct string counts once, and so does null, for values that are
                        // not strings.
                        shapefileMetadata.FieldUniqueValueCount.Add(vals.Count);
                    }
                    else if (col.FieldType == 'N' || col.FieldType == 'F')
                    {
                        //Numeric.  Blank values can be nulls in .net; we don't want that.
                        //Will fail if some joker has null values in their database.
                        List<float> vals = dbf.Records.Select(x => (float)x.Values[col.FieldIndex]).Distinct().ToList();
                        shapefileMetadata.FieldUniqueValueCount.Add(vals.Count);
                    }
                    else //if 'L', 'D', 'M'
                    {
                        // -1 marks a column whose distinct values are not counted.
                        shapefileMetadata.FieldUniqueValueCount.Add(-1);
                    }
                }
            }

            var af = shp.Features.ToArray();
            // Only features of the file's own shape type are written, so null shapes and features
            // of other types get no geometry, index row or spatial-index entry.
            af = af.Where(x => x.GetShapeType() == shp.ShapeType).ToArray();

            //Gonna have to be smarter with these.  We don't want to be stuck with millions of vertex buffers
            //But it's too late here...
            int[][] cIndexX = null;
            int[][] vIndexX = null;
            int[][] lIndexX = null;
            int[][] pIndexX = null;
            int[][] mIndexX = null;
            switch (shp.ShapeType)
            {
                case ShapeIdentifier.Point:
                case ShapeIdentifier.PointZ:
                case ShapeIdentifier.PointM:
                    // One longitude/latitude pair per point.
                    cIndexX = new int[af.Length][];
                    for (int i = 0; i < af.Length; i++)
                    {
                        cIndexX[i] = new int[2];
                        SPoint p = af[i] as SPoint;
                        // Degrees are scaled to fill the int range: X * 2^32/360 and Y * 2^32/180.
                        // A longitude of 90 becomes 1,073,741,824 (2^30), and so does a latitude
                        // of 45.
                        cIndexX[i][0] = (int)(p.X * (4294967296.0 / 360.0));
                        cIndexX[i][1] = (int)(p.Y * (4294967296.0 / 180.0));
                    }
                    break;
                case ShapeIdentifier.MultiPoint:
                case ShapeIdentifier.MultiPointZ:
                // Multipoint files produce no geometry entries.
                case ShapeIdentifier.MultiPointM: break;
                case ShapeIdentifier.Polyline:
                case ShapeIdentifier.PolylineZ:
                case ShapeIdentifier.PolylineM:

                    vIndexX = new int[af.Length][];
                    lIndexX = new int[af.Length][];
                    for (int i = 0; i < af.Length; i++)
                    {
                        vIndexX[i] = new int[af[i].GetVertexCount() * 2];
                        // Each part of n points gives n - 1 segments, so a feature needs (vertices
                        // - parts) segments of two indices each. A feature with parts of 3 and 4
                        // points has 7 vertices and 5 segments: (0,1), (1,2), (3,4), (4,5), (5,6).
                        lIndexX[i] = new int[(af[i].GetVertexCount() - af[i].GetPartCount()) * 2];
                        Polyline curpoly = af[i] as Polyline;
                        for (int pt = 0; pt < curpoly.Points.Count; pt++)
                        {
                            vIndexX[i][pt * 2] = (int)(curpoly.Points[pt].X * (4294967296.0 / 360.0));
                            vIndexX[i][pt * 2 + 1] = (int)(curpoly.Points[pt].Y * (4294967296.0 / 180.0));
                        }

                        int lIdx = 0;
                        for (int pt = 0; pt < curpoly.NumParts; pt++)
                        {
                            int startPoint = curpoly.PartIndices[pt];
                            int endPoint;
                            // The last part runs to the end of the point list; every other part
                            // ends where the next one starts.
                            if (pt == curpoly.NumParts - 1)
                                endPoint = curpoly.NumPoints;
                            else
                                endPoint = curpoly.PartIndices[pt + 1];
                            for (int k = startPoint; k < endPoint - 1; k++)
                            {
                                lIndexX[i][lIdx++] = k;
                                lIndexX[i][lIdx++] = k + 1;
                            }
                        }
                        lIdx = 0;
                    }
                    break;
                case ShapeIdentifier.Polygon:
                case ShapeIdentifier.PolygonZ:
                case ShapeIdentifier.PolygonM:

                    vIndexX = new int[af.Length][];
                    lIndexX = new int[af.Length][];
                    pIndexX = new int[af.Length][];
                    mIndexX = new int[af.Length][];

                    for (int i = 0; i < af.Length; i++)
                    {
                        vIndexX[i] = new int[af[i].GetVertexCount() * 2];
                        lIndexX[i] = new int[(af[i].GetVertexCount() - af[i].GetPartCount()) * 2];
                        Polygon curpoly = af[i] as Polygon;

                        // Features that do not cast to Polygon, or that have no points, are
                        // skipped and leave their slots null.
                        if (curpoly == null || curpoly.Points == null) continue;
                        // The triangulation input uses the raw degree coordinates, not the scaled
                        // ints.
                        TriangleNet.Geometry.Polygon poly = new TriangleNet.Geometry.Polygon();
                        // So we're getting a list of Vertices for each, an array of arrays of the part index for each, and a list of lines that couple two points.
                        for (int pt = 0; pt < curpoly.Points.Count; pt++)
                        {
                            vIndexX[i][pt * 2] = (int)(curpoly.Points[pt].X * (4294967296.0 / 360.0));
                            vIndexX[i][pt * 2 + 1] = (int)(curpoly.Points[pt].Y * (4294967296.0 / 180.0));
                            /*2D flat plane */
                            poly.Add(new Vertex(curpoly.Points[pt].X, curpoly.Points[pt].Y));
                        }

                        int lIdx = 0;
                        for (int pt = 0; pt < curpoly.NumParts; pt++)
                        {
                            int startPoint = curpoly.PartIndices[pt];
                            int endPoint;
                            if (pt == curpoly.NumParts - 1)
                                endPoint = curpoly.NumPoints;
                            else
                                endPoint = curpoly.PartIndices[pt + 1];
                            for (int k = startPoint; k < endPoint - 1; k++)
                            {
                                lIndexX[i][lIdx++] = k;
                                lIndexX[i][lIdx++] = k + 1;

                                // Segments follow the same part boundaries as the outline indices,
                                // so each ring's edges are given to the triangulation as
                                // constraints.
                                poly.Segments.Add(new TriangleNet.Geometry.Segment(poly.Points[k], poly.Points[k + 1]));
                            }
                        }

                        lIdx = 0;

                        var qual = new TriangleNet.Meshing.QualityOptions();
                        qual.MinimumAngle = 25;
                        qual.MaximumArea = .01;
                        // The mesh's own vertex list, not the input point list, becomes the fill
                        // geometry written below.
                        TriangleNet.Mesh mesh = (TriangleNet.Mesh)poly.Triangulate();

                        pIndexX[i] = new int[mesh.Vertices.Count * 2];
                        var verts = mesh.Vertices.ToArray();

                        for (int j = 0; j < mesh.Vertices.Count; j++)
                        {
                            // When the scaled longitude does not fit in an int, the cast can give
                            // a result with the wrong sign; 180, for example, scales to 2^31, one
                            // past Int32.MaxValue. A sign that disagrees with the input is pinned
                            // to the matching int limit.
                            int x = (int)(verts[j].X * (4294967296.0 / 360.0));
                            if (x < 0 && verts[j].X > 0)
                                x = Int32.MaxValue;
                            if (x > 0 && verts[j].X < 0)
                                x = Int32.MinValue;
                            pIndexX[i][j * 2] = x;
                            pIndexX[i][j * 2 + 1] = (int)(verts[j].Y * (4294967296.0 / 180.0));
                        }

                        mIndexX[i] = new int[mesh.Triangles.Count * 3];
                        var tris = mesh.Triangles.ToArray();

                        for (int j = 0; j < mesh.Triangles.Count; j++)
                        {
                            // Each triangle stores the IDs of its three mesh vertices.
                            mIndexX[i][j * 3] = tris[j].GetVertex(0).ID;
                            mIndexX[i][j * 3 + 1] = tris[j].GetVertex(1).ID;
                            mIndexX[i][j * 3 + 2] = tris[j].GetVertex(2).ID;
                        }

                        mesh = null;


                    }
                    break;
                case ShapeIdentifier.NullShape: break;
                case ShapeIdentifier.MultiPatch: break;
                default: break;
            }

            // Point layout: .crx has one int32 record number per point, and .cvx has longitude
            // then latitude for each point.
            if (cIndexX != null)
            {
                var cIndexEntry = zip.CreateEntry(Name + ".crx");
                Stream cIndexFile = cIndexEntry.Open();
                BinaryWriter w = new BinaryWriter(cIndexFile);

                for (int i = 0; i < af.Length; i++)
                {
                    w.Write(af[i].GetRecordNumber());
                }
                w.Close();

                var cFile = zip.CreateEntry(Name + ".cvx");
                Stream pointFile = cFile.Open();
                BinaryWriter p = new BinaryWriter(pointFile);

                for (int i = 0; i < cIndexX.Length; i++)
                {
                    for (int j = 0; j < cIndexX[i].Length; j++)
                        p.Write(cIndexX[i][j]);
                }
                p.Close();
            }

            // Line layout, also used for polygon outlines: .lrx rows of record number, vertex
            // count and segment count; .lvx vertex pairs; .ldx segment index pairs.
            if (lIndexX != null)
            {
                var iIndexEntry = zip.CreateEntry(Name + ".lrx");
                Stream lIndexFile = iIndexEntry.Open();
                BinaryWriter l = new BinaryWriter(lIndexFile);

                // I = LOAD ID
                // F = VERTEX CT
                for (int i = 0; i < af.Length; i++)
                {
                    l.Write(af[i].GetRecordNumber());
                    l.Write(af[i].GetVertexCount());
                    // The segment count is half the number of stored indices.
                    l.Write(lIndexX[i].Length / 2);
                }

                l.Close();

                var iFile = zip.CreateEntry(Name + ".lvx");
                Stream pFile = iFile.Open();
                BinaryWriter d = new BinaryWriter(pFile);

                for (int i = 0; i < vIndexX.Length; i++)
                {
                    for (int j = 0; j < vIndexX[i].Length; j++)
                        d.Write(vIndexX[i][j]);
                }
                d.Close();

                var idx = zip.CreateEntry(Name + ".ldx");
                Stream iidxFile = idx.Open();
                BinaryWriter iw = new BinaryWriter(iidxFile);

                for (int i = 0; i < lIndexX.Length; i++)
                {
                    for (int j = 0; j < lIndexX[i].Length; j++)
                        iw.Write(lIndexX[i][j]);
                }
                iw.Close();
            }

            // Fill layout: .prx rows of record number, mesh vertex count and triangle count; .pvx
            // mesh vertex pairs; .pdx three indices per triangle.
            if (pIndexX != null)
            {
                var iIndexEntry = zip.CreateEntry(Name + ".prx");
                Stream pIndexFile = iIndexEntry.Open();
                BinaryWriter pd = new BinaryWriter(pIndexFile);


                for (int i = 0; i < af.Length; i++)
                {
                    pd.Write(af[i].GetRecordNumber());
                    pd.Write(pIndexX[i].Length / 2);
                    pd.Write(mIndexX[i].Length / 3);
                }

                pd.Close();

                var iFile = zip.CreateEntry(Name + ".pvx");
                Stream pFile = iFile.Open();
                BinaryWriter d = new BinaryWriter(pFile);

                for (int i = 0; i < pIndexX.Length; i++)
                {
                    for (int j = 0; j < pIndexX[i].Length; j++)
                        d.Write(pIndexX[i][j]);
                }
                d.Close();

                var idx = zip.CreateEntry(Name + ".pdx");
                Stream iidxFile = idx.Open();
                BinaryWriter iw = new BinaryWriter(iidxFile);

                for (int i = 0; i < mIndexX.Length; i++)
                {
                    for (int j = 0; j < mIndexX[i].Length; j++)
                        iw.Write(mIndexX[i][j]);
                }
                iw.Close();
            }




            // Create shapefile properties file & metadata
            var jsonMetadataC = zip.CreateEntry("metadata.txt");
            Stream metadataFile = jsonMetadataC.Open();
            // Written after the field statistics are gathered; WriteShapefileMetadataChanges later
            // replaces this same entry.
            shapefileMetadata.ToStream(metadataFile);
            metadataFile.Close();

            // Save spatial index
            var rTreeIndex = zip.CreateEntry(Name + ".rtx", CompressionLevel.Optimal);
            // Each shape is split at the dateline, and every piece gets its own row and a running
            // slot number. A shape crossing the dateline therefore takes two slots, both mapping
            // to its record number.
            BinaryWriter rd = new BinaryWriter(rTreeIndex.Open());

            int tick = 0;
            // The initial capacity allows two pieces per shape; the list grows if more are needed.
            List<int> realIDs = new List<int>(af.Length * 2);
            foreach (var shape in af)
            {
                foreach (var sub in shape.SplitDateline())
                {
                    var bounds = sub.GetBounds();
                    rd.Write(bounds[0]);
                    rd.Write(bounds[1]);
                    rd.Write(bounds[2]);
                    rd.Write(bounds[3]);
                    // tick starts at 0 and rises by one per row, so a slot is also the row's
                    // position in the .rtm map.
                    rd.Write(tick++);
                    realIDs.Add(sub.GetRecordNumber());
                }
            }
            rd.Close();

            // It gets mapped idx [0-n(shapefile)] -> real id
            var rTreeMap = zip.CreateEntry(Name + ".rtm", CompressionLevel.Optimal);
            rd = new BinaryWriter(rTreeMap.Open());
            // One int32 record number per slot, in slot order, matching how RefreshGeometry fills
            // SpatialIndexIDMap.
            realIDs.ForEach(x => rd.Write(x));
            rd.Close();

            // Disposing commits every entry; the archive is then reopened so GenerateMD5 sees the
            // complete file.
            zip.Dispose();

            // Recalculate MD5

            stream = new FileStream(packageFilePath, FileMode.Open);
            zip = new ZipArchive(stream, ZipArchiveMode.Update);
            GURUPK.GenerateMD5(zip);
            zip.Dispose();

            // Refreshes the unassigned list and depth bands from ShapefilePackages, which this
            // method itself does not change.
            UpdateGISLayers();
            Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Done.");


            Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Updating cache...");
            // The shapefile window's cache update runs last, after the package file is complete.
            Program.winMain.winShapefiles.DoCacheUpdate();
            Program.Print(System.Drawing.Color.LawnGreen, "TIGER", "Done.");
        }
    }
}
