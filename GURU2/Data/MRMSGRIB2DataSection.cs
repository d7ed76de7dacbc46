/*
 * Reads the rest of the section (Length minus five bytes) as a PNG image decoded with the bit
 * depth from the data representation section. A decode failure is printed and leaves Data null.
 */
using GURU.Core.IO;
using System;
using System.Drawing;

namespace GURU2.Data
{
    public class MRMSGRIB2DataSection : GRIB2Section
    {
        public MRMSGRIB2DataSection(DualBinaryReader br, byte RequiredBits) : base(br)
        {
            byte[] image_file = br.ReadBytes((int)Length - 5);
            this.Data = null;
            try
            {
                this.Data = new GrayscalePNG(image_file, RequiredBits);
            }
            catch (Exception)
            {
                Program.Print(Color.Red, "GRIB2", "Image data error");
            }
        }

        public GrayscalePNG Data;            // data encoded with template 41
    }
}
