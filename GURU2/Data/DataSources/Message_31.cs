/*
 * Decodes one radial message and can serialize it again. The constructor reads the header and
 * radial fields, then a table of data block pointers measured from the start of the body. It seeks
 * to each nonzero pointer, reads a four-character block name, and fills either the volume,
 * elevation and radial constants or a MomentData entry. Finally it jumps to the end given by
 * MessageSize. Write rebuilds the layout, writing zero pointers first and back-filling them and
 * the size once the blocks are placed.
 */
using GURU.Core.Data;
using GURU.Core.IO;
using System;
using System.Collections.Generic;
using System.Text;

namespace GURU2.Data.DataSources
{
    //The Base Data Radial Digital Message is the format used to provide the base moment data.
    public class Message31 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int TOTAL_MESSAGE_SIZE = 2432;
        /// <summary>
        /// Start of the message header; the final seek adds MessageSize halfwords to it.
        /// </summary>
        long MessageOffset;
        /// <summary>
        /// Position just after the 16-byte header; every data block pointer is an offset from here,
        /// both when reading and when Write computes pointers.
        /// </summary>
        long MessageBodyOffset;

        public string StationID;
        public int DataMillisecondsSinceMidnight;
        public ushort DataJulianDate;
        public ushort RadialNumber;
        public float Azimuth;
        public byte Compression;
        public byte Spare;
        public ushort RadialLength;
        public byte AzimuthResolutionSpacing;  //The spacing between adjacent base radials. The spacing in degrees is the number of tenths of degrees divided by ten. For example, 5 tenths of degrees is 0.5 degree radial spacing.
        public byte RadialStatus;
        public byte SweepNumber;
        public byte CutSector;
        public float Elevation;
        public byte RadialSpotBlankingStatus;
        public byte AzimuthIndexingMode;
        public ushort DataPointerCount;
        /// <summary>
        /// Always holds at least nine entries. With a DataPointerCount of 6, nine ints (36 bytes)
        /// are still read, but only the first six are followed.
        /// </summary>
        int[] DataBlockPointers;

        public byte MajorVersion;
        public byte MinorVersion;
        public float RadarLat;
        public float RadarLon;
        public float RadarSiteElevation;
        public float RadarEmitterElevation;
        public float SystemCalibrationConstant;
        public float HorizontalTxPower;
        public float VerticalTxPower;
        public float ZDRCalibration;
        public float InitialPHI;
        public short VolumeCoveragePattern;

        public float AtmosphericAttenuation;
        public float ElevationCalibrationConstant;

        public float UnambiguousRange;
        public float HorizontalNoise;
        public float VerticalNoise;
        public float NyquistVelocity;

