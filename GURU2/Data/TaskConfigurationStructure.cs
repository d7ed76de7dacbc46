/*
 * Parses a task configuration record as a fixed sequence of sub-blocks, each read by its own
 * static FromReader from the same BinaryReader, so the order of calls in
 * TaskConfigurationStructure.FromReader must match the byte order of the record. Each sub-reader
 * reads its fields with little-endian BinaryReader reads and skips reserved runs with ReadBytes.
 * With one-byte characters, this gives the schedule block 120 bytes, the range block 160, and the
 * DSP, calibration and miscellaneous blocks 320 each; the scan block is also 320 when its mode is
 * recognised. Inside the scan block, a 200-byte slot is read with one of four layouts chosen by
 * the antenna scan mode. 16-bit and 32-bit binary angles are converted to degrees and stored next
 * to their raw values.
 */
using System;
using System.IO;

namespace GURU2.Data
{
    public class TaskConfigurationStructure
    {
        public StructureHeaderStructure StructureHeader;
        public TaskScheduleInfoStructure TaskScheduleInfo;
        public TaskDSPInfoStructure TaskDSPInfo;
        public TaskCalibrationInfoStructure TaskCalibrationInfo;
        public TaskRangeInfoStructure TaskRangeInfo;
        public TaskScanInfoStructure TaskScanInfo;
        public TaskMiscellaneousInfoStructure TaskMiscellaneousInfo;
        public TaskEndInfoStructure TaskEndInfoStructure;
        public string Comments;

        /// <summary>
        /// Reads the sub-blocks strictly in file order; a sub-reader that consumes a different
        /// number of bytes shifts every block read after it. The 720-character comment text comes
        /// last.
        /// </summary>
        public static TaskConfigurationStructure FromReader(BinaryReader br)
        {
            var output = new GURU2.Data.TaskConfigurationStructure();

            output.StructureHeader = StructureHeaderStructure.FromReader(br);
            output.TaskScheduleInfo = TaskScheduleInfoStructure.FromReader(br);
            output.TaskDSPInfo = TaskDSPInfoStructure.FromReader(br);
            output.TaskCalibrationInfo = TaskCalibrationInfoStructure.FromReader(br);
            output.TaskRangeInfo = TaskRangeInfoStructure.FromReader(br);
            output.TaskScanInfo = TaskScanInfoStructure.FromReader(br);
            output.TaskMiscellaneousInfo = TaskMiscellaneousInfoStructure.FromReader(br);
            // The field has the same name as its type, so the type is qualified with its namespace
            // to reach its static FromReader.
            output.TaskEndInfoStructure = GURU2.Data.TaskEndInfoStructure.FromReader(br);
            // Trim removes whitespace only, so any NUL padding in the 720 characters remains.
            output.Comments = new string(br.ReadChars(720)).Trim();

            return output;
        }
    }

    public class TaskScheduleInfoStructure
    {
        public Int32 StartTimeSeconds;
        public Int32 StopTimeSeconds;
        public Int32 DesiredSkipTimeSeconds;
        public Int32 TimeLastRunSeconds;
        public Int32 TimeUsedLastRunSeconds;
        public Int32 RelativeDayLastRun;
        public ushort Flags;

        public static TaskScheduleInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskScheduleInfoStructure();

            output.StartTimeSeconds = br.ReadInt32();
            output.StopTimeSeconds = br.ReadInt32();
            output.DesiredSkipTimeSeconds = br.ReadInt32();
            output.TimeLastRunSeconds = br.ReadInt32();
            output.TimeUsedLastRunSeconds = br.ReadInt32();
            output.RelativeDayLastRun = br.ReadInt32();
            output.Flags = br.ReadUInt16();
            // Skips the reserved tail, making the block 6 * 4 + 2 + 94 = 120 bytes.
            br.ReadBytes(94);

