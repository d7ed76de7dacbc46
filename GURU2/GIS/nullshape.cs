using System.Collections.Generic;

namespace GURU2.GIS
{
    /// <summary>
    /// A record with no geometry. Bounds, all-bounds and points are null, not empty, so callers
    /// must check for null before indexing.
    /// </summary>
    public class NullShape : Feature
    {
        public override int GetRecordNumber()
        {
            return 0;
        }

        /// <summary>
        /// The value is discarded, so GetRecordNumber reports zero whatever is set.
        /// </summary>
        public override void SetRecordNumber(int RecordNumber)
        {
        }

        public override ShapeIdentifier GetShapeType()
        {
            return ShapeIdentifier.NullShape;
        }

        public override double[] GetBounds()
        {
            return null;
        }

        public override List<double[]> GetAllBounds()
        {
            return null;
        }

        public override int GetPartCount()
        {
            return 0;
        }

        public override int GetVertexCount()
        {
            return 0;
        }

        /// <summary>
        /// Returns itself, so callers still get a one-element array.
        /// </summary>
        public override Feature[] SplitDateline()
        {
            return new Feature[] { this };
        }

        public override SPoint[] GetPoints()
        {
            return null;
        }
    }
}
