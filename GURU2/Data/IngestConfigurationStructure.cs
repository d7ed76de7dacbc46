/*
 * Parses one fixed-layout binary header block from a BinaryReader into public fields. Each value
 * is read in file order with BinaryReader's little-endian integer reads, and reserved byte runs
 * are skipped with ReadBytes so later fields stay at their offsets. The reader must sit at the
 * block's first byte, and on return it sits just past the 228-byte tail. After reading, the two
 * 32-bit binary angles are turned into signed degrees and stored next to the raw values.
 */
using System;
using System.IO;

namespace GURU2.Data
{
    public class IngestConfigurationStructure
    {
        public string FileName;
        public short DataFileCount;
        public short SweepsCompleted;
        public Int32 AllFileSize;
        public TimeStructure VolumeStartTime;
        public Int16 RayHeaderSize;
        public Int16 ExtendedRayHeaderSize;
        public Int16 TaskConfigurationTableNumber;
        public Int16 PlaybackVersion;
        public string IRISVersion;
        public string HardwareSiteName;
        public Int16 GMTOffsetLocalStandard;
        public string SetupUtilitySiteName;
        public Int16 GMTOffsetRecordedStandard;
        /// <summary>
        /// Raw binary angles in which the full 32-bit range is one turn, so they are not degrees;
        /// RadarLatitude and RadarLongitude hold the converted values.
        /// </summary>
        public uint BinaryRadarLatitude;
        public uint BinaryRadarLongitude;
        public Int16 AltitudeMSL;
        public Int16 AntennaHeightAGL;
        public UInt16 RaysPer360;
        public UInt16 FirstRayIndex;
        public UInt16 RaysPerSweep;
        public Int16 BytesPerGparam;
        public Int32 AltitudeMSLCentimeters;
        public Int32 UCentimeters;
        public Int32 VCentimeters;
        public Int32 WCentimeters;
        public Int32 StarboardOffset;
        public Int32 BowOffset;
        public Int32 UpOffset;
        public uint FaultStatus;
        public Int16 MeltingLayerMSL;
        public string Timezone;
        public uint Flags;
        public string ConfigurationName;

        /// <summary>
        /// Derived in FromReader, in degrees within (-180, 180]; on an instance built with the
        /// public constructor they stay zero.
        /// </summary>
        public double RadarLatitude;
        public double RadarLongitude;

        public static IngestConfigurationStructure FromReader(BinaryReader br)
        {
            var output = new IngestConfigurationStructure();
            // Text fields are fixed width: ReadChars consumes the number of characters asked for,
            // so offsets stay aligned only if each character is one byte in the reader's encoding,
            // and Trim removes whitespace but not NUL characters.
            output.FileName = new string(br.ReadChars(80)).Trim();
            output.DataFileCount = br.ReadInt16();
            output.SweepsCompleted = br.ReadInt16();
            output.AllFileSize = br.ReadInt32();
            // TimeStructure.FromReader must consume exactly its own bytes, because every later
            // field is read from the position it leaves.
            output.VolumeStartTime = TimeStructure.FromReader(br);
            br.ReadBytes(12);
            output.RayHeaderSize = br.ReadInt16();
            output.ExtendedRayHeaderSize = br.ReadInt16();
            output.TaskConfigurationTableNumber = br.ReadInt16();
            output.PlaybackVersion = br.ReadInt16();
            br.ReadBytes(4);
            output.IRISVersion = new string(br.ReadChars(8)).Trim();
            output.HardwareSiteName = new string(br.ReadChars(16)).Trim();
            output.GMTOffsetLocalStandard = br.ReadInt16();
            output.SetupUtilitySiteName = new string(br.ReadChars(16)).Trim();
            output.GMTOffsetRecordedStandard = br.ReadInt16();
            output.BinaryRadarLatitude = br.ReadUInt32();
            output.BinaryRadarLongitude = br.ReadUInt32();
            output.AltitudeMSL = br.ReadInt16();
            output.AntennaHeightAGL = br.ReadInt16();
            output.RaysPer360 = br.ReadUInt16();
            output.FirstRayIndex = br.ReadUInt16();
            output.RaysPerSweep = br.ReadUInt16();
            output.BytesPerGparam = br.ReadInt16();
            output.AltitudeMSLCentimeters = br.ReadInt32();
            output.UCentimeters = br.ReadInt32();
            output.VCentimeters = br.ReadInt32();
            output.WCentimeters = br.ReadInt32();
            output.StarboardOffset = br.ReadInt32();
            output.BowOffset = br.ReadInt32();
            output.UpOffset = br.ReadInt32();
            output.FaultStatus = br.ReadUInt32();
            output.MeltingLayerMSL = br.ReadInt16();
            br.ReadBytes(2);
            output.Timezone = new string(br.ReadChars(8)).Trim();
            output.Flags = br.ReadUInt32();
            output.ConfigurationName = new string(br.ReadChars(16)).Trim();
            br.ReadBytes(228);

            // Math.Pow returns a double, so this is floating-point rather than integer division; a
            // raw 3221225472 gives 270, which the check below wraps to -90, while exactly 2^31
            // gives 180 and is kept.
            output.RadarLatitude = 360 * (output.BinaryRadarLatitude / Math.Pow(2, 32));
            if (output.RadarLatitude > 180)
                output.RadarLatitude -= 360;
            output.RadarLongitude = 360 * (output.BinaryRadarLongitude / Math.Pow(2, 32));
            if (output.RadarLongitude > 180)
                output.RadarLongitude -= 360;
            return output;
        }
    }
}
