using System;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Values of a grid on KUB layers, indexed [i, j, k]; Mapping marks the cells that hold data.
    /// </summary>
    public class GridData3D
    {
        public Grid Grid { get; set; }
        public double[,,] Values { get; set; }
        public bool[,,] Mapping { get; set; }
        public DateTime? Instant { get; set; }
        public double FillValue { get; set; }

        public int KUB
        {
            get { return Values.GetLength(2); }
        }

        public GridData3D(Grid grid, int kub)
        {
            Grid = grid;
            grid.KUB = kub;
            Values = new double[grid.IUB, grid.JUB, kub];
            Mapping = new bool[grid.IUB, grid.JUB, kub];
        }
    }
}
