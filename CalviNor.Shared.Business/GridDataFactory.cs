/*
 * Fills two-dimensional GridData value matrices from scattered XYZ points by inverse-distance
 * weighting, triangulation, radial basis functions, nearest point or per-cell averaging. It also
 * builds blank or copied grids, loads ASCII raster files, cuts vertical sections from layered 3D
 * data and samples raster layers. The IDW, triangulation, RBF and nearest fills first ask
 * getInterpolationMapping for a mask grid built by CreateBaseMatrix. A cell is written only when
 * its Mapping flag is true and its mask value is positive, so other cells keep what they held. The
 * triangulation fill marks uncovered cells with -55 and can re-fill them by calling the IDW fill
 * on a blank copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalviNor.Shared.Business.App_Code;
using CalviNor.Shared.Business.Views;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.HDF.HDF;
using CalviNor.Utils.NetCDF;
using CalviNor.Utils.Triangulator;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using IGeometry = GeoAPI.Geometries.IGeometry;
using NTSLinearRing = NetTopologySuite.Geometries.LinearRing;
using NTSLineString = NetTopologySuite.Geometries.LineString;
using NTSMultiLineString = NetTopologySuite.Geometries.MultiLineString;
using NTSPoint = NetTopologySuite.Geometries.Point;
using NTSPolygon = NetTopologySuite.Geometries.Polygon;

namespace CalviNor.Shared.Business
{
    /// <summary>
    /// Holds no fields; every method works only on the grids, points, layers and files passed in.
    /// </summary>
    public static class GridDataFactory
    {
        /// <summary>
        /// Functions to fill data matrix
        /// </summary>
        /// <param name="gridData"></param>
        /// <param name="sourcePoints"></param>
        public static void FillGridDataByIWD(GridData gridData, IList<Coordinate> sourcePoints, int interpolationMethod = 0, IGeometryCollection gcPolygons = null)
        {
            // Builds a mask on the same grid: with no polygons every mapped cell is eligible, with
            // polygons only cells touching one of them. Cells outside the mask keep their existing
            // values, so callers must pre-fill gridData if those cells matter.
            GridData pointsForInterplolation = getInterpolationMapping(gridData, gcPolygons);

            // Each source row holds X, Y and then Z as the value to interpolate, the layout alglib
            // expects: nx spatial columns followed by one function value.
            int nx = 2; //space dimension
            double[,] xy = new double[sourcePoints.Count, nx + 1];
            for (int i = 0; i < sourcePoints.Count; i++)
            {
                xy[i, 0] = sourcePoints[i].X;
                xy[i, 1] = sourcePoints[i].Y;
                xy[i, 2] = sourcePoints[i].Z;
            }
            // Empty model object that idwbuildmodifiedshepard fills in and idwcalc later reads.
            alglib.idwint.idwinterpolant z = new alglib.idwint.idwinterpolant();
            int nq = 0;
            int nw = 0;
            // Picks the neighbour counts nq and nw for the modified Shepard builder. With nx = 2,
            // case 0 gives 3 and 3, case 1 gives ceil(max(4.5, 5)) = 5 and 10, and case 2 gives 5
            // and 10. Any other method leaves both at 0. GetInterpolationParamenter holds the same
            // table but returns nw = 2*nx+1 for case 2, which is 5 here.
            switch (interpolationMethod)
            {
                case 0:
                    //Avarage
                    nq = 3;
                    nw = 3;
                    break;
                case 1:
                    //Quadratic
                    //See http://www.alglib.net/interpolation/idw.php#header0
                    nq = (int)Math.Ceiling(Math.Max(1.5 * (1 + nx), Math.Pow(2, nx) + 1));
                    nw = 2 * nq;
                    break;
                case 2:
                    //Linear
                    //See http://www.alglib.net/interpolation/idw.php#header0
                    nq = Math.Max(0, (int)Math.Pow(2, nx) + 1);
                    nw = 2 * nq;
                    break;
            }
            // The same integer also goes to alglib as the nodal model type, so the method index
            // and the nq/nw pair chosen above stay matched.
            alglib.idwint.idwbuildmodifiedshepard(xy, sourcePoints.Count, nx, interpolationMethod, nq, nw, z);

            // Evaluates the model at each eligible cell centre; the loops run from 0 to IUB and
            // JUB exclusive, the index range used throughout this class.
            for (int i = 0; i < gridData.Grid.IUB; ++i)
            {
                for (int j = 0; j < gridData.Grid.JUB; ++j)
                {
                    if (gridData.Mapping[i, j] && pointsForInterplolation.Values[i, j] > 0)
                    {
                        double[] v = new double[nx];
                        v[0] = gridData.Grid.GetCenter(i, j).X;
                        v[1] = gridData.Grid.GetCenter(i, j).Y;
                        gridData.Values[i, j] = alglib.idwint.idwcalc(z, v);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each eligible cell the value the Triangulator returns for its centre. Cells the
        /// triangles do not cover get -55; when extrapolate is true, those cells are then filled by
        /// IDW from the cells already interpolated. triangleFile, when set, receives the triangles
        /// as a geometry file in the grid's projection.
        /// </summary>
        public static void FillGridDataByTriangulation(GridData gridData, IList<Coordinate> sourcePoints, double undefinedPointValue, double tolerance = double.NaN,
            string triangleFile = null, bool extrapolate = false, IGeometryCollection gcPolygons = null)
        {
            GridData pointsForInterplolation = getInterpolationMapping(gridData, gcPolygons);

            Triangulator triangulator = new Triangulator(sourcePoints, tolerance);
            if (!string.IsNullOrEmpty(triangleFile))
            {
                NamedGeometryCollection.SaveNTSGeometryCollection(triangulator.Triangles, gridData.Grid.ProjProjectionString, triangleFile);
            }

            // The triangles' bounding envelope is only a cheap first test: a centre inside the
            // envelope can still get NaN from InterpolatePoint, and it is then treated like a
            // centre outside the envelope.
            Envelope env = triangulator.Triangles.Envelope.EnvelopeInternal;
            bool extrapolationNeeded = false;
            // Rows run in parallel and each iteration writes only cells of row i.
            // extrapolationNeeded is only ever set to true inside the loop, so concurrent writes
            // cannot clear it.
            Parallel.For(0, gridData.Grid.IUB, i =>
                    {
                        for (int j = 0; j < gridData.Grid.JUB; ++j)
                        {
                            if (gridData.Mapping[i, j] && pointsForInterplolation.Values[i, j] > 0)
                            {
                                Coordinate point = gridData.Grid.GetCenter(i, j);
                                if (env.Contains(point))
                                {
                                    double interPolatedValue = triangulator.InterpolatePoint(point);
                                    if (!Double.IsNaN(interPolatedValue))
                                        gridData.Values[i, j] = interPolatedValue;
                                    else
                                    {
                                        // -55 is the sentinel for an uncovered cell. The repair
                                        // pass below matches it within 1e-10, and the source-point
                                        // filter uses > -55 to leave these cells out.
                                        gridData.Values[i, j] = -55;
                                        extrapolationNeeded = true;
                                    }
                                }
                                else
                                {
                                    gridData.Values[i, j] = -55;
                                    extrapolationNeeded = true;
                                }
                            }
                        }
                    });

            // Runs only when asked for and when at least one cell received the sentinel; otherwise
            // the sentinel cells keep -55.
            if (extrapolate && extrapolationNeeded)
            {
                // Scratch grid on the same Grid: mapped cells start at 0, unmapped ones at -99,
                // and FillValue is -99.
                var nonInterPolatedPoints = CreateBaseMatrix(gridData, -99, 0);
                // Known values are every mapped cell above -55, inside or outside the polygon
                // mask, each placed at its cell centre. Real values of -55 or below are dropped
                // along with the sentinels.
                List<Coordinate> points = gridData.MappedGridDataPoints.Where(x => x.Value > -55).Select(x => new Coordinate(x.CenterPoint.X, x.CenterPoint.Y, x.Value)).ToList();
                // Average is 0, so this IDW call uses nq = nw = 3 and no polygons, which fills
                // every mapped cell of the scratch grid.
                FillGridDataByIWD(nonInterPolatedPoints, points, (int)GridInterpolationMethods.Average);

                Parallel.For(0, gridData.Grid.IUB, i =>
                {
                    for (int j = 0; j < gridData.Grid.JUB; ++j)
                    {
                        // Only cells still holding the sentinel take the scratch value. For
                        // example, a masked cell at -55 gets the IDW value while one at 3.2 is
                        // unchanged.
                        if (gridData.Mapping[i, j] && pointsForInterplolation.Values[i, j] > 0 && Math.Abs(gridData.Values[i, j] - (-55)) < 0.0000000001)
                        {
                            gridData.Values[i, j] = nonInterPolatedPoints.Values[i, j];
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns a mask grid sharing gridData's Grid. Unmapped cells hold -99, and mapped cells
        /// hold 1 where interpolation is allowed and 0 elsewhere. Callers test mask &gt; 0, so both
        /// -99 and 0 block a cell.
        /// </summary>
        private static GridData getInterpolationMapping(GridData gridData, IGeometryCollection gcPolygons)
        {
            GridData pointsForInterplolation;
            // With polygons, mapped cells start at 0 and only those whose cell polygon intersects
            // at least one polygon are raised to 1. Geometries that are not polygons are skipped,
            // so a collection without polygons leaves every cell at 0 and nothing gets filled.
            if (gcPolygons != null)
            {
                pointsForInterplolation = CreateBaseMatrix(gridData, -99, 0);
                IList<GridDataPoint> dataPoints = new List<GridDataPoint>();
                foreach (IGeometry ig in gcPolygons)
                {
                    if (ig is IPolygon)
                    {
                        IPolygon interpolationPolygon = ig as IPolygon;
                        // Union merges the hits from each polygon, drawn from
                        // DefinedGridDataPoints of the mask grid; setting a cell to 1 twice would
                        // make no difference anyway.
                        dataPoints = dataPoints.Union(pointsForInterplolation.DefinedGridDataPoints.Where(gdp => interpolationPolygon.Intersects(gdp.Polygon))).ToList();
                    }
                }
                foreach (var dataPoint in dataPoints)
                {
                    pointsForInterplolation.Values[dataPoint.I, dataPoint.J] = 1;
                }
            }
            else
            {
                // Without polygons every mapped cell is eligible.
                pointsForInterplolation = CreateBaseMatrix(gridData, -99, 1);
            }
            return pointsForInterplolation;
        }

        /// <summary>
        /// Fits alglib's multilayer radial basis function model to the source points and evaluates
        /// it at each eligible cell centre. radius and numberOfLayers are passed straight to
        /// rbfsetalgomultilayer as its base radius and layer count.
        /// </summary>
        public static void FillGridDataByRfd(GridData gridData, IList<Coordinate> sourcePoints, double radius, int numberOfLayers, IGeometryCollection gcPolygons = null)
        {
            GridData pointsForInterplolation = getInterpolationMapping(gridData, gcPolygons);

            int nx = 2;//2D grid
            double[,] xy1 = new double[sourcePoints.Count, nx + 1];
            for (int i = 0; i < sourcePoints.Count; i++)
            {
                xy1[i, 0] = sourcePoints[i].X;
                xy1[i, 1] = sourcePoints[i].Y;
                xy1[i, 2] = sourcePoints[i].Z;
            }
            alglib.rbfmodel s;
            // Model with 2 input coordinates and 1 output value, matching the X, Y, Z rows built
            // above.
            alglib.rbfcreate(2, 1, out s);

            alglib.rbfsetalgomultilayer(s, radius, numberOfLayers);
            alglib.rbfsetpoints(s, xy1, sourcePoints.Count);
            alglib.rbfreport rep;
            // The model is built only after the algorithm and points are set; rbfcalc2 below reads
            // the built model.
            alglib.rbfbuildmodel(s, out rep);

            for (int i = 0; i < gridData.Grid.IUB; ++i)
            {
                for (int j = 0; j < gridData.Grid.JUB; ++j)
                {
                    if (gridData.Mapping[i, j] && pointsForInterplolation.Values[i, j] > 0)
                    {
                        Coordinate c = gridData.Grid.GetCenter(i, j);
                        gridData.Values[i, j] = alglib.rbfcalc2(s, c.X, c.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each eligible cell the Z of the source point nearest its centre, using the planar
        /// Coordinate.Distance. Each cell sorts the whole point list, so cost grows with cells
        /// times n log n. OrderBy is stable, so among equally near points the first in list order
        /// wins. An empty point list makes First throw.
        /// </summary>
        public static void FillGridDataByNearest(GridData gridData, IList<Coordinate> sourcePoints, IGeometryCollection gcPolygons = null)
        {
            GridData pointsForInterplolation = getInterpolationMapping(gridData, gcPolygons);

            // Rows run in parallel; sourcePoints is only read, and each iteration writes cells of
            // its own row only.
            Parallel.For(0, gridData.Grid.IUB, i =>
            {
                for (int j = 0; j < gridData.Grid.JUB; ++j)
                {
                    if (gridData.Mapping[i, j] && pointsForInterplolation.Values[i, j] > 0)
                    {
                        Coordinate c = gridData.Grid.GetCenter(i, j);
                        gridData.Values[i, j] = sourcePoints.OrderBy(x => x.Distance(c)).First().Z;
                    }
                }
            });
        }

        /// <summary>
        /// Makes a new GridData on the same Grid object and copies the source's Mapping. Mapped
        /// cells get defaultValue, unmapped ones get fillValue, and FillValue is set to fillValue.
        /// Source values and Instant are not carried over. CreateBaseMatrix(g, -99, 0) is the blank
        /// canvas used by the interpolation code above.
        /// </summary>
        public static GridData CreateBaseMatrix(GridData GridData, double fillValue, double defaultValue)
        {
            GridData GridDatanew = new GridData(GridData.Grid);

            //copy mapping
            for (int i = 0; i < GridData.Grid.IUB; i++)
            {
                for (int j = 0; j < GridData.Grid.JUB; j++)
                {
                    GridDatanew.Mapping[i, j] = GridData.Mapping[i, j];
                    if (GridData.Mapping[i, j])
                        GridDatanew.Values[i, j] = defaultValue;
                    else
                        GridDatanew.Values[i, j] = fillValue;
                }
            }
            GridDatanew.FillValue = fillValue;
            return GridDatanew;
        }

        /// <summary>
        /// 3D variant: every layer k gets the same Mapping flag as the 2D cell [i, j], so a mapped
        /// column is mapped at all depths. The layer count is GridDatanew.KUB as set up by the
        /// constructor from numberOfLayers.
        /// </summary>
        public static GridData3D CreateBaseMatrix3D(GridData GridData, double fillValue, double defaultValue, int numberOfLayers)
        {
            GridData3D GridDatanew = new GridData3D(GridData.Grid, numberOfLayers);
            GridDatanew.Grid = GridData.Grid;

            //copy mapping
            for (int i = 0; i < GridData.Grid.IUB; i++)
            {
                for (int j = 0; j < GridData.Grid.JUB; j++)
                {
                    for (int k = 0; k < GridDatanew.KUB; k++)
                    {
                        GridDatanew.Mapping[i, j, k] = GridData.Mapping[i, j];
                        if (GridData.Mapping[i, j])
                            GridDatanew.Values[i, j, k] = defaultValue;
                        else
                            GridDatanew.Values[i, j, k] = fillValue;
                    }
                }
            }
            GridDatanew.FillValue = fillValue;
            return GridDatanew;
        }

        /// <summary>
        /// Copies a 3D mask layer by layer: mapped cells get defaultValue and unmapped ones
        /// fillValue. The layer count is taken from the source's KUB.
        /// </summary>
        public static GridData3D CreateBaseMatrix3D(GridData3D GridData, double fillValue, double defaultValue)
        {
            GridData3D GridDatanew = new GridData3D(GridData.Grid, GridData.KUB);
            GridDatanew.Grid = GridData.Grid;

            //copy mapping
            for (int i = 0; i < GridData.Grid.IUB; i++)
            {
                for (int j = 0; j < GridData.Grid.JUB; j++)
                {
                    for (int k = 0; k < GridDatanew.KUB; k++)
                    {
                        GridDatanew.Mapping[i, j, k] = GridData.Mapping[i, j, k];
                        if (GridData.Mapping[i, j, k])
                            GridDatanew.Values[i, j, k] = defaultValue;
                        else
                            GridDatanew.Values[i, j, k] = fillValue;
                    }
                }
            }
            GridDatanew.FillValue = fillValue;
            return GridDatanew;
        }

        /// <summary>
        /// Copies Mapping, Values, FillValue and Instant into a new GridData. The same Grid
        /// instance is passed to the constructor, so the cell geometry is not rebuilt.
        /// </summary>
        public static GridData CopyGridData(GridData GridData)
        {
            GridData GridDatanew = new GridData(GridData.Grid);

            for (int i = 0; i < GridData.Grid.IUB; i++)
            {
                for (int j = 0; j < GridData.Grid.JUB; j++)
                {
                    GridDatanew.Mapping[i, j] = GridData.Mapping[i, j];
                    GridDatanew.Values[i, j] = GridData.Values[i, j];
                }
            }
            GridDatanew.FillValue = GridData.FillValue;
            GridDatanew.Instant = GridData.Instant;
            return GridDatanew;
        }

        /// <summary>
        /// Fill GridData in cell x,y with average z value of all points that laying inside that cell.
        /// Outside points are not considered in
        /// </summary>
        /// <param name="gridData"></param>
        /// <param name="xyz"></param>
        /// <param name="nonValueValue">Value to be set if no point lays in the cell</param>
        public static void FillGridDataByAverage(GridData gridData, IList<Coordinate> xyz, double nonValueValue)
        {
            // Two scratch grids on the same Grid accumulate the Z sum and the point count per
            // cell. Only mapped cells are zeroed and only mapped cells are read back, so points
            // landing in unmapped cells have no effect.
            GridData sumValues = new GridData(gridData.Grid);
            GridData nPoints = new GridData(gridData.Grid);
            for (int i = 0; i < gridData.Grid.IUB; ++i)
            {
                for (int j = 0; j < gridData.Grid.JUB; ++j)
                {
                    if (gridData.Mapping[i, j])
                    {
                        sumValues.Values[i, j] = 0;
                        nPoints.Values[i, j] = 0;
                    }
                }
            }
            // Points are visited in X order, which changes the sums only through floating-point
            // rounding. Points for which GetGridPoint returns null are skipped.
            foreach (Coordinate coordinate in xyz.OrderBy(x => x.X))
            {
                GridPoint gridPoint = gridData.Grid.GetGridPoint(coordinate);
                if (gridPoint != null)
                {
                    sumValues.Values[gridPoint.I, gridPoint.J] += coordinate.Z;
                    nPoints.Values[gridPoint.I, gridPoint.J] += 1;
                }
            }

            for (int i = 0; i < gridData.Grid.IUB; ++i)
            {
                for (int j = 0; j < gridData.Grid.JUB; ++j)
                {
                    if (gridData.Mapping[i, j])
                    {
                        // Average = sum / count; for example, points with Z 2 and 4 in one cell
                        // give 3. Mapped cells with no points get nonValueValue, and unmapped
                        // cells keep their values.
                        if (nPoints.Values[i, j] > 0)
                        {
                            gridData.Values[i, j] = sumValues.Values[i, j] / nPoints.Values[i, j];
                        }
                        else
                        {
                            gridData.Values[i, j] = nonValueValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads an ASCII grid whose six header lines are taken by position, using only the second
        /// token of each: column count, row count, X origin, Y origin, cell size and no-data value.
        /// The header keywords are not checked. Data rows are flipped so that the file's last row
        /// becomes row index 0. The grid geometry goes through a temporary keyword file that Grid
        /// reads back.
        /// </summary>
        public static GridData CreateFromASCIIGrid(string ascGridFileName, int coordinateSystem = 5, double spacingFactor = 1, double minValid = double.MinValue, double maxValid = double.MaxValue)
        {
            string[] lines = File.ReadAllLines(ascGridFileName);
            // Tokens are split on single spaces with empty entries removed. Runs of spaces are
            // handled, but tab-separated fields stay in one token.
            string[] line = lines[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int iub = Convert.ToInt32(line[1]);
            line = lines[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int jub = Convert.ToInt32(line[1]);
            line = lines[2].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double xorigin = Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
            line = lines[3].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double yorigin = Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
            line = lines[4].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // spacingFactor scales only the cell size, not the origin; for example, cellsize 25
            // with factor 2 gives 50-unit cells from the same origin.
            double cellsize = Convert.ToDouble(line[1], CultureInfo.InvariantCulture) * spacingFactor;
            line = lines[5].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double nodata = Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
            // values is indexed [row, column]. Here iub is the column count and jub the row count,
            // the reverse of the grid's I/J naming.
            double[,] values = new double[jub, iub];

            for (int j = 0; j < jub; j++)
            {
                line = lines[j + 6].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < iub; i++)
                {
                    double value = Convert.ToDouble(line[i], CultureInfo.InvariantCulture);
                    if (value >= minValid && value <= maxValid)
                        values[jub - 1 - j, i] = value;
                    else
                        values[jub - 1 - j, i] = nodata;
                }
            }
            //save the grid file
            string fileName = Path.GetTempFileName(); ;
            using (EnterData ed = new EnterData(fileName, FileAccess.Write, true))
            {
                ed.WriteLine("COMENT1", "Test");
                ed.WriteLine("COMENT2", "Test");
                ed.WriteLine("LATITUDE", "0.0");
                ed.WriteLine("LONGITUDE", "0.0");
                ed.WriteLine("COORD_TIP", coordinateSystem);
                ed.WriteLine("ILB_IUB", "1 " + jub.ToString());
                ed.WriteLine("JLB_JUB", "1 " + iub.ToString());
                ed.WriteLine("ORIGIN", xorigin.ToString(CultureInfo.InvariantCulture) + " " + yorigin.ToString(CultureInfo.InvariantCulture));
                ed.WriteLine("GRID_ANGLE", "0.0");
                ed.WriteLine("CONSTANT_SPACING_X", 1);
                ed.WriteLine("CONSTANT_SPACING_Y", 1);
                ed.WriteLine("DX", cellsize.ToString(CultureInfo.InvariantCulture));
                ed.WriteLine("DY", cellsize.ToString(CultureInfo.InvariantCulture));
                ed.Save();
            }

            // Grid is loaded from that file. The copy below relies on grid.IUB and grid.JUB
            // equalling the row and column counts written into it.
            var grid = new Grid(fileName);
            var gridData = new GridData(grid);

            for (int j = 0; j < grid.IUB; j++)
            {
                for (int i = 0; i < grid.JUB; i++)
                {
                    gridData.Values[j, i] = values[j, i];
                    // Cells within 1e-5 of nodata are unmapped, which includes the out-of-range
                    // values replaced above. Their values are still stored in the matrix.
                    if(Math.Abs(values[j, i] - nodata) < 0.00001)
                        gridData.Mapping[j, i] = false;
                    else
                        gridData.Mapping[j, i] = true;

                }
            }
            gridData.FillValue = nodata;

            return gridData;
        }

        /// <summary>
        /// Rewrites an ASCII grid file. The six header lines are copied verbatim. In each data row
        /// whose token count differs from the header's column count, every token longer than 10
        /// characters is replaced by two "0.000" tokens. Rows with the right count are copied
        /// unchanged, and the result is written as ASCII.
        /// </summary>
        public static void CorrectAsciiGridFromIPMA(string inputFile, string ouputFile)
        {
            string[] lines = File.ReadAllLines(inputFile);
            StringBuilder stringBuilder = new StringBuilder();
            string[] line = lines[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            stringBuilder.AppendLine(lines[0]);
            int iub = Convert.ToInt32(line[1]);
            line = lines[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            stringBuilder.AppendLine(lines[1]);
            int jub = Convert.ToInt32(line[1]);
            stringBuilder.AppendLine(lines[2]);
            stringBuilder.AppendLine(lines[3]);
            stringBuilder.AppendLine(lines[4]);
            stringBuilder.AppendLine(lines[5]);

            for (int j = 0; j < jub; j++)
            {
                line = lines[j + 6].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (line.Count() != iub)
                {
                    // numericLine is a lazy query over the original token array, not over the list
                    // being edited, so the inserts below do not disturb its enumeration.
                    var numericLine = line.Where(x => x.Length > 10);
                    var numericLineWithAddedZero = line.ToList();
                    foreach (string s in numericLine)
                    {
                        // IndexOf finds the first remaining occurrence; once that is replaced, a
                        // repeated long token is found at its next position. For example, tokens
                        // [1.0, 12345678901, 2.0] become [1.0, 0.000, 0.000, 2.0].
                        int index = numericLineWithAddedZero.IndexOf(s);
                        numericLineWithAddedZero[index] = "0.000";
                        numericLineWithAddedZero.Insert(index + 1, "0.000");
                    }
                    string newLine = "";
                    foreach (string x in numericLineWithAddedZero)
                    {
                        // Rebuilt rows end with a trailing space, and their token count is not
                        // checked again.
                        newLine += x + " ";
                    }
                    stringBuilder.AppendLine(newLine);
                }
                else
                {
                    stringBuilder.AppendLine(lines[j + 6]);
                }
            }
            File.WriteAllText(ouputFile, stringBuilder.ToString(), Encoding.ASCII);
        }

        /// <summary>
        /// Builds a vertical section along a polyline, with one column per line segment and
        /// config.nLayers rows spaced evenly between config.MinZ and config.MaxZ. A cell is mapped
        /// when its centre lies above the DTM at the segment midpoint. Its value is then
        /// interpolated from the 3D data at that midpoint and the cell's elevation. Only DTM
        /// columns near the line feed the models.
        /// </summary>
        public static GridData ExtractVerticalGridDataAlongLine(IGeometry line, VerticalCutConfiguration config, GridData dtm, GridData3D verticalZ, GridData3D dataMatrix)
        {
            // Keeps mapped DTM cells whose centre lies within twice the largest grid spacing of
            // the line; the same cells later supply the 3D data columns.
            List<GridDataPoint> dataGridDataPointForInterpolation = dtm.MappedGridDataPoints.Where(x => ((IGeometry)x.CenterPoint).Distance(line) < dtm.Grid.MaxGridSpacing * 2).ToList();
            double[,] dataToInterpolate = new double[dataGridDataPointForInterpolation.Count, 3];
            for (int i = 0; i < dataGridDataPointForInterpolation.Count; i++)
            {
                dataToInterpolate[i, 0] = dataGridDataPointForInterpolation[i].CenterPoint.X;
                dataToInterpolate[i, 1] = dataGridDataPointForInterpolation[i].CenterPoint.Y;
                dataToInterpolate[i, 2] = dataGridDataPointForInterpolation[i].Value;
            }

            int interpolationMethod = (int) GridInterpolationMethods.Average;
            int nq,nx = 2,nw;
            GetInterpolationParamenter(interpolationMethod, 2, out nq, out nw);

            //DTM interpolator 2D
            alglib.rbfmodel interpolatorZ;
            alglib.rbfcreate(2, 1, out interpolatorZ);
            alglib.rbfsetpoints(interpolatorZ, dataToInterpolate, dataGridDataPointForInterpolation.Count);
            alglib.rbfreport rep;
            alglib.rbfbuildmodel(interpolatorZ, out rep);


            //the original grid
            List<IPoint> pointsForInterpolation3D = new List<IPoint>();
            foreach (GridDataPoint gdp in dataGridDataPointForInterpolation)
            {
                int i = gdp.I;
                int j = gdp.J;
                for (int k = 0; k<dataMatrix.KUB; k++)
                {
                    if (dataMatrix.Mapping[i, j, k])
                    {
                        IPoint point = new NTSPoint(gdp.CenterPoint.X, gdp.CenterPoint.Y, (verticalZ.Values[i, j, k] + verticalZ.Values[i, j, k+1]) / 2.0);
                        point.UserData = dataMatrix.Values[i, j, k];
                        pointsForInterpolation3D.Add(point);
                    }
                }
            }
            double[,] dataToInterpolate3d = new double[pointsForInterpolation3D.Count, 4];

            for (int i = 0; i < pointsForInterpolation3D.Count; i++)
            {
                dataToInterpolate3d[i, 0] = pointsForInterpolation3D[i].X;
                dataToInterpolate3d[i, 1] = pointsForInterpolation3D[i].Y;
                dataToInterpolate3d[i, 2] = pointsForInterpolation3D[i].Z;
                // UserData holds a boxed double, and this cast unboxes it back.
                dataToInterpolate3d[i, 3] = (double)pointsForInterpolation3D[i].UserData;
            }

            nx = 3;
            GetInterpolationParamenter(interpolationMethod, nx, out nq, out nw);
            alglib.idwint.idwinterpolant interpolator3D = new alglib.idwint.idwinterpolant();
            alglib.idwint.idwbuildmodifiedshepard(dataToInterpolate3d, pointsForInterpolation3D.Count, 3, interpolationMethod, nq, nw, interpolator3D);

            // 3D radial basis model with inputs X, Y, Z and one output, built from the four-column
            // rows above; this is the model sampled for the section cells.
            alglib.rbfmodel interpolatorSalinity;
            alglib.rbfcreate(3, 1, out interpolatorSalinity);
            alglib.rbfsetpoints(interpolatorSalinity, dataToInterpolate3d, pointsForInterpolation3D.Count);
            alglib.rbfreport rep1;
            alglib.rbfbuildmodel(interpolatorSalinity, out rep1);
            //http://www.alglib.net/interpolation/radialbasisfunctions/radial_basis_functions.php


            //The vertical section...
            List<double> xDistance = new List<double>();
            double distance = 0;
            xDistance.Add(0);
            for (int i = 1; i < line.Coordinates.Count(); i++)
            {
                if (config.Geographic)
                    distance += GPSUtility.CalculateDistanceBetweenGPSCoordinates(line.Coordinates[i - 1], line.Coordinates[i]);
                else
                    distance += line.Coordinates[i - 1].Distance(line.Coordinates[i]);
                xDistance.Add(distance);

            }
            // Builds nLayers+1 evenly spaced elevations from MinZ to MaxZ; for example, MinZ -20,
            // MaxZ 0 and nLayers 4 give -20, -15, -10, -5, 0. Repeated addition can leave the last
            // level slightly off MaxZ.
            List<double> yElevation = new List<double>();
            double zLevel = config.MinZ;
            double zSpacing = (config.MaxZ - config.MinZ) / (config.nLayers);
            yElevation.Add(config.MinZ);
            for (int i = 0; i < config.nLayers; i++)
            {
                zLevel += zSpacing;
                yElevation.Add(zLevel);
            }

            // Section grid built from those edges; below it is indexed [layer J, segment I-1].
            var verticalMatrixGrid = Grid.BuildVariableGrid(0, 0, 0, xDistance, yElevation);
            var verticalMatrixData = new GridData(verticalMatrixGrid);

            // Each segment is sampled once, at its midpoint, and that value stands for the whole
            // column.
            for (int I = 1; I < line.Coordinates.Count(); I++)
            {
                //Point of the vertical grid
                IPoint midPoint = new NTSPoint(
                    (line.Coordinates[I - 1].X + line.Coordinates[I].X) / 2.0, (line.Coordinates[I - 1].Y + line.Coordinates[I].Y) / 2.0);
                double[] midPointForDTMInterpolation = new double[2]; midPointForDTMInterpolation[0] = midPoint.X; midPointForDTMInterpolation[1] = midPoint.Y;
                //DTM value at this point
                double dtmValue = (alglib.rbfcalc2(interpolatorZ, midPointForDTMInterpolation[0], midPointForDTMInterpolation[1])) * config.InversionFactor;

                for (int J = 0; J < config.nLayers; J++)
                {
                    // A layer is mapped only if its centre lies above the DTM value. With
                    // InversionFactor -1 and DTM 12, dtmValue is -12. A centre at -10 is mapped
                    // and the 3D model is evaluated at z = 10, while a centre at -15 gets Mapping
                    // false and -99.
                    if (verticalMatrixData.Grid.GetCenter(J, I - 1).Y > dtmValue)
                    {
                        verticalMatrixData.Mapping[J, I - 1] = true;
                        double[] midPointForSalinityInterpolation = new double[3];
                        midPointForSalinityInterpolation[0] = midPoint.X;
                        midPointForSalinityInterpolation[1] = midPoint.Y; 
                        midPointForSalinityInterpolation[2] = verticalMatrixData.Grid.GetCenter(J, I - 1).Y * config.InversionFactor;
                        verticalMatrixData.Values[J, I - 1] = alglib.rbfcalc3(interpolatorSalinity, midPointForSalinityInterpolation[0], midPointForSalinityInterpolation[1], midPointForSalinityInterpolation[2]);
                    }
                    else
                    {
                        verticalMatrixData.Mapping[J, I - 1] = false;
                        verticalMatrixData.Values[J, I - 1] = -99;
                    }
                }
            }
            return verticalMatrixData;
        }



        /// <summary>
        /// Cuts a vertical section straight along one grid row (AxisX, fixed I = StartI) or one
        /// column (AxisY, fixed J = StartJ) of layered 3D data. The config Start/End indices are
        /// 1-based and inclusive. It builds node arrays couplingsX (horizontal position) and
        /// couplingsZ (interface elevation times InversionFactor) and fills their gaps. It then
        /// builds a grid from them and copies the cell values times dataFactor.
        /// </summary>
        public static GridData ExtractVerticalGridDataAlongGridAxis(VerticalCutConfiguration config, GridData dtm, GridData3D verticalZ, GridData3D dataMatrix, double dataFactor = 1)
        {
            //X coordinate on WGS84
            double[,] couplingsX, couplingsZ;
            // For geographic grids, node positions are projected from WGS84 to Web Mercator so the
            // horizontal axis is in metres rather than degrees. Otherwise grid coordinates are
            // used as they are.
            CoordinateTransformation wgs84Net = null;
            if (config.Geographic) //WGS84
            {
                wgs84Net = new CoordinateTransformation();
                // # convert from wgs84 to OpenStreetMap.NET
                wgs84Net.Source = KnownCoordinateSystems.Geographic.World.WGS1984;
                wgs84Net.Target = KnownCoordinateSystems.Projected.World.WebMercator;
            }

            if (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisX)
            {
                // Node arrays are one larger than the cell count in each direction and are indexed
                // [k - StartK + 1, j - StartJ + 1]. For example, StartJ 3 and EndJ 7 cover 5 cells
                // and 6 node columns, with j = 2..7 mapping to 0..5.
                couplingsX = new double[config.EndK - config.StartK + 2, config.EndJ - config.StartJ + 2];
                couplingsZ = new double[config.EndK - config.StartK + 2, config.EndJ - config.StartJ + 2];

                // minElevation and maxElevation feed only the fallback level for nodes without
                // usable neighbours. Comparisons use values times InversionFactor, but raw values
                // are stored. With factor 1 the scan keeps the highest raw top and the lowest raw
                // base; with factor -1 it keeps the reverse.
                double minElevation = Double.MaxValue*config.InversionFactor;
                double maxElevation = Double.MinValue*config.InversionFactor;
                for (int j = config.StartJ - 1; j < config.EndJ; j++)
                {
                    // The top value is interface KUB of verticalZ, read only where the last layer
                    // KUB-1 is mapped.
                    if (dataMatrix.Mapping[config.StartI - 1, j, dataMatrix.KUB - 1])
                    {
                        if(verticalZ.Values[config.StartI - 1, j, dataMatrix.KUB]*config.InversionFactor > maxElevation*config.InversionFactor)
                            maxElevation = verticalZ.Values[config.StartI - 1, j, dataMatrix.KUB];
                    }
                    for (int k = 0; k < dataMatrix.KUB; k++)
                    {
                        if (dataMatrix.Mapping[config.StartI - 1, j, k])
                        {
                            if(verticalZ.Values[config.StartI - 1, j, k]*config.InversionFactor < minElevation*config.InversionFactor)
                                minElevation = verticalZ.Values[config.StartI - 1, j, k];
                        }
                    }
                }

                // Every node in a column shares one horizontal coordinate: the X of grid corner
                // [StartI-1, j], or its Web Mercator X.
                for (int j = config.StartJ - 1; j < config.EndJ + 1; j++)
                {
                    for (int k = config.StartK - 1; k < config.EndK+1; k++)
                    {
                        if (wgs84Net == null)
                            couplingsX[k - config.StartK+1, j - config.StartJ+1] = dtm.Grid.ConnectionX[config.StartI - 1, j];
                        else
                        {
                            Coordinate c = GeometryTransform.TransformCoordinate(new Coordinate(dtm.Grid.ConnectionX[config.StartI - 1, j], dtm.Grid.ConnectionY[config.StartI - 1, j]), wgs84Net.Source, wgs84Net.Target);
                            couplingsX[k - config.StartK+1, j - config.StartJ+1] = c.X;
                        }
                    }
                }

                for (int j = config.StartJ - 1; j < config.EndJ + 1; j++)
                {
                    for (int k = config.StartK - 1; k < config.EndK + 1; k++)
                    {
                        // indK clamps k so the last interface (k = KUB) uses the mapping of the
                        // last layer. The first node column reads cell StartJ-1 and the last reads
                        // cell EndJ-1. Inner nodes average both neighbours when both are mapped,
                        // use the single mapped one otherwise, and get NaN when neither is mapped.
                        // For example, interfaces -10 and -12, both mapped, with factor -1 give
                        // 11.
                        int indK = Math.Min(k, dataMatrix.KUB-1);
                        if (j == config.StartJ - 1)
                        {
                            if (dataMatrix.Mapping[config.StartI - 1, j, indK])
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = verticalZ.Values[config.StartI - 1, j, k]*config.InversionFactor;
                            else
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = double.NaN;
                            }
                        }
                        else if (j == config.EndJ)
                        {
                            if (dataMatrix.Mapping[config.StartI - 1, j - 1, indK])
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = verticalZ.Values[config.StartI - 1, j - 1, k]*config.InversionFactor;
                            else
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = double.NaN;
                            }
                        }
                        else
                        {
                            if (dataMatrix.Mapping[config.StartI - 1, j - 1, indK] && dataMatrix.Mapping[config.StartI - 1, j, indK])
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = (verticalZ.Values[config.StartI - 1, j - 1, k] + verticalZ.Values[config.StartI - 1, j, k]) / 2.0 * config.InversionFactor;
                            else if (dataMatrix.Mapping[config.StartI - 1, j - 1, indK])
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = verticalZ.Values[config.StartI - 1, j - 1, k]*config.InversionFactor;
                            else if (dataMatrix.Mapping[config.StartI - 1, j, indK])
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = verticalZ.Values[config.StartI - 1, j, k]*config.InversionFactor;
                            else
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = double.NaN;
                        }
                    }
                }
                // Fills NaN nodes row by row from the nearest valid nodes to the left and right on
                // the same k row. The scan runs left to right, so NaNs earlier in the row are
                // already replaced and the left search usually stops at the previous node.
                for (int k = config.StartK - 1; k < config.EndK + 1; k++)
                {
                    for (int j = config.StartJ - 1; j < config.EndJ + 1; j++)
                    {
                        if (double.IsNaN(couplingsZ[k - config.StartK+1, j - config.StartJ+1]))
                        {
                            //find first valid value
                            int validJIndex = int.MinValue;
                            int validJCouplingIndex = int.MaxValue;
                            for (int ji1 = j - 1; ji1 >= config.StartJ - 1; ji1--)
                            {
                                if (!double.IsNaN(couplingsZ[k - config.StartK+1, ji1 - config.StartJ+1]))
                                {
                                    validJIndex = k - config.StartK+1;
                                    validJCouplingIndex = ji1 - config.StartJ+1;
                                    break;
                                }
                            }

                            int validJ2Index = int.MinValue;
                            int validJ2CouplingIndex = int.MaxValue;
                            for (int ji2 = j + 1; ji2 < config.EndJ+1; ji2++)
                            {
                                if (!double.IsNaN(couplingsZ[k - config.StartK+1, ji2 - config.StartJ+1]))
                                {
                                    validJ2Index = k - config.StartK+1;
                                    validJ2CouplingIndex = ji2 - config.StartJ+1;
                                    break;
                                }
                            }

                            // If both sides are found, the node is linearly interpolated on
                            // horizontal position; if one side is found, its value is copied. If
                            // neither is found, the node is placed at fraction k/KUB between
                            // minElevation and maxElevation. For example, min -30, max 0, KUB 10,
                            // k 4 and factor 1 give -18. Here k is the absolute layer index, not
                            // offset by StartK.
                            if (validJIndex != int.MinValue && validJ2Index != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] =
                                    
                                    LinearInterpolation(couplingsX[validJIndex, validJCouplingIndex], couplingsZ[validJIndex, validJCouplingIndex],
                                                        couplingsX[validJ2Index, validJ2CouplingIndex], couplingsZ[validJ2Index, validJ2CouplingIndex],
                                                        couplingsX[k - config.StartK+1, j - config.StartJ+1]);
                            }
                            else if (validJIndex != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = couplingsZ[validJIndex, validJCouplingIndex];
                            }
                            else if (validJ2Index != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = couplingsZ[validJ2Index, validJ2CouplingIndex];
                            }
                            else
                            {
                                couplingsZ[k - config.StartK+1, j - config.StartJ+1] = (minElevation + ((maxElevation - minElevation) * k / dataMatrix.KUB))*config.InversionFactor;
                            }
                        }
                    }
                }
            }
            else if (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisY)
            {
                // AxisY mirrors the AxisX branch along column StartJ-1, using the Y coordinate or
                // its Web Mercator Y as the horizontal position.
                couplingsX = new double[config.EndK - config.StartK+2, config.EndI - config.StartI+2];
                couplingsZ = new double[config.EndK - config.StartK+2, config.EndI - config.StartI+2];

                double minElevation = Double.MaxValue * config.InversionFactor;
                double maxElevation = Double.MinValue * config.InversionFactor;
                for (int i = config.StartI - 1; i < config.EndI; i++)
                {
                    if (dataMatrix.Mapping[i, config.StartJ - 1, dataMatrix.KUB - 1])
                    {
                        if (verticalZ.Values[i, config.StartJ - 1, dataMatrix.KUB] * config.InversionFactor > maxElevation*config.InversionFactor)
                            maxElevation = verticalZ.Values[i, config.StartJ - 1, dataMatrix.KUB];
                    }
                    for (int k = 0; k < dataMatrix.KUB; k++)
                    {
                        if (dataMatrix.Mapping[i, config.StartJ - 1, k])
                        {
                            if (verticalZ.Values[i, config.StartJ - 1, k] * config.InversionFactor < minElevation * config.InversionFactor)
                                minElevation = verticalZ.Values[i, config.StartJ - 1, k];
                        }
                    }
                }


                for (int i = config.StartI - 1; i < config.EndI + 1; i++)
                {
                    for (int k = config.StartK - 1; k < config.EndK + 1; k++)
                    {
                        if (wgs84Net == null)
                        {
                            couplingsX[k - config.StartK + 1, i - config.StartI + 1] = dtm.Grid.ConnectionY[i, config.StartJ - 1];
                        }
                        else
                        {
                            Coordinate c = GeometryTransform.TransformCoordinate(new Coordinate(dtm.Grid.ConnectionX[i, config.StartJ - 1], dtm.Grid.ConnectionY[i, config.StartJ - 1]), wgs84Net.Source, wgs84Net.Target);
                            couplingsX[k - config.StartK + 1, i - config.StartI + 1] = c.Y;
                        }
                    }
                }
                for (int i = config.StartI - 1; i < config.EndI + 1; i++)
                {
                    for (int k = config.StartK - 1; k < config.EndK + 1; k++)
                    {
                        int indK = Math.Min(k, dataMatrix.KUB - 1);
                        // Unlike AxisX, nodes without a mapped neighbouring cell get the fallback
                        // k/KUB level right away instead of NaN, so they are not interpolated from
                        // neighbouring nodes.
                        if (i == config.StartI - 1)
                        {
                            if (dataMatrix.Mapping[i, config.StartJ - 1, indK])
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = verticalZ.Values[i, config.StartJ - 1, k] * config.InversionFactor;
                            else
                            {
                                couplingsZ[k - config.StartK + 1, i - config.StartI + 1] = (minElevation + ((maxElevation - minElevation) * k / dataMatrix.KUB))*config.InversionFactor;
                            }
                        }
                        else if (i == config.EndI)
                        {
                            if (dataMatrix.Mapping[i - 1, config.StartJ - 1, indK])
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = verticalZ.Values[i - 1, config.StartJ - 1, k] * config.InversionFactor;
                            else
                            {
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = (minElevation + ((maxElevation - minElevation) * k / dataMatrix.KUB))*config.InversionFactor;
                            }
                        }
                        else
                        {
                            if (dataMatrix.Mapping[i - 1, config.StartJ - 1, indK] && dataMatrix.Mapping[i, config.StartJ - 1, indK])
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = (verticalZ.Values[i - 1, config.StartJ - 1, k] + verticalZ.Values[i, config.StartJ - 1, k]) / 2.0 * config.InversionFactor;
                            else if (dataMatrix.Mapping[i - 1, config.StartJ - 1, indK])
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = verticalZ.Values[i - 1, config.StartJ - 1, k] * config.InversionFactor;
                            else if (dataMatrix.Mapping[i, config.StartJ - 1, indK])
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = verticalZ.Values[i, config.StartJ - 1, k] * config.InversionFactor;
                            else
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = (minElevation + ((maxElevation - minElevation) * k / dataMatrix.KUB))*config.InversionFactor;
                        }
                    }
                }
                for (int k = config.StartK-1; k < config.EndK+1; k++)
                {
                    for (int i = config.StartI - 1; i < config.EndI + 1; i++)
                    {
                        if (double.IsNaN(couplingsZ[k - config.StartK+1, i - config.StartI+1]))
                        {
                            //find first valid value
                            int validIIndex = int.MinValue;
                            int validICouplingIndex = int.MaxValue;
                            for (int ii1 = i - 1; ii1 >= config.StartI - 1; ii1--)
                            {
                                if (!double.IsNaN(couplingsZ[k - config.StartK+1, ii1 - config.StartI+1]))
                                {
                                    validIIndex = k - config.StartK+1;
                                    validICouplingIndex = ii1 - config.StartI+1;
                                    break;
                                }
                            }

                            int validI2Index = int.MinValue;
                            int validI2CouplingIndex = int.MaxValue;
                            for (int ii2 = i + 1; ii2 < config.EndI+1; ii2++)
                            {
                                if (!double.IsNaN(couplingsZ[k - config.StartK+1, ii2 - config.StartI+1]))
                                {
                                    validI2Index = k - config.StartK+1;
                                    validI2CouplingIndex = ii2 - config.StartI+1;
                                    break;
                                }
                            }

                            if (validIIndex != int.MinValue && validI2Index != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] =
                                    LinearInterpolation(couplingsX[validIIndex, validICouplingIndex], couplingsZ[validIIndex, validICouplingIndex],
                                                        couplingsX[validI2Index, validI2CouplingIndex], couplingsZ[validI2Index, validI2CouplingIndex],
                                                        couplingsX[k - config.StartK+1, i - config.StartI+1]);
                            }
                            else if (validIIndex != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = couplingsZ[validIIndex, validICouplingIndex];
                            }
                            else if (validI2Index != int.MinValue)
                            {
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = couplingsZ[validI2Index, validI2CouplingIndex];
                            }
                            else
                            {
                                couplingsZ[k - config.StartK+1, i - config.StartI+1] = (minElevation + ((maxElevation - minElevation) * k / dataMatrix.KUB))*config.InversionFactor;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other cut direction is rejected.
                throw new InvalidOperationException("Wrong parameter for vertical cut");
            }

            // The grid is built from the node arrays and then passed to DistortGrid with
            // config.VerticalDistortion before values are copied.
            Grid grid = Grid.BuildVariableGridFromConnections(couplingsX, couplingsZ);
            grid.DistortGrid(1, config.VerticalDistortion);
            var gridData= new GridData(grid);

            // Cells run from StartJ-1 to EndJ-1 and from StartK-1 to EndK-1, one fewer than the
            // nodes in each direction. Mapped source cells take their value times dataFactor;
            // unmapped ones become -99 with Mapping false.
            if (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisX)
            {
                for (int j = config.StartJ - 1; j < config.EndJ; j++)
                {
                    for (int k = config.StartK - 1; k < config.EndK; k++)
                    {
                        if (dataMatrix.Mapping[config.StartI - 1, j, k])
                        {
                            gridData.Values[k - config.StartK+1, j - config.StartJ+1] = dataMatrix.Values[config.StartI - 1, j, k] * dataFactor;
                            gridData.Mapping[k - config.StartK+1, j - config.StartJ+1] = true;
                        }
                        else
                        {
                            gridData.Values[k - config.StartK+1, j - config.StartJ+1] = -99;
                            gridData.Mapping[k - config.StartK+1, j - config.StartJ+1] = false;
                        }
                    }
                }
            }
            else if (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisY)
            {
                for (int i = config.StartI - 1; i < config.EndI; i++)
                {
                    for (int k = config.StartK - 1; k < config.EndK; k++)
                    {
                        if (dataMatrix.Mapping[i, config.StartJ - 1, k])
                        {
                            gridData.Values[k - config.StartK+1, i - config.StartI+1] = dataMatrix.Values[i, config.StartJ - 1, k] * dataFactor;
                            gridData.Mapping[k - config.StartK+1, i - config.StartI+1] = true;
                        }
                        else
                        {
                            gridData.Values[k - config.StartK+1, i - config.StartI+1] = -99;
                            gridData.Mapping[k - config.StartK+1, i - config.StartI+1] = false;
                        }
                    }
                }
            }
            return gridData;
        }

        /// <summary>
        /// Straight-line formula y0 + (x - x0)(y1 - y0)/(x1 - x0), which also extrapolates outside
        /// [x0, x1]; for example, (0, 10), (4, 2) and x = 1 give 8. Equal x0 and x1 divide by zero,
        /// which for doubles gives an infinity or NaN rather than an exception.
        /// </summary>
        public static double LinearInterpolation(double x0, double y0, double x1, double y1, double x)
        {
            return y0 + (((x - x0) * y1) - ((x - x0) * y0)) / (x1 - x0);
        }

        #region Auxiliar
        /// <summary>
        /// IWD interpolation parameters
        /// </summary>
        /// <param name="interpolationMethod"></param>
        /// <param name="nx"></param>
        /// <param name="nq"></param>
        /// <param name="nw"></param>
        public static void GetInterpolationParamenter(int interpolationMethod, int nx, out int nq, out int nw)
        {
            // Both outputs stay -99 when interpolationMethod is not 0, 1 or 2.
            nq = -99;
            nw = -99;
            // Case 0 gives 3 and 3. Case 1 gives 5 and 10 for nx 2, and ceil(max(6, 9)) = 9 and 18
            // for nx 3. Case 2 gives nq = 2^nx+1 and nw = 2*nx+1, so 5 and 5 for nx 2, and 9 and 7
            // for nx 3.
            switch (interpolationMethod)
            {
                case 0:
                    //Avarage
                    nq = 3;
                    nw = 3;
                    break;
                case 1:
                    //Quadratic
                    //See http://www.alglib.net/interpolation/idw.php#header0
                    nq = (int)Math.Ceiling(Math.Max(1.5 * (1 + nx), Math.Pow(2, nx) + 1));
                    nw = 2 * nq;
                    break;
                case 2:
                    //Linear
                    //See http://www.alglib.net/interpolation/idw.php#header0
                    nq = Math.Max(0, (int)Math.Pow(2, nx) + 1);
                    nw = 2 * nx +1;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Members take the default values 0 to 3. Code here casts them to int, and Average (0) is
        /// the value used as the IDW method index.
        /// </summary>
        public enum GridInterpolationMethods
        {
            Average,
            InverseWeightedDistance,
            Triangulation,
            ReferenceField
        }

        /// <summary>
        /// Overwrites each mapped cell with the raster value under its centre, for every layer in
        /// the group in order. A later layer replaces an earlier one wherever it returns a value at
        /// or above minimumValue. Lower values and empty query results leave the cell unchanged.
        /// Every layer in the group must be a GdalRasterLayerCachingProxy, or the foreach cast
        /// throws.
        /// </summary>
        public static void FillGridDataFromRaster(GridData gd, LayerGroup rasterGroup, double minimumValue)
        {
            foreach (GdalRasterLayerCachingProxy rasterLayer in rasterGroup.Layers)
            {
                // Reprojection happens only when both projection strings are present and differ;
                // if either is empty, the grid centres are queried as they are.
                if (!string.IsNullOrEmpty(rasterLayer.Proj4Projection) && !string.IsNullOrEmpty(gd.Grid.ProjProjectionString) && rasterLayer.Proj4Projection != gd.Grid.ProjProjectionString)
                {
                    CoordinateTransformation coordinateTransformation = new CoordinateTransformation();
                    coordinateTransformation.Source = ProjectionInfo.FromProj4String(rasterLayer.Proj4Projection);
                    coordinateTransformation.Target = ProjectionInfo.FromProj4String(gd.Grid.ProjProjectionString);
                    for (int i = 0; i < gd.Grid.IUB; i++)
                    {
                        for (int j = 0; j < gd.Grid.JUB; j++)
                        {
                            if (gd.Mapping[i, j])
                            {
                                // Centres go from the grid's projection to the raster's, so Target
                                // and Source are passed in reverse order; the
                                // CoordinateTransformation object only holds the two systems.
                                Coordinate transfCoordinate = GeometryTransform.TransformCoordinate(gd.Grid.GetCenter(i, j), coordinateTransformation.Target, coordinateTransformation.Source);
                                FeatureDataSet fd = new FeatureDataSet();
                                rasterLayer.InnerLayer.ExecuteIntersectionQuery(new NTSPoint(transfCoordinate), fd);
                                if (fd.Tables.Count > 0)
                                {
                                    // The value is read from the third column of the first row the
                                    // query returns.
                                    double val = Convert.ToDouble(fd.Tables[0].Rows[0].ItemArray[2]);
                                    if (val >= minimumValue)
                                    {
                                        gd.Values[i, j] = val;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < gd.Grid.IUB; i++)
                    {
                        for (int j = 0; j < gd.Grid.JUB; j++)
                        {
                            if (gd.Mapping[i, j])
                            {
                                FeatureDataSet fd = new FeatureDataSet();
                                // Same query and threshold as above, without reprojection.
                                rasterLayer.InnerLayer.ExecuteIntersectionQuery(new NTSPoint(gd.Grid.GetCenter(i, j)), fd);
                                if (fd.Tables.Count > 0)
                                {
                                    double val = Convert.ToDouble(fd.Tables[0].Rows[0].ItemArray[2]);
                                    if (val >= minimumValue)
                                    {
                                        gd.Values[i, j] = val;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
