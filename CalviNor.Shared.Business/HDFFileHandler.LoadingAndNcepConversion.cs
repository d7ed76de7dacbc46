/*
 * Loads result HDF5 files into network, particle or polygon models, copies HDF5 groups and
 * datasets between files, computes flow through a line on a grid, and converts NCEP NetCDF files
 * into one grid-based HDF5 file. Each loader opens a reader, collects dataset descriptors through
 * GetHDFDataSetsFromFile, then binds each descriptor to a time instant by its 1-based
 * DataSetIndex. The NCEP conversion takes the grid and time axis from the first NetCDF file and
 * checks every later file against them. It then appends one dataset per instant and parameter
 * through a single shared writer, which is closed at the end. Load errors are logged, and the
 * partly filled object is still returned.
 */
namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.Domain;
    using CalviNor.Utils;
    using CalviNor.Utils.NetCDF;
    using Common.Logging;
    using GeoAPI.Geometries;
    using HDF5DotNet;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public static partial class HDFFileHandler
    {
        /// <summary>
        /// Fills the network from parallel arrays: Nodes/ID, X and Y share one index per node, and
        /// Reaches/ID, Up, Down and the optional Active and Size share one index per reach. Any
        /// exception inside the try is logged and swallowed, so the caller receives whatever was
        /// built before the failure.
        /// </summary>
        public static NetworkBasedHDFFile LoadNetworkBasedHDFFile(string fileName, string rootGroup, bool useLatLon = true)
        {
            NetworkBasedHDFFile _HDFFile = new NetworkBasedHDFFile();
            _HDFFile.Path = fileName;
            _HDFFile.Network = new Network();

            // The reader is obtained outside the try, so a failure to open the file reaches the
            // caller instead of being logged.
            HDFReader reader = _HDFFile.GetReader(_HDFFile.Path);

            try
            {
                int[] nodeIDs;
                double[] xValues, yValues;

                int[] reachesID, reachesNodeUp, reachesNodeDown;
                int[] iActive = null;
                double[] dblSize = null;

                if (useLatLon || !useLatLon)
                {
                    nodeIDs = reader.ReadDataSet1D_I("Nodes/ID");
                    xValues = reader.ReadDataSet1D_D("Nodes/X");
                    yValues = reader.ReadDataSet1D_D("Nodes/Y");

                    reachesID = reader.ReadDataSet1D_I("Reaches/ID");
                    reachesNodeUp = reader.ReadDataSet1D_I("Reaches/Up");
                    reachesNodeDown = reader.ReadDataSet1D_I("Reaches/Down");

                    // Active and Size are optional; when they are absent, every reach is marked
                    // active and gets a render width of 1 below.
                    if (reader.CheckIfDataSetExists("Reaches/Active"))
                        iActive = reader.ReadDataSet1D_I("Reaches/Active");

                    if (reader.CheckIfDataSetExists("Reaches/Size"))
                        dblSize = reader.ReadDataSet1D_D("Reaches/Size");

                    /* Read Nodes*/
                    for (int i = 0; i <= nodeIDs.GetUpperBound(0); i++)
                    {
                        // Node i takes its ID from nodeIDs[i] and its coordinate from xValues[i]
                        // and yValues[i], so the X and Y arrays must be at least as long as the ID
                        // array.
                        _HDFFile.Network.Nodes.Add(new NetworkNode(_HDFFile.Network, nodeIDs[i], new GeoAPI.Geometries.Coordinate(xValues[i], yValues[i])));
                    }

                    /* Read Reaches*/
                    for (int i = 0; i <= reachesNodeUp.GetUpperBound(0); i++)
                    {
                        // Reaches are counted by the Up array; ID, Down and the optional Active
                        // and Size arrays are read at the same index and must be at least as long.
                        NetworkReach _reach;
                        _reach = new NetworkReach(_HDFFile.Network, reachesID[i], reachesNodeUp[i], reachesNodeDown[i]);

                        // Only the value 1 marks a reach active; 0, 2 or any other integer leaves
                        // it inactive.
                        if (iActive != null)
                            _reach.Active = iActive[i] == 1 ? true : false;
                        else
                            _reach.Active = true;

                        if (dblSize != null)
                            _reach.RenderSurfaceWidth = dblSize[i] ;
                        else
                            _reach.RenderSurfaceWidth = 1;

                        _HDFFile.Network.Reaches.Add(_reach);
                    }

                    /* Connect Nodes*/
                    _HDFFile.Network.ConnectNetwork();
                }

                GetHDFDataSetsFromFile(_HDFFile, reader, rootGroup, true, false);

                // Position k of this list holds the instant for DataSetIndex k+1.
                var instantsInFile = GetInstantsFromFile(reader);

                foreach (var _HDFDataSet in _HDFFile.HDFDataSets)
                {
                    // DataSetIndex is 1-based: with 5 instants, index 5 maps to instantsInFile[4],
                    // and index 6 is left without an instant.
                    if (_HDFDataSet.DataSetIndex <= instantsInFile.Count)
                        _HDFDataSet.DataSetInstant = instantsInFile[_HDFDataSet.DataSetIndex - 1];
                }

                foreach (var _parameter in _HDFFile.ParameterInFile)
                {
                    // Parameters named exactly "channel flow", "velocity" or "flow" are also
                    // listed as vector parameters while staying in ParameterInFile; the match is
                    // case-sensitive.
                    if (_parameter.Name == "channel flow" || _parameter.Name == "velocity" || _parameter.Name == "flow")
                        _HDFFile.VectorParameterInFile.Add(_parameter);
                }

            }
            catch (Exception _ex)
            {
                // The error is logged with the file name and not rethrown, so the method still
                // returns the partly loaded object.
                var _logger = LogManager.GetLogger(typeof(HDFFileHandler));
                _logger.Error("Error Parsing Network HDF File " + fileName, _ex);
            }
            return _HDFFile;

        }

        public static ParticleBasedHDFFile LoadParticleBasedHDFFile(string fileName, string rootGroup, bool useLatLon = true, bool loadParticlesFromGroups = true)
        {
            ParticleBasedHDFFile _HDFFile = new ParticleBasedHDFFile();
            _HDFFile.Path = fileName;

            HDFReader reader = _HDFFile.GetReader(_HDFFile.Path);

            try
            {
                // A file holding Nodes/ID is rejected; the exception is caught below and logged,
                // so the returned object carries no datasets read from this file.
                if (reader.CheckIfDataSetExists("Nodes/ID"))
                {
                    throw new Exception("Trying to open a network based HDF in Particle Load");
                }

                GetHDFDataSetsFromFile(_HDFFile, reader, rootGroup, true, false);

                /*Particle Based Data*/
                if (loadParticlesFromGroups)
                {
                    // With loadParticlesFromGroups set, only datasets whose full path contains
                    // "Data_1D" are kept, but only if at least one exists; otherwise the full list
                    // stays. With the flag cleared, every "Data_1D" path is dropped. The match is
                    // a case-sensitive substring test anywhere in the path.
                    int numberOfGroups = _HDFFile.HDFDataSets.Cast<HDFDataSet>().Where(ds => ds.FullDataSetPath.Contains("Data_1D")).Count();

                    if (numberOfGroups > 0)
                    {
                        _HDFFile.HDFDataSets = _HDFFile.HDFDataSets.Cast<HDFDataSet>().Where(ds => ds.FullDataSetPath.Contains("Data_1D")).ToList();
                    }
                }
                else
                {
                    _HDFFile.HDFDataSets = _HDFFile.HDFDataSets.Cast<HDFDataSet>().Where(ds => !ds.FullDataSetPath.Contains("Data_1D")).ToList();
                }

                // Unlike the network loader, instants come from the file object itself rather than
                // from GetInstantsFromFile on the reader.
                var instantsInFile = _HDFFile.GetInstantsInFileInstant();

                foreach (var _HDFDataSet in _HDFFile.HDFDataSets)
                {
                    if (_HDFDataSet.DataSetIndex <= instantsInFile.Count)
                        _HDFDataSet.DataSetInstant = instantsInFile[_HDFDataSet.DataSetIndex - 1];
                }

            }
            catch (Exception _ex)
            {
                var _logger = LogManager.GetLogger(typeof(HDFFileHandler));
                _logger.Error("Error Parsing Particle HDF File " + fileName, _ex);
            }
            return _HDFFile;
        }

        public static PolygonBasedHDFFile LoadPolygonBasedHDFFile(string fileName, string rootGroup, bool useLatLon = true)
        {
            PolygonBasedHDFFile _HDFFile = new PolygonBasedHDFFile();
            _HDFFile.Path = fileName;

            HDFReader reader = _HDFFile.GetReader(_HDFFile.Path);

            try
            {
                GetHDFDataSetsFromFile(_HDFFile, reader, rootGroup, true, false);

                var instantsInFile = _HDFFile.GetInstantsInFileInstant();

                foreach (var _HDFDataSet in _HDFFile.HDFDataSets)
                {
                    if (_HDFDataSet.DataSetIndex <= instantsInFile.Count)
                        _HDFDataSet.DataSetInstant = instantsInFile[_HDFDataSet.DataSetIndex - 1];
                }
            }
            catch (Exception _ex)
            {
                var _logger = LogManager.GetLogger(typeof(HDFFileHandler));
                _logger.Error("Error Parsing Polygon HDF File " + fileName, _ex);
            }
            return _HDFFile;
        }

        /// <summary>
        /// Recursively mirrors the group tree under rootName from the reader's file into the
        /// writer's file, visiting links by name in increasing order. A child group is created in
        /// the writer before recursing into it, because copyDataSet opens the target group by the
        /// same path. Objects that are neither groups nor datasets are passed over.
        /// </summary>
        private static void copySubDataSets(HDFWriter writer, HDFReader reader, string rootName)
        {
            H5GroupId gid = H5G.open(reader.FileId, rootName);

            var numberOfObjects = H5G.getNumObjects(gid);

            for (ulong i = 0; i < (ulong)numberOfObjects; i++)
            {
                string _name = H5L.getNameByIndex(gid, rootName, H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                ObjectInfo info = H5G.getObjectInfo(gid, _name, false);

                if (info.objectType == H5GType.GROUP)
                {
                    writer.CreateGroup(rootName, _name);
                    // The child path is built by appending "/" and the name, so rootName must be
                    // the full path of the group in both files.
                    copySubDataSets(writer, reader, rootName + "/" + _name);
                }
                else if (info.objectType == H5GType.DATASET)
                {
                    copyDataSet(writer, gid, rootName, _name, _name);
                }
            }
            // The source group handle stays open until all children are done, because copyDataSet
            // opens each dataset relative to it.
            H5G.close(gid);
        }

        /// <summary>
        /// Copies one dataset into the writer's group at rootName under newName, keeping its shape.
        /// Float data is written as native single-precision float and integer data as native int,
        /// and any other type class throws NotSupportedException.
        /// </summary>
        private static void copyDataSet(HDFWriter writer, H5GroupId rootGroupID, string rootName, string ItemName, string newName)
        {
            H5DataSetId dataSetID = H5D.open(rootGroupID, ItemName);

            H5DataSpaceId spaceId = H5D.getSpace(dataSetID);
            H5DataTypeId typeId = H5D.getType(dataSetID);
            H5T.H5TClass typeClass = H5T.getClass(typeId);
            // Rank and extent come from the source dataspace; _dims is replaced by the array
            // getSimpleExtentDims returns, so its length equals NDims.
            int NDims = H5S.getSimpleExtentNDims(spaceId);
            long[] _dims = new long[7];
            _dims = H5S.getSimpleExtentDims(spaceId);

            H5GroupId groupID = H5G.open(writer.FileId, rootName);

            H5DataSpaceId targetSpaceID = H5S.create_simple(NDims, _dims);
            H5PropertyListId propCreator = H5P.create(H5P.PropertyListClass.DATASET_CREATE);
            // The chunk size equals the full extent, so the whole dataset is stored as one chunk
            // compressed at deflate level 6; HDF5 needs a chunked layout for deflate.
            H5P.setChunk(propCreator, _dims);
            H5P.setDeflate(propCreator, 6);
            H5PropertyListId linkCRPL = H5P.create(H5P.PropertyListClass.LINK_CREATE);
            H5PropertyListId dapl = H5P.create(H5P.PropertyListClass.DATASET_ACCESS);

            H5DataSetId dset_id;

            if (typeClass == H5T.H5TClass.FLOAT)//float 
                dset_id = H5D.create(groupID, newName, H5T.H5Type.NATIVE_FLOAT, targetSpaceID, linkCRPL, propCreator, dapl);
            else if (typeClass == H5T.H5TClass.INTEGER)//int
                dset_id = H5D.create(groupID, newName, H5T.H5Type.NATIVE_INT, targetSpaceID, linkCRPL, propCreator, dapl);
            else
                throw new NotSupportedException("Not supported space ID");

            // Ranks 1, 2 and 3 are copied by reading the whole source into a managed array of the
            // same rank and writing it back in one call.
            switch (NDims)
            {
                #region Copy Values 
                case 1:
                    if (typeClass == H5T.H5TClass.FLOAT)
                    {
                        float[] _val = new float[_dims[0]];
                        // Reading with NATIVE_FLOAT makes HDF5 convert double source values to
                        // float, matching the target type created above.
                        H5D.read<float>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), new H5Array<float>(_val));
                        H5Array<float> multiVal = new H5Array<float>(_val);
                        H5D.write<float>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), multiVal);
                    }
                    else if (typeClass == H5T.H5TClass.INTEGER)
                    {
                        int[] _val = new int[_dims[0]];
                        H5D.read<int>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_INT), new H5Array<int>(_val));
                        H5Array<int> multiVal = new H5Array<int>(_val);
                        H5D.write<int>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_INT), multiVal);
                    }
                    break;
                case 2:
                    if (typeClass == H5T.H5TClass.FLOAT)
                    {
                        float[,] _val = new float[_dims[0], _dims[1]];
                        H5D.read<float>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), new H5Array<float>(_val));
                        H5Array<float> multiVal = new H5Array<float>(_val);
                        H5D.write<float>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), multiVal);
                    }
                    else if (typeClass == H5T.H5TClass.INTEGER)
                    {
                        int[,] _val = new int[_dims[0], _dims[1]];
                        H5D.read<int>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_INT), new H5Array<int>(_val));
                        H5Array<int> multiVal = new H5Array<int>(_val);
                        H5D.write<int>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_INT), multiVal);
                    }
                    break;
                case 3:
                    if (typeClass == H5T.H5TClass.FLOAT)
                    {
                        float[, ,] _val = new float[_dims[0], _dims[1], _dims[2]];
                        H5D.read<float>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), new H5Array<float>(_val));
                        H5Array<float> multiVal = new H5Array<float>(_val);
                        H5D.write<float>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), multiVal);
                    }
                    else if (typeClass == H5T.H5TClass.INTEGER)
                    {
                        int[, ,] _val = new int[_dims[0], _dims[1], _dims[2]];
                        H5D.read<int>(dataSetID, new H5DataTypeId(H5T.H5Type.NATIVE_INT), new H5Array<int>(_val));
                        H5Array<int> multiVal = new H5Array<int>(_val);
                        H5D.write<int>(dset_id, new H5DataTypeId(H5T.H5Type.NATIVE_INT), multiVal);
                    }
                    break;
                    #endregion
            }
            // Handles are closed roughly in reverse of opening: the new dataset and its space, the
            // target group, then the source type, space and dataset.
            H5D.close(dset_id);
            H5S.close(targetSpaceID);
            H5G.close(groupID);
            H5T.close(typeId);
            H5S.close(spaceId);
            H5D.close(dataSetID);
        }

        /// <summary>
        /// Appends an underscore and the index zero-padded to five digits: "velocity" with 7 gives
        /// "velocity_00007", while 123456 gives "velocity_123456" because the format does not
        /// truncate.
        /// </summary>
        public static string DataSetNameWithIndex(string baseName, int idx)
        {
            return baseName + "_" + idx.ToString("00000");
        }

        /// <summary>
        /// Builds a Flow series at the line's centroid, with one value per dataset of ParamX. U and
        /// V datasets are paired by list position, so both lists must be in the same time order,
        /// and the ParamY list needs at least as many entries. Each value takes the instant of its
        /// U dataset, and grids are read with the "BasinPoints" mapping.
        /// </summary>
        public static TimeSeries GetFlowThroughSection(GridBasedHDFFile HDFFile, Parameter ParamX, Parameter ParamY, ILineString Line)
        {
            TimeSeries _series = new TimeSeries(ParameterManager.Instance.GetByName("Flow"), Line.Centroid);

            var _setsU = HDFFile.GetDataSetByParameter(ParamX);
            var _setsV = HDFFile.GetDataSetByParameter(ParamY);

            for (int i = 0; i < _setsU.Count; i++)
            {
                GridData _gridU = HDFFile.GetGridData(_setsU[i].FullDataSetPath, "BasinPoints");
                GridData _gridV = HDFFile.GetGridData(_setsV[i].FullDataSetPath, "BasinPoints");

                TimeSeriesValue _value = new TimeSeriesValue(_setsU[i].DataSetInstant, FlowThroughSection(_gridU, _gridV, Line));

                _series.AddSeriesValue(_value);
            }
            return _series;
        }

        /// <summary>
        /// Sums the flow crossing a line over the grid cells it passes through. Each cell polygon
        /// that meets the line is clipped to it, and the clipped piece is located by its centroid.
        /// Its run is projected onto the cell axes, U and V are scaled by the share of the cell
        /// face it spans, and the component across the piece is added. The absolute total is
        /// returned, so the crossing direction is not reported.
        /// </summary>
        private static double FlowThroughSection(GridData FlowU, GridData FlowV, ILineString LineString)
        {
            IList<IPolygon> _intersectingPolygons = new List<IPolygon>();

            // Cells are indexed from 0 up to, but not including, IUB and JUB.
            for (int i = 0; i < FlowU.Grid.IUB; i++)
            {
                for (int j = 0; j < FlowU.Grid.JUB; j++)
                {
                    IPolygon _polygon = FlowU.Grid.GetPolygon(i, j);

                    if (_polygon.Intersects(LineString))
                        _intersectingPolygons.Add(_polygon);
                }
            }
            double sum = 0;

            foreach (IPolygon _polygon in _intersectingPolygons)
            {
                IGeometry _intersection = _polygon.Intersection(LineString);

                // Only intersections that form a single line string contribute; point touches and
                // multi-part results add nothing.
                if (_intersection is ILineString)
                {
                    var _intGeometry = _intersection as NetTopologySuite.Geometries.LineString;

                    var _gridPoint = FlowU.Grid.GetGridPoint(_intGeometry.Centroid);
                    // dx and dy are the cell's extent, taken from the connection corners at (I, J)
                    // and (I+1, J+1).
                    double dx = FlowU.Grid.ConnectionX[_gridPoint.I + 1, _gridPoint.J + 1] - FlowU.Grid.ConnectionX[_gridPoint.I, _gridPoint.J];
                    double dy = FlowU.Grid.ConnectionY[_gridPoint.I + 1, _gridPoint.J + 1] - FlowU.Grid.ConnectionY[_gridPoint.I, _gridPoint.J];

                    // The absolute differences keep the piece's angle between 0 and π/2, so the
                    // direction in which the line was drawn does not change the result.
                    var _dX = Math.Abs(_intGeometry.EndPoint.X - _intGeometry.StartPoint.X);
                    var _dY = Math.Abs(_intGeometry.EndPoint.Y - _intGeometry.StartPoint.Y);

                    var _length = Math.Sqrt(Math.Pow(_dX, 2) + Math.Pow(_dY, 2));
                    var _angle = Math.Atan2(_dY, _dX);

                    double c;
                    double _angleInPointPerpendicular;
                    double a, v;
                    double _dYOrtho;
                    double _dXOrtho;

                    // GridAngle is in degrees and is converted to radians; rotations under 0.00001
                    // degrees are treated as an unrotated grid.
                    if (Math.Abs(FlowU.Grid.GridAngle) > 0.00001)
                    {
                        c = FlowU.Grid.GridAngle * (Math.PI) / (180);
                        _angleInPointPerpendicular = Math.Abs(c) - Math.Abs(_angle);
                        _dYOrtho = _length * Math.Cos(Math.Abs(_angleInPointPerpendicular));
                        _dXOrtho = _length * Math.Sin(Math.Abs(_angleInPointPerpendicular));
                    }
                    else
                    {
                        // On an unrotated grid the run is swapped: the horizontal extent becomes
                        // the span crossed by V, and the vertical extent becomes the span crossed
                        // by U.
                        _angleInPointPerpendicular = _angle;
                        _dYOrtho = _dX;
                        _dXOrtho = _dY;
                    }

                    // U is scaled by the fraction of the cell height the piece spans, and V below
                    // by the fraction of the cell width; a zero cell size gives a zero component.
                    if (dy != 0)
                        v = FlowU.Values[_gridPoint.I, _gridPoint.J] * _dXOrtho / dy;
                    else
                        v = 0;
                    
                    if (dx != 0)
                        a = FlowV.Values[_gridPoint.I, _gridPoint.J] * _dYOrtho / dx;
                    else
                        a = 0;

                    // Example on an unrotated grid: a horizontal piece 100 long in a cell with dx
                    // 100 gives _dXOrtho 0 and _dYOrtho 100. So v is 0, and a equals the V value,
                    // say 2. Angle is then π/2, delta is π/2 and diff is 0, and the second branch
                    // adds 2 / 1 × 1 = 2.
                    double angle = Math.Atan2(a, v) ;

                    double delta = _angleInPointPerpendicular + Math.PI / 2;

                    double diff = Math.Abs(angle) - Math.Abs(delta);

                    // The first branch divides v by cos(angle) to get the vector's magnitude, then
                    // projects it with cos(diff). When v is zero, the magnitude comes from a and
                    // sin(angle) instead, and pieces where both are zero add nothing.
                    if (v != 0 && Math.Cos(angle) != 0)
                    {
                        sum += (v / Math.Cos(Math.Abs(angle))) * Math.Cos(Math.Abs(diff)) ;
                    }
                    else if (a != 0 && Math.Sin(angle) != 0)
                    {
                        sum += (a / Math.Sin(Math.Abs(angle))) * Math.Cos(Math.Abs(diff)) ;
                    }
                }


            }

            return Math.Abs(sum);
        }

        /// <summary>
        /// Opens the file with the "/Results" root and returns the grid for the dataset whose
        /// instant and parameter name both match exactly, read with the first mapping element and
        /// the file's layer count. Returns null when nothing matches, and SingleOrDefault throws if
        /// more than one dataset does; the file is disposed either way.
        /// </summary>
        public static GridData GetGridDataFromHDFFile(string fileName, Parameter parameter, DateTime instant)
        {
            GridData _gridData = null;

            using (var hdfFile = LoadGridBasedHDFFile(fileName, "/Results", true))
            {
                var _hdfDataset = hdfFile.HDFDataSets.SingleOrDefault(f => f.DataSetInstant == instant && f.Parameter.Name == parameter.Name);

                if (_hdfDataset != null)
                    _gridData = hdfFile.GetGridData(_hdfDataset.FullDataSetPath, hdfFile.MappingElements[0], hdfFile.NumberOfLayers);
            }
            return _gridData;
        }

        /// <summary>
        /// It converts NCEP data files to HDF file. output file path and a dictionary of netcdf file as a key and corresponding
        /// parameter should be passed to this method
        /// </summary>
        /// <param name="fileParameterMapping"></param>
        /// <param name="outputFile"></param>
        /// <param name="progress"></param>
        /// <param name="cts"></param>
        public static void ConvertNcepToHDF5(IDictionary<string, string> fileParameterMapping, string outputFile, IProgress<Tuple<int, string>> progress, CancellationToken cts, ref string errorCode)
        {
            // The first file fixes the grid, the time values and the instants, and it opens the
            // writer. Each later file must match the grid size and the time values within 1e-10.
            // Any error ends the run with its message in errorCode, which stays empty on success
            // or cancellation, and the finally block closes the writer whenever one was opened.
            IList<double> times = null;
            IList<DateTime> instants = new List<DateTime>();
            Grid grid = null;
            GridData gridData = null;
            HDFWriter writer = null;
            errorCode = String.Empty;
            try
            {
                double _total = fileParameterMapping.Count;
                double _progress = 0;

                foreach (var _file in fileParameterMapping)
                {
                    using (var _reader = new NetCDFReader(_file.Key))
                    {
                        var lons = _reader.GetVariableVector("lon");
                        var lats = _reader.GetVariableVector("lat");

                        var minLon = lons.Min();
                        var maxLon = lons.Max();
                        // An axis running from at or below 180 to past 180 is treated as a 0–360
                        // model, and tempIndex becomes the first column east of 180. For example,
                        // lons 0, 90, 180, 270 give tempIndex 3.
                        bool isModelInMiddle = minLon <= 180 && maxLon > 180;

                        int tempIndex = 0;

                        if (isModelInMiddle)
                        {
                            for (int i = 0; i < lons.Count; i++)
                                if (lons[i] > 180)
                                {
                                    tempIndex = i;
                                    break;
                                }
                        }
                        // Longitudes over 180 are shifted by -360 and the axis is sorted, so 0,
                        // 90, 180, 270 becomes -90, 0, 90, 180. Latitudes are reversed, matching
                        // the top-down row fill below.
                        for (int i = 0; i < lons.Count; i++)
                            if (lons[i] > 180)
                                lons[i] = lons[i] - 360;

                        lons = lons.OrderBy(x => x).ToList<double>();
                        lats = lats.Reverse().ToList();

                        // A grid is built for every file so that each later file can be compared
                        // by size with the first one.
                        var _grid = Grid.BuildFromCenterCoordinates(lons, lats, 4, null);

                        var _times = _reader.GetVariableVector("time");

                        if (grid == null)
                        {
                            grid = _grid;
                            times = _times;
                            gridData = new GridData(grid);
                            writer = StartGridBasedHDFFile(outputFile, gridData, null);

                            var _units = _reader.GetAttribute("time", "units") as string;
                            char[] delimiterChars = { ' ' };
                            char[] delimiterChars2 = { '-' };

                            // The units attribute is split on spaces: the first word is the time
                            // unit, and the third token is a date split on '-' into year, month
                            // and day. Any time of day after it is ignored.
                            var _temp = _units.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            var _tempdate = _temp[2].Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);

                            var startDate = new DateTime(Convert.ToInt32(_tempdate[0]), Convert.ToInt32(_tempdate[1]), Convert.ToInt32(_tempdate[2]));
                            var regDate = new DateTime(100, 2, 26);
                            double backDaysFactor = 0;

                            // When the reference date falls before regDate, every instant is moved
                            // back two days in the file's own unit: -48 hours, -2 days or -172800
                            // seconds.
                            if (startDate < regDate)
                                if (_temp[0] == "hours")
                                    backDaysFactor = -48;
                                else if (_temp[0] == "days")
                                    backDaysFactor = -2;
                                else if (_temp[0] == "seconds")
                                    backDaysFactor = -172800;
                                else
                                    backDaysFactor = 0;

                            // Each time value is an offset from the reference date in that unit;
                            // for example, 30 in hours with no back shift gives the reference date
                            // plus one day and six hours.
                            if (_temp[0] == "hours")
                            {
                                foreach (var _timeValue in times)
                                {
                                    double tVal = _timeValue;
                                    instants.Add(startDate.AddHours(tVal + backDaysFactor));
                                }
                            }
                            else if (_temp[0] == "days")
                            {
                                foreach (var _timeValue in times)
                                {
                                    double tVal = _timeValue;
                                    instants.Add(startDate.AddDays(tVal + backDaysFactor));
                                }
                            }
                            else if (_temp[0] == "seconds")
                            {
                                foreach (var _timeValue in times)
                                {
                                    double tVal = _timeValue;
                                    instants.Add(startDate.AddSeconds(tVal + backDaysFactor));
                                }
                            }
                            else
                                throw new Exception("Invalid Time Units");
                        }
                        else
                        {
                            // Only the grid dimensions are compared here, not the coordinates.
                            if (_grid.IUB != grid.IUB || _grid.JUB != grid.JUB)
                                throw new Exception("Inconsistent Model Grids");

                            if (_times.Count != times.Count)
                                throw new Exception("Inconsistent Number of Time Values");

                            for (int i = 0; i < _times.Count; i++)
                            {
                                if (Math.Abs(_times[i] - times[i]) > 0.0000000001)
                                    throw new Exception("Inconsistent Time Values");
                            }
                        }

                        var variables = _reader.GetVariableNames();

                        // Exactly one variable must be listed; its values are then streamed in
                        // file order through GetNextValue.
                        if (variables.Count != 1)
                            throw new Exception("Invalid input file");

                        _reader.SelectArrayIterator(variables[0]);

                        // These casts need the attributes to exist with these exact types; a
                        // missing or differently typed attribute throws, and its message ends up
                        // in errorCode.
                        var _offset = (double) _reader.GetAttribute(variables[0], "add_offset");
                        var _scale = (double)_reader.GetAttribute(variables[0], "scale_factor");
                        var _valueUnit = (string) _reader.GetAttribute(variables[0], "units");

                        double DegCToKelvinDifference = 0;

                        // Values tagged "degK" are shifted by -273.15 so they are stored in
                        // degrees Celsius. For example, raw 100 with scale 0.01 and offset 280
                        // gives 281 K, stored as 7.85.
                        if (_valueUnit == "degK")
                            DegCToKelvinDifference = -273.15;
                        else
                            DegCToKelvinDifference = 0;

                        
                        // The dataset index restarts at 1 for each file, so every parameter gets
                        // indices 1 to N, matching the 1-based DataSetIndex lookup in the loaders
                        // above.
                        int _timeIndex = 1;
                        // The total is the number of files times the number of instants, while
                        // _progress counts the grids written across all files. With 2 files of 10
                        // instants, the fifth grid of the second file reports 14 / 20 = 70
                        // percent.
                        _total = fileParameterMapping.Count * instants.Count();

                        foreach (var _instant in instants)
                        {
                            progress.Report(new Tuple<int, string>(Convert.ToInt32(_progress / _total * 100), _instant.ToString("yy-MM-dd")));

                            var newGridData = new GridData(grid);
                            newGridData.Instant = _instant;

                            // Cancellation is checked once per instant before any reading; the
                            // return still runs the finally block, so the writer is closed with
                            // the grids written so far.
                            if (cts.IsCancellationRequested)
                                return;

                            // Rows fill from the top index down and columns from left to right, so
                            // the file's values must be ordered by time, then latitude, then
                            // longitude, with one value per GetNextValue call.
                            for (int i = newGridData.Grid.IUB - 1; i >= 0 ; i--)
                                for (int j = 0; j < newGridData.Grid.JUB; j++)
                                {
                                    int jIndex = 0;

                                    // Columns are moved to follow the sorted longitudes: those
                                    // read before tempIndex go to tempIndex + j - 2, and the rest
                                    // go to j - tempIndex. With tempIndex 0, every column keeps
                                    // its place.
                                    if (j < tempIndex)
                                        jIndex = tempIndex + j - 2;
                                    else
                                        jIndex = j - tempIndex;

                                    newGridData.Values[i, jIndex] = (double) _reader.GetNextValue() * _scale + _offset + DegCToKelvinDifference;
                                }

                            // Each grid is stored under the parameter named by this file's mapping
                            // value, at the current time index.
                            AddGridDataToGridBaseHDFFile(writer, newGridData, ParameterManager.Instance.GetByName(_file.Value), _timeIndex);
                            _timeIndex++;
                            _progress += 1;
                        }

                    }
                }
            }
            catch (Exception _ex)
            {
                // Only the message is kept; grids already written stay in the output, which the
                // finally block closes.
                errorCode = _ex.Message;
            }
            finally
            {
                if(writer != null)
                {
                    CloseWriter(writer);
                }
            }
        }
    }
}
