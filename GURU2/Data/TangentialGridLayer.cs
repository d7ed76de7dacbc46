/*
 * Turns a flat grid of values centred on a radar reference point, read from an HRD file or from
 * one vertical level of an MDV file, into GPU geometry and textures for drawing. Each loader fills
 * the radar position, times, units, cell sizes and one 2D array per product, then calls
 * GenerateGeometry. GenerateGeometry writes two triangles per grid cell into a vertex buffer and
 * uploads one texture per product. Render binds that buffer, the chosen product's texture and its
 * palette, and draws. Products, Data and TextureData are indexed by the same product position, and
 * Render does nothing until vbo exists.
 */
using GURU2.GIS;
using GURU2.Rendering;
using GURU2.Utilities;
using SlimDX.Direct3D11;
using System;
using Gavaghan.Geodesy;
using System.Linq;
using SlimDX;
using System.Collections.Generic;
using System.IO;
using GURU2.Data.DataSources;

namespace GURU2.Data
{
    public class TangentialGridLayer : DataGridLayer
    {
        /// <summary>
        /// One texture per product, added in Products order by GenerateGeometry; Render picks an
        /// entry by the index GetProductCode returns.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();
        /// <summary>
        /// Holds two triangles per grid cell plus the column adjacency textures; it is null until
        /// GenerateGeometry runs, which Render and GetGeometryMemoryUsageBytes check for.
        /// </summary>
        public PrecalculatedGeometry vbo;

        public override string GetDescription()
        {
            // Altitude is shown in kilometres with one decimal, so an AltitudeMSL of 3048 appears
            // as "3.0km MSL GRID" after the time and radar name.
            return GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " + RadarInfo.Name + " " + (AltitudeMSL / 1000d).ToString("0.0") + "km MSL GRID";
        }

        public override DateTime GetStartTime()
        {
            return StartTime;
        }
        public override DateTime GetEndTime()
        {
            return EndTime;
        }

        /// <summary>
        /// Set by GenerateGeometry: the reference point as longitude, latitude and altitude, its
        /// Cartesian form, the vectors to one cell north and one cell east (east with Z zeroed),
        /// and the Cartesian origin derived from them.
        /// </summary>
        private double[] RadarPosition = null;
        private double[] RadarXYZ = null;
        private double[] Origin = null;
        private double[] NorthOffset = null;
        private double[] EastOffset = null;

