/*
 * Builds a gridded data layer whose cells are drawn as a mesh of hexagons, placed on a transverse
 * Mercator plane and converted back to latitude and longitude for each vertex. FromDummy is the
 * only builder here: it fills a synthetic 50 by 50 grid, sets the projection and origin, then
 * builds the hexagon mesh and the per-product value textures. Data, Products and TextureData share
 * one product order, and Render uses that order to bind the value and filter textures for a chosen
 * product. The projection and OriginCoordinates must be set before the mesh is built, since every
 * vertex position is derived from them. Export methods write the grid values to files in the
 * Exports folder, and Dispose releases the textures and, unless the renderer holds it under this
 * sensor name, the mesh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Gavaghan.Geodesy;
using GURU2.CUDA;
using GURU2.CUDA.Tasks;
using GURU2.Data.DataSources;
using GURU2.GIS;
using GURU2.GIS.Projections;
using GURU2.Rendering;
using GURU2.Utilities;
using SlimDX.Direct3D11;
using SlimDX;
using DataStream = SlimDX.DataStream;
using GURU.Core.IO;
using Path = System.IO.Path;

namespace GURU2.Data
{
    /// <summary>
    /// Holds one float[,] per product in Data and one hexagon per cell in its mesh. Each vertex
    /// carries fixed-point longitude and latitude computed through GeographicProjection, so the
    /// mesh is placed geographically rather than on the plane.
    /// </summary>
    public class ProjectedHexagonalGrid : DataGridLayer
    {
        #region Member Variables

        /// <summary>
        /// Maps between planar coordinates and geographic degrees. BuildHexGeometry calls
        /// GetGeographicCoordinates for every vertex, TestExportGridFloat writes its PRJ text, and
        /// WriteGridFile reads it as a TransverseMercator.
        /// </summary>
        public Projection GeographicProjection;
        /// <summary>
        /// One texture per product, kept in the same order as Products, so the product code from
        /// GetProductCode indexes straight into it in Render.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();
        /// <summary>
        /// Set to true by FromDummy once the synthetic grid is filled.
        /// </summary>
        public bool Generated = false;
        /// <summary>
        /// Projected x and y of the grid origin. BuildHexGeometry offsets every cell centre from
        /// it, and the exports write it as the lower-left corner.
        /// </summary>
        public double[] OriginCoordinates;
        /// <summary>
        /// Hexagon mesh together with its column adjacency textures. It stays null until
        /// GenerateHexGeometry runs, and GetGeometryMemoryUsageBytes reports 0 while it is null.
        /// </summary>
        public MeshDatasetGeometry vbo;
        /// <summary>
        /// Disposed alongside TextureData when it is not null.
        /// </summary>
        private List<TextureObject2D> RGBTextures;

        #endregion
        public ProjectedHexagonalGrid() { }

        #region Inherited Methods
        public override string GetDescription()
        {
            // With AltitudeMSL 1600 and radar name HEX this gives "<start time> HEX 1.6km MSL
            // GRID". The '/' in the custom date format is replaced by the current culture's date
            // separator.
            return (
                GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " +
                RadarInfo.Name + " " +
                (AltitudeMSL / 1000.0).ToString("0.0") + "km MSL GRID");
        }
        public override DateTime GetStartTime()
        {
            return StartTime;
        }
        public override DateTime GetEndTime()
        {
            return EndTime;
        }
        public override int GetProductCode(string Product)
        {
            return base.GetProductCode(Product);
        }
        /// <summary>
        /// The beam starts at the radar's latitude and longitude, at a height equal to the site
        /// altitude plus the antenna height above ground. BeamGeometry works out where a beam with
        /// the given azimuth, elevation and range ends.
        /// </summary>
        public GlobalCoordinates PositionOfTarget(double Azimuth, double Elevation, double Range)
        {
            return BeamGeometry.GetFinalPosition(
                new GlobalCoordinates(
                (Angle)RadarInfo.Latitude,
                (Angle)RadarInfo.Longitude),
                RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL,
                Azimuth,
                Elevation,
                Range);
        }
        /// <summary>
        /// Uses the same beam origin as PositionOfTarget but returns the whole beam geometry
        /// instead of only the end point.
        /// </summary>
        public BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range)
        {
            return BeamGeometry.ToTarget(
                new GlobalCoordinates(
                (Angle)RadarInfo.Latitude,
                (Angle)RadarInfo.Longitude),
                RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL,
                Azimuth,
                Elevation,
                Range);
        }
        /// <summary>
        /// Works in the other direction, from the radar site to a given latitude and longitude. The
        /// final argument passed to FromSweepTarget is 0.
        /// </summary>
        public BeamGeometry GeometryFromTarget(double Latitude, double Longitude)
        {
            return BeamGeometry.FromSweepTarget(
                new GlobalCoordinates(
                (Angle)RadarInfo.Latitude,
                (Angle)RadarInfo.Longitude),
                new GlobalCoordinates((Angle)Latitude, (Angle)Longitude),
                RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL,
                0);
        }
        public int[] CellFromCoordinates(double Latitude, double Longitude)
        {
            return new int[2];
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Builds a fully generated synthetic grid at latitude 40, longitude -105. CurrentOperation
        /// is set to 1 on entry and decremented just before returning, so a caller polling it sees
        /// one operation in progress while the grid is being built.
        /// </summary>
        public static DataGridLayer FromDummy(DataSeries ds, ref int CurrentOperation)
        {
            CurrentOperation = 1;
            ProjectedHexagonalGrid ret = new ProjectedHexagonalGrid();
            ret.Type = DatasetLayerType.GeoGrid;
            ret.GridType = GridType.ConformalGrid;
            ret.Generated = true;
            ret.FileInfo = null;
            ret.RadarInfo = new Radar(Double.NegativeInfinity);
            ret.RadarInfo.AltitudeMSL = 1600.0;
            ret.RadarInfo.AntennaHeightAGL = 0;
            ret.RadarInfo.AntennaHeading = Double.NegativeInfinity;
            ret.RadarInfo.AntennaSpeed = Double.NegativeInfinity;
            ret.RadarInfo.BeamWidth = Double.NegativeInfinity;
            ret.RadarInfo.Frequency = Double.NegativeInfinity;
            ret.RadarInfo.Latitude = 40;
            ret.RadarInfo.Longitude = -105;
            ret.RadarInfo.Name = "HEX";
            ret.AltitudeMSL = ret.RadarInfo.AltitudeMSL;
            // Brings the site position back into range: latitude 95 becomes 95 - 5 = 90, latitude
            // -95 becomes -95 - (-5) = -90, longitude 190 becomes -170, and an altitude below
            // -1000 is reset to 0. With the fixed values above, none of these change anything.
            if (ret.RadarInfo.Latitude > 90) ret.RadarInfo.Latitude -= (ret.RadarInfo.Latitude - 90);
            if (ret.RadarInfo.Latitude < -90) ret.RadarInfo.Latitude -= (ret.RadarInfo.Latitude - -90);
            if (ret.RadarInfo.Longitude > 180) ret.RadarInfo.Longitude -= 360;
            if (ret.RadarInfo.Longitude < -180) ret.RadarInfo.Longitude += 360;
            if (ret.RadarInfo.AltitudeMSL < -1000) ret.RadarInfo.AltitudeMSL = 0;
            ret.StartTime = new DateTime(2025, 9, 13);
            ret.EndTime = ret.StartTime;
            // Cells are square, 100 projected units wide, with a single vertical level.
            // BuildHexGeometry takes half of X_CellSize as the hexagon corner radius.
            ret.X_CellSize = 100;
            ret.Y_CellSize = ret.X_CellSize;
            ret.Z_CellSize = 1;
            ret.X_Dimension = 50;
            ret.Y_Dimension = 50;
            ret.Z_Dimension = 1;
            ret.Data = new List<float[,]>();
            Random Rng = new Random();
            ret.Products = new List<string>(new string[]
            {
                "PRODUCT",
            });


            ret.Units = new Dictionary<string, string>();
            for (int prod = 0; prod < ret.Products.Count; prod++)
            {
                ret.Units.Add(ret.Products[prod], "NONE");
                // Each product array is indexed [Y_Dimension, X_Dimension]. Both are 50 here, so
                // either index order stays in bounds.
                ret.Data.Add(new float[ret.Y_Dimension, ret.X_Dimension]);
                for (int j = 0; j < ret.X_Dimension; j++)
                    for (int i = 0; i < ret.X_Dimension; i++)
                    {
                        // Each value is the product of the two indices plus noise spread evenly
                        // over [-250, 250). For example j = 3, i = 4 gives 12 plus noise, so
                        // values grow toward the far corner, up to 49 * 49 = 2401 before noise.
                        ret.Data[0][j, i] = j * i + (float)((Rng.NextDouble() - 0.5) * 500);
                    }
            }
            Dictionary<string, float> mins = new Dictionary<string, float>();
            Dictionary<string, float> maxs = new Dictionary<string, float>();
            foreach (string s in ret.Products)
            {
                mins.Add(s, float.PositiveInfinity);
                maxs.Add(s, float.NegativeInfinity);
            }

            // Runs once Data is filled, so the extrema cover the synthetic values.
            ret.UpdateExtrema();

            // The projection is centred on longitude -105, and both ellipsoid axes are enlarged by
            // the site altitude (1600). Planar distances are therefore measured on a surface
            // raised to that height.
            ret.GeographicProjection = new TransverseMercator(-105, Ellipsoid.WGS84.SemiMajorAxis + ret.RadarInfo.AltitudeMSL, Ellipsoid.WGS84.SemiMinorAxis + ret.RadarInfo.AltitudeMSL);
            // The projected position of the site becomes the grid origin. BuildHexGeometry uses
            // element [0] as x and element [1] as y.
            var projected = ret.GeographicProjection.GetProjectedCoordinates(40, -105);
            ret.OriginCoordinates = new double[2]
            {
                
                projected[0],
                projected[1],
            };
            int AzTicks = (int)(ret.X_CellSize * ret.X_Dimension) / 1000;

            
            // This order is required: the mesh needs the projection and origin set above, the
            // textures need Data, and the labels come last.
            ret.GenerateHexGeometry();
            ret.GenerateTextures();
            ret.GenerateDescriptionLabel();
            ret.UpdateProductLabels();
            // Produces a name of the form <yyyyMMdd_HHmmss>_0.0_HEX from the start time and the
            // radar name.
            ret.Name = ret.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_0.0_" + ret.RadarInfo.Name;
            CurrentOperation--;
            return ret;
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Builds the mesh, then two one-byte-per-column textures. Each holds 1 in every column
        /// except the last (next) or the first (prev). For X_Dimension 4 the next array is
        /// [1,1,1,0] and the prev array is [0,1,1,1].
        /// </summary>
        protected void GenerateHexGeometry()
        {
            vbo = BuildHexGeometry();
            // A new byte array is zero-filled, so adding 1 to each element gives an array of all
            // ones.
            byte[] nextAdjArr = new byte[X_Dimension].Select(x => (byte)(x + 1)).ToArray();
            nextAdjArr[nextAdjArr.Length - 1] = 0;
            byte[] prevAdjArr = new byte[X_Dimension].Select(x => (byte)(x + 1)).ToArray();
            prevAdjArr[0] = 0;
            vbo.NextBeamAdjacency = TextureObject1D.FromArray(nextAdjArr);
            vbo.PrevBeamAdjacency = TextureObject1D.FromArray(prevAdjArr);
        }
        /// <summary>
        /// Flattens each product into a float array at index x * Y_Dimension + y, with the first
        /// array index read as x, and appends one texture per product. Because it appends, calling
        /// it a second time would double TextureData; RegenerateProductTextures clears the list
        /// first for that reason.
        /// </summary>
        protected void GenerateTextures()
        {
            int Size = X_Dimension * Y_Dimension;
            for (int i = 0; i < Products.Count; i++)
            {
                float[] FloatData = new float[Size];
                int CurrentProduct = i;
                float[,] SpecificData = Data[i];
                for (int x = 0; x < X_Dimension; x++)
                {
                    for (int y = 0; y < Y_Dimension; y++)
                    {
                        float val = SpecificData[x, y];
                        // Negative infinity becomes -2E38 and NaN becomes -3E38. These are the
                        // same values Render passes to the shader as DAT_NoData and DAT_RF, so the
                        // shader can recognise those cells.
                        if (float.IsNegativeInfinity(val)) val = -2E38f;
                        if (float.IsNaN(val)) val = -3E38f;
                        FloatData[x * Y_Dimension + y] = val;
                    }
                }
                TextureData.Add(TextureObject2D.FromSweepData(FloatData, X_Dimension, Y_Dimension));
            }
        }
        /// <summary>
        /// Writes every cell centre first, then walks the cells in row-major order building a fan
        /// of six triangles per hexagon. Corners already created by the cell on the left or by the
        /// row above are reused, so shared corners are written only once.
        /// </summary>
        protected MeshDatasetGeometry BuildHexGeometry()
        {
            // Degrees are stored as 32-bit fixed point, with 360 degrees of longitude and 180 of
            // latitude each spanning 2^32 steps. For example, longitude -105 times about
            // 11930464.7 truncates to -1252698794.
            const double LongitudeScale = 4294967296.0 / 360.0;
            const double LatitudeScale = 4294967296.0 / 180.0;
            // Each cell has seven slots. Slot 0 is the centre, and slots 1 to 6 are the corners at
            // 90, 30, -30, -90, -150 and -210 degrees: top, upper right, lower right, bottom,
            // lower left and upper left. The value -1 means the slot has no vertex yet.
            int[,][] VertAddresses = new int[Y_Dimension, X_Dimension][];
            double[,][] VertCoordinates = new double[Y_Dimension, X_Dimension][];
            // Counts how many vertices each cell has created itself, as opposed to borrowed from a
            // neighbour.
            int[,] Coverage = new int[Y_Dimension, X_Dimension];
            // For a 50 by 50 grid this gives 7500 + 100 + 100 = 7700 vertices, and 45000 indices
            // (18 per cell). The index element count becomes 15000.
            int ExpectedVertCount = X_Dimension * Y_Dimension * 3 + X_Dimension * 2 + Y_Dimension * 2;
            int ExpectedIndexCount = X_Dimension * Y_Dimension * 6 * 3;
            int VertexBufferElementSize = 4 * 4;
            int VertexBufferElementCount = ExpectedVertCount;
            int IndexBufferElementSize = sizeof(int);
            int IndexBufferElementCount = ExpectedIndexCount / 3;
            // With X_CellSize 100: Radius = 50, HDist = 75 (the spacing between rows), and VDist ≈
            // 43.30, which is half the spacing between centres in a row (about 86.60). Corners
            // point up at 90 degrees.
            double Radius = X_CellSize / 2;
            double HDist = Radius * 1.5;
            double VDist = (Math.Sqrt(3) * Radius) / 2;
            Program.Print(Color.DeepSkyBlue, "HEX", "Verts Expected: " + ExpectedVertCount);
            // Vertex elements are 16 bytes: longitude and latitude as Int32, then u and v as
            // floats. The vertex stream is sized at twice the expected count. The index stream
            // holds exactly 18 ints per cell.
            DataStream ds = new DataStream(VertexBufferElementCount * VertexBufferElementSize * 2, false, true);
            DataStream DataStreamMesh = new DataStream(IndexBufferElementCount * IndexBufferElementSize * 3, false, true);
            int CurrentVertCount = 0;
            // Because every centre is written in this first pass, the centre of cell (y, x) is
            // vertex y * X_Dimension + x, and all corner vertices are numbered from X_Dimension *
            // Y_Dimension upward.
            for (int y = 0; y < Y_Dimension; y++)
                for (int x = 0; x < X_Dimension; x++)
                {
                    VertAddresses[y, x] = new int[] { -1, -1, -1, -1, -1, -1, -1 };
                    // Odd rows are shifted right by VDist, and row 0 is at the top, with y
                    // decreasing as the row index grows. For example, cell (x=0, y=1) sits at
                    // origin + (86.60, 3712.5) with the values above.
                    double[] PseudodRect = new double[2]
                    {
                        OriginCoordinates[0] + (x) * (2 * VDist) + ((y % 2)) * VDist + VDist,
                        OriginCoordinates[1] + HDist * Y_Dimension - y * (HDist) + HDist/2,
                    };
                    VertCoordinates[y, x] = PseudodRect;
                    double[] Coords = GeographicProjection.GetGeographicCoordinates(PseudodRect[0], PseudodRect[1]);
                    // GetGeographicCoordinates returns latitude in [0] and longitude in [1]. The
                    // vertex stores longitude first.
                    ds.Write((Int32)(Coords[1] * LongitudeScale));
                    ds.Write((Int32)(Coords[0] * LatitudeScale));
                    // Only centres get real texture coordinates, pointing at the middle of their
                    // texel, with v flipped. For x = 0 of 50, u = 0.01. Corners get (-1, -1).
                    ds.Write((float)((x + 0.5) / X_Dimension));
                    ds.Write((float)(1 - (y + 0.5) / Y_Dimension));
                    VertAddresses[y, x][0] = CurrentVertCount++;
                    Coverage[y, x]++;
                }
            // The second pass must run in row-major order. The reuse checks only read cells to the
            // left or in the row above, and those have already filled their slots.
            for (int y = 0; y < Y_Dimension; y++)
                for (int x = 0; x < X_Dimension; x++)
                {
                    double[] CurrentVert = VertCoordinates[y, x];
                    int OffsetIndex = y % 2;

                    int[] I0i = new int[]
                    {
                        VertAddresses[y, x][0],
                        VertAddresses[y, x][1],
                        VertAddresses[y, x][2],
                    };
                    #region Row Hack
                    // The cell to the upper right of this one is (y-1, x) on an even row and (y-1,
                    // x+1) on an odd row, which is why x + OffsetIndex is used. That cell's
                    // lower-left corner (slot 5) is this cell's top, and its bottom (slot 4) is
                    // this cell's upper right.
                    if (y > 0)
                    {
                        // On an odd row the last column has no upper-right neighbour, because x +
                        // 1 would run past the grid.
                        if (x < X_Dimension - 1 || OffsetIndex == 0)
                        {
                            if (I0i[1] == -1 && VertAddresses[y - 1, x + OffsetIndex][5] > -1)
                            {
                                I0i[1] = VertAddresses[y - 1, x + OffsetIndex][5];
                                VertAddresses[y, x][1] = VertAddresses[y - 1, x + OffsetIndex][5];
                            }
                            if (I0i[2] == -1 && VertAddresses[y - 1, x + OffsetIndex][4] > -1)
                            {
                                I0i[2] = VertAddresses[y - 1, x + OffsetIndex][4];
                                VertAddresses[y, x][2] = VertAddresses[y - 1, x + OffsetIndex][4];
                            }
                        }
                        else
                        {
                            // On an odd row the cell above at the same x is the upper-left
                            // neighbour. Its lower-right corner (slot 3) lands exactly on this
                            // cell's top.
                            if (OffsetIndex == 1)
                            {
                                if (I0i[1] == -1 && VertAddresses[y - 1, x][3] > -1)
                                {
                                    I0i[1] = (VertAddresses[y - 1, x][3]);
                                    VertAddresses[y, x][1] = (VertAddresses[y - 1, x][3]);
                                }

                            }
                        }
                    }
                    #endregion
                    // The top corner is created only when no neighbour supplied it. This happens
                    // for row 0 and for the last column of odd rows' upper-right side.
                    if (I0i[1] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(90)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(90)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][1] = CurrentVertCount++;
                        I0i[1] = VertAddresses[y, x][1];
                        Coverage[y, x]++;
                    }
                    // Upper-right corner at 30 degrees, created when the upper-right neighbour did
                    // not supply it.
                    if (I0i[2] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(30)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(30)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][2] = CurrentVertCount++;
                        I0i[2] = VertAddresses[y, x][2];
                        Coverage[y, x]++;
                    }
                    // First triangle of the fan: centre, top, upper right. Every triangle below
                    // keeps the centre first and walks clockwise one corner at a time.
                    DataStreamMesh.Write<Int32>(I0i[0]);
                    DataStreamMesh.Write<Int32>(I0i[1]);
                    DataStreamMesh.Write<Int32>(I0i[2]);

                    #region Tri +1

                    // Nothing outside this block writes slot 3, because the neighbours that share
                    // the lower-right corner are processed later. So the lower-right corner is
                    // always a new vertex.
                    int[] I1 = new int[]
                    {
                VertAddresses[y, x][0],
                VertAddresses[y, x][2],
                VertAddresses[y, x][3],
                    };
                    if (I1[2] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(-30)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(-30)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][3] = CurrentVertCount++;
                        I1[2] = VertAddresses[y, x][3];
                        Coverage[y, x]++;
                    }
                    DataStreamMesh.Write<Int32>(I1[0]);
                    DataStreamMesh.Write<Int32>(I1[1]);
                    DataStreamMesh.Write<Int32>(I1[2]);
                    #endregion
                    #region Tri +2
                    // The bottom corner (slot 4) is likewise always created here, for the same
                    // reason.
                    int[] I2 = new int[]
                    {
                VertAddresses[y, x][0],
                VertAddresses[y, x][3],
                VertAddresses[y, x][4],
                    };
                    if (I2[2] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(-90)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(-90)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][4] = CurrentVertCount++;
                        I2[2] = VertAddresses[y, x][4];
                        Coverage[y, x]++;
                    }
                    DataStreamMesh.Write<Int32>(I2[0]);
                    DataStreamMesh.Write<Int32>(I2[1]);
                    DataStreamMesh.Write<Int32>(I2[2]);
                    #endregion
                    #region Tri +3
                    int[] I3 = new int[]
                    {
                VertAddresses[y, x][0],
                VertAddresses[y, x][4],
                VertAddresses[y, x][5],
                    };
                    #region Tri3 Hack
                    // The left neighbour's lower-right corner (slot 3) sits VDist to the left and
                    // R/2 down from this centre, which is exactly this cell's lower left.
                    if (x > 0)
                    {
                        if (I3[2] == -1 && VertAddresses[y, x - 1][3] > -1)
                        {
                            I3[2] = VertAddresses[y, x - 1][3];
                            VertAddresses[y, x][5] = VertAddresses[y, x - 1][3];
                        }
                    }
                    #endregion
                    if (I3[2] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(-150)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(-150)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][5] = CurrentVertCount++;
                        I3[2] = VertAddresses[y, x][5];
                        Coverage[y, x]++;
                    }
                    DataStreamMesh.Write<Int32>(I3[0]);
                    DataStreamMesh.Write<Int32>(I3[1]);
                    DataStreamMesh.Write<Int32>(I3[2]);
                    #endregion
                    #region Tri +4
                    int[] I4 = new int[]
                    {
                VertAddresses[y, x][0],
                VertAddresses[y, x][5],
                VertAddresses[y, x][6],
                    };
                    #region Tri4 Hack
                    // The left neighbour's upper-right corner is this cell's upper left. In column
                    // 0 of an odd row, the cell above at x = 0 is the upper-left neighbour, and
                    // its bottom fills the slot. In column 0 of an even row no neighbour exists,
                    // so a new vertex is created.
                    if (x > 0)
                    {
                        if (I4[2] == -1 && VertAddresses[y, x - 1][2] > -1)
                        {
                            I4[2] = VertAddresses[y, x - 1][2];
                            VertAddresses[y, x][6] = VertAddresses[y, x - 1][2];
                        }
                    }
                    else if (y > 0)
                    {
                        if (OffsetIndex == 1)
                        {
                            if (I4[2] == -1 && VertAddresses[y - 1, x][4] > -1)
                            {
                                I4[2] = VertAddresses[y - 1, x][4];
                                VertAddresses[y, x][6] = VertAddresses[y - 1, x][4];
                            }
                        }
                    }
                    #endregion
                    if (I4[2] == -1)
                    {
                        double NewX = VertCoordinates[y, x][0] + Math.Cos(AngleMath.Radians(-210)) * Radius;
                        double NewY = VertCoordinates[y, x][1] + Math.Sin(AngleMath.Radians(-210)) * Radius;
                        double[] Coords = GeographicProjection.GetGeographicCoordinates(NewX, NewY);
                        ds.Write((Int32)(Coords[1] * LongitudeScale));
                        ds.Write((Int32)(Coords[0] * LatitudeScale));
                        ds.Write((float)(-1));
                        ds.Write((float)(-1));
                        VertAddresses[y, x][6] = CurrentVertCount++;
                        I4[2] = VertAddresses[y, x][6];
                        Coverage[y, x]++;
                    }
                    DataStreamMesh.Write<Int32>(I4[0]);
                    DataStreamMesh.Write<Int32>(I4[1]);
                    DataStreamMesh.Write<Int32>(I4[2]);
                    #endregion
                    #region Tri +5
                    // The closing triangle uses slots 6 and 1, which the earlier steps have
                    // already filled, so no vertex is created here.
                    int[] I5 = new int[]
                    {
                VertAddresses[y, x][0],
                VertAddresses[y, x][6],
                VertAddresses[y, x][1],
                    };
                    #region Tri5 Hack
                    if (OffsetIndex == 0)
                    {
                        if (x > 0)
                        {
                            if (I5[1] == -1 && VertAddresses[y, x - 1][2] > -1)
                            {
                                I5[1] = VertAddresses[y, x - 1][2];
                                VertAddresses[y, x][6] = VertAddresses[y, x - 1][2];
                            }
                        }
                        if (y > 0)
                        {
                            if (I5[2] == -1 && VertAddresses[y - 1, x][4] > -1)
                            {
                                I5[2] = VertAddresses[y - 1, x][4];
                                VertAddresses[y, x][1] = VertAddresses[y - 1, x][4];
                            }
                        }
                    }
                    else
                    {
                        if (y > 0)
                        {
                            if (I5[1] == -1 && VertAddresses[y - 1, x][4] > -1)
                            {
                                I5[1] = VertAddresses[y - 1, x][4];
                                VertAddresses[y, x][6] = VertAddresses[y - 1, x][4];
                            }
                            if (I5[2] == -1 && VertAddresses[y - 1, x][3] > -1)
                            {
                                I5[2] = VertAddresses[y - 1, x][3];
                                VertAddresses[y, x][1] = VertAddresses[y - 1, x][3];
                            }
                        }
                    }
                    #endregion
                    DataStreamMesh.Write<Int32>(I5[0]);
                    DataStreamMesh.Write<Int32>(I5[1]);
                    DataStreamMesh.Write<Int32>(I5[2]);
                    #endregion
                }
            // Counts slots still at -1 after both passes and logs that count together with the
            // actual vertex count, so both can be compared with the expected count printed
            // earlier.
            int Unaddressed = 0;
            for (int y = 0; y < Y_Dimension; y++)
                for (int x = 0; x < X_Dimension; x++)
                {
                    for (int i = 0; i < VertAddresses[y, x].Length; i++)
                        Unaddressed = VertAddresses[y, x][i] == -1 ? ++Unaddressed : Unaddressed;
                }
            Program.Print(Color.DeepSkyBlue, "HEX", "Verts Actual: " + CurrentVertCount);
            Program.Print(Color.DeepSkyBlue, "HEX", "Unaddressed: " + Unaddressed);

            // Both streams are rewound so that MeshDatasetGeometry reads them from the start.
            ds.Position = 0;
            DataStreamMesh.Position = 0;
            // The expected vertex count, not CurrentVertCount, is passed as the vertex element
            // count.
            return new MeshDatasetGeometry(
                VertexBufferElementSize,
                VertexBufferElementCount,
                IndexBufferElementCount,
                ds,
                DataStreamMesh);
        }
        /// <summary>
        /// Disposes and clears the current textures, then rebuilds one per product using the same
        /// layout and sentinels as GenerateTextures. Product codes therefore still index
        /// TextureData correctly afterwards.
        /// </summary>
        public void RegenerateProductTextures()
        {
            #region Clear Current
            foreach (TextureObject2D i in TextureData) i.Dispose();
            TextureData.Clear();
            #endregion

            ProjectedHexagonalGrid SelectedGrid = this;

            int Size = SelectedGrid.X_Dimension * SelectedGrid.Y_Dimension;
            for (int i = 0; i < Products.Count; i++)
            {
                float[] FloatData = new float[Size];
                int CurrentProduct = i;
                float[,] SpecificData = SelectedGrid.Data[i];
                for (int x = 0; x < SelectedGrid.X_Dimension; x++)
                {
                    for (int y = 0; y < SelectedGrid.Y_Dimension; y++)
                    {
                        float val = SpecificData[x, y];
                        if (float.IsNegativeInfinity(val)) val = -2E38f;
                        if (float.IsNaN(val)) val = -3E38f;
                        FloatData[x * SelectedGrid.Y_Dimension + y] = val;
                    }
                }
                TextureData.Add(TextureObject2D.FromSweepData(FloatData, SelectedGrid.X_Dimension, SelectedGrid.Y_Dimension));
            }
        }
        /// <summary>
        /// Writes product 0 as a raw float grid (DummyGrid.flt) with a text header (.hdr) and a
        /// projection file (.prj) in the Exports folder. Existing files with those names are
        /// replaced.
        /// </summary>
        public void TestExportGridFloat()
        {
            // The header carries only one cellsize value, so cells must be square.
            if (X_CellSize != Y_CellSize) throw new Exception("Non-square cells not permitted!");
            string PRJString = GeographicProjection.GetPRJ();
            #region Open Out Files
            string OutputFilenameFltOut = ApplicationData.Folders["Exports"] +
                                     "DummyGrid.flt";
            string OutputFilenameHdrOut = OutputFilenameFltOut.Replace(".flt", ".hdr");
            string OutputFilenameHdrPrj = OutputFilenameFltOut.Replace(".flt", ".prj");
            BinaryWriter bw = new BinaryWriter(new FileStream(OutputFilenameFltOut, FileMode.Create));
            #endregion

            #region Output
            // The row with the largest y index is written first. Each row is read with x as the
            // first array index.
            for (int y = Y_Dimension - 1; y >= 0; y--)
                for (int x = 0; x < X_Dimension; x++)
                {
                    float val = Data[0][x, y];
                    // Only negative infinity is mapped to the -9999 no-data value. Any other
                    // value, NaN included, is written as it is.
                    if (float.IsNegativeInfinity(val))
                        bw.Write(-9999f);
                    else
                        bw.Write(val);
                }
            #endregion

            #region Close In Files
            bw.Close();
            #endregion

            #region Write HDR
            StreamWriter swHDR = new StreamWriter(OutputFilenameHdrOut);
            swHDR.WriteLine("ncols         " + X_Dimension);
            swHDR.WriteLine("nrows         " + Y_Dimension);
            // The invariant culture keeps '.' as the decimal separator whatever the machine's
            // locale.
            swHDR.WriteLine("xllcorner     " + OriginCoordinates[0].ToString(System.Globalization.CultureInfo.InvariantCulture));
            swHDR.WriteLine("yllcorner     " + OriginCoordinates[1].ToString(System.Globalization.CultureInfo.InvariantCulture));
            swHDR.WriteLine("cellsize      " + X_CellSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            swHDR.WriteLine("NODATA_value  " + -9999);
            // BinaryWriter writes floats little-endian, which matches LSBFIRST.
            swHDR.WriteLine("byteorder     LSBFIRST");
            swHDR.WriteLine("NODATA        " + -9999);
            swHDR.Close();
            #endregion

            #region Write PRJ
            StreamWriter swPRJ = new StreamWriter(OutputFilenameHdrPrj);
            swPRJ.WriteLine(PRJString);
            swPRJ.Close();
            #endregion
        }
        /// <summary>
        /// Writes a multi-level .ggf file. The geometry comes from the first layer, followed by
        /// each layer's products, units and values. It returns without writing if the list is
        /// empty, if the first layer is not generated, or if the altitudes are not evenly spaced.
        /// </summary>
        public static void WriteGridFile(List<ProjectedSquareGrid> Layers)
        {
            #region Checks
            if (Layers.Count == 0) return;
            if (Layers[0].Generated == false) return;
            // Every consecutive altitude gap must exactly equal the first gap. For 500, 1000,
            // 1500, 2000 all gaps are 500 and the file is written; for 500, 1000, 1600 it returns.
            // With one or two layers the loop does not run.
            for (int i = 1; i < Layers.Count - 1; i++)
            {
                if (Layers[i + 1].AltitudeMSL - Layers[i].AltitudeMSL != Layers[1].AltitudeMSL - Layers[0].AltitudeMSL) return;
            }
            #endregion

            // Spaces in the sensor name become underscores, giving a file name of the form
            // <sensor>_<yyyyMMdd_HHmmss>.ggf.
            string SeriesPrefix = Layers[0].FileInfo.SensorName;
            SeriesPrefix = SeriesPrefix.Replace(' ', '_');
            string TimePrefix = Layers[0].GetStartTime().ToString("yyyyMMdd'_'HHmmss");
            string GridFilename = ApplicationData.Folders["Exports"];
            GridFilename += SeriesPrefix + "_" + TimePrefix + ".ggf";
            DualBinaryWriter dbw = new DualBinaryWriter(new FileStream(GridFilename, FileMode.Create));
            dbw.Write("GURUGridFile".ToCharArray());
            dbw.Write((short)1);
            // Grid types other than these two write no type code, which shifts every field that
            // follows.
            switch (Layers[0].GridType)
            {
                case GridType.ConformalGrid:
                    dbw.Write((short)1);
                    break;
                case GridType.ConformalDualDopplerGrid:
                    dbw.Write((short)2);
                    break;

            }
            // Strings are length-prefixed and padded with spaces to a multiple of 4 characters.
            // For example, a 5-character name gets length 8 and three trailing spaces.
            int stringlen = (int)(Math.Ceiling(SeriesPrefix.Length / 4.0) * 4);
            dbw.Write(stringlen);
            dbw.Write(SeriesPrefix.PadRight(stringlen, ' ').ToCharArray());
            // The first layer's projection must be a TransverseMercator; otherwise the cast gives
            // null and reading LongitudeOrigin throws.
            dbw.Write((Layers[0].GeographicProjection as TransverseMercator).LongitudeOrigin);
            dbw.Write(1);
            dbw.Write(Layers[0].OriginCoordinates[0]);
            dbw.Write(Layers[0].OriginCoordinates[1]);
            dbw.Write(Layers[0].AltitudeMSL);
            dbw.Write(Layers[0].X_CellSize);
            dbw.Write(Layers[0].Y_CellSize);
            dbw.Write(Layers[0].Z_CellSize);
            dbw.Write(Layers[0].X_Dimension);
            dbw.Write(Layers[0].Y_Dimension);
            dbw.Write(Layers.Count);
            // For each layer: its altitude, its product count, the padded product names, the
            // padded units looked up by product name, and then every product's values.
            for (int al = 0; al < Layers.Count; al++)
            {
                dbw.Write(Layers[al].AltitudeMSL);
                dbw.Write(Layers[al].Products.Count);
                for (int pr = 0; pr < Layers[al].Products.Count; pr++)
                {
                    int pstrlen = (int)(Math.Ceiling(Layers[al].Products[pr].Length / 4.0) * 4);
                    dbw.Write(pstrlen);
                    dbw.Write(Layers[al].Products[pr].PadRight(pstrlen, ' ').ToCharArray());
                }

                for (int pr = 0; pr < Layers[al].Products.Count; pr++)
                {
                    // Units is read by product name, so every product must have an entry or the
                    // dictionary lookup throws.
                    int ustrlen = (int)(Math.Ceiling(Layers[al].Units[Layers[al].Products[pr]].Length / 4.0 ) * 4);
                    dbw.Write(ustrlen);
                    dbw.Write(Layers[al].Units[Layers[al].Products[pr]].PadRight(ustrlen, ' ').ToCharArray());
                }

                for (int pr = 0; pr < Layers[al].Products.Count; pr++)
                {
                    for (int y = 0; y < Layers[al].Y_Dimension; y++)
                    {
                        for (int x = 0; x < Layers[al].X_Dimension; x++)
                        {
                            // Values are written with y in the outer loop and x in the inner loop.
                            dbw.Write(Layers[al].Data[pr][x, y]);
                        }
                    }
                }
            }
            dbw.Close();
        }

        #endregion
        #region Rendering Method
        /// <summary>
        /// Binds the hexagon mesh and draws it once per effect pass. The value texture and palette
        /// are bound only when prod resolves to a product code, and nothing is drawn otherwise. The
        /// filter texture is bound only when filter resolves.
        /// </summary>
        public override void Render(string prod, string filter)
        {
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout_Textured;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(vbo.VertexBuffer, vbo.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(vbo.IndexBuffer, vbo.IndexBufferFormat, 0);
            // These sentinels match the values GenerateTextures writes for NaN (-3E38) and
            // negative infinity (-2E38).
            Renderer.DAT_RF.Set(-3E38f);
            Renderer.DAT_NoData.Set(-2E38f);

            int FilterProductCode = GetProductCode(filter);

            if (FilterProductCode != -1)
            {
                Renderer.DAT_filterData.SetResource(TextureData[FilterProductCode].TextureSRV);
            }

            int ProductCode = GetProductCode(prod);
            if (ProductCode != -1)
            {
                // The palette supplies the step count, the colour texture and the scale and offset
                // pairs used to map values to colours.
                ColorPaletteInstance c = ColorPaletteManager.Get(prod);
                Renderer.DAT_valueData.SetResource(TextureData[ProductCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(0);
                Renderer.DAT_nSteps.Set(c.ColorPalette.Values.Count);
                Renderer.DAT_ColorSteps.SetResource(c.ColorPalette.PaletteTexture.TextureSRV);
                Renderer.DAT_UserScaler.Set((float)c.UserScaler);
                Renderer.DAT_UserOffset.Set((float)c.UserOffset);
                Renderer.DAT_Scaler.Set((float)c.Scaler);
                Renderer.DAT_Offset.Set((float)c.Offset);
                for (int i = 0; i < Renderer.DAT_RenderGeographicalHexagonalMeshPalette.Description.PassCount; i++)
                {
                    Renderer.DAT_RenderGeographicalHexagonalMeshPalette.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    // Each pass draws PrimitiveCount * 3 indices from the start of the index
                    // buffer.
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }
        }
        #endregion

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing. The handle is disposed only on an
            // explicit Dispose. Textures and the mesh are released on both the explicit and the
            // finalizer path.
            if (!disposed)
            {
                // Dispose managed state (managed objects).
                if (disposing)
                {
                    // free managed resources
                    handle.Dispose();
                }

                // free unmanaged resources and set large fields to null.
                for (int i = 0; i < Data.Count; i++)
                {
                    Data[i] = null;
                }

                foreach (TextureObject2D to in TextureData) to.Dispose();
                if (RGBTextures != null)
                {
                    foreach (TextureObject2D to in RGBTextures) to.Dispose();
                }

                // A mesh stored in Renderer.MRMSGeometry under this layer's SensorName is left for
                // the renderer to release, so only a mesh not held there is disposed.
                bool s = Renderer.MRMSGeometry.ContainsKey(SensorName);
                if (vbo != null && !s) vbo.Dispose();
                disposed = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public override void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // The finalizer is skipped because the cleanup has already run.
            GC.SuppressFinalize(this);
        }

        ~ProjectedHexagonalGrid()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }
        #endregion
        public override long GetGeometryMemoryUsageBytes()
        {
            // Reports 0 until GenerateHexGeometry has created the mesh.
            return vbo == null ? 0 : vbo.GetMemoryUsageBytes();
        }

        public override long GetTextureMemoryUsageBytes()
        {
            // Sums the sizes of every product texture in TextureData. RGBTextures is not included.
            long Value = 0;
            foreach (TextureObject2D I in this.TextureData)
                Value += I.GetMemoryUsageBytes();
            return Value;
        }
    }
}
