/*
 * Models a structured grid of quadrilateral cells. Each cell's corners are stored in the two
 * arrays connectionX and connectionY, indexed [i, j], where i steps along Y (rows) and j steps
 * along X (columns). The corners are filled either by parsing a keyword file through EnterData
 * (constant spacing, two offset vectors, or an explicit corner list) or by the static Build
 * factories, and Save writes back the same three layouts. The envelope, boundary ring and cell
 * multipolygon are computed lazily from the corners and cached in fields, so any code that moves
 * corners must clear those caches, as DistortGrid does. GetGridPoint keeps its last hit in
 * auxI/auxJ, so each search starts where the previous one ended.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using CalviNor.Utils;
using System.Linq;
using System.Threading.Tasks;
using SharpMap;
using SharpMap.Data.Providers;

using DotSpatial.Projections;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A grid with IUB by JUB cells owns corner arrays of (IUB + 1) by (JUB + 1), so cell (i, j) is
    /// bounded by corners i..i+1 and j..j+1.
    /// </summary>
    [DataContract]
    public class Grid : IGisDataItem
    {
        private        int    ilb;
        /// <summary>
        /// iub and jub hold the upper corner indices, one less than the array lengths; zero is
        /// taken as not yet set, and the Envelope and BoundaryPolygon getters then fill them from
        /// connectionX.
        /// </summary>
        private        int    iub;
        private        int    jlb;
        private        int    jub;
        private        double originX;
        private        double originY;
        /// <summary>
        /// Only grids of type ConstantSpacing use these steps; they stay 0 for other grid types.
        /// </summary>
        private        double dx = 0;
        private        double dy = 0;
        /// <summary>
        /// Angle in degrees; the builders rotate corner offsets counter-clockwise about (originX,
        /// originY) by this amount.
        /// </summary>
        private        double gridAngle;
        /// <summary>
        /// Absolute corner coordinates, including origin and rotation, with rows along i and
        /// columns along j.
        /// </summary>
        private        double[,] connectionX;
        private        double[,] connectionY;
        /// <summary>
        /// Cached result of the Geometry getter; DistortGrid clears it.
        /// </summary>
        private        GeoAPI.Geometries.IMultiPolygon geometry;
        /// <summary>
        /// Cached result of the Envelope getter; DistortGrid clears it, but assigning ConnectionX
        /// or ConnectionY does not.
        /// </summary>
        private        Envelope envelope;
        /// <summary>
        /// GetPolygon builds cells with this factory and its single-precision floating model, while
        /// BoundaryPolygon uses GeometryFactory.Default instead.
        /// </summary>
        private        GeometryFactory geoFactory = new GeometryFactory(new PrecisionModel(PrecisionModels.FloatingSingle));

        private ICoordinateTransformation _renderTransformation;

        /// <summary>
        /// Cached outer ring of the grid, cleared by DistortGrid.
        /// </summary>
        private IPolygon boundaryPolygon;

        /// <summary>
        /// COORD_TIP code: per the setter's cases, 1 WGS84, 2 UTM, 3 Lisboa Militar, 4 spherical, 5
        /// Cartesian.
        /// </summary>
        private int    coord_tip;
        /// <summary>
        /// Read and written only when coord_tip is 2, and it must be set before Coord_tip because
        /// the setter builds the UTM name from it.
        /// </summary>
        private int    utmZone;
        private string comment1;
        private string comment2;
        /// <summary>
        /// Header values copied to and from the file; the constant and vector factories set them to
        /// the envelope centre in geographic degrees.
        /// </summary>
        private double latitude;
        private double longitude;

        /// <summary>
        /// Picks how ReadGrid fills the corners, how DistortGrid rebuilds them and which block Save
        /// writes.
        /// </summary>
        private GridTypes gridType;
        /// <summary>
        /// Corner offsets from the origin before rotation: VectorX has jub + 1 entries along j and
        /// VectorY has iub + 1 along i; they are only filled for FromVector grids.
        /// </summary>
        private double[] VectorX;
        private double[] VectorY;
        /// <summary>
        /// Starting cell of the next GetGridPoint search; it persists between calls, so nearby
        /// queries in sequence need only a few steps.
        /// </summary>
        private int auxI = 0;
        private int auxJ = 0;

        public double GridAngle
        {
            get
            {
                return gridAngle;
            }
            set
            {
                gridAngle = value;
            }
        }


        public Envelope Envelope
        {

            // Only the four outer rows and columns are scanned, so the box is that of the boundary
            // ring and interior corners are never checked. For a 3 by 3 corner array this reads
            // the 12 edge entries, each corner twice.
            get
            {
                if (envelope == null)
                {
                    // Grids whose corner arrays were assigned through the ConnectionX property
                    // still have iub and jub at zero, so they are taken from the array here.
                    if (iub == 0)
                    {
                        iub = connectionX.GetUpperBound(0);
                        jub = connectionX.GetUpperBound(1);
                    }

                    if (iub == 0)
                    {
                        iub = connectionX.GetUpperBound(0);
                        jub = connectionX.GetUpperBound(1);
                    }

                    // Seeding with the opposite extremes lets the first compared corner replace
                    // all four values.
                    double minx = double.MaxValue;
                    double miny = double.MaxValue;
                    double maxx = double.MinValue;
                    double maxy = double.MinValue;
                    for (int i = 0; i <= iub; i++)
                    {
                        if (connectionX[i,0] < minx)
                            minx = connectionX[i, 0];

                        if (connectionX[i, 0] > maxx)
                            maxx = connectionX[i, 0];

                        if (connectionY[i, 0] < miny)
                            miny = connectionY[i, 0];

                        if (connectionY[i, 0] > maxy)
                            maxy = connectionY[i, 0];
                    }
                    for (int i = 0; i <= iub; i++)
                    {
                        if (connectionX[i, jub] < minx)
                            minx = connectionX[i, jub];

                        if (connectionX[i, jub] > maxx)
                            maxx = connectionX[i, jub];

                        if (connectionY[i, jub] < miny)
                            miny = connectionY[i, jub];

                        if (connectionY[i, jub] > maxy)
                            maxy = connectionY[i, jub];
                    }
                    for (int i = 0; i <= jub; i++)
                    {
                        if (connectionX[0,i] < minx)
                            minx = connectionX[0, i];

                        if (connectionX[0, i] > maxx)
                            maxx = connectionX[0, i];

                        if (connectionY[0, i] < miny)
                            miny = connectionY[0, i];

                        if (connectionY[0, i] > maxy)
                            maxy = connectionY[0, i];
                    }
                    for (int i = 0; i <= jub; i++)
                    {
                        if (connectionX[iub, i] < minx)
                            minx = connectionX[iub, i];

                        if (connectionX[iub, i] > maxx)
                            maxx = connectionX[iub, i];

                        if (connectionY[iub, i] < miny)
                            miny = connectionY[iub, i];

                        if (connectionY[iub, i] > maxy)
                            maxy = connectionY[iub, i];
                    }

                    // NetTopologySuite's Envelope takes x1, x2, y1, y2, so the X range comes
                    // before the Y range.
                    envelope = new Envelope(minx, maxx, miny, maxy);
                }

                return envelope;
            }
        }

        public int Coord_tip
        {
            get
            {
                return coord_tip;
            }
            // Setting the code also overwrites ProjProjectionString, so a custom Proj4 string must
            // be assigned after this, or coord_tip written directly as ReadGrid and the factories
            // do.
            set
            {
                coord_tip = value;

                //Proj4 Projection strings reference http://spatialreference.org/
                switch (coord_tip)
                {
                    // Codes 1 and 4 both map to geographic WGS84 and both count as geographic in
                    // GeographicCoordinates.
                    case 1: //WGS84
                        ProjProjectionString = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                        break;
                    case 2:  //UTM
                        // Only northern-hemisphere zone names are built; zone 29 gives
                        // "WGS1984UTMZone29N".
                        string Datum = "WGS1984UTMZone" + utmZone.ToString() + "N";
                        ProjectionInfo local = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(Datum);
                        // When no projection comes back for that name, the previous
                        // ProjProjectionString stays as it was.
                        if (local != null)
                            ProjProjectionString = local.ToProj4String();
                        break;
                    case 3:  //Lisboa Militar
                        ProjProjectionString = "+x_0=200180.598 +y_0=299913.01 +lat_0=39.6666666666667 +lon_0=-8.13190611111111 +proj=tmerc +a=6378388 +b=6356911.94612795 +no_defs";
                        break;
                    case 4: //SPHERICAL
                        ProjProjectionString = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                        break;
                    // Cartesian and unknown codes clear the projection, so Save then writes no
                    // PROJ4_STRING line.
                    case 5:
                        //Cartesian
                        ProjProjectionString = null;
                        break;
                    default:
                        //Do not know what to input
                        ProjProjectionString = null;
                        break;
                }
            }
        }

        public int UtmZone
        {
            get
            {
                return utmZone;
            }
            set
            {
                utmZone = value;
            }
        }

        /// <summary>
        /// Save replaces an empty value with a fixed placeholder, both in the file and in the
        /// field.
        /// </summary>
        public string Comment1
        {
            get
            {
                return comment1;
            }

            set
            {
                comment1 = value;
            }

        }

        public string Comment2
        {
            get
            {
                return comment2;
            }
            set
            {
                comment2 = value;
            }

        }

        /// <summary>
        /// Set by the file constructor and used by the parameterless Save as the output path.
        /// </summary>
        public string FileName { get; set; }

        public GisDataItemTypes GisDataItemType
        {
            get
            {
                return GisDataItemTypes.Grid;
            }
        }

        public double OriginX
        {
            get
            {
                return originX;
            }
            set
            {
                originX = value;
            }
        }

        public double OriginY
        {
            get
            {
                return originY;
            }
            set
            {
                originY = value;
            }
        }


        /// <summary>
        /// Has no setter; it changes only through ReadGrid, the constant factory or DistortGrid.
        /// </summary>
        public double Dx
        {
            get
            {
                return dx;
            }
        }

        public double Dy
        {
            get
            {
                return dy;
            }
        }

        public GridTypes GridType
        {
            get
            {
                return gridType;
            }
            set
            {
                gridType = value;
            }

        }

        /// <summary>
        /// Comes from the array's lower bound, which is 0 for every array created here, not the ILB
        /// value in the file; -1 means no corners are loaded.
        /// </summary>
        public int ILB
        {
            get
            {
                if(connectionX!=null)
                    return connectionX.GetLowerBound(0);
                else
                    return -1;
            }
        }

        /// <summary>
        /// Upper corner index along i, which also equals the number of cells along i, since cells
        /// run from 0 to IUB - 1.
        /// </summary>
        public int IUB
        {
            get
            {
                if (connectionX != null)
                    return connectionX.GetUpperBound(0);
                else
                    return -1;
            }
        }

        public int JLB
        {
            get
            {
                if (connectionX != null)
                    return connectionX.GetLowerBound(1);
                else
                    return -1;
            }
        }

        public int JUB
        {
            get
            {
                if (connectionX != null)
                    return connectionX.GetUpperBound(1);
                else
                    return -1;
            }
        }

        /// <summary>
        /// Gives connectionX as a jagged array through the ConvertMultiDimensionalToJagged
        /// extension; the rectangular ConnectionX itself carries IgnoreDataMember.
        /// </summary>
        public double[][] ConnectionXJSON
        {
            get
            {
                return connectionX.ConvertMultiDimensionalToJagged();
            }
        }

        [IgnoreDataMember]
        public double[,] ConnectionX
        {
            get
            {
                return connectionX;
            }
            // Replacing the array does not update iub/jub or clear the envelope, boundary or
            // geometry caches.
            set
            {
                connectionX = value;
            }
        }

        public double[][] ConnectionYJSON
        {
            get
            {
                return connectionY.ConvertMultiDimensionalToJagged();
            }
        }

        [IgnoreDataMember]
        public double[,] ConnectionY
        {
            get
            {
                return connectionY;
            }
            set
            {
                connectionY = value;
            }
        }

        [IgnoreDataMember]
        [Obsolete("Use Center and GetPolygon instead.")]
        public GeoAPI.Geometries.IMultiPolygon Geometry
        {
            // Builds one polygon per cell, row by row with i outer, so IUB 2 and JUB 3 give 6
            // cells ordered (0,0), (0,1), (0,2), (1,0) and so on; the result is cached until
            // DistortGrid.
            get
            {
                if (geometry == null)
                {
                    IPolygon[] cells = new IPolygon[IUB * JUB];

                    int index = 0;

                    for (int i = 0; i < IUB; ++i)
                    {
                        for (int j = 0; j < JUB; ++j)
                        {
                            cells[index] = GetPolygon(i, j);
                            index++;
                        }
                    }

                    geometry = new MultiPolygon(cells);

                }

                return geometry;
            }
        }

        [IgnoreDataMember]
        public IPolygon BoundaryPolygon
        {
            // The ring runs along row 0 by increasing j, up column jub, back along row iub, then
            // down column 0 to the start, giving 2*(iub + jub) + 1 points. With iub = jub = 1 it
            // yields corners (0,0), (0,1), (1,1), (1,0), (0,0), which is closed.
            get
            {
                if (boundaryPolygon == null)
                {
                    if (iub == 0)
                    {
                        iub = connectionX.GetUpperBound(0);
                        jub = connectionX.GetUpperBound(1);
                    }
                    
                    if(iub == 0)
                    {
                        iub = connectionX.GetUpperBound(0);
                        jub = connectionX.GetUpperBound(1);
                    }

                    IList <Coordinate> polyPoints = new List<Coordinate>();
                    
                    for (int i = 0; i <= jub; i++)
                        polyPoints.Add(new Coordinate(connectionX[0,i], connectionY[0,i]));

                    for (int i = 1; i <= iub; i++)
                        polyPoints.Add(new Coordinate(connectionX[i, jub], connectionY[i, jub]));

                    for (int i = jub - 1; i >= 0; i--)
                        polyPoints.Add(new Coordinate(connectionX[iub, i], connectionY[iub, i]));

                    for (int i = iub - 1; i >= 0; i--)
                        polyPoints.Add(new Coordinate(connectionX[i, 0], connectionY[i, 0]));

                    boundaryPolygon = GeometryFactory.Default.CreatePolygon(polyPoints.ToArray());


                }

                return boundaryPolygon;
            }
        }

        /// <summary>
        /// Averages the four corners of cell (i, j), so i must be below IUB and j below JUB.
        /// Corners (0,0), (2,0), (2,1) and (0,1) give centre (1, 0.5).
        /// </summary>
        public Coordinate GetCenter(int i, int j)
        {
            return new Coordinate((connectionX[i, j] + connectionX[(i + 1), j] + connectionX[(i + 1), (j + 1)] + connectionX[i, (j + 1)]) / 4, (connectionY[i, j] + connectionY[(i + 1), j] + connectionY[(i + 1), (j + 1)] + connectionY[i, (j + 1)]) / 4);
        }

        /// <summary>
        /// Per-cell flags held for callers; nothing in this class reads or fills them.
        /// </summary>
        private bool[,] definedCells;

        [IgnoreDataMember]
        public bool[,] DefinedCells { get => definedCells; set => definedCells = value; }

        [IgnoreDataMember]
        public double MinGridSpacing
        {
            // Compares adjacent cell centres: X differences between column neighbours in a row and
            // Y differences between row neighbours in a column, so on a rotated grid only those
            // components are measured. When no pairs exist, such as a 1 by 1 grid, Double.MaxValue
            // is returned.
            get
            {
                Double minSpacing = Double.MaxValue;

                for (int i = 0; i < IUB; i++)
                {
                    // j stops at JUB - 2, so the pair (j, j + 1) never goes past the last cell JUB
                    // - 1.
                    for (int j = 0; j < JUB-1; j++)
                    {
                        
                        if (Math.Abs(GetCenter(i, j + 1).X - GetCenter(i, j).X) < minSpacing)
                            minSpacing = Math.Abs(GetCenter(i, j + 1).X - GetCenter(i, j).X);


                    }
                }

                for (int i = 0; i < IUB-1; i++)
                {
                    for (int j = 0; j < JUB ; j++)
                    {

                        if (Math.Abs(GetCenter(i+1, j).Y - GetCenter(i, j).Y) < minSpacing)
                            minSpacing = Math.Abs(GetCenter(i + 1, j).Y - GetCenter(i, j).Y);


                    }
                }

                return minSpacing;
            }
        }

        [IgnoreDataMember]
        public double MaxGridSpacing
        {
            // Same pairs as MinGridSpacing but keeps the largest; with no pairs it returns
            // Double.MinValue, the most negative double.
            get
            {
                Double maxSpacing = Double.MinValue;

                for (int i = 0; i < IUB; i++)
                {
                    for (int j = 0; j < JUB - 1; j++)
                    {

                        if (Math.Abs(GetCenter(i, j + 1).X - GetCenter(i, j).X) > maxSpacing)
                            maxSpacing = Math.Abs(GetCenter(i, j + 1).X - GetCenter(i, j).X);


                    }
                }

                for (int i = 0; i < IUB - 1; i++)
                {
                    for (int j = 0; j < JUB; j++)
                    {

                        if (Math.Abs(GetCenter(i + 1, j).Y - GetCenter(i, j).Y) > maxSpacing)
                            maxSpacing = Math.Abs(GetCenter(i + 1, j).Y - GetCenter(i, j).Y);


                    }
                }

                return maxSpacing;
            }
        }

        public bool GeographicCoordinates
        {
            get
            {
                // Codes 1 and 4 are the two that the Coord_tip setter maps to geographic WGS84.
                if (coord_tip == 1 || coord_tip == 4)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Optional time stamp carried for callers; no method here reads it.
        /// </summary>
        private DateTime? instant;

        [IgnoreDataMember]
        public DateTime? Instant { get => instant; set => instant = value; }

        /// <summary>
        /// Leaves the corner arrays null; the factories and ReadGrid allocate them before building.
        /// </summary>
        public Grid()
        {

        }

        /// <summary>
        /// Constructor from file.
        /// </summary>
        /// <param name="GridFile">Path to file.</param>
        public Grid(string GridFile)
            : this()
        {
            // FileName is set before parsing, and any failure in opening or parsing is rethrown as
            // InvalidDataException with the original as inner exception.
            FileName = GridFile;
            try
            {
                using (EnterData edata = new EnterData(GridFile, FileAccess.Read, true))
                {
                    ReadGrid(edata);
                }
            }
            catch (Exception ex)
            {
                //not using Valid because this is a shared project
                throw new InvalidDataException(string.Format("The specified file {0} is not a valid grid file", GridFile), ex);
            }

        }

        /// <summary>
        /// Constructor from an EnterData structure.
        /// </summary>
        /// <param name="EnterData">EnterData structure.</param>
        public Grid(EnterData EnterData)
            : this()
        {
            // The caller keeps ownership of the EnterData and must dispose it; exceptions pass
            // through unchanged.
            try
            {
                ReadGrid(EnterData);
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Reads the grid from a Grid DataFile string.
        /// </summary>
        /// <param name="GF"></param>
        public void ReadGridFromString(string GF)
        {
            // The text is encoded with Encoding.Default, the platform's default encoding, before
            // EnterData parses it as if it came from a file.
            MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(GF));

            ReadGrid(new EnterData(new StreamReader(ms)));
            ms.Dispose();
        }


        /// <summary>
        /// Reads header keywords, then the dimensions, then exactly one corner layout, and sets
        /// gridType to match the layout found.
        /// </summary>
        private void ReadGrid(EnterData GF)
        {
            GF.GetData("COMENT1", ref comment1);
            GF.GetData("COMENT2", ref comment2);

            GF.GetData("LATITUDE", ref latitude);
            GF.GetData("LONGITUDE", ref longitude);

            // The Proj4 string is read before COORD_TIP so that an explicit string in the file
            // wins over the one the Coord_tip setter would derive.
            string proj4string = String.Empty;
            GF.GetData("PROJ4_STRING", ref proj4string);
            this.ProjProjectionString = proj4string;

            int tip = 0;
            GF.GetData("COORD_TIP", ref tip);

            // ZONE is read before the code is applied, because the setter's UTM branch needs
            // utmZone already set.
            if (tip == 2)
                GF.GetData("ZONE", ref utmZone);

            // The field is written directly so that, when the file carries a PROJ4_STRING, the
            // setter does not overwrite it; only an empty string falls through to the setter.
            coord_tip = tip;

            if (String.IsNullOrEmpty(proj4string))
            {
                Coord_tip = tip;
            }

            IList<int> Ilb_Iub = new List<int>();
            IList<int> Jlb_Jub = new List<int>();

            // Only the second value of each pair is used, as the upper index. "ILB_IUB 1 40" gives
            // iub 40, corner arrays of 41 rows and 40 cells along i; a list with fewer than two
            // entries throws.
            GF.GetData("ILB_IUB", ref Ilb_Iub);
            GF.GetData("JLB_JUB", ref Jlb_Jub);

            ilb = Ilb_Iub[0];
            iub = Ilb_Iub[1];
            jlb = Jlb_Jub[0];
            jub = Jlb_Jub[1];

            IList<double> origin = new List<double>();
            GF.GetData("ORIGIN", ref origin);
            originX = origin[0];
            originY = origin[1];

            GF.GetData("GRID_ANGLE", ref gridAngle);

            //connection arrays have one number more than the center
            connectionX = new double[iub + 1, jub + 1];
            connectionY = new double[iub + 1, jub + 1];

            //Variable to store if the grid Is Constant Spacing
            bool constantSpacingX = false;
            bool constantSpacingY = false;

            

            GF.GetData("CONSTANT_SPACING_X", ref constantSpacingX);
            GF.GetData("CONSTANT_SPACING_Y", ref constantSpacingY);
            
            // A constant grid needs both flags to be true; with only one set, the file is read as
            // vectors or corners instead.
            if (constantSpacingX && constantSpacingY)
            {
                //The grid is a constant spaced grid
                GF.GetData("DX", ref dx);
                GF.GetData("DY", ref dy);

                BuildConstantGrid();

                gridType = GridTypes.ConstantSpacing;
            }
            else
            {
                //Is the grid built from two vectors
                bool fromVector = false;
                bool byy = false;

                // Both the XX and YY blocks must be found to use vectors; the buffer is rewound
                // between the two searches so the second does not start where the first stopped.
                fromVector = GF.ExtractBlock("<BeginXX>", "<EndXX>");
                GF.RewindBuffer();
                byy = GF.ExtractBlock("<BeginYY>", "<EndYY>");

                if ((fromVector && byy))
                {
                    BuildGridFromVectors(GF);
                    gridType = GridTypes.FromVector;
                }

                else
                {
                    //Check if grid is from corner
                    BuildGridFromCorner(GF);

                    gridType = GridTypes.Generic;
                }

            }
        }

        /// <summary>
        /// Build a Constant spaced grid
        /// 
        ///This method considers dx, dy, the origin and the angle.
        /// </summary>
        public void BuildConstantGrid()
        {
            //For every Value in X axis
            if (gridAngle == 0)
            {
                // Each parallel iteration writes only its own row i, so no two iterations touch
                // the same entry.
                Parallel.For(0, iub + 1, i =>
                {
                    for (int j = 0; j <= jub; j++)
                    {
                        connectionX[i, j] = originX + dx * j;
                        connectionY[i, j] = originY + dy * i;
                    }//for
                }); //Parallel

            }
            else
            {
                //Convert angle to radian
                double teta = gridAngle * (Math.PI / 180);

                //Generate Rotation Matrix
                double A11 = Math.Cos(teta);
                // -cos(pi/2 - teta) equals -sin(teta) and sin(pi/2 - teta) equals cos(teta), so
                // this is the usual counter-clockwise rotation. At 90 degrees with dx 10, corner
                // (i 0, j 1) lands at (originX, originY + 10).
                double A12 = -Math.Cos(0.5 * Math.PI - teta);
                double A21 = Math.Sin(teta);
                double A22 = Math.Sin(0.5 * Math.PI - teta);

                Parallel.For(0, iub + 1, i =>
                {
                    for (int j = 0; j <= jub; j++)
                    {
                        connectionX[i, j] = originX + A11 * dx * j + A12 * dy * i;
                        connectionY[i, j] = originY + A21 * dx * j + A22 * dy * i;
                    }//for
                }); //Parallel
            }


        }

        /// <summary>
        /// Builds a Varying Spaced Grid from a X and Y Vector
        /// 
        /// 
        /// This method takes the existing vectors voor X and Ys, the origin and the angle.
        /// 
        /// </summary>
        /// <param name="GF"></param>
        private void BuildGridFromVectors(EnterData GF)
        {
            // The block is extracted again because ReadGrid's search left the buffer after the YY
            // block.
            GF.RewindBuffer();
            GF.ExtractBlock("<BeginXX>", "<EndXX>");

            EnterDataBlock limits = GF.GetReadingLimits();

            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";

            // Each line between the markers holds one offset; more lines than jub + 1 overflow the
            // array, and fewer leave the remaining offsets at 0.
            VectorX = new double[jub + 1];

            //Fills the VectorX 
            {
                int j = 0;

                for (int i = limits.StartLine; i <= limits.EndLine; i++)
                {
                    VectorX[j] = EnterData.ConvertToDouble(GF.GetFullLine(i));
                    j++;
                }
            }

            GF.RewindBuffer();
            GF.ExtractBlock("<BeginYY>", "<EndYY>");

            limits = GF.GetReadingLimits();

            VectorY = new double[iub + 1];

            //Fills the VectorY
            {
                int j = 0;

                for (int i = limits.StartLine; i <= limits.EndLine; i++)
                {
                    VectorY[j] = EnterData.ConvertToDouble(GF.GetFullLine(i));
                    j++;
                }
            }

            BuildVariableGrid();
        }

        /// <summary>
        /// Here j walks rows (i in the arrays) and i walks columns. Origin (0,0), VectorX {0, 10,
        /// 30} and VectorY {0, 5} give corner [1, 2] = (30, 5); at 90 degrees the same corner
        /// becomes (-5, 30).
        /// </summary>
        private void BuildVariableGrid()
        {
            if (gridAngle == 0)
            {
                for (int j = 0; j <= iub; j++)
                {
                    for (int i = 0; i <= jub; i++)
                    {
                        connectionX[j, i] = originX + VectorX[i];
                        connectionY[j, i] = originY + VectorY[j];
                    }//for
                }


            }
            else
            {

                //converts angle to radians
                double angle = gridAngle * (Math.PI / 180);

                //Create rotated grid
                for (int j = 0; j <= iub; j++)
                {
                    for (int i = 0; i <= jub; i++)
                    {
                        double xVector = VectorX[i];
                        double yVector = VectorY[j];

                        //Applies the rotation matrix
                        connectionX[j, i] = originX + (xVector * Math.Cos(angle) - yVector * Math.Sin(angle));
                        connectionY[j, i] = originY + (xVector * Math.Sin(angle) + yVector * Math.Cos(angle));

                    }
                }

            }
        }

        /// <summary>
        /// Builds a Grid from a CornersXY, also reads Origin and Angle but does not use this data
        /// </summary>
        /// <param name="GF"></param>
        private void BuildGridFromCorner(EnterData GF)
        {
            // The closing marker uses a backslash, matching what Save writes for Generic grids.
            GF.RewindBuffer();
            GF.ExtractBlock("<CornersXY>", @"<\CornersXY>");

            EnterDataBlock limits = GF.GetReadingLimits();

            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";

            // Corners are read row-major, with i outer and j inner, one "x y" line each, so (iub +
            // 1) * (jub + 1) consecutive lines are consumed from the block start.
            int lineIndex = limits.StartLine;

            char[] space = { ' ' };

            //Fills the XY Matrixes
            for (int i = 0; i <= iub; i++)
            {
                for (int j = 0; j <= jub; j++)
                {
                    string currentLines = GF.GetFullLine(lineIndex);

                    // Only spaces separate the fields, and any tokens after the second are
                    // ignored.
                    string[] splittedLine = currentLines.Split(space, StringSplitOptions.RemoveEmptyEntries);

                    connectionX[i, j] = EnterData.ConvertToDouble(splittedLine[0]);
                    connectionY[i, j] = EnterData.ConvertToDouble(splittedLine[1]);

                    lineIndex++;
                }
            }
        }

        /// <summary>
        /// Gets a Clockwise Polygon from the connection matrix
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public IPolygon GetPolygon(int i, int j)
        {
            // Corners go (i,j), (i+1,j), (i+1,j+1), (i,j+1); with X along j and Y along i
            // increasing this runs up, right, then down. Both indices must stay below IUB and JUB
            // respectively.
            Coordinate[] cellArray = new Coordinate[5];

            //Clockwise Polygon
            cellArray[0] = new Coordinate(connectionX[i, j], connectionY[i, j]);
            cellArray[1] = new Coordinate(connectionX[i + 1, j], connectionY[i + 1, j]);
            cellArray[2] = new Coordinate(connectionX[i + 1, j + 1], connectionY[i + 1, j + 1]);
            cellArray[3] = new Coordinate(connectionX[i, j + 1], connectionY[i, j + 1]);
            cellArray[4] = new Coordinate(connectionX[i, j], connectionY[i, j]); //has to have the same matching point at the last point


            ILinearRing ring = geoFactory.CreateLinearRing(cellArray);
            return geoFactory.CreatePolygon(ring, null);
        }

        /// <summary>
        /// Calculates the Center Point of a given Cell
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public IPoint CenterPoint(int i, int j)
        {
            // Wraps GetCenter in a point built with NetTopologySuite's default factory rather than
            // geoFactory.
            return new Point(GetCenter(i, j));
        }

        /// <summary>
        /// Get the corresponding gridpoint for the point
        /// </summary>
        /// <param name="p">Point to search, comes as a Nettopology point</param>
        /// <returns></returns>
        public GridPoint GetGridPoint(IPoint p)
        {
            return GetGridPoint(p.Coordinate);
        }

        /// <summary>
        /// Get the corresponding gridpoint for the point
        /// </summary>
        /// <param name="p">Coordinate to search</param>
        /// <returns></returns>
        public GridPoint GetGridPoint(GeoAPI.Geometries.Coordinate p)
        {
            // The fast axis walk runs only for unrotated constant or vector grids, where cell
            // edges line up with the axes. Each step moves one cell along j when X lies past the
            // midpoint of the cell's left or right edge, and only otherwise one cell along i by Y.
            // Left edge at x 30, right at 40 and p.X 55 move auxJ up by one.
            if (Math.Abs(GridAngle) < 0.00001 && GridType != GridTypes.Generic)
            {
                int numTries = 0;
                while (true)
                {
                    if (GetPolygon(auxI, auxJ).Intersects(new Point(p)))
                        return new GridPoint(this, auxI, auxJ);


                    int oldI = auxI;
                    int oldJ = auxJ;

                    // Look in x direction
                    bool moveIJ = false;
                    if (auxJ > 0 && p.X <= 0.5 * (ConnectionX[auxI, auxJ] + ConnectionX[auxI + 1, auxJ]))
                    {
                        auxJ = auxJ - 1;
                        moveIJ = true;
                    }
                    else
                    {
                        if (auxJ < JUB - 1 && p.X > 0.5 * (ConnectionX[auxI, auxJ + 1] + ConnectionX[auxI + 1, auxJ + 1]))
                        {
                            auxJ = auxJ + 1;
                            moveIJ = true;
                        }
                    }

                    // Look in y direction
                    if (!moveIJ)
                    {
                        if (auxI > 0 && p.Y <= 0.5 * (ConnectionY[auxI, auxJ] + ConnectionY[auxI, auxJ + 1]))
                            auxI = auxI - 1;
                        else
                        {
                            if (auxI < IUB - 1 && p.Y > 0.5 * (ConnectionY[auxI + 1, auxJ] + ConnectionY[auxI + 1, auxJ + 1]))
                                auxI = auxI + 1;
                        }
                    }

                    numTries++;

                    // After IUB + JUB steps without a hit, the nearest-centre search below takes
                    // over from the current cell.
                    if (numTries > IUB + JUB)
                    {
                        //Point was not found this way, look using the nearest cell centres
                        break;
                    }

                    // No move in either direction means the point lies outside the grid beyond
                    // this cell, so null is returned without trying the centre search.
                    if (oldI == auxI && oldJ == auxJ)
                    {

                        //If the coordinate is outside the grid return null;
                        return null;
                    }
                }
            }

            // Walks to whichever cell of the 3 by 3 neighbourhood, including the current one, has
            // its centre nearest to p, until the current cell is the nearest. This also handles
            // rotated and generic grids.
            while (true)
            {
                if (GetPolygon(auxI, auxJ).Intersects(new Point(p)))
                    return new GridPoint(this, auxI, auxJ);

                double minDistance = double.MaxValue;
                int newI = auxI;
                int newJ = auxJ;
                for (int checkI = -1; checkI <= 1; checkI++)
                {
                    for (int checkJ = -1; checkJ <= 1; checkJ++)
                    {
                        // Candidates are limited to valid cell indices, 0 to IUB - 1 and 0 to JUB
                        // - 1.
                        if (auxI + checkI >= 0 && auxI + checkI < IUB
                            && auxJ + checkJ >= 0 && auxJ + checkJ < JUB)
                        {
                            double tempDistance = p.Distance(GetCenter(auxI + checkI, auxJ + checkJ));

                            if (tempDistance < minDistance)
                            {
                                minDistance = tempDistance;
                                newI = auxI + checkI;
                                newJ = auxJ + checkJ;
                            }
                        }
                    }
                }

                if (newI == auxI && newJ == auxJ)
                {
                    // A point just outside the cell is accepted within sqrt(area) * 1e-5; a 100 by
                    // 100 cell of area 10000 allows 0.001.
                    IPolygon currentCell = GetPolygon(auxI, auxJ);

                    //Since it is comparing doubles
                    if (currentCell.Distance(new Point(p)) < Math.Sqrt(currentCell.Area) * 10E-6)
                        return new GridPoint(this, auxI, auxJ);
                    else
                        return null;
                }

                auxI = newI;
                auxJ = newJ;
            }
        }

        /// <summary>
        /// Returns corner index ranges covering env, widened by one on each side and clamped to
        /// 0..JUB and 0..IUB. Columns are tested on the first and last row only, and rows on the
        /// first and last column, with X taken as growing with j and Y with i. Corner X 0, 10, 20,
        /// 30, 40 and env X 25..32 give minJ 2 and maxJ 4.
        /// </summary>
        public void GetSubGridIndex(IEnvelope env, out int minI, out int maxI, out int minJ, out int maxJ)
        {
            minJ = 0;
            while (minJ <= JUB && ConnectionX[0, minJ] < env.MinX && ConnectionX[IUB, minJ] < env.MinX)
                minJ += 1;
            minJ = Math.Max(0, minJ - 1);

            maxJ = JUB;
            while (maxJ >= 0 && ConnectionX[0, maxJ] > env.MaxX && ConnectionX[IUB, maxJ] > env.MaxX)
                maxJ -= 1;
            maxJ = Math.Min(JUB, maxJ + 1);


            minI = 0;
            while (minI <= IUB && ConnectionY[minI, 0] < env.MinY && ConnectionY[minI, JUB] < env.MinY)
                minI += 1;
            minI = Math.Max(0, minI - 1);

            maxI = IUB;
            while (maxI >= 0 && ConnectionY[maxI, 0] > env.MaxY && ConnectionY[maxI, JUB] > env.MaxY)
                maxI -= 1;
            maxI = Math.Min(IUB, maxI + 1);

        }

        /// <summary>
        /// Applies a Linear Distortion to the grid, considers the xFactor and the YFactor
        /// </summary>
        /// <param name="xFactor"></param>
        /// <param name="yFactor"></param>
        public void DistortGrid(double xFactor, double yFactor)
        {
            // Constant and vector grids scale spacing or offsets, so the origin stays fixed.
            // Generic grids scale absolute coordinates about (0, 0), and OriginX/OriginY are not
            // updated. VariableMercator has no case, so only the caches are cleared. dx 10 with
            // xFactor 2 becomes 20.
            switch (gridType)
            {
                case GridTypes.ConstantSpacing:
                    dx = dx * xFactor;
                    dy = dy * yFactor;
                    this.BuildConstantGrid();
                    break;

                case GridTypes.FromVector:

                    for (int i = 0; i < JUB + 1; i++)
                        VectorX[i] = VectorX[i] * xFactor;

                    for (int i = 0; i < IUB + 1; i++)
                        VectorY[i] = VectorY[i] * yFactor;

                    this.BuildVariableGrid();

                    break;

                case GridTypes.Generic:
                    for (int i = 0; i <= iub; i++)
                    {
                        for (int j = 0; j <= jub; j++)
                        {
                            connectionX[i, j] = connectionX[i, j] * xFactor;
                            connectionY[i, j] = connectionY[i, j] * yFactor;
                        }
                    }
                    break;
            }

            // Cell geometry, the envelope and the boundary depend on the corners, so all three caches are dropped.
            geometry = null;
            envelope = null;
            boundaryPolygon = null;
        }

        public void Save()
        {
            // Writes through the given EnterData and then commits it with Edata.Save inside the
            // using block.
            using (EnterData Edata = new EnterData(FileName, FileAccess.Write, true))
            {
                Save(Edata);
                Edata.Save();
            }
        }

        public string SerializeToString()
        {
            // Writes to a temporary file, reads it back as text and deletes it, so the string
            // matches what Save would write to disk.
            string temp = Path.GetTempFileName();
            using (EnterData Edata = new EnterData(temp, FileAccess.Write, true))
            {
                Save(Edata);
                Edata.Save();
            }
            string g = File.ReadAllText(temp);
            File.Delete(temp);

            return g;
        }

        /// <summary>
        /// Writes the header, the dimensions, then one block matching gridType; ReadGrid reads the
        /// same keywords back.
        /// </summary>
        public void Save(EnterData NewFile)
        {

            //Using proj4
            if (!String.IsNullOrEmpty(ProjProjectionString))
            {
                NewFile.WriteLine("PROJ4_STRING", ProjProjectionString);
            }

            // Reading Envelope also fills iub/jub when they are zero, which the Generic branch's
            // loops below depend on.
            Envelope newEnvelope = Envelope; //Gets the envelope

            #region coordinates

            if (String.IsNullOrEmpty(comment1)) comment1 = "Comment 1";
            if (String.IsNullOrEmpty(comment2)) comment2 = "Comment 2";

            NewFile.WriteLine("COMENT1", comment1);
            NewFile.WriteLine("COMENT2", comment2);

            NewFile.WriteLine("LATITUDE", latitude);
            NewFile.WriteLine("LONGITUDE", longitude);

            #endregion

            #region Dimensions

            NewFile.WriteLine("COORD_TIP", coord_tip);

            if (coord_tip == 2)
                NewFile.WriteLine("ZONE", utmZone);

            //Mohid Input is always a Window with 0,0 origin, there
            //is no support for origin different than 1,1.
            NewFile.WriteLine("ILB_IUB", 1.ToString() + " " + connectionX.GetUpperBound(0)); //yDim
            NewFile.WriteLine("JLB_JUB", 1.ToString() + " " + connectionX.GetUpperBound(1)); //xDim

            NewFile.WriteLine("ORIGIN", originX.ToString() + " " + originY.ToString()); //origin

            NewFile.WriteLine("GRID_ANGLE", gridAngle);

            #endregion

            #region Grid

            // VariableMercator has no case, so no corner data is written for it.
            switch (gridType)
            {
                case GridTypes.ConstantSpacing:

                    NewFile.WriteLine("CONSTANT_SPACING_X", true);
                    NewFile.WriteLine("CONSTANT_SPACING_Y", true);
                    NewFile.WriteLine("DX", dx);
                    NewFile.WriteLine("DY", dy);

                    break;

                case GridTypes.FromVector:


                    NewFile.WriteLine("<BeginXX>");
                    for (int i = 0; i < JUB + 1; i++)
                        NewFile.WriteLine(VectorX[i].ToString());
                    NewFile.WriteLine("<EndXX>");

                    NewFile.WriteLine("<BeginYY>");
                    for (int i = 0; i < IUB + 1; i++)
                        NewFile.WriteLine(VectorY[i].ToString());
                    NewFile.WriteLine("<EndYY>");

                    break;

                case GridTypes.Generic:

                    NewFile.WriteLine("<CornersXY>");

                    for (int i = 0; i <= iub; i++)
                    {
                        for (int j = 0; j <= jub; j++)
                        {
                            NewFile.WriteLine(connectionX[i, j].ToString() + " " + connectionY[i, j].ToString());
                        }
                    }
                    NewFile.WriteLine("<\\CornersXY>");
                    break;

            }

            #endregion
        }

        /// <summary>
        /// Note the order: jub, the cell count along X, comes before iub. When a Proj4 string is
        /// given, coord_tip is stored as a field so the string is kept; otherwise the setter
        /// derives one, after utmZone is set. Latitude and longitude are the envelope centre,
        /// transformed to WGS84 for UTM and left at 0 for other codes.
        /// </summary>
        public static Grid BuildConstantGrid(double originX, double originY, double angle,
     double dx, double dy, int jub, int iub, int coordTip, string proj4String, int utmZone = -999)
        {

            Grid newGrid = new Grid();

            newGrid.GridType = GridTypes.ConstantSpacing;

            newGrid.iub = iub;
            newGrid.jub = jub;
            newGrid.dx = dx;
            newGrid.dy = dy;

            newGrid.originX = originX;
            newGrid.originY = originY;

            newGrid.gridAngle = angle;
            newGrid.comment1 = "Grid generated by MOHID Studio";
            newGrid.comment2 = "Generation Time: " + DateTime.Now.ToString();
            newGrid.utmZone = utmZone;
            if (!string.IsNullOrEmpty(proj4String))
            {
                newGrid.ProjProjectionString = proj4String;
                newGrid.coord_tip = coordTip;
            }
            else
            {
                newGrid.Coord_tip = coordTip;
            }

            newGrid.connectionX = new double[newGrid.iub + 1, newGrid.jub + 1];
            newGrid.connectionY = new double[newGrid.iub + 1, newGrid.jub + 1];

            newGrid.BuildConstantGrid();

            if (coordTip == 1 || coordTip == 4)
            {
                newGrid.longitude = newGrid.Envelope.Centre.X;
                newGrid.latitude = newGrid.Envelope.Centre.Y;
            }
            else if (coordTip == 2)
            {
                // TransformBox reprojects the grid's bounding box from its Proj4 projection to
                // geographic WGS84, and the centre of that box becomes the header position.
                Envelope geographicEnvelope = GeometryTransform.TransformBox(newGrid.Envelope, ProjectionInfo.FromProj4String(newGrid.ProjProjectionString), KnownCoordinateSystems.Geographic.World.WGS1984);
                newGrid.longitude = geographicEnvelope.Centre.X;
                newGrid.latitude = geographicEnvelope.Centre.Y;
            }

            return newGrid;

        }

        /// <summary>
        /// xx and yy are corner offsets from the origin, so Count - 1 gives the cell counts; they
        /// are copied into VectorX and VectorY, so later changes to the lists do not affect the
        /// grid.
        /// </summary>
        public static Grid BuildVariableGrid(double originX, double originY, double angle,
                IList<double> xx, IList<double> yy, int coordTip = 5, string proj4String = null, int utmZone = - 999)
        {
            Grid newGrid = new Grid();

            newGrid.GridType = GridTypes.FromVector;
            newGrid.iub = yy.Count - 1;
            newGrid.jub = xx.Count - 1;

            newGrid.originX = originX;
            newGrid.originY = originY;
            newGrid.gridAngle = angle;

            newGrid.comment1 = "Grid generated by MOHID Studio";
            newGrid.comment2 = "Generation Time: " + DateTime.Now.ToString();
            newGrid.utmZone = utmZone;

            if (!string.IsNullOrEmpty(proj4String))
            {
                newGrid.ProjProjectionString = proj4String;
                newGrid.coord_tip = coordTip;
            }
            else
            {
                newGrid.Coord_tip = coordTip;
            }

            newGrid.connectionX = new double[newGrid.iub + 1, newGrid.jub + 1];
            newGrid.connectionY = new double[newGrid.iub + 1, newGrid.jub + 1];

            //Joining lists
            newGrid.VectorX = new double[newGrid.jub + 1];
            newGrid.VectorY = new double[newGrid.iub + 1];

            for (int i = 0; i <= newGrid.iub; i++)
                newGrid.VectorY[i] = yy[i];

            for (int j = 0; j <= newGrid.jub; j++)
                newGrid.VectorX[j] = xx[j];

            newGrid.BuildVariableGrid();

            if (coordTip == 1 || coordTip == 4)
            {
                newGrid.longitude = newGrid.Envelope.Centre.X;
                newGrid.latitude = newGrid.Envelope.Centre.Y;
            }
            else if (coordTip == 2)
            {
                Envelope geographicEnvelope = GeometryTransform.TransformBox(newGrid.Envelope, ProjectionInfo.FromProj4String(newGrid.ProjProjectionString), KnownCoordinateSystems.Geographic.World.WGS1984);
                newGrid.longitude = geographicEnvelope.Centre.X;
                newGrid.latitude = geographicEnvelope.Centre.Y;
            }

            return newGrid;

        }

        /// <summary>
        /// Derives corners from cell-centre arrays, adding one row and column. Interior corners sit
        /// half a spacing before their centre, and the last corner half a spacing past the last
        /// centre. X centres 5, 15, 25 give corners 0, 10, 20, 30. Each direction needs at least
        /// two centres, and the extra row or column reuses the last centre via Math.Min.
        /// </summary>
        public static Grid BuildVariableGrid(double[,] centerX, double[,] centerY)
        {
            Grid newGrid = new Grid();

            newGrid.iub = centerX.GetUpperBound(0) + 1;
            newGrid.jub = centerX.GetUpperBound(1) + 1;

            newGrid.ConnectionX = new double[newGrid.iub + 1, newGrid.jub + 1];
            newGrid.ConnectionY = new double[newGrid.iub + 1, newGrid.jub + 1];

            for (int i = 0; i <= newGrid.iub; i++)
            {
                for (int j = 0; j <= newGrid.jub; j++)
                {
                    if (j == newGrid.jub)
                        newGrid.connectionX[i, j] = centerX[Math.Min(i, newGrid.iub - 1), j - 1] + (centerX[Math.Min(i, newGrid.iub - 1), j - 1] - centerX[Math.Min(i, newGrid.iub - 1), j-2]) / 2.0;
                    else if (j == newGrid.jub - 1)
                        newGrid.connectionX[i, j] = centerX[Math.Min(i, newGrid.iub - 1), j] - (centerX[Math.Min(i, newGrid.iub - 1), j] - centerX[Math.Min(i, newGrid.iub - 1), j - 1]) / 2.0;
                    else
                        newGrid.connectionX[i, j] = centerX[Math.Min(i, newGrid.iub - 1), j] - (centerX[Math.Min(i, newGrid.iub - 1), j + 1] - centerX[Math.Min(i, newGrid.iub - 1), j]) / 2.0;

                    if(i == newGrid.iub)
                        newGrid.connectionY[i, j] = centerY[i - 1, Math.Min(j, newGrid.jub - 1)] + (centerY[i - 1, Math.Min(j, newGrid.jub - 1)] - centerY[i - 2, Math.Min(j, newGrid.jub - 1)]) / 2.0;
                    else if (i == newGrid.iub - 1)
                        newGrid.connectionY[i, j] = centerY[i, Math.Min(j, newGrid.jub - 1)] - (centerY[i, Math.Min(j, newGrid.jub - 1)] - centerY[i-1, Math.Min(j, newGrid.jub - 1)]) / 2.0;
                    else
                        newGrid.connectionY[i, j] = centerY[i, Math.Min(j, newGrid.jub - 1)] - (centerY[i + 1, Math.Min(j, newGrid.jub - 1)] - centerY[i, Math.Min(j, newGrid.jub - 1)]) / 2.0;
                }
            }


            newGrid.OriginX = newGrid.connectionX[0, 0];
            newGrid.OriginY = newGrid.ConnectionY[0, 0];

            newGrid.GridType = GridTypes.Generic;
            // Code 4 maps to geographic WGS84 through the setter.
            newGrid.Coord_tip = 4;


            return newGrid;
        }

        /// <summary>
        /// Keeps references to the given arrays without copying, so later changes by the caller
        /// move this grid's corners without clearing its caches.
        /// </summary>
        public static Grid BuildVariableGridFromConnections(double[,] connectionX, double[,] connectionY, int coordTip = 4)
        {
            Grid newGrid = new Grid();

            newGrid.iub = connectionX.GetUpperBound(0);
            newGrid.jub = connectionX.GetUpperBound(1);

            newGrid.ConnectionX = connectionX;
            newGrid.ConnectionY = connectionY;

            newGrid.OriginX = newGrid.connectionX[0, 0];
            newGrid.OriginY = newGrid.ConnectionY[0, 0];

            newGrid.GridType = GridTypes.Generic;
            newGrid.Coord_tip = coordTip;


            return newGrid;
        }

        /// <summary>
        /// Turns cell-centre positions into corner offsets for an unrotated vector grid. xx 5, 15,
        /// 35 give origin 0 and offsets 0, 10, 25, 45. At least two centres are needed in each
        /// direction.
        /// </summary>
        public static Grid BuildFromCenterCoordinates(IList<double> xx, IList<double> yy, int coordTip, string proj4String = null)
        {
            double origin = (xx[0] - (xx[1] - xx[0]) / 2.0);
            IList<double> vectorX = new List<double>();
            vectorX.Add(0);
            for (int j = 1; j < xx.Count; j++)
                vectorX.Add((xx[j] + xx[j - 1]) / 2.0 - origin);
            vectorX.Add(xx[xx.Count - 1] + (xx[xx.Count - 1] - xx[xx.Count - 2]) / 2.0 - origin);

            double origin2 = (yy[0] - (yy[1] - yy[0]) / 2.0);
            IList<double> vectorY = new List<double>();
            vectorY.Add(0);
            for (int j = 1; j < yy.Count; j++)
                vectorY.Add((yy[j] + yy[j - 1]) / 2.0 - origin2);
            vectorY.Add(yy[yy.Count - 1] + (yy[yy.Count - 1] - yy[yy.Count - 2]) / 2.0 - origin2);

            return BuildVariableGrid(origin, origin2, 0, vectorX, vectorY, coordTip, proj4String);
        }

        public static bool IsGridFile(string fileName)
        {
            try
            {
                // Parses the whole file; any exception, including one thrown while opening, yields
                // false.
                Grid grid = new Grid(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The cell holding the point, or -1 and -1 outside the grid. Safe to call from parallel
        /// loops, since the search keeps its last cell in this grid.
        /// </summary>
        public void GetIJ(IPoint p, out int i, out int j)
        {
            // The lock on this grid serialises the walk, because GetGridPoint reads and writes
            // auxI and auxJ.
            lock (this)
            {
                GridPoint gp = GetGridPoint(p);
                i = gp == null ? -1 : gp.I;
                j = gp == null ? -1 : gp.J;
            }
        }

        /// <summary>
        /// Number of vertical layers of the 3D data on this grid; set by GridData3D.
        /// </summary>
        public int KUB { get; set; }

        public static bool GridPointInGrid(Grid grid, GridPoint gp)
        {
            // Checks cell indices, not corner indices: valid ranges are 0 to IUB - 1 and 0 to JUB
            // - 1.
            if ((gp.I >= 0) && (gp.J >= 0) && (gp.I < grid.IUB) && (gp.J < grid.JUB))
                return true;
            else return false;
        }

        /// <summary>
        /// Proj4 projection string
        /// </summary>
        private string projProjectionString;

        /// <summary>
        /// Save writes this as PROJ4_STRING when it is not empty; the Coord_tip setter overwrites
        /// it.
        /// </summary>
        public string ProjProjectionString { get => projProjectionString; set => projProjectionString = value; }

        /// <summary>
        /// Clip bounds are inclusive cell indices. numberOfCellsX counts along i and numberOfCellsY
        /// along j, so i 2..4 copies corner rows 2 to 5. The result is a Generic grid with the same
        /// coord_tip, whose projection string is derived from the code, not copied.
        /// </summary>
        public Grid ClipGrid(int clipilb, int clipiub, int clipjlb, int clipjub)
        {
            Grid grid = this;
            int numberOfCellsX = clipiub - clipilb + 1;
            int numberOfCellsY = clipjub - clipjlb + 1;
            double[,] newConnectionX = new double[numberOfCellsX + 1, numberOfCellsY + 1];
            double[,] newConnectionY = new double[numberOfCellsX + 1, numberOfCellsY + 1];
            for (int i = 0; i <= numberOfCellsX; i++)
            {
                for (int j = 0; j <= numberOfCellsY; j++)
                {
                    newConnectionX[i, j] = grid.ConnectionX[clipilb + i, clipjlb + j];
                    newConnectionY[i, j] = grid.ConnectionY[clipilb + i, clipjlb + j];
                }
            }
            return Grid.BuildVariableGridFromConnections(newConnectionX, newConnectionY, grid.Coord_tip);
        }

        /// <summary>
        /// Constant, Variable and Regular are aliases that share values with the first three
        /// members, and VariableMercator carries no DataMember.
        /// </summary>
        [DataContract]
        public enum GridTypes
        {
            [DataMember]
            ConstantSpacing,
            [DataMember]
            FromVector,
            [DataMember]
            Generic,
            VariableMercator,
            Constant = ConstantSpacing,
            Variable = FromVector,
            Regular = Generic
        }

        /// <summary>
        /// The coordinate systems the grid tools offer, numbered as the COORD_TIP codes that Coord_tip takes (1
        /// geographic WGS84, 2 UTM, 5 the map's projection).
        /// </summary>
        public enum HeightComputation
        {
            CONSTANT = 1,
            UTM = 2,
            PROJ4 = 5
        }
    }
}