        /// <summary>
        /// Height above MSL is AltitudeMSL plus AntennaHeightAGL, and both loaders set the latter
        /// to 0, so the platform altitude is used as is.
        /// </summary>
        public GlobalCoordinates PositionOfTarget(double Azimuth, double Elevation, double Range)
        {
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        public BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range)
        {
            return BeamGeometry.ToTarget(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        public BeamGeometry GeometryFromTarget(double Latitude, double Longitude)
        {
            return BeamGeometry.FromSweepTarget(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), new GlobalCoordinates(Latitude, Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, 0);
        }

        /// <summary>
        /// Returns [column, row] for the cell holding a point, or null when it falls outside the
        /// grid; the reference point is taken as the grid centre.
        /// </summary>
        public int[] CellFromCoordinates(double Latitude, double Longitude)
        {
            int[] Cell = null;
            BeamGeometry Geometry = GeometryFromTarget(Latitude, Longitude);
            // cos(90° − azimuth) equals sin(azimuth), so X is the east distance and Y the north
            // distance; azimuth 90 with range 2000 m gives X 2000 and Y about 0.
            double X = Math.Cos(AngleMath.Radians(90 - Geometry.EmitterAzimuth)) * Geometry.BeamRange;
            double Y = Math.Sin(AngleMath.Radians(90 - Geometry.EmitterAzimuth)) * Geometry.BeamRange;
            double OffsetX = X_Dimension * 0.5;
            double OffsetY = Y_Dimension * 0.5;
            // CellX and CellY are the left and bottom grid edges in metres from the centre. With
            // X_Dimension 100 and X_CellSize 1000, CellX is −50000, so a point 2500 m east gives
            // IndexX 52.5 and column 52.
            double CellX = (0 - OffsetX) * X_CellSize;
            double CellY = (0 - OffsetY) * Y_CellSize;
            double IndexX = (X - CellX) / X_CellSize;
            double IndexY = (Y - CellY) / Y_CellSize;
            Cell = new int[] { (int)IndexX, (int)IndexY };
            // The raw-index test is needed because the int cast truncates toward zero: an IndexX
            // of −0.5 would otherwise pass as column 0.
            if (IndexX < 0 || IndexY < 0 || Cell[0] < 0 || Cell[1] < 0 || Cell[0] >= X_Dimension || Cell[1] >= Y_Dimension)
                return null;
            else
                return Cell;
        }

        /// <summary>
        /// Builds a single-product layer from one HRD grid. CurrentOperation is set to 1 and
        /// lowered back only on success, so it stays 1 if any step throws.
        /// </summary>
        public static DataGridLayer FromHRD(DataSeries ds, DataFile df, ref int CurrentOperation)
        {
            CurrentOperation = 1;
            TangentialGridLayer Layer = new TangentialGridLayer();
            Layer.Type = DatasetLayerType.GeoGrid;
            Layer.GridType = GURU2.Data.GridType.TangentialGrid;
            Layer.FileInfo = df;

            HRDGrid file = new HRDGrid(df.DecompressedStream);

            // Only grids whose DataCenter is −1 are accepted; any other value throws before the
            // layer is filled.
            if (file.DataCenter != -1)
                throw new Exception("Data is not aircraft-relative.");

            Layer.RadarInfo = new Radar(5.37E+9);
            Layer.RadarInfo.AltitudeMSL = file.RadarAltitude;
            Layer.RadarInfo.AntennaHeightAGL = 0;
            Layer.RadarInfo.AntennaHeading = double.NegativeInfinity;
            Layer.RadarInfo.AntennaSpeed = double.NegativeInfinity;
            Layer.RadarInfo.BeamWidth = 4.1;
            Layer.RadarInfo.Frequency = 5.37E+9;
            Layer.RadarInfo.Latitude = file.ReferenceLatitude;
            Layer.RadarInfo.Longitude = file.ReferenceLongitude;
            Layer.RadarInfo.Name = "NOAA P3 LF";
            Layer.AltitudeMSL = Layer.RadarInfo.AltitudeMSL;

            // Latitude outside ±90 is clamped to the bound (100 minus 10 gives 90). Longitude is
            // shifted by a single 360, so 190 becomes −170. Altitudes below −1000 m are replaced
            // by 0.
            if (Layer.RadarInfo.Latitude > 90)
                Layer.RadarInfo.Latitude -= (Layer.RadarInfo.Latitude - 90);
            if (Layer.RadarInfo.Latitude < -90)
                Layer.RadarInfo.Latitude -= (Layer.RadarInfo.Latitude - -90);
            if (Layer.RadarInfo.Longitude > 180)
                Layer.RadarInfo.Longitude -= 360;
            if (Layer.RadarInfo.Longitude < -180)
                Layer.RadarInfo.Longitude += 360;
            if (Layer.RadarInfo.AltitudeMSL < -1000)
                Layer.RadarInfo.AltitudeMSL = 0;

            Layer.StartTime = file.StartTime;
            Layer.EndTime = file.EndTime;
            // Only the keys of these dictionaries are used, to build Products; their infinite
            // values are not read here.
            Dictionary<string, float> DataMaxima = new Dictionary<string, float>(), DataMinima = new Dictionary<string, float>();
            Layer.Units = new Dictionary<string, string>();

            Layer.Units.Add("REF_LF", "dBZ");
            DataMaxima.Add("REF_LF", float.PositiveInfinity);
            DataMinima.Add("REF_LF", float.NegativeInfinity);

            // Spacing is converted from kilometres to metres, the unit CellFromCoordinates and
            // GenerateGeometry work in.
            Layer.X_CellSize = file.XScaleKilometers * 1000d;
            Layer.Y_CellSize = file.YScaleKilometers * 1000d;
            Layer.Z_CellSize = file.ZScaleKilometers * 1000d;

            Layer.X_Dimension = file.XDim;
            Layer.Y_Dimension = file.YDim;
            Layer.Z_Dimension = file.ZDim;
            // The cell count is multiplied as long so large dimensions cannot wrap int before the
            // comparison. Only the first X_Dimension × Y_Dimension values are copied; Z_Dimension
            // is stored but not checked.
            if (Layer.X_Dimension <= 0 || Layer.Y_Dimension <= 0 || (long)Layer.X_Dimension * Layer.Y_Dimension > file.Data.Length)
                throw new Exception("Grid dimensions do not match the data in the file.");
            Layer.Data = new List<float[,]>();
            Layer.Data.Add(new float[Layer.X_Dimension, Layer.Y_Dimension]);
            Array.Copy(file.Data, Layer.Data[0], Layer.X_Dimension * Layer.Y_Dimension);
            Layer.Products = DataMinima.Keys.ToList();
            Layer.UpdateExtrema();

            // Geometry and textures are built during loading, from the radar position, dimensions
            // and Data set above, so those must be filled first.
            Layer.GenerateGeometry(Renderer.device);

            Layer.Name = Layer.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_0.0_" + Layer.RadarInfo.Name;

            CurrentOperation -= 1;
            return Layer;
        }

        /// <summary>
        /// Builds a layer from vertical level index Layer of an MDV file, with one product per
        /// field. Position, spacing and dimensions come from the first field header, and every
        /// field is read with that grid.
        /// </summary>
        public static DataGridLayer FromMDVFile(DataSeries ds, DataFile df, MDVFile mdv, int Layer, ref int CurrentOperation)
        {
            CurrentOperation = 1;
            TangentialGridLayer DataLayer = new TangentialGridLayer();
            DataLayer.Type = DatasetLayerType.GeoGrid;
            DataLayer.GridType = GURU2.Data.GridType.TangentialGrid;
            DataLayer.FileInfo = df;

            DataLayer.RadarInfo = new Radar(5.37E+9);
            DataLayer.RadarInfo.AltitudeMSL = mdv.MasterHeader.sensor_alt;
            DataLayer.RadarInfo.AntennaHeightAGL = 0;
            DataLayer.RadarInfo.AntennaHeading = double.NegativeInfinity;
            DataLayer.RadarInfo.AntennaSpeed = double.NegativeInfinity;
            DataLayer.RadarInfo.BeamWidth = 4.1;
            DataLayer.RadarInfo.Frequency = 5.37E+9;
            DataLayer.RadarInfo.Latitude = mdv.FieldHeaders[0].proj_origin_lat;
            DataLayer.RadarInfo.Longitude = mdv.FieldHeaders[0].proj_origin_lon;
            // The fixed-width char array is trimmed and its null characters removed to form the
            // name; field names and units below are cleaned the same way.
            DataLayer.RadarInfo.Name = new string(mdv.MasterHeader.data_set_name).Trim().Replace("\0", "");
            // The level height is scaled by 1000 like the grid spacing below, giving metres.
            DataLayer.AltitudeMSL = mdv.VLevelHeaders[0].level[Layer] * 1000;

            if (DataLayer.RadarInfo.Latitude > 90)
                DataLayer.RadarInfo.Latitude -= (DataLayer.RadarInfo.Latitude - 90);
            if (DataLayer.RadarInfo.Latitude < -90)
                DataLayer.RadarInfo.Latitude -= (DataLayer.RadarInfo.Latitude - -90);
            if (DataLayer.RadarInfo.Longitude > 180)
                DataLayer.RadarInfo.Longitude -= 360;
            if (DataLayer.RadarInfo.Longitude < -180)
                DataLayer.RadarInfo.Longitude += 360;
            if (DataLayer.RadarInfo.AltitudeMSL < -1000)
                DataLayer.RadarInfo.AltitudeMSL = 0;

            // time_begin and time_end are counted in seconds from the Unix epoch.
            DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0);
            DataLayer.StartTime = Epoch.AddSeconds(mdv.MasterHeader.time_begin);
            DataLayer.EndTime = Epoch.AddSeconds(mdv.MasterHeader.time_end);
            Dictionary<string, float> DataMaxima = new Dictionary<string, float>(), DataMinima = new Dictionary<string, float>();
            DataLayer.Units = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException when two fields share a cleaned name, so
            // duplicate field names stop the load.
            foreach (var Header in mdv.FieldHeaders)
            {
                DataLayer.Units.Add(new string(Header.field_name).Trim().Replace("\0", ""), new string(Header.units).Trim().Replace("\0", ""));
                DataMaxima.Add(new string(Header.field_name).Trim().Replace("\0", ""), float.PositiveInfinity);
                DataMinima.Add(new string(Header.field_name).Trim().Replace("\0", ""), float.NegativeInfinity);
            }

            DataLayer.X_CellSize = mdv.FieldHeaders[0].grid_dx * 1000d;
            DataLayer.Y_CellSize = mdv.FieldHeaders[0].grid_dy * 1000d;
            DataLayer.Z_CellSize = mdv.FieldHeaders[0].grid_dz * 1000d;

            DataLayer.X_Dimension = mdv.FieldHeaders[0].nx;
            DataLayer.Y_Dimension = mdv.FieldHeaders[0].ny;
            DataLayer.Z_Dimension = mdv.FieldHeaders[0].nz;
            if (DataLayer.X_Dimension <= 0 || DataLayer.Y_Dimension <= 0)
                throw new Exception("Grid dimensions do not match the data in the file.");
            DataLayer.Data = new List<float[,]>();

            // FieldData and FieldHeaders are walked by the same index, so each Data array is
            // scaled with its own header's missing value, scale and bias.
            for (int c = 0; c < mdv.FieldData.Length; c++)
            {
                var Field = mdv.FieldData[c];
                var Header = mdv.FieldHeaders[c];
                // The level's buffer must hold at least one full X by Y plane, compared as long;
                // extra values are ignored.
                if (Field.DecompressedData[Layer].Length < (long)DataLayer.X_Dimension * DataLayer.Y_Dimension)
                    throw new Exception("Grid dimensions do not match the data in the file.");
                float[,] Data = new float[DataLayer.X_Dimension, DataLayer.Y_Dimension];
                for (int y = 0; y < DataLayer.Y_Dimension; y++)
                {
                    for (int x = 0; x < DataLayer.X_Dimension; x++)
                    {
                        // Source values are row-major with x fastest (index y·X_Dimension + x),
                        // while Data is indexed [x, y].
                        float RawData = Field.DecompressedData[Layer][y * DataLayer.X_Dimension + x];
                        // Missing values become −Infinity, which GenerateGeometry later maps to
                        // the no-data sentinel; other values are scaled, e.g. raw 100 with scale
                        // 0.5 and bias −32 gives 18.
                        if (RawData == Header.missing_data_value)
                        {
                            RawData = float.NegativeInfinity;
                            Data[x, y] = RawData;
                        }
                        else
                        {
                            Data[x, y] = Field.DecompressedData[Layer][y * DataLayer.X_Dimension + x] * Header.scale + Header.bias;
                        }
                    }
                }
                DataLayer.Data.Add(Data);
            }
            DataLayer.Products = DataMinima.Keys.ToList();
            DataLayer.UpdateExtrema();

            DataLayer.GenerateGeometry(Renderer.device);

            DataLayer.Name = DataLayer.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_0.0_" + DataLayer.RadarInfo.Name;

            CurrentOperation -= 1;
            return DataLayer;
        }

        /// <summary>
        /// Each grid corner is placed by turning its metre offset from the grid centre into an
        /// azimuth and range from the reference point and passing those, with elevation 0, to
        /// PositionOfTarget.
        /// </summary>
        protected void GenerateGeometry(Device device)
        {
            var grd = this;
            // checked makes oversized grids throw OverflowException instead of wrapping; a 1000 ×
            // 1000 grid needs 6,000,000 vertices and 78,000,000 bytes.
            int NCELLS = checked(grd.X_Dimension * grd.Y_Dimension);

            vbo = new PrecalculatedGeometry(VBOType.Integer);
            // 13 bytes per vertex: two 4-byte ints for position, two shorts for column and row,
            // one byte for corner id, matching element offsets 0, 8, 10 and 12.
            vbo.VertexSize = 13;
            vbo.VertexCount = checked(NCELLS * 6);
            DataStream VBOStream = new DataStream(checked(vbo.VertexSize * vbo.VertexCount), true, true);
            {
                VBOStream.Position = 0;
                //can we optimize vertex redundancy?  yes via indices or strips but its fast enough w/ redundancy
                vbo.elements = new InputElement[] { new InputElement("POSITION", 0, SlimDX.DXGI.Format.R32G32_SInt, 0, 0),
                    new InputElement("RAY", 0, SlimDX.DXGI.Format.R16_SInt, 8, 0),
                    new InputElement("GATE", 0, SlimDX.DXGI.Format.R16_SInt, 10, 0),
                    new InputElement("VERT_ID", 0, SlimDX.DXGI.Format.R8_SInt, 12, 0)
                };
                vbo.primitiveTopology = PrimitiveTopology.TriangleList;

                RadarPosition = new double[] { RadarInfo.Longitude, RadarInfo.Latitude, RadarInfo.AltitudeMSL };
                CartesianCoordinate RadarCartesian = CartesianCoordinate.FromGlobalCoordinates(RadarPosition[1], RadarPosition[0], RadarPosition[2]);
                RadarXYZ = new double[] { RadarCartesian.X, RadarCartesian.Y, RadarCartesian.Z };
                // A step of one cell along azimuth 0 and along azimuth 90, converted to Cartesian
                // and taken relative to the radar, gives the north and east step vectors.
                BeamGeometry NorthComputation = GeometryToTarget(0, 0, Y_CellSize);
                CartesianCoordinate North = CartesianCoordinate.FromGlobalCoordinates(NorthComputation.FinalPosition.Latitude.Degrees, NorthComputation.FinalPosition.Longitude.Degrees, NorthComputation.BeamHeightASL);
                NorthOffset = new double[] { North.X - RadarCartesian.X, North.Y - RadarCartesian.Y, North.Z - RadarCartesian.Z };
                BeamGeometry EastComputation = GeometryToTarget(90, 0, X_CellSize);
                CartesianCoordinate East = CartesianCoordinate.FromGlobalCoordinates(EastComputation.FinalPosition.Latitude.Degrees, EastComputation.FinalPosition.Longitude.Degrees, EastComputation.BeamHeightASL);
                EastOffset = new double[] { East.X - RadarCartesian.X, East.Y - RadarCartesian.Y, 0 };

                // CenterX and CenterY are half the cell counts, so corner indices 0..X_Dimension
                // map to offsets of −CenterX..+CenterX cells from the reference point.
                double CenterX = X_Dimension / 2d, CenterY = Y_Dimension / 2d;
                // Center starts as a copy of the radar point and is moved with Offset by −CenterX
                // along EastOffset and −CenterY along NorthOffset; the result is kept in Origin.
                CartesianCoordinate Center = new CartesianCoordinate(RadarCartesian.X, RadarCartesian.Y, RadarCartesian.Z);
                Center.Offset(EastOffset, 0 - CenterX);
                Center.Offset(NorthOffset, 0 - CenterY);
                Origin = new double[] { Center.X, Center.Y, Center.Z };

                // Corners form an (X_Dimension+1) by (Y_Dimension+1) array shared by neighbouring
                // cells, so each corner is projected once.
                GlobalCoordinates[][] Coordinates = new GlobalCoordinates[X_Dimension + 1][];
                for (int x = 0; x <= X_Dimension; x++)
                {
                    Coordinates[x] = new GlobalCoordinates[Y_Dimension + 1];
                    for (int y = 0; y <= Y_Dimension; y++)
                    {
                        double X = x - CenterX;
                        double Y = y - CenterY;
                        double[] cartesian = new double[] { X * X_CellSize, Y * Y_CellSize };
                        // atan2 measures counterclockwise from east, so 90 minus it is a compass
                        // bearing: a corner due north gives atan2 90 and bearing 0, due east gives
                        // bearing 90, due west gives −90 before BoundAngle.
                        double GridAzimuth = AngleMath.BoundAngle(90 - AngleMath.Degrees(Math.Atan2(cartesian[1], cartesian[0])));
                        // Range is the planar distance from the centre; offsets of 3000 m east and
                        // 4000 m north give 5000 m.
                        double RT = Math.Sqrt(cartesian[0] * cartesian[0] + cartesian[1] * cartesian[1]);
                        var Pos = PositionOfTarget(GridAzimuth, 0, RT);
                        Coordinates[x][y] = Pos;
                    }
                }
                for (int x = 0; x < X_Dimension; x++)
                {
                    for (int y = 0; y < Y_Dimension; y++)
                    {
                        GlobalCoordinates BotLeft = Coordinates[x][y];
                        GlobalCoordinates BotRight = Coordinates[x + 1][y];
                        GlobalCoordinates TopLeft = Coordinates[x][y + 1];
                        GlobalCoordinates TopRight = Coordinates[x + 1][y + 1];

                        // Positions are degrees times 10^7 truncated to int; 180° becomes
                        // 1,800,000,000, within int range. Each cell writes BL–TL–TR then
                        // BL–TR–BR, with VERT_ID 1 bottom-left, 2 bottom-right, 3 top-left, 4
                        // top-right.
                        VBOStream.Write((int)(BotLeft.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(BotLeft.Latitude.Degrees * 10000000));
                        // Every vertex of a cell carries that cell's column and row in the 16-bit
                        // RAY and GATE fields, so indices are stored as shorts up to 32767.
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)1);

                        VBOStream.Write((int)(TopLeft.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(TopLeft.Latitude.Degrees * 10000000));
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)3);

                        VBOStream.Write((int)(TopRight.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(TopRight.Latitude.Degrees * 10000000));
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)4);

                        //second half
                        VBOStream.Write((int)(BotLeft.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(BotLeft.Latitude.Degrees * 10000000));
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)1);

                        VBOStream.Write((int)(TopRight.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(TopRight.Latitude.Degrees * 10000000));
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)4);

