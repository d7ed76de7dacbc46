/*
 * Reads clutter map segments and rebuilds a variable-length map from them. Each Message15 holds
 * one segment's header fields and a 2400-byte payload. NEXRADClutterMap joins the payloads of a
 * list of them in list order and decodes radials whose lengths come from counts in the data, so
 * the messages must be passed in segment order. Write re-emits one segment as a fixed 2432-byte
 * record.
 */
using GURU.Core.IO;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data.DataSources
{
    public class Message15 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        /// <summary>
        /// The same fixed 2432-byte record length that Write produces, including the 12-byte CTM
        /// header.
        /// </summary>
        const int TOTAL_MESSAGE_SIZE = 2432;

        long MessageOffset;
        public byte[] MapSegment;

        /// <summary>
        /// Starts at the message header, after the CTM header. It reads 16 header bytes and 2400
        /// payload bytes, then skips 2432 - 2416 - 12 = 4 bytes so the reader ends 2420 bytes past
        /// MessageOffset.
        /// </summary>
        public Message15(BinaryReaderBE din)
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

            MapSegment = din.ReadBytes(2400);

            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        public override void Write(BinaryWriterBE bw)
        {
            // The fixed zero-filled 2432-byte buffer keeps every output record the same size. The
            // 12 CTM chars, 16 header bytes and 2400 payload bytes leave the last 4 bytes zero.
            byte[] buffer = new byte[TOTAL_MESSAGE_SIZE];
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
            bin.Write(MapSegment);

            bw.Write(buffer);
        }
    }

    public class NEXRADClutterMap
    {
        public ushort MapGenerationJulianDate;
        public ushort MapGenerationMinutesSinceMidnight;
        public ushort ElevationSegments;

        /// <summary>
        /// MapData is indexed [elevation segment][radial 0..359][pair], with each pair a
        /// two-element array in the order read.
        /// </summary>
        public List<List<List<ushort[]>>> MapData = new List<List<List<ushort[]>>>();



        /// <summary>
        /// Unlike the bypass map, each radial here has its own length: a 16-bit count followed by
        /// that many pairs of 16-bit values. There is no per-elevation segment number; 360 radials
        /// follow the three header fields directly.
        /// </summary>
        public NEXRADClutterMap(List<Message15> Messages)
        {
            int totalLen = Messages.Select(x => x.MapSegment.Length).Sum();
            var memoryStream = new System.IO.MemoryStream(totalLen);
            Messages.ForEach(x => memoryStream.Write(x.MapSegment, 0, x.MapSegment.Length));

            memoryStream.Position = 0;
            System.IO.BinaryReader din = new BinaryReaderBE(memoryStream);

            MapGenerationJulianDate = din.ReadUInt16();
            MapGenerationMinutesSinceMidnight = din.ReadUInt16();
            ElevationSegments = din.ReadUInt16();

            for (int iElevationSegment = 0; iElevationSegment < ElevationSegments; iElevationSegment++)
            {
                MapData.Add(new List<List<ushort[]>>());

                for (int iAzimuthRadial = 0; iAzimuthRadial < 360; iAzimuthRadial++)
                {
                    MapData[iElevationSegment].Add(new List<ushort[]>());

                    // Example: a count of 2 reads four words, say 10, 20, 30 and 40, and adds {10,
                    // 20} and {30, 40} to this radial. A count of 0 leaves the radial empty.
                    ushort currentSegment = din.ReadUInt16();

                    for (int itr = 0; itr < currentSegment; itr++)
                    {
                        ushort[] runLengthSegment = new ushort[2];
                        runLengthSegment[0] = din.ReadUInt16();
                        runLengthSegment[1] = din.ReadUInt16();

                        MapData[iElevationSegment][iAzimuthRadial].Add(runLengthSegment);
                    }
                }
            }
        }
    }
}
