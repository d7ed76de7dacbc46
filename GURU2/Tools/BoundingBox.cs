/*
 * Holds an axis-aligned rectangle given by its lower-left corner (LLX, LLY), Width and Height,
 * plus an anchor and resize-tracking points, numbering each instance in creation order.
 */
using System.Windows;

namespace GURU2.Tools
{
    public class BoundingBox
    {
        /// <summary>
        /// Each constructor takes the current value and increments it, so boxes get 1, 2, 3 and so
        /// on.
        /// </summary>
        private static int CurrentSequenceNumber = 1;

        public readonly int SequenceNumber = -1;
        public string Name = "";
        public double AnchorX;
        public double AnchorY;
        public double LLX;
        public double LLY;
        public double Width;
        public double Height;
        public Point ResizingBegin;
        public Point OriginalHandlePosition;
        
        public BoundingBox()
        {
            this.SequenceNumber = CurrentSequenceNumber++;
        }
        public BoundingBox(double iAnchorX, double iAnchorY)
        {
            this.SequenceNumber = CurrentSequenceNumber++;
            this.LLX = iAnchorX;
            this.LLY = iAnchorY;
            this.AnchorX = iAnchorX;
            this.AnchorY = iAnchorY;
            this.Width = 0;
            this.Height = 0;
        }
        /// <summary>
        /// Comparisons are strict, so edge points are outside and a zero-size box contains nothing;
        /// Latitude is tested against Y, Longitude against X.
        /// </summary>
        public bool ContainsPoint(double Latitude, double Longitude)
        {
            return Latitude > this.LLY && Latitude < this.LLY + this.Height &&
                Longitude > this.LLX && Longitude < this.LLX + this.Width;
        }
    }
}