                        VBOStream.Write((int)(BotRight.Longitude.Degrees * 10000000));
                        VBOStream.Write((int)(BotRight.Latitude.Degrees * 10000000));
                        VBOStream.Write((short)x);
                        VBOStream.Write((short)y);
                        VBOStream.Write((byte)2);
                    }
                }
                // The buffer is built only after all NCELLS × 6 vertices are written, which fills
                // the stream exactly.
                vbo.BuildVertexBuffer(VBOStream);

                // NextAdjacency is 1 for every column except the last; for X_Dimension 3 it is
                // [1,1,0].
                List<byte> NextAdjacency = new List<byte>();
                List<byte> PrevAdjacency = new List<byte>();
                for (int ray = 0; ray < X_Dimension; ray++)
                {
                    if (ray == X_Dimension - 1)
                        NextAdjacency.Add(0);
                    else
                        NextAdjacency.Add(1);
                }
                // PrevAdjacency is 1 for every column except the first. For X_Dimension 3 it is
                // [0,1,1].
                for (int ray = 0; ray < X_Dimension; ray++)
                {
                    if (ray == 0)
                        PrevAdjacency.Add(0);
                    else
                        PrevAdjacency.Add(1);
                }
                vbo.NextBeamAdjacency = TextureObject1D.FromArray(NextAdjacency.ToArray());
                vbo.PrevBeamAdjacency = TextureObject1D.FromArray(PrevAdjacency.ToArray());
            }

            // Each product's [x, y] array is flattened x-major (index x·Y_Dimension + y) for
            // FromSweepData, with −Infinity replaced by −2e38 and NaN by −3e38, the values Render
            // sets as DAT_NoData and DAT_RF.
            int NSIZE = grd.X_Dimension * grd.Y_Dimension;
            for (int pc = 0; pc < Products.Count; pc++)
            {
                float[] d = new float[NSIZE];
                // Data is read at each product position, so Data needs at least as many arrays as
                // Products has names.
                int index = pc;
                float[,] i = grd.Data[index];
                for (int x2 = 0; x2 < grd.X_Dimension; x2++)
                for (int y2 = 0; y2 < grd.Y_Dimension; y2++)
                {
                    float e = i[x2, y2];
                    if (float.IsNegativeInfinity(e))
                        e = -2e+38f;
                    if (float.IsNaN(e))
                        e = -3e+38f;
                    d[x2 * this.Y_Dimension + y2] = e;
                }
                TextureData.Add(TextureObject2D.FromSweepData(d, grd.X_Dimension, grd.Y_Dimension));
            }
        }

        /// <summary>
        /// disposing is true only when called from Dispose(); the finalizer passes false and skips
        /// handle. Textures, the vertex buffer and Data entries are released in both paths, and
        /// disposed stops a second run.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    handle.Dispose();
                }
                for (int c = 0; c < Data.Count; c++)
                    Data[c] = null;
                foreach (var i in TextureData)
                    i.Dispose();
                if (vbo != null)
                    vbo.Dispose();

                disposed = true;
            }
        }

        /// <summary>
        /// SuppressFinalize keeps the finalizer from running again after an explicit dispose.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TangentialGridLayer()
        {
            Dispose(false);
        }

        public override long GetGeometryMemoryUsageBytes()
        {
            return vbo == null ? 0 : vbo.GetMemoryUsageBytes();
        }

        /// <summary>
        /// Sums every product texture; the list is empty, giving 0, before geometry is built.
        /// </summary>
        public override long GetTextureMemoryUsageBytes()
        {
            long Value = 0;
            foreach (TextureObject2D I in this.TextureData)
                Value += I.GetMemoryUsageBytes();
            return Value;
        }

        /// <summary>
        /// Draws one product through its colour palette, as the projected grids do.
        /// </summary>
        public override void Render(string prod, string filter)
        {
            // A product code of −1 means the name is unknown; nothing is drawn then, nor when no
            // geometry exists.
            int ProdCode = GetProductCode(prod);
            if (ProdCode == -1 || vbo == null) return;
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = vbo.primitiveTopology;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, vbo.GetVertexBufferBinding());
            // These sentinels match the values GenerateGeometry writes into the textures for NaN
            // and −Infinity.
            Renderer.DAT_RF.Set(-3.000E38F);
            Renderer.DAT_NoData.Set(-2.000E38F);
            // The filter texture is bound only when filter names a known product; otherwise it is
            // not set here.
            int filtInd = GetProductCode(filter);
            if (filtInd != -1) Renderer.DAT_filterData.SetResource(TextureData[filtInd].TextureSRV);
            ColorPaletteInstance palI = ColorPaletteManager.Get(prod);
            Renderer.DAT_valueData.SetResource(TextureData[ProdCode].TextureSRV);
            Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
            Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);
            Renderer.DAT_EnableRGB.Set(0);
            // Step count, palette texture and both scaler and offset pairs come from the palette
            // instance looked up by the product name.
            Renderer.DAT_nSteps.Set(palI.ColorPalette.Values.Count);
            Renderer.DAT_ColorSteps.SetResource(palI.ColorPalette.PaletteTexture.TextureSRV);
            Renderer.DAT_UserScaler.Set((float)palI.UserScaler);
            Renderer.DAT_UserOffset.Set((float)palI.UserOffset);
            Renderer.DAT_Scaler.Set((float)palI.Scaler);
            Renderer.DAT_Offset.Set((float)palI.Offset);
            // Draws every vertex in the buffer, two triangles per cell, as one triangle list.
            Renderer.ExecuteTechnique(Renderer.DAT_RenderGeographicalMeshPalette, vbo.VertexCount);
        }
    }
}
