/*
 * Reads a scan-pattern record from a big-endian stream and writes it back as a fixed 2432-byte
 * frame. The constructor reads the 16-byte message header, the pattern fields, five spare words,
 * and then ElevationCuts blocks, one ElevationInfo per cut. It then moves the stream to the start
 * of the next record. Write fills a zeroed buffer in the same field order, turning degrees and
 * eighths back into raw integers, and sends the whole buffer to the caller's writer.
 */
using GURU.Core.IO;
using System;
using System.Collections.Generic;
using System.IO;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// One elevation cut of a scan pattern. Angles are decoded to degrees and thresholds to
    /// eighths.
    /// </summary>
    public class ElevationInfo
    {
        /// <summary>
        /// Decoded from the top 13 bits of a 16-bit word at 0.043945 deg per step. For example, raw
        /// 80 &gt;&gt; 3 = 10 gives about 0.43945.
        /// </summary>
        public double  ElevationAngle;
        public byte    ChannelConfiguration;
        public byte    WaveformType;
        public byte    SuperResolutionControl;
        public byte    SurveillancePRFNumber;
        public ushort  SurveillancePRFPulsesPerRadial;
        /// <summary>
        /// Decoded from the top 13 bits at 45/4096 per step, unlike the angles, which use 0.043945.
        /// </summary>
        public double  AzimuthRate;
        /// <summary>
        /// This and the five thresholds after it are signed 16-bit eighths, so negative values
        /// survive the round trip through Write.
        /// </summary>
        public double  ReflectivityThreshold;
        public double  VelocityThreshold;
        public double  SpectrumWidthThreshold;
        public double  DifferentialReflectivityThreshold;
        public double  DifferentialPhaseThreshold;
        public double  CorrelationCoefficientThreshold;
        /// <summary>
        /// Coded the same way as ElevationAngle, and likewise for EdgeAngleS2 and EdgeAngleS3.
        /// </summary>
        public double  EdgeAngleS1;
        public ushort  DopplerPRFNumberS1;
        public ushort  DopplerPRFPulsesPerRadialS1;
        public ushort  SpareS1;
        public double  EdgeAngleS2;
        public ushort  DopplerPRFNumberS2;
        public ushort  DopplerPRFPulsesPerRadialS2;
        public ushort  SpareS2;
        public double  EdgeAngleS3;
        public ushort  DopplerPRFNumberS3;
        public ushort  DopplerPRFPulsesPerRadialS3;
        public ushort  SpareS3;
    }

    /// <summary>
    /// Scan pattern message. Elevations holds exactly ElevationCuts entries after reading.
    /// </summary>
    public class Message5 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int TOTAL_MESSAGE_SIZE = 2432;

        /// <summary>
        /// Stream position before the message header, used only to work out the skip to the next
        /// record.
        /// </summary>
        long MessageOffset;

        public ushort  VCPMessageSize;
        public ushort  PatternType;
        public ushort  PatternNumber;
        public ushort  ElevationCuts;
        public ushort  ClutterMapGroupNumber;
        public byte    VelocityResolution;
        public byte    PulseWidth;
        /// <summary>
        /// Write emits SpareA.Length words, so an array of another length shifts every field after
        /// it in the frame.
        /// </summary>
        public ushort[] SpareA;
        /// <summary>
        /// Starts empty and is filled in read order. Write looks up entries by index, up to
        /// ElevationCuts.
        /// </summary>
        public List<ElevationInfo> Elevations = new List<ElevationInfo>();

        public Message5(BinaryReaderBE din) : base()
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
            VCPMessageSize = din.ReadUInt16();
            PatternType = din.ReadUInt16();
            PatternNumber = din.ReadUInt16();
            // Sets the loop count both when reading and when writing, so changing it without
            // changing Elevations makes the two disagree.
            ElevationCuts = din.ReadUInt16();
            ClutterMapGroupNumber = din.ReadUInt16();
            VelocityResolution = din.ReadByte();
            PulseWidth = din.ReadByte();
            SpareA = new ushort[5];
            for (int i5 = 0; i5 < SpareA.Length; i5++)
                SpareA[i5] = din.ReadUInt16();
            // Each cut takes 46 bytes. If ElevationCuts is zero, Elevations stays empty.
            for(int i = 0; i < ElevationCuts; i++)
            {
                // A new object for each cut, so list entries never share state.
                ElevationInfo ei = new ElevationInfo();
                ei.ElevationAngle = (din.ReadUInt16() >> 3) * 0.043945;
                ei.ChannelConfiguration = din.ReadByte();
                ei.WaveformType = din.ReadByte();
                ei.SuperResolutionControl = din.ReadByte();
                ei.SurveillancePRFNumber = din.ReadByte();
                ei.SurveillancePRFPulsesPerRadial = din.ReadUInt16();
                // The top 13 bits are scaled by 45/4096. For example, raw 800 >> 3 = 100, which
                // gives about 1.0986.
                ei.AzimuthRate = (din.ReadUInt16() >> 3) * ( 45.0 / 4096.0 );
                // These are signed eighths, so raw -16 gives -2.0.
                ei.ReflectivityThreshold = din.ReadInt16() * 0.125;
                ei.VelocityThreshold = din.ReadInt16() * 0.125;
                ei.SpectrumWidthThreshold = din.ReadInt16() * 0.125;
                ei.DifferentialReflectivityThreshold = din.ReadInt16() * 0.125;
                ei.DifferentialPhaseThreshold = din.ReadInt16() * 0.125;
                ei.CorrelationCoefficientThreshold = din.ReadInt16() * 0.125;
                ei.EdgeAngleS1 = (din.ReadUInt16() >> 3) * 0.043945;
                ei.DopplerPRFNumberS1 = din.ReadUInt16();
                ei.DopplerPRFPulsesPerRadialS1 = din.ReadUInt16();
                ei.SpareS1 = din.ReadUInt16();
                ei.EdgeAngleS2 = (din.ReadUInt16() >> 3) * 0.043945;
                ei.DopplerPRFNumberS2 = din.ReadUInt16();
                ei.DopplerPRFPulsesPerRadialS2 = din.ReadUInt16();
                ei.SpareS2 = din.ReadUInt16();
                ei.EdgeAngleS3 = (din.ReadUInt16() >> 3) * 0.043945;
                ei.DopplerPRFNumberS3 = din.ReadUInt16();
                ei.DopplerPRFPulsesPerRadialS3 = din.ReadUInt16();
                ei.SpareS3 = din.ReadUInt16();
                Elevations.Add(ei);
            }

            // Skips to the next record, 2420 bytes past MessageOffset.
            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        public override void Write(BinaryWriterBE bw)
        {
            // The buffer starts zero-filled, so bytes after the last cut stay zero and the frame
            // length never depends on the number of cuts. MemoryStream over a fixed array cannot
            // grow, so content beyond 2432 bytes throws.
            byte[] b = new byte[TOTAL_MESSAGE_SIZE];
            MemoryStream ms = new MemoryStream(b);
            BinaryWriterBE mw = new BinaryWriterBE(ms);

            // Reserves the header area ahead of the message header, with zero content, so the
            // fields land where the constructor's skip expects them.
            mw.Write(new char[CTM_HEADER_SIZE]);

            mw.Write(MessageSize);
            mw.Write(ChannelID);
            mw.Write(MessageType);
            mw.Write(SequenceNumber);
            mw.Write(JulianDate);
            mw.Write(MillisecondsSinceMidnight);
            mw.Write(MessageSegments);
            mw.Write(SegmentNumber);
            mw.Write(VCPMessageSize);
            mw.Write(PatternType);
            mw.Write(PatternNumber);
            mw.Write(ElevationCuts);
            mw.Write(ClutterMapGroupNumber);
            mw.Write(VelocityResolution);
            mw.Write(PulseWidth);
            for (int i5 = 0; i5 < SpareA.Length; i5++)
                mw.Write(SpareA[i5]);
            // Indexes Elevations by ElevationCuts, so the list must hold at least that many
            // entries or this throws.
            for(int i = 0; i < ElevationCuts; i++)
            {
                // Throws ArgumentOutOfRangeException if Elevations holds fewer than ElevationCuts
                // entries.
                ElevationInfo ei = Elevations[i];
                // The angle and threshold fields are coded back to their raw integer form, in the same
                // order as they are read.
                mw.Write((ushort)((int)Math.Round(ei.ElevationAngle / 0.043945) << 3));
                mw.Write(ei.ChannelConfiguration);
                mw.Write(ei.WaveformType);
                mw.Write(ei.SuperResolutionControl);
                mw.Write(ei.SurveillancePRFNumber);
                mw.Write(ei.SurveillancePRFPulsesPerRadial);
                // For example, 1.0986 / (45/4096) rounds to 100, and 100 << 3 = 800, the raw value
                // the constructor decodes.
                mw.Write((ushort)((int)Math.Round(ei.AzimuthRate / ( 45.0 / 4096.0 )) << 3));
                // Rounds to the nearest eighth, so -2.0 gives -16. Values outside the short range
                // wrap on the cast.
                mw.Write((short)Math.Round(ei.ReflectivityThreshold / 0.125));
                mw.Write((short)Math.Round(ei.VelocityThreshold / 0.125));
                mw.Write((short)Math.Round(ei.SpectrumWidthThreshold / 0.125));
                mw.Write((short)Math.Round(ei.DifferentialReflectivityThreshold / 0.125));
                mw.Write((short)Math.Round(ei.DifferentialPhaseThreshold / 0.125));
                mw.Write((short)Math.Round(ei.CorrelationCoefficientThreshold / 0.125));
                mw.Write((ushort)((int)Math.Round(ei.EdgeAngleS1 / 0.043945) << 3));
                mw.Write(ei.DopplerPRFNumberS1);
                mw.Write(ei.DopplerPRFPulsesPerRadialS1);
                mw.Write(ei.SpareS1);
                mw.Write((ushort)((int)Math.Round(ei.EdgeAngleS2 / 0.043945) << 3));
                mw.Write(ei.DopplerPRFNumberS2);
                mw.Write(ei.DopplerPRFPulsesPerRadialS2);
                mw.Write(ei.SpareS2);
                mw.Write((ushort)((int)Math.Round(ei.EdgeAngleS3 / 0.043945) << 3));
                mw.Write(ei.DopplerPRFNumberS3);
                mw.Write(ei.DopplerPRFPulsesPerRadialS3);
                mw.Write(ei.SpareS3);
            }

            // Writes the full buffer, including the zero tail.
            bw.Write(b);
        }
    }
}
