/*
 * Builds single-level wind grids from two radars' gridded radial velocities. FromBarnesResults
 * grids each radar's Barnes result for one level, solves every cell for U and V and caches their
 * product indices. IntegrateVerticalVelocityUpward then walks a bottom-up list of such layers,
 * adding W. Calculate3DWindProducts adds speed, direction, divergence and vorticity, and refreshes
 * each layer's extrema and geometry. All three keep Products, Data and Units in step through Add,
 * and the later two rely on UProd and VProd set by the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GURU2.CUDA.Tasks;
using GURU2.Rendering;
using GURU2.Utilities;

namespace GURU2.Data
{
    /// <summary>
    /// A grid level of winds synthesised from two radars' gridded radial velocities: U and V from
    /// the two beams' geometry, W from the anelastic continuity equation, and the derived products.
    /// </summary>
    public class DualDopplerGridLayer : ProjectedSquareGrid
    {
        /// <summary>
        /// Until FromBarnesResults sets them these stay -1, and Divergence and
        /// Calculate3DWindProducts index Data with them.
        /// </summary>
        public int UProd = -1, VProd = -1;

        /// <summary>
        /// Solves each cell's two radial velocities (m/s) for the horizontal wind, given the beam
        /// azimuth and elevation from each radar; cells where the beams cross at less than 20
        /// degrees, or where either velocity is missing, get -Infinity.
        /// </summary>
        public static DataGridLayer FromBarnesResults(DataSeries ds, Barnes BarnesA, Barnes BarnesB, int Layer, ref int CurrentOperation)
        {
            // Both radars are gridded at the same Layer, and CurrentOperation is passed by
            // reference through both calls so the progress count carries on across them.
            ProjectedSquareGrid A = (ProjectedSquareGrid)ProjectedSquareGrid.FromBarnesResults(ds, BarnesA, Layer, ref CurrentOperation);
            ProjectedSquareGrid B = (ProjectedSquareGrid)ProjectedSquareGrid.FromBarnesResults(ds, BarnesB, Layer, ref CurrentOperation);
            // Everything but EndTime comes from A, so the cell loop assumes B has the same
            // dimensions and cell layout.
            DualDopplerGridLayer dd = new DualDopplerGridLayer
            {
                Type = A.Type, GridType = GridType.ConformalDualDopplerGrid, Generated = true, FileInfo = A.FileInfo, RadarInfo = A.RadarInfo,
                AltitudeMSL = A.AltitudeMSL, StartTime = A.StartTime, EndTime = B.EndTime, X_CellSize = A.X_CellSize, Y_CellSize = A.Y_CellSize,
                Z_CellSize = A.Z_CellSize, X_Dimension = A.X_Dimension, Y_Dimension = A.Y_Dimension, Z_Dimension = 1,
                GeographicProjection = A.GeographicProjection, OriginCoordinates = A.OriginCoordinates, Data = new List<float[,]>(), Name = A.Name
            };
            // The velocity product is the first name in A other than AZIMUTH and ELEVATION. B is
            // looked up by that same name, and if B lacks it the -1 index makes the list indexer
            // throw.
            string vel = A.Products.First(p => p != "AZIMUTH" && p != "ELEVATION");
            float[,] vr1 = A.Data[A.Products.IndexOf(vel)], vr2 = B.Data[B.Products.IndexOf(vel)];
            float[,] az1 = A.Data[A.Products.IndexOf("AZIMUTH")], az2 = B.Data[B.Products.IndexOf("AZIMUTH")];
            float[,] el1 = A.Data[A.Products.IndexOf("ELEVATION")], el2 = B.Data[B.Products.IndexOf("ELEVATION")];
            float[,] u = new float[dd.X_Dimension, dd.Y_Dimension], v = new float[dd.X_Dimension, dd.Y_Dimension];
            for (int x = 0; x < dd.X_Dimension; x++)
                for (int y = 0; y < dd.Y_Dimension; y++)
                {
                    // The model is r = u sin(az) + v cos(az), with r the horizontal part of each
                    // radial velocity. For example, az1 = 90, az2 = 0 and r1 = 5 give d = 1, u = 5
                    // and v = r2. The test on |d| against sin 20 passes crossing angles from 20 to
                    // 160 degrees.
                    double a1 = AngleMath.Radians(az1[x, y]), a2 = AngleMath.Radians(az2[x, y]), d = Math.Sin(a1 - a2);
                    double r1 = vr1[x, y] / Math.Cos(AngleMath.Radians(el1[x, y])), r2 = vr2[x, y] / Math.Cos(AngleMath.Radians(el2[x, y]));
                    // Testing the sum r1 + r2 catches a NaN or infinite value in either radar.
                    bool ok = Math.Abs(d) >= Math.Sin(AngleMath.Radians(20)) && !double.IsNaN(r1 + r2) && !double.IsInfinity(r1 + r2);
                    u[x, y] = ok ? (float)((r1 * Math.Cos(a2) - r2 * Math.Cos(a1)) / d) : float.NegativeInfinity;
                    v[x, y] = ok ? (float)((r2 * Math.Sin(a1) - r1 * Math.Sin(a2)) / d) : float.NegativeInfinity;
                }
            dd.Add("U", u, "m/s");
            dd.Add("V", v, "m/s");
            dd.UProd = dd.Products.IndexOf("U");
            dd.VProd = dd.Products.IndexOf("V");
            return dd;
        }

        /// <summary>
        /// A new name is appended to Products, Data and Units together. An existing name only has
        /// its Data replaced and keeps its old unit, so repeated runs overwrite products rather
        /// than duplicate them.
        /// </summary>
        void Add(string Product, float[,] Values, string Unit)
        {
            int i = Products.IndexOf(Product);
            if (i < 0) { Products.Add(Product); Data.Add(Values); Units[Product] = Unit; }
            else Data[i] = Values;
        }

        static bool Valid(float f) { return !float.IsInfinity(f) && !float.IsNaN(f); }

        /// <summary>Horizontal divergence (1/s) by centred differences; edges and gaps are -Infinity.</summary>
        float[,] Divergence(bool Curl)
        {
            // With Curl false this is du/dx + dv/dy. With Curl true it is dv/dx - du/dy, the
            // vertical vorticity. For example, u rising 1 per cell with X_CellSize 500 gives
            // (2)/(1000) = 0.002.
            float[,] u = Data[UProd], v = Data[VProd], d = new float[X_Dimension, Y_Dimension];
            for (int x = 0; x < X_Dimension; x++)
                for (int y = 0; y < Y_Dimension; y++)
                {
                    d[x, y] = float.NegativeInfinity;
                    // Centred differences need both neighbours, so the one-cell border stays
                    // -Infinity.
                    if (x == 0 || y == 0 || x == X_Dimension - 1 || y == Y_Dimension - 1) continue;
                    float a = Curl ? v[x + 1, y] : u[x + 1, y], b = Curl ? v[x - 1, y] : u[x - 1, y], c = Curl ? u[x, y + 1] : v[x, y + 1], e = Curl ? u[x, y - 1] : v[x, y - 1];
                    if (Valid(a) && Valid(b) && Valid(c) && Valid(e))
                        d[x, y] = (float)((a - b) / (2 * X_CellSize) + (Curl ? -1 : 1) * (c - e) / (2 * Y_CellSize));
                }
            return d;
        }

        /// <summary>
        /// W (m/s) from the anelastic continuity equation, integrated upward from W = 0 below the
        /// lowest level: rho(z+dz) w(z+dz) = rho(z) w(z) - rho div(z) dz. Densities go with the layers.
        /// </summary>
        public static void IntegrateVerticalVelocityUpward(List<DualDopplerGridLayer> Layers, List<double> Densities)
        {
            float[,] below = null;
            for (int k = 0; k < Layers.Count; k++)
            {
                DualDopplerGridLayer l = Layers[k];
                float[,] div = l.Divergence(false), w = new float[l.X_Dimension, l.Y_Dimension];
                // The first layer integrates from the radar's own altitude, where W is taken as
                // zero. Layers must be in ascending altitude, or dz turns negative.
                double dz = k == 0 ? l.AltitudeMSL - l.RadarInfo.AltitudeMSL : l.AltitudeMSL - Layers[k - 1].AltitudeMSL;
                for (int x = 0; x < l.X_Dimension; x++)
                    for (int y = 0; y < l.Y_Dimension; y++)
                    {
                        // At k = 0, wb = 0 and rb = Densities[0], so w = -div * dz. For example,
                        // div = 1e-4 and dz = 500 give w = -0.05 m/s. Densities must run parallel
                        // to Layers.
                        double wb = below == null ? 0 : below[x, y], rb = k == 0 ? Densities[0] : Densities[k - 1];
                        // A gap below makes the cell above -Infinity too, so one invalid cell
                        // blanks the rest of its column upward.
                        w[x, y] = Valid(div[x, y]) && (below == null || Valid(below[x, y])) ? (float)((rb * wb - Densities[k] * div[x, y] * dz) / Densities[k]) : float.NegativeInfinity;
                    }
                l.Add("W", w, "m/s");
                below = w;
            }
        }

        /// <summary>
        /// Adds horizontal speed, direction the wind blows from, divergence and vertical vorticity,
        /// then rebuilds extrema and textures.
        /// </summary>
        public static void Calculate3DWindProducts(List<DualDopplerGridLayer> Layers)
        {
            foreach (DualDopplerGridLayer l in Layers)
            {
                float[,] u = l.Data[l.UProd], v = l.Data[l.VProd], s = new float[l.X_Dimension, l.Y_Dimension], dir = new float[l.X_Dimension, l.Y_Dimension];
                for (int x = 0; x < l.X_Dimension; x++)
                    for (int y = 0; y < l.Y_Dimension; y++)
                    {
                        bool ok = Valid(u[x, y]) && Valid(v[x, y]);
                        s[x, y] = ok ? (float)Math.Sqrt(u[x, y] * u[x, y] + v[x, y] * v[x, y]) : float.NegativeInfinity;
                        // atan2(-u, -v) gives the bearing the wind comes from. For example, u = 0
                        // and v = -5 (blowing southward) give 0, a northerly.
                        dir[x, y] = ok ? (float)AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(-u[x, y], -v[x, y]))) : float.NegativeInfinity;
                    }
                l.Add("SPEED", s, "m/s");
                l.Add("DIRECTION", dir, "deg");
                l.Add("DIVERGENCE", l.Divergence(false), "1/s");
                l.Add("VORTICITY", l.Divergence(true), "1/s");
                // These come after the four Add calls so the extrema and textures include the new
                // products.
                l.UpdateExtrema();
                l.GenerateGeometry(Renderer.device);
            }
        }
    }
}
