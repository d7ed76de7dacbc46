using ICSharpCode.SharpZipLib.BZip2;
using System.Windows.Threading;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Base for messages written big-endian through BinaryWriterBE; each subclass writes its own
    /// body after these shared header fields.
    /// </summary>
    public abstract class NEXRADMessage
    {
        public ushort MessageSize;
        public byte ChannelID;
        public byte MessageType;
        public ushort SequenceNumber;
        public ushort JulianDate;
        public int MillisecondsSinceMidnight;
        public ushort MessageSegments;
        public ushort SegmentNumber;
        /// <summary>
        /// Implementations must emit fields in declaration order so the byte layout stays fixed.
        /// This one writes a 2432-byte frame of the CTM header and these header fields, zero-padded,
        /// for messages that carry nothing else.
        /// </summary>
        public virtual void Write(GURU.Core.IO.BinaryWriterBE bw)
        {
            byte[] buffer = new byte[2432];
            GURU.Core.IO.BinaryWriterBE bin = new GURU.Core.IO.BinaryWriterBE(new System.IO.MemoryStream(buffer));
            bin.Write(new byte[12]);
            bin.Write(MessageSize);
            bin.Write(ChannelID);
            bin.Write(MessageType);
            bin.Write(SequenceNumber);
            bin.Write(JulianDate);
            bin.Write(MillisecondsSinceMidnight);
            bin.Write(MessageSegments);
            bin.Write(SegmentNumber);
            bw.Write(buffer);
        }
    }
}
