/*
 * Reads the bitmap indicator byte and, only when it is nonzero, the rest of the section as raw
 * bytes (Length minus six).
 */
using GURU.Core.IO;

namespace GURU2.Data
{
    public class MRMSGRIB2BitmapSection : GRIB2Section
    {
        public MRMSGRIB2BitmapSection(DualBinaryReader br) : base(br)
        {
            this.BitmapIndicator = br.ReadByte();
            if (BitmapIndicator != 0) this.BitmapData = br.ReadBytes((int)Length - 6);
        }

        public byte BitmapIndicator;                // indicates type of bitfield

        public byte[] BitmapData;
    }
}
