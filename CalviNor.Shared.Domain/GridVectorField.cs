/*
 * Holds a two-dimensional vector field on a grid, with separate float arrays for the X and Y
 * components and a boolean mask of valid cells. Magnitude and direction are derived per cell on
 * request. Minimum and maximum magnitude are computed lazily on first read and then cached. All
 * arrays are sized IUB by JUB from the grid, so Grid must be set before any cell is read.
 */
using CalviNor.Utils.HDF;
using HDF5DotNet;
using NetTopologySuite.Geometries;
using System;
using System.Linq;
using System.Threading.Tasks;
using NHibernate.Mapping.Attributes;
using CalviNor.Utils;
using DotSpatial.Projections;
using DotSpatial.Projections.Transforms;

namespace CalviNor.Shared.Domain
{
    public class GridVectorField
    {
        private Grid grid;
        private float[,] x;
        private float[,] y;
        private bool[,] mapping;
        private DateTime? instant;
        private int srid;

        public Grid Grid { get => grid; set => grid = value; }
        public float[,] X { get => x; set => x = value; }
        public float[,] Y { get => y; set => y = value; }
        public bool[,] Mapping { get => mapping; set => mapping = value; }
        public DateTime? Instant { get => instant; set => instant = value; }
        public int SRID { get => srid; set => srid = value; }

        /// <summary>
        /// NaN means not yet computed. Only the three-argument constructor resets it, so later
        /// changes to X, Y or Mapping are not reflected in a cached extreme.
        /// </summary>
        double minValue = double.NaN;
        public double Mininum
        {
            get
            {
                if (double.IsNaN(this.minValue)) this.CalculateMinMax();
                return this.minValue;
            }
        }


        double maxValue = double.NaN;
        public double Maximum
        {
            get
            {
                if (double.IsNaN(this.maxValue)) this.CalculateMinMax();
                return this.maxValue;
            }
        }

        /// <summary>
        /// Serialises updates to both cached extremes from the rows that run in parallel in
        /// CalculateMinMax.
        /// </summary>
        private readonly object minMaxLock = new object();

        /// <summary>
        /// Visits only mapped cells, taking the lock once per cell. If no cell is mapped, the
        /// extremes stay at double.MaxValue and double.MinValue; these are not NaN, so the scan is
        /// not repeated.
        /// </summary>
        private void CalculateMinMax()
        {
            minValue = double.MaxValue;
            maxValue = double.MinValue;

            Parallel.For(0, this.Grid.IUB, i =>
            {
                for (int j = 0; j < this.Grid.JUB; j++)
                {
                    if (this.Mapping[i, j])
                    {
                        double value = this.GetModulus(i, j);
                        lock (minMaxLock)
                        {
                            minValue = Math.Min(minValue, value);
                            maxValue = Math.Max(maxValue, value);
                        }
                    }
                }
            });
        }

        public GisDataItemTypes GisDataItemType { get => GisDataItemTypes.GridData; }

        public GridVectorField() { }

        public GridVectorField(Grid grid)
            : this()
        {
            this.Grid = grid;
            // New arrays start at zero and false, so every cell is unmapped until Mapping is
            // filled.
            this.X = new float[this.Grid.IUB, this.Grid.JUB];
            this.Y = new float[this.Grid.IUB, this.Grid.JUB];
            this.Mapping = new bool[this.Grid.IUB, this.Grid.JUB];
        }

        public GridVectorField(Grid grid, GridData x, GridData y)
            : this(grid)
        {
            this.minValue = double.NaN;
            this.maxValue = double.NaN;

            Parallel.For(0, this.Grid.IUB, i =>
            {
                for (int j = 0; j < this.Grid.JUB; j++)
                {
                    this.X[i, j] = Convert.ToSingle(x.Values[i, j]);
                    this.Y[i, j] = Convert.ToSingle(y.Values[i, j]);
                    // The mask comes from the X input alone; Y values are copied even where the X
                    // input marks a cell unmapped.
                    this.Mapping[i, j] = x.Mapping[i, j];
                }
            });
        }

        [Obsolete("Use method GetModulus instead")]
        public double[,] GetModulusArray()
        {
            double[,] modulus = new double[this.Grid.IUB, this.Grid.JUB];

            Parallel.For(0, this.Grid.IUB, i =>
            {
                for (int j = 0; j < this.Grid.JUB; j++)
                {
                    if (this.Mapping[i, j])
                    {
                        // The squares and their sum are computed in float and widened to double
                        // only by Math.Sqrt.
                        modulus[i, j] = Math.Sqrt(this.X[i, j] * this.X[i, j] + this.Y[i, j] * this.Y[i, j]);
                    }
                    else
                    {
                        modulus[i, j] = 0.0;
                    }
                }
            });

            return modulus;
        }

        [Obsolete("Use method GetModulus instead")]
        public double[,] GetRotationArray()
        {
            double[,] rotation = new double[this.Grid.IUB, this.Grid.JUB];


            Parallel.For(0, this.Grid.IUB, i =>
            {
                for (int j = 0; j < this.Grid.JUB; j++)
                {
                    if (this.Mapping[i, j])
                    {
                        // Unmapped cells are never assigned here and keep the array default of
                        // zero.
                        double value = this.GetModulus(i, j);

                        // The threshold avoids dividing by a near-zero magnitude, where Y over
                        // modulus would be unstable.
                        if (value > 1e-15)
                        {
                            double rad = Math.Asin(this.Y[i, j] / value);
                            double ang = rad * 180 / Math.PI;
                            if (this.X[i, j] < 0) ang = 180 - ang;
                            if (ang < 0) ang += 360;
                            ang *= (-1);

                            rotation[i, j] = ang;
                        }
                        else
                        {
                            rotation[i, j] = 0.0;
                        }
                    }
                }
            });

            return rotation;
        }

        /// <summary>
        /// Returns zero for unmapped cells, so callers cannot tell a masked cell from a zero
        /// vector.
        /// </summary>
        public double GetModulus(int i, int j)
        {
            if (this.Mapping[i, j])
                return Math.Sqrt(this.X[i, j] * this.X[i, j] + this.Y[i, j] * this.Y[i, j]);
            else
                return 0.0;
        }

        public double GetRotation(int i, int j)
        {
            if (this.Mapping[i, j])
            {
                double modulus = this.GetModulus(i, j);

                if (modulus > 1e-15)
                {
                    // Example: X=0, Y=1 gives asin(1)=90, which is negated to -90. X=-1, Y=0 gives
                    // 0, then 180, which becomes -180. X=0, Y=-1 gives -90, plus 360 is 270, which
                    // becomes -270. Results therefore lie in the range (-360, 0].
                    double rad = Math.Asin(this.Y[i, j] / modulus);
                    double ang = rad * 180 / Math.PI;
                    // Asin alone covers only -90 to 90, so a negative X mirrors the angle into the
                    // left half-plane.
                    if (this.X[i, j] < 0) ang = 180 - ang;
                    if (ang < 0) ang += 360;
                    ang *= (-1);

                    return ang;
                }
                else
                {
                    return 0.0;
                }
            }
            else
            {
                return 0.0;
            }
        }
    }
}
