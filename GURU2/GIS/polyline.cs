using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.GIS
{
    /// <summary>
    /// Vertices of all parts are stored in one flat list. PartIndices holds each part's start in
    /// Points, and a part runs to the next start or to the end. For example, {0, 4} with 7 points
    /// gives parts 0..3 and 4..6. NumParts and NumPoints must match these lists.
    /// </summary>
    public class Polyline : Feature
    {
        /// <summary>
        /// Bounding rectangle for the polyline in X,Y
        /// </summary>
        public double MinX, MinY, MaxX, MaxY;
        public int NumParts, NumPoints;
        public List<SPoint> Points;
        public List<int> PartIndices;
        public int RecordNumber;

        public Polyline()
        {
        }

        /// <summary>
        /// Used by SplitDateline. The lists are stored as given, not copied. An empty point list
        /// makes Min throw, and the catch leaves all four bounds at 0.
        /// </summary>
        protected Polyline(int RecordNumber, List<SPoint> Points, List<int> PartIndices)
        {
            this.RecordNumber = RecordNumber;
            this.Points = Points;
            this.PartIndices = PartIndices;

            try
            {
                MinX = Points.Select(x => x.X).Min();
                MinY = Points.Select(x => x.Y).Min();
                MaxX = Points.Select(x => x.X).Max();
                MaxY = Points.Select(x => x.Y).Max();
            }
            catch { }
            NumParts = PartIndices.Count;
            NumPoints = Points.Count;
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
            return ShapeIdentifier.Polyline;
        }

        public override double[] GetBounds()
        {
            return new double[] { MinX, MinY, MaxX, MaxY };
        }

        public override List<double[]> GetAllBounds()
        {
            double[] Bounds = GetBounds();
            List<double[]> ReturnValue = new List<double[]>();
            // A single part's box is the overall box. PartIndices must not be null.
            if (PartIndices.Count == 1)
            {
                ReturnValue.Add(GetBounds());
            }
            else
            {
                List<List<SPoint>> PartPoints = new List<List<SPoint>>();
                foreach (int PartIndex in PartIndices) PartPoints.Add(new List<SPoint>());
                int CurrentPart = 0;
                int NextStartIndex = PartIndices[CurrentPart];
                for (int i = 0; i < Points.Count; i++)
                {
                    // Moves to the next part when i reaches that part's start. Points before
                    // PartIndices[1] go to part 0 whatever PartIndices[0] holds.
                    if (PartIndices.Count > (CurrentPart + 1) && PartIndices[CurrentPart + 1] == i)
                    {
                        CurrentPart++;
                        NextStartIndex = PartIndices[CurrentPart];
                    }
                    PartPoints[CurrentPart].Add(Points[i]);
                }
                foreach(List<SPoint> Part in PartPoints)
                {
                    // A part that received no points makes Min throw InvalidOperationException.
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

        public override Feature[] SplitDateline()
        {
            // An X span above 300 is taken as crossing the date line. Narrower shapes come back
            // unchanged in a one-element array.
            if ((this.MaxX - this.MinX) > 300)
            {
                
                List<List<SPoint>> NegativePoints = new List<List<SPoint>>(this.NumParts);
                List<List<SPoint>> PositivePoints = new List<List<SPoint>>(this.NumParts);

                for (int i = 0; i < this.NumParts; i++)
                {
                    int CurrentPartStart = PartIndices[i];
                    int CurrentPartEnd;
                    if (i == (this.NumParts - 1))
                        CurrentPartEnd = this.NumPoints;
                    else
                        CurrentPartEnd = PartIndices[i + 1];
                    List<SPoint> CurrentPartPointList = new List<SPoint>((CurrentPartEnd - CurrentPartStart));
                    // Copies the whole part: a 5-vertex part contributes 5 vertices.
                    for (int j = CurrentPartStart; j < CurrentPartEnd; j++)
                    {
                        CurrentPartPointList.Add(this.Points[j]);
                    }
                    // Each whole part goes west or east by the sign of its first copied X. Parts
                    // are not cut at the line. A part with no vertices leaves the list empty, and
                    // indexing [0] throws.
                    if (CurrentPartPointList[0].X < 0)
                        NegativePoints.Add(CurrentPartPointList);
                    else
                        PositivePoints.Add(CurrentPartPointList);
                }


                // Rebuilds flat lists with fresh start offsets: parts of 4 and 3 points give
                // indices {0, 4}.
                int WIdx = 0;
                int TotalWestPoints = NegativePoints.Select(x => x.Count).Sum();
                List<SPoint> WestPoints = new List<SPoint>(TotalWestPoints);
                List<int> WestIndices = new List<int>(NegativePoints.Count);
                NegativePoints.ForEach(x => x.ForEach(y => WestPoints.Add(y)));
                NegativePoints.ForEach(x => { WestIndices.Add(WIdx); WIdx += x.Count; });

                int EIdx = 0;
                int TotalEastPoints = PositivePoints.Select(x => x.Count).Sum();
                List<SPoint> EastPoints = new List<SPoint>(TotalEastPoints);
                List<int> EastIndices = new List<int>(PositivePoints.Count);
                PositivePoints.ForEach(x => x.ForEach(y => EastPoints.Add(y)));
                PositivePoints.ForEach(x => { EastIndices.Add(EIdx); EIdx += x.Count; });

                // West comes first, then east, and both keep the record number. Pieces are
                // Polyline even when called on a subclass. A side with no parts gets bounds of 0.
                return new Feature[] { new Polyline(this.RecordNumber, WestPoints, WestIndices), new Polyline(this.RecordNumber, EastPoints, EastIndices) };
            }
            else
                return new Feature[] { this };
        }

        /// <summary>
        /// A new array, but it holds the same SPoint objects.
        /// </summary>
        public override SPoint[] GetPoints()
        {
            return Points.ToArray();
        }
    }
}
