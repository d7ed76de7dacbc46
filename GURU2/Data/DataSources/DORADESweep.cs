/*
 * Parses a DORADE radar sweep held in a stream into its header and per-ray blocks, and can also
 * write those blocks back out to a file. Load walks the stream block by block, dispatching on each
 * four-character name and filling the block lists, then pairs the i-th ray, georeference and field
 * block of each product into DORADERay objects and derives a summary RadarInfo. With Rewrite set,
 * each block is re-emitted as it is read through a static writer. The static helpers locate
 * blocks, test endianness and recognize DORADE data without building a sweep. Later calls such as
 * AddMoment, Write and the gate-geometry helpers all rely on the lists that Load filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GURU.Core.IO;

using GURU2.Data;
using System.Data;
using GURU2.Utilities;


namespace GURU2.Data.DataSources
{
    public partial class DORADESweep
    {
        /// <summary>
        /// Block identifiers this class recognizes. SeekBlock and SeekAllBlocks reject any name not
        /// in it, the isDORADE checks test a file's first four characters against it, and GetParams
        /// uses it to find the next block boundary.
        /// </summary>
        public static string[] DORADEBlocks = { "COMM", "SSWB", "VOLD", "RADD", "CFAC", "PARM", "CELV", "CSFD", "SWIB", "ASIB", "RYIB", "RDAT", "QDAT", "XSTF", "NULL", "RKTB",
                                                  "FRAD", "FRIB", "LIDR", "FLIB", "SITU", "ISIT", "INDF", "MINI", "NDDS", "TIME", "WAVE" };

        public const float FLOAT_TOLERANCE = 1e-05f;
        /// <summary>
        /// Degrees per radian (180/π). DTR below is its reciprocal, and calc_elevcorr uses both to
        /// convert angles.
        /// </summary>
        public const float RTD = 57.29578f;
        public const float DTR = 0.017453292f;

        //INPUT PARAMS
        public static double truckHeading=0;
        /// <summary>
        /// -999 means no override. Load replaces the radar position only when both truck
        /// coordinates are above -999, and because these fields are static, that override applies
        /// to every sweep loaded afterwards.
        /// </summary>
        public static double truckLatitude = -999;
        public static double truckLongitude = -999;

        //HEADER
        public Comment CommentBlock = null;
        public SuperSweepIdentification SuperSweepIdentificationBlock = null;
        public VolumeDescription VolumeDescriptionBlock = null;
        /// <summary>
        /// One descriptor per RADD block. Load throws once a second one is added, so this list
        /// holds at most one entry after loading.
        /// </summary>
        public List<DORADESensorDescriptor> SensorDescriptors = new List<DORADESensorDescriptor>();
        public List<RadarDescription> RadarDescriptionBlocks = new List<RadarDescription>();
        public List<ParameterDescription> ParameterDescriptionBlocks = new List<ParameterDescription>();
        public List<CellVectorBlock> CellVectorBlocks = new List<CellVectorBlock>();
        public List<CellSpacingTable> CellSpacingBlocks = new List<CellSpacingTable>();
        public List<CorrectionFactor> CorrectionFactorBlocks = new List<CorrectionFactor>();
        //RECORDS
        public SweepInformation SweepInformationBlock = null;
        public List<RayInformation> RayInformationBlocks = new List<RayInformation>();
        public List<PlatformGeoreference> PlatformGeoreferenceBlocks = new List<PlatformGeoreference>();
        public List<FieldData> FieldDataBlocks = new List<FieldData>();
        public List<ExtraStuff> ExtraStuffBlocks = new List<ExtraStuff>();
        public List<NullBlock> NullBlocks = new List<NullBlock>();

        public RotationAngleTable RotationAngleBlock = null;

        /// <summary>
        /// Rays assembled by Load. RemoveUnorderedElevations prunes only PublicRays, so this list
        /// keeps every ray, and AddMoment indexes it by ray number to size new data arrays.
        /// </summary>
        private List<DORADERay> Rays = new List<DORADERay>();
        public List<DORADERay> PublicRays = new List<DORADERay>();
        public DORADERadarInfo RadarInfo;

        public string Filename;
        public DateTime Time;

        public List<LidarDescription> LidarDescriptionBlocks = new List<LidarDescription>();

        /// <summary>
        /// Loaded parameter descriptions keyed by name. It is the lookup RDAT ingestion depends on
        /// and the set Write emits, and AddMoment adds to it.
        /// </summary>
        public Dictionary<string, ParameterDescription> ParameterDictionary = new Dictionary<string, ParameterDescription>();
        /// <summary>
        /// Field data per product name, in file order, so entry i of each list belongs to ray i.
        /// </summary>
        public Dictionary<string, List<FieldData>> DataByProduct = new Dictionary<string, List<FieldData>>();

        /// <summary>
        /// Count of every block name seen during Load, including names skipped by the default case.
        /// </summary>
        public Dictionary<string, int> DORADEContent = new Dictionary<string, int>();

        /// <summary>
        /// Names of parameters described twice. Their RDAT blocks are skipped rather than ingested.
        /// </summary>
        private List<string> ProductExclusions = new List<string>();

        public bool Rewrite = false;
        public string RewritePath = "";

        public DORADESweep() { }
        /// <summary>
        /// Loads immediately. The parameterless constructor leaves the stream unset, so Load and
        /// GetParams need it assigned before they run.
        /// </summary>
        public DORADESweep(Stream memory)
        {
            this.memory = memory;
            Load();
        }



        Stream memory;

        /// <summary>
        /// When null, every parameter is loaded. Otherwise only PARM and RDAT blocks whose names
        /// appear here are kept. This field is static and shared by all instances.
        /// </summary>
        public static List<string> paramsToLoad;
        public bool isBigEndian = false;
        /// <summary>
        /// Static writer used only when Rewrite is set. It is shared by every instance that
        /// rewrites.
        /// </summary>
        public static DualBinaryWriter bw;
        /// <summary>
        /// Reads blocks until the stream ends, an RKTB block has been read, or any exception
        /// occurs. On an exception the message is printed and everything parsed so far is kept. The
        /// code after the loop then requires a VOLD block, a SWIB block, at least one RADD, PARM
        /// and RYIB block, and runs outside the try, so gaps there throw to the caller.
        /// </summary>
        public void Load()
        {

           memory.Position = 0;
            VariableBinaryReader br = new VariableBinaryReader(memory);

            if (Rewrite) bw = new DualBinaryWriter(new FileStream(RewritePath, FileMode.Create));


            RayOffsets.Clear();
            RayLengths.Clear();
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                try
                {
                    string BlockName = new string(br.ReadChars(4));

                    int BlockLengthWithoutName = br.ReadInt32();

                    // Rewinds over the name and length so each block constructor starts reading at
                    // the block's own name.
                    br.BaseStream.Position -= 8;

                    // A negative length read little-endian is taken to mean the file is
                    // big-endian. The reader is switched for the rest of the stream and the header
                    // is read again.
                    if (BlockLengthWithoutName < 0)
                    {
                        br.SetEndianness(true);
                        isBigEndian = true;

                        BlockName = new string(br.ReadChars(4));

                        BlockLengthWithoutName = br.ReadInt32();

                        br.BaseStream.Position -= 8;
                    }

                    if (DORADEContent.ContainsKey(BlockName))
                        DORADEContent[BlockName]++;
                    else DORADEContent.Add(BlockName, 1);


                    switch (BlockName)
                    {
                        case "COMM":
                            this.CommentBlock = new Comment(br);
                            if (Rewrite) CommentBlock.Write(bw);
                            break;
                        case "SSWB":
                            this.SuperSweepIdentificationBlock = new SuperSweepIdentification(br);
                            if (Rewrite) SuperSweepIdentificationBlock.Write(bw);
                            break;
                        case "VOLD":
                            this.VolumeDescriptionBlock = new VolumeDescription(br);
                            if (Rewrite) VolumeDescriptionBlock.Write(bw);
                            break;
                        case "RADD":
                            var RADD = new RadarDescription(br);
                            if (Rewrite) RADD.Write(bw);
                            this.RadarDescriptionBlocks.Add(RADD);

                            SensorDescriptors.Add(new DORADESensorDescriptor());
                            // This throw is caught by the loop's handler, so reading simply stops
                            // at the second RADD.
                            if (SensorDescriptors.Count > 1) throw new Exception("Multiple sensors not supported!");
                            SensorDescriptors[SensorDescriptors.Count-1].RADD = RADD;

                            break;
                        case "PARM":
                            var PARM = new ParameterDescription(br);
                            if (Rewrite) PARM.Write(bw);

                            // A PARM must come after a RADD, since it is attached to the last
                            // sensor descriptor. Without one, the index is out of range and the
                            // load loop stops.
                            if (paramsToLoad == null || paramsToLoad.Contains(PARM.Name))
                            {
                                if (!ParameterDictionary.ContainsKey(PARM.Name))
                                {
                                    this.ParameterDescriptionBlocks.Add(PARM);
                                    this.ParameterDictionary.Add(PARM.Name, PARM);

                                    SensorDescriptors[SensorDescriptors.Count - 1].PARM.Add(PARM);
                                }
                                else
                                {
                                    // On the second occurrence of a name, the name is excluded and
                                    // the earlier description is removed from the list, the
                                    // dictionary and the sensor. The parameter therefore vanishes
                                    // completely, and its RDAT blocks are skipped.
                                    ProductExclusions.Add(PARM.Name);
                                    //IGNORING DUPLICATE PARM DESCRIPTIONS IF CONSECUTIVE BLOCKS ARE DUPLICATES
                                    int duplicatePARMIndex = 0;
                                    for (; duplicatePARMIndex < ParameterDescriptionBlocks.Count; duplicatePARMIndex++)
                                        if (ParameterDescriptionBlocks[duplicatePARMIndex].Name == PARM.Name) break;
                                    ParameterDescriptionBlocks.RemoveAt(duplicatePARMIndex);
                                    ParameterDictionary.Remove(PARM.Name);

                                    duplicatePARMIndex = 0;

                                    for (; duplicatePARMIndex < SensorDescriptors[SensorDescriptors.Count- 1].PARM.Count; duplicatePARMIndex++)
                                        if (SensorDescriptors[SensorDescriptors.Count - 1].PARM[duplicatePARMIndex].Name == PARM.Name) break;

                                    SensorDescriptors[SensorDescriptors.Count - 1].PARM.RemoveAt(duplicatePARMIndex);

                                }
                            }
                            break;
                        case "CELV":
                            var CELV = new CellVectorBlock(br);
                            if (Rewrite) CELV.Write(bw);
                            this.CellVectorBlocks.Add(CELV);

                            SensorDescriptors[SensorDescriptors.Count - 1].CELV = CELV;
                            break;
                        case "CSFD":
                            var CSFD = new CellSpacingTable(br);
                            if (Rewrite) CSFD.Write(bw);

                            this.CellSpacingBlocks.Add(CSFD);

                            SensorDescriptors[SensorDescriptors.Count - 1].CSFD = CSFD;
                            break;
                        case "CFAC":
                            var CFAC = new CorrectionFactor(br);
                            if (Rewrite) CFAC.Write(bw);

                            this.CorrectionFactorBlocks.Add(CFAC);
                            break;
                        case "SWIB":
                            var SWIB = new SweepInformation(br);
                            this.SweepInformationBlock = SWIB;
                            if (Rewrite) SWIB.Write(bw);
                            break;
                        case "RYIB":
                            RayInformation ryib = new RayInformation(br);

                            RayInformationBlocks.Add(ryib);
                            if (Rewrite) ryib.Write(bw);

                            break;
                        case "ASIB":
                            PlatformGeoreference aero = new PlatformGeoreference(br);

                            if (Rewrite) aero.Write(bw);
                            PlatformGeoreferenceBlocks.Add(aero);

                            break;
                        case "RDAT":

                            FieldData RDAT = new FieldData(br);

                            // Ingestion looks up the parameter by name. If an RDAT has no matching
                            // PARM, the lookup throws and stops the load.
                            if (!ProductExclusions.Contains(RDAT.Name)&&(paramsToLoad == null || paramsToLoad.Contains(RDAT.Name)))
                            {
                                // Compression is taken from the first RADD for every field, and
                                // bad-data values from the field's own PARM.
                                RDAT.IngestData(br, ParameterDictionary[RDAT.Name], RadarDescriptionBlocks[0].DataCompression, ParameterDictionary[RDAT.Name].BadData);

                                FieldDataBlocks.Add(RDAT);

                                if (!DataByProduct.ContainsKey(RDAT.Name))
                                    DataByProduct.Add(RDAT.Name, new List<FieldData>());

                                DataByProduct[RDAT.Name].Add(RDAT);

                                if (Rewrite) RDAT.Write(bw);

                            }
                            else
                            {
                                if (BlockLengthWithoutName <= 0)
                                    throw new InvalidDataException("Invalid block length for " + BlockName + ".");
                                // Moves back 16 bytes and then forward by the block length,
                                // skipping this field without ingesting its cells.
                                br.BaseStream.Position -= 16;
                                br.BaseStream.Position += BlockLengthWithoutName;
                            }
                            break;
                        case "NULL":
                            var NULL = new NullBlock(br);
                            if (Rewrite) NULL.Write(bw);

                            this.NullBlocks.Add(NULL);
                            break;
                        case "RKTB":
                            this.RotationAngleBlock = new RotationAngleTable(br);
                            break;
                        case "LIDR":
                            LidarDescriptionBlocks.Add(new LidarDescription(br));
                            break;
                        default:
                            // An unknown block with a non-positive length cannot be skipped.
                            // Throwing here ends the load through the catch.
                            if (BlockLengthWithoutName <= 0)
                                throw new InvalidDataException("Invalid block length for " + BlockName + ".");
                            br.BaseStream.Position += BlockLengthWithoutName;
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    break;
                }

                // The rotation-angle table is treated as the end of the sweep, so any blocks after
                // it are never read.
                if (RotationAngleBlock != null)
                {
                    break;
                }
            }

            // Finishes a rewrite by computing each ray's byte length from its RYIB, ASIB and
            // product blocks. The RKTB block is appended at the end, and the stored RKTB location,
            // size and type count and the file size are patched in at their recorded positions.
            // Those static values must already be set, and an ASIB and one entry per product are
            // needed for every ray.
            if (Rewrite)
            {
                for (int i = 0; i < RayInformationBlocks.Count(); i++)
                {
                    int len = 0;
                    len += RayInformationBlocks[i].Length;
                    len += PlatformGeoreferenceBlocks[i].Length;

                    foreach (var prod in DataByProduct.Keys)
                    {
                        len += DataByProduct[prod][i].Length;
                    }

                    RayLengths.Add(len);
                }

                bw.BaseStream.Position = bw.BaseStream.Length;
                RotationAngleBlock.Write(bw);

                bw.BaseStream.Position = SSWBKeyTableLocation;

                bw.Write(RKTBLocation);
                bw.Write(RKTBSize);
                bw.Write(RKTBTypes);

                bw.BaseStream.Position = FileSizePos;

                bw.Write(FileSize);

                bw.Close();
            }

            DateTime ScanDateTime = new DateTime(VolumeDescriptionBlock.Year, VolumeDescriptionBlock.Month, VolumeDescriptionBlock.Day,
                                                  RayInformationBlocks[0].Hour, RayInformationBlocks[0].Minute, RayInformationBlocks[0].Second);

            // Applies only to sweeps whose first-ray time falls strictly between the two fixed
            // dates. Four parameter names are renamed consistently across the PARM blocks, field
            // blocks and both dictionaries, and then ZDR is flipped.
            if (ScanDateTime > new DateTime(2011, 5, 23) && ScanDateTime < new DateTime(2011, 5, 25))
            {
                Dictionary<string, string> remaps = new Dictionary<string, string>();
                remaps.Add("DZH2", "DBZHC");
                remaps.Add("RHO2", "RHOHV");
                remaps.Add("DR2", "ZDR");
                remaps.Add("VEL2", "VEL");

                foreach (ParameterDescription PARM in ParameterDescriptionBlocks)
                {
                    if (remaps.Keys.Contains(PARM.Name))
                    {
                        // The name changes on the field blocks as well as on the dictionaries, so
                        // FieldDataBlocks, DataByProduct and ParameterDictionary agree afterwards.
                        FieldDataBlocks.ForEach(x => { if (x.Name == PARM.Name) x.Name = remaps[x.Name]; });
                        List<FieldData> temp = DataByProduct[PARM.Name];
                        DataByProduct.Remove(PARM.Name);
                        ParameterDictionary.Remove(PARM.Name);
                        PARM.Name = remaps[PARM.Name];
                        ParameterDictionary.Add(PARM.Name, PARM);
                        DataByProduct.Add(PARM.Name, temp);
                    }
                }

                // Every field named ZDR is affected, whether it was renamed or was already called
                // ZDR.
                IEnumerable<FieldData> ZDRFieldDatum = FieldDataBlocks.Where(x => x.Name == "ZDR");

                foreach (FieldData FieldDatum in ZDRFieldDatum)
                {
                    for (int i = 0; i < FieldDatum.Data.Length; i++)
                    {
                        // Missing cells (-∞ or NaN) are left as they are. Every other value
                        // becomes 2 − x, so 0.5 becomes 1.5 and 3.0 becomes -1.0.
                        if (!float.IsNegativeInfinity(FieldDatum.Data[i]) && !float.IsNaN(FieldDatum.Data[i]))
                            FieldDatum.Data[i] = (-1 * FieldDatum.Data[i]) + 2;
                    }
                }
            }

            // Ray i is made from the i-th RYIB, the i-th ASIB and the i-th field block of each
            // product. This assumes the blocks appear ray by ray in file order. Any product or
            // ASIB list shorter than the RYIB list leaves later rays without those entries.
            for (int i = 0; i < RayInformationBlocks.Count; i++)
            {
                DORADERay ray = new DORADERay();
                ray.SourceIdx = i;
                if (i < RayInformationBlocks.Count) ray.RYIB = RayInformationBlocks[i];
                foreach (var prod in DataByProduct.Keys)
                    if (i < DataByProduct[prod].Count) ray.Products.Add(prod, DataByProduct[prod][i]);
                if (i < PlatformGeoreferenceBlocks.Count) ray.ASIB = PlatformGeoreferenceBlocks[i];
                Rays.Add(ray);
                PublicRays.Add(ray);
            }

            if (ParameterDictionary.Count == 0)
            {
                throw new Exception("No parameters found.");
            }

            RadarInfo = new DORADERadarInfo();
            RadarInfo.Name = SensorDescriptors[0].RADD.RadarName;
            RadarInfo.Latitude = RadarDescriptionBlocks[0].Latitude;
            RadarInfo.Longitude = RadarDescriptionBlocks[0].Longitude;

            // A first-RADD latitude outside ±90 is treated as invalid, and the position falls back
            // to the first ray's georeference block.
            if (RadarInfo.Latitude > 90
                || RadarInfo.Latitude < -90)
            {
                RadarInfo.Latitude = Rays[0].ASIB.Latitude;
                RadarInfo.Longitude = Rays[0].ASIB.Longitude;
            }

            if (truckLatitude>-999 && truckLongitude > -999)
            {
                RadarInfo.Latitude = truckLatitude;
                RadarInfo.Longitude = truckLongitude;
            }

            // The stored altitude is multiplied by 1000, so 0.35 becomes 350.
            RadarInfo.AltitudeMSL = RadarDescriptionBlocks[0].Altitude * 1000;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            RadarInfo.BeamWidth = SensorDescriptors[0].RADD.HorizintalBeamWidth;
            // The first frequency is scaled by 1e9, so 5.5 becomes 5.5e9. The two interpulse
            // periods are scaled by 0.001.
            RadarInfo.Frequency = 1000000000.0 * SensorDescriptors[0].RADD.Frequencies[0];
            RadarInfo.PRT1 = SensorDescriptors[0].RADD.InterpulsePeriods[0] * 0.001;
            RadarInfo.PRT2 = SensorDescriptors[0].RADD.InterpulsePeriods[1] * 0.001;
            RadarInfo.NyquistVelocity = SensorDescriptors[0].RADD.NyquistVelocity;
            RadarInfo.FixedAngle = (SweepInformationBlock.FixedAngle);
            RadarInfo.PulseWidth = (ParameterDescriptionBlocks[0].PulseWidth);
            RadarInfo.NumHits = (ParameterDescriptionBlocks[0].Samples);
            RadarInfo.StartTime = new DateTime(VolumeDescriptionBlock.Year, VolumeDescriptionBlock.Month, VolumeDescriptionBlock.Day,
                                                  RayInformationBlocks[0].Hour, RayInformationBlocks[0].Minute, RayInformationBlocks[0].Second);
            // Stop time combines the volume's date with the VOLD time of day, while start time
            // uses the first ray's time of day.
            RadarInfo.StopTime = new DateTime(VolumeDescriptionBlock.Year, VolumeDescriptionBlock.Month, VolumeDescriptionBlock.Day,
                                                  VolumeDescriptionBlock.Hour, VolumeDescriptionBlock.Minute, VolumeDescriptionBlock.Second);

            RadarInfo.VolNum = VolumeDescriptionBlock.VolumeNumber;
            RadarInfo.SwpNum = SweepInformationBlock.SweepNumber;

            Time = RadarInfo.StartTime;

            // Surveillance scans are reported as PPI. Any mode other than PPI, surveillance or RHI
            // maps to NULL.
            if (SensorDescriptors[0].RADD.ScanMode == DORADEScanMode.PPI || SensorDescriptors[0].RADD.ScanMode == DORADEScanMode.Surveillance)
                RadarInfo.ScanType = ScanType.PPI;
            else if (SensorDescriptors[0].RADD.ScanMode == DORADEScanMode.RHI) this.RadarInfo.ScanType = ScanType.RHI;
            else this.RadarInfo.ScanType = ScanType.NULL;

            // A parameter named "VE-mobil" is the only thing that marks the deployment as mobile.
            if (ParameterDictionary.ContainsKey("VE-mobil"))
                RadarInfo.Deploy = Deployment.Mobile;
            else RadarInfo.Deploy = Deployment.Fixed;


        }

        private void UpdateLoadCounts(int InitialLine)
        {
        }

        /// <summary>
        /// Returns the byte offset of the first block named Block, or -1 in three cases: the name
        /// is not in DORADEBlocks, a block with a non-positive length is met before the match, or
        /// the end is reached. The shared stream's position is reset to 0 before returning,
        /// whatever the result.
        /// </summary>
        public static long SeekBlock(string Block, DataFile df)
        {
            if (!DORADEBlocks.Contains(Block)) return -1;
            VariableBinaryReader br = new VariableBinaryReader(df.DecompressedStream);
            string BlockName = new string(br.ReadChars(4));
            int BlockLengthWithoutName = br.ReadInt32();

            br.BaseStream.Position -= 8;
            // Same endianness test as Load. The switch affects only this local reader.
            if (BlockLengthWithoutName < 0)
            {
                br.SetEndianness(true);

                BlockName = new string(br.ReadChars(4));
                BlockLengthWithoutName = br.ReadInt32();

                br.BaseStream.Position -= 8;
            }

            // The loop rewinds after each header and advances past a block only when its name does
            // not match. When it exits on a match, the position is therefore that block's start.
            // If the first block already matches, the loop never runs and 0 is returned.
            while (!BlockName.Equals(Block) && br.BaseStream.Position < br.BaseStream.Length)
            {
                BlockName = new string(br.ReadChars(4));
                BlockLengthWithoutName = br.ReadInt32();

                br.BaseStream.Position -= 8;
                if (!BlockName.Equals(Block))
                {
                    if (BlockLengthWithoutName <= 0)
                    {
                        br.BaseStream.Position = 0;
                        return -1;
                    }
                    br.BaseStream.Position += BlockLengthWithoutName;
                }

            }

            if (br.BaseStream.Position < br.BaseStream.Length)
            {
                long ret = br.BaseStream.Position;
                br.BaseStream.Position = 0;
                return ret;
            }
            else
            {
                br.BaseStream.Position = 0;
                return -1;
            }
        }

        /// <summary>
        /// Collects the start offsets of every block named Block, in file order. Scanning stops at
        /// the first non-positive length, which keeps a match at that point but nothing after it.
        /// The stream is rewound to 0 before returning.
        /// </summary>
        public static List<long> SeekAllBlocks(string Block, DataFile df)
        {
            List<long> offsets = new List<long>();
            if (!DORADEBlocks.Contains(Block)) return new List<long>();
            VariableBinaryReader br = new VariableBinaryReader(df.DecompressedStream);
            string BlockName = new string(br.ReadChars(4));
            int BlockLengthWithoutName = br.ReadInt32();

            br.BaseStream.Position -= 8;
            if (BlockLengthWithoutName < 0)
            {
                br.SetEndianness(true);

                BlockName = new string(br.ReadChars(4));
                BlockLengthWithoutName = br.ReadInt32();

                br.BaseStream.Position -= 8;
            }

            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                BlockName = new string(br.ReadChars(4));
                BlockLengthWithoutName = br.ReadInt32();

                br.BaseStream.Position -= 8;
                if (BlockName.Equals(Block)) offsets.Add(br.BaseStream.Position);
                if (BlockLengthWithoutName <= 0) break;
                br.BaseStream.Position += BlockLengthWithoutName;
            }

            br.BaseStream.Position = 0;
            return offsets;

        }

        /// <summary>
        /// Reads the first block's length little-endian. A value of zero or below is reported as
        /// big-endian. The 8-byte rewind leaves the stream position where it started.
        /// </summary>
        public static bool BigEndian(DataFile df)
        {
            VariableBinaryReader br = new VariableBinaryReader(df.DecompressedStream);
            string BlockName = new string(br.ReadChars(4));
            int BlockLengthWithoutName = br.ReadInt32();

            br.BaseStream.Position -= 8;

            if (BlockLengthWithoutName > 0) return false;
            else return true;
        }

        /// <summary>
        /// Values that the rewrite step in Load and the Write method patch into the output: the
        /// position of the file-size field, the file size, the key-table position in the SSWB
        /// block, and the RKTB offset, size and type count. They are static, so they are shared by
        /// every sweep.
        /// </summary>
        public static int FileSizePos = 0, FileSize = 0, SSWBKeyTableLocation = 0, RKTBLocation = 0, RKTBSize = 0, RKTBTypes = 2;

        /// <summary>
        /// Adds the correction to every ray's azimuth and normalizes the result with
        /// AngleMath.BoundAngle. RadarInfo and PublicRays entries that share these RYIB objects see
        /// the change.
        /// </summary>
        public void CorrectHeading(double Correction)
        {
            foreach (RayInformation ryib in RayInformationBlocks)
            {
                ryib.Azimuth += (float)Correction;
                ryib.Azimuth = (float)AngleMath.BoundAngle(ryib.Azimuth);
            }
        }

        /// <summary>
        /// Updates both the first RADD block, so a later Write carries the new position, and the
        /// derived RadarInfo.
        /// </summary>
        public void SetLocation(double Latitude, double Longitude)
        {
            RadarDescriptionBlocks[0].Latitude = (float)Latitude;
            RadarDescriptionBlocks[0].Longitude = (float)Longitude;
            RadarInfo.Latitude = Latitude;
            RadarInfo.Longitude = Longitude;
        }

        /// <summary>
        /// Creates a new product named ID for every ray, with all cells set to -∞. The description
        /// is copied from the parameter at position 0 of the dictionary's enumeration; name, scale,
        /// bias, Nyquist velocity and units are replaced, and thresholding is cleared. The new
        /// product is added only to ParameterDictionary and DataByProduct, which is what Write
        /// iterates. Adding an ID that already exists throws.
        /// </summary>
        public void AddMoment(string ID, float scale, float bias, float nyquist, string units)
        {
            string template_moment_id = ParameterDictionary.Keys.ElementAt(0);

            ParameterDescription newParam = new ParameterDescription();
            // Mostly duplicating one of the DORADE parameters, but making sure units is the one provided (dbz/velocity typically for CM1 simulations).
            newParam.BadData = ParameterDictionary[template_moment_id].BadData;
            newParam.CellCount = ParameterDictionary[template_moment_id].CellCount;
            newParam.ConfigurationName = ParameterDictionary[template_moment_id].ConfigurationName;
            newParam.ConfigurationNumber = ParameterDictionary[template_moment_id].ConfigurationNumber;
            newParam.CriteriaNames = ParameterDictionary[template_moment_id].CriteriaNames;
            newParam.DataFormat = ParameterDictionary[template_moment_id].DataFormat;
            newParam.Description = ParameterDictionary[template_moment_id].Description;
            newParam.ExtensionNumber = ParameterDictionary[template_moment_id].ExtensionNumber;
            newParam.ID = ParameterDictionary[template_moment_id].ID;
            newParam.IntendedLength = ParameterDictionary[template_moment_id].IntendedLength;
            newParam.InterpulseTime = ParameterDictionary[template_moment_id].InterpulseTime;
            newParam.Length = ParameterDictionary[template_moment_id].Length;
            newParam.MetersBetweenCells = ParameterDictionary[template_moment_id].MetersBetweenCells;
            newParam.MetersToFirstCell = ParameterDictionary[template_moment_id].MetersToFirstCell;
            newParam.MKSConversion = ParameterDictionary[template_moment_id].MKSConversion;
            newParam.Name = ID;
            newParam.NumCriteria = ParameterDictionary[template_moment_id].NumCriteria;
            newParam.NumQNames = ParameterDictionary[template_moment_id].NumQNames;
            newParam.NyquistVelocity = nyquist;
            newParam.OffsetToData = ParameterDictionary[template_moment_id].OffsetToData;
            newParam.ParameterBias = bias;
            newParam.ParameterScale = scale;
            newParam.Polarization = ParameterDictionary[template_moment_id].Polarization;
            newParam.PulseWidth = ParameterDictionary[template_moment_id].PulseWidth;
            newParam.QDataNames = ParameterDictionary[template_moment_id].QDataNames;
            newParam.ReceiverBandwidth = ParameterDictionary[template_moment_id].ReceiverBandwidth;
            newParam.Samples = ParameterDictionary[template_moment_id].Samples;
            newParam.ThresholdField = "";
            newParam.ThresholdValue = 0;
            newParam.TransmittedFrequency = ParameterDictionary[template_moment_id].TransmittedFrequency;
            newParam.Units = units;

            ParameterDictionary.Add(ID, newParam);

            List<FieldData> newDataCollection = new List<FieldData>();

            for (int r = 0; r < RayInformationBlocks.Count(); r++)
            {
                FieldData newData = new FieldData();
                newData.ID = "RDAT";
                newData.Name = ID;
                // Each array matches the cell count of the template product on the same ray, taken
                // from the private Rays list. Every ray must therefore carry that product.
                newData.Data = new float[Rays[r].Products[template_moment_id].Data.Length];
                newData.parm = newParam;
                newData.DataFormat = newParam.DataFormat;
                for (int i = 0; i < newData.Data.Length; i++)
                    newData.Data[i] = float.NegativeInfinity;
                newDataCollection.Add(newData);
            }

            // The empty list that is added is immediately replaced, so the product ends up holding
            // one -∞ block per RYIB.
            DataByProduct.Add(ID, new List<FieldData>());
            DataByProduct[ID] = newDataCollection;
        }

        /// <summary>
        /// Works like the overload above, but copies the description from the given prototype and
        /// gives every ray an array of exactly `gates` cells, independent of the existing products.
        /// </summary>
        public void AddMoment(string ID, float scale, float bias, float nyquist, string units, ParameterDescription prototype, int gates)
        {
            ParameterDescription newParam = new ParameterDescription();
            // Mostly duplicating one of the DORADE parameters, but making sure units is the one provided (dbz/velocity typically for CM1 simulations).
            newParam.BadData = prototype.BadData;
            newParam.CellCount = prototype.CellCount;
            newParam.ConfigurationName = prototype.ConfigurationName;
            newParam.ConfigurationNumber = prototype.ConfigurationNumber;
            newParam.CriteriaNames = prototype.CriteriaNames;
            newParam.DataFormat = prototype.DataFormat;
            newParam.Description = prototype.Description;
            newParam.ExtensionNumber = prototype.ExtensionNumber;
            newParam.ID = prototype.ID;
            newParam.IntendedLength = prototype.IntendedLength;
            newParam.InterpulseTime = prototype.InterpulseTime;
            newParam.Length = prototype.Length;
            newParam.MetersBetweenCells = prototype.MetersBetweenCells;
            newParam.MetersToFirstCell = prototype.MetersToFirstCell;
            newParam.MKSConversion = prototype.MKSConversion;
            newParam.Name = ID;
            newParam.NumCriteria = prototype.NumCriteria;
            newParam.NumQNames = prototype.NumQNames;
            newParam.NyquistVelocity = nyquist;
            newParam.OffsetToData = prototype.OffsetToData;
            newParam.ParameterBias = bias;
            newParam.ParameterScale = scale;
            newParam.Polarization = prototype.Polarization;
            newParam.PulseWidth = prototype.PulseWidth;
            newParam.QDataNames = prototype.QDataNames;
            newParam.ReceiverBandwidth = prototype.ReceiverBandwidth;
            newParam.Samples = prototype.Samples;
            newParam.ThresholdField = "";
            newParam.ThresholdValue = 0;
            newParam.TransmittedFrequency = prototype.TransmittedFrequency;
            newParam.Units = units;

            ParameterDictionary.Add(ID, newParam);

            List<FieldData> newDataCollection = new List<FieldData>();

            for (int r = 0; r < RayInformationBlocks.Count(); r++)
            {
                FieldData newData = new FieldData();
                newData.ID = "RDAT";
                newData.Name = ID;
                newData.Data = new float[gates];
                newData.parm = newParam;
                newData.DataFormat = newParam.DataFormat;
                for (int i = 0; i < newData.Data.Length; i++)
                    newData.Data[i] = float.NegativeInfinity;
                newDataCollection.Add(newData);
            }

            DataByProduct.Add(ID, new List<FieldData>());
            DataByProduct[ID] = newDataCollection;
        }

        /// <summary>
        /// Writes blocks in a fixed order: SSWB, VOLD, the first RADD, each PARM in dictionary
        /// order, the first CELV and CFAC, then SWIB. Next come, for each ray, its RYIB, ASIB and
        /// one block per product, followed by the first NULL block and the RKTB table at the end.
        /// Finally the key-table entry and file size are patched at their static positions. Every
        /// one of those lists must be non-empty, and every product needs an entry for each ray.
        /// </summary>
        public void Write(string path, bool isBigEndian)
        {
            DualBinaryWriter writer = new DualBinaryWriter(new FileStream(path, FileMode.Create));

            SuperSweepIdentificationBlock.Write(writer);
            VolumeDescriptionBlock.Write(writer);
            RadarDescriptionBlocks[0].Write(writer);

            foreach (var k in ParameterDictionary.Keys)
                ParameterDictionary[k].Write(writer);

            CellVectorBlocks[0].Write(writer);
            CorrectionFactorBlocks[0].Write(writer);

            SweepInformationBlock.Write(writer);

            RayLengths.Clear();
            RayOffsets.Clear();


            for (int i = 0; i < RayInformationBlocks.Count(); i++)
            {
                int len = 0;
                RayInformationBlocks[i].Write(writer);
                len += RayInformationBlocks[i].Length;

                PlatformGeoreferenceBlocks[i].Write(writer);
                len += PlatformGeoreferenceBlocks[i].Length;

                foreach (var prod in DataByProduct.Keys)
                {
                    DataByProduct[prod][i].Write(writer);
                    len += DataByProduct[prod][i].Length;
                }

                // RayLengths records the total byte length of each ray's blocks, in ray order.
                RayLengths.Add(len);
            }

            NullBlocks[0].Write(writer);
            writer.BaseStream.Position = writer.BaseStream.Length;
            RotationAngleBlock.Write(writer);
            writer.BaseStream.Position = SSWBKeyTableLocation;

            writer.Write(RKTBLocation);
            writer.Write(RKTBSize);
            writer.Write(RKTBTypes);

            writer.BaseStream.Position = FileSizePos;

            writer.Write(FileSize);

            writer.Close();
        }

        /// <summary>
        /// Lists parameter names from the start of the stream up to the first RYIB block without
        /// fully loading the sweep. Unlike Load, it flips the reader's endianness only for the
        /// block whose length reads negative, and it stops at any zero or still-negative length.
        /// </summary>
        public List<string> GetParams()
        {
            memory.Position = 0;
            VariableBinaryReader br = new VariableBinaryReader(memory);

            List<string> paramStrings = new List<string>();

            while (br.BaseStream.Position <= br.BaseStream.Length - 8)
            {

                string BlockName = new string(br.ReadChars(4));
                int BlockLengthWithoutName = br.ReadInt32();

                if (BlockLengthWithoutName == 0)
                {
                    //LAP SWEEP
                    break;
                }

                if (BlockLengthWithoutName < 0)
                {
                    br.BaseStream.Position -= 4;
                    br.isBigEndian = !br.isBigEndian;
                    BlockLengthWithoutName = br.ReadInt32();
                }

                if (BlockLengthWithoutName <= 0)
                {
                    break;
                }

                br.BaseStream.Position -= 8;

                switch (BlockName)
                {
                    case "PARM":
                        var PARM = new ParameterDescription(br);
                        paramStrings.Add(PARM.Name);
                        break;
                    case "RYIB":
                        return paramStrings;
                    default:
                        br.BaseStream.Position += BlockLengthWithoutName;

                        // After skipping by the stated length, if the four bytes there are not a
                        // known block name, the reader slides forward one byte at a time until it
                        // finds one or nears the end. Reading 4 bytes and then stepping back 3
                        // gives a net move of 1. The final 4-byte rewind leaves the reader at the
                        // found name.
                        string name = new string(br.ReadChars(4));

                        while (!DORADEBlocks.Contains(name) && br.BaseStream.Position < br.BaseStream.Length - 4)
                        {
                            br.BaseStream.Position -= 3;
                            name = new string(br.ReadChars(4));
                        }

                        br.BaseStream.Position -= 4;
                        break;
                }
            }
            return paramStrings;
        }

        /// <summary>
        /// Range to the given gate. The CELV distance table takes precedence; otherwise the first
        /// CSFD spacing is applied uniformly, so with a first distance of 150 and a spacing of 75,
        /// gate 4 gives 450. Returns -1 when neither block exists.
        /// </summary>
        public double GetGateRange(int gate)
        {
            if (SensorDescriptors[0].CELV != null) return SensorDescriptors[0].CELV.CellDistances[gate];
            else if(SensorDescriptors[0].CSFD!=null)
                return SensorDescriptors[0].CSFD.DistanceToFirst + (SensorDescriptors[0].CSFD.CellSpacings[0] * gate);
            else return -1;
        }

        public double GetGateStart()
        {
            if (SensorDescriptors[0].CELV != null) return SensorDescriptors[0].CELV.CellDistances[0];
            else if (SensorDescriptors[0].CSFD != null)
                return SensorDescriptors[0].CSFD.DistanceToFirst;
            else return -1;
        }
        /// <summary>
        /// Shifts every CELV distance, or only the CSFD first distance when there is no CELV.
        /// Either way, all gate ranges move by the correction.
        /// </summary>
        public void CorrectGateStart(double Correction)
        {
            if (SensorDescriptors[0].CELV != null)
                for (int i = 0; i < SensorDescriptors[0].CELV.CellDistances.Length; i++)
                    SensorDescriptors[0].CELV.CellDistances[i] += (float)Correction;
            else if (SensorDescriptors[0].CSFD != null)
                SensorDescriptors[0].CSFD.DistanceToFirst += (float)Correction;
        }

        /// <summary>
        /// With a CELV table, the gate size is the gap between the first two distances, so the
        /// table needs at least two cells.
        /// </summary>
        public double GetGateSize()
        {
            if (SensorDescriptors[0].CELV != null) return SensorDescriptors[0].CELV.CellDistances[1] - SensorDescriptors[0].CELV.CellDistances[0];
            else if (SensorDescriptors[0].CSFD != null)
                return SensorDescriptors[0].CSFD.CellSpacings[0];
            else return -1;
        }

        /// <summary>
        /// Returns an elevation in degrees corrected for a Gaussian beam whose half-power width is
        /// RadarInfo.BeamWidth. Returns -∞ when the width is not positive.
        /// </summary>
        public float calc_elevcorr(float elev)
        {
            float alpha = 0.0f, ang_r = 0.0f;
            double elev_corr = double.NegativeInfinity;

            if (RadarInfo.BeamWidth <= 0)
            {
                return float.NegativeInfinity;
            }
            else
            {
                ang_r = DTR * elev;

                // Gaussian beam parameter from the beam width in radians. For a 1° beam this is
                // 2·√ln2 / 0.01745, about 95.4.
                alpha = (float)Math.Abs(2.0 * Math.Sqrt(Math.Log(2.0)) / (DTR * RadarInfo.BeamWidth));
                // Angles at or below zero, and angles of π or more after wrapping down by 2π, use
                // the erf value directly. Angles strictly between 0 and π use 2 minus it.
                if (ang_r <= 0.0 || ang_r >= Math.PI)
                {
                    if (ang_r >= Math.PI)
                        ang_r -= ((float)(2.0 * Math.PI));
                    elev_corr = RTD * (ang_r + 1.0 / ((Math.Sqrt(Math.PI) * alpha) * Math.Exp(alpha * alpha * ang_r * ang_r) * erf(Math.Abs(alpha * ang_r))));
                }
                else
                    elev_corr = RTD * (ang_r + 1.0 / ((Math.Sqrt(Math.PI) * alpha) * Math.Exp(alpha * alpha * ang_r * ang_r) * (2.0 - erf(Math.Abs(alpha * ang_r)))));

                return ((float)elev_corr);
            }
        }
        /// <summary>
        /// Returns values of the complementary error function from a fitted polynomial: exactly 1
        /// at 0, approaching 0 for large positive x, and approaching 2 for large negative x through
        /// the 2 − ans step.
        /// </summary>
        private static double erf(double x)
        {
            double z;
            double ans;

            double result = 1.0;
            z = Math.Abs(x);

            if (z <= 0)
                return result;

            double t = 1.0 / (1.0 + 0.5 * z);
            ans = t * Math.Exp(-z * z + -1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            if (x < 0) ans = 2.0 - ans;
            return ans;
        }


        /// <summary>
        /// Sample standard deviation with an n − 1 divisor. An empty sequence returns 0. A single
        /// value divides zero by zero and yields NaN. The sequence is enumerated several times.
        /// </summary>
        public static double CalculateStdDev(IEnumerable<double> values)
        {
            double ret = 0;
            if (values.Count() > 0)
            {
                //Compute the Average
                double avg = values.Average();
                //Perform the Sum of (value-avg)_2_2
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                //Put it all together
                ret = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return ret;
        }

        /// <summary>
        /// Removes rays from PublicRays whose elevation does not advance in the sweep's overall
        /// direction, and returns how many were removed. Rays is left untouched.
        /// </summary>
        public int RemoveUnorderedElevations(bool Up)
        {
            List<int> UnorderedStarts = new List<int>();
            List<int> UnorderedLengths = new List<int>();
            if (Up)
            {
                UnorderedStarts.Add(0);
                UnorderedLengths.Add(1);
                for (int i = 0; i < PublicRays.Count - 1; i++)
                {
                    double change = PublicRays[i + 1].RYIB.Elevation - PublicRays[i].RYIB.Elevation;
                    if (change > 0)
                    {
                        UnorderedLengths[UnorderedLengths.Count - 1]++;
                    }
                    else
                    {
                        UnorderedStarts.Add(i + 1);
                        UnorderedLengths.Add(1);
                    }
                }
            }

            int order = 1;
            int count = 0;

            int testIndexBegin = 0;
            // The direction is judged between ray 0 and ray 10, or the last ray if there are
            // fewer. A separation above 180 degrees means elevations are decreasing. An empty list
            // returns 0.
            int testIndexEnd = Math.Min(10, PublicRays.Count - 1);
            if (testIndexEnd == -1) return 0;
            if (AngleMath.GetClockwiseAzimuthalSeparation(PublicRays[testIndexBegin].RYIB.Elevation, PublicRays[testIndexEnd].RYIB.Elevation) > 180) order = -1;

            if (order == 1)
            {
                double stepsize = 0;

                for (int i = 0; i < PublicRays.Count() - 1; i++)
                {
                    stepsize = AngleMath.GetClockwiseAzimuthalSeparation(PublicRays[i].RYIB.Elevation, PublicRays[i + 1].RYIB.Elevation);

                    // Every following ray whose step from ray i is either above 180 degrees or
                    // below 0.001 is removed, and the next one is compared to the same ray i. This
                    // way a run of repeated or backward elevations is dropped in one pass.
                    while (((stepsize > 180) || (stepsize < 0.001)) && (i + 1 < PublicRays.Count()))
                    {
                        PublicRays.RemoveAt(i + 1);
                        count++;

                        // Stops when ray i has become the last ray, so no comparison indexes past
                        // the end.
                        if (i == PublicRays.Count() - 1) break;
                        stepsize = AngleMath.GetClockwiseAzimuthalSeparation(PublicRays[i].RYIB.Elevation, PublicRays[i + 1].RYIB.Elevation);
                    }
                }
            }
            else if (order == -1)
            {
                double stepsize = 0;

                for (int i = 0; i < PublicRays.Count() - 1; i++)
                {
                    stepsize = AngleMath.GetCounterclockwiseAzimuthalSeparation(PublicRays[i].RYIB.Elevation, PublicRays[i + 1].RYIB.Elevation);

                    while (((stepsize > 180) || (stepsize < 0.001)) && (i + 1 < PublicRays.Count()))
                    {
                        PublicRays.RemoveAt(i + 1);
                        count++;
                        if (i == PublicRays.Count() - 1) break;
                        stepsize = AngleMath.GetCounterclockwiseAzimuthalSeparation(PublicRays[i].RYIB.Elevation, PublicRays[i + 1].RYIB.Elevation);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// True when the first four characters are a known block name. A null array or one shorter
        /// than four characters makes the copy throw, and false is returned.
        /// </summary>
        public static bool isDORADE(char[] Test)
        {
            try
            {
                char[] temp = new char[4];
                Array.ConstrainedCopy(Test, 0, temp, 0, 4);
                string val = new string(temp);
                return DORADEBlocks.Contains(val);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the first four characters of the stream, then resets the position to 0 so the
        /// caller can read from the start. Any read error returns false.
        /// </summary>
        public static bool isDORADE(DualBinaryReader br)
        {
            try
            {
                br.BaseStream.Position = 0;
                string val = new string(br.ReadChars(4));
                br.BaseStream.Position = 0;
                return DORADEBlocks.Contains(val);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Static and shared across sweeps. Load's rewrite step and Write clear RayOffsets and
        /// RayLengths and refill RayLengths with per-ray byte lengths.
        /// </summary>
        public static List<int> RayOffsets = new List<int>();
        public static List<int> RayLengths = new List<int>();

        public static int MaxGates = 1500;
    }
}
