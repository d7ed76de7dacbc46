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
        /// </summary>
        public abstract void Write(GURU.Core.IO.BinaryWriterBE bw);
    }
}
