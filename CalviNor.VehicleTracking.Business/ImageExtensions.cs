using System.Drawing;

namespace CalviNor.VehicleTracking.Business
{
    internal static class ImageExtensions
    {
        /// <summary>
        /// A new bitmap of the given size with the image drawn stretched into it.
        /// </summary>
        public static Image ResizeToSize(this Image image, Size size)
        {
            var bitmap = new Bitmap(size.Width, size.Height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return bitmap;
        }
    }
}
