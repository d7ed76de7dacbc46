/*
 * Reads a RAW radar volume from a decompressed byte stream into headers, per-sweep and per-product
 * rays, and, when present, per-ray platform position and attitude. FromFile reads the product
 * header and the ingest header from the first two fixed-size blocks. It derives the product list
 * from the ingest header's three data-type mask words, then gathers record payloads by sweep
 * number. It decodes each sweep's run-length compressed rays in ray-major, product-minor order.
 * SigmetRay turns one decompressed ray into angles in degrees and gate values in physical units,
 * and the Get* helpers map the product list to indices, short names and units.
 */
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using static GURU2.Data.Radar;
using DataType = GURU2.Data.Radar.DataType;
using System.Linq;
using GURU2.Data.DataSources;
namespace GURU2.Data
{
    //https://www.roc.noaa.gov/wsr88d_public/RadarOPGuide/Ch3Sec7.pdf
    public class SigmetRAWFile
    {
        /// <summary>
        /// File block size in bytes. The product header and the ingest header each start on a
        /// multiple of this size, and FromFile skips the padding to reach the next multiple.
        /// </summary>
        private const int BlockSize = 6144;

        /// <summary>
        /// Read from the current position of the stream. Its ProductEnd supplies the Nyquist
        /// velocity and wavelength given to every non-XHDR ray.
        /// </summary>
        public ProductHeaderStructure ProductHeader;
        /// <summary>
        /// Read from the second block. Its task DSP data-type mask decides which products each ray
        /// group holds and which extended header layout is decoded.
        /// </summary>
        public IngestHeaderStructure IngestHeader;
        /// <summary>
        /// Data types present, in ascending type number, because the three mask words are scanned
        /// from low bit to high. Position p here is the product index used in
        /// IngestDataHeaders[sn][p] and SweepData[sn][p].
        /// </summary>
        public List<DataType> Products = new List<DataType>();
        /// <summary>
        /// One list per sweep, holding one header per product in Products order, read from the
        /// start of that sweep's joined payload.
        /// </summary>
        public List<List<IngestDataHeaderStructure>> IngestDataHeaders = new List<List<IngestDataHeaderStructure>>();
        /// <summary>
        /// Indexed [sweep position][product index][ray]. An entry is null for DB_XHDR rays and for
        /// rays whose decompressed data is empty.
        /// </summary>
        public List<SigmetRay[][]> SweepData;

        /// <summary>
        /// These seven lists are filled together, one entry per non-empty DB_XHDR ray whose
        /// extended header type is 2, across all sweeps in processing order, so equal indices
        /// describe the same ray. They stay empty for other header types.
        /// </summary>
        public List<Int32> HRDMilliseconds = new List<Int32>();
        public List<double> HRDLatitudes = new List<double>();
        public List<double> HRDLongitudes = new List<double>();
        public List<double> HRDAltitudes = new List<double>();
        public List<double> HRDHeadings = new List<double>();
        public List<double> HRDPitches = new List<double>();
        public List<double> HRDRolls = new List<double>();

