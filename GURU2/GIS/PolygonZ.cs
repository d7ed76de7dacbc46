using System;
using System.Collections.Generic;

namespace GURU2.GIS
{
    /// <summary>
    /// Adds Z and M range fields and reports PolygonZ, but bounds stay X/Y.
    /// The split is inherited and yields Polyline pieces, which have no Z/M range fields. Their
    /// points are still these objects.
    /// </summary>
    public class PolygonZ : Polygon
    {
        public double MinZ, MaxZ, MinM, MaxM;

        public PolygonZ()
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
            return ShapeIdentifier.PolygonZ;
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
                // Same single-pass scheme as Polygon. It is bounded by NumPoints, which must equal
                // Points.Count.
                double TempMinX = Double.PositiveInfinity;
                double TempMaxX = Double.NegativeInfinity;
                double TempMinY = Double.PositiveInfinity;
                double TempMaxY = Double.NegativeInfinity;
                int CurrentPart = 0;
                int NextStartIndex = PartIndices[CurrentPart];
                for (int i = 0; i < this.NumPoints; i++)
                {
                    // Every point must be an SPointZ. For a plain SPoint, the cast gives null and
                    // reading X throws NullReferenceException. Z and M are not read, so they never
                    // affect a box.
                    SPointZ CurrentPoint = this.Points[i] as SPointZ;
                    if (PartIndices.Count > (CurrentPart + 1) && PartIndices[CurrentPart + 1] == i)
                    {
                        // Emits the finished part's box before this point starts the next one.
                        CurrentPart++;
                        NextStartIndex = PartIndices[CurrentPart];
                        ReturnValue.Add(new double[] { TempMinX, TempMinY, TempMaxX, TempMaxY });
                        TempMinX = Double.PositiveInfinity;
                        TempMaxX = Double.NegativeInfinity;
                        TempMinY = Double.PositiveInfinity;
                        TempMaxY = Double.NegativeInfinity;
                    }
                    if (CurrentPoint.X < TempMinX)
                        TempMinX = CurrentPoint.X;
                    if (CurrentPoint.X > TempMaxX)
                        TempMaxX = CurrentPoint.X;
                    if (CurrentPoint.Y < TempMinY)
                        TempMinY = CurrentPoint.Y;
                    if (CurrentPoint.Y > TempMaxY)
                        TempMaxY = CurrentPoint.Y;
                }
                // Closes the last part, which the loop never emits itself.
                ReturnValue.Add(new double[] { TempMinX, TempMinY, TempMaxX, TempMaxY });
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
