/*
 * Reads bypass map segments from a message stream and rebuilds the whole map from them. Each
 * Message13 holds one segment's header fields and a 2400-byte payload. NEXRADClutterBypassMap
 * joins the payloads of a list of them in list order and parses the result, so the list must
 * already be in segment order. Write re-emits one segment as a fixed 2432-byte record.
 */
using GURU.Core.IO;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data.DataSources
{
    public class Message13 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        /// <summary>
        /// This is the fixed length of one record as Write emits it, including the 12-byte CTM
        /// header. The constructor uses it to step past the record's trailing bytes.
        /// </summary>
        const int TOTAL_MESSAGE_SIZE = 2432;

        /// <summary>
        /// Stream position where the message header begins, just after the CTM header; the
        /// end-of-record skip is measured from here.
        /// </summary>
        long MessageOffset;
        public byte[] BypassMapSegment;

        /// <summary>
        /// Expects the reader to be positioned at the message header, not at the CTM header. It
        /// reads the 16-byte header, then the 2400-byte payload.
        /// </summary>
        public Message13(BinaryReaderBE din)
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

            BypassMapSegment = din.ReadBytes(2400);

            // Skips to the end of the record: 2432 minus the 2416 bytes already read minus the
            // 12-byte CTM header leaves 4, so the reader ends 2420 bytes past MessageOffset.
            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        public override void Write(BinaryWriterBE bw)
        {
            // The zero-filled buffer has a fixed size, so the output length never varies. The 12
            // CTM chars, 16 header bytes and 2400 payload bytes total 2428, leaving the last 4
            // bytes zero.
            byte[] buffer = new byte[TOTAL_MESSAGE_SIZE];
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
            BinaryWriterBE bin = new BinaryWriterBE(memoryStream);

            // Twelve zero chars occupy the CTM header position, which the constructor does not
            // read back.
            bin.Write(new char[CTM_HEADER_SIZE]);
            bin.Write(MessageSize);
            bin.Write(ChannelID);
            bin.Write(MessageType);
            bin.Write(SequenceNumber);
            bin.Write(JulianDate);
            bin.Write(MillisecondsSinceMidnight);
            bin.Write(MessageSegments);
            bin.Write(SegmentNumber);
            bin.Write(BypassMapSegment);

            bw.Write(buffer);
        }
    }

    public class NEXRADClutterBypassMap
    {
        public ushort BypassMapGenerationJulianDate;
        public ushort BypassMapGenerationMinutesSinceMidnight;
        public ushort ElevationSegments;

        public List<List<List<ushort>>> BypassMapData = new List<List<List<ushort>>>();



        /// <summary>
        /// Joins every payload in list order into one stream, then reads a date, a minutes field
        /// and an elevation segment count. For each elevation segment it reads a 16-bit segment
        /// number that is discarded, then 360 radials of 32 16-bit words each. One elevation
        /// segment thus takes 2 + 360 × 32 × 2 = 23042 bytes, spanning several 2400-byte payloads.
        /// </summary>
        public NEXRADClutterBypassMap(List<Message13> Messages)
        {
            int totalLen = Messages.Select(x => x.BypassMapSegment.Length).Sum();
            var memoryStream = new System.IO.MemoryStream(totalLen);
            Messages.ForEach(x => memoryStream.Write(x.BypassMapSegment, 0, x.BypassMapSegment.Length));

            memoryStream.Position = 0;
            System.IO.BinaryReader din = new BinaryReaderBE(memoryStream);

            BypassMapGenerationJulianDate = din.ReadUInt16();
            BypassMapGenerationMinutesSinceMidnight = din.ReadUInt16();
            ElevationSegments = din.ReadUInt16();

            for (int iElevationSegment = 0; iElevationSegment < ElevationSegments; iElevationSegment++)
            {
                ushort currentSegment = din.ReadUInt16();

                BypassMapData.Add(new List<List<ushort>>(360));

                for (int iAzimuthRadial = 0; iAzimuthRadial < 360; iAzimuthRadial++)
                {
                    BypassMapData[iElevationSegment].Add(new List<ushort>(512));

                    for (int itr = 0; itr < 32; itr++)
                    {
                        // BypassMapData is indexed [elevation segment][radial 0..359][word 0..31],
                        // with each word kept as read.
                        BypassMapData[iElevationSegment][iAzimuthRadial].Add(din.ReadUInt16());
                    }
                }
            }

        }
    
    }
}
