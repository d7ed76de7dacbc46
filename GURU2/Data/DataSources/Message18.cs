/*
 * Reads and writes one big-endian message carrying a block of adaptation data. The constructor
 * reads the shared header fields and 2402 raw bytes from the current stream position, then moves
 * the stream to the start of the next fixed-size message. Write rebuilds the same frame in memory,
 * with a blank channel header ahead of the header fields, and copies it to the output.
 */
using GURU.Core.IO;

namespace GURU2.Data.DataSources
{
    public class Message18 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int TOTAL_MESSAGE_SIZE = 2432;
        long MessageOffset;

        public byte[] AdaptationData;

        public Message18(BinaryReaderBE din)
        {
            // The header's start position is kept so the final seek can work out how far the reads
            // went, whatever the stream position was on entry.
            MessageOffset = din.BaseStream.Position;
            MessageSize = din.ReadUInt16();
            ChannelID = din.ReadByte();
            MessageType = din.ReadByte();
            SequenceNumber = din.ReadUInt16();
            JulianDate = din.ReadUInt16();
            MillisecondsSinceMidnight = din.ReadInt32();
            MessageSegments = din.ReadUInt16();
            SegmentNumber = din.ReadUInt16();

            // 16 header bytes plus 2402 data bytes fill 2418 of the 2420-byte body.
            AdaptationData = din.ReadBytes(2402);

            // This aligns to the next 2432-byte message, with the 12-byte channel header counted
            // before MessageOffset.
            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;

        }

        public override void Write(BinaryWriterBE bw)
        {
            // The output is always 2432 bytes, zero-padded after the adaptation data.
            byte[] buffer = new byte[TOTAL_MESSAGE_SIZE];
            // A MemoryStream over a fixed array cannot grow, so the frame size is fixed at
            // TOTAL_MESSAGE_SIZE.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
            BinaryWriterBE bin = new BinaryWriterBE(memoryStream);

            bin.Write(new char[CTM_HEADER_SIZE]);
            bin.Write(MessageSize);
            bin.Write(ChannelID);
            bin.Write(MessageType);
            bin.Write(SequenceNumber);
            bin.Write(JulianDate);
            bin.Write(MillisecondsSinceMidnight);
            bin.Write(MessageSegments);
            bin.Write(SegmentNumber);
            bin.Write(AdaptationData);

            bw.Write(buffer);
        }
    }
}
