/*
 * Two binary grid readers and their helpers. GURUGridFile reads a rewound decompressed stream in
 * one fixed sequence: a 12-char identifier, version, grid type, sensor name, longitude origin,
 * then three-value origin, cell size and dimensions, then per layer an altitude, product names,
 * units and one float grid per product. CheckCount tests every count against the bytes left before
 * an array is allocated. GeoTIFF loads a whole file into memory, picks a reader from the
 * byte-order mark and lists the first image directory. It then reads pixel scale, tie points, the
 * GeoKey directory and metadata from tag payloads, and resolves the keys in a second pass, because
 * some keys point into other tags' values through GeoKeyEntry.ReadString and ReadDouble.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Every field starts at a placeholder value (-1, Unknown, negative infinity or null), and the
    /// constructor either assigns all of them from the file or throws.
    /// </summary>
    public class GURUGridFile
    {
        public short Version = -1;
        public GridType GridType = GridType.Unknown;
        public string SensorName = "Unknown";

        public double LongitudeOrigin = double.NegativeInfinity;
        public double[] Origin = null;
        public double[] CellSize = null;
        /// <summary>
        /// Each array holds three values in read order; the loops below use Dimensions[0] as the
        /// number of columns per row, Dimensions[1] as the number of rows and Dimensions[2] as the
        /// number of layers.
        /// </summary>
        public int[] Dimensions = null;

        public double[] LayerAltitudesMSL = null;
        public string[][] LayerProducts = null;
        public string[][] LayerUnits = null;
        /// <summary>
        /// Each grid is allocated as [Dimensions[0], Dimensions[1]] and filled through [col, row],
        /// so its first index runs over columns; for 3 columns and 2 rows the file's floats land at
        /// [0,0],[1,0],[2,0],[0,1],[1,1],[2,1].
        /// </summary>
        public float[][][,] Data = null; //[Layer,Product][Row,Col]


        /// <summary>
        /// Reads the grid in one forward pass, so the order of reads here is the file layout, and
        /// reading any item out of place shifts every later value. Bad counts raise
        /// InvalidDataException before anything is allocated, and a primitive read past the end
        /// raises the EndOfStreamException from BinaryReader.
        /// </summary>
        public GURUGridFile(DataFile df)
        {
            BinaryReader br = new BinaryReader(df.DecompressedStream);
            // Rewinds so parsing starts at the identifier whatever position the stream had before.
            br.BaseStream.Position = 0;
            string id = new string(br.ReadChars(12));
            Version = br.ReadInt16();
            GridType = (GridType)br.ReadInt16();
            this.SensorName = ReadString(br);
            this.LongitudeOrigin = br.ReadDouble();
            int cs = br.ReadInt32();
            this.Origin = new double[] { br.ReadDouble(), br.ReadDouble(), br.ReadDouble() };
            this.CellSize = new double[] { br.ReadDouble(), br.ReadDouble(), br.ReadDouble() };
            this.Dimensions = new int[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32() };
            // Negative column or row counts are rejected here; the layer count is tested by the
            // CheckCount call that follows, which also rejects negatives.
            if (Dimensions[0] < 0 || Dimensions[1] < 0) throw new InvalidDataException("Invalid grid dimensions.");
            // Each layer needs at least 12 bytes (an 8-byte altitude plus a 4-byte product count),
            // so at most remaining/12 layers can fit; with 120 bytes left, 10 layers pass and 11
            // fail.
            CheckCount(br, Dimensions[2], 12);

            LayerAltitudesMSL = new double[Dimensions[2]];
            LayerProducts = new string[Dimensions[2]][];
            LayerUnits = new string[Dimensions[2]][];
            Data = new float[Dimensions[2]][][,];

            for (int Layer = 0; Layer < Dimensions[2]; Layer++)
            {
                this.LayerAltitudesMSL[Layer] = br.ReadDouble();
                
                int pcount = br.ReadInt32();
                // Each product owns at least two strings, a name and a unit, each with a 4-byte
                // length prefix, which gives the 8-byte minimum per product.
                CheckCount(br, pcount, 8);
                this.LayerProducts[Layer] = new string[pcount];
                // All names of a layer come first, then all of its units, then its grids;
                // LayerUnits[Layer][p] pairs with LayerProducts[Layer][p] by index.
                for (int product = 0; product < pcount; product++) this.LayerProducts[Layer][product] = ReadString(br);
                this.LayerUnits[Layer] = new string[pcount];
                for (int product = 0; product < pcount; product++) this.LayerUnits[Layer][product] = ReadString(br);
                this.Data[Layer] = new float[pcount][,];
                for (int product = 0; product < pcount; product++)
                {
                    // Treats the grid as Dimensions[1] rows of Dimensions[0] 4-byte floats; 4L
                    // keeps the row size in long arithmetic so a large column count cannot
                    // overflow int. A 1000-column, 500-row grid needs 500 rows of 4000 bytes.
                    CheckCount(br, Dimensions[1], 4L * Dimensions[0]);
                    this.Data[Layer][product] = new float[Dimensions[0],Dimensions[1]];
                    // Rows are the outer loop, so in the file the column index varies fastest.
                    for (int row = 0; row < Dimensions[1]; row++)
                    {
                        for (int col = 0; col < Dimensions[0]; col++)
                        {
                            this.Data[Layer][product][col, row] = br.ReadSingle();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a 4-byte length and then that many chars, trims surrounding whitespace and removes
        /// every null character, so padded names come back bare; a zero length gives an empty
        /// string.
        /// </summary>
        private static string ReadString(BinaryReader br)
        {
            int length = br.ReadInt32();
            // Counts at least one byte per char, so a length larger than the bytes left is
            // rejected before ReadChars runs.
            CheckCount(br, length, 1);
            return new string(br.ReadChars(length)).Trim().Replace("\0","");
        }

        /// <summary>
        /// Throws unless 0 &lt;= count &lt;= remaining / bytesPerItem, using integer division: with
        /// 10 bytes left and 4 bytes per item, up to 2 items pass. Comparing against the quotient
        /// rather than count * bytesPerItem avoids overflow, and a bytesPerItem of 0 or less lifts
        /// the upper bound so only negatives are rejected.
        /// </summary>
        private static void CheckCount(BinaryReader br, long count, long bytesPerItem)
        {
            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            if (count < 0 || (bytesPerItem > 0 && count > remaining / bytesPerItem))
                throw new InvalidDataException("Count exceeds the remaining file data.");
        }

        /// <summary>
        /// Returns true only when the first 12 chars equal the identifier; any exception while
        /// reading, such as a stream that is too short, gives false instead of propagating.
        /// </summary>
        public static bool isGURUGridFile(DataFile df)
        {
            try
            {
                 BinaryReader br = new BinaryReader(df.DecompressedStream);
                br.BaseStream.Position = 0;
                string id = new string(br.ReadChars(12));
                return id == "GURUGridFile";
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Skips the identifier and the two 16-bit version and grid-type values, then reads the
        /// same length-prefixed string the constructor stores in SensorName, without reading the
        /// grid. No exception is caught here and the identifier is not compared.
        /// </summary>
        public static string GetSensorName(DataFile df)
        {
            BinaryReader br = new BinaryReader(df.DecompressedStream);
            br.BaseStream.Position = 0;
            string id = new string(br.ReadChars(12));
             br.ReadInt16();
             br.ReadInt16();
            return ReadString(br);
        }

    }
    /// <summary>
    /// Most decoded keys stay in private fields; the public results are the image, the pixel scale,
    /// the tie points and the projection built at the end of the constructor.
    /// </summary>
    public class GeoTIFF
    {
        public TIFFImage TIFF = null;
        private GTModelType ModelType = GTModelType.Undefined;
        private GTRasterType RasterType = GTRasterType.Undefined;
        private string GTCitation = "";

        private GTGeographicCS GeographicCS = GTGeographicCS.Undefined;
        private string GeogCitation = "";
        public GIS.Projections.Projection GeographicProjection = null;

        private GTProjectedCS ProjectedCS = GTProjectedCS.Undefined;
        private GTProjection Projection = GTProjection.Undefined;
        private GTCoordinateTransform CoordinateTransform = GTCoordinateTransform.Undefined;

        public double[] ModelPixelScale;
        /// <summary>
        /// Each entry holds two 3-value arrays taken from six consecutive doubles: [0] receives the
        /// first three and [1] the next three.
        /// </summary>
        public List<double[][]> ModelTiePoints = new List<double[][]>();

        private string GDALMetadata = "";

        /// <summary>
        /// Keyed by the fixed names set in the GeoKey switch; Dictionary.Add throws if a file
        /// repeats a key, and the projection switch reads with the indexer, which throws
        /// KeyNotFoundException for a name that was never added.
        /// </summary>
        private Dictionary<string, string> StringParameters = new Dictionary<string, string>();
        private Dictionary<string, double> DoubleParameters = new Dictionary<string, double>();

        /// <summary>
        /// The whole file is held in a MemoryStream so tag payloads can be reached by seeking to
        /// absolute offsets in any order.
        /// </summary>
        public GeoTIFF(string file)
        {
            byte[] TIFFBytes = File.ReadAllBytes(file);
            MemoryStream ms = new MemoryStream(TIFFBytes);
            BinaryReader br = new BinaryReader(ms);

            string ByteOrderHeader = new string(br.ReadChars(2));
            // A mark other than "MM", including an unrecognised one, keeps the default
            // little-endian reader.
            if (ByteOrderHeader == "II")
            {
                // Little Endian - No action needed!
            }
            else if (ByteOrderHeader == "MM")
            {
                // Big Endian - Use BinaryReaderBE
                br = new GURU.Core.IO.BinaryReaderBE(ms);
            }

            // Both readers wrap the same MemoryStream, so setting the position makes the header
            // read independent of which branch ran.
            br.BaseStream.Position = 2;
            ushort TIFFMagic = br.ReadUInt16();
            // The first directory offset is read as a signed 32-bit value and used directly as an
            // absolute stream position.
            int FirstIFDOffset = br.ReadInt32();

            br.BaseStream.Position = FirstIFDOffset;
            ushort TIFFDirectoryEntries = br.ReadUInt16();
            List<IFDEntry> IFD1 = new List<IFDEntry>();
            for (int i = 0; i < TIFFDirectoryEntries; i++)
            {
                IFDEntry IFDE = IFDEntry.FromReader(br);
                IFD1.Add(IFDE);
                // Prints each tag's index and name to the console as a side effect of
                // construction.
                Console.WriteLine(i.ToString().PadLeft(2) + " " + IFDE.Tag.ToString());
            }
            Console.WriteLine();

            // Read Strips/Tiles
            TIFF = new TIFFImage(br, IFD1);

            // Parse GeoTags
            List<GeoKeyEntry> GeoKeys = new List<GeoKeyEntry>();

            // The image reader may leave the stream anywhere, so every case below seeks to its
            // tag's Payload before reading rather than relying on the current position.
            foreach (IFDEntry IFDE in IFD1)
            {
                switch (IFDE.Tag)
                {
                    case TIFFTag.GT_ModelPixelScaleTag:
                        ModelPixelScale = new double[3];
                        br.BaseStream.Position = IFDE.Payload;
                        ModelPixelScale[0] = br.ReadDouble();
                        ModelPixelScale[1] = br.ReadDouble();
                        ModelPixelScale[2] = br.ReadDouble();
                        break;
                    case TIFFTag.GT_ModelTiepointTag:
                        br.BaseStream.Position = IFDE.Payload;
                        // Each tie point spans six doubles, and integer division drops a partial
                        // group at the end, so a Count of 13 gives 2 tie points.
                        int TieCount = (int)IFDE.Count / 6;
                        for (int t = 0; t < TieCount; t++)
                        {
                            double[][] Tie = new double[2][];
                            Tie[0] = new double[3];
                            Tie[1] = new double[3];
                            for (int i = 0; i < 3; i++) Tie[0][i] = br.ReadDouble();
                            for (int i = 0; i < 3; i++) Tie[1][i] = br.ReadDouble();
                            this.ModelTiePoints.Add(Tie);
                        }
                        break;
                    case TIFFTag.GT_GeoKeyDirectoryTag:
                        br.BaseStream.Position = IFDE.Payload;
                        // The directory header is four 16-bit values, the fourth being the number
                        // of keys; each key that follows is another four 16-bit values read by
                        // GeoKeyEntry.FromReader.
                        ushort GeoKeyDirectoryVersion = br.ReadUInt16();
                        ushort GeoKeyRevision = br.ReadUInt16();
                        ushort MinorRevision = br.ReadUInt16();
                        ushort NumberOfKeys = br.ReadUInt16();
                        for (int j = 0; j < NumberOfKeys; j++)
                        {
                            GeoKeyEntry GKE = GeoKeyEntry.FromReader(br);
                            GeoKeys.Add(GKE);
                            Console.WriteLine(j.ToString().PadLeft(2) + " " + GKE.KeyID.ToString());
                        }
                        break;
                    // These tags are not read on their own; their values are reached later through
                    // the GeoKeys whose TIFFTagLocation names them.
                    case TIFFTag.GT_GeoDoubleParamsTag:
                        break;
                    case TIFFTag.GT_GeoAsciiParamsTag:
                        break;
                    case TIFFTag.GT_GDALMetadata:
                        br.BaseStream.Position = IFDE.Payload;
                        // Count is taken as the number of chars in the metadata string.
                        GDALMetadata = new string(br.ReadChars((int)IFDE.Count));
                        break;
                    default:
                        break;
                }
            }

            // Resolve GeoKeys
            IFDEntry ParameterIFD = null;
            // Kept parallel to IFD1, so IndexOf finds the entry a key's TIFFTagLocation names;
            // when no entry has that tag IndexOf gives -1 and the IFD1 lookup throws
            // ArgumentOutOfRangeException.
            List<TIFFTag> TIFFTags = IFD1.Select(x => x.Tag).ToList<TIFFTag>();
            foreach (GeoKeyEntry GKE in GeoKeys)
            {
                switch (GKE.KeyID)
                {
                    case GeoKeyType.GTModelTypeGeoKey:
                        // For keys stored inline, Value_Offset is the value itself and is cast
                        // straight to the enum.
                        ModelType = (GTModelType)GKE.Value_Offset;
                        break;
                    case GeoKeyType.GTRasterTypeGeoKey:
                        RasterType = (GTRasterType)GKE.Value_Offset;
                        break;
                    case GeoKeyType.GTCitationGeoKey:
                        // Keys stored in another tag are read from that tag's payload, using the
                        // first IFD entry that carries the tag.
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        GTCitation = GKE.ReadString(br, ParameterIFD);
                        break;
                    case GeoKeyType.GeographicTypeGeoKey:
                        GeographicCS = (GTGeographicCS)GKE.Value_Offset;
                        break;
                    case GeoKeyType.GeogCitationGeoKey:
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        GeogCitation = GKE.ReadString(br, ParameterIFD);
                        break;
                    case GeoKeyType.GeogAngularUnitsGeoKey:
                        // Stored as the enum's name, so a code with no matching member is stored
                        // as its number in text.
                        this.StringParameters.Add("AngularUnits", ((GTAngularUnit)GKE.Value_Offset).ToString());
                        break;
                    case GeoKeyType.GeogSemiMajorAxisGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        DoubleParameters.Add("SemiMajorAxis", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.GeogInvFlatteningGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        DoubleParameters.Add("InverseFlattening", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjectedCSTypeGeoKey:
                        ProjectedCS = (GTProjectedCS)GKE.Value_Offset;
                        break;
                    case GeoKeyType.ProjectionGeoKey:
                        Projection = (GTProjection)GKE.Value_Offset;
                        break;
                    case GeoKeyType.ProjCoordTransGeoKey:
                        CoordinateTransform = (GTCoordinateTransform)GKE.Value_Offset;
                        break;
                    case GeoKeyType.ProjLinearUnitsGeoKey:
                        this.StringParameters.Add("LinearUnits", ((GTLinearUnit)GKE.Value_Offset).ToString());
                        break;
                    case GeoKeyType.ProjStdParallel1GeoKey:
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("StandardParallel_1", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjStdParallel2GeoKey:
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("StandardParallel_2" ,GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjNatOriginLongGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("NaturalLongitudeOrigin", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjNatOriginLatGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("NaturalLatitudeOrigin", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjFalseEastingGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("FalseEasting", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    case GeoKeyType.ProjFalseNorthingGeoKey: 
                        ParameterIFD = IFD1[TIFFTags.IndexOf(GKE.TIFFTagLocation)];
                        this.DoubleParameters.Add("FalseNorthing", GKE.ReadDouble(br, ParameterIFD));
                        break;
                    default:
                        break;
                }
            }

            // Only Albers equal-area produces a projection, built from the four double parameters
            // gathered above; any other transform, including Undefined when the key is absent,
            // makes the constructor throw NotImplementedException.
            switch (this.CoordinateTransform)
            {
                case GTCoordinateTransform.CT_AlbersEqualArea:
                    this.GeographicProjection = new GIS.Projections.AlbersSphere(this.DoubleParameters["NaturalLatitudeOrigin"], this.DoubleParameters["NaturalLongitudeOrigin"], this.DoubleParameters["StandardParallel_1"], this.DoubleParameters["StandardParallel_2"], 6371000.0);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// One 8-byte GeoKey directory record made of four 16-bit values, read in field order.
    /// </summary>
    public class GeoKeyEntry
    {
        public GeoKeyType KeyID;
        public TIFFTag TIFFTagLocation;
        public UInt16 Count;
        public UInt16 Value_Offset;

        public static GeoKeyEntry FromReader(BinaryReader br)
        {
            GeoKeyEntry geokey = new GeoKeyEntry();
            geokey.KeyID = (GeoKeyType)br.ReadUInt16();
            geokey.TIFFTagLocation = (TIFFTag)br.ReadUInt16();
            geokey.Count = br.ReadUInt16();
            geokey.Value_Offset = br.ReadUInt16();
            return geokey;
        }

        public string ReadString(BinaryReader br, IFDEntry TIFFKey)
        {
            // Value_Offset counts elements, not bytes, into the referenced tag's values, so it is
            // scaled by that tag's element size: with a size of 8 and Value_Offset 3, reading
            // starts 24 bytes past Payload. Count then gives the number of chars read.
            br.BaseStream.Position = TIFFKey.Payload + this.Value_Offset * TIFFImage.GetTypeSize(TIFFKey.Type);
            return new string(br.ReadChars(this.Count));
        }

        public double ReadDouble(BinaryReader br, IFDEntry TIFFKey)
        {
            // Seeks the same way as ReadString but reads exactly one double whatever Count holds.
            br.BaseStream.Position = TIFFKey.Payload + this.Value_Offset * TIFFImage.GetTypeSize(TIFFKey.Type);
            return br.ReadDouble();
        }
    }
}