        /// <summary>
        /// Parses the whole volume in one pass over df.DecompressedStream, reading from its current
        /// position until Position reaches Length. Each data record's payload is grouped by sweep
        /// number, then each sweep is decoded on its own: first its per-product headers, then its
        /// rays. A ray count mismatch between products, an implausible ray count, a negative gate
        /// count or a short read throws, so no partially filled object is returned.
        /// </summary>
        public static SigmetRAWFile FromFile(DataFile df) {
            var br = new BinaryReader(df.DecompressedStream);
            var srf = new SigmetRAWFile();
            srf.ProductHeader = ProductHeaderStructure.FromReader(br);
            // Moves to the start of the next block. For example, from position 640 it skips 6144 -
            // 640 = 5504 bytes and lands on 6144. A position already on a boundary moves a whole
            // block further, because the modulo is then 0.
            br.BaseStream.Position += BlockSize - (br.BaseStream.Position % BlockSize);
            srf.IngestHeader = IngestHeaderStructure.FromReader(br);
            // Same block alignment after the ingest header, so the data records are read from the
            // following block boundary.
            br.BaseStream.Position += BlockSize - (br.BaseStream.Position % BlockSize);
            //Parse products
            for (int i = 0; i < 32; i++)
                if(((srf.IngestHeader.TaskConfiguration.TaskDSPInfo.CurrentDataTypeMask.MaskWord0 >> i) & 1) != 0)
                    srf.Products.Add((DataType)i);
            // Bit i of MaskWord1 means type 32 + i, continuing the numbering of MaskWord0. For
            // example, MaskWord0 = 0b1010 adds types 1 and 3, and MaskWord1 = 1 then adds type 32.
            // This ascending order is the order FromFile expects the products in within each ray
            // group.
            for (int i = 0; i < 32; i++)
                if (((srf.IngestHeader.TaskConfiguration.TaskDSPInfo.CurrentDataTypeMask.MaskWord1 >> i) & 1) != 0)
                    srf.Products.Add((DataType)(32 + i));
            // Bit i of MaskWord2 means type 64 + i, so up to 96 types can be flagged.
            for (int i = 0; i < 32; i++)
                if (((srf.IngestHeader.TaskConfiguration.TaskDSPInfo.CurrentDataTypeMask.MaskWord2 >> i) & 1) != 0)
                    srf.Products.Add((DataType)(64 + i));
            //Parse Data
            srf.SweepData = new List<SigmetRay[][]>();
            // Maps each sweep number to a buffer of that sweep's record payloads in file order. A
            // sweep spread over many records is rejoined into one continuous stream.
            var SweepNumber = new Dictionary<int, MemoryStream>();
            // Consumes records until the stream ends. Each record is a
            // RawProductBinaryHeaderStructure followed by 6132 payload bytes.
            while (br.BaseStream.Position < br.BaseStream.Length) {
                var brbh = RawProductBinaryHeaderStructure.FromReader(br);
                if (!SweepNumber.ContainsKey(brbh.SweepNumber))
                    SweepNumber.Add(brbh.SweepNumber, new MemoryStream());
                // If fewer than 6132 bytes remain, ReadBytes returns a shorter array and this
                // Write throws, so a truncated last record fails the parse.
                SweepNumber[brbh.SweepNumber].Write(br.ReadBytes(6132), 0, 6132);
            }
            //Get Expected Gate Count
            int GateCount = srf.ProductHeader.ProductEnd.GateCount;
            //Get Extended Header Type
            srf.IngestDataHeaders = new List<List<IngestDataHeaderStructure>>();
            uint ExtendedHeaderType = srf.IngestHeader.TaskConfiguration.TaskDSPInfo.CurrentDataTypeMask.ExtendedHeaderType;
            // Sweeps are processed in the dictionary's key enumeration order. sn is a position in
            // that order, not the sweep number from the record headers.
            for (int sn = 0; sn < SweepNumber.Keys.Count; sn++) {
                srf.SweepData.Add(new SigmetRay[srf.Products.Count][]);
                //For each sweep
                var ms = SweepNumber[SweepNumber.Keys.ElementAt(sn)];
                var br2 = new BinaryReader(ms);
                // After the writes the buffer's position sits at its end, so it is rewound before
                // decoding.
                br2.BaseStream.Position = 0;
                //Each sweep has headers for each dataset
                //Each ray has data for all datatypes
                //So we have to deal with them individually
                srf.IngestDataHeaders.Add(new List<IngestDataHeaderStructure>());
                // The sweep stream begins with one ingest data header per product, back to back,
                // before any ray data.
                for (int p = 0; p < srf.Products.Count; p++) {
                    srf.IngestDataHeaders[sn].Add(IngestDataHeaderStructure.FromReader(br2));
                    // Every product must have as many rays as product 0, because rays are read in
                    // groups of one ray per product.
                    if (srf.IngestDataHeaders[sn][p].RayCountExpected != srf.IngestDataHeaders[sn][0].RayCountExpected)
                        throw new Exception("Product ray counts do not match!");
                    //Every compressed ray takes at least one 16 bit word in the sweep
                    long rayCount = srf.IngestDataHeaders[sn][p].RayCountExpected;
                    // Each compressed ray needs at least its 16-bit terminator word, so the rays
                    // of all products must fit in the bytes left. For example, 360 rays with 4
                    // products need 1440 words, or 2880 bytes; a sweep with fewer remaining bytes
                    // is rejected before the array is allocated.
                    if (rayCount < 0 || rayCount * srf.Products.Count > (ms.Length - ms.Position) / 2)
                        throw new InvalidDataException("Ray count exceeds sweep data.");
                    srf.SweepData[sn][p] = new SigmetRay[srf.IngestDataHeaders[sn][p].RayCountExpected];
                }
                List<short> timestampm = new List<short>();
                List<short> s = new List<short>();
                List<short> v = new List<short>();
                List<short> f = new List<short>();
                // Rays are interleaved: for ray r the stream holds one compressed ray for each
                // product in Products order, so the product loop sits inside the ray loop.
                for (int r = 0; r < srf.IngestDataHeaders[sn][0].RayCountExpected; r++) {
                    for (int p = 0; p < srf.Products.Count; p++) {
                        // Advances br2 past exactly one compressed ray, even when that ray decodes
                        // to nothing, which keeps the interleaving in step.
                        var data = DecompressRay(br2);
                        SigmetRay Ray = null;
                        // An empty ray leaves a null slot and adds no HRD entry.
                        if (data.Length == 0) {
                            srf.SweepData[sn][p][r] = Ray;
                            continue;
                        }
                        var brr = new BinaryReader(data);
                        // Extended header rays hold platform data rather than gate values, so
                        // their slot stays null and the fields are read straight from the
                        // decompressed words.
                        if (srf.Products[p] == DataType.DB_XHDR) {
                            // The layout is chosen from the ingest header's mask, not from the
                            // extended_header_type word read below.
                            int hdrtype = (int)srf.IngestHeader.TaskConfiguration.TaskDSPInfo.CurrentDataTypeMask.ExtendedHeaderType;
                            srf.SweepData[sn][p][r] = Ray;
                            //Common Variables
                            UInt16 major_number = brr.ReadUInt16();
                            UInt16 minor_number = brr.ReadUInt16();
                            UInt16 revision_number = brr.ReadUInt16();
                            UInt16 pedigree = brr.ReadUInt16();
                            Int16 reserved = brr.ReadInt16();
                            UInt16 extended_header_type = brr.ReadUInt16();
                            // Only header type 2 is decoded further. For any other value, nothing
                            // from this ray is kept.
                            if (hdrtype == 2) {
                                //HRD
                                Int32 milliseconds = brr.ReadInt32();
                                Int16 computer_ticks = brr.ReadInt16();
                                Int16 reserved2 = brr.ReadInt16();
                                UInt16 satellite_number = brr.ReadUInt16();
                                UInt16 packet_number = brr.ReadUInt16();
                                UInt16 flags = brr.ReadUInt16();
                                UInt16 heading_time = brr.ReadUInt16();
                                Int32 latitude = brr.ReadInt32();
                                Int32 longitude = brr.ReadInt32();
                                Int32 altitude = brr.ReadInt32();
                                Int32 tangential_velocity = brr.ReadInt32();
                                Int32 east_velocity = brr.ReadInt32();
                                Int32 north_velocity = brr.ReadInt32();
                                Int32 up_velocity = brr.ReadInt32();
                                Int32 eastward_wind = brr.ReadInt32();
                                Int32 northward_wind = brr.ReadInt32();
                                Int32 upward_wind = brr.ReadInt32();
                                Int32 true_tilt_32 = brr.ReadInt32();
                                Int16 true_tilt_16 = brr.ReadInt16();
                                Int16 heading_16 = brr.ReadInt16();
                                Int16 pitch_16 = brr.ReadInt16();
                                Int16 roll_16 = brr.ReadInt16();
                                Int16 cloud_drift_angle = brr.ReadInt16();
                                Int16 drift_angle = brr.ReadInt16();
                                Int16 altitude_16 = brr.ReadInt16();
                                Int16 angle_of_attack = brr.ReadInt16();
                                Int32 height_signal = brr.ReadInt32();
                                Int16 range_to_pixel = brr.ReadInt16();
                                UInt16 reserved3 = brr.ReadUInt16();
                                Int32 bad_navigation_status = brr.ReadInt32();
                                Int32 center_x = brr.ReadInt32();
                                Int32 center_y = brr.ReadInt32();
                                Int32 tlc_x = brr.ReadInt32();
                                Int32 tlc_y = brr.ReadInt32();
                                Int32 brc_x = brr.ReadInt32();
                                Int16 pitch = brr.ReadInt16();
                                Int16 roll = brr.ReadInt16();
                                Int16 heading = brr.ReadInt16();
                                Int16 radar_antenna_speed = brr.ReadInt16();
                                Int16 eye_height = brr.ReadInt16();
                                UInt16 control_flags = brr.ReadUInt16();
                                Int32 start_of_data_x = brr.ReadInt32();
                                Int32 start_of_data_y = brr.ReadInt32();
                                Int16 Flight_level_altitude = brr.ReadInt16();
                                UInt16 reserved4 = brr.ReadUInt16();
                                Int32 array_size = brr.ReadInt32();
                                // Of the fields read, only time, position and attitude are stored.
                                // The other reads walk the fixed layout so that each later field
                                // lands at its offset.
                                srf.HRDMilliseconds.Add(milliseconds);
                                // 32-bit angles use the full int range for ±180°. For example,
                                // latitude 536870912 gives 45°.
                                srf.HRDLatitudes.Add(BAMToDegrees(latitude));
                                srf.HRDLongitudes.Add(BAMToDegrees(longitude));
                                // Altitude is stored as the raw 32-bit value divided by 100.
                                srf.HRDAltitudes.Add(altitude / 100.0);
                                // These calls use the Int16 overload and take the later heading,
                                // pitch and roll words, not heading_16, pitch_16 and roll_16. For
                                // example, 16384 gives 90°.
                                srf.HRDHeadings.Add(BAMToDegrees(heading));
                                srf.HRDPitches.Add(BAMToDegrees(pitch));
                                srf.HRDRolls.Add(BAMToDegrees(roll));
                            }
                        } else {
                            // Each ray gets the volume-wide Nyquist velocity and wavelength, which
                            // UnpackValue needs for 8-bit velocity, width and KDP.
                            Ray = new SigmetRay(srf.ProductHeader.ProductEnd.NyquistVelocity, srf.ProductHeader.ProductEnd.WavelengthCentimeters);
                            // Bin width comes from this product's header in this sweep, so 8-bit
                            // and 16-bit products can share one ray group.
                            Ray.Load(brr, srf.Products[p], srf.IngestDataHeaders[sn][p].NumberOfBitsPerBin);
                            srf.SweepData[sn][p][r] = Ray;
                        }
                    }
                }
            }
            return srf;
        }
        /// <summary>
        /// Returns positions in Products, not type numbers, for every type listed in either case
        /// group; DB_XHDR and unlisted types are left out. The positions index SweepData[sn][p]
        /// directly. The list also includes types such as DB_HEIGHT and DB_RAW that GetProductNames
        /// skips, so its entries need not line up with the names list.
        /// </summary>
        public List<Int32> GetIngestibleProducts() {
            var ret = new List<Int32>();
            for (int p = 0; p < Products.Count; p++)
                switch (Products[p]) {
                    case DataType.DB_XHDR:
                        break;
                    //Most of these work fine
                    case DataType.DB_DBT:
                    case DataType.DB_DBZ:
                    case DataType.DB_VEL:
                    case DataType.DB_WIDTH:
                    case DataType.DB_ZDR:
                    case DataType.DB_DBZC:
                    case DataType.DB_DBT2:
                    case DataType.DB_DBZ2:
                    case DataType.DB_VEL2:
                    case DataType.DB_WIDTH2:
                    case DataType.DB_ZDR2:
                    case DataType.DB_RAINRATE2:
                    case DataType.DB_KDP:
                    case DataType.DB_KDP2:
                    case DataType.DB_PHIDP:
                    case DataType.DB_VELC:
                    case DataType.DB_SQI:
                    case DataType.DB_RHOHV:
                    case DataType.DB_RHOHV2:
                    case DataType.DB_DBZC2:
                    case DataType.DB_VELC2:
                    case DataType.DB_SQI2:
                    case DataType.DB_PHIDP2:
                    case DataType.DB_LDRH:
                    case DataType.DB_LDRH2:
                    case DataType.DB_LDRV:
                    case DataType.DB_LDRV2:
                        ret.Add(p);
                        break;
                    case DataType.SPARE1:
                    case DataType.SPARE2:
                    case DataType.SPARE3:
                    case DataType.DB_HEIGHT:
                    case DataType.DB_VIL2:
                    case DataType.DB_RAW:
                    case DataType.DB_SHEAR:
                    case DataType.DB_DIVERGE2:
                    case DataType.DB_FLIQUID2:
                    case DataType.DB_USER:
                    case DataType.DB_OTHER:
                    case DataType.DB_DEFORM2:
                    case DataType.DB_VVEL2:
                    case DataType.DB_HVEL2:
                    case DataType.DB_HDIR2:
                    case DataType.DB_AXDIL2:
                    case DataType.DB_TIME2:
                    case DataType.DB_RHOH:
                    case DataType.DB_RHOH2:
                    case DataType.DB_RHOV:
                    case DataType.DB_RHOV2:
                    case DataType.DB_PHIH:
                    case DataType.DB_PHIH2:
                    case DataType.DB_PHIV:
                    case DataType.DB_PHIV2:
                    case DataType.DB_USER2:
                    case DataType.DB_HCLASS:
                    case DataType.DB_HCLASS2:
                    case DataType.DB_ZDRC:
                    case DataType.DB_ZDRC2:
                        ret.Add(p);
                        break;
                    default: break;
                }
            return ret;
        }
        /// <summary>
        /// Returns one short name per nameable product, in Products order, and skips the rest, so
        /// the list can be shorter than Products. For example, Products [DB_XHDR, DB_DBZ2, DB_VEL2]
        /// gives [REF, VEL]. It skips exactly the same types as GetProductUnits, so the two lists
        /// have equal length and matching positions.
        /// </summary>
        public List<string> GetProductNames() {
            var ret = new List<string>();
            for (int p = 0; p < Products.Count; p++)
                switch (Products[p]) {
                    //None of these work for data ingestion. these lines are for readability
                    case DataType.DB_XHDR:
                    case DataType.SPARE1:
                    case DataType.SPARE2:
                    case DataType.SPARE3:
                    case DataType.DB_HDIR2:
                    case DataType.DB_AXDIL2:
                    case DataType.DB_TIME2:
                    case DataType.DB_USER2:
                        break;
                    case DataType.DB_DBZ:
                    case DataType.DB_DBZC:
                    case DataType.DB_DBZ2:
                    case DataType.DB_DBZC2:
                        ret.Add("REF");
                        break;
                    case DataType.DB_DBT:
                    case DataType.DB_DBT2:
                        ret.Add("PWR");
                        break;
                    case DataType.DB_VEL:
                    case DataType.DB_VEL2:
                    case DataType.DB_VELC:
                    case DataType.DB_VELC2:
                    case DataType.DB_VVEL2:
                    case DataType.DB_HVEL2:
                        ret.Add("VEL");
                        break;
                    case DataType.DB_WIDTH:
                    case DataType.DB_WIDTH2:
                        ret.Add("SW");
                        break;
                    case DataType.DB_ZDR:
                    case DataType.DB_ZDR2:
                    case DataType.DB_ZDRC:
                    case DataType.DB_ZDRC2:
                        ret.Add("ZDR");
                        break;
                    case DataType.DB_LDRH:
                    case DataType.DB_LDRH2:
                    case DataType.DB_LDRV:
                    case DataType.DB_LDRV2:
                        ret.Add("LDR");
                        break;
                    case DataType.DB_RAINRATE2:
                        ret.Add("RATE");
                        break;
                    case DataType.DB_KDP:
                    case DataType.DB_KDP2:
                        ret.Add("KDP");
                        break;
                    case DataType.DB_PHIDP:
                    case DataType.DB_PHIDP2:
                        ret.Add("PHI");
                        break;
                    case DataType.DB_PHIH:
                    case DataType.DB_PHIH2:
                        ret.Add("PHI_H");
                        break;
                    case DataType.DB_PHIV:
                    case DataType.DB_PHIV2:
                        ret.Add("PHI_V");
                        break;
                    case DataType.DB_HCLASS:
                    case DataType.DB_HCLASS2:
                        ret.Add("PID");
                        break;
                    case DataType.DB_SQI:
                    case DataType.DB_SQI2:
                        ret.Add("SQI");
                        break;
                    case DataType.DB_RHOHV:
                    case DataType.DB_RHOHV2:
                        ret.Add("RHO");
                        break;
                    case DataType.DB_RHOH:
                    case DataType.DB_RHOH2:
                        ret.Add("RHO_H");
                        break;
                    case DataType.DB_RHOV:
                    case DataType.DB_RHOV2:
                        ret.Add("RHO_V");
                        break;
                    case DataType.DB_HEIGHT:
                    case DataType.DB_VIL2:
                    case DataType.DB_RAW:
                    case DataType.DB_SHEAR:
                    case DataType.DB_DIVERGE2:
                    case DataType.DB_FLIQUID2:
                    case DataType.DB_USER:
                    case DataType.DB_OTHER:
                    case DataType.DB_DEFORM2:
                        break;
                    default: break;
                }
            return ret;
        }
        /// <summary>
        /// Gives a unit for each product that GetProductNames names, in the same order. Correlation
        /// and quality types get an empty string rather than being skipped, so positions stay
        /// aligned with the names.
        /// </summary>
        public List<string> GetProductUnits() {
            var ret = new List<string>();
            for (int p = 0; p < Products.Count; p++)
                switch (Products[p]) {
                    //None of these work for data ingestion. these lines are for readability
                    case DataType.DB_XHDR:
                    case DataType.SPARE1:
                    case DataType.SPARE2:
                    case DataType.SPARE3:
                    case DataType.DB_HDIR2:
                    case DataType.DB_AXDIL2:
                    case DataType.DB_TIME2:
                    case DataType.DB_USER2:
                        break;
                    case DataType.DB_DBZ:
                    case DataType.DB_DBZC:
                    case DataType.DB_DBZ2:
                    case DataType.DB_DBZC2:
                        ret.Add("dBZ");
                        break;
                    case DataType.DB_DBT:
                    case DataType.DB_DBT2:
                        ret.Add("dBm");
                        break;
                    case DataType.DB_VEL:
                    case DataType.DB_WIDTH:
                    case DataType.DB_VEL2:
                    case DataType.DB_WIDTH2:
                    case DataType.DB_VELC:
                    case DataType.DB_VELC2:
                    case DataType.DB_VVEL2:
                    case DataType.DB_HVEL2:
                        ret.Add("m/s");
                        break;
                    case DataType.DB_ZDR:
                    case DataType.DB_ZDR2:
                    case DataType.DB_LDRH:
                    case DataType.DB_LDRH2:
                    case DataType.DB_LDRV:
                    case DataType.DB_LDRV2:
                    case DataType.DB_ZDRC:
                    case DataType.DB_ZDRC2:
                        ret.Add("dB");
                        break;
                    case DataType.DB_RAINRATE2:
                        ret.Add("mm/hr");
                        break;
                    case DataType.DB_KDP:
                    case DataType.DB_KDP2:
                        ret.Add("deg/km");
                        break;
                    case DataType.DB_PHIDP:
                    case DataType.DB_PHIDP2:
                    case DataType.DB_PHIH:
                    case DataType.DB_PHIH2:
                    case DataType.DB_PHIV:
                    case DataType.DB_PHIV2:
                        ret.Add("deg");
                        break;
                    case DataType.DB_HCLASS:
                    case DataType.DB_HCLASS2:
                        ret.Add("PID");
                        break;
                    case DataType.DB_SQI:
                    case DataType.DB_RHOHV:
                    case DataType.DB_RHOHV2:
                    case DataType.DB_SQI2:
                    case DataType.DB_RHOH:
                    case DataType.DB_RHOH2:
                    case DataType.DB_RHOV:
                    case DataType.DB_RHOV2:
                        ret.Add("");
                        break;
                    case DataType.DB_HEIGHT:
                    case DataType.DB_VIL2:
                    case DataType.DB_RAW:
                    case DataType.DB_SHEAR:
                    case DataType.DB_DIVERGE2:
                    case DataType.DB_FLIQUID2:
                    case DataType.DB_USER:
                    case DataType.DB_OTHER:
                    case DataType.DB_DEFORM2:
                        break;
                    default: break;
                }
            return ret;
        }
        /// <summary>
        /// Expands one run-length compressed ray. A control word with its top bit set copies the
        /// next (word &amp; 0x7FFF) words unchanged. Without the top bit, the word counts zero
        /// words to emit, and a word equal to 1 ends the ray. For example, 0x8003 a b c 0x0005
        /// 0x0001 gives a b c and five zeros, 16 bytes in all. A first word of 1 yields an empty
        /// stream, and running out of input throws EndOfStreamException.
        /// </summary>
        private static MemoryStream DecompressRay(BinaryReader br) {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            for (var pc = br.ReadInt16(); pc != 1; pc = br.ReadInt16()) {
                // pc is a short, so a set top bit makes it negative. Promotion to int sign-extends
                // it, and the mask still isolates bit 0x8000.
                var rle = (pc & 0x8000) > 0;
                if (rle) {
                    pc &= 0x7FFF;
                    for (int p = 0; p < pc; p++)
                        bw.Write(br.ReadInt16());
                } else
                    for (int p = 0; p < pc; p++)
                        bw.Write((short)0);
            }
            // Rewound so the caller's BinaryReader starts at the first decoded word.
            ms.Position = 0;
            return ms;
        }
        /// <summary>
        /// Reads the product header from the stream's current position. Returns true only when its
        /// structure length equals the whole decompressed size and its product type is RAW. Any
        /// read failure, such as a stream too short for the header, returns false. In every path,
        /// including a start elsewhere, the stream ends at position 0.
        /// </summary>
        public static bool isSigmetRAWFile(DataFile df) {
            var br = new BinaryReader(df.DecompressedStream);
            try {
                var ph = ProductHeaderStructure.FromReader(br);
                br.BaseStream.Position = 0;
                if (ph.StructureHeader.Length == df.DecompressedSize)
                    if (ph.ProductConfiguration.Type == ProductType.RAW) return true;
            } catch {
                br.BaseStream.Position = 0;
            }
            return false;
        }
        /// <summary>
        /// Builds "name (band)" from the product header, passing GetBand the frequency converted
        /// from GHz to Hz; for example, 5.6 GHz is passed as 5.6e9. The stream is rewound after a
        /// successful read, and a read failure propagates to the caller.
        /// </summary>
        public static string GetSensorName(DataFile df) {
            var br = new BinaryReader(df.DecompressedStream);
            var ph = ProductHeaderStructure.FromReader(br);
            br.BaseStream.Position = 0;
            return GetRadarName(ph) + " (" + GetBand(ph.ProductEnd.FrequencyGHz * 1000000000) + ")";
        }
        /// <summary>
        /// Picks the shorter of the site name and the ingest hardware name. When both have the same
        /// length, the site name is used.
        /// </summary>
        public static string GetRadarName(ProductHeaderStructure ph) {
            string ret = ph.ProductEnd.SiteName;
            if (ret.Length > ph.ProductEnd.IngestHardware.Length) ret = ph.ProductEnd.IngestHardware;
            return ret;
        }
        /// <summary>
        /// Inverse of the 32-bit BAMToDegrees: int.MinValue times (deg / -180) equals deg × 2^31 /
        /// 180. For example, 90° gives 1073741824.
        /// </summary>
        private static int DegreesToBAM32(double deg) {
            return (int)((int.MinValue + 0d) * (deg / -180.0));
        }
        /// <summary>
        /// Maps the full int range onto ±180° as bam × 180 / 2^31, with the two negatives
        /// cancelling. For example, 1073741824 gives 90° and int.MinValue gives -180°. The math
        /// runs in double, so it does not overflow.
        /// </summary>
        private static double BAMToDegrees(int bam) {
            return -180.0 * bam / (int.MinValue);
        }
        /// <summary>
        /// 16-bit counterpart of DegreesToBAM32, computing deg × 32768 / 180. For example, 90°
        /// gives 16384.
        /// </summary>
        private static Int16 DegreesToBAM16(double deg) {
            return (Int16)((short.MinValue + 0d) * (deg / -180.0));
        }
        /// <summary>
        /// Int16 angles span ±180° the same way, as bam × 180 / 32768. For example, -16384 gives
        /// -90°.
        /// </summary>
        private static double BAMToDegrees(Int16 bam) {
            return -180.0 * bam / short.MinValue;
        }
    }
    /// <summary>
    /// One decoded ray of one product: its raw 16-bit angle words, the same angles in degrees, and
    /// one float per gate in physical units. Instances are built with the volume's Nyquist velocity
    /// and wavelength, then filled by Load.
    /// </summary>
    public class SigmetRay
    {
        public DataType Product;
        //BAM16 units
        public UInt16 BinaryStartAzimuth;
        public UInt16 BinaryStartElevation;
        public UInt16 BinaryEndAzimuth;
        public UInt16 BinaryEndElevation;
        /// <summary>
        /// Gate count from the ray header. Load rejects negative values and sizes Data to this
        /// count.
        /// </summary>
        public Int16 ActualGateCount;
        public UInt16 TimeSinceSweepStart;
        /// <summary>
        /// One value per gate. float.NegativeInfinity marks a raw 0 bin or a product that has no
        /// conversion.
        /// </summary>
        public float[] Data;
        //angle units
        public double StartAzimuth;
        public double StartElevation;
        public double EndAzimuth;
        public double EndElevation;
        /// <summary>
        /// Mean of the start and end azimuth from AngleMath.AverageAngles, then passed through
        /// AngleMath.BoundAngle. Elevation is only averaged.
        /// </summary>
        public double Azimuth;
        public double Elevation;
        //Doppler unit info
        public double NyquistVelocity;
        /// <summary>
        /// Divisor for 8-bit DB_KDP values in UnpackValue.
        /// </summary>
        public double WavelengthCentimeters;
        public SigmetRay(double Nyquist, double WavelengthCentimeters) {
            NyquistVelocity = Nyquist;
            this.WavelengthCentimeters = WavelengthCentimeters;
        }
        /// <summary>
        /// Reads a ray from the start of its decompressed words: six 16-bit header words, then
        /// ActualGateCount bins of BitsPerBin bits each. Bin widths other than 8 and 16 read
        /// nothing and leave Data at its default zeros. Too few bytes for the gate count make the
        /// reader throw.
        /// </summary>
        public void Load(BinaryReader br, DataType Product, int BitsPerBin) {
            this.Product = Product;
            BinaryStartAzimuth = br.ReadUInt16();
            BinaryStartElevation = br.ReadUInt16();
            BinaryEndAzimuth = br.ReadUInt16();
            BinaryEndElevation = br.ReadUInt16();
            ActualGateCount = br.ReadInt16();
            TimeSinceSweepStart = br.ReadUInt16();
            if (ActualGateCount < 0)
                throw new InvalidDataException("Negative gate count in ray header.");
            Data = new float[ActualGateCount];

            //Use double for angular precision
            StartAzimuth = 360.0 * (BinaryStartAzimuth / Math.Pow(2, 16));
            // Each angle is word / 65536 of a full turn. For example, 16384 gives 90° and 49152
            // gives 270°.
            StartElevation = 360.0 * (BinaryStartElevation / Math.Pow(2, 16));
            EndAzimuth = 360.0 * (BinaryEndAzimuth / Math.Pow(2, 16));
            EndElevation = 360.0 * (BinaryEndElevation / Math.Pow(2, 16));
            // Averaging works on the degree values, which lie in 0 to under 360°.
            Azimuth = AngleMath.AverageAngles(StartAzimuth, EndAzimuth);
            Elevation = AngleMath.AverageAngles(StartElevation, EndElevation);
            Azimuth = AngleMath.BoundAngle(Azimuth);
            switch (BitsPerBin) {
                case 16:
                    for (int p = 0; p < ActualGateCount; p++) {
                        var Value = br.ReadUInt16();
                        var fValue = UnpackValue(Product, Value);
                        // A raw 0 always becomes negative infinity, whatever UnpackValue returned
                        // for it.
                        if (Value == 0) fValue = float.NegativeInfinity;
                        Data[p] = fValue;
                    }
                    break;
                case 8:
                    for (int p = 0; p < ActualGateCount; p++) {
                        // 8-bit bins are single bytes, so a 1000-gate ray reads 1000 bytes instead
                        // of 2000.
                        var Value = br.ReadByte();
                        var fValue = UnpackValue(Product, Value);
                        if (Value == 0) fValue = float.NegativeInfinity;
                        Data[p] = fValue;
                    }
                    break;
            }
        }
        /// <summary>
        /// Turns a raw bin into physical units. 16-bit types mostly use an offset of 32768 and
        /// steps of 0.01. For example, 33768 gives 10.0 dBZ. Unlisted products give
        /// negative infinity.
        /// </summary>
        private float UnpackValue(DataType Product, int Value) {
            switch (Product) {
                //None of these work for data ingestion. these lines are for readability
                case DataType.DB_XHDR:
                    break;
                //The ones marked with 2 work fine (as far as ive compared to NEXRAD files)
                case DataType.DB_DBT2:
                case DataType.DB_DBZ2:
                    return (Value - 32768) / 100f;
                case DataType.DB_VEL2:
                    return (Value - 32768) / 100f;
                case DataType.DB_WIDTH2:
                    // Width has no offset. For example, 250 gives 2.5.
                    return (Value) / 100f;
                case DataType.DB_SQI2:
                    // Maps 1..65534 onto 0..1.
                    return (Value - 1) / 65533f;
                case DataType.DB_ZDR2:
                    return (Value - 32768) / 100f;
                case DataType.DB_KDP2:
                    return (Value - 32768) / 100f;
                //These named without the 2 have not been shown to work for ingestion, but will be added as they become implemented
                case DataType.DB_DBT:
                case DataType.DB_DBZ:
                    // 8-bit reflectivity in half-dB steps from 64. For example, 64 gives 0 and 84
                    // gives 10.
                    return (Value - 64) / 2f;
                case DataType.DB_VEL:
                    // 128 is zero velocity, 255 gives +Nyquist and 1 gives -Nyquist. For example,
                    // 191 with a 16 m/s Nyquist gives 63 / 127 × 16 ≈ 7.94 m/s.
                    return (float)((Value - 128) / 127f * NyquistVelocity);
                case DataType.DB_WIDTH:
                    // Scales from 0 up to just under the Nyquist velocity. For example, 128 gives
                    // half of it.
                    return (float)(Value / 256.0 * NyquistVelocity);
                case DataType.DB_SQI:
                    // Square root of (Value - 1) / 253, so 1 gives 0 and 254 gives 1.
                    return (float)Math.Sqrt((Value - 1) / 253.0);
                case DataType.DB_ZDR:
                    // Sixteenths of a dB around 128. For example, 144 gives 1 and 112 gives -1.
                    return (Value - 128) / 16f;
                case DataType.DB_KDP: {
                        // 128 is zero. Values above and below it scale symmetrically and are
                        // divided by the wavelength in cm. For example, 255 at 5 cm gives (126 /
                        // 126) × 600 / 4 / 5 = 30, and 1 gives -30.
                        if (Value == 128) return 0;
                        else if (Value > 128) {
                            float value = (Value - 129) / 126f;
                            value *= 600f;
                            value /= 4f;
                            value /= (float)WavelengthCentimeters;
                            return value;
                        } else {
                            float value = (127 - Value) / 126f;
                            value *= 600f;
                            value /= -4f;
                            value /= (float)WavelengthCentimeters;
                            return value;
                        }
                    }
                case DataType.DB_PHIDP:
                    // Maps 1..255 onto 0..180°. For example, 128 gives 90°.
                    return 180f * ((Value - 1) / 254f);
                case DataType.DB_RHOHV:
                    return (float)Math.Sqrt((Value - 1) / 253.0);
                case DataType.DB_HCLASS:
                    // Class codes are returned unchanged as floats.
                    return (Value);
                default:
                    break;
            }
            // Reached for DB_XHDR and for every product without a case, including DB_VELC,
            // DB_PHIDP2 and DB_RHOHV2.
            return float.NegativeInfinity;
        }
    }
    public class ProductHeaderStructure
    {
        public StructureHeaderStructure StructureHeader;
        public ProductConfigurationStructure ProductConfiguration;
        public ProductEndStructure ProductEnd;
        /// <summary>
        /// Reads the three parts in file order from the reader's current position, so the reader
        /// ends just past the color scale definition.
        /// </summary>
        public static ProductHeaderStructure FromReader(BinaryReader br) {
            var structure = new ProductHeaderStructure();
            structure.StructureHeader = StructureHeaderStructure.FromReader(br);
            structure.ProductConfiguration = ProductConfigurationStructure.FromReader(br);
            structure.ProductEnd = ProductEndStructure.FromReader(br);
            return structure;
        }
    }
    /// <summary>
    /// Common 12-byte header made of two Int16 values, one Int32 and two more Int16 values, read
    /// little-endian by BinaryReader. isSigmetRAWFile compares its Length with the file's
    /// decompressed size.
    /// </summary>
    public class StructureHeaderStructure
    {
        //-32767
        public Int16 ID;
        //2
        public Int16 Version;
        //53248
        public Int32 Length;
        public Int16 Reserved;
        //BIT               Value               Description
        //8                 0x01                Response Required
        //7                 0x02                TEST Structure
        //6                 0x04                SPARE
        //5                 0x08                SPARE
        //4                 0x10                SPARE
        //3                 0x20                SPARE
        //2                 0x40                SPARE
        //1                 0x80                IRIX BYTE ORDER
        public Int16 Flags;
        public static StructureHeaderStructure FromReader(BinaryReader br) {
            var structure = new StructureHeaderStructure();
            structure.ID = br.ReadInt16();
            structure.Version = br.ReadInt16();
            structure.Length = br.ReadInt32();
            structure.Reserved = br.ReadInt16();
            structure.Flags = br.ReadInt16();
            return structure;
        }
    }
    /// <summary>
    /// Timestamp holding seconds since midnight, a packed word of milliseconds and flags, then
    /// year, month and day, 12 bytes in all.
    /// </summary>
    public class TimeStructure
    {
        public Int32 SecondsSinceMidnight;
        //10x Millisecond
        //1x   ISDST
        //1x   IsUTC
        //1x   IsLocalDST
        public UInt16 MillisecondsFlags;
        public Int16 Year;
        public Int16 Month;
        public Int16 Day;