        /// <summary>
        /// Keys drop the leading character of the block name, so "DREF" is stored as "REF". A block
        /// named "SW" keeps its full name. A second block with the same key makes Add throw.
        /// </summary>
        public Dictionary<string, MomentData> Moments = new Dictionary<string, MomentData>();
        public Message31(BinaryReaderBE din)
        {
            MessageOffset = din.BaseStream.Position;
            MessageSize = din.ReadUInt16();
            ChannelID = din.ReadByte();
            MessageType = din.ReadByte();
            SequenceNumber = din.ReadUInt16();
            JulianDate = din.ReadUInt16();
            MillisecondsSinceMidnight = din.ReadInt32();
            MessageSegments = din.ReadUInt16();
            SegmentNumber = din.ReadUInt16();

            MessageBodyOffset = din.BaseStream.Position;
            // Reads four chars and strips padding spaces and nul characters.
            StationID = new string(din.ReadChars(4)).Trim().Replace("\0", "");

            DataMillisecondsSinceMidnight = din.ReadInt32();
            DataJulianDate = din.ReadUInt16();
            RadialNumber = din.ReadUInt16();
            Azimuth = din.ReadSingle();

            Compression = din.ReadByte();
            Spare = din.ReadByte();
            RadialLength = din.ReadUInt16();
            AzimuthResolutionSpacing = din.ReadByte();

            RadialStatus = din.ReadByte();
            SweepNumber = din.ReadByte();
            CutSector = din.ReadByte();
            Elevation = din.ReadSingle();
            RadialSpotBlankingStatus = din.ReadByte();
            AzimuthIndexingMode = din.ReadByte();
            DataPointerCount = din.ReadUInt16();

            DataBlockPointers = new int[9];
            if (DataPointerCount > 9) DataBlockPointers = new int[DataPointerCount];

            for (int i = 0; i < DataBlockPointers.Length; i++) DataBlockPointers[i] = din.ReadInt32();

            for (int i = 0; i < DataPointerCount; i++)
            {
                // A zero pointer marks an empty slot and is skipped.
                if (DataBlockPointers[i] == 0) continue;
                din.BaseStream.Position = MessageBodyOffset + DataBlockPointers[i];

                // Nul characters and surrounding spaces are removed, so a padded name such as "DSW
                // " matches the "DSW" case.
                string blockType = System.Text.Encoding.ASCII.GetString(din.ReadBytes(4)).Replace("\0", "").Trim();

                switch (blockType)
                {
                    case "RVOL":
                        // Discards a 16-bit field; Write fills this field with the block length,
                        // 0x2c here.
                        din.ReadInt16();
                        MajorVersion = din.ReadByte();
                        MinorVersion = din.ReadByte();
                        RadarLat = din.ReadSingle();
                        RadarLon = din.ReadSingle();
                        // The elevations are stored as 16-bit integers and widened to float; Write
                        // casts them back to short.
                        RadarSiteElevation = din.ReadInt16();
                        RadarEmitterElevation = din.ReadInt16();
                        SystemCalibrationConstant = din.ReadSingle();
                        HorizontalTxPower = din.ReadSingle();
                        VerticalTxPower = din.ReadSingle();
                        ZDRCalibration = din.ReadSingle();
                        InitialPHI = din.ReadSingle();
                        VolumeCoveragePattern = din.ReadInt16();

                        // Coordinates outside the degree ranges are taken as thousandths; for
                        // example, 35123 becomes 35.123. Write emits the divided value.
                        if (Math.Abs(RadarLat) > 90 || Math.Abs(RadarLon) > 180)
                        {
                            RadarLat /= 1000;
                            RadarLon /= 1000;
                        }

                        break;
                    case "RELV":
                        din.ReadInt16();
                        // Kept as the raw 16-bit integer with no scaling; Write casts it back to
                        // short.
                        AtmosphericAttenuation = din.ReadInt16() ;
                        ElevationCalibrationConstant = din.ReadSingle();
                        break;
                    case "RRAD":
                        din.ReadInt16();
                        // Range is in tenths and velocity in hundredths: raw 4660 becomes 466.0,
                        // and raw 2850 becomes 28.5.
                        UnambiguousRange = din.ReadInt16() / 10.0f;
                        HorizontalNoise = din.ReadSingle();
                        VerticalNoise = din.ReadSingle();
                        NyquistVelocity = din.ReadInt16() / 100.0f;
                        break;
                    // MomentData starts reading right after the four name bytes already consumed.
                    case "DREF":
                        Moments.Add(blockType.Substring(1), new MomentData(din)); 
                        break;
                    case "DVEL":
                        Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                    case "SW":
                        Moments.Add(blockType, new MomentData(din)); break;
                    case "DSW"  :
                        Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                    case "DZDR":
                        Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                    case "DPHI":
                        Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                    case "DRHO":
                        Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                    // Any unrecognized name is also parsed as moment data, keyed by its name
                    // without the first character.
                    default: Moments.Add(blockType.Substring(1), new MomentData(din)); break;
                }
            }

            // The end position depends only on MessageSize, counted in halfwords, not on where the
            // last block read stopped. For example, a MessageSize of 4600 puts the next message
            // 9200 bytes past MessageOffset.
            din.BaseStream.Position = MessageOffset + MessageSize * 2;
        }

