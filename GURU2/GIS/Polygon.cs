using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.GIS
{
    /// <summary>
    /// Shares Polyline's flat storage and its date-line split. Only the reported type and the
    /// per-part bounds method differ.
    /// </summary>
    public class Polygon : Polyline
    {
        public Polygon()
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
            return ShapeIdentifier.Polygon;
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
                // Per-part boxes are built in one pass without temporary lists. The infinities let
                // a part's first point set all four values.
                double TempMinX = Double.PositiveInfinity;
                double TempMaxX = Double.NegativeInfinity;
                double TempMinY = Double.PositiveInfinity;
                double TempMaxY = Double.NegativeInfinity;
                int CurrentPart = 0;
                int NextStartIndex = PartIndices[CurrentPart];
                // The loop is bounded by the NumPoints field, so it must equal Points.Count.
                for (int i = 0; i < this.NumPoints; i++)
                {
                    SPoint CurrentPoint = this.Points[i];
                    // At each part start, the finished part's box is emitted before the reset. For
                    // example, {0, 3} with 5 points gives boxes for 0..2 and 3..4.
                    if (PartIndices.Count > (CurrentPart + 1) && PartIndices[CurrentPart + 1] == i)
                    {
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
                // The loop never emits the last part, so it is closed here.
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

        /// <summary>
        /// The inherited split returns Polyline pieces, not Polygons.
        /// </summary>
        public override Feature[] SplitDateline()
        {
            return base.SplitDateline();
        }
        public override SPoint[] GetPoints()
        {
            return Points.ToArray();
        }
    }
}
