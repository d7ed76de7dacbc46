using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CalviNor.Utils;
using GeoAPI.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// One value per cell of a grid, indexed [i, j]; Mapping marks the cells that hold data. A MOHID
    /// grid data file is the grid file followed by FILL_VALUE and one value per line (i outer, j
    /// inner) between &lt;BeginGridData2D&gt; and &lt;EndGridData2D&gt;; cells holding the fill value
    /// are unmapped.
    /// </summary>
    public class GridData
    {
        private IList<GridDataPoint> gridDataPoints;

        public Grid Grid { get; set; }
        public double[,] Values { get; set; }
        public bool[,] Mapping { get; set; }
        public DateTime? Instant { get; set; }
        public double FillValue { get; set; }
        public string FileName { get; set; }

        public GridData(Grid grid)
        {
            Grid = grid;
            FillValue = -99;
            Values = new double[grid.IUB, grid.JUB];
            Mapping = new bool[grid.IUB, grid.JUB];
        }

        public GridData(string fileName)
        {
            FileName = fileName;
            using (EnterData ed = new EnterData(fileName, FileAccess.Read, true))
            {
                Grid = new Grid(ed);
                double fillValue = -99;
                ed.RewindBuffer();
                ed.GetData("FILL_VALUE", ref fillValue);
                FillValue = fillValue;
                Values = new double[Grid.IUB, Grid.JUB];
                Mapping = new bool[Grid.IUB, Grid.JUB];

                ed.RewindBuffer();
                if (!ed.ExtractBlock("<BeginGridData2D>", "<EndGridData2D>"))
                    throw new InvalidDataException(string.Format("The file {0} holds no grid data block", fileName));
                int line = ed.GetReadingLimits().StartLine;
                for (int i = 0; i < Grid.IUB; i++)
                    for (int j = 0; j < Grid.JUB; j++)
                    {
                        Values[i, j] = EnterData.ConvertToDouble(ed.GetFullLine(line++));
                        Mapping[i, j] = Values[i, j] != FillValue;
                    }
            }
        }

        public static bool IsGridDataFile(string fileName)
        {
            try
            {
                new GridData(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SaveAs(string fileName)
        {
            FileName = fileName;
            Save();
        }

        /// <summary>
        /// Writes the grid and the values to FileName; unmapped cells get the fill value.
        /// </summary>
        public void Save()
        {
            using (EnterData ed = new EnterData(FileName, FileAccess.Write, true))
            {
                Grid.Save(ed);
                ed.WriteLine("FILL_VALUE", FillValue);
                ed.WriteLine("<BeginGridData2D>");
                for (int i = 0; i < Grid.IUB; i++)
                    for (int j = 0; j < Grid.JUB; j++)
                        ed.WriteLine((Mapping[i, j] ? Values[i, j] : FillValue).ToString("R", CultureInfo.InvariantCulture));
                ed.WriteLine("<EndGridData2D>");
                ed.Save();
            }
        }

        /// <summary>
        /// The value of cell (index % 1000, index / 1000), the cell key i + j * 1000.
        /// </summary>
        public double GetValue(int index)
        {
            return Values[index % 1000, index / 1000];
        }

        public GridDataPoint GetGridDataPoint(int i, int j)
        {
            return new GridDataPoint(this, i, j, Values[i, j]);
        }

        public GridDataPoint GetGridDataPoint(GridPoint gridPoint)
        {
            return GetGridDataPoint(gridPoint.I, gridPoint.J);
        }

        /// <summary>
        /// Every cell, built on first read and kept until ResetDerivateProperties.
        /// </summary>
        [IgnoreDataMember]
        public IList<GridDataPoint> GridDataPoints
        {
            get
            {
                if (gridDataPoints == null)
                {
                    gridDataPoints = new List<GridDataPoint>();
                    for (int i = 0; i < Grid.IUB; i++)
                        for (int j = 0; j < Grid.JUB; j++)
                            gridDataPoints.Add(GetGridDataPoint(i, j));
                }
                return gridDataPoints;
            }
        }

        [IgnoreDataMember]
        public IList<GridDataPoint> MappedGridDataPoints
        {
            get { return GridDataPoints.Where(p => Mapping[p.I, p.J]).ToList(); }
        }

        /// <summary>
        /// Mapped cells whose value is not the fill value.
        /// </summary>
        [IgnoreDataMember]
        public IList<GridDataPoint> DefinedGridDataPoints
        {
            get { return GridDataPoints.Where(p => Mapping[p.I, p.J] && p.Value != FillValue).ToList(); }
        }

        [IgnoreDataMember]
        public IList<GridDataPoint> UndefinedGridDataPoints
        {
            get { return GridDataPoints.Where(p => !Mapping[p.I, p.J]).ToList(); }
        }

        public void ResetDerivateProperties()
        {
            gridDataPoints = null;
        }

        /// <summary>
        /// Inverse distance weighted value of the mapped cells around the cell holding the point
        /// (that cell and its eight neighbours); the fill value outside the grid or with no mapped
        /// cell near.
        /// </summary>
        public double GetInterpolatedValue(IPoint point)
        {
            int pi, pj;
            Grid.GetIJ(point, out pi, out pj);
            double sum = 0, weights = 0;
            for (int i = Math.Max(0, pi - 1); pi >= 0 && i <= Math.Min(Grid.IUB - 1, pi + 1); i++)
                for (int j = Math.Max(0, pj - 1); j <= Math.Min(Grid.JUB - 1, pj + 1); j++)
                {
                    if (!Mapping[i, j]) continue;
                    double distance = point.Coordinate.Distance(Grid.GetCenter(i, j));
                    if (distance == 0) return Values[i, j];
                    sum += Values[i, j] / distance;
                    weights += 1 / distance;
                }
            return weights > 0 ? sum / weights : FillValue;
        }
    }
}
