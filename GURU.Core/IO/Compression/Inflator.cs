using System;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Lzw;

namespace GURU.Core.IO.Compression
{
    public enum CompressionType { None, GZIP, BZIP, Unix, ZIP }

    /// <summary>
    /// Tells a file's compression from its first bytes and decompresses it, whole or a chunk at a time.
    /// </summary>
    public static class Inflator
    {
        const int ChunkSize = 1 << 20;

        /// <summary>
        /// gzip (1F 8B), Unix compress (1F 9D), bzip2 ("BZh") or ZIP ("PK\3\4"); anything else is None.
        /// </summary>
        public static CompressionType GetCompression(string path)
        {
            byte[] b = new byte[4];
            using (FileStream fs = File.OpenRead(path)) fs.Read(b, 0, 4);
            if (b[0] == 0x1F && b[1] == 0x8B) return CompressionType.GZIP;
            if (b[0] == 0x1F && b[1] == 0x9D) return CompressionType.Unix;
            if (b[0] == 'B' && b[1] == 'Z' && b[2] == 'h') return CompressionType.BZIP;
            if (b[0] == 'P' && b[1] == 'K' && b[2] == 3 && b[3] == 4) return CompressionType.ZIP;
            return CompressionType.None;
        }

        /// <summary>
        /// The whole file decompressed into memory (an uncompressed file is read as it is).
        /// </summary>
        public static MemoryStream Decompress(string path)
        {
            CompressionType type = GetCompression(path);
            MemoryStream output = new MemoryStream();
            using (FileStream fs = File.OpenRead(path))
            {
                switch (type)
                {
                    case CompressionType.GZIP: using (var s = new GZipStream(fs, CompressionMode.Decompress)) s.CopyTo(output); break;
                    case CompressionType.Unix: using (var s = new LzwInputStream(fs)) s.CopyTo(output); break;
                    case CompressionType.BZIP: BZip2.Decompress(fs, output, false); break;
                    case CompressionType.ZIP:
                        using (var z = new ZipArchive(fs, ZipArchiveMode.Read))
                        using (var s = z.Entries[0].Open()) s.CopyTo(output);
                        break;
                    default: fs.CopyTo(output); break;
                }
            }
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// Decompresses the rest of the bzip2 input, appending it to the output; false as nothing remains after.
        /// </summary>
        public static bool DecompressBZIPChunk(ref MemoryStream Compressed, ref MemoryStream Decompressed)
        {
            if (Compressed.Position >= Compressed.Length) return false;
            long position = Decompressed.Position;
            Decompressed.Seek(0, SeekOrigin.End);
            BZip2.Decompress(Compressed, Decompressed, false);
            Compressed.Position = Compressed.Length;
            Decompressed.Position = position;
            return false;
        }

        /// <summary>
        /// Appends up to one chunk of gzip output; true while more may follow.
        /// </summary>
        public static bool DecompressGZipChunk(ref GZipStream Compressed, ref MemoryStream Decompressed)
        {
            return Chunk(Compressed, Decompressed);
        }

        /// <summary>
        /// Appends up to one chunk of Unix-compress output; true while more may follow.
        /// </summary>
        public static bool DecompressLZWChunk(ref LzwInputStream Compressed, ref MemoryStream Decompressed)
        {
            return Chunk(Compressed, Decompressed);
        }

        static bool Chunk(Stream input, MemoryStream output)
        {
            byte[] buffer = new byte[ChunkSize];
            int total = 0, n;
            while (total < ChunkSize && (n = input.Read(buffer, total, ChunkSize - total)) > 0) total += n;
            long position = output.Position;
            output.Seek(0, SeekOrigin.End);
            output.Write(buffer, 0, total);
            output.Position = position;
            return total == ChunkSize;
        }
    }
}
