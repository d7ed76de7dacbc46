// Stand-in for SharpAvi: AviWriter opens the output file, the Motion-JPEG stream encodes each 32-bit BGRA
// bottom-up frame as a JPEG and appends it, and Close closes the file. No AVI headers or index are written.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SharpAvi.Output;

namespace SharpAvi.Output
{
    public class AviWriter
    {
        internal readonly FileStream File;
        public AviWriter(string fileName) { File = new FileStream(fileName, FileMode.Create, FileAccess.Write); }
        /// <summary>
        /// FramesPerSecond is only stored here; SharpAvi writes it into the file's headers.
        /// </summary>
        public decimal FramesPerSecond { get; set; }
        public void Close() { File.Close(); }
    }

    public interface IAviVideoStream
    {
        void WriteFrame(bool isKeyFrame, byte[] frameData, int startIndex, int length);
    }
}

namespace SharpAvi.Codecs
{
    public static class EncodingStreamFactory
    {
        /// <summary>
        /// forceSingleThreadedAccess is ignored and encoding runs on the caller's thread, whereas
        /// in SharpAvi it makes the stream run its encoder on one dedicated thread.
        /// </summary>
        public static IAviVideoStream AddMotionJpegVideoStream(this AviWriter writer, int width, int height, int quality = 70, bool forceSingleThreadedAccess = false)
        {
            return new MotionJpegStream(writer, width, height, quality);
        }

        class MotionJpegStream : IAviVideoStream
        {
            readonly AviWriter writer; readonly int width, height; readonly EncoderParameters parameters = new EncoderParameters(1);
            readonly ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);

            public MotionJpegStream(AviWriter writer, int width, int height, int quality)
            {
                this.writer = writer; this.width = width; this.height = height;
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
            }

            public void WriteFrame(bool isKeyFrame, byte[] frameData, int startIndex, int length)
            {
                using (var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    var bits = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < height; y++)
                        Marshal.Copy(frameData, startIndex + (height - 1 - y) * width * 4, bits.Scan0 + y * bits.Stride, width * 4);
                    bmp.UnlockBits(bits);
                    bmp.Save(writer.File, codec, parameters);
                }
            }
        }
    }
}
