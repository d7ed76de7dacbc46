/*
 * Builds Direct3D textures of 32-bit texels from CPU arrays, each with a shader resource view for
 * the effect, using default usage and shader-resource binding only. TextureObject2D keeps the
 * readable DataStream it uploaded from. Clone reads that stream back to make a copy, and
 * GetMemoryUsageBytes reports its length. Both classes take the device from Renderer.device, so
 * they must be created after Renderer.Initialize. TextureObject1D builds a single-row texture from
 * a typed array, using a float or unsigned integer format by element type.
 */
using System;
using System.Runtime.InteropServices;
using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;

namespace GURU2.Rendering
{
    /// <summary>
    /// A 2-D texture of 32-bit values, with its data stream and shader view. Rows are the first
    /// index of the source array (rays), columns the second (gates).
    /// </summary>
    public class TextureObject2D : IDisposable
    {
        /// <summary>
        /// Read when the object is constructed, so it is null if Renderer.Initialize has not yet
        /// run.
        /// </summary>
        public SlimDX.Direct3D11.Device Device = Renderer.device;
        public Texture2D Texture;
        public ShaderResourceView TextureSRV;
        public DataStream TextureStream;
        public DataRectangle TextureRectangle;
        /// <summary>Texels per row.</summary>
        public int RayLength;

        /// <summary>
        /// This leaves every field null; FromSweepData and Clone call Create themselves, and
        /// Dispose and GetMemoryUsageBytes check for null because of this constructor.
        /// </summary>
        public TextureObject2D() { }

        /// <summary>One float channel from [row, column] values.</summary>
        public TextureObject2D(float[,] Values)
        {
            // Four bytes per texel for a single R32 float.
            Create(Values, Values.GetLength(0), Values.GetLength(1), Format.R32_Float, 4);
        }

        /// <summary>Four float channels (RGBA) from four arrays of the same shape.</summary>
        public TextureObject2D(float[,] R, float[,] G, float[,] B, float[,] A)
        {
            // The shape comes from R alone; G, B and A are read with the same indices.
            int rows = R.GetLength(0), cols = R.GetLength(1);
            float[] texels = new float[rows * cols * 4];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                {
                    // The four channels are interleaved in row-major order; with 3 columns, texel
                    // (1, 2) starts at (1 * 3 + 2) * 4 = 20.
                    int t = (i * cols + j) * 4;
                    texels[t] = R[i, j]; texels[t + 1] = G[i, j]; texels[t + 2] = B[i, j]; texels[t + 3] = A[i, j];
                }
            Create(texels, rows, cols, Format.R32G32B32A32_Float, 16);
        }

        /// <summary>One float per gate, Rays rows of Gates values.</summary>
        public static TextureObject2D FromSweepData(float[] Data, int Rays, int Gates)
        {
            TextureObject2D t = new TextureObject2D();
            // Data is flat and row-major: ray r, gate g is Data[r * Gates + g], and Rays * Gates
            // values are read.
            t.Create(Data, Rays, Gates, Format.R32_Float, 4);
            return t;
        }

        void Create(Array Data, int Rows, int Columns, Format Format, int TexelSize)
        {
            RayLength = Columns;
            // The stream is opened readable so that Clone can read the texels back; it is kept and
            // disposed with the object.
            TextureStream = new DataStream(Data, true, true);
            // The row pitch is columns times texel size, with no padding; 360 gates of R32 floats
            // give 1440 bytes per row.
            TextureRectangle = new DataRectangle(Columns * TexelSize, TextureStream);
            Texture = new Texture2D(Device, new Texture2DDescription
            {
                Width = Columns, Height = Rows, MipLevels = 1, ArraySize = 1, Format = Format,
                SampleDescription = new SampleDescription(1, 0), Usage = ResourceUsage.Default, BindFlags = BindFlags.ShaderResource
            }, TextureRectangle);
            TextureSRV = new ShaderResourceView(Device, Texture);
        }

        /// <summary>A new texture with a copy of this one's data.</summary>
        public TextureObject2D Clone()
        {
            TextureObject2D t = new TextureObject2D();
            // The stream is rewound before reading and again afterwards, so it is left at position
            // 0 for later reads.
            TextureStream.Position = 0;
            byte[] bytes = new byte[TextureStream.Length];
            TextureStream.Read(bytes, 0, bytes.Length);
            TextureStream.Position = 0;
            int columns = Texture.Description.Width;
            // The texel size is recovered from the pitch: 1440 / 360 = 4 for one float, or 16 for
            // the RGBA form.
            t.Create(bytes, Texture.Description.Height, columns, Texture.Description.Format, TextureRectangle.Pitch / columns);
            t.RayLength = RayLength;
            return t;
        }

        public long GetMemoryUsageBytes()
        {
            // This counts the bytes of the kept CPU-side stream, which is the size of the texel
            // data uploaded.
            return TextureStream == null ? 0 : TextureStream.Length;
        }

        public void Dispose()
        {
            if (TextureSRV != null) TextureSRV.Dispose();
            if (Texture != null) Texture.Dispose();
            if (TextureStream != null) TextureStream.Dispose();
        }
    }

    /// <summary>
    /// A one-row texture of 32-bit values (floats or integers).
    /// </summary>
    public class TextureObject1D : IDisposable
    {
        public Texture2D Texture;
        public ShaderResourceView TextureSRV;
        public DataStream TextureStream;

        public static TextureObject1D FromArray<T>(T[] Values) where T : struct
        {
            TextureObject1D t = new TextureObject1D();
            // Every T other than float maps to R32_UInt.
            Format f = typeof(T) == typeof(float) ? Format.R32_Float : Format.R32_UInt;
            t.TextureStream = new DataStream(Values, true, true);
            t.Texture = new Texture2D(Renderer.device, new Texture2DDescription
            {
                Width = Values.Length, Height = 1, MipLevels = 1, ArraySize = 1, Format = f,
                SampleDescription = new SampleDescription(1, 0), Usage = ResourceUsage.Default, BindFlags = BindFlags.ShaderResource
            }, new DataRectangle(Values.Length * Marshal.SizeOf(typeof(T)), t.TextureStream));
            t.TextureSRV = new ShaderResourceView(Renderer.device, t.Texture);
            return t;
        }

        public void Dispose()
        {
            TextureSRV.Dispose();
            Texture.Dispose();
            TextureStream.Dispose();
        }
    }
}
