// Stand-in for SlimDX's base types: COM object lifetime, a DataStream that really holds the bytes written
// into it (vertex, index and texture data), and the colour/vector value types.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SlimDX
{
    public abstract class ComObject : IDisposable
    {
        public IntPtr ComPointer { get; protected set; }
        public bool Disposed { get; private set; }
        /// <summary>
        /// Only the Disposed flag is set, whereas SlimDX releases the underlying COM object here.
        /// </summary>
        public void Dispose() { Disposed = true; }
    }

    /// <summary>A fixed-size block of memory that the device reads vertex, index and texel data from.</summary>
    public class DataStream : Stream
    {
        readonly byte[] buffer;
        long position;
        readonly bool canRead, canWrite;

        public DataStream(long sizeInBytes, bool canRead, bool canWrite)
        {
            buffer = new byte[sizeInBytes]; this.canRead = canRead; this.canWrite = canWrite;
        }

        public DataStream(Array userBuffer, bool canRead, bool canWrite)
            : this(Marshal.SizeOf(userBuffer.GetType().GetElementType()) * (long)userBuffer.Length, canRead, canWrite)
        {
            // The array's bytes are copied once into the stream's own buffer, so later writes
            // through the stream leave the array unchanged. SlimDX pins the array and reads and
            // writes its memory directly. An array of 3 Vector4 gives 48 bytes.
            var h = GCHandle.Alloc(userBuffer, GCHandleType.Pinned);
            try { Marshal.Copy(h.AddrOfPinnedObject(), buffer, 0, buffer.Length); } finally { h.Free(); }
        }

        public override bool CanRead { get { return canRead; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return canWrite; } }
        public override long Length { get { return buffer.Length; } }
        public override long Position { get { return position; } set { position = value; } }
        public override void Flush() { }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override long Seek(long offset, SeekOrigin origin)
        {
            position = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? position + offset : buffer.Length + offset;
            return position;
        }

        public override int Read(byte[] b, int offset, int count)
        {
            int n = (int)Math.Max(0, Math.Min(count, buffer.Length - position));
            System.Buffer.BlockCopy(buffer, (int)position, b, offset, n);
            position += n;
            return n;
        }

        public override void Write(byte[] b, int offset, int count)
        {
            if (position + count > buffer.Length) throw new EndOfStreamException();
            System.Buffer.BlockCopy(b, offset, buffer, (int)position, count);
            position += count;
        }

        public void Write<T>(T value) where T : struct { WriteRange(new[] { value }, 0, 1); }

        public void WriteRange<T>(T[] data) where T : struct { WriteRange(data, 0, data.Length); }

        public void WriteRange<T>(T[] data, int offset, int count) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[size * count];
            var h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { Marshal.Copy(h.AddrOfPinnedObject() + offset * size, bytes, 0, bytes.Length); } finally { h.Free(); }
            Write(bytes, 0, bytes.Length);
        }

        public T Read<T>() where T : struct { return ReadRange<T>(1)[0]; }

        public T[] ReadRange<T>(int count) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            count = (int)Math.Min(count, (buffer.Length - position) / size);
            var data = new T[count];
            var h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { Marshal.Copy(buffer, (int)position, h.AddrOfPinnedObject(), count * size); } finally { h.Free(); }
            position += count * size;
            return data;
        }
    }

    public class DataBox
    {
        public DataBox(int rowPitch, int slicePitch, DataStream data) { RowPitch = rowPitch; SlicePitch = slicePitch; Data = data; }
        public int RowPitch { get; private set; }
        public int SlicePitch { get; private set; }
        public DataStream Data { get; private set; }
    }

    public class DataRectangle
    {
        public DataRectangle(int pitch, DataStream data) { Pitch = pitch; Data = data; }
        public int Pitch { get; private set; }
        public DataStream Data { get; private set; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Color4
    {
        public float Red, Green, Blue, Alpha;
        public Color4(float alpha, float red, float green, float blue) { Alpha = alpha; Red = red; Green = green; Blue = blue; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector4
    {
        public float X, Y, Z, W;
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }
}
