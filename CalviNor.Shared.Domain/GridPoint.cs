using GeoAPI.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A cell (I, J) of a grid. Two grid points are equal when they name the same cell.
    /// </summary>
    public class GridPoint
    {
        public Grid Grid { get; set; }
        public int I { get; set; }
        public int J { get; set; }

        public GridPoint()
        {
        }

        public GridPoint(Grid grid, int i, int j)
        {
            Grid = grid;
            I = i;
            J = j;
        }

        public virtual IPoint CenterPoint
        {
            get { return Grid.CenterPoint(I, J); }
        }

        public IPolygon Polygon
        {
            get { return Grid.GetPolygon(I, J); }
        }

        public override bool Equals(object obj)
        {
            GridPoint other = obj as GridPoint;
            return other != null && other.I == I && other.J == J;
        }

        public override int GetHashCode()
        {
            return I * 397 ^ J;
        }

        /// <summary>The cell as the grid files number it, from 1 (the Exit point column of Remove Depressions shows it).</summary>
        public override string ToString()
        {
            return (I + 1) + ", " + (J + 1);
        }
    }

    /// <summary>
    /// A cell of a grid data with its value (and layer K).
    /// </summary>
    public class GridDataPoint : GridPoint
    {
        public double Value { get; set; }
        public int K { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The row (I) and column (J) of the cell, named after the grid axes.
        /// </summary>
        public int ETARowIndex
        {
            get { return I; }
        }

        public int ETAColumnIndex
        {
            get { return J; }
        }

        public GridDataPoint(GridData gridData, int i, int j, double value)
            : base(gridData.Grid, i, j)
        {
            Value = value;
        }

        /// <summary>
        /// The centre of the cell with the value as Z, so that a cell serves as an xyz point.
        /// </summary>
        public override IPoint CenterPoint
        {
            get { IPoint p = base.CenterPoint; return new NetTopologySuite.Geometries.Point(p.X, p.Y, Value); }
        }
    }
}
