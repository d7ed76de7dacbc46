using System.Collections.Generic;

namespace GURU2.GIS
{
    /// <summary>
    /// Adds elevation Z and measure M. Bounds and shape type stay two-dimensional and match SPoint,
    /// so Z and M never reach a box.
    /// </summary>
    public class SPointZ : SPoint
    {
        public double Z = 0.0;
        public double M = 0.0;

        public SPointZ() 
        {
        }

        public override int GetRecordNumber()
        {
            return RecordNumber;
        }

        public override void SetRecordNumber(int RecordNumber)
        {
            this.RecordNumber = RecordNumber;
        }

        public override ShapeIdentifier GetShapeType()
        {
            return ShapeIdentifier.Point;
        }

        public override double[] GetBounds()
        {
            return new double[] { X, Y, X, Y };
        }

        public override List<double[]> GetAllBounds()
        {
            double[] Bounds = GetBounds();
            List<double[]> ReturnValue = new List<double[]>();
            ReturnValue.Add(Bounds);
            return ReturnValue;
        }

        public override int GetPartCount()
        {
            return 1;
        }

        public override int GetVertexCount()
        {
            return 1;
        }

        /// <summary>
        /// Defers to SPoint, which returns this object, so Z and M travel with the single piece.
        /// </summary>
        public override Feature[] SplitDateline()
        {
            return base.SplitDateline();
        }
    }
}