        public override void Write(BinaryWriterBE bw)
        {
            // 65535 × 2 bytes is the largest message a 16-bit halfword count can describe; writing
            // past it would throw, because this MemoryStream cannot grow.
            byte[] buffer = new byte[65535 * 2];
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
            BinaryWriterBE bin = new BinaryWriterBE(memoryStream);
            long MessageOffset = bin.BaseStream.Position;

            // Twelve zero chars fill the CTM header position ahead of the message header.
            bin.Write(new char[CTM_HEADER_SIZE]);
            bin.Write(MessageSize);
            bin.Write(ChannelID);
            bin.Write(MessageType);
            bin.Write(SequenceNumber);
            bin.Write(JulianDate);
            bin.Write(MillisecondsSinceMidnight);
            bin.Write(MessageSegments);
            bin.Write(SegmentNumber);

            List<long> pointers = new List<long>();
            long MessageBodyOffset = bin.BaseStream.Position;

            bin.Write(StationID.ToCharArray());
            bin.Write(DataMillisecondsSinceMidnight);
            bin.Write(DataJulianDate);
            bin.Write(RadialNumber);
            bin.Write(Azimuth);
            bin.Write(Compression);
            bin.Write(Spare);
            bin.Write(RadialLength);
            bin.Write(AzimuthResolutionSpacing);
            bin.Write(RadialStatus);
            bin.Write(SweepNumber);
            bin.Write(CutSector);
            bin.Write(Elevation);
            bin.Write(RadialSpotBlankingStatus);
            bin.Write(AzimuthIndexingMode);
            // Three fixed blocks plus one pointer per moment; with three moments the count is 6,
            // while nine slots are still reserved.
            int pointerCount = 3 + Moments.Count;
            bin.Write((ushort)pointerCount);

            long pointersLocaiton = bin.BaseStream.Position;

            // Placeholder pointers are back-filled once the block offsets are known; at least nine
            // slots are reserved, and blocks are always written in the order RVOL, RELV, RRAD,
            // then the moments.
            for (int i = 0; i < Math.Max(9, pointerCount); i++) bin.Write(0);

            // Pointers are offsets from the body start, matching how the constructor seeks.
            pointers.Add(bin.BaseStream.Position - MessageBodyOffset);
            bin.Write("RVOL".ToCharArray());
            // Block length written into the field the constructor discards.
            bin.Write((ushort)0x2c);
            bin.Write(MajorVersion);
            bin.Write(MinorVersion);
            bin.Write(RadarLat);
            bin.Write(RadarLon);
            bin.Write((short)RadarSiteElevation);
            bin.Write((short)RadarEmitterElevation);
            bin.Write(SystemCalibrationConstant);
            bin.Write(HorizontalTxPower);
            bin.Write(VerticalTxPower);
            bin.Write(ZDRCalibration);
            bin.Write(InitialPHI);
            bin.Write(VolumeCoveragePattern);

            pointers.Add(bin.BaseStream.Position - MessageBodyOffset);
            bin.Write("RELV".ToCharArray());
            bin.Write((ushort)0x0c);
            
            bin.Write((short)AtmosphericAttenuation);
            bin.Write(ElevationCalibrationConstant);

            pointers.Add(bin.BaseStream.Position - MessageBodyOffset);
            bin.Write("RRAD".ToCharArray());
            bin.Write((ushort)0x14);
            // The range is multiplied by 10 and truncated by the cast, while the velocity is
            // rounded after multiplying by 100, reversing the scaling in the constructor.
            bin.Write((ushort)(UnambiguousRange*10.0f));
            bin.Write(HorizontalNoise);
            bin.Write(VerticalNoise);
            bin.Write((ushort) Math.Round(NyquistVelocity * 100.0f));

            foreach (string momentName in Moments.Keys)
            {
                MomentData data = Moments[momentName];
                pointers.Add(bin.BaseStream.Position - MessageBodyOffset);

                // The name is rebuilt as "D" plus the key, padded to four chars, so "REF" gives
                // "DREF" and "SW" gives "DSW ", which the constructor reads back as key "SW".
                bin.Write(("D" + momentName).PadRight(4, ' ').ToCharArray());
                // Four zero bytes fill the slot that MomentData skips when reading.
                bin.Write(0);
                bin.Write(data.GateCount);
                bin.Write(data.RangeToFirstGate);
                bin.Write(data.GateSize);
                bin.Write(data.RFThreshold);
                bin.Write(data.SNRThreshold);
                bin.Write(data.ControlFlags);
                bin.Write(data.DataWordSize);
                bin.Write(data.Scaler);
                bin.Write(data.Offset);

                // Gate values are written only for word sizes 8 and 16; for other sizes, only the
                // block header fields are written.
                if (data.DataWordSize == 8)
                {
                    for (int i = 0; i < data.GateCount; i++)
                    {
                        // Example: with a Scaler of 2 and an Offset of 66, a value of 20 becomes
                        // raw 106, and the reader gives back (106 - 66) / 2 = 20.
                        float val = data.Data[i];

                        // This is the inverse of the reader mapping: -Infinity becomes raw 0, NaN
                        // becomes 1, and any other value becomes val*Scaler+Offset, rounded.
                        if (float.IsNegativeInfinity(val)) bin.Write((byte) 0);
                        else if (float.IsNaN(val)) bin.Write((byte) 1);
                        else bin.Write((byte) Math.Round(val * data.Scaler + data.Offset));
                    }
                }
                else if (data.DataWordSize == 16)
                {
                    // Same mapping as the 8-bit case, with a two-byte value per gate.
                    for (int i = 0; i < data.GateCount; i++)
                    {
                        float val = data.Data[i];

                        if (float.IsNegativeInfinity(val)) bin.Write((ushort)0);
                        else if (float.IsNaN(val)) bin.Write((ushort)1);
                        else bin.Write((ushort)Math.Round(val * data.Scaler + data.Offset));
                    }
                }
            }

            // The size excludes the CTM header; if writing ends at position 4812, the size is 4800
            // bytes, and 2400 halfwords are stored at offset 12.
            long newMessageSize = bin.BaseStream.Position - CTM_HEADER_SIZE;
            bin.BaseStream.Position = CTM_HEADER_SIZE;
            bin.Write((ushort) (newMessageSize / 2)); //Size is in units of halfwords.
            // Pointers are back-filled in the order the blocks were written: RVOL, RELV, RRAD,
            // then moments in dictionary enumeration order.
            bin.BaseStream.Position = pointersLocaiton;
            foreach (long ptr in pointers) bin.Write((uint) ptr);

            // Only the CTM header and the message are emitted, not the whole buffer.
            bw.Write(buffer, 0, (int) newMessageSize + CTM_HEADER_SIZE);

        }



        
        /// <summary>
        /// Only the low seven bits of RadialStatus count, so 0x83 reads as 3; statuses 0, 3 and 5
        /// start a sweep.
        /// </summary>
        public bool isSweepStart()
        {
            int status = RadialStatus & 0x7F;

            switch (status)
            {
                case 0x0: //Start of New Elevation
                    return true;
                case 0x1: //Intermediate Radial
                    return false;
                case 0x2: //End of Elevation
                    return false;
                case 0x3: //Begin New Volume
                    return true;
                case 0x4: //End of Volume
                    return false;
                case 0x5: //Begin New Elevation
                    return true;
                default:
                    return false;
            }
           
        }

