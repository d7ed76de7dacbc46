/*
 * Reads and writes one radar description block as a fixed sequence of fields. The constructor
 * takes it from a VariableBinaryReader, and Write sends the same sequence to a DualBinaryWriter.
 * The reader picks between a 144-byte base form and the 300-byte extended form by comparing the
 * stream position with the block's declared end. The ExtensionNumber it leaves behind then decides
 * what Write emits. Strings are fixed-width char fields: spaces are trimmed and NULs removed on
 * read, and NULs are padded back on write.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Radar description block; a 300-byte form adds lidar and configuration fields after the base
    /// ones.
    /// </summary>
    public class RadarDescription
    {
        /// <summary>
        /// Stream position of the block's first byte, the start of its 8-byte ID and length header;
        /// both end checks in the constructor measure against BlockOffset + Length.
        /// </summary>
        public long BlockOffset;
        public string ID;
        /// <summary>
        /// Declared block size in bytes, header included; the constructor uses it to choose the
        /// short or extended form, and Write emits it back.
        /// </summary>
        public int Length;
        public string RadarName;
        public float RadarConstant;
        public float PeakPower;
        public float NoisePower;
        public float ReceiverGain;
        public float AntennaGain;
        public float SystemGain;
        public float HorizintalBeamWidth;
        public float VerticalBeamWidth;
        public DORADERadarType Type;
        public DORADEScanMode ScanMode;
        public float RequestedRotationVelocity;
        public float ScanModeParam_0;
        public float ScanModeParam_1;
        public short NumParameterDesc;
        public short TotalNumDesc;
        public short DataCompression;
        public short DataReduction;
        public float DataReductionParam_0;
        public float DataReductionParam_1;
        public float Longitude;
        public float Latitude;
        public float Altitude;
        public float NyquistVelocity;
        public float UnambiguousRange;
        public short NumFreqTrans;
        public short NumIPPTransmitted;
        /// <summary>
        /// Five slots each, read and written in full whatever NumFreqTrans and NumIPPTransmitted
        /// hold.
        /// </summary>
        public float[] Frequencies = new float[5];
        public float[] InterpulsePeriods = new float[5];
        /// <summary>
        /// Not used on write; Write uses Length instead.
        /// </summary>
        public int IntendedLength = 300;
        /// <summary>
        /// Stays -1 when the block ends after the base fields, which marks the short form.
        /// </summary>
        public int ExtensionNumber = -1;
        public string ConfigurationName;
        public int ConfigurationNumber;
        public float ApertureSize;
        public float FieldOfView;
        public float ApertureEfficiency;
        /// <summary>
        /// Eleven slots each, read and written in full only when the extension is present.
        /// </summary>
        public float[] LidarFrequencies = new float[11];
        public float[] LidarInterpulsePeriods = new float[11];
        public float PulseWidth;
        public float PrimaryCoplaneBaseline;
        public float SecondaryCoplaneBaseline;
        public float PulseCompressionTransmitterBandwidth;
        public float PulseCompressionWaveformType;
        public string SiteName;


        public RadarDescription(VariableBinaryReader r)
        {
            // Taken before the ID is read so that position minus BlockOffset counts every byte of
            // the block.
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            // Trim removes surrounding spaces first, then Replace strips every NUL, including any
            // inside the name, so the 8 chars shrink to the visible text.
            RadarName = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            RadarConstant = r.ReadSingle();
            PeakPower = r.ReadSingle();
            NoisePower = r.ReadSingle();
            ReceiverGain = r.ReadSingle();
            AntennaGain = r.ReadSingle();
            SystemGain = r.ReadSingle();
            HorizintalBeamWidth = r.ReadSingle();
            VerticalBeamWidth = r.ReadSingle();
            // The two-byte values are cast straight to the enums, so numbers with no named member
            // are kept and cast back unchanged on write.
            Type = (DORADERadarType)r.ReadInt16();
            ScanMode = (DORADEScanMode)r.ReadInt16();
            RequestedRotationVelocity = r.ReadSingle();
            ScanModeParam_0 = r.ReadSingle();
            ScanModeParam_1 = r.ReadSingle();
            NumParameterDesc = r.ReadInt16();
            TotalNumDesc = r.ReadInt16();
            DataCompression = r.ReadInt16();
            DataReduction = r.ReadInt16();
            DataReductionParam_0 = r.ReadSingle();
            DataReductionParam_1 = r.ReadSingle();
            Longitude = r.ReadSingle();
            Latitude = r.ReadSingle();
            Altitude = r.ReadSingle();
            NyquistVelocity = r.ReadSingle();
            UnambiguousRange = r.ReadSingle();
            NumFreqTrans = r.ReadInt16();
            NumIPPTransmitted = r.ReadInt16();
            // At one byte per char the base fields end after these loops, 144 bytes in: 16 for ID,
            // length and name plus 128 of numeric fields.
            for (int i = 0; i < 5; i++) Frequencies[i] = r.ReadSingle();
            for (int i = 0; i < 5; i++) InterpulsePeriods[i] = r.ReadSingle();
            // Short form: the block ends after the interpulse periods, so the extended fields keep
            // their defaults and the strings stay null.
            if (r.BaseStream.Position == BlockOffset + Length) return;
            // The extension adds 156 bytes (4 + 8 + 4 + 12 + 88 + 20 + 20), bringing the block to
            // exactly 300. A Length between 144 and 300 leaves the reader past the declared end,
            // and the check below then throws.
            ExtensionNumber = r.ReadInt32();
            ConfigurationName = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            ConfigurationNumber = r.ReadInt32();
            ApertureSize = r.ReadSingle();
            FieldOfView = r.ReadSingle();
            ApertureEfficiency = r.ReadSingle();
            for (int i = 0; i < 11; i++) LidarFrequencies[i] = r.ReadSingle();
            for (int i = 0; i < 11; i++) LidarInterpulsePeriods[i] = r.ReadSingle();
            PulseWidth = r.ReadSingle();
            PrimaryCoplaneBaseline = r.ReadSingle();
            SecondaryCoplaneBaseline = r.ReadSingle();
            PulseCompressionTransmitterBandwidth = r.ReadSingle();
            PulseCompressionWaveformType = r.ReadSingle();
            SiteName = new string(r.ReadChars(20)).Trim().Replace("\0", "");
            // Skips any trailing bytes past the site name so the next block starts on its
            // boundary.
            if (r.BaseStream.Position < BlockOffset + Length) r.BaseStream.Position = BlockOffset + Length;
            // After the skip above, this can only fire when reading ran beyond the declared end.
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                throw new Exception("Read byte count does not match intended value!");
            }
        }
        /// <summary>
        /// Emits fields in the constructor's read order, so a block read and then written keeps its
        /// layout; only Length and DataCompression may differ.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            // Length is forced to 300 when an extension was read; otherwise the read length is
            // written back as is.
            if (ExtensionNumber >= 0)
            {
                Length = 300;
            }
            bw.Write(ID.ToCharArray());
            // For a short-form block Length can only be 144, because the constructor returns early
            // only when the base fields end exactly at the declared end. That matches the bytes
            // written here.
            bw.Write(Length);
            bw.Write(RadarName.PadRight(8, '\0').ToCharArray());
            bw.Write(RadarConstant);
            bw.Write(PeakPower);
            bw.Write(NoisePower);
            bw.Write(ReceiverGain);
            bw.Write(AntennaGain);
            bw.Write(SystemGain);
            bw.Write(HorizintalBeamWidth);
            bw.Write(VerticalBeamWidth);
            bw.Write((short)Type);
            bw.Write((short)ScanMode);
            bw.Write(RequestedRotationVelocity);
            bw.Write(ScanModeParam_0);
            bw.Write(ScanModeParam_1);
            bw.Write(NumParameterDesc);
            bw.Write(TotalNumDesc);
            // Always written as uncompressed, whatever value was read.
            bw.Write((short)0); //DataCompression
            bw.Write(DataReduction);
            bw.Write(DataReductionParam_0);
            bw.Write(DataReductionParam_1);
            bw.Write(Longitude);
            bw.Write(Latitude);
            bw.Write(Altitude);
            bw.Write(NyquistVelocity);
            bw.Write(UnambiguousRange);
            bw.Write(NumFreqTrans);
            bw.Write(NumIPPTransmitted);
            // Five entries each, matching the fixed arrays, so the base form always totals 144
            // bytes.
            for (int i = 0; i < 5; i++) bw.Write(Frequencies[i]);
            for (int i = 0; i < 5; i++) bw.Write(InterpulsePeriods[i]);

            // Uses the same zero-or-more test as the length check above, so the extended fields
            // are written whenever 300 bytes are declared.
            if (ExtensionNumber >= 0)
            {
                // Any value of zero or more is written back as read; only -1 from the constructor
                // default marks a missing extension.
                bw.Write(ExtensionNumber);
                bw.Write(ConfigurationName.PadRight(8, '\0').ToCharArray());
                bw.Write(ConfigurationNumber);
                bw.Write(ApertureSize);
                bw.Write(FieldOfView);
                bw.Write(ApertureEfficiency);
                for (int i = 0; i < 11; i++) bw.Write(LidarFrequencies[i]);
                for (int i = 0; i < 11; i++) bw.Write(LidarInterpulsePeriods[i]);
                bw.Write(PulseWidth);
                bw.Write(PrimaryCoplaneBaseline);
                bw.Write(SecondaryCoplaneBaseline);
                bw.Write(PulseCompressionTransmitterBandwidth);
                bw.Write(PulseCompressionWaveformType);
                // ConfigurationName and SiteName are only set when the extension was read, which
                // this branch relies on.
                bw.Write(SiteName.PadRight(20, '\0').ToCharArray());
            }
        }
    }
}
