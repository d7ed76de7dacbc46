/*
 * Decodes a PNG held in memory into one byte array per row. The chunk loop checks the IHDR header
 * for greyscale at 8 or 16 bits, joins every IDAT chunk into one stream and stops at IEND. That
 * stream is inflated and each row is unfiltered against the row above it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GURU2.Data
{
    /// <summary>
    /// Decodes a greyscale PNG of 8 or 16 bits per pixel (GRIB2 data template 41) into its
    /// unfiltered rows; 16-bit samples keep PNG's big-endian byte order.
    /// </summary>
    public class GrayscalePNG
    {
        public int Width, Height, BitDepth;
        public int BytesPerPixel;
        public byte[][] ImageData2D;

        public GrayscalePNG(byte[] PNG, byte RequiredBits)
        {
            BinaryReader br = new BinaryReader(new MemoryStream(PNG));
            // Skips the 8-byte signature without checking it.
            br.ReadBytes(8);
            MemoryStream idat = new MemoryStream();
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                // Chunk lengths are big-endian, so they are reversed for BitConverter.
                byte[] len = br.ReadBytes(4); Array.Reverse(len);
                string type = new string(br.ReadChars(4));
                byte[] data = br.ReadBytes(BitConverter.ToInt32(len, 0));
                // Skips the CRC without checking it.
                br.ReadBytes(4);
                if (type == "IHDR")
                {
                    Width = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
                    Height = (data[4] << 24) | (data[5] << 16) | (data[6] << 8) | data[7];
                    BitDepth = data[8];
                    // Colour type 0 is greyscale; any other type or depth is refused.
                    if (data[9] != 0 || (BitDepth != 8 && BitDepth != 16)) throw new NotSupportedException("Only 8 or 16-bit greyscale PNG is supported.");
                }
                else if (type == "IDAT") idat.Write(data, 0, data.Length);
                else if (type == "IEND") break;
            }
            // RequiredBits is the sample size the caller needs; a shallower image cannot hold it.
            if (RequiredBits > BitDepth) throw new InvalidDataException("PNG has fewer bits than the data needs.");
            BytesPerPixel = BitDepth / 8;
            // Skips the 2-byte zlib header, since DeflateStream takes raw deflate data; this also
            // rewinds the stream after the writes.
            idat.Position = 2;
            MemoryStream raw = new MemoryStream();
            using (DeflateStream ds = new DeflateStream(idat, CompressionMode.Decompress)) ds.CopyTo(raw);
            byte[] bytes = raw.ToArray();
            int stride = Width * BytesPerPixel;
            ImageData2D = new byte[Height][];
            byte[] prior = new byte[stride];
            for (int y = 0; y < Height; y++)
            {
                // Every row is preceded by a filter-type byte. Example: width 3 at 16 bits gives a
                // stride of 6, so row y begins at 7y.
                int offset = y * (stride + 1);
                byte filter = bytes[offset];
                byte[] row = new byte[stride];
                for (int x = 0; x < stride; x++)
                {
                    // a is left, b above and c above-left, taken BytesPerPixel bytes back; bytes
                    // off the left edge count as 0, and the first row's prior row is all zeros.
                    int a = x >= BytesPerPixel ? row[x - BytesPerPixel] : 0, b = prior[x], c = x >= BytesPerPixel ? prior[x - BytesPerPixel] : 0;
                    int predictor = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    // The cast wraps the sum modulo 256, as PNG filtering requires; filter 0 or an
                    // unknown type adds nothing.
                    row[x] = (byte)(bytes[offset + 1 + x] + predictor);
                }
                ImageData2D[y] = row;
                prior = row;
            }
        }

        static int Paeth(int a, int b, int c)
        {
            // On ties a wins over b, and b over c.
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