        /// <summary>
        /// Statuses 2 and 4 end a sweep; all other values return false.
        /// </summary>
        public bool isSweepEnd()
        {
            int status = RadialStatus & 0x7F;

            switch (status)
            {
                case 0x0: //Start of New Elevation
                    return false;
                case 0x1: //Intermediate Radial
                    return false;
                case 0x2: //End of Elevation
                    return true;
                case 0x3: //Begin New Volume
                    return false;
                case 0x4: //End of Volume
                    return true;
                case 0x5: //Begin New Elevation
                    return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Only status 3 starts a volume.
        /// </summary>
        public bool isVolumeStart()
        {
            int status = RadialStatus & 0x7F;

            switch (status)
            {
                case 0x0: //Start of New Elevation
                    return false;
                case 0x3: //Begin New Volume
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Only status 4 ends a volume.
        /// </summary>
        public bool isVolumeEnd()
        {
            int status = RadialStatus & 0x7F;

            switch (status)
            {
                case 0x4: //End of Volume
                    return true;
                default:
                    return false;
            }
        }
    }
    
    /// <summary>
    /// Holds one moment's gate layout, scaling and decoded gate values. Raw 0 becomes negative
    /// infinity, raw 1 becomes NaN, and any other raw value becomes (raw - Offset) / Scaler.
    /// </summary>
    public class MomentData
    {
       
        public ushort GateCount;
        public ushort RangeToFirstGate;
        public ushort GateSize;
        public ushort RFThreshold;
        public short SNRThreshold;
        public byte ControlFlags;
        public byte DataWordSize;
        public float Scaler;
        public float Offset; //offset
        public ushort DataOffset;

        public float[] Data;

        /// <summary>
        /// Expects the reader just past the block's four-character name.
        /// </summary>
        public MomentData(BinaryReaderBE din)
        {
            // Skips four bytes; Write fills this slot with zeros.
            din.ReadInt32(); //pointer...

            GateCount = din.ReadUInt16();
            RangeToFirstGate = din.ReadUInt16();
            GateSize = din.ReadUInt16();
            RFThreshold = din.ReadUInt16();
            SNRThreshold = din.ReadInt16();
            ControlFlags = din.ReadByte();
            DataWordSize = din.ReadByte();
            Scaler = din.ReadSingle();
            Offset = din.ReadSingle();

            // A zero Scaler is replaced by 1, so values become raw minus Offset instead of
            // dividing by zero.
            if (Scaler == 0) Scaler = 1.0f;
            // Word sizes other than 1, 8, 16 and 32 read no gate bytes and leave every value at 0.
            Data = new float[GateCount];

            //if value is above threshold the value is GateValue =  (DataValue – Offset) / Scale
            //Data values of 1 are ambiguous range (SNR threshold), values of 0 are no data available (S/N too low)

            if (DataWordSize == 8 || DataWordSize == 1)
            {
                byte[] rawData = din.ReadBytes(GateCount);
                for (int i = 0; i < GateCount; i++)
                {
                    byte rawVal = rawData[i];

                    switch (rawVal)
                    {
                        case 0: Data[i] = Single.NegativeInfinity; break;
                        case 1: Data[i] = Single.NaN; break;
                        // Example: raw 100 with an Offset of 66 and a Scaler of 2 gives 17.
                        default: Data[i] = (rawVal - Offset) / Scaler; break;
                    }
                }
            }
            else if (DataWordSize == 16)
            {
                byte[] rawData = din.ReadBytes(GateCount*2);
                byte[] temp = new byte[2];

                for (int i = 0; i < GateCount; i++)
                {
                    // The bytes are swapped so that the first byte is the high byte: 0x01, 0x2C
                    // yields 300 on a little-endian machine.
                    temp[1] = rawData[i*2];
                    temp[0] = rawData[i*2+1];

                    ushort rawVal = BitConverter.ToUInt16(temp, 0);

                    switch (rawVal)
                    {
                        case 0: Data[i] = Single.NegativeInfinity; break;
                        case 1:  Data[i] = Single.NaN; break;
                        default: Data[i] = (rawVal - Offset) / Scaler; break;
                    }
                }
            }
            else if (DataWordSize == 32)
            {

                // 32-bit values are read as floats and compared with 0 and 1 as floats.
                for (int i = 0; i < GateCount; i++)
                {
                    float rawVal = din.ReadSingle();

                    switch(rawVal)
                    {
                        case 0: Data[i] = Single.NegativeInfinity; break;
                        case 1: Data[i] = Single.NaN; break;
                        default: Data[i] = (rawVal - Offset) / Scaler; break;
                    }

                }
            }
          
        }

    }


  

   
}
