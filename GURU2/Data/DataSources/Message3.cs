/*
 * Keeps one 2432-byte frame's 16-byte common header as fields and the next 2402 bytes as an
 * uninterpreted block, reading and writing both.
 */
using GURU.Core.IO;
using System.IO;

namespace GURU2.Data.DataSources
{
    public class Message3 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int TOTAL_MESSAGE_SIZE = 2432;

        long MessageOffset;
        public byte[] PerformanceMaintenanceData;

        public Message3(BinaryReaderBE din) : base()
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

            // With 16 + 2402 = 2418 bytes consumed, the skip below moves ahead 2432 - 2418 - 12 =
            // 2 bytes, to MessageOffset + 2420.
            PerformanceMaintenanceData = din.ReadBytes(2402);

            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        public override void Write(BinaryWriterBE bw)
        {
            byte[] b = new byte[TOTAL_MESSAGE_SIZE];
            MemoryStream ms = new MemoryStream(b);
            BinaryWriterBE mw = new BinaryWriterBE(ms);

            mw.Write(new char[CTM_HEADER_SIZE]);

            mw.Write(MessageSize);
            mw.Write(ChannelID);
            mw.Write(MessageType);
            mw.Write(SequenceNumber);
            mw.Write(JulianDate);
            mw.Write(MillisecondsSinceMidnight);
            mw.Write(MessageSegments);
            mw.Write(SegmentNumber);

            // The block goes back unchanged after the header; the buffer's trailing bytes stay
            // zero.
            mw.Write(PerformanceMaintenanceData);

            bw.Write(b);
        }
    }
}
