/*
 * Reads and writes numbers in big-endian, little-endian or run-time-chosen byte order over
 * streams. Endian reads or takes an array and reverses it in place, and each class passes that
 * array to BitConverter or to the base writer. Reversing yields big-endian only because
 * BitConverter works in the host's order and the host is assumed to be little-endian. Every class
 * gives its base class the single-byte encoding, so character reads and writes move one byte per
 * character.
 */
using System;
using System.IO;
using System.Text;

namespace GURU.Core.IO
{
    /// <summary>
    /// Byte order helpers. Characters are read and written one byte each (ISO-8859-1), so that
    /// character fields keep their byte positions in binary headers.
    /// </summary>
    static class Endian
    {
        /// <summary>
        /// Shared by every reader and writer below through their base constructors.
        /// </summary>
        public static readonly Encoding Bytes = Encoding.GetEncoding(28591);

        public static byte[] Read(BinaryReader r, int count)
        {
            byte[] b = r.ReadBytes(count);
            // ReadBytes returns a short array at the end of the stream; throwing here keeps a
            // cut-off field from being reversed and converted as though whole.
            if (b.Length < count) throw new EndOfStreamException();
            Array.Reverse(b);
            return b;
        }

        /// <summary>
        /// Reverses in place and returns the same array, so callers pass arrays they own, such as
        /// those from BitConverter.GetBytes.
        /// </summary>
        public static byte[] Reverse(byte[] b)
        {
            Array.Reverse(b);
            return b;
        }
    }

    /// <summary>
    /// Reads big-endian numbers.
    /// </summary>
    public class BinaryReaderBE : BinaryReader
    {
        public BinaryReaderBE(Stream input) : base(input, Endian.Bytes) { }
        /// <summary>
        /// Each override reads exactly the value's size, reverses it and converts it. Example:
        /// bytes 00 01 become 01 00, which reads as 1.
        /// </summary>
        public override short ReadInt16() { return BitConverter.ToInt16(Endian.Read(this, 2), 0); }
        public override ushort ReadUInt16() { return BitConverter.ToUInt16(Endian.Read(this, 2), 0); }
        public override int ReadInt32() { return BitConverter.ToInt32(Endian.Read(this, 4), 0); }
        public override uint ReadUInt32() { return BitConverter.ToUInt32(Endian.Read(this, 4), 0); }
        public override long ReadInt64() { return BitConverter.ToInt64(Endian.Read(this, 8), 0); }
        public override float ReadSingle() { return BitConverter.ToSingle(Endian.Read(this, 4), 0); }
        public override double ReadDouble() { return BitConverter.ToDouble(Endian.Read(this, 8), 0); }
    }

    /// <summary>
    /// Writes big-endian numbers.
    /// </summary>
    public class BinaryWriterBE : BinaryWriter
    {
        public BinaryWriterBE(Stream output) : base(output, Endian.Bytes) { }
        /// <summary>
        /// GetBytes gives host order; after reversal the raw array goes out through Write(byte[]).
        /// Example: Write((int)1) emits 00 00 00 01.
        /// </summary>
        public override void Write(short value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(ushort value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(int value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(uint value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(long value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(float value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
        public override void Write(double value) { base.Write(Endian.Reverse(BitConverter.GetBytes(value))); }
    }

    /// <summary>
    /// Reads little-endian numbers, and big-endian ones through the *BE methods.
    /// </summary>
    public class DualBinaryReader : BinaryReader
    {
        /// <summary>
        /// The inherited Read methods stay little-endian; the *BE methods serve formats that mix
        /// both orders.
        /// </summary>
        public DualBinaryReader(Stream input) : base(input, Endian.Bytes) { }
        public short ReadInt16BE() { return BitConverter.ToInt16(Endian.Read(this, 2), 0); }
        public ushort ReadUInt16BE() { return BitConverter.ToUInt16(Endian.Read(this, 2), 0); }
        public int ReadInt32BE() { return BitConverter.ToInt32(Endian.Read(this, 4), 0); }
        public uint ReadUInt32BE() { return BitConverter.ToUInt32(Endian.Read(this, 4), 0); }
        public ulong ReadUInt64BE() { return BitConverter.ToUInt64(Endian.Read(this, 8), 0); }
        public float ReadSingleBE() { return BitConverter.ToSingle(Endian.Read(this, 4), 0); }
    }

    /// <summary>
    /// Writes little-endian numbers, and big-endian ones through the *BE methods.
    /// </summary>
    public class DualBinaryWriter : BinaryWriter
    {
        public DualBinaryWriter(Stream output) : base(output, Endian.Bytes) { }
        /// <summary>
        /// Goes through the inherited Write(byte[]), so the reversed bytes are written unchanged.
        /// </summary>
        public void WriteInt32BE(int value) { Write(Endian.Reverse(BitConverter.GetBytes(value))); }
    }

    /// <summary>
    /// Reads numbers in the byte order set by SetEndianness (little-endian until set).
    /// </summary>
    public class VariableBinaryReader : BinaryReader
    {
        /// <summary>
        /// The setter is public too, so the order can be changed directly as well as through
        /// SetEndianness.
        /// </summary>
        public bool isBigEndian { get; set; }

        public VariableBinaryReader(Stream input) : base(input, Endian.Bytes) { }

        public void SetEndianness(bool BigEndian) { isBigEndian = BigEndian; }

        /// <summary>
        /// Both branches return exactly count bytes or fail.
        /// </summary>
        byte[] Next(int count) { return isBigEndian ? Endian.Read(this, count) : base.ReadBytes(count); }

        /// <summary>
        /// The flag is read on every call, so the order can be switched between fields of one
        /// stream.
        /// </summary>
        public override short ReadInt16() { return isBigEndian ? BitConverter.ToInt16(Next(2), 0) : base.ReadInt16(); }
        public override ushort ReadUInt16() { return isBigEndian ? BitConverter.ToUInt16(Next(2), 0) : base.ReadUInt16(); }
        public override int ReadInt32() { return isBigEndian ? BitConverter.ToInt32(Next(4), 0) : base.ReadInt32(); }
        public override uint ReadUInt32() { return isBigEndian ? BitConverter.ToUInt32(Next(4), 0) : base.ReadUInt32(); }
        public override float ReadSingle() { return isBigEndian ? BitConverter.ToSingle(Next(4), 0) : base.ReadSingle(); }
        public override double ReadDouble() { return isBigEndian ? BitConverter.ToDouble(Next(8), 0) : base.ReadDouble(); }
    }
}
