/*
 * Decodes one 2432-byte frame of per-radial data from a big-endian reader into public fields and
 * three gate arrays, and Write encodes it back. The constructor reads the 16-byte common header
 * and the body fields. It then seeks to each gate block by its pointer from the body start and
 * turns each byte into a float, keeping 0 and 1 as -Infinity and NaN. The four is... methods
 * classify the radial from the low seven bits of RadialStatus.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class Message1 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        /// <summary>
        /// Frame length in bytes, counting the CTM_HEADER_SIZE bytes that lie before MessageOffset.
        /// </summary>
        const int TOTAL_MESSAGE_SIZE = 2432;

        long MessageOffset;
        /// <summary>
        /// Body start, MessageOffset + 16 after the 2+1+1+2+2+4+2+2 header bytes; the three gate
        /// pointers are byte offsets from here.
        /// </summary>
        long MessageBodyOffset;

        public int   DataMilliseconds;
        public ushort DataJulianDate;
        public float  UnambiguousRange;
        public float  Azimuth;                     // deg
        public ushort RadialNumber;
        public ushort RadialStatus;
        public float  ElevationAngle;              // deg
        public ushort SweepNumber;
        public float  SurveillanceRangeToFirstGate;
        public float  DopplerRangeToFirstGate;
        public float  SurveillanceGateSize;
        public float  DopplerGateSize;
        public ushort SurveillanceGateCount;
        public ushort DopplerGateCount;
        public ushort SectorNumber;
        public float  CalibrationConstant;          // dBZ
        public ushort ReflectivityPointer;          // Byte offset from message body start
        public ushort VelocityPointer;
        public ushort SpectrumWidthPointer;
        public ushort VelocityResolution;           // 2=0.5m/s  4=1.0m/s
        public ushort VolumeCoveragePattern;
        public byte[] Spare_CPCI;
        public ushort Spare_01;
        public ushort Spare_02;
        public ushort Spare_03;
        public float  NyquistVelocity;              // m/s
        public float  AtmosphericAttenuation;       // dB/km
        public float  RFThreshold;                  // dBZ
        public ushort SpotBlankingStatus;
        public float[] Reflectivity;                // dBZ
        public float[] Velocity;                    // m/s
        public float[] SpectrumWidth;

        /// <summary>
        /// The closing seek leaves the stream at MessageOffset + 2420. That is the frame's end only
        /// if CTM_HEADER_SIZE bytes of the frame were read before din reached this position.
        /// </summary>
        public Message1(BinaryReaderBE din) : base()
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
            DataMilliseconds = din.ReadInt32();
            DataJulianDate = din.ReadUInt16();
            // Stored in tenths: raw 4600 gives 460.0.
            UnambiguousRange = din.ReadUInt16() / 10.0f;
            // The low three bits are dropped before scaling: raw 0x4000 shifts to 2048, giving
            // about 89.999 degrees; ElevationAngle is coded the same way.
            Azimuth = (din.ReadUInt16() >> 3) * 0.043945f;
            RadialNumber = din.ReadUInt16();
            RadialStatus = din.ReadUInt16();
            ElevationAngle = (din.ReadUInt16() >> 3) * 0.043945f;
            SweepNumber = din.ReadUInt16();
            // These four signed 16-bit values are kept unscaled; Write casts them back to short.
            SurveillanceRangeToFirstGate = din.ReadInt16();
            DopplerRangeToFirstGate = din.ReadInt16();
            SurveillanceGateSize = din.ReadInt16();
            DopplerGateSize = din.ReadInt16();
            SurveillanceGateCount = din.ReadUInt16();
            DopplerGateCount = din.ReadUInt16();
            SectorNumber = din.ReadUInt16();
            CalibrationConstant = din.ReadSingle();
            ReflectivityPointer = din.ReadUInt16();
            VelocityPointer = din.ReadUInt16();
            SpectrumWidthPointer = din.ReadUInt16();
            VelocityResolution = din.ReadUInt16();
            VolumeCoveragePattern = din.ReadUInt16();
            Spare_CPCI = din.ReadBytes(8);
            Spare_01 = din.ReadUInt16();
            Spare_02 = din.ReadUInt16();
            Spare_03 = din.ReadUInt16();
            // Raw 2850 gives 28.5 m/s; the next two scale by 0.001 and 0.1 alike.
            NyquistVelocity = din.ReadUInt16() * 0.01f;
            AtmosphericAttenuation = din.ReadUInt16() * 0.001f;
            RFThreshold = din.ReadUInt16() * 0.1f;
            SpotBlankingStatus = din.ReadUInt16();

            // Skip to reflectivity data
            din.BaseStream.Position = MessageBodyOffset + ReflectivityPointer;
            // Each block is sought by its own pointer, so block order in the body doesn't matter,
            // and a gate count of zero gives an empty array. Byte 2 decodes to -32.0 dBZ and byte
            // 100 to 17.0.
            Reflectivity = new float[SurveillanceGateCount];
            for (int i4 = 0; i4 < SurveillanceGateCount; i4++)
            {
                byte d = din.ReadByte();
                if(d == 0)
                    Reflectivity[i4] = float.NegativeInfinity;     // below threshold
                else if(d == 1)
                    Reflectivity[i4] = float.NaN;                  // range folded
                else
                    Reflectivity[i4] = d / 2.0f - 33.0f;
            }

            // Resolution 2 gives scale 0.5 and 4 gives 1.0, so byte 2 decodes to -63.5 or -127.0,
            // and byte 129 to 0 either way.
            float resolutionScale = VelocityResolution / 4.0f;
            din.BaseStream.Position = MessageBodyOffset + VelocityPointer;
            // Both Doppler blocks are sized by DopplerGateCount.
            Velocity = new float[DopplerGateCount];
            for(int i5 = 0; i5 < DopplerGateCount; i5++)
            {
                byte d = din.ReadByte();
                if (d == 0)
                    Velocity[i5] = float.NegativeInfinity;          // below threshold
                else if (d == 1)
                    Velocity[i5] = float.NaN;                       // range folded
                else
                    Velocity[i5] = (d - 129f) * resolutionScale;
            }

            din.BaseStream.Position = MessageBodyOffset + SpectrumWidthPointer;
            // The subtraction is done in int before scaling: byte 130 gives 0.5, byte 2 gives
            // -63.5.
            SpectrumWidth = new float[DopplerGateCount];
            for (int i6 = 0; i6 < DopplerGateCount; i6++)
            {
                byte d = din.ReadByte();
                if(d == 0)
                    SpectrumWidth[i6] = float.NegativeInfinity;     // below threshold
                else if(d == 1)
                    SpectrumWidth[i6] = float.NaN;                  // range folded
                else
                    SpectrumWidth[i6] = (d - 129) * 0.5f;
            }

            // Moves by 2432, minus the bytes used since MessageOffset, minus 12, so the stream
            // ends at MessageOffset + 2420 wherever the last gate block stopped. The step is
            // negative if the gate reads went past that point.
            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        /// <summary>
        /// Only the low seven bits count, so raw 0x83 acts as 3. Statuses 0, 3 and 5 start a sweep,
        /// so a volume start is also a sweep start.
        /// </summary>
        public bool isSweepStart()
        {
            int basicStatus = RadialStatus & 0x7F;
            switch(basicStatus)
            {
                case 0:     // Start of new elevation                       S
                case 3:     // Start of new volume                          VS
                case 5:     // Start Of New Elevation Based On Time (SAILS) VS
                    return true;
                case 1:     // Intermediate Radial Data Message
                    return false;
                case 2: 
                case 4:
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Statuses 2 and 4 end a sweep; 4 also ends the volume.
        /// </summary>
        public bool isSweepEnd()
        {
            int basicStatus = RadialStatus & 0x7F;
            switch (basicStatus)
            {
                case 0:     // Start of new elevation
                case 3:     // Start of new volume
                case 5:     // Start Of New Elevation Based On Time (SAILS)
                    return false;
                case 1:     // Intermediate Radial Data Message
                    return false;
                case 2:
                case 4:
                    return true;
                default:
                    return false;
            }
        }
        public bool isVolumeStart()
        {
            int basicStatus = RadialStatus & 0x7F;
            switch (basicStatus)
            {
                case 0:     // Start of new elevation
                case 5:     // Start Of New Elevation Based On Time (SAILS)
                    return false;
                case 3:     // Start of new volume
                    return true;
                case 1:     // Intermediate Radial Data Message
                    return false;
                case 2:
                case 4:
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only status 4 ends a volume; status 2 ends the sweep alone.
        /// </summary>
        public bool isVolumeEnd()
        {
            int basicStatus = RadialStatus & 0x7F;
            switch (basicStatus)
            {
                case 0:     // Start of new elevation
                case 3:     // Start of new volume
                case 5:     // Start Of New Elevation Based On Time (SAILS)
                    return false;
                case 1:     // Intermediate Radial Data Message
                    return false;
                case 2:
                    return false;
                case 4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the message as the 2432-byte frame it was read from: the header, the fields in
        /// declaration order and the gates at their pointers, coded as they are decoded above.
        /// </summary>
        public override void Write(BinaryWriterBE bw)
        {
            // The buffer starts zeroed, so the leading CTM_HEADER_SIZE bytes and any byte that no
            // field or gate reaches go out as zero.
            byte[] buffer = new byte[TOTAL_MESSAGE_SIZE];
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
            BinaryWriterBE bin = new BinaryWriterBE(memoryStream);
            bin.Write(new byte[CTM_HEADER_SIZE]);
            bin.Write(MessageSize); bin.Write(ChannelID); bin.Write(MessageType); bin.Write(SequenceNumber);
            bin.Write(JulianDate); bin.Write(MillisecondsSinceMidnight); bin.Write(MessageSegments); bin.Write(SegmentNumber);
            // Body start within the buffer, 12 + 16 = 28, playing the part MessageBodyOffset plays
            // when reading.
            long body = memoryStream.Position;
            // Math.Round rounds halves to even by default; 460.0 codes back to 4600.
            bin.Write(DataMilliseconds); bin.Write(DataJulianDate); bin.Write((ushort)Math.Round(UnambiguousRange * 10));
            // The angle is rounded to whole 0.043945-degree steps and shifted left three, so bits
            // dropped on reading come back as zero: 89.999 gives 2048, which is raw 0x4000.
            bin.Write((ushort)((int)Math.Round(Azimuth / 0.043945f) << 3)); bin.Write(RadialNumber); bin.Write(RadialStatus);
            bin.Write((ushort)((int)Math.Round(ElevationAngle / 0.043945f) << 3)); bin.Write(SweepNumber);
            bin.Write((short)SurveillanceRangeToFirstGate); bin.Write((short)DopplerRangeToFirstGate);
            bin.Write((short)SurveillanceGateSize); bin.Write((short)DopplerGateSize);
            bin.Write(SurveillanceGateCount); bin.Write(DopplerGateCount); bin.Write(SectorNumber); bin.Write(CalibrationConstant);
            bin.Write(ReflectivityPointer); bin.Write(VelocityPointer); bin.Write(SpectrumWidthPointer); bin.Write(VelocityResolution);
            bin.Write(VolumeCoveragePattern); bin.Write(Spare_CPCI); bin.Write(Spare_01); bin.Write(Spare_02); bin.Write(Spare_03);
            bin.Write((ushort)Math.Round(NyquistVelocity / 0.01f)); bin.Write((ushort)Math.Round(AtmosphericAttenuation / 0.001f));
            bin.Write((ushort)Math.Round(RFThreshold / 0.1f)); bin.Write(SpotBlankingStatus);
            // Same scale as the constructor's, so -63.5 at resolution 2 codes back to byte 2.
            float resolutionScale = VelocityResolution / 4.0f;
            // Gates go into the buffer directly at their pointers, not through the stream, so they
            // don't depend on where the field writes stopped; -32.0 codes back to byte 2.
            WriteGates(buffer, body + ReflectivityPointer, Reflectivity, v => (v + 33.0f) * 2.0f);
            WriteGates(buffer, body + VelocityPointer, Velocity, v => v / resolutionScale + 129f);
            WriteGates(buffer, body + SpectrumWidthPointer, SpectrumWidth, v => v / 0.5f + 129f);
            // All 2432 bytes are written, the zeroed leading bytes included.
            bw.Write(buffer);
        }

        /// <summary>
        /// Codes below threshold (-Infinity) as 0, range folded (NaN) as 1, other values as given.
        /// </summary>
        static void WriteGates(byte[] buffer, long offset, float[] gates, Func<float, float> code)
        {
            // One byte per gate, as read; a 17.0 reflectivity codes as (17 + 33) * 2 = 100.
            for (int i = 0; i < gates.Length; i++)
                buffer[offset + i] = float.IsNegativeInfinity(gates[i]) ? (byte)0 : float.IsNaN(gates[i]) ? (byte)1 : (byte)Math.Round(code(gates[i]));
        }
    }
}
