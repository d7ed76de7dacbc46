/*
 * Builds, draws, exports and frees a regular 2-D grid laid out in projected coordinates. The
 * static From... factories fill a new grid's radar fields, time range, cell sizes, dimensions,
 * product names, units and one float[X, Y] array per product. They then set the projection and
 * projected origin, and only after that build the mesh and the textures. GenerateSparseGeometry
 * samples the grid's extent through the projection into a geographic triangle mesh.
 * GenerateTextures flattens each product array into a texture, replacing -infinity and NaN with
 * sentinel values that Render passes to the shader. CellFromCoordinates maps a latitude/longitude
 * back to a cell using the same origin and cell sizes; TestExportGridFloat and WriteGridFile write
 * grids to the exports folder, and Dispose frees textures and any mesh not shared through
 * Renderer.MRMSGeometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GURU2.Data.DataSources;
using GURU2.Data;
using GURU2.GIS.Projections;
using GURU2.GIS;
using GURU2.CUDA.Tasks;
using GURU2.Rendering;
using SlimDX;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using HDF.PInvoke;
using GURU2.Utilities;
using GURU.Core.IO;

namespace GURU2.Data
{
    /// <summary>
    /// Represents a three-dimensional grid
    /// Coordinates depend on the generating projection
    /// </summary>
    public class ProjectedSquareGrid : DataGridLayer
    {
        #region Public Fields

        /// <summary>
        /// Set to true by the factories that build a grid from processed or decoded inputs;
        /// FromGeoTIFF and FromDummy leave it false. WriteGridFile writes nothing unless the first
        /// layer has it set.
        /// </summary>
        public bool Generated = false;

        /// <summary>
        /// The coordinate system for the grid
        /// </summary>
        public Projection GeographicProjection;

        /// <summary>
        /// Origin Coordinates in the projected manner.
        /// </summary>
        public double[] OriginCoordinates;

        /// <summary>
        /// Mesh built by BuildGeometry over the grid's extent. For grids from FromMRMSGRIB2 it can
        /// be the instance stored in Renderer.MRMSGeometry and shared by every grid of that sensor
        /// name, which is why Dispose leaves such meshes alone.
        /// </summary>
        public MeshDatasetGeometry vbo;

        /// <summary>
        /// Holds one texture per product, in the same order as Products and Data, so a code from
        /// GetProductCode indexes it directly in Render. GenerateTextures appends to this list,
        /// while RegenerateProductTextures disposes the old textures and rebuilds the list.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();

        /// <summary>
        /// Holds the red, green and blue band textures in that order. Only the multi-band
        /// FromSatelliteData overload fills it; for every other factory it stays null. The RGB and
        /// RGB+IR render modes read all three entries, and R+IR reads only the first.
        /// </summary>
        private List<TextureObject2D> RGBTextures;

        #endregion Public Fields

        #region Methods
        public override string GetDescription()
        {
            // AltitudeMSL is divided by 1000 and formatted with one decimal, so an altitude of
            // 1500 gives "1.5km MSL GRID" after the time and the sensor name.
            return GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " + RadarInfo.Name + " " + (AltitudeMSL / 1000).ToString("0.0") + "km MSL GRID";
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
        /// Returns the position of a target along a beam from the grid's sensor
        /// </summary>
        public Gavaghan.Geodesy.GlobalCoordinates PositionOfTarget(double Azimuth, double Elevation, double Range)
        {
            // The beam starts at the sensor's latitude and longitude, at a height equal to the
            // station altitude plus the antenna height above ground.
            return BeamGeometry.GetFinalPosition(new Gavaghan.Geodesy.GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        /// <summary>
        /// Returns BeamGeometry for a position
        /// </summary>
        public BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range)
        {
            // Uses the same sensor origin and height as PositionOfTarget, but returns the whole
            // beam description rather than only its end point.
            return BeamGeometry.ToTarget(new Gavaghan.Geodesy.GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        /// <summary>
        /// Returns BeamGeometry from the grid's sensor to a geographic position.
        /// </summary>
        public BeamGeometry GeometryFromTarget(double Latitude, double Longitude)
        {
            return BeamGeometry.FromSweepTarget(new Gavaghan.Geodesy.GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), new Gavaghan.Geodesy.GlobalCoordinates(Latitude, Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, 0);
        }

        /// <summary>
        /// Returns {x, y} cell indices for a geographic point, or null when the point lies outside
        /// the grid. The point is projected, the projected origin is subtracted, and each offset is
        /// divided by its cell size and truncated. For example, an offset of 250 with a cell size
        /// of 100 gives 2.5, which becomes cell 2.
        /// </summary>
        public int[] CellFromCoordinates(double Latitude, double Longitude)
        {
            double[] ProjCoords = this.GeographicProjection.GetProjectedCoordinates(Latitude, Longitude);
            ProjCoords[0] -= this.OriginCoordinates[0];
            ProjCoords[1] -= this.OriginCoordinates[1];
            int[] Cell = null;
            double X_Coord = ProjCoords[0];
            double Y_Coord = ProjCoords[1];
            double X = X_Coord / this.X_CellSize;
            double Y = Y_Coord / this.Y_CellSize;
            Cell = new int[2] { (int)X, (int)Y };
            // The X < 0 and Y < 0 tests are needed because the int cast truncates toward zero.
            // Without them an offset of -0.5 cells would become cell 0 and be reported as inside
            // the grid.
            if (X < 0 || Y < 0 || Cell[0] < 0 || Cell[1] < 0 || Cell[0] >= this.X_Dimension || Cell[1] >= this.Y_Dimension) return null;

            return Cell;
        }
        #endregion Methods

        /// <summary>
        /// Loads an 8-bit single-band raster into a grid with one product and one Z layer. Cell
        /// sizes come from the file's pixel scale and the counts from its width and height. The
        /// origin comes from the first tie point and the projection from the file itself. The radar
        /// fields are set to constants at latitude and longitude 0, and the time range is fixed to
        /// one calendar year.
        /// </summary>
        public static DataGridLayer FromGeoTIFF(DataSeries ds, DataFile df, ref int CurrentOperation)
        {
            // CurrentOperation is set to the load flag on entry and has the same flag subtracted
            // before return, so it ends at zero after a normal return. If anything in between
            // throws, the flag stays set.
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            psg.FileInfo = df;

            // All raster, scale and georeferencing values read below come from this object, opened
            // by the file's path.
            GeoTIFF gtf = new GeoTIFF(df.FilePath);

            psg.RadarInfo = new Radar(5.370E9);

            psg.RadarInfo.AltitudeMSL = 0;
            psg.RadarInfo.AntennaHeightAGL = 0;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = 4.1;
            psg.RadarInfo.Frequency = 5.370E9;
            psg.RadarInfo.Latitude = 0;
            psg.RadarInfo.Longitude = 0;
            psg.RadarInfo.Name = "NLCD 2011";

            psg.AltitudeMSL = psg.RadarInfo.AltitudeMSL;

            // Normalises the sensor position. A latitude beyond ±90 is clamped, because
            // subtracting the excess leaves exactly 90 or -90. A longitude beyond ±180 is shifted
            // by 360, and an altitude below -1000 is reset to 0. With the constants set above,
            // none of these branches changes anything; the same block recurs in every factory
            // below.
            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            // Initialize the grid start and end times to an arbitrary, but yet convenient and constant time
            psg.StartTime = new DateTime(2011, 1, 1);
            psg.EndTime = new DateTime(2011, 12, 31);
            // Get products from the data availible
            Dictionary<string, float> Maxima = new Dictionary<string, float>();
            psg.Units = new Dictionary<string, string>();
            psg.Units.Add("NLCD", "");
            Maxima.Add("NLCD", float.NegativeInfinity);

            // The raster's model pixel scale gives the three cell sizes, and its width and height
            // give the X and Y cell counts.
            psg.X_CellSize = gtf.ModelPixelScale[0];
            psg.Y_CellSize = gtf.ModelPixelScale[1];
            psg.Z_CellSize = gtf.ModelPixelScale[2];
            psg.X_Dimension = gtf.TIFF.Width;
            psg.Y_Dimension = gtf.TIFF.Height;
            psg.Z_Dimension = 1;

            psg.Data = new List<float[,]>();
            psg.Data.Add(new float[psg.X_Dimension, psg.Y_Dimension]);
            // Rows are flipped while copying: raster row j lands in grid row Y_Dimension - 1 - j,
            // so grid row 0 holds the raster's last row. Y then counts upward from the origin, as
            // CellFromCoordinates and BuildGeometry both assume.
            for (int i = 0; i < psg.X_Dimension; i++)
                for (int j = 0; j < psg.Y_Dimension; j++)
                    psg.Data[0][i, psg.Y_Dimension - j - 1] = gtf.TIFF.Bands_8U[0][i, j];
            // Only the keys of Maxima are used here, to form the product list; its -infinity
            // values are not stored on the grid.
            psg.Products = Maxima.Keys.ToList();


            // The second entry of the first tie point is taken as the projected origin.
            psg.OriginCoordinates = gtf.ModelTiePoints[0][1];
            psg.GeographicProjection = gtf.GeographicProjection;

            // The mesh has to come after the projection and origin, because BuildGeometry
            // unprojects from both.
            psg.GenerateSparseGeometry();

            psg.GenerateTextures();

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + "0.0" + "_" + psg.RadarInfo.Name;

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return psg;
        }

        
        /// <summary>
        /// Builds a synthetic one-product grid over a fixed latitude/longitude box. The values form
        /// a linear ramp, and the projection is a transverse Mercator centred on the box. The mesh
        /// and textures come from GenerateGeometry, and the grid is written out through
        /// TestExportGridFloat before it is returned.
        /// </summary>
        public static DataGridLayer FromDummy(DataSeries ds, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            DataFile df = new DataFile("");
            df.SensorName = "Dummy";
            psg.FileInfo = df;

            psg.RadarInfo = new Radar(0);

            psg.RadarInfo.AltitudeMSL = 0;
            psg.RadarInfo.AntennaHeightAGL = 0;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = 4.1;
            psg.RadarInfo.Frequency = 0;
            psg.RadarInfo.Latitude = 0;
            psg.RadarInfo.Longitude = 0;
            psg.RadarInfo.Name = "Dummy Grid";

            psg.AltitudeMSL = psg.RadarInfo.AltitudeMSL;

            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            // Initialize the grid start and end times to an arbitrary, but yet convenient and constant time
            psg.StartTime = new DateTime(2018, 1, 1);
            psg.EndTime = new DateTime(2018, 12, 31);
            // Get products from the data availible
            Dictionary<string, float> Maxima = new Dictionary<string, float>();
            psg.Units = new Dictionary<string, string>();
            psg.Units.Add("Dummy", "");
            Maxima.Add("Dummy", float.NegativeInfinity);

            psg.X_CellSize = 100;
            psg.Y_CellSize = 100;
            psg.Z_CellSize = 100;
            psg.X_Dimension = 100;
            psg.Y_Dimension = 80;
            psg.Z_Dimension = 1;

            psg.Data = new List<float[,]>();
            psg.Data.Add(new float[psg.X_Dimension, psg.Y_Dimension]);
            // Each cell holds its row-major index divided by 10. For example, i = 5 and j = 2 with
            // X_Dimension 100 give (2 * 100 + 5) / 10 = 20.5.
            for (int i = 0; i < psg.X_Dimension; i++)
                for (int j = 0; j < psg.Y_Dimension; j++)
                    psg.Data[0][i,j] = (((j * psg.X_Dimension) + i)) / 10f;

            psg.Products = Maxima.Keys.ToList();

            // Bounds: 36.5004, -103.00244,
            // 36.99302, -102.0421
            double[] SouthWest = new double[] { 36.5004, -103.00244 };
            double[] NorthEast = new double[] { 36.99302, -102.0421 };

            // The central meridian is the mid-longitude of the box: (-103.00244 + -102.0421) / 2 =
            // -102.52227.
            double Azim = SouthWest[1] + (NorthEast[1] - SouthWest[1]) / 2;

            psg.GeographicProjection = new TransverseMercator(Azim, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMajorAxis, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMinorAxis);

            // The projected south-west corner becomes the origin, so all cell offsets are measured
            // from that corner.
            psg.OriginCoordinates = psg.GeographicProjection.GetProjectedCoordinates(SouthWest[0], SouthWest[1]);

            double[] Coords = psg.GeographicProjection.GetProjectedCoordinates(NorthEast[0], NorthEast[1]);
            double X = Coords[0] - psg.OriginCoordinates[0];
            double Y = Coords[1] - psg.OriginCoordinates[1];

            // The projected width is split evenly into X_Dimension cells. Y_Dimension is then
            // recomputed as the projected height divided by that same size and truncated.
            // Y_CellSize is set equal to X_CellSize so the cells are square, which
            // TestExportGridFloat requires or it throws.
            psg.X_CellSize = X / psg.X_Dimension;
            psg.Y_Dimension = (int)(Y / psg.X_CellSize);
            psg.Y_CellSize = psg.X_CellSize;

            // Generate Geometry
            psg.GenerateGeometry(Renderer.device);

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + "0.0" + "_" + psg.RadarInfo.Name;

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            // Writes DummyGrid.flt, .hdr and .prj into the exports folder on every call.
            psg.TestExportGridFloat();

            return psg;

        }

        /// <summary>
        /// Builds a grid from the BARNES procedure. 
        /// </summary>
        public static DataGridLayer FromBarnesResults(DataSeries ds, Barnes BarnesResults, int Layer, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            psg.Generated = true;
            DataFile df = new DataFile("");
            df.SensorName = ds.SensorName;
            psg.FileInfo = df;

            // All sensor fields are copied from the first sweep of the first input volume, so that
            // single sweep describes the grid's sensor.
            Sweep s = BarnesResults.inData[0].Sweeps[0];
            psg.RadarInfo = new Radar(s.RadarInfo.Frequency);

            psg.RadarInfo.AltitudeMSL = s.RadarInfo.AltitudeMSL;
            psg.RadarInfo.AntennaHeightAGL = s.RadarInfo.AntennaHeightAGL;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = s.RadarInfo.BeamWidth;
            psg.RadarInfo.Frequency = s.RadarInfo.Frequency;
            psg.RadarInfo.Latitude = s.RadarInfo.Latitude;
            psg.RadarInfo.Longitude = s.RadarInfo.Longitude;
            psg.RadarInfo.Name = s.RadarInfo.Name + " Grid";

            // Layer is the Z index into the Barnes grid, and its altitude is the lowest layer plus
            // that many spacings. For example, 500 + 250 * 2 = 1000.
            psg.AltitudeMSL = BarnesResults.LowestLayer + (BarnesResults.ZLayerSpacing * Layer);

            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            // The time range runs from the start of the first input to the end of the last one.
            psg.StartTime = BarnesResults.inData.First().GetStartTime();
            psg.EndTime = BarnesResults.inData.Last().GetEndTime();

            psg.X_CellSize = BarnesResults.CellSize;
            psg.Y_CellSize = BarnesResults.CellSize;
            psg.Z_CellSize = BarnesResults.ZLayerSpacing;
            psg.X_Dimension = BarnesResults.CellCounts[0];
            psg.Y_Dimension = BarnesResults.CellCounts[1];
            psg.Z_Dimension = 1;

            psg.Data = new List<float[,]>();
            List<string> Prods = BarnesResults.Products.ToList();
            List<string> NewProducts = new List<string>();

            // Prods is a work list consumed until it is empty. Each pass removes one ordinary
            // product or one sine/cosine pair and fills exactly one Data layer. This keeps
            // DataLayer, Data and NewProducts aligned index for index.
            int DataLayer = 0;
            int sin_az;
            int cos_az;
            while (Prods.Count > 0)
            {
                psg.Data.Add(new float[psg.X_Dimension, psg.Y_Dimension]);
                int SpecificProduct = BarnesResults.Products.IndexOf(Prods[0]);
                string Prod = BarnesResults.Products[SpecificProduct];
                switch (Prod)
                {
                    // Combines a sine/cosine azimuth pair into one angle. Both values are divided
                    // by TrigonometryScaler, passed to atan2, converted to degrees and bounded by
                    // AngleMath.BoundAngle. For example, sine 1 and cosine 0 give 90.
                    case "% SIN_AZ %":
                        sin_az = BarnesResults.Products.IndexOf("% SIN_AZ %");
                        cos_az = BarnesResults.Products.IndexOf("% COS_AZ %");
                        for (int x = 0; x < psg.X_Dimension; x++)
                        {
                            for (int y = 0; y < psg.Y_Dimension; y++)
                            {
                                double sin_val = BarnesResults.GridValues[x, y, Layer, sin_az] / BarnesResults.TrigonometryScaler;
                                double cos_val = BarnesResults.GridValues[x, y, Layer, cos_az] / BarnesResults.TrigonometryScaler;
                                float ActVal = (float)(AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(sin_val, cos_val))));
                                psg.Data[DataLayer][x, y] = ActVal;
                            }
                        }
                        NewProducts.Add("AZIMUTH");
                        Prods.Remove("% SIN_AZ %");
                        Prods.Remove("% COS_AZ %");
                        DataLayer++;
                        break;
                    // Elevation is combined the same way but is not passed through BoundAngle, so
                    // it keeps the signed range that atan2 gives. For example, sine -0.5 and
                    // cosine 0.866 give about -30.
                    case "% SIN_EL %":
                        sin_az = BarnesResults.Products.IndexOf("% SIN_EL %");
                        cos_az = BarnesResults.Products.IndexOf("% COS_EL %");
                        for (int x = 0; x < psg.X_Dimension; x++)
                        {
                            for (int y = 0; y < psg.Y_Dimension; y++)
                            {
                                double sin_val = BarnesResults.GridValues[x, y, Layer, sin_az] / BarnesResults.TrigonometryScaler;
                                double cos_val = BarnesResults.GridValues[x, y, Layer, cos_az] / BarnesResults.TrigonometryScaler;
                                float ActVal = (float)(AngleMath.Degrees(Math.Atan2(sin_val, cos_val)));
                                psg.Data[DataLayer][x, y] = ActVal;
                            }
                        }
                        NewProducts.Add("ELEVATION");
                        Prods.Remove("% SIN_EL %");
                        Prods.Remove("% COS_EL %");
                        DataLayer++;
                        break;
                    // Any other product is copied cell by cell from the chosen Z layer, using its
                    // index in the Barnes product list.
                    default:
                        for (int x = 0; x < psg.X_Dimension; x++)
                            for (int y = 0; y < psg.Y_Dimension; y++)
                                psg.Data[DataLayer][x, y] = BarnesResults.GridValues[x, y, Layer, SpecificProduct];
                        Prods.Remove(Prod);
                        NewProducts.Add(Prod);
                        DataLayer++;
                        break;
                }
            }

            // The product list now holds AZIMUTH and ELEVATION in place of their trigonometric
            // pairs, in the order the work list produced them.
            psg.Products = NewProducts;

            // The two merged angles get the unit "deg"; every other product looks up its unit by
            // name in the Barnes units.
            psg.Units = new Dictionary<string, string>();
            foreach (var prod in psg.Products)
            {
                switch (prod)
                {
                    case "AZIMUTH":
                    case "ELEVATION":
                        psg.Units.Add(prod, "deg");
                        break;
                    default:
                        psg.Units.Add(prod, BarnesResults.Units[prod]);
                        break;
                }
            }

            psg.UpdateExtrema();

            // The projection and origin are taken straight from the Barnes run, so the cells line
            // up with its analysis grid.
            psg.GeographicProjection = BarnesResults.CoordinateSystem;

            psg.OriginCoordinates = BarnesResults.ProjectedOrigin;

            // Generate Geometry
            psg.GenerateSparseGeometry();

            psg.GenerateTextures();

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + "0.0" + "_" + psg.RadarInfo.Name;

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return psg;
        }

        /// <summary>
        /// Builds a multi-band composite grid. The band-13 dataset becomes the single value product
        /// through the single-dataset overload, and bands 2, 3 and 1 are scaled into the red, green
        /// and blue textures that Render's RGB modes draw. Each band lookup takes the first match
        /// and throws if that band is missing from the list.
        /// </summary>
        public static DataGridLayer FromSatelliteData(DataSeries ds, List<SatelliteDataset> sd, ref int CurrentOperation)
        {
            SatelliteDataset R = sd.Where(x => x.Band == 2).ToArray()[0];
            SatelliteDataset G = sd.Where(x => x.Band == 3).ToArray()[0];
            SatelliteDataset B = sd.Where(x => x.Band == 1).ToArray()[0];
            SatelliteDataset I = sd.Where(x => x.Band == 13).ToArray()[0];

            double G16_R_Max = 663.274497;
            double G16_G_Max = 441.868715;
            double G16_B_Max = 726.721072;
            double G16_Gamma = 0.3;

            // The base grid, its mesh, its value texture and the CurrentOperation handling all
            // come from the single-dataset overload.
            ProjectedSquareGrid psg = (ProjectedSquareGrid)FromSatelliteData(ds, I, ref CurrentOperation);

            // The composite names are offered as extra products next to the real one. MCPMap ties
            // both IR composites to the value product, whose palette Render uses for them.
            psg.MultiChannelProducts.Add("R+IR");
            psg.MultiChannelProducts.Add("RGB+IR");
            psg.MultiChannelProducts.Add("RGB");

            psg.MCPMap.Add("RGB+IR", psg.Products[0]);
            psg.MCPMap.Add("R+IR", psg.Products[0]);

            psg.RGBTextures = new List<TextureObject2D>();

            // Scale Red Band
            int l = R.Data.GetLength(0);
            int w = R.Data.GetLength(1);
            int i = 0;
            float[] coords = new float[l * w];
            // Each band is flattened in x * w + y order, the same layout GenerateTextures uses.
            // Each value is scaled by π times the gamma and divided by the band maximum, so a
            // value equal to the maximum gives π * 0.3 ≈ 0.942. Missing values (-infinity) become
            // 0 rather than a sentinel.
            for (int x = 0; x < l; x++)
                for (int y = 0; y < w; y++)
                {
                    float val = R.Data[x, y];
                    double tmp;
                    if (!float.IsNegativeInfinity(val))
                        tmp = (R.Data[x, y] * Math.PI * G16_Gamma) / G16_R_Max;
                    else
                        tmp = 0d;
                    coords[i++] = (float)tmp;
                }
            psg.RGBTextures.Add(TextureObject2D.FromSweepData(coords, l, w));

            // Scale Green Band
            l = G.Data.GetLength(0);
            w = G.Data.GetLength(1);
            i = 0;
            coords = new float[l * w];
            for (int x = 0; x < l; x++)
                for (int y = 0; y < w; y++)
                {
                    float val = G.Data[x, y];
                    double tmp;
                    if (!float.IsNegativeInfinity(val))
                        tmp = (G.Data[x, y] * Math.PI * G16_Gamma) / G16_G_Max;
                    else
                        tmp = 0d;
                    coords[i++] = (float)tmp;
                }
            psg.RGBTextures.Add(TextureObject2D.FromSweepData(coords, l, w));

            // Scale Blue Band
            l = B.Data.GetLength(0);
            w = B.Data.GetLength(1);
            i = 0;
            coords = new float[l * w];
            for (int x = 0; x < l; x++)
                for (int y = 0; y < w; y++)
                {
                    float val = B.Data[x, y];
                    double tmp;
                    if (!float.IsNegativeInfinity(val))
                        tmp = (B.Data[x, y] * Math.PI * G16_Gamma) / G16_B_Max;
                    else
                        tmp = 0d;
                    coords[i++] = (float)tmp;
                }
            psg.RGBTextures.Add(TextureObject2D.FromSweepData(coords, l, w));

            psg.UpdateProductLabels();

            return psg;
        }

        /// <summary>
        /// Decodes each GRIB2 message into one product, cropped to a window, on a plate carrée
        /// projection. The first message supplies the time, the cell sizes and the full grid size,
        /// and every message is read with that same window and layout. The mesh is cached in
        /// Renderer.MRMSGeometry under the sensor name and reused by later grids of that sensor.
        /// </summary>
        public static DataGridLayer FromMRMSGRIB2(DataSeries ds, List<MRMSGRIB2> GRIBs, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            psg.Generated = true;
            psg.SensorName = ds.SensorName;
            DataFile df = new DataFile("");
            df.SensorName = ds.SensorName;
            psg.FileInfo = df;

            psg.RadarInfo = new Radar(float.NegativeInfinity);

            psg.RadarInfo.AltitudeMSL = 0;
            psg.RadarInfo.AntennaHeightAGL = 0;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = float.NegativeInfinity;
            psg.RadarInfo.Frequency = float.NegativeInfinity;
            psg.RadarInfo.Latitude = 0;
            psg.RadarInfo.Longitude = 0;
            psg.RadarInfo.Name = ds.SensorName;

            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            var IDSection = GRIBs[0].IdentificationSection;
            // Start time is the reference time in the first message's identification section, and
            // the end time is one minute later.
            psg.StartTime = new DateTime(IDSection.Year, IDSection.Month, IDSection.Day, IDSection.Hour, IDSection.Minute, IDSection.Second);
            psg.EndTime = psg.StartTime.AddMinutes(1);
            
            psg.X_CellSize = GRIBs[0].GridDefinitionSection.XIncrement;
            psg.Y_CellSize = GRIBs[0].GridDefinitionSection.YIncrement;
            psg.Z_CellSize = 1;
            psg.X_Dimension = (int)GRIBs[0].GridDefinitionSection.ParallelPointCount;
            psg.Y_Dimension = (int)GRIBs[0].GridDefinitionSection.MeridianPointCount;
            psg.Z_Dimension = 1;
            
            // Crop window as {x start, y start, x end, y end} in points. It defaults to 0, 0,
            // 7000, 3500 when GetBounds returns null for the sensor name.
            int XOff = 0;
            int YOff = 0;
            int Bu = 7000;
            int Bv = 3500;
            int[] Bounds = MRMSGRIB2.GetBounds(ds.SensorName);
            if (Bounds != null)
            {
                XOff = Bounds[0];
                YOff = Bounds[1];
                Bu = Bounds[2];
                Bv = Bounds[3];
            }
            // This is a high resolution grid... we're going to get it out of here...
            if (psg.X_Dimension > 7000)
            {
                // For grids more than 7000 points wide, every window value is doubled, so the
                // defaults become 0, 0, 14000, 7000.
                XOff *= 2;
                YOff *= 2;
                Bu *= 2;
                Bv *= 2;
            }
            // The full grid size is kept for row addressing before the dimensions shrink to the
            // window's size, for example 7000 - 0 by 3500 - 0.
            int Limit_X = psg.X_Dimension;
            int Limit_Y = psg.Y_Dimension;
            psg.X_Dimension = Bu - XOff;
            psg.Y_Dimension = Bv - YOff;

            psg.Products = new List<string>();
            psg.Units = new Dictionary<string, string>();
            psg.Data = new List<float[,]>();
            psg.Minima = new Dictionary<string, float>();
            psg.Maxima = new Dictionary<string, float>();

            // Each message becomes one product named by its short name. A repeated short name
            // throws on the first dictionary Add, because Units, Minima and Maxima are keyed by
            // it.
            foreach (MRMSGRIB2 grib in GRIBs)
            {
                string product = grib.ProductInfo.ShortName;
                psg.Products.Add(product);
                psg.Units.Add(product, grib.ProductInfo.Unit);
                psg.Minima.Add(product, float.PositiveInfinity);
                psg.Maxima.Add(product, float.NegativeInfinity);

                float minimum = float.PositiveInfinity;
                float maximum = float.NegativeInfinity;
                float[,] arb = new float[psg.X_Dimension, psg.Y_Dimension];
                float refVal = grib.DataRepresentationSection.ReferenceValue;
                float bScalFact = grib.DataRepresentationSection.BinaryScaleFactor;
                float dScalFact = grib.DataRepresentationSection.DecimalScaleFactor;
                for (int y = 0; y < psg.Y_Dimension; y++)
                {
                    for (int x = 0; x < psg.X_Dimension; x++)
                    {
                        // Rows are read from the end of the image: window row y comes from image
                        // row Limit_Y - 1 - YOff - y, so grid row 0 is the last image row inside
                        // the window. Each column's bytes start at (x + XOff) times the bytes per
                        // pixel.
                        ushort val = grib.DataSection.Data.ImageData2D[Limit_Y - 1 - YOff - y][(x + XOff) * grib.DataSection.Data.BytesPerPixel];
                        // With more than one byte per pixel, two bytes are combined with the first
                        // as the high byte. For example, bytes 0x01 and 0x2C give 300.
                        if (grib.DataSection.Data.BytesPerPixel > 1)
                        {
                            val <<= 8;
                            val |= grib.DataSection.Data.ImageData2D[Limit_Y - 1 - YOff - y][((x + XOff) * grib.DataSection.Data.BytesPerPixel) + 1];
                        }
                        // Missing and uncovered points are checked on the raw value and again on
                        // the unpacked value. Either match becomes -infinity and is left out of
                        // the extrema.
                        if (val == grib.ProductInfo.NoData || val == grib.ProductInfo.NoCoverage)
                            arb[x, y] = float.NegativeInfinity;
                        else
                        {
                            // Applies GRIB2 simple unpacking: (raw * 2^binaryScale + reference) /
                            // 10^decimalScale. For example, raw 10, binary scale 0, reference 5
                            // and decimal scale 1 give 1.5.
                            arb[x, y] = (float)(((val * Math.Pow(2, bScalFact)) + refVal) / (Math.Pow(10, dScalFact)));
                            if (arb[x, y] == grib.ProductInfo.NoData || arb[x, y] == grib.ProductInfo.NoCoverage)
                            {
                                arb[x, y] = float.NegativeInfinity;
                                continue;
                            }
                            if (arb[x, y] > maximum)
                                maximum = arb[x, y];
                            if (arb[x, y] < minimum)
                                minimum = arb[x, y];
                        }
                    }
                }
                // A product with no valid points keeps +infinity as its minimum and -infinity as
                // its maximum.
                psg.Minima[product] = minimum;
                psg.Maxima[product] = maximum;
                psg.Data.Add(arb);
            }

            psg.GeographicProjection = new PlateCarree();
            // The origin is the smaller of the two longitudes and the smaller of the two latitudes
            // of the first message, plus the window offset in cells, moved back by half a cell.
            // This places each decoded point at the centre of its cell.
            psg.OriginCoordinates = new double[] { Math.Min(GRIBs[0].GridDefinitionSection.Longitude1, GRIBs[0].GridDefinitionSection.Longitude2) + (XOff * psg.X_CellSize) - (psg.X_CellSize / 2), Math.Min(GRIBs[0].GridDefinitionSection.Latitude1, GRIBs[0].GridDefinitionSection.Latitude2) + (YOff * psg.Y_CellSize) - (psg.Y_CellSize / 2) };

            // If the sensor already has a cached mesh, that mesh is reused. Otherwise one is built
            // and stored, which hands ownership to the renderer, so Dispose will not free it for
            // any grid of this sensor name.
            MeshDatasetGeometry vbo = null;
            bool hasGeometry = Renderer.MRMSGeometry.TryGetValue(ds.SensorName, out vbo);

            if (hasGeometry)
                psg.vbo = Renderer.MRMSGeometry[ds.SensorName];
            else
            {
                // Generate Geometry
                psg.GenerateSparseGeometry();
                Renderer.MRMSGeometry.Add(ds.SensorName, psg.vbo);
            }

            psg.GenerateTextures();

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + psg.AltitudeMSL.ToString() + "_" + psg.RadarInfo.Name;

            psg.GenerateDescriptionLabel();
            psg.UpdateProductLabels();

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return psg;
        }

        /// <summary>
        /// Wraps one decoded satellite dataset as a one-product grid in a geostationary projection
        /// centred on the sensor's longitude and altitude. The product name is the dataset product
        /// followed by its band in parentheses, so band 13 appends " (13)".
        /// </summary>
        public static DataGridLayer FromSatelliteData(DataSeries ds, SatelliteDataset sd, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            psg.Generated = true;
            DataFile df = new DataFile("");
            df.SensorName = ds.SensorName;
            psg.FileInfo = df;

            psg.RadarInfo = new Radar(float.NegativeInfinity);

            psg.RadarInfo.AltitudeMSL = sd.Altitude;
            psg.RadarInfo.AntennaHeightAGL = 0;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = float.NegativeInfinity;
            psg.RadarInfo.Frequency = float.NegativeInfinity;
            psg.RadarInfo.Latitude = sd.Latitude;
            psg.RadarInfo.Longitude = sd.Longitude;
            // Name takes the first six characters of the sensor name and throws for shorter names.
            // Sensor names starting with either prefix tested below have their longitude replaced
            // by a fixed value.
            psg.RadarInfo.Name = ds.SensorName.Substring(0, 6);
            if (ds.SensorName.StartsWith("GOES-W"))
                psg.RadarInfo.Longitude = -137;
            if (ds.SensorName.StartsWith("GOES-E"))
                psg.RadarInfo.Longitude = -75;

            // The layer altitude is 0, while the dataset altitude is kept in RadarInfo and used
            // again for the projection.
            psg.AltitudeMSL = 0;

            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            psg.StartTime = sd.StartTime;
            psg.EndTime = sd.EndTime;

            psg.X_CellSize = sd.X_CellSize;
            psg.Y_CellSize = sd.Y_CellSize;
            psg.Z_CellSize = 1;
            psg.X_Dimension = sd.X.Length;
            psg.Y_Dimension = sd.Y.Length;
            psg.Z_Dimension = 1;

            psg.Data = new List<float[,]>();
            // The grid shares the dataset's array: its first index runs over X and its second over
            // Y.
            psg.Data.Add(sd.Data);

            string product = sd.Product + " (" + sd.Band.ToString() + ")";
            List<string> Products = new List<string>();
            Products.Add(product);
            psg.Products = Products;

            psg.Units = new Dictionary<string, string>();
            psg.Units.Add(product, sd.Units);

            psg.UpdateExtrema();

            psg.GeographicProjection = new GeostationarySatellite(psg.RadarInfo.Longitude, sd.Altitude, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMajorAxis, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMinorAxis);

            // The origin is the first X coordinate and the last Y coordinate, each minus half of
            // its cell size; cells are counted from that corner.
            psg.OriginCoordinates = new double[] { (sd.X[0] - (sd.X_CellSize / 2)), (sd.Y[sd.Y.Length - 1] - (sd.Y_CellSize / 2)) };

            // Generate Geometry
            psg.GenerateSparseGeometry();

            psg.GenerateTextures();

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + psg.AltitudeMSL.ToString() + "_" + psg.RadarInfo.Name;

            psg.GenerateDescriptionLabel();
            psg.UpdateProductLabels();

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return psg;
        }


        /// <summary>
        /// Rebuilds one stored layer of a GURU grid file as a DualDopplerGridLayer, a type derived
        /// from this class. Its products, units and data arrays come from that layer in matching
        /// order. The position comes from the file's projected origin and a transverse Mercator on
        /// its stored central meridian, and both times are fixed to the same instant.
        /// </summary>
        public static DataGridLayer FromGURUGridFile(DataSeries ds, DataFile df, GURUGridFile ggf, int Layer, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            DualDopplerGridLayer ddgl = new DualDopplerGridLayer();
            ddgl.Type = DatasetLayerType.GeoGrid;
            ddgl.GridType = GridType.ConformalGrid;
            ddgl.Generated = true;
            ddgl.FileInfo = df;

            ddgl.RadarInfo = new Radar(float.NegativeInfinity);

            // Origin holds projected x, y and an altitude. That altitude becomes the sensor
            // altitude, while the layer's own altitude comes from LayerAltitudesMSL.
            ddgl.RadarInfo.AltitudeMSL = ggf.Origin[2];
            ddgl.RadarInfo.AntennaHeightAGL = 0;
            ddgl.RadarInfo.AntennaHeading = float.NegativeInfinity;
            ddgl.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            ddgl.RadarInfo.BeamWidth = float.NegativeInfinity;
            ddgl.RadarInfo.Frequency = float.NegativeInfinity;
            ddgl.RadarInfo.Latitude = 0;
            ddgl.RadarInfo.Longitude = ggf.LongitudeOrigin;
            ddgl.RadarInfo.Name = df.SensorName;

            ddgl.AltitudeMSL = ggf.LayerAltitudesMSL[Layer];

            if (ddgl.RadarInfo.Latitude > 90)
                ddgl.RadarInfo.Latitude -= ddgl.RadarInfo.Latitude - 90f;
            if (ddgl.RadarInfo.Latitude < -90)
                ddgl.RadarInfo.Latitude -= ddgl.RadarInfo.Latitude - -90f;
            if (ddgl.RadarInfo.Longitude > 180)
                ddgl.RadarInfo.Longitude -= 360f;
            if (ddgl.RadarInfo.Longitude < -180)
                ddgl.RadarInfo.Longitude += 360f;
            if (ddgl.RadarInfo.AltitudeMSL < -1000)
                ddgl.RadarInfo.AltitudeMSL = 0;

            ddgl.StartTime = new DateTime(1970, 1, 1);
            ddgl.EndTime = new DateTime(1970, 1, 1);

            ddgl.X_CellSize = ggf.CellSize[0];
            ddgl.Y_CellSize = ggf.CellSize[1];
            ddgl.Z_CellSize = ggf.CellSize[2];
            ddgl.X_Dimension = ggf.Dimensions[0];
            ddgl.Y_Dimension = ggf.Dimensions[1];
            ddgl.Z_Dimension = 1;

            ddgl.Data = new List<float[,]>();
            ddgl.Products = ggf.LayerProducts[Layer].ToList();
            ddgl.Units = new Dictionary<string, string>();
            for (int i = 0; i < ddgl.Products.Count; i++)
            {
                ddgl.Units.Add(ddgl.Products[i], ggf.LayerUnits[Layer][i]);
                ddgl.Data.Add(ggf.Data[Layer][i]);
            }

            ddgl.UpdateExtrema();

            ddgl.GeographicProjection = new TransverseMercator(ggf.LongitudeOrigin, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMajorAxis, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMinorAxis);

            ddgl.OriginCoordinates = ggf.Origin;

            // Generate Geometry
            ddgl.GenerateSparseGeometry();

            // Generate Textures
            ddgl.GenerateTextures();

            // Stores the indices of the U and V products, each -1 when that product is absent.
            ddgl.UProd = ddgl.Products.IndexOf("U");
            ddgl.VProd = ddgl.Products.IndexOf("V");

            ddgl.Name = ddgl.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + "0.0" + "_" + ddgl.RadarInfo.Name;

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return ddgl;
        }
        /// <summary>
        /// Builds a one-product grid from a swath text grid. Time is UnixTime seconds after the
        /// Unix epoch, with start and end at the same instant. The mesh uses only 5 steps, giving 6
        /// by 6 nodes, 25 quads and 50 triangles.
        /// </summary>
        public static DataGridLayer FromSwathASCII(DataSeries ds, DataFile df, Data_Sources.Grid.SwathASCII swath, ref int CurrentOperation)
        {
            CurrentOperation = (int)DataGridMap.Operations.LoadGrid;

            ProjectedSquareGrid psg = new ProjectedSquareGrid();
            psg.Type = DatasetLayerType.GeoGrid;
            psg.GridType = GridType.ConformalGrid;
            psg.Generated = true;
            psg.FileInfo = df;

            psg.RadarInfo = new Radar(float.NegativeInfinity);

            psg.RadarInfo.AltitudeMSL = swath.OriginAltitude;
            psg.RadarInfo.AntennaHeightAGL = 0;
            psg.RadarInfo.AntennaHeading = float.NegativeInfinity;
            psg.RadarInfo.AntennaSpeed = float.NegativeInfinity;
            psg.RadarInfo.BeamWidth = float.NegativeInfinity;
            psg.RadarInfo.Frequency = float.NegativeInfinity;
            psg.RadarInfo.Latitude = swath.OriginLatitude;
            psg.RadarInfo.Longitude = swath.OriginLongitude;
            psg.RadarInfo.Name = swath.Sensor;

            psg.AltitudeMSL = swath.OriginAltitude;

            if (psg.RadarInfo.Latitude > 90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - 90f;
            if (psg.RadarInfo.Latitude < -90)
                psg.RadarInfo.Latitude -= psg.RadarInfo.Latitude - -90f;
            if (psg.RadarInfo.Longitude > 180)
                psg.RadarInfo.Longitude -= 360f;
            if (psg.RadarInfo.Longitude < -180)
                psg.RadarInfo.Longitude += 360f;
            if (psg.RadarInfo.AltitudeMSL < -1000)
                psg.RadarInfo.AltitudeMSL = 0;

            psg.StartTime = new DateTime(1970, 1, 1).AddSeconds(swath.UnixTime);
            psg.EndTime = psg.StartTime;

            psg.X_CellSize = swath.dX;
            psg.Y_CellSize = swath.dY;
            psg.Z_CellSize = 1;
            psg.X_Dimension = swath.nX;
            psg.Y_Dimension = swath.nY;
            psg.Z_Dimension = 1;

            psg.Data = new List<float[,]>();
            psg.Products = new List<string>(new string[] { swath.Product });
            psg.Units = new Dictionary<string, string>();
            for (int i = 0; i < psg.Products.Count; i++)
            {
                psg.Units.Add(psg.Products[i], swath.Unit);
                psg.Data.Add(swath.Data);
            }

            psg.UpdateExtrema();

            // Both ellipsoid axes are enlarged by the origin altitude. The origin is the projected
            // swath origin shifted by X0 and Y0.
            psg.GeographicProjection = new TransverseMercator(swath.OriginLongitude, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMajorAxis + swath.OriginAltitude, Gavaghan.Geodesy.Ellipsoid.WGS84.SemiMinorAxis + swath.OriginAltitude);
            double[] orignLatLon = psg.GeographicProjection.GetProjectedCoordinates(swath.OriginLatitude, swath.OriginLongitude);
            psg.OriginCoordinates = new double[] { orignLatLon[0] + swath.X0, orignLatLon[1] + swath.Y0 };

            // Generate Geometry
            psg.GenerateSparseGeometry(5);

            psg.GenerateTextures();

            psg.GenerateDescriptionLabel();
            psg.UpdateProductLabels();

            psg.Name = psg.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + "0.0" + "_" + psg.RadarInfo.Name;

            CurrentOperation -= (int)DataGridMap.Operations.LoadGrid;

            return psg;
        }

        #region GenerateHexGeometry
        /// <summary>
        /// Builds the mesh only when none exists yet, then rebuilds every product texture from
        /// Data.
        /// </summary>
        protected void GenerateGeometry(SlimDX.Direct3D11.Device device)
        {
            if (vbo == null) GenerateSparseGeometry();
            RegenerateProductTextures();
        }

        protected void GenerateHexGeometry(SlimDX.Direct3D11.Device device)
        {
        }

        #endregion

        #region GenerateSparseGeometry
        /// <summary>
        /// Builds the mesh with Steps subdivisions per axis, then attaches two adjacency textures
        /// of X_Dimension bytes each. Select(x =&gt; ++x) turns every zero into 1. The next-beam
        /// array then has its last entry set to 0 and the previous-beam array its first, so 4
        /// columns give {1,1,1,0} and {0,1,1,1}.
        /// </summary>
        protected void GenerateSparseGeometry(int Steps = 1000)
        {
            vbo = BuildGeometry(Steps);

            // Sparse Geometry Beam Adjacency
            byte[] fattyAdjacency = new byte[X_Dimension].Select(x => ++x).ToArray();
            fattyAdjacency[fattyAdjacency.Length - 1] = 0;
            byte[] skinnyAdjacency = new byte[X_Dimension].Select(x => ++x).ToArray();
            skinnyAdjacency[0] = 0;

            vbo.NextBeamAdjacency = TextureObject1D.FromArray(fattyAdjacency);
            vbo.PrevBeamAdjacency = TextureObject1D.FromArray(skinnyAdjacency);
        }
        #endregion

        /// <summary>
        /// Flattens each product's [x, y] array into x * Y_Dimension + y order and uploads it as a
        /// texture, appending to TextureData without clearing it first. -infinity becomes -2.0E38
        /// and NaN becomes -3.0E38, the same values Render passes as DAT_NoData and DAT_RF. For
        /// example, with Y_Dimension 80, cell (2, 5) lands at index 165.
        /// </summary>
        protected void GenerateTextures()
        {
            int DataLength = X_Dimension * Y_Dimension;
            for (int i = 0; i < Products.Count; i++)
            {
                // 2D textures are indexed like X*YDim+Y
                float[] Raster2D = new float[DataLength];
                float[,] DataArray = Data[i];
                for (int x = 0; x < X_Dimension; x++)
                {
                    for (int y = 0; y < Y_Dimension; y++)
                    {
                        float Val = DataArray[x, y];
                        if (float.IsNegativeInfinity(Val))
                            Val = -2.000E38F;
                        if (float.IsNaN(Val))
                            Val = -3.000E38F;
                        Raster2D[x * Y_Dimension + y] = Val;
                    }
                }
                TextureData.Add(TextureObject2D.FromSweepData(Raster2D, X_Dimension, Y_Dimension));
            }
        }

        #region BuildGeometry
        /// <summary>
        /// Samples the rectangle that starts at OriginCoordinates and spans X_CellSize *
        /// X_Dimension by Y_CellSize * Y_Dimension at (Steps + 1)² nodes. Each node is unprojected
        /// to geographic coordinates, and an indexed triangle mesh is returned. A node whose
        /// unprojection gives NaN is dropped along with every quad that touches it. For example,
        /// 1000 steps over 100 cells of size 100 give a node spacing of 10.
        /// </summary>
        protected MeshDatasetGeometry BuildGeometry(int Steps = 1000)
        {
            int NodeCount_X = Steps + 1;
            int NodeCount_Y = Steps + 1;
            double Delta_X = (X_CellSize * X_Dimension) / Steps;
            double Delta_Y = (Y_CellSize * Y_Dimension) / Steps;

            // Rearrange arrays to be more easily placed into the VBO (instead of object)
            int[,] Lons = new int[NodeCount_X, NodeCount_Y];
            int[,] Lats = new int[NodeCount_X, NodeCount_Y];
            float[,] TexCoord_X = new float[NodeCount_X, NodeCount_Y];
            float[,] TexCoord_Y = new float[NodeCount_X, NodeCount_Y];
            int[,] Indicies = new int[NodeCount_X, NodeCount_Y];

            // Each vertex is four 4-byte fields: two fixed-point ints followed by two float
            // texture coordinates, 16 bytes in all.
            int VertexSize = 16;

            int ValidVertices = 0;
            // Vertex numbers are assigned in the same i-then-j order, skipping NaN nodes, that the
            // write loop below uses. This keeps each index value equal to its vertex's position in
            // the stream.
            int index = 0;

            for (int i = 0; i <= Steps; i++)
            {
                for (int j = 0; j <= Steps; j++)
                {
                    double Coord_X = OriginCoordinates[0] + (i * Delta_X);
                    double Coord_Y = OriginCoordinates[1] + (j * Delta_Y);
                    double[] lonlat = GeographicProjection.GetGeographicCoordinates(Coord_X, Coord_Y);

                    if (Double.IsNaN(lonlat[0]))
                        Indicies[i, j] = -1;
                    else
                    {
                        // Coordinates become fixed-point ints: the first is scaled by 2^32/180 and
                        // the second by 2^32/360. For example, 45 in the first gives 2^30.
                        int x = (int)(lonlat[0] * (4294967296.0 / 180.0));
                        int y = (int)(lonlat[1] * (4294967296.0 / 360.0));

                        // A second coordinate of 180 scales to 2^31, which does not fit an int.
                        // When the cast comes out with the wrong sign, the value is pinned to
                        // int.MaxValue or int.MinValue to keep the sign of the input.
                        if (y < 0 && lonlat[1] > 0)
                            y = int.MaxValue;
                        if (y > 0 && lonlat[1] < 0)
                            y = int.MinValue;

                        Lons[i, j] = x;
                        Lats[i, j] = y;
                        TexCoord_X[i, j] = (float)i / Steps;
                        TexCoord_Y[i, j] = (float)j / Steps;
                        Indicies[i, j] = index;
                        ValidVertices++;
                        index++;
                    }
                }
            }

            // The first pass only counts triangles, two for each quad whose four corners are all
            // valid, so the index stream can be sized before anything is written.
            int ActPrimitiveCount = 0;
            for (int w = 0; w < NodeCount_X - 1; w++)
            {
                for (int l = 0; l < NodeCount_Y - 1; l++)
                {
                    // if any indicie = -1 --> continue
                    if (Indicies[w, l] == -1 || Indicies[w + 1, l] == -1 || Indicies[w, l + 1] == -1 || Indicies[w + 1, l + 1] == -1)
                        continue;
                    ActPrimitiveCount += 2;
                }
            }

            // Build buffer for the dataset geometry
            DataStream Vertices = new DataStream(ValidVertices * VertexSize, false, true);
            DataStream Indexes = new DataStream(ActPrimitiveCount * 4 * 6, false, true);

            for (int i = 0; i < NodeCount_X; i++)
            {
                for (int j = 0; j < NodeCount_Y; j++)
                {
                    if (Indicies[i, j] == -1)
                    {
                        // This point is out of the coordinate system, shouldn't be shown
                        continue;
                    }
                    // The write order here fixes the vertex layout: Lats, then Lons, then the two
                    // texture coordinates.
                    Vertices.Write<int>(Lats[i, j]);
                    Vertices.Write<int>(Lons[i, j]);
                    Vertices.Write<float>(TexCoord_X[i, j]);
                    Vertices.Write<float>(TexCoord_Y[i, j]);
                }
            }

            ActPrimitiveCount = 0;
            // Polygon built clockwise
            for (int i = 0; i < NodeCount_X - 1; i++)
            {
                for (int j = 0; j < NodeCount_Y - 1; j++)
                {
                    // if any indicie = -1 --> continue
                    if (Indicies[i, j] == -1 || Indicies[i + 1, j] == -1 || Indicies[i, j + 1] == -1 || Indicies[i + 1, j + 1] == -1)
                        continue;

                    // Writes two triangles per quad, both starting at corner (i, j):
                    // (i,j)-(i,j+1)-(i+1,j+1) and (i,j)-(i+1,j+1)-(i+1,j).
                    Indexes.Write<int>(Indicies[i, j]);
                    Indexes.Write<int>(Indicies[i, j + 1]);
                    Indexes.Write<int>(Indicies[i + 1, j + 1]);
                    Indexes.Write<int>(Indicies[i, j]);
                    Indexes.Write<int>(Indicies[i + 1, j + 1]);
                    Indexes.Write<int>(Indicies[i + 1, j]);
                    ActPrimitiveCount += 2;
                }
            }
            // Both streams are rewound so the mesh reads them from the start.
            Vertices.Position = 0;
            Indexes.Position = 0;

            // ActPrimitiveCount counts triangles, and Render draws PrimitiveCount * 3 indices.
            return new MeshDatasetGeometry(16, ValidVertices, ActPrimitiveCount, Vertices, Indexes);
        }
        #endregion

        /// <summary>
        /// Disposes and clears TextureData, then rebuilds it with the same layout and sentinels as
        /// GenerateTextures. After Data changes, this leaves exactly one texture per product.
        /// </summary>
        public void RegenerateProductTextures()
        {
            ProjectedSquareGrid A = this;
            foreach (TextureObject2D tex in TextureData)
                tex.Dispose();
            TextureData.Clear();
            int DataLength = A.X_Dimension * A.Y_Dimension;
            for (int i = 0; i < Products.Count; i++)
            {
                // 2D textures are indexed like X*YDim+Y
                float[] Raster2D = new float[DataLength];
                float[,] DataArray = A.Data[i];
                for (int x = 0; x < A.X_Dimension; x++)
                {
                    for (int y = 0; y < A.Y_Dimension; y++)
                    {
                        float Val = DataArray[x, y];
                        if (float.IsNegativeInfinity(Val))
                            Val = -2.000E38F;
                        if (float.IsNaN(Val))
                            Val = -3.000E38F;
                        Raster2D[x * A.Y_Dimension + y] = Val;
                    }
                }
                TextureData.Add(TextureObject2D.FromSweepData(Raster2D, A.X_Dimension, A.Y_Dimension));
            }

        }

        /// <summary>
        /// Writes the first product to DummyGrid.flt, .hdr and .prj in the exports folder,
        /// overwriting earlier files. The header gives the origin as the lower-left corner with a
        /// single cell size, which is why non-square cells throw before anything is written.
        /// </summary>
        public void TestExportGridFloat()
        {
            if (X_CellSize != Y_CellSize)
                throw new Exception("Non-square cells not permitted!");

            string PRJ = GeographicProjection.GetPRJ();
            string DataPath = ApplicationData.Folders["Exports"] + "DummyGrid.flt";
            string HeaderPath = DataPath.Replace(".flt", ".hdr");
            string PRJPath = DataPath.Replace(".flt", ".prj");

            // Rows are written from the top (Y_Dimension - 1) down to row 0, X left to right.
            // BinaryWriter writes little-endian floats, matching the header's LSBFIRST, and
            // -infinity is written as -9999.
            var DataStream = new System.IO.BinaryWriter(new System.IO.FileStream(DataPath, System.IO.FileMode.Create));
            for (int j = Y_Dimension - 1; j >= 0; j--)
            {
                for (int i = 0; i < X_Dimension; i++)
                {
                    float Val = Data[0][i, j];
                    if (float.IsNegativeInfinity(Val))
                        DataStream.Write(-9999f);
                    else
                        DataStream.Write(Val);
                }
            }
            DataStream.Close();
            // Write header file
            var HeaderWriter = new System.IO.StreamWriter(HeaderPath);
            // Header values are plain key/value lines. The origin and cell size are written with
            // the invariant culture, so the decimal separator is always a dot.
            HeaderWriter.WriteLine("ncols         " + X_Dimension.ToString());
            HeaderWriter.WriteLine("nrows         " + Y_Dimension.ToString());
            HeaderWriter.WriteLine("xllcorner     " + OriginCoordinates[0].ToString(System.Globalization.CultureInfo.InvariantCulture));
            HeaderWriter.WriteLine("yllcorner     " + OriginCoordinates[1].ToString(System.Globalization.CultureInfo.InvariantCulture));
            HeaderWriter.WriteLine("cellsize      " + X_CellSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            HeaderWriter.WriteLine("NODATA_value  " + (-9999).ToString());
            HeaderWriter.WriteLine("byteorder     LSBFIRST");
            HeaderWriter.WriteLine("NODATA        " + (-9999).ToString());
            HeaderWriter.Close();
            // Write PRJ file
            var PRJWriter = new System.IO.StreamWriter(PRJPath);
            PRJWriter.WriteLine(PRJ);
            PRJWriter.Close();

        }

        /// <summary>
        /// Writes a stack of layers into one .ggf file named from the sensor name, with spaces
        /// turned into underscores, and the first layer's start time. Nothing is written for an
        /// empty list, a first layer that is not Generated, or uneven altitude steps. Each step
        /// from layer 1 upward must equal the step from layer 0 to 1, so 500, 750, 1000 passes and
        /// 500, 750, 1100 does not.
        /// </summary>
        public static void WriteGridFile(List<ProjectedSquareGrid> Layers)
        {
            if (Layers.Count == 0)
                return;
            if (!Layers[0].Generated)
                return;
            for (int i = 1; i < Layers.Count - 1; i++)
            {
                if (Layers[i + 1].AltitudeMSL - Layers[i].AltitudeMSL != Layers[1].AltitudeMSL - Layers[0].AltitudeMSL)
                    return;
            }
            string SensorName = Layers[0].FileInfo.SensorName;
            SensorName = SensorName.Replace(' ', '_');
            string TimeStamp = Layers[0].GetStartTime().ToString("yyyyMMdd'_'HHmmss");
            string PathName = ApplicationData.Folders["Exports"];
            PathName += SensorName + "_" + TimeStamp + ".ggf";
            BinaryWriter Writr = new DualBinaryWriter(new FileStream(PathName, FileMode.Create));
            // Write Header
            Writr.Write("GURUGridFile".ToCharArray()); // 12 Bytes (CHAR)
            Writr.Write((Int16)1); // 2 Bytes (T_INT16) // Version
            switch (Layers[0].GridType)
            {
                case GridType.ConformalDualDopplerGrid:
                    Writr.Write((Int16)2); // 2 Bytes (T_INT16) // GridType
                    break;
                case GridType.ConformalGrid:
                    Writr.Write((Int16)1); // 2 Bytes (T_INT16) // GridType
                    break;
            }

            // Strings are stored as a 32-bit length rounded up to a multiple of 4, followed by the
            // text padded with spaces to that length. For example, a 9-character name is stored as
            // 12.
            int Chars = (int)(Math.Ceiling((double)SensorName.Length / 4) * 4);
            Writr.Write(Chars); // 4 Bytes (T_INT32)
            Writr.Write(SensorName.PadRight(Chars, (char)32).ToCharArray());

            // The central meridian is read by casting the projection to TransverseMercator. Any
            // other projection throws here, after the file has already been created.
            Writr.Write(((TransverseMercator)Layers[0].GeographicProjection).LongitudeOrigin); // 8 Bytes (T_DOUBLE)

            Writr.Write(1); // 4 Bytes (T_INT32) // NumberOfLayers

            // Origin, altitude, cell sizes and dimensions are written once, taken from the first
            // layer, for all layers.
            Writr.Write(Layers[0].OriginCoordinates[0]); // 8 Bytes (T_DOUBLE)
            Writr.Write(Layers[0].OriginCoordinates[1]); // 8 Bytes (T_DOUBLE)
            Writr.Write(Layers[0].AltitudeMSL); // 8 Bytes (T_DOUBLE)

            Writr.Write(Layers[0].X_CellSize); // 8 Bytes (T_DOUBLE)
            Writr.Write(Layers[0].Y_CellSize); // 8 Bytes (T_DOUBLE)
            Writr.Write(Layers[0].Z_CellSize); // 8 Bytes (T_DOUBLE)

            Writr.Write(Layers[0].X_Dimension); // 4 Bytes (T_INT32)
            Writr.Write(Layers[0].Y_Dimension); // 4 Bytes (T_INT32)

            Writr.Write(Layers.Count); // 4 Bytes (T_INT32) // Layer Count

            // Write Layers
            for (int i = 0; i < Layers.Count; i++)
            {
                Writr.Write(Layers[i].AltitudeMSL); // 8 Bytes (T_DOUBLE)
                Writr.Write(Layers[i].Products.Count); // 4 Bytes (T_INT32)
                // Each layer's product names are written first, then its units in the same order,
                // both in the padded string form.
                for (int j = 0; j < Layers[i].Products.Count; j++)
                {
                    int Chars1 = (int)(Math.Ceiling((double)Layers[i].Products[j].Length / 4) * 4);
                    Writr.Write(Chars1);
                    Writr.Write(Layers[i].Products[j].PadRight(Chars1, (char)32).ToCharArray());
                }
                for (int j = 0; j < Layers[i].Products.Count; j++)
                {
                    int Chars1 = (int)(Math.Ceiling((double)Layers[i].Units[Layers[i].Products[j]].Length / 4) * 4);
                    Writr.Write(Chars1);
                    Writr.Write(Layers[i].Units[Layers[i].Products[j]].PadRight(Chars1, (char)32).ToCharArray());
                }
                // Each product's values are written row by row with X varying fastest, as raw
                // floats with -infinity kept as it is.
                for (int j = 0; j < Layers[i].Products.Count; j++)
                {
                    for (int k = 0; k < Layers[i].Y_Dimension; k++)
                    {
                        for (int l = 0; l < Layers[i].X_Dimension; l++)
                        {
                            Writr.Write(Layers[i].Data[j][l, k]); // 4 Bytes (T_SINGLE)
                        }
                    }
                }
            }
            Writr.Close();
        }

        #region Rendering
        /// <summary>
        /// Binds the mesh, the shader's input layout and the NoData/RF sentinels, which match those
        /// written by GenerateTextures. It then draws in one of four modes. The two IR composites
        /// combine the value texture and its palette with the RGB band textures, RGB draws only the
        /// band textures, and any other name draws that product through its colour palette. A name
        /// GetProductCode does not map draws nothing, and the composite modes need RGBTextures to
        /// have been filled.
        /// </summary>
        public override void Render(string prod, string filter)
        {
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout_Textured;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;

            // Set working mesh block
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(vbo.VertexBuffer, vbo.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(vbo.IndexBuffer, vbo.IndexBufferFormat, 0);

            // Set work data
            // Following exist in renderer
            Renderer.DAT_RF.Set(-3.000E38F);
            Renderer.DAT_NoData.Set(-2.000E38F);
            // Set data filter
            int filtInd = GetProductCode(filter);
            // The filter texture is bound only when the filter name maps to a product index.
            if (filtInd != -1)
            {
                Renderer.DAT_filterData.SetResource(TextureData[filtInd].TextureSRV);
            }

            // Set palette stuff
            if (prod == "RGB+IR")
            {
                Renderer.DAT_valueData.SetResource(TextureData[0].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);
                var palI = ColorPaletteManager.Get(Products[0]);
                Renderer.DAT_ColorSteps.SetResource(palI.ColorPalette.PaletteTexture.TextureSRV);
                Renderer.DAT_nSteps.Set(palI.ColorPalette.Values.Count);
                Renderer.DAT_UserScaler.Set((float)palI.UserScaler);
                Renderer.DAT_UserOffset.Set((float)palI.UserOffset);
                Renderer.DAT_Scaler.Set((float)palI.Scaler);
                Renderer.DAT_Offset.Set((float)palI.Offset);
                // EnableRGB selects the shader mode: 3 with all three bands, 4 for R+IR with only
                // the red band, and 0 for a single palette product.
                Renderer.DAT_EnableRGB.Set(3);
                Renderer.DAT_RData.SetResource(RGBTextures[0].TextureSRV);
                Renderer.DAT_GData.SetResource(RGBTextures[1].TextureSRV);
                Renderer.DAT_BData.SetResource(RGBTextures[2].TextureSRV);
                for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRGB_Textured.Description.PassCount; i++)
                {
                    Renderer.DAT_RenderGeographicalMeshRGBV_Textured.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    // Each pass draws every triangle, at three indices per triangle.
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "R+IR")
            {
                Renderer.DAT_valueData.SetResource(TextureData[0].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);
                var palI = ColorPaletteManager.Get(Products[0]);
                Renderer.DAT_ColorSteps.SetResource(palI.ColorPalette.PaletteTexture.TextureSRV);
                Renderer.DAT_nSteps.Set(palI.ColorPalette.Values.Count);
                Renderer.DAT_UserScaler.Set((float)palI.UserScaler);
                Renderer.DAT_UserOffset.Set((float)palI.UserOffset);
                Renderer.DAT_Scaler.Set((float)palI.Scaler);
                Renderer.DAT_Offset.Set((float)palI.Offset);
                Renderer.DAT_EnableRGB.Set(4);
                Renderer.DAT_RData.SetResource(RGBTextures[0].TextureSRV);
                for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRGB_Textured.Description.PassCount; i++)
                {
                    Renderer.DAT_RenderGeographicalMeshRGBV_Textured.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "RGB")
            {
                Renderer.DAT_EnableRGB.Set(3);
                Renderer.DAT_RData.SetResource(RGBTextures[0].TextureSRV);
                Renderer.DAT_GData.SetResource(RGBTextures[1].TextureSRV);
                Renderer.DAT_BData.SetResource(RGBTextures[2].TextureSRV);
                for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRGB_Textured.Description.PassCount; i++)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB_Textured.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else
            {
                int ProdCode = GetProductCode(prod);
                if (ProdCode != -1)
                {
                    ColorPaletteInstance palI = ColorPaletteManager.Get(prod);
                    Renderer.DAT_valueData.SetResource(TextureData[ProdCode].TextureSRV);
                    Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                    Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);
                    Renderer.DAT_EnableRGB.Set(0);
                    Renderer.DAT_nSteps.Set(palI.ColorPalette.Values.Count);
                    Renderer.DAT_ColorSteps.SetResource(palI.ColorPalette.PaletteTexture.TextureSRV);
                    Renderer.DAT_UserScaler.Set((float)palI.UserScaler);
                    Renderer.DAT_UserOffset.Set((float)palI.UserOffset);
                    Renderer.DAT_Scaler.Set((float)palI.Scaler);
                    Renderer.DAT_Offset.Set((float)palI.Offset);
                    for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshPalette_Textured.Description.PassCount; i++)
                    {
                        Renderer.DAT_RenderGeographicalMeshPalette_Textured.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                    }
                }
            }
        }

        #endregion

        #region Disposal
        /// <summary>
        /// Runs only once, guarded by the disposed flag. Data entries are released on both paths,
        /// while handle is disposed only on an explicit Dispose. Product and band textures are
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    handle.Dispose();
                }
                for (int i = 0; i < Data.Count; i++)
                {
                    Data[i] = null;
                }
                foreach (TextureObject2D tex in TextureData)
                    tex.Dispose();
                if (RGBTextures != null)
                {
                    foreach (TextureObject2D tex in RGBTextures)
                        tex.Dispose();
                }
                // Shared MRMS geometry is owned by the renderer
                bool sharedGeometry = Renderer.MRMSGeometry.ContainsKey(SensorName);
                // The mesh is freed only when this grid's SensorName is not a key in
                // Renderer.MRMSGeometry, because meshes stored there are owned by the renderer.
                if (vbo != null && !sharedGeometry)
                    vbo.Dispose();
                disposed = true;
            }
        }

        /// <summary>
        /// The finalizer is suppressed because all cleanup has already run.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ProjectedSquareGrid()
        {
            Dispose(false);
        }
        #endregion
        /// <summary>
        /// Returns 0 when no mesh has been built; a shared MRMS mesh is counted again by every grid
        /// that references it.
        /// </summary>
        public override long GetGeometryMemoryUsageBytes()
        {
            return vbo == null ? 0 : vbo.GetMemoryUsageBytes();
        }

        /// <summary>
        /// Counts only the product textures in TextureData; RGBTextures are not included in the
        /// total.
        /// </summary>
        public override long GetTextureMemoryUsageBytes()
        {
            long Value = 0;
            foreach (TextureObject2D I in this.TextureData)
                Value += I.GetMemoryUsageBytes();
            return Value;
        }
    }
}
