using System.Collections.Generic;

namespace GURU2.GIS
{
    public abstract class Feature
    {
        public byte[] RawData;
        public abstract void SetRecordNumber(int RecordNumber);
        public abstract int GetRecordNumber();
        public abstract SPoint[] GetPoints();
        public abstract int GetPartCount();
        public abstract int GetVertexCount();
        public abstract ShapeIdentifier GetShapeType();
        /// <summary>
        /// Every shown subclass returns bounds in the order MinX, MinY, MaxX, MaxY; NullShape
        /// returns null instead.
        /// </summary>
        public abstract double[] GetBounds();
        public abstract List<double[]> GetAllBounds();
        public abstract Feature[] SplitDateline();
    }
}
