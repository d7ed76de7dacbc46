/*
 * Creates grid-based HDF result files and builds new ones by regridding an existing file onto
 * another grid. StartGridBasedHDFFile and StartHDFFileWriter open a writer with the Grid, Results
 * and Time groups already made. The Add methods then append one dataset per time index, and
 * CloseWriter finishes the sequence. InterpolateHDFFileToNewGrid and RefineHDFFileInNewNestedGrid
 * load the source file and turn its 2D, 3D and VerticalZ datasets into in-memory grids over the
 * target grid. They dispose the source before passing everything to WriteGridBasedHDFFile. Both
 * report progress as the share of datasets plus instants processed, and rethrow any failure as
 * InvalidOperationException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using CalviNor.Utils;
using NetTopologySuite.Geometries;
using Coordinate = GeoAPI.Geometries.Coordinate;

namespace CalviNor.Shared.Business
{
    public static partial class HDFFileHandler
    {
        #region Public Methods
        /// <summary>
        /// Creates a new HDF file with Grid, Results and Time groups and writes the base grid into
        /// Grid. That grid is the connection arrays, plus the 3D mapping as WaterPoints3D;
        /// Longitude and Latitude are written from the same connection arrays. The returned writer
        /// stays open so results can be added with the Add methods, and the caller must end with
        /// CloseWriter.
        /// </summary>
        public static HDFWriter StartGridBasedHDFFile(string fileName, GridData3D baseGridData)
        {
            var hdfWriter = new HDFWriter(fileName);
            // The groups are created before any dataset is written into them, because every later
            // WriteDataSet call names one of these groups as its parent.
            hdfWriter.CreateGroup("/", "Grid");
            hdfWriter.CreateGroup("/", "Results");
            hdfWriter.CreateGroup("/", "Time");

            hdfWriter.WriteDataSet("Grid", "ConnectionX", baseGridData.Grid.ConnectionX);
            hdfWriter.WriteDataSet("Grid", "ConnectionY", baseGridData.Grid.ConnectionY);
            hdfWriter.WriteDataSet("Grid", "Longitude", baseGridData.Grid.ConnectionX);
            hdfWriter.WriteDataSet("Grid", "Latitude", baseGridData.Grid.ConnectionY);
            hdfWriter.WriteDataSet("Grid", "WaterPoints3D", baseGridData.Mapping);

            return hdfWriter;
        }

        /// <summary>
        /// Opens a writer on targetFile that starts with a copy of the source file's grid, so
        /// results computed for the same grid can be appended. The returned writer stays open and
        /// must be closed with CloseWriter.
        /// </summary>
        public static HDFWriter StartHDFFileWriter(string sourceFile, string targetFile)
        {
            // An existing target file is deleted first, so the writer always starts from an empty
            // file instead of adding to old content.
            if (File.Exists(targetFile)) File.Delete(targetFile);
            
            var writer = new HDFWriter(targetFile);
            var reader = new HDFReader(sourceFile);
            

            writer.CreateGroup("/", "Grid");
            writer.CreateGroup("/", "Results");
            writer.CreateGroup("/", "Time");

            // copySubDataSets is given the source's /Grid path, and the groups above must already
            // exist for it to write into.
            copySubDataSets(writer, reader, "/Grid");

            // Only the writer is returned, so the reader is disposed here once the grid has been
            // copied, releasing the source file.
            reader.Dispose();

            return writer;
        }

        /// <summary>
        /// Appends one 2D result for a parameter at time index idx. The dataset is named after the
        /// parameter with idx padded to five digits: parameter "Temperature" with idx 7 gives
        /// "Temperature_00007" under Results/Temperature. The parameter's group is created when
        /// writer.Groups does not list it.
        /// </summary>
        public static void AddGridDataToGridBaseHDFFile(HDFWriter writer, GridData gridData, Parameter parameter, int idx)
        {
            if (!writer.Groups.Contains("/Results" + parameter.Name))
                writer.CreateGroup("/Results", parameter.Name);

            writer.WriteDataSet("Results/" + parameter.Name, parameter.Name + "_" + idx.ToString("00000"),
                                gridData.Values);

            // Time is written once per distinct instant, because writer.Instants records every
            // instant already written. A second parameter at the same instant adds no Time
            // dataset, and a null instant writes none. The Time dataset shares idx with the
            // result, so Time_00007 pairs with Temperature_00007.
            if (gridData.Instant != null && !writer.Instants.Contains(gridData.Instant.Value))
            {
                writer.Instants.Add(gridData.Instant.Value);
                writer.WriteDataSet("Time", "Time_" + idx.ToString("00000"), TimeFunctions.FloatFromTime(gridData.Instant.Value));
            }
        }

        /// <summary>
        /// Same as the 2D variant except that the written values are the 3D array of the
        /// GridData3D. Naming, group creation and the once-per-instant Time dataset follow the same
        /// rules.
        /// </summary>
        public static void AddGridData3DToGridBaseHDFFile(HDFWriter writer, GridData3D gridData, Parameter parameter, int idx)
        {
            if (!writer.Groups.Contains("/Results" + parameter.Name))
                writer.CreateGroup("/Results", parameter.Name);

            writer.WriteDataSet("Results/" + parameter.Name, parameter.Name + "_" + idx.ToString("00000"),
                                gridData.Values);

            if (gridData.Instant != null && !writer.Instants.Contains(gridData.Instant.Value))
            {
                writer.Instants.Add(gridData.Instant.Value);
                writer.WriteDataSet("Time", "Time_" + idx.ToString("00000"), TimeFunctions.FloatFromTime(gridData.Instant.Value));
            }
        }

        /// <summary>
        /// Close is called before Dispose, so the writer finishes its file before its resources are
        /// released; after this the writer must not be used.
        /// </summary>
        public static void CloseWriter(HDFWriter writer)
        {
            writer.Close();
            writer.Dispose();
        }


        /// <summary>
        /// Interpolates HDF(input) using baseGridData 
        /// </summary>
        /// <param name="hdfFileNameIn">Real grid HDF Layer - Only parameter is the Bathymetry parametter</param>
        /// <param name="destinationGrid">Mask base Grid</param>
        /// <param name="hdfFileNameOut">New HDF File path(Overwrites any file in the path)</param>
        /// <param name="interpolationMethod">The normal method is InverseWeightedDistance</param>
        /// <param name="progress">The progress reporter</param>
        /// <param name="cts">Cancellation token</param>
        /// <param name="parameters">The display names of the parameters to interpolate (all when null)</param>
        /// <param name="interpolateVerticalZ">To interpolate the verticalZ - False if the HDF file does not have the vertical Z - True if it has </param>
        public static void InterpolateHDFFileToNewGrid(string hdfFileNameIn, GridData destinationGrid, string hdfFileNameOut, GridDataFactory.GridInterpolationMethods interpolationMethod, IProgress<Tuple<int, string>> progress,
                                                            CancellationToken cts, IList<String> parameters = null, bool interpolateVerticalZ = true)
        {
            // Everything runs inside this try, so any error, including the
            // OperationCanceledException thrown by the token, reaches the caller as
            // InvalidOperationException with the original as its inner exception.
            try
            {
                // Source points up to 10 percent of the target grid's width and height beyond it
                // still feed the interpolation, so cells near the target edge have data on both
                // sides. For example, a 1000 by 500 envelope is expanded by 100 and 50.
                const double expansionPargin = 10; // percentage
                // This value is passed to the new target matrices and to the Average and
                // Triangulation fillers for cells they cannot fill.
                const float fillvalue = -99;

                progress.Report(new Tuple<int, string>(0, "Starting Interpolation"));
                // The envelope is cloned so that ExpandBy changes only this copy and not the
                // target grid's own envelope.
                var expandedEnvelope = destinationGrid.Grid.Envelope.Clone();

                expandedEnvelope.ExpandBy(expansionPargin / 100d * expandedEnvelope.Width, expansionPargin / 100 * expandedEnvelope.Height);

                // Shared by all loops below: it is set from the first dataset read, of whatever
                // rank, and reused for every later 2D dataset. It is a deferred query over that
                // first dataset's mapped points, filtered again by the expanded envelope each time
                // it is enumerated.
                IEnumerable<GridPoint> validPoints = null;

                // All interpolated results are kept in memory, keyed by parameter, until the whole
                // input has been read; nothing is written before the source file is closed.
                IDictionary<Parameter, IList<GridData>> resultsList2D = new Dictionary<Parameter, IList<GridData>>();

                IDictionary<Parameter, IList<GridData3D>> resultsList3D = new Dictionary<Parameter, IList<GridData3D>>();
                IList<GridData3D> resultsListVertical = new List<GridData3D>();


                #region Open HDF
                var hdfFile = HDFFileHandler.LoadGridBasedHDFFile(hdfFileNameIn, "/Results", true);
                #endregion

                try
                {
                    // Each entry describes one dataset of the source: its parameter, rank, full
                    // path and instant.
                    var datasetPaths = hdfFile.HDFDataSets;

                    // A null parameters list keeps every dataset; otherwise only datasets whose
                    // parameter display name is in the list are interpolated.
                    if (parameters != null) datasetPaths = datasetPaths.Where(x => parameters.Contains(x.Parameter.DisplayName)).ToList();


                    double progressCounter = 0;
                    double expectedNoIterations;


                    // Progress counts one step per dataset and, when VerticalZ is interpolated,
                    // one per instant. For example, 20 datasets and 10 instants give 30 steps, so
                    // each step adds about 3 percent.
                    if (interpolateVerticalZ)
                    {
                        expectedNoIterations = datasetPaths.Count + hdfFile.NumberOfInstants;
                    }
                    else
                    {
                        expectedNoIterations = datasetPaths.Count;
                    }


                    #region Read 2D Datasets
                    // 2D datasets are grouped by parameter, and each group gets its own result
                    // list holding one interpolated grid per time dataset, in the order the file
                    // lists them.
                    foreach (var datasets in datasetPaths.Where(x => x.Rank == 2).GroupBy(x => x.Parameter))
                    {

                        var resultsByParameter = new List<GridData>();
                        resultsList2D.Add(datasets.Key, resultsByParameter);

                        foreach (var dataSetPath in datasets)
                        {
                            cts.ThrowIfCancellationRequested();
                            // Values are read with the first 2D mapping element of the file.
                            var gdFather = hdfFile.GetGridData(dataSetPath.FullDataSetPath, hdfFile.MappingElements[0]);

                            // The first dataset decides which source locations are used: mapped
                            // points whose centers lie inside the expanded envelope.
                            if (validPoints == null)
                                // get all WPoints
                                validPoints =
                                    gdFather.MappedGridDataPoints.Where(x => expandedEnvelope.Contains(x.CenterPoint));

                            // A fresh target matrix is made for every dataset, so results of
                            // different instants never share storage.
                            var child = GridDataFactory.CreateBaseMatrix(destinationGrid, 0.0, fillvalue);

                            var sourcePoints = new List<Coordinate>();
                            // For each valid point, the matching point of the current dataset is
                            // looked up and its center coordinate is collected. The locations
                            // therefore stay those chosen from the first dataset, while the point
                            // objects come from the dataset being interpolated.
                            foreach (var gpoint in validPoints)
                            {
                                var gridPoint = gdFather.GetGridDataPoint(gpoint);

                                sourcePoints.Add(gridPoint.CenterPoint.Coordinate);
                            }

                            // Triangulation needs at least three points to form a triangle, so
                            // with fewer it falls back to inverse weighted distance. Because the
                            // method parameter itself is changed, the fallback also holds for
                            // every later dataset, including the 3D and VerticalZ loops.
                            if (sourcePoints.Count < 3 &&
                                interpolationMethod == GridDataFactory.GridInterpolationMethods.Triangulation)
                                interpolationMethod = GridDataFactory.GridInterpolationMethods.InverseWeightedDistance;

                            // An unknown method throws ArgumentOutOfRangeException, which the
                            // outer catch turns into InvalidOperationException.
                            switch (interpolationMethod)
                            {
                                case GridDataFactory.GridInterpolationMethods.Average:
                                    GridDataFactory.FillGridDataByAverage(child, sourcePoints,
                                                                          fillvalue);

                                    break;
                                case GridDataFactory.GridInterpolationMethods.InverseWeightedDistance:
                                    GridDataFactory.FillGridDataByIWD(child, sourcePoints);
                                    break;
                                case GridDataFactory.GridInterpolationMethods.Triangulation:
                                    GridDataFactory.FillGridDataByTriangulation(child, sourcePoints, fillvalue, double.NaN);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException("interpolationMethod");

                            }
                            // The dataset's instant is copied so the writer can emit the matching
                            // Time dataset for this result.
                            child.Instant = dataSetPath.DataSetInstant;

                            resultsByParameter.Add(child);
                            progressCounter++;
                            // The percentage is steps done over expected steps; for example, 3 of
                            // 30 reports 10.
                            progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter/expectedNoIterations)*100),
                                                                   "Interpolating: \n" + dataSetPath.FullDataSetPath));
                        }
                    }
                    #endregion

                    #region Read 3D Datasets
                    // 3D datasets are grouped by parameter and interpolated one layer at a time
                    // into a GridData3D with the source's number of layers.
                    foreach (var datasets in datasetPaths.Where(x => x.Rank == 3).GroupBy(x => x.Parameter))
                    {
                        var resultsByParameter = new List<GridData3D>();
                        resultsList3D.Add(datasets.Key, resultsByParameter);

                        foreach (var dataSetPath in datasets)
                        {
                            cts.ThrowIfCancellationRequested();
                            // This 2D read is used only to seed validPoints when no 2D dataset
                            // came first; the values actually interpolated come from gdFather3D
                            // below.
                            var gdFather = hdfFile.GetGridData(dataSetPath.FullDataSetPath,
                                                               hdfFile.MappingElements3D[0], hdfFile.NumberOfLayers);

                            if (validPoints == null)
                                // get all WPoints
                                validPoints =
                                    gdFather.MappedGridDataPoints.Where(x => expandedEnvelope.Contains(x.CenterPoint));

                            var gdFather3D = hdfFile.GetGridData3D(dataSetPath.FullDataSetPath,
                                                                       hdfFile.MappingElements3D[0]);
                            var child = GridDataFactory.CreateBaseMatrix3D(destinationGrid, 0.0, fillvalue,
                                                                           hdfFile.NumberOfLayers);

                            // Each layer k is interpolated as its own 2D problem, from the mapped
                            // cells of that layer whose centers lie in the expanded envelope, with
                            // the cell value carried as the coordinate's Z. Layers therefore never
                            // influence each other, and validPoints is not used here.
                            for (int k = 0; k < hdfFile.NumberOfLayers; k++)
                            {
                                var sourcePoints = new List<Coordinate>();
                                for (int i = 0; i < gdFather3D.Grid.IUB; i++)
                                {

                                    for (int j = 0; j < gdFather3D.Grid.JUB; j++)
                                    {
                                        var center = gdFather3D.Grid.GetCenter(i, j);

                                        // The mapping is tested per layer, so a layer sees only
                                        // the cells that are mapped at that depth.
                                        if (gdFather3D.Mapping[i, j, k] && expandedEnvelope.Contains(center))
                                            sourcePoints.Add(new Coordinate(center.X, center.Y, gdFather3D.Values[i, j, k]));
                                    }
                                }

                                // A 2D scratch grid per layer receives the interpolation, and its
                                // mapped cells are then copied into layer k of the 3D result.
                                var childK = GridDataFactory.CreateBaseMatrix(destinationGrid, 0, fillvalue);
                                switch (interpolationMethod)
                                {
                                    case GridDataFactory.GridInterpolationMethods.Average:
                                        GridDataFactory.FillGridDataByAverage(childK, sourcePoints,
                                                                              fillvalue);

                                        break;
                                    case GridDataFactory.GridInterpolationMethods.InverseWeightedDistance:
                                        GridDataFactory.FillGridDataByIWD(childK, sourcePoints);
                                        break;
                                    case GridDataFactory.GridInterpolationMethods.Triangulation:
                                        GridDataFactory.FillGridDataByTriangulation(childK, sourcePoints, fillvalue, double.NaN);
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException("interpolationMethod");
                                }
                                // Only cells mapped in the scratch grid are copied; other cells
                                // keep whatever CreateBaseMatrix3D put into the 3D result.
                                for (int i = 0; i < childK.Grid.IUB; i++)
                                {
                                    for (int j = 0; j < childK.Grid.JUB; j++)
                                    {
                                        if (childK.Mapping[i, j])
                                            child.Values[i, j, k] = childK.Values[i, j];
                                    }
                                }
                            }

                            // Progress advances once per 3D dataset, not once per layer.
                            progressCounter++;
                            progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter/expectedNoIterations)*100),
                                                                   "Interpolating: \n" + dataSetPath.FullDataSetPath));
                                

                            child.Instant = dataSetPath.DataSetInstant;
                            resultsByParameter.Add(child);
                        }
                    }

                    #endregion

                    #region Read VerticalZ Datasets
                    // VerticalZ holds the face depths of the layers for each instant, and is
                    // interpolated only when requested and present in the source file.
                    if (interpolateVerticalZ)
                    {
                        // Locking on the HDFReader type object serializes this block with any
                        // other code in the process that locks the same object.
                        lock (typeof (HDFReader))
                        {
                            var reader = hdfFile.GetReader(hdfFile.Path);

                            // When the VerticalZ group is absent, no vertical results are produced
                            // and the progress steps reserved for instants are never reached; the
                            // final report still shows 100.
                            if (reader.CheckIfGroupExists("/Grid/VerticalZ"))
                                for (int l = 0; l < hdfFile.NumberOfInstants; l++)
                                {
                                    cts.ThrowIfCancellationRequested();
                                    // Instant indices are 1-based in the dataset names: l = 0
                                    // reads Vertical_00001.
                                    var gridPath = "/Grid/VerticalZ/Vertical_" + (l + 1).ToString("00000");

                                    var gdFather = hdfFile.GetGridData(gridPath,
                                                                       hdfFile.MappingElements3D[0],
                                                                       hdfFile.NumberOfLayers);

                                    if (validPoints == null)
                                        // get all WPoints
                                        validPoints =
                                            gdFather.MappedGridDataPoints.Where(x => expandedEnvelope.Contains(x.CenterPoint));

                                    var gdFather3D = hdfFile.GetGridData3D(gridPath,
                                                                               hdfFile.MappingElements3D[0]);
                                    // The result has one more level than there are layers, because
                                    // VerticalZ stores faces; 10 layers give 11 faces.
                                    var child = GridDataFactory.CreateBaseMatrix3D(destinationGrid, 0.0, fillvalue,
                                                                                   hdfFile.NumberOfLayers + 1);

                                    for (int k = 0; k < hdfFile.NumberOfLayers + 1; k++)
                                    {
                                        var sourcePoints = new List<Coordinate>();

                                        // The top face, index NumberOfLayers, has no mapping layer
                                        // of its own, so it is filtered with the mapping of the
                                        // layer below. With 10 layers, face 10 uses the mask of
                                        // layer 9 while still taking its values from face 10.
                                        var kk = k;
                                        if (k > hdfFile.NumberOfLayers - 1) kk = k - 1;

                                        for (int i = 0; i < gdFather3D.Grid.IUB; i++)
                                        {

                                            for (int j = 0; j < gdFather3D.Grid.JUB; j++)
                                            {
                                                var center = gdFather3D.Grid.GetCenter(i, j);

                                                if (gdFather3D.Mapping[i, j, kk] && expandedEnvelope.Contains(center))
                                                    sourcePoints.Add(new Coordinate(center.X, center.Y,
                                                                                     gdFather3D.Values[i, j, k]));

                                            }
                                        }
                                        var childK = GridDataFactory.CreateBaseMatrix(destinationGrid, 0, fillvalue);
                                        switch (interpolationMethod)
                                        {
                                            case GridDataFactory.GridInterpolationMethods.Average:
                                                GridDataFactory.FillGridDataByAverage(childK, sourcePoints,
                                                                                      fillvalue);

                                                break;
                                            case GridDataFactory.GridInterpolationMethods.InverseWeightedDistance:
                                                GridDataFactory.FillGridDataByIWD(childK, sourcePoints);
                                                break;
                                            case GridDataFactory.GridInterpolationMethods.Triangulation:
                                                GridDataFactory.FillGridDataByTriangulation(childK, sourcePoints,
                                                                                            fillvalue, double.NaN);
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException("interpolationMethod");
                                        }

                                        // As with 3D datasets, only mapped cells of the scratch
                                        // grid are copied into face k.
                                        for (int i = 0; i < childK.Grid.IUB; i++)
                                        {
                                            for (int j = 0; j < childK.Grid.JUB; j++)
                                            {
                                                if (childK.Mapping[i, j])
                                                    child.Values[i, j, k] = childK.Values[i, j];
                                            }
                                        }
                                        
                                    }
                                    // One progress step per instant, after all of its faces have
                                    // been interpolated.
                                    progressCounter++;
                                    progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter/expectedNoIterations)*100),
                                                                           "Interpolating: \n" + gridPath));
                                    resultsListVertical.Add(child);
                                }

                        }
                    }
                    #endregion
                }
                finally
                {
                    // The source is disposed in finally, so the file is released on success,
                    // cancellation or error before anything is written.
                    if (hdfFile != null) hdfFile.Dispose();
                }


                progress.Report(new Tuple<int, string>(100, "Writing file"));
                // The output is written only after the source is closed, using the target grid as
                // its base grid and all collected 2D, 3D and VerticalZ results.
                WriteGridBasedHDFFile(hdfFileNameOut, resultsList2D, resultsList3D, destinationGrid, resultsListVertical);
                progress.Report(new Tuple<int, string>(100, "File written"));
            }
            catch (Exception ex)
            {
                // Any failure, including cancellation, is reported as InvalidOperationException
                // with the cause as the inner exception.
                throw new InvalidOperationException("The generation of the HDF failed", ex);
            }
        }

        /// <summary>
        /// Refines in a new GridBased HDF the Grid in the hdfFileNameIn(there is also an option to refine it in the vertical dimension) 
        /// using the proposed sonGrid
        /// </summary>
        public static void RefineHDFFileInNewNestedGrid(string hdfFileNameIn, Grid sonGrid, int sonVerticalRefinment,int kMinRefinement,
                                                            int kMaxRefinement,
                                                            string hdfFileNameOut, IProgress<Tuple<int, string>> progress,
                                                            CancellationToken cts,IDictionary<string,string> datasetPathDic = null)
        {
            // As with interpolation, every error, including cancellation, is wrapped into
            // InvalidOperationException by the catch at the end.
            try
            {
                progress.Report(new Tuple<int, string>(0, "Starting HDF Grid Refinement"));

                // The son bathymetry is built on the son grid and later receives the father's
                // mapping and values. It is the base of every refined matrix and is written as the
                // output's grid.
                var sonBathymetry = new GridData(sonGrid);

                IDictionary<Parameter, IList<GridData>> sonResults2D = new Dictionary<Parameter, IList<GridData>>();
                IDictionary<Parameter, IList<GridData3D>> sonResults3D = new Dictionary<Parameter, IList<GridData3D>>();
                IList<GridData3D> sonResultsVertical = new List<GridData3D>();

                #region Get Father Grid Points
                //Get The father Grid
                var hdfFile = LoadGridBasedHDFFile(hdfFileNameIn, "/Results", true);
                try
                {
                    var datasetPaths = hdfFile.HDFDataSets;

                    // Only the dictionary values are matched against full dataset paths; the keys
                    // are not used. A null dictionary keeps every dataset.
                    if (datasetPathDic != null)
                        datasetPaths = datasetPaths.Where(x => datasetPathDic.Values.Contains(x.FullDataSetPath)).ToList();

                    //Get the mapping points of the datasets inside the polygon of the father grid

                    var progressCounter = 0.0;
                    // The maximum counts every selected dataset plus one step per instant, whether
                    // or not VerticalZ exists.
                    var progressMax = datasetPaths.Count() + hdfFile.NumberOfInstants;

                    // The father bathymetry is read with the WaterPoints3D mapping; its points are
                    // used as the neighbours for refinement.
                    var gdFather = hdfFile.GetGridData("/Grid/Bathymetry", "WaterPoints3D");
                    //Bathymetry

                    GridDataHandler.ApplyMappingAndValuesToNewGridData(gdFather, sonBathymetry);

                    #region Son Polygon
                    // Despite its name, this is the envelope of the son grid, taken after the
                    // father's bathymetry has been applied to it.
                    var fatherEnv = sonBathymetry.Grid.Envelope;
                    // The ring repeats its first coordinate at the end, as a closed polygon ring
                    // requires.
                    var coordinatesPolygon = new List<Coordinate>()
                            {
                                new Coordinate(fatherEnv.MinX, fatherEnv.MinY), 
                                new Coordinate(fatherEnv.MinX, fatherEnv.MaxY), 
                                new Coordinate(fatherEnv.MaxX, fatherEnv.MaxY), 
                                new Coordinate(fatherEnv.MaxX, fatherEnv.MinY), 
                                new Coordinate(fatherEnv.MinX, fatherEnv.MinY) 
                            };
                    // The rectangle selects the father bathymetry points whose centers it covers,
                    // boundary included. That list is built once and shared, read-only, by all
                    // refinement loops below.
                    var sonPolygon =
                        NetTopologySuite.Geometries.GeometryFactory.Default.CreatePolygon(coordinatesPolygon.ToArray());
                    #endregion

                    //retrieve father points 2D which lie inside the SonGrid Polygon
                    var allFatherGridDataPoints =
                        gdFather.GridDataPoints.Where(x => sonPolygon.Covers(
                            x.CenterPoint)).ToList();

                    sonBathymetry.ResetDerivateProperties();

                    #endregion

                    #region Refine 2D Datasets
                    // Each 2D dataset is refined into a matrix on the son grid, one result per
                    // time dataset, grouped by parameter.
                    foreach (var datasets in datasetPaths.Where(x => x.Rank == 2).GroupBy(x => x.Parameter))
                    {
                        var results2D = new List<GridData>();
                        sonResults2D.Add(datasets.Key, results2D);
                        foreach (var dataSetPath in datasets)
                        {
                            cts.ThrowIfCancellationRequested();
                            var gridDataFather = hdfFile.GetGridData(dataSetPath.FullDataSetPath,
                                                                     hdfFile.MappingElements[0]);

                            // The refined matrix is created from the son bathymetry, so it shares
                            // the son grid and its mapping.
                            var gridDataRefined = GridDataFactory.CreateBaseMatrix(sonBathymetry,
                                                                                   0,
                                                                                   -99);
                            // Rows run in parallel; each iteration writes only row i, so no two
                            // threads write the same cell, and the father point list is only read.
                            Parallel.For(0, gridDataRefined.Grid.IUB, i =>
                                {
                                    // For each son cell, up to six father points are looked up by
                                    // ETA indices: (i,j), (i,j-1), (i-1,j-1), (i-1,j), (i+1,j) and
                                    // (i+1,j-1). Each lookup scans the whole list, and indices
                                    // outside the grid, such as -1, simply find nothing.
                                    for (var j = 0; j < gridDataRefined.Grid.JUB; j++)
                                    {
                                        //get the father points coresponding to the sonpoints
                                        GridDataPoint root1 =
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i && x.ETAColumnIndex == j);
                                        
                                        GridDataPoint root2 =
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i && x.ETAColumnIndex == j-1);

                                        var root3 =
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i-1 && x.ETAColumnIndex == j -1);

                                        var root4 = 
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i-1 && x.ETAColumnIndex == j );

                                        var root5 = 
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i + 1 && x.ETAColumnIndex == j);

                                        var root6 = 
                                            allFatherGridDataPoints.FirstOrDefault(x => x.ETARowIndex == i + 1 && x.ETAColumnIndex == j - 1);
                                        
                                        var value = gridDataFather.GetValue(i + (j*1000));
                                        // The value is raised to the largest bathymetry value
                                        // among the neighbours found, and missing neighbours are
                                        // skipped. For example, a start of 2.0 with neighbours 3.5
                                        // and 1.0 ends as 3.5. The neighbours come from the
                                        // bathymetry, not from the dataset.
                                        if (root1 != null)
                                        {
                                            value = value < (float)root1.Value ? (float)root1.Value : value;
                                        }
                                        if (root2 != null)
                                        {
                                            value = value < (float)root2.Value ? (float)root2.Value : value; 
                                        }
                                        if (root3 != null)
                                        {
                                            value = value < (float)root3.Value ? (float)root3.Value : value;
                                        }
                                        if (root4 != null)
                                        {
                                            value = value < (float)root4.Value ? (float)root4.Value : value;
                                        }
                                        if (root5 != null)
                                        {
                                            value = value < (float)root5.Value ? (float)root5.Value : value;
                                        }
                                        if (root6 != null)
                                        {
                                            value = value < (float)root6.Value ? (float)root6.Value : value;
                                        }

                                        gridDataRefined.Values[i, j] = value;

                                    }
                                });

                            // The instant is kept so the writer can emit the matching Time
                            // dataset.
                            gridDataRefined.Instant = dataSetPath.DataSetInstant;

                            results2D.Add(gridDataRefined);

                            progressCounter++;

                            // The percentage is steps done over progressMax.
                            progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter / progressMax) * 100),
                                                                  "Refined Grid 2D: \n" +
                                                                  dataSetPath.FullDataSetPath));
                        }

                    }

                    #endregion

                    #region Refine VerticalZ
                    // VerticalZ is refined before the 3D datasets, and each instant yields one
                    // refined set of faces.
                    var reader = hdfFile.GetReader(hdfFile.Path);
                    if (reader.CheckIfGroupExists("/Grid/VerticalZ"))
                        for (int l = 0; l < hdfFile.NumberOfInstants; l++)
                        {
                            cts.ThrowIfCancellationRequested();
                            // Names are 1-based: instant index 0 reads Vertical_00001.
                            var gridPath = "/Grid/VerticalZ/Vertical_" + (l + 1).ToString("00000");

                            var gridData3DFatherVertz = hdfFile.GetGridData(gridPath,
                                                                               hdfFile.MappingElements3D[0],
                                                                               hdfFile.NumberOfLayers);

                            var gridData3DFather = hdfFile.GetGridData3D(gridPath,
                                                           hdfFile.MappingElements3D[0]);

                            // This large negative value fills the new matrix and marks faces
                            // outside the refined range.
                            var fillvaluereal = -9.9e+15;
                            // The face count adds (kMaxRefinement - kMinRefinement + 1) *
                            // (sonVerticalRefinment - 1) faces plus one top face. For example, 10
                            // layers, kMin 7, kMax 9 and refinement 2 give 10 + 3 + 1 = 14 faces.
                            var gridData3DRefined = GridDataFactory.CreateBaseMatrix3D(sonBathymetry,
                                                           fillvaluereal,
                                                           fillvaluereal, hdfFile.NumberOfLayers + ((kMaxRefinement-kMinRefinement +1)* (sonVerticalRefinment-1))+1);

                            // Rows run in parallel, and each iteration writes only row i of the
                            // refined matrix.
                            Parallel.For(0, gridData3DRefined.Grid.IUB, i =>
                                {
                                    for (int j = 0; j < gridData3DRefined.Grid.JUB; j++)
                                    {

                                        //get the father points coresponding to the sonpoints
                                        GridDataPoint root1 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i && x.ETAColumnIndex == j).FirstOrDefault();

                                        GridDataPoint root2 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i && x.ETAColumnIndex == j - 1).FirstOrDefault();

                                        GridDataPoint root3 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i - 1 && x.ETAColumnIndex == j - 1).FirstOrDefault();

                                        GridDataPoint root4 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i - 1 && x.ETAColumnIndex == j).FirstOrDefault();

                                        GridDataPoint root5 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i + 1 && x.ETAColumnIndex == j).FirstOrDefault();

                                        GridDataPoint root6 =
                                            allFatherGridDataPoints.Where(x => x.ETARowIndex == i + 1 && x.ETAColumnIndex == j-1).FirstOrDefault();



                                        // The cell's ceiling starts as the son bathymetry value.
                                        // It is replaced by the largest of the six neighbours only
                                        // when all six exist; for example, neighbours 4, 5, 6, 5,
                                        // 4 and 3 give 6.
                                        var value = sonBathymetry.Values[i, j];

                                        //if the root points exist assign the root point values
                                        if (root1 != null && root2 != null && root3 != null && root4 != null &&
                                            root5 != null && root6 != null)
                                        {
                                            value =(float) new[] {
                                                                     root1.Value, 
                                                                     root2.Value,
                                                                     root3.Value,
                                                                     root4.Value,
                                                                     root5.Value,
                                                                     root6.Value
                                                                 }.Max();
                                        }

                                        // Father faces from 0 to NumberOfLayers + kMinRefinement,
                                        // capped at the father's top face, are copied first; the
                                        // next loop overwrites from kMinRefinement + 1 upward.
                                        for (int k = 0; k <= hdfFile.NumberOfLayers+ kMinRefinement && k <= hdfFile.NumberOfLayers; k++)
                                        {
                                            gridData3DRefined.Values[i, j, k] = gridData3DFather.Values[i, j, k];
                                        }

                                        // Faces above kMinRefinement are rebuilt from the spacing
                                        // of the father's top two faces. The formula is diff * (k
                                        // - kMin) / ((kMax - kMin) * refinement) + top. For
                                        // example, top -2, face below -4, kMin 7, kMax 9 and
                                        // refinement 2 give -1.5 at k = 8 and -1.0 at k = 9. When
                                        // kMax equals kMin, the divisor is zero, and float
                                        // division yields infinity or NaN instead of throwing.
                                        for (int k = kMinRefinement+1; k < gridData3DRefined.Grid.KUB; k++)
                                        {
                                            float diff = (float)Math.Abs(gridData3DFather.Values[i, j, hdfFile.NumberOfLayers] -
                                                           gridData3DFather.Values[i, j, hdfFile.NumberOfLayers - 1]);

                                            

                                            var depVal = diff*(k - kMinRefinement)/
                                                            ((kMaxRefinement - kMinRefinement)*sonVerticalRefinment) +
                                                         gridData3DFather.Values[i, j, hdfFile.NumberOfLayers];

                                            // A computed face is kept only when it is at or below
                                            // the ceiling and k does not exceed kMaxRefinement;
                                            // every other face gets the fill value. With a ceiling
                                            // of -1.2, the example keeps -1.5 at k = 8 and fills k
                                            // = 9.
                                            if (depVal <= value && k <= kMaxRefinement)
                                            {
                                                gridData3DRefined.Values[i, j, k] = depVal;
                                            }
                                            else
                                            {
                                                gridData3DRefined.Values[i, j, k] = fillvaluereal;
                                            }

                                        }

                                    }
                                });

                            progressCounter++;

                            progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter / progressMax) * 100),
                                                                  "Refined Vertical Z: \n" +
                                                                  gridPath));

                            // Refined faces are collected in instant order, matching the order of
                            // the Vertical dataset names.
                            sonResultsVertical.Add(gridData3DRefined);
                        }
                    #endregion

                    // 3D datasets are refined after VerticalZ and hold one level fewer than the
                    // faces. With 10 layers, kMin 7, kMax 9 and refinement 2, that is 10 + 3 = 13
                    // layers.
                    foreach (var datasets in datasetPaths.Where(x => x.Rank == 3).GroupBy(x => x.Parameter))
                    {

                        var results3D = new List<GridData3D>();
                        sonResults3D.Add(datasets.Key, results3D);


                        foreach (var dataSetPath in datasets)
                        {
                            cts.ThrowIfCancellationRequested();
                            var gridData3DFather = hdfFile.GetGridData3D(dataSetPath.FullDataSetPath,
                                                           hdfFile.MappingElements3D[0]);

                            // The arguments -99 and 0 differ from those used for the 2D and
                            // VerticalZ matrices.
                            var gridData3DRefined = GridDataFactory.CreateBaseMatrix3D(sonBathymetry,
                                                           -99,
                                                           0,
                                                           hdfFile.NumberOfLayers+((kMaxRefinement - kMinRefinement + 1) * (sonVerticalRefinment-1)));

                            // Rows run in parallel, and each writes only its own row of the
                            // refined matrix.
                            Parallel.For(0, gridData3DRefined.Grid.IUB, i =>
                            {
                                for (var j = 0; j < gridData3DRefined.Grid.JUB; j++)
                                {

                                    // Results hold NumberOfLayers cell layers, one fewer than the
                                    // VerticalZ faces, so the top layer is NumberOfLayers - 1.
                                    for (int k = 0; k <= hdfFile.NumberOfLayers + kMinRefinement && k < hdfFile.NumberOfLayers; k++)
                                    {
                                        gridData3DRefined.Values[i, j, k] = gridData3DFather.Values[i, j, k];
                                    }

                                    // The step is taken from the father's top two layers. Math.Max
                                    // keeps the lower index at zero, so a single-layer father
                                    // compares layer 0 with itself and gets a zero step.
                                    for (int k = kMinRefinement + 1; k < gridData3DRefined.Grid.KUB; k++)
                                    {
                                        float diff = (float)Math.Abs(gridData3DFather.Values[i, j, hdfFile.NumberOfLayers - 1] -
                                                              gridData3DFather.Values[i, j, Math.Max(hdfFile.NumberOfLayers - 2, 0)]);

                                        var depVal = diff * (k - kMinRefinement) / ((kMaxRefinement - kMinRefinement) * sonVerticalRefinment) +
                                                     gridData3DFather.Values[i, j, hdfFile.NumberOfLayers - 1];

                                        // A computed value not above the cell's current content
                                        // makes the cell take the father's top-layer value;
                                        // otherwise the cell keeps what it already holds. Above
                                        // the father's layers, that content is what
                                        // CreateBaseMatrix3D put there.
                                        if (depVal <= gridData3DRefined.Values[i, j, k])
                                        {
                                            gridData3DRefined.Values[i, j, k] = gridData3DFather.Values[i, j, hdfFile.NumberOfLayers - 1];
                                        }

                                    }

                                }
                            });


                            progressCounter++;

                            progress.Report(new Tuple<int, string>(Convert.ToInt32((progressCounter / progressMax) * 100),
                                                              "Refined Grid 3D: \n" +
                                                              dataSetPath.FullDataSetPath));
                            // The instant is copied so each refined 3D result pairs with its Time
                            // dataset when written.
                            gridData3DRefined.Instant = dataSetPath.DataSetInstant;

                            results3D.Add(gridData3DRefined);
                        }

                    }
                }
                finally
                {
                    // The father file is released in finally, before writing, whether refinement
                    // ended normally, by cancellation or by error.
                    if (hdfFile != null) hdfFile.Dispose();

                }

                progress.Report(new Tuple<int, string>(100, "Writing file"));

                // The output takes the son bathymetry as its base grid, together with all refined
                // 2D, 3D and VerticalZ results.
                WriteGridBasedHDFFile(hdfFileNameOut, sonResults2D, sonResults3D, sonBathymetry,
                                      sonResultsVertical);
                progress.Report(new Tuple<int, string>(100, "File written"));
            }
            catch (Exception ex)
            {
                // Every failure, cancellation included, reaches the caller as
                // InvalidOperationException wrapping the original exception.
                throw new InvalidOperationException("The generation of the HDF failed", ex);
            }
        }
        #endregion
    }

}