        public Int16 Milliseconds;
        public bool isDST;
        public bool isUTC;
        public bool isLocalDST;
        public DateTime Time;


        public static TimeStructure FromReader(BinaryReader br) {
            var ret = new TimeStructure();
            ret.SecondsSinceMidnight = br.ReadInt32();
            ret.MillisecondsFlags = br.ReadUInt16();
            ret.Year = br.ReadInt16();
            ret.Month = br.ReadInt16();
            ret.Day = br.ReadInt16();

            // The low 10 bits hold milliseconds, bit 10 is DST, bit 11 is UTC and bit 12 is local
            // DST. For example, 0x0C7B gives 123 ms with both DST and UTC set.
            ret.Milliseconds = (Int16)(ret.MillisecondsFlags & 0b_0011_1111_1111);
            ret.isDST = (ret.MillisecondsFlags & 0b_0100_0000_0000) > 0;
            ret.isUTC = (ret.MillisecondsFlags & 0b_1000_0000_0000) > 0;
            ret.isLocalDST = (ret.MillisecondsFlags & 0b_0001_0000_0000_0000) > 0;
            // Built with DateTimeKind.Unspecified, whatever isUTC says. A year, month or day
            // outside the DateTime ranges, such as month 0, makes the constructor throw and stops
            // the whole header read.
            ret.Time = new DateTime(ret.Year, ret.Month, ret.Day).AddSeconds(ret.SecondsSinceMidnight).AddMilliseconds(ret.Milliseconds);

            return ret;
        }
    }
    /// <summary>
    /// Color scale block of three 32-bit values, two 16-bit values and 16 starting values, 48 bytes
    /// in all.
    /// </summary>
    public class ColorScaleDefinitionStructure
    {
        public UInt32 Flags;
        public Int32 StartingLevel;
        public Int32 LevelStep;
        public Int16 ColorCount;
        public UInt16 SetScale;
        public UInt16[] StartingValues;
        public static ColorScaleDefinitionStructure FromReader(BinaryReader br) {
            var ret = new ColorScaleDefinitionStructure();
            ret.Flags = br.ReadUInt32();
            ret.StartingLevel = br.ReadInt32();
            ret.LevelStep = br.ReadInt32();
            ret.ColorCount = br.ReadInt16();
            ret.SetScale = br.ReadUInt16();
            // Always 16 entries regardless of ColorCount, so the read length is fixed.
            ret.StartingValues = new UInt16[16];
            for (int v = 0; v < ret.StartingValues.Length; v++)
                ret.StartingValues[v] = br.ReadUInt16();
            return ret;
        }
    }
    public class ProductConfigurationStructure
    {
        public StructureHeaderStructure Header;
        public ProductType Type;
        public SchedulingCode SchedulingCode;
        public Int32 SecondsBetweenRuns;
        public TimeStructure ProductGenerationTime;
        public TimeStructure SweepTime;
        public TimeStructure FileTime;
        public string ConfigurationFileName;
        public string TaskName;
        public UInt16 Flags;
        public Int32 XPixelScale;
        public Int32 YPixelScale;
        public Int32 ZPixelScale;
        public Int32 XDimension;
        public Int32 YDimension;
        public Int32 ZDimension;
        public Int32 XRadarLocation;
        public Int32 YRadarLocation;
        public Int32 ZRadarLocation;
        public Int32 MaximumRange;
        //uint8                 RAW_UINT8_5         [2];
        public DataType DataTypeGenerated;
        public string Projection;
        public DataType DataTypeInput;
        public ProjectionType ProjectionType;
        //uint8                 RAW_UINT8_6         [1];
        public Int16 RadialSmoother;
        public Int16 RunCount;
        public Int32 ZRConstant;
        public Int32 ZRExponent;
        public Int16 XSmoother;
        public Int16 YSmoother;
        public byte[] ProductSpecificInfo;
        public string MinorTaskSuffixes;
        //uint8                 RAW_UINT8_7         [12];
        public ColorScaleDefinitionStructure ColorScaleDefinition;
        /// <summary>
        /// Reads the product configuration in file order. The ReadBytes calls skip unnamed gaps of
        /// 6, 2, 1 and 12 bytes so later fields keep their offsets. Removing or resizing any read
        /// shifts every field after it.
        /// </summary>
        public static ProductConfigurationStructure FromReader(BinaryReader br) {
            var structure = new ProductConfigurationStructure();
            structure.Header = StructureHeaderStructure.FromReader(br);
            structure.Type = (ProductType)br.ReadUInt16();
            structure.SchedulingCode = (SchedulingCode)br.ReadUInt16();
            structure.SecondsBetweenRuns = br.ReadInt32();
            structure.ProductGenerationTime = TimeStructure.FromReader(br);
            structure.SweepTime = TimeStructure.FromReader(br);
            structure.FileTime = TimeStructure.FromReader(br);
            br.ReadBytes(6);
            // ReadChars uses the reader's encoding, UTF-8 unless another was given, so 12 chars
            // take 12 bytes only when each is a single-byte character. Trim removes surrounding
            // whitespace.
            structure.ConfigurationFileName = new string(br.ReadChars(12)).Trim();
            structure.TaskName = new string(br.ReadChars(12)).Trim();
            structure.Flags = br.ReadUInt16();
            structure.XPixelScale = br.ReadInt32();
            structure.YPixelScale = br.ReadInt32();
            structure.ZPixelScale = br.ReadInt32();
            structure.XDimension = br.ReadInt32();
            structure.YDimension = br.ReadInt32();
            structure.ZDimension = br.ReadInt32();
            structure.XRadarLocation = br.ReadInt32();
            structure.YRadarLocation = br.ReadInt32();
            structure.ZRadarLocation = br.ReadInt32();
            structure.MaximumRange = br.ReadInt32();
            br.ReadBytes(2);
            structure.DataTypeGenerated = (DataType)br.ReadUInt16();
            structure.Projection = new string(br.ReadChars(12)).Trim();
            structure.DataTypeInput = (DataType)br.ReadUInt16();
            // A single byte, unlike the 16-bit type fields around it. The skipped byte after it
            // keeps the following fields at their offsets.
            structure.ProjectionType = (ProjectionType)br.ReadByte();
            br.ReadBytes(1);
            structure.RadialSmoother = br.ReadInt16();
            structure.RunCount = br.ReadInt16();
            structure.ZRConstant = br.ReadInt32();
            structure.ZRExponent = br.ReadInt32();
            structure.XSmoother = br.ReadInt16();
            structure.YSmoother = br.ReadInt16();
            // Kept undecoded as 80 raw bytes.
            structure.ProductSpecificInfo = br.ReadBytes(80);
            structure.MinorTaskSuffixes = new string(br.ReadChars(16)).Trim();
            br.ReadBytes(12);
            structure.ColorScaleDefinition = ColorScaleDefinitionStructure.FromReader(br);
            return structure;
        }
    }
}
