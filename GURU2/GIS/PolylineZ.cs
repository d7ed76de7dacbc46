using System.Collections.Generic;
using System.Linq;

namespace GURU2.GIS
{
    /// <summary>
    /// Reports PolylineZ. Bounds stay X/Y only. The split is
    /// inherited and yields plain Polyline pieces, whose points remain these objects.
    /// </summary>
    public class PolylineZ : Polyline
    {
        public double MinZ, MaxZ, MinM, MaxM;

        public PolylineZ()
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
            return ShapeIdentifier.PolylineZ;
        }

        public override double[] GetBounds()
        {
            return new double[] { MinX, MinY, MaxX, MaxY };
        }

        public override List<double[]> GetAllBounds()
        {
            double[] Bounds = GetBounds();
            List<double[]> ReturnValue = new List<double[]>();
            if (PartIndices.Count == 1)
            {
                ReturnValue.Add(GetBounds());
            }
            else
            {
                List<List<SPointZ>> PartPoints = new List<List<SPointZ>>();
                foreach (int PartIndex in PartIndices) PartPoints.Add(new List<SPointZ>());
                int CurrentPart = 0;
                int NextStartIndex = PartIndices[CurrentPart];
                for (int i = 0; i < Points.Count; i++)
                {
                    if (PartIndices.Count > (CurrentPart + 1) && PartIndices[CurrentPart + 1] == i)
                    {
                        CurrentPart++;
                        NextStartIndex = PartIndices[CurrentPart];
                    }
                    // A plain SPoint becomes null here, and the Min/Max selectors then throw
                    // NullReferenceException.
                    PartPoints[CurrentPart].Add(Points[i] as SPointZ);
                }
                foreach (List<SPointZ> Part in PartPoints)
                {
                    // Only X and Y are read. A part that received no points makes Min throw
                    // InvalidOperationException.
                    ReturnValue.Add(new double[] { Part.Select(x => x.X).Min(), Part.Select(x => x.Y).Min(), Part.Select(x => x.X).Max(), Part.Select(x => x.Y).Max() });
                }
            }
            return ReturnValue;
        }

        public override int GetPartCount()
        {
            return NumParts;
        }

        public override int GetVertexCount()
        {
            return Points.Count;
        }
    }
}