            return output;
        }
    }
    
    public class DSPDataMaskStructure
    {
        public uint MaskWord0;
        /// <summary>
        /// Fields are declared in stream order, so this word is read between MaskWord0 and
        /// MaskWord1; the whole mask is six 32-bit words, 24 bytes.
        /// </summary>
        public uint ExtendedHeaderType;
        public uint MaskWord1;
        public uint MaskWord2;
        public uint MaskWord3;
        public uint MaskWord4;

        public static DSPDataMaskStructure FromReader(BinaryReader br)
        {
            var output = new DSPDataMaskStructure();
            output.MaskWord0 = br.ReadUInt32();
            output.ExtendedHeaderType = br.ReadUInt32();
            output.MaskWord1 = br.ReadUInt32();
            output.MaskWord2 = br.ReadUInt32();
            output.MaskWord3 = br.ReadUInt32();
            output.MaskWord4 = br.ReadUInt32();
            return output;
        }
    }

    public class TaskDSPModeBatchStructure
    {
        public ushort LowPRFHertz;
        public ushort LowPRFHertzFraction;
        public Int16 LowPRFSampleSize;
        public Int16 LowPRFRangeAveragingBins;
        public Int16 REFUnfoldThreshold;
        public Int16 VELUnfoldThreshold;
        public Int16 DSWUnfoldThreshold;

        public static TaskDSPModeBatchStructure FromReader(BinaryReader br)
        {
            var output = new TaskDSPModeBatchStructure();
            // Integer and fractional parts arrive as separate 16-bit words and are not combined
            // here.
            output.LowPRFHertz = br.ReadUInt16();
            output.LowPRFHertzFraction = br.ReadUInt16();
            output.LowPRFSampleSize = br.ReadInt16();
            output.LowPRFRangeAveragingBins = br.ReadInt16();
            output.REFUnfoldThreshold = br.ReadInt16();
            output.VELUnfoldThreshold = br.ReadInt16();
            output.DSWUnfoldThreshold = br.ReadInt16();
            // Pads the batch block to 7 * 2 + 18 = 32 bytes.
            br.ReadBytes(18);
            return output;
        }
    }

    public class TaskDSPInfoStructure
    {
        public ushort MajorMode;
        public ushort DSPType;
        public DSPDataMaskStructure CurrentDataTypeMask;
        public DSPDataMaskStructure OridinalDataTypeMask;
        public TaskDSPModeBatchStructure TaskDSPMode;
        public Int32 PRFHertz;
        public Int32 PulseWidth10Nanoseconds;
        public ushort StaggerModeFlag;
        public Int16 StaggerDelay;
        public ushort AGCFeedbackCode;
        public Int16 SampleSize;
        public ushort GainControlFlag;
        public string ClutterFilterFileName;
        public byte LinearFilterNumber;
        public byte LogFilterNumber;
        public Int16 Attenuation;
        public ushort GasAttenuation;
        public ushort ClutterMapUsed;
        public ushort TransmitPhaseSequence;
        public uint RayHeaderMask;
        public ushort TimeSeriesPlaybackFlags;
        public string CustomRayHeaderName;

        public static TaskDSPInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskDSPInfoStructure();
            output.MajorMode = br.ReadUInt16();
            output.DSPType = br.ReadUInt16();
            // The same reader supplies both masks back to back, current first, then original.
            output.CurrentDataTypeMask = DSPDataMaskStructure.FromReader(br);
            output.OridinalDataTypeMask = DSPDataMaskStructure.FromReader(br);
            output.TaskDSPMode = TaskDSPModeBatchStructure.FromReader(br);
            // Skips 52 bytes after the 2 + 2 + 24 + 24 + 32 = 84 already read, so PRFHertz starts
            // at byte 136 of this block.
            br.ReadBytes(52);
            output.PRFHertz = br.ReadInt32();
            output.PulseWidth10Nanoseconds = br.ReadInt32();
            output.StaggerModeFlag = br.ReadUInt16();
            output.StaggerDelay = br.ReadInt16();
            output.AGCFeedbackCode = br.ReadUInt16();
            output.SampleSize = br.ReadInt16();
            output.GainControlFlag = br.ReadUInt16();
            // A 12-character name whose byte length matches its character count only for
            // single-byte encodings.
            output.ClutterFilterFileName = new string(br.ReadChars(12)).Trim();
            output.LinearFilterNumber = br.ReadByte();
            output.LogFilterNumber = br.ReadByte();
            output.Attenuation = br.ReadInt16();
            output.GasAttenuation = br.ReadUInt16();
            output.ClutterMapUsed = br.ReadUInt16();
            output.TransmitPhaseSequence = br.ReadUInt16();
            output.RayHeaderMask = br.ReadUInt32();
            output.TimeSeriesPlaybackFlags = br.ReadUInt16();
            br.ReadBytes(2);
            output.CustomRayHeaderName = new string(br.ReadChars(16)).Trim();
            // Skips the tail, bringing the whole block to 320 bytes when each name character is
            // one byte.
            br.ReadBytes(120);
            return output;
        }
    }

    public class TaskCalibrationInfoStructure
    {
        public Int16 ReflectivitySlope;
        public Int16 ReflectivityNoiseThreshold;
        public Int16 ClutterCorrectionThreshold;
        public Int16 SQIThreshold;
        public Int16 PowerThreshold;
        public Int16 CalibrationReflectivity;
        public ushort ThresholdFlags_UncorrectedReflectivity;
        public ushort ThresholdFlags_CorrectedReflectivity;
        public ushort ThresholdFlags_Velocity;
        public ushort ThresholdFlags_Width;
        public ushort ThresholdFlags_ZDR;
        public ushort Flags;
        public Int16 LDRBias;
        public Int16 ZDRBias;
        public Int16 NEXRADPointClutterThreshold;
        public ushort NEXRADPointClutterBinSkip;
        public Int16 I0CalValueHorizontal;
        public Int16 I0CalValueVertical;
        public Int16 NoiseAtCalibrationHorizontal;
        public Int16 NoiseAtCalibrationVertical;
        public Int16 RadarConstantHorizontal;
        public Int16 RadarConstantVertical;
        public ushort ReceiverBandwidth;
        public ushort Flags2;

        public static TaskCalibrationInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskCalibrationInfoStructure();

            output.ReflectivitySlope = br.ReadInt16();
            output.ReflectivityNoiseThreshold = br.ReadInt16();
            output.ClutterCorrectionThreshold = br.ReadInt16();
            output.SQIThreshold = br.ReadInt16();
            output.PowerThreshold = br.ReadInt16();
            // Skips four reserved 16-bit words between PowerThreshold and CalibrationReflectivity.
            br.ReadBytes(2 * 4);
            output.CalibrationReflectivity = br.ReadInt16();
            output.ThresholdFlags_UncorrectedReflectivity = br.ReadUInt16();
            output.ThresholdFlags_CorrectedReflectivity = br.ReadUInt16();
            output.ThresholdFlags_Velocity = br.ReadUInt16();
            output.ThresholdFlags_Width = br.ReadUInt16();
            output.ThresholdFlags_ZDR = br.ReadUInt16();
            br.ReadBytes(2 * 3);
            output.Flags = br.ReadUInt16();
            br.ReadBytes(2);
            output.LDRBias = br.ReadInt16();
            output.ZDRBias = br.ReadInt16();
            output.NEXRADPointClutterThreshold = br.ReadInt16();
            output.NEXRADPointClutterBinSkip = br.ReadUInt16();
            output.I0CalValueHorizontal = br.ReadInt16();
            output.I0CalValueVertical = br.ReadInt16();
            output.NoiseAtCalibrationHorizontal = br.ReadInt16();
            output.NoiseAtCalibrationVertical = br.ReadInt16();
            output.RadarConstantHorizontal = br.ReadInt16();
            output.RadarConstantVertical = br.ReadInt16();
            output.ReceiverBandwidth = br.ReadUInt16();
            output.Flags2 = br.ReadUInt16();
            // Skips 128 reserved 16-bit words, bringing the block to 320 bytes.
            br.ReadBytes(128 * 2);
            return output;
        }
    }

    public class TaskRangeInfoStructure
    {
        public Int32 RangeOfFirstBinCentimeters;
        public Int32 RangeOfLastBinInCentimeters;
        public Int16 NumberOfInputBins;
        public Int16 NumberOfOutputRangeBins;
        public Int32 StepBetweenInputBins;
        public Int32 StepBetweenOutputBinsCentimeters;
        public ushort HasVariableRangeBinSpacing;
        public Int16 RangeBinAveragingFlag;

        public static TaskRangeInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskRangeInfoStructure();
            output.RangeOfFirstBinCentimeters = br.ReadInt32();
            output.RangeOfLastBinInCentimeters = br.ReadInt32();
            output.NumberOfInputBins = br.ReadInt16();
            output.NumberOfOutputRangeBins = br.ReadInt16();
            output.StepBetweenInputBins = br.ReadInt32();
            output.StepBetweenOutputBinsCentimeters = br.ReadInt32();
            output.HasVariableRangeBinSpacing = br.ReadUInt16();
            output.RangeBinAveragingFlag = br.ReadInt16();
            // Skips 68 reserved 16-bit words: 24 bytes of fields plus 136 gives 160.
            br.ReadBytes(2 * 68);
            return output;
        }
    }

    public class TaskRHIScanInfoStructure
    {
        public UInt16 BinaryLowerElevationLimit;
        public double LowerElevationLimit;
        public UInt16 BinaryUpperElevationLimit;
        public double UpperElevationLimit;
        public ushort[] BinaryAzimuths;
        public double[] Azimuths;
        public byte StartOfFirstSectorSweep;

        public static TaskRHIScanInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskRHIScanInfoStructure();
            output.BinaryLowerElevationLimit = br.ReadUInt16();
            // 16-bit binary angle in which 65536 is one full turn, so a raw 16384 is 90 degrees
            // and 256 is 1.40625 degrees; the double divisor keeps this from being integer
            // division.
            output.LowerElevationLimit = 360 * (output.BinaryLowerElevationLimit / Math.Pow(2, 16));
            output.BinaryUpperElevationLimit = br.ReadUInt16();
            output.UpperElevationLimit = 360 * (output.BinaryUpperElevationLimit / Math.Pow(2, 16));

            // Both arrays hold 40 entries, and the loop fills each one from a single 16-bit read,
            // 80 bytes in all.
            int nSectors = 40;
            output.BinaryAzimuths = new ushort[nSectors];
            output.Azimuths = new double[nSectors];

            for (int i = 0; i < 40; i++)
            {
                output.BinaryAzimuths[i] = br.ReadUInt16();
                output.Azimuths[i] = 360 * (output.BinaryAzimuths[i] / Math.Pow(2, 16));
            }
            // Skips 115 bytes so that StartOfFirstSectorSweep is the last byte of a 200-byte
            // variant: 2 + 2 + 80 + 115 + 1.
            br.ReadBytes(2 * 35 + 45);
            output.StartOfFirstSectorSweep = br.ReadByte();
            return output;
            
        }
    }

    public class TaskPPIScanInfoStructure
    {
        public UInt16 BinaryLeftAzimuthLimit;
        public double LeftAzimuthLimit;
        public UInt16 BinaryRightAzimuthLimit;
        public double RightAzimuthLimit;
        public ushort[] BinaryElevations;
        public double[] Elevations;
        public byte StartOfFirstSectorSweep;

        public static TaskPPIScanInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskPPIScanInfoStructure();

            output.BinaryLeftAzimuthLimit = br.ReadUInt16();
            output.LeftAzimuthLimit = 360 * (output.BinaryLeftAzimuthLimit / Math.Pow(2, 16));
            output.BinaryRightAzimuthLimit = br.ReadUInt16();
            output.RightAzimuthLimit = 360 * (output.BinaryRightAzimuthLimit / Math.Pow(2, 16));

            int nSectors = 40;
            output.BinaryElevations = new ushort[nSectors];
            output.Elevations = new double[nSectors];

            for (int i = 0; i < 40; i++)
            {
                output.BinaryElevations[i] = br.ReadUInt16();
                output.Elevations[i] = 360 * (output.BinaryElevations[i] / Math.Pow(2, 16));
            }

            // Same skip as the RHI variant, keeping this layout at 200 bytes; here the limits are
            // azimuths and the array holds elevations.
            br.ReadBytes(2 * 35 + 45);

            output.StartOfFirstSectorSweep = br.ReadByte();
            
            return output;
        }
    }

    public class TaskFileScanInfoStructure
    {
        public UInt16 BinaryFirstAzimuth;
        public double FirstAzimuth;
        public UInt16 BinaryFirstElevation;
        public double FirstElevation;
        public string AntennaControlFileName;

        public static TaskFileScanInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskFileScanInfoStructure();
            output.BinaryFirstAzimuth = br.ReadUInt16();
            output.FirstAzimuth = 360 * (output.BinaryFirstAzimuth / Math.Pow(2, 16));
            output.BinaryFirstElevation = br.ReadUInt16();
            output.FirstElevation = 360 * (output.BinaryFirstElevation / Math.Pow(2, 16));
            output.AntennaControlFileName = new string(br.ReadChars(12)).Trim();
            // The 12-character name plus 92 reserved words keeps this variant at 200 bytes as
            // well.
            br.ReadBytes(2 * 92);
            return output;
        }
    }

    public class TaskManualScanInfoStructure
    {
        public ushort Flags;

        public static TaskManualScanInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskManualScanInfoStructure();
            output.Flags = br.ReadUInt16();
            // Only the flags are read; the other 198 bytes of the 200-byte slot are skipped.
            br.ReadBytes(2 * 99);
            return output;
        }
    }
    
    public class TaskScanInfoStructure
    {
        public ushort AntennaScanMode;
        public Int16 DesiredAngularResolution;
        public Int16 NumberOfSweeps;
        /// <summary>
        /// After FromReader at most one of these four is non-null, chosen by AntennaScanMode.
        /// </summary>
        public TaskRHIScanInfoStructure TaskRHIScanInfo;
        public TaskPPIScanInfoStructure TaskPPIScanInfo;
        public TaskFileScanInfoStructure TaskFileScanInfo;
        public TaskManualScanInfoStructure TaskManualScanInfo;

        public static TaskScanInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskScanInfoStructure();

            output.AntennaScanMode = br.ReadUInt16();
            output.DesiredAngularResolution = br.ReadInt16();
            // Skips one reserved 16-bit word between the resolution and the sweep count.
            br.ReadBytes(2);
            output.NumberOfSweeps = br.ReadInt16();
            // Chooses how to read the 200-byte variant slot, and only the field for that variant
            // is set. A mode value not listed here reads nothing, so the 112-byte skip and every
            // later read start 200 bytes earlier than for a listed mode.
            switch (output.AntennaScanMode)
            {
                case 0x0001: case 0x0004: // PPI
                    output.TaskPPIScanInfo = TaskPPIScanInfoStructure.FromReader(br);
                break;

                case 0x0002: case 0x0007: // RHI
                    output.TaskRHIScanInfo = TaskRHIScanInfoStructure.FromReader(br);
                break;

                case 0x0003: // MANUAL
                    output.TaskManualScanInfo = TaskManualScanInfoStructure.FromReader(br);
                break;

                case 0x0005: // FILE
                    output.TaskFileScanInfo = TaskFileScanInfoStructure.FromReader(br);
                break;

            }

            // Trailing reserved words; with a listed mode the block is 8 + 200 + 112 = 320 bytes.
            br.ReadBytes(2 * 56);

            return output;
        }
    }

    public class TaskMiscellaneousInfoStructure
    {
        public Int32 Wavelength;
        public string TransceiverSerialNumber;
        public Int32 TransmitPower;
        public ushort Flags;
        public ushort TypeOfPolarization;
        public Int32 TruncationHeight;
        public Int16 EnteredCommentLength;
        public uint BinaryHorizontalBeamwidth;
        /// <summary>
        /// Derived values in degrees; only the Binary fields come from the stream.
        /// </summary>
        public double HorizontalBeamwidth;
        public uint BinaryVerticalbeamwidth;
        public double VerticalBeamWidth;
        public uint[] CustomerDefinedStorage;

        public static TaskMiscellaneousInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskMiscellaneousInfoStructure();

            output.Wavelength = br.ReadInt32();
            output.TransceiverSerialNumber = new string(br.ReadChars(16)).Trim();
            output.TransmitPower = br.ReadInt32();
            output.Flags = br.ReadUInt16();
            output.TypeOfPolarization = br.ReadUInt16();
            output.TruncationHeight = br.ReadInt32();

            // Two reserved runs, 18 bytes and then six 16-bit words, lie between TruncationHeight
            // and EnteredCommentLength.
            br.ReadBytes(18);
            br.ReadBytes(2 * 6);

            output.EnteredCommentLength = br.ReadInt16();
            output.BinaryHorizontalBeamwidth = br.ReadUInt32();
            // 32-bit binary angle in which 2^32 is one turn, so a raw 16777216 is 1.40625 degrees.
            output.HorizontalBeamwidth = 360 * (output.BinaryHorizontalBeamwidth / Math.Pow(2, 32));

            output.BinaryVerticalbeamwidth = br.ReadUInt32();
            output.VerticalBeamWidth = 360 * (output.BinaryVerticalbeamwidth / Math.Pow(2, 32));

            // Ten 32-bit words, 40 bytes, kept raw without interpretation.
            int nPints = 10;
            output.CustomerDefinedStorage = new uint[nPints];
            for (int i = 0; i < nPints; i++)
                output.CustomerDefinedStorage[i] = br.ReadUInt32();

            // Closes the block at 320 bytes.
            br.ReadBytes(2 * 104);

            return output;
        }
    }

    public class TaskEndInfoStructure
    {
        public Int16 TaskMajorNumber;
        public Int16 TaskMinorNumber;
        public string TaskConfigurationFile;
        public string TaskDescription;
        public Int32 NumberOfTasksInHybridTask;
        public ushort TaskState;
        public TimeStructure Time;
        public uint[] EchoClassifiers;

        public static TaskEndInfoStructure FromReader(BinaryReader br)
        {
            var output = new TaskEndInfoStructure();
            output.TaskMajorNumber = br.ReadInt16();
            output.TaskMinorNumber = br.ReadInt16();
            // Fixed-width names of 12 and 80 characters.
            output.TaskConfigurationFile = new string(br.ReadChars(12)).Trim();
            output.TaskDescription = new string(br.ReadChars(80)).Trim();
            output.NumberOfTasksInHybridTask = br.ReadInt32();
            output.TaskState = br.ReadUInt16();
            // Reserved 16-bit word before the time stamp.
            br.ReadBytes(2);
            // TimeStructure.FromReader must leave the reader exactly at the first of the ten
            // classifier words.
            output.Time = TimeStructure.FromReader(br);
            // Ten 32-bit words, 40 bytes, filled in stream order.
            output.EchoClassifiers = new uint[10];
            for (int i = 0; i < output.EchoClassifiers.Length; i++)
            {
                output.EchoClassifiers[i] = br.ReadUInt32();
            }
            // Skips 99 reserved 16-bit words after the classifiers.
            br.ReadBytes(2 * 99);

            return output;
        }
    }
}
