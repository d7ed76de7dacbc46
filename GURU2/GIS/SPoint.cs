using System.Collections.Generic;

namespace GURU2.GIS
{
    /// <summary>
    /// A single vertex that is also a complete shape. Its record number is kept in its own field.
    /// </summary>
    public class SPoint : Feature
    {
        public int RecordNumber;
        public double X = 0.0;
        public double Y = 0.0;

        public SPoint() 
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

        /// <summary>
        /// A point's box has zero size: X=3, Y=5 gives {3, 5, 3, 5}.
        /// </summary>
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
        /// A single vertex cannot span the date line, so the point is its own only piece.
        /// </summary>
        public override Feature[] SplitDateline()
        {
            return new Feature[] { this };
        }

        /// <summary>
        /// The array holds this same object, so edits through it change the point.
        /// </summary>
        public override SPoint[] GetPoints()
        {
            return new SPoint[] { this };
        }
    }
}
