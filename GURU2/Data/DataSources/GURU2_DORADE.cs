/*
 * Reads and writes the fixed-layout binary blocks of a DORADE radar file, one class per block
 * kind. Every reading constructor records where its block starts, reads a four-character ID and a
 * byte Length, and then reads its fields in file order. It throws if it read past BlockOffset +
 * Length and otherwise seeks to that end, so the next block is read from the correct position.
 * Writers mostly emit IntendedLength instead of the Length that was read, so output blocks have
 * fixed sizes. FieldData needs its ParameterDescription to scale data both ways, and
 * RayInformation reads and updates static state on DORADESweep.
 */
using GURU2.Utilities;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GURU.Core.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Describes one data field: its name and units, its binary format, and the scale, bias and
    /// bad-data code that FieldData uses to convert stored integers into values and back.
    /// </summary>
    public class ParameterDescription
    {
        /// <summary>
        /// Stream position of the block's ID; together with Length it gives the end of the block
        /// that the reader seeks to.
        /// </summary>
        public long BlockOffset;
        public string ID;
        public int Length;

        public string Name;
        public string Description;
        public string Units;

        public short InterpulseTime;
        public short TransmittedFrequency;
        public float ReceiverBandwidth;
        public short PulseWidth;
        public short Polarization;
        public short Samples;
        public BinaryFormat DataFormat;

        public string ThresholdField;
        public float ThresholdValue;

        public float ParameterScale;
        public float ParameterBias;

        public int BadData;

        /// <summary>
        /// Worked size: the base fields take 104 bytes (8 header, 56 of names and units, 40 of
        /// numeric fields) and the extension adds 112, giving 216.
        /// </summary>
        public int IntendedLength = 216;

        // version 1
        public int ExtensionNumber = -1;
        /// <summary>
        /// The fields from here down are filled only when the block is longer than the 104-byte
        /// base; otherwise ExtensionNumber keeps its -1 default.
        /// </summary>
        public string ConfigurationName;
        public int ConfigurationNumber;
        public int OffsetToData;
        public float MKSConversion;
        public int NumQNames;
        public string QDataNames;
        public int NumCriteria;
        public string CriteriaNames;
        public int CellCount;
        public float MetersToFirstCell;
        public float MetersBetweenCells;
        public float NyquistVelocity;

        /// <summary>
        /// Leaves every string null, so ID, Name, Description, Units and ThresholdField must be set
        /// before Write is called. If ExtensionNumber is then made non-negative, ConfigurationName,
        /// QDataNames and CriteriaNames must be set as well.
        /// </summary>
        public ParameterDescription()
        {

        }

        /// <summary>
        /// Text fields are read as fixed-width character runs. Trim removes surrounding whitespace
        /// and Replace then removes the NUL padding.
        /// </summary>
        public ParameterDescription(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            Name = new string(r.ReadChars(8)).Trim().Replace("\0","");
            Description = new string(r.ReadChars(40)).Trim().Replace("\0", "");
            Units = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            InterpulseTime = r.ReadInt16();
            TransmittedFrequency = r.ReadInt16();
            ReceiverBandwidth = r.ReadSingle();
            PulseWidth = r.ReadInt16();
            Polarization = r.ReadInt16();
            Samples = r.ReadInt16();
            DataFormat = (BinaryFormat)r.ReadInt16();
            ThresholdField = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            ThresholdValue = r.ReadSingle();
            ParameterScale = r.ReadSingle();
            ParameterBias = r.ReadSingle();
            BadData = r.ReadInt32();

            // A block of exactly 104 bytes ends here without an extra seek. Any other Length is
            // taken as the extended layout.
            if (r.BaseStream.Position == BlockOffset + Length)
                return;
            else // We're in Version 1 :)
            {
                // ExtensionNumber becomes the value read from the file. Because Write tests it for
                // being non-negative, a negative value here makes Write drop the extension fields.
                ExtensionNumber = r.ReadInt32();

                ConfigurationName = new string(r.ReadChars(8)).Trim().Replace("\0", "");
                ConfigurationNumber = r.ReadInt32();
                OffsetToData = r.ReadInt32();
                MKSConversion = r.ReadSingle();
                NumQNames = r.ReadInt32();
                QDataNames = new string(r.ReadChars(32)).Trim().Replace("\0", "");
                NumCriteria = r.ReadInt32();
                CriteriaNames = new string(r.ReadChars(32)).Trim().Replace("\0", "");
                CellCount = r.ReadInt32();
                MetersToFirstCell = r.ReadSingle();
                MetersBetweenCells = r.ReadSingle();
                NyquistVelocity = r.ReadSingle();

                // With Length 216 the position lands exactly on the end. A larger Length leaves
                // unread trailing bytes, which the seek skips, and a smaller one throws.
                if (r.BaseStream.Position > BlockOffset + Length)
                    throw new Exception("Read byte count does not match intended value!");
                r.BaseStream.Position = BlockOffset + Length;
            }
        }

        public void Write(DualBinaryWriter bw)
        {
            // Extended blocks are always written as 216 bytes. Base-only blocks reuse whatever
            // Length was read or assigned.
            if (ExtensionNumber >= 0)
            {
                Length = 216;
            }

            // Strings are written without truncation. ID must be exactly four characters and each
            // padded field must fit its width (8, 40 or 32), or every later field shifts.
            bw.Write(this.ID.ToCharArray());
            bw.Write(this.Length);

            bw.Write(this.Name.PadRight(8,'\0').ToCharArray());
            bw.Write(this.Description.PadRight(40, '\0').ToCharArray()); ;
            bw.Write(this.Units.PadRight(8, '\0').ToCharArray());
            bw.Write(this.InterpulseTime);
            bw.Write(this.TransmittedFrequency);
            bw.Write(this.ReceiverBandwidth);
            bw.Write(this.PulseWidth);
            bw.Write(this.Polarization);
            bw.Write(this.Samples);
            bw.Write((short)DataFormat);
            bw.Write(this.ThresholdField.PadRight(8, '\0').ToCharArray());
            bw.Write(this.ThresholdValue);
            bw.Write(this.ParameterScale);
            bw.Write(this.ParameterBias);
            bw.Write(this.BadData);

            if (ExtensionNumber >= 0)
            {
                bw.Write(this.ExtensionNumber);
                bw.Write(this.ConfigurationName.PadRight(8, '\0').ToCharArray());
                bw.Write(this.ConfigurationNumber);
                bw.Write(this.OffsetToData);
                bw.Write(this.MKSConversion);
                bw.Write(this.NumQNames);
                bw.Write(this.QDataNames.PadRight(32,'\0').ToCharArray());
                bw.Write(this.NumCriteria);
                bw.Write(this.CriteriaNames.PadRight(32, '\0').ToCharArray());
                bw.Write(this.CellCount);
                bw.Write(this.MetersToFirstCell);
                bw.Write(this.MetersBetweenCells);
                bw.Write(this.NyquistVelocity);
            }
        }
    }

    /// <summary>
    /// Holds the distance of every range cell along a ray.
    /// </summary>
    public class CellVectorBlock
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public int Cells;

        public float[] CellDistances;

        /// <summary>
        /// The length written for this block, whatever Length was read.
        /// </summary>
        public int IntendedLength = (6000 + 12); // intended for the 6 KByte extension

        public CellVectorBlock(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            Cells = r.ReadInt32();

            // The count is widened to long before multiplying, so a huge count cannot overflow. A
            // count needing more bytes than remain in the stream is rejected before allocating.
            if (Cells < 0 || (long)Cells * 4 > r.BaseStream.Length - r.BaseStream.Position)
                throw new Exception("Cell count is out of range!");

            // The array is at least MaxGates long. With 800 cells and a larger MaxGates, entries
            // from index 800 up stay zero.
            this.CellDistances = new float[Math.Max(DORADESweep.MaxGates, Cells)];

            for (int i = 0; i < Cells; i++)
                CellDistances[i] = r.ReadSingle();

            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        /// <summary>
        /// Writes every element of CellDistances and then zero-pads up to MaxGates. The cell data
        /// therefore takes 4 bytes times the larger of the array length and MaxGates, which does
        /// not depend on Cells.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(this.ID.ToCharArray());
            bw.Write(this.IntendedLength);
            bw.Write(this.Cells);
            int nGates = this.CellDistances.Length;
            for (int i = 0; i < nGates; i++)
                bw.Write(CellDistances[i]);
            for (int i = nGates; i < DORADESweep.MaxGates; i++)
                bw.Write((float)0);
        }
    }

    /// <summary>
    /// Describes range cells as up to eight segments, each with its own spacing and cell count.
    /// </summary>
    public class CellSpacingTable
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public int NumSegments;
        public float DistanceToFirst;
        public float[] CellSpacings = new float[8];
        public short[] NumCells = new short[8];

        /// <summary>
        /// Worked size: 8 header + 4 segment count + 4 distance + 8×4 spacings + 8×2 counts = 64.
        /// </summary>
        public int IntendedLength = 64;

        // constructor for reading radar data
        public CellSpacingTable(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            NumSegments = r.ReadInt32();
            DistanceToFirst = r.ReadSingle();
            for (int i = 0; i < 8; i++)
                CellSpacings[i] = r.ReadSingle();
            for (int i = 0; i < 8; i++)
                NumCells[i] = r.ReadInt16();

            // The fixed arrays always take 48 bytes, even when NumSegments is smaller than eight.
            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        /// <summary>
        /// The segment arrays must keep exactly eight entries, because both loops index 0 to 7.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(this.ID.ToCharArray());
            bw.Write(this.IntendedLength);
            bw.Write(this.NumSegments);
            bw.Write(this.DistanceToFirst);
            for (int i = 0; i < 8; i++)
                bw.Write(CellSpacings[i]);
            for (int i = 0; i < 8; i++)
                bw.Write(NumCells[i]);
        }
    }

    /// <summary>
    /// Sweep-level summary: radar name, sweep number, ray count and the start, stop and fixed
    /// angles.
    /// </summary>
    public class SweepInformation
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public string RadarName;

        public int SweepNumber;

        public int RayCount;

        public float StartAngle;
        public float StopAngle;
        public float FixedAngle;

        public int FilterFlag; // 0 = no filter. 1= filtered

        /// <summary>
        /// Worked size: 8 header + 8 name + 4 sweep number + 4 ray count + 3×4 angles + 4 flag =
        /// 40.
        /// </summary>
        public int IntendedLength = 40;

        // constructor for reading radar data
        public SweepInformation(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            RadarName = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            SweepNumber = r.ReadInt32();
            RayCount = r.ReadInt32();
            StartAngle = r.ReadSingle();
            StopAngle = r.ReadSingle();
            FixedAngle = r.ReadSingle();
            FilterFlag = r.ReadInt32();
            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        /// <summary>
        /// RadarName must be set and at most 8 characters long.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(this.ID.ToCharArray());
            bw.Write(this.IntendedLength);
            bw.Write(this.RadarName.PadRight(8, '\0').ToCharArray());
            bw.Write(this.SweepNumber);
            bw.Write(this.RayCount);
            bw.Write(this.StartAngle);
            bw.Write(this.StopAngle);
            bw.Write(this.FixedAngle);
            bw.Write(this.FilterFlag);
        }
    }

    /// <summary>
    /// Position, motion, attitude and wind of the platform carrying the radar, all as 4-byte
    /// floats.
    /// </summary>
    public class PlatformGeoreference
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public float Longitude;
        public float Latitude;
        public float AltitudeASL;
        public float AltitudeAGL;
        public float EWVelocity;
        public float NSVelocity;
        public float VerticalVelocity;
        public float Heading;
        public float Roll;
        public float Pitch;
        public float DriftAngle;

        public float RotationAngle; // angle of rotation of the platform relative to the coordinate system used 

        public float TiltAngle; // angle of the tilt of the platform relative to the coordinate system used 

        public float EWWind;
        public float NSWind;
        public float VWind;

        public float HeadingChange;
        public float PitchChange;

        /// <summary>
        /// Worked size: 8 header + 18 floats × 4 = 80.
        /// </summary>
        public int IntendedLength = 80;

        // constructor for reading radar data
        public PlatformGeoreference(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            Longitude = r.ReadSingle();
            Latitude = r.ReadSingle();
            AltitudeASL = r.ReadSingle();
            AltitudeAGL = r.ReadSingle();
            EWVelocity = r.ReadSingle();
            NSVelocity = r.ReadSingle();
            VerticalVelocity = r.ReadSingle();
            Heading = r.ReadSingle();
            Roll = r.ReadSingle();
            Pitch = r.ReadSingle();
            DriftAngle = r.ReadSingle();
            RotationAngle = r.ReadSingle();
            TiltAngle = r.ReadSingle();
            EWWind = r.ReadSingle();
            NSWind = r.ReadSingle();
            VWind = r.ReadSingle();
            HeadingChange = r.ReadSingle();
            PitchChange = r.ReadSingle();

            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        public void Write(DualBinaryWriter bw)
        {
            bw.Write(ID.ToCharArray());
            bw.Write(IntendedLength);
            bw.Write(Longitude);
            bw.Write(Latitude);
            bw.Write(AltitudeASL);
            bw.Write(AltitudeAGL);
            bw.Write(EWVelocity);
            bw.Write(NSVelocity);
            bw.Write(VerticalVelocity);
            bw.Write(Heading);
            bw.Write(Roll);
            bw.Write(Pitch);
            bw.Write(DriftAngle);
            bw.Write(RotationAngle);
            bw.Write(TiltAngle);
            bw.Write(EWWind);
            bw.Write(NSWind);
            bw.Write(VWind);
            bw.Write(HeadingChange);
            bw.Write(PitchChange);
        }
    }

    /// <summary>
    /// Time, pointing angles and status for one ray.
    /// </summary>
    public class RayInformation
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public int SweepNumber; // serial number of sweep

        public int JulianDay; // Julian day
        public short Hour;
        public short Minute;
        public short Second;
        public short Milliseconds;

        public float Azimuth;
        public float Elevation;

        public float PeakPower;

        public float TrueScanRate; // deg/sec

        public int RayStatus; // zero if valid, -1 if unknown

        /// <summary>
        /// Worked size: 8 header + 4 sweep + 4 day + 4 shorts × 2 + 4 floats × 4 + 4 status = 44.
        /// </summary>
        public int IntendedLength = 44;

        // constructor for reading radar data
        public RayInformation(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            SweepNumber = r.ReadInt32();
            JulianDay = r.ReadInt32();
            Hour = r.ReadInt16();
            Minute = r.ReadInt16();
            Second = r.ReadInt16();
            Milliseconds = r.ReadInt16();
            // The stored azimuth is shifted by the shared DORADESweep.truckHeading and then passed
            // through AngleMath.BoundAngle. That heading must be set before rays are read, and
            // Azimuth holds the shifted value from then on.
            Azimuth = (float) AngleMath.BoundAngle(r.ReadSingle() + DORADESweep.truckHeading);
            Elevation = r.ReadSingle();
            PeakPower = r.ReadSingle();
            TrueScanRate = r.ReadSingle();
            RayStatus = r.ReadInt32();

            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        public void Write(DualBinaryWriter bw)
        {
            // Records the stream position where this ray block starts in the shared
            // DORADESweep.RayOffsets list. The position is cast to int, and one entry is added on
            // every call.
            DORADESweep.RayOffsets.Add((int)bw.BaseStream.Position);
            bw.Write(this.ID.ToCharArray());
            bw.Write(this.IntendedLength);
            bw.Write(this.SweepNumber);
            bw.Write(this.JulianDay);
            bw.Write(this.Hour);
            bw.Write(this.Minute);
            bw.Write(this.Second);
            bw.Write(this.Milliseconds);
            bw.Write(this.Azimuth);
            bw.Write(this.Elevation);
            bw.Write(this.PeakPower);
            bw.Write(this.TrueScanRate);
            bw.Write(this.RayStatus);
        }
    }

    /// <summary>
    /// One field's gate values for a ray. Values are kept as floats in physical units, and bad or
    /// no-data gates are kept as negative infinity.
    /// </summary>
    public class FieldData {

        /// <summary>
        /// Set by IngestData. Write depends on it for scale, bias and the bad-data code.
        /// </summary>
        public ParameterDescription parm = null;

        public long BlockOffset;
        public string ID = "RDAT";
        public int Length;

        public string Name;

        public float[] Data;

        /// <summary>
        /// Size of the header alone: 4 ID + 4 length + 8 name. The payload size is added on write.
        /// </summary>
        public int IntendedLength = 16;

        public BinaryFormat DataFormat = BinaryFormat.INT16;

        public FieldData() {

        }

        /// <summary>
        /// Reads only the 16-byte header and does not seek. IngestData must be called next, with
        /// the stream still at the payload, to read the data and move to the block's end.
        /// </summary>
        public FieldData(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            Name = new string(r.ReadChars(8)).Trim().Replace("\0", "");
        }

        /// <summary>
        /// Expands run-length coded 16-bit words. Each control word's low 15 bits are a count: with
        /// the high bit set, that many literal shorts follow; with it clear, that many NoData
        /// values are emitted. A control word equal to 1 ends the data. Example: control 0x8002,
        /// words A and B, control 0x0003, then 1 gives A, B, NoData, NoData, NoData. Bytes are
        /// paired high-first when isBigEndian is true.
        /// </summary>
        public byte[] DecompressBlock(byte[] data, short NoData, bool isBigEndian)
        {
            short curByte = 0;
            byte[] numInts = new byte[2];

            // reorder byte count appropriately
            if (isBigEndian)
            {
                numInts[1] = data[curByte++];
                numInts[0] = data[curByte++];
            }
            else
            {
                numInts[0] = data[curByte++];
                numInts[1] = data[curByte++];
            }


            MemoryStream ms = new MemoryStream();
            DualBinaryWriter decompressed = new DualBinaryWriter(ms);

            // Control words are assembled into machine byte order, so that the high-bit and count
            // tests work on either input order.
            short val = BitConverter.ToInt16(numInts, 0);
            short actualVal;
            short endVal = 0;
            short mask = 0x7FFF;
            // The loop ends only on a terminating word of 1. The input must contain that word
            // within its bounds, or indexing runs past the end of data.
            while (val != 1)
            {
                // remove signed bit
                actualVal = (short)(val & mask);
                // increase ending value
                endVal += actualVal;
                // if sign bit is present, copy actualVal shorts
                if ((val & 0x8000) > 0)
                {

                    while (actualVal-- > 0)
                    {
                        // combine lo/hi bytes into one 16-bit number
                        if (isBigEndian)
                        {
                            numInts[1] = data[curByte++];
                            numInts[0] = data[curByte++];
                        }
                        else
                        {
                            numInts[0] = data[curByte++];
                            numInts[1] = data[curByte++];
                        }
                        decompressed.Write(BitConverter.ToInt16(numInts, 0));
                    }
                }
                else
                {
                    while (actualVal-- > 0)
                    {
                        decompressed.Write(NoData);
                    }
                }
                // find the next 16 bit number, which will be the number of lo/hi byte pairs or the number of NODATAS to write
                if (isBigEndian)
                {
                    numInts[1] = data[curByte++];
                    numInts[0] = data[curByte++];
                }
                else
                {
                    numInts[0] = data[curByte++];
                    numInts[1] = data[curByte++];
                }
                val = BitConverter.ToInt16(numInts, 0);
            }
            // GetBuffer returns the stream's whole internal capacity, so only the bytes actually
            // written, up to Position, are copied out.
            byte[] res = new byte[ms.Position];
            byte[] streamBuffer = ms.GetBuffer();
            Array.ConstrainedCopy(streamBuffer, 0, res, 0, res.Length);
            return res;
        }

        /// <summary>
        /// Requires parm to be set, normally by IngestData, and Name and Data to be non-null.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            WriteData(bw, parm);
        }

        public void WriteData(DualBinaryWriter bw, ParameterDescription parameter)
        {
            // At most MaxGates values are written, so any extra gates in Data are dropped.
            int gates = Math.Min(Data.Length, DORADESweep.MaxGates);
            int binaryOffset = 1;
            // Bytes per stored value. Example: INT16 with 1000 gates gives a length of 16 + 1000 ×
            // 2 = 2016.
            switch (DataFormat)
            {
                case BinaryFormat.INT8:
                    binaryOffset = 1;
                    break;
                case BinaryFormat.INT16:
                    binaryOffset = 2;
                    break;
                case BinaryFormat.INT32:
                    binaryOffset = 4;
                    break;
                case BinaryFormat.FLOAT32:
                    binaryOffset = 4;
                    break;
                default:
                    binaryOffset = 1;
                    break;
            }

            bw.Write(this.ID.ToCharArray());
            bw.Write(IntendedLength + gates * binaryOffset);
            // Length is updated to match what is written, so it stays consistent with the output.
            this.Length = IntendedLength + gates * binaryOffset;
            bw.Write(Name.PadRight(8, '\0').ToCharArray());

            switch (DataFormat)
            {
                case BinaryFormat.INT8:
                    // Encoding reverses IngestData: stored = (value − bias) × scale, and negative
                    // infinity becomes BadData. Example: scale 100, bias 0 and value 12.34 give
                    // about 1234. The integer casts truncate toward zero and do not round.
                    for (int i = 0; i < gates; i++)
                        if(!float.IsNegativeInfinity(this.Data[i]))
                            bw.Write((byte)((Data[i] - parameter.ParameterBias) * parameter.ParameterScale));
                        else
                            bw.Write((byte)parameter.BadData);
                    break;
                case BinaryFormat.INT16:
                    for (int i = 0; i < gates; i++)
                        if (!float.IsNegativeInfinity(this.Data[i]))
                            bw.Write((short)((Data[i] - parameter.ParameterBias) * parameter.ParameterScale));
                        else
                            bw.Write((short)parameter.BadData);
                    break;
                case BinaryFormat.INT32:
                    for (int i = 0; i < gates; i++)
                        if (!float.IsNegativeInfinity(this.Data[i]))
                            bw.Write((int)((Data[i] - parameter.ParameterBias) * parameter.ParameterScale));
                        else
                            bw.Write(parameter.BadData);
                       
                    break;
                case BinaryFormat.FLOAT32:
                    for (int i = 0; i < gates; i++)
                        if (!float.IsNegativeInfinity(this.Data[i]))
                            bw.Write((Data[i] - parameter.ParameterBias) * parameter.ParameterScale);
                        else
                            bw.Write((float)parameter.BadData);
                    break;
            }
        }

        /// <summary>
        /// Reads the payload that follows the header read by the constructor. It converts each
        /// stored value to (stored / scale) + bias, and NoData or bad gates become negative
        /// infinity.
        /// </summary>
        public void IngestData(VariableBinaryReader r, ParameterDescription parameter, int compression, int NoData)
        {
            DataFormat = parameter.DataFormat;
            // The payload size is the block length minus the 16-byte header. Example: Length 2016
            // leaves 2000 bytes, which is 1000 INT16 gates.
            int dataBytes = Length - 16;
            // Rejects a Length below the header size or a payload longer than the bytes left in
            // the stream.
            if (dataBytes < 0 || dataBytes > r.BaseStream.Length - r.BaseStream.Position)
                throw new Exception("Read byte count does not match intended value!");
            parm = parameter;

            switch (DataFormat)
            {
                case BinaryFormat.INT8:
                    dataBytes /= 1;
                    this.Data = new float[dataBytes];
                    

                    for (int i = 0; i < dataBytes; i++)
                    {
                        // Unlike INT16 and FLOAT32, INT8 and INT32 values are not checked for a
                        // no-data code, so every byte is scaled.
                        this.Data[i] = (r.ReadByte() / parameter.ParameterScale) + parameter.ParameterBias;
                    }
                    break;
                case BinaryFormat.INT16:
                         // Only compression 0 (raw) and 1 (run-length) are handled. For any other
                         // value, Data is not assigned.
                         if (compression == 0)
                        {

                        dataBytes /= 2;
                        this.Data = new float[dataBytes];


                        for (int i = 0; i < dataBytes; i++)
                        {
                            short v = r.ReadInt16();
                            // The int NoData is compared against each raw short. In the compressed
                            // path it is cast to short and used to fill runs.
                            if (v != NoData)
                                this.Data[i] = (v / parameter.ParameterScale) + parameter.ParameterBias;
                            else
                                this.Data[i] = float.NegativeInfinity;
                        }

                    } else if (compression == 1)
                    {
                        // requires uncompressing
                        byte[] compressedBytes = r.ReadBytes(dataBytes);
                        // uncompress the byte array

                        byte[] DecompressedBytes = DecompressBlock(compressedBytes, (short)NoData, r.isBigEndian);

                        // The gate count comes from the expanded size, not from the compressed
                        // payload size.
                        dataBytes = DecompressedBytes.Length / 2;
                        this.Data = new float[dataBytes];

                        short[] DecompressedShorts = new short[DecompressedBytes.Length / 2];
                        // Reinterprets the expanded bytes as shorts in machine byte order.
                        Buffer.BlockCopy(DecompressedBytes, 0, DecompressedShorts, 0, DecompressedBytes.Length);

                        for (int i = 0; i < dataBytes; i++)
                        {
                            short v = DecompressedShorts[i];
                            if (v != NoData)
                                this.Data[i] = (v / parameter.ParameterScale) + parameter.ParameterBias;
                            else
                                this.Data[i] = float.NegativeInfinity;
                        }
                    }

                    break;
                case BinaryFormat.INT32:
                    dataBytes /= 4;
                    this.Data = new float[dataBytes];
                    

                    for (int i = 0; i < dataBytes; i++)
                    {
                        this.Data[i] = ((r.ReadInt32()) / parameter.ParameterScale) + parameter.ParameterBias;
                    }
                    break;
                case BinaryFormat.FLOAT32:
                    dataBytes /= 4;
                    this.Data = new float[dataBytes];

                    for(int i = 0; i < dataBytes; i++)
                    {
                        float v = r.ReadSingle();
                        // For FLOAT32 the bad-data code comes from the parameter description, not
                        // from the NoData argument.
                        if (v != parm.BadData)
                            this.Data[i] = (v / parameter.ParameterScale) + parameter.ParameterBias;
                        else
                            this.Data[i] = float.NegativeInfinity;
                    }
                    break;

                // Unknown formats read no payload and leave Data unassigned. The seek below still
                // skips the block.
                default:
                    break;
            }

            // The final seek also skips leftover bytes, such as an odd trailing byte in an INT16
            // payload.
            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

    }

    /// <summary>
    /// Holds extension values for a field. There is no reading or writing code for it here.
    /// </summary>
    public class ExtendedFieldData
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        /// <summary>
        /// Worked size: 8 header + 8 name + 4 configuration + 4 extension + 4×2 + 4×2 + 4×4 = 56.
        /// </summary>
        public int IntendedLength = 56;

        public string Name;
        public int ConfigurationNumber;

        public int ExtensionNumber = -1;

        public short[] FirstCell = new short[4];
        public short[] NumCells = new short[4];
        public float[] CriteriaValue = new float[4];

        public ExtendedFieldData()
        {

        }

    }

    /// <summary>
    /// Reads a 24-byte block: the header plus four ints.
    /// </summary>
    public class ExtraStuff
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public int One;
        public int SourceFormat;
        public int OffsetToFirstItem;
        public int TransitionFlag;

        public int IntendedLength = 24;

        /// <summary>
        /// Unlike the other readers, this one neither checks Length nor seeks to the block's end,
        /// so the stream stays just after the 24 bytes read.
        /// </summary>
        public ExtraStuff(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            One = r.ReadInt32();
            SourceFormat = r.ReadInt32();
            OffsetToFirstItem = r.ReadInt32();
            TransitionFlag = r.ReadInt32();
        }
    }

    /// <summary>
    /// A block with no fields beyond its ID and Length.
    /// </summary>
    public class NullBlock
    {
        public long BlockOffset;
        public string ID;
        public int Length;

        public int IntendedLength = 8;

        /// <summary>
        /// Any Length of 8 or more is accepted and the rest is skipped. A Length below 8 throws.
        /// </summary>
        public NullBlock(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();

            if (r.BaseStream.Position > BlockOffset + Length)
                throw new Exception("Read byte count does not match intended value!");
            r.BaseStream.Position = BlockOffset + Length;
        }

        /// <summary>
        /// Always writes 8 bytes, whatever Length was read.
        /// </summary>
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(this.ID.ToCharArray());
            bw.Write(IntendedLength);
        }
    }
}
