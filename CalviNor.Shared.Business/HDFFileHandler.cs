/*
 * Reads and writes grid-based HDF5 result files through HDF5DotNet. Most read paths serialise
 * their HDF5 calls on HDFReader.HdfLocker. Loading a file reads the grid coordinates, then walks a
 * root group recursively (GetHDFDataSetsFromFile into IterateOverSubDataSets) to register datasets
 * whose names resolve to known parameters. Each dataset is paired with an instant from the "/Time"
 * group by its 1-based position, where that position falls within the instants read. The writers
 * lay out "Grid", "Results" and "Time" groups and number datasets from "_00001", so the nth result
 * dataset lines up with the nth time entry when the file is read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using Common.Logging;
using GeoAPI.Geometries;
using HDF5DotNet;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Business
{
    public static partial class HDFFileHandler
    {
        /// <summary>
        /// Gets the rootGroups that can be read by this application.
        /// </summary>
        /// <param name="hdfFileName">Name of the HDF file.</param>
        /// <returns>A <see cref="IList{String}"/> with group names.</returns>
        public static IList<string> GetRootGroups(string hdfFileName)
        {
            IList<string> retList = new List<string>();

            using (HDFReader HR = new HDFReader(hdfFileName))
            {
                // Takes the same lock as GetAllRootGroups, GetHDFDataSetsFromFile and
                // GetInstantsFromFile, so HDF5 library calls from these methods never interleave
                // across threads.
                lock (HDFReader.HdfLocker)
                {
                    // A null object info for "/" leaves the list empty instead of opening the
                    // root.
                    ObjectInfo objectInfo = H5G.getObjectInfo(HR.FileId, "/", false);
                    if (objectInfo != null) //ist Grid-File
                    {
                        H5GroupId rootDS = H5G.open(HR.FileId, "/");
                        long num_obj = H5G.getNumObjects(rootDS);
                        // Links are read by index over the NAME index in increasing order, so the
                        // names come back sorted by name.
                        for (ulong i = 0; i < (ulong)num_obj; i++)
                        {
                            string grpName = H5L.getNameByIndex((H5FileOrGroupId)rootDS, "/", H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                            // Skips the structural groups, so a root holding Grid, Results and
                            // Time yields just ["Results"].
                            if ((grpName != "Time") && (grpName != "Grid") && (grpName != "Polygons")) retList.Add(grpName);
                        }
                        // Only the group handle is closed here; the using block disposes the
                        // reader itself.
                        H5G.close(rootDS);
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Gets all rootGroups of the file.
        /// </summary>
        /// <param name="hr">The reader of the HDF file.</param>
        /// <returns>A <see cref="IList{String}"/> with group names.</returns>
        public static IList<string> GetAllRootGroups(HDFReader hr)
        {
            // Same walk as GetRootGroups but with no filtering, and the reader belongs to the
            // caller, so it is not disposed here.
            IList<string> retList = new List<string>();

            lock (HDFReader.HdfLocker)
            {
                ObjectInfo objectInfo = H5G.getObjectInfo(hr.FileId, "/", false);
                if (objectInfo != null) //ist Grid-File
                {
                    H5GroupId rootDS = H5G.open(hr.FileId, "/");
                    long num_obj = H5G.getNumObjects(rootDS);
                    for (ulong i = 0; i < (ulong)num_obj; i++)
                    {
                        string grpName = H5L.getNameByIndex((H5FileOrGroupId)rootDS, "/", H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                        retList.Add(grpName);
                    }
                    H5G.close(rootDS);
                }
            }
            return retList;
        }

        /// <summary>
        /// Builds a GridBasedHDFFile from one root group by reading grid coordinates, datasets,
        /// instants, mapping elements and vector parameters in that order. Any failure is logged
        /// and the partly filled object is still returned.
        /// </summary>
        public static GridBasedHDFFile LoadGridBasedHDFFile(string fileName, string rootGroup, bool loadLatLon = true)
        {
            GridBasedHDFFile ret = new GridBasedHDFFile();

            ret.Path = fileName;
            
            ret.Grid = new Grid();
            ret.Grid.GridType = Grid.GridTypes.Regular;

            // The reader comes from the file object and is not disposed in this method, so later
            // reads through ret can reuse it.
            HDFReader HR = ret.GetReader(ret.Path);

            try
            {
                //Grid Laden
                if (loadLatLon)
                {
                    // With loadLatLon, geographic Longitude/Latitude arrays are used and Coord_tip
                    // is 4; otherwise the ConnectionX/ConnectionY arrays are used and Coord_tip is
                    // 5.
                    ret.Grid.ConnectionX = HR.ReadDataSet2D_D("Grid/Longitude");
                    ret.Grid.ConnectionY = HR.ReadDataSet2D_D("Grid/Latitude");
                    ret.Grid.Coord_tip = 4;
                }
                else
                {
                    ret.Grid.ConnectionX = HR.ReadDataSet2D_D("Grid/ConnectionX");
                    ret.Grid.ConnectionY = HR.ReadDataSet2D_D("Grid/ConnectionY");
                    ret.Grid.Coord_tip = 5;
                }
                // The grid origin is the [0, 0] corner of whichever connection arrays were loaded,
                // so these arrays must be non-empty.
                ret.Grid.OriginX = ret.Grid.ConnectionX[0, 0];
                ret.Grid.OriginY = ret.Grid.ConnectionY[0, 0];

                // Registers only rank-2 and rank-3 datasets; 1D series are excluded for grid
                // files.
                GetHDFDataSetsFromFile(ret, HR, rootGroup, false, true, true);

                IList<DateTime> instants = GetInstantsFromFile(HR);
                foreach (HDFDataSet dataset in ret.HDFDataSets)
                {
                    // DataSetIndex is the 1-based position given in IterateOverSubDataSets, so
                    // index 3 reads instants[2]; a dataset whose index exceeds the instant count
                    // keeps its default instant.
                    if (dataset.DataSetIndex <= instants.Count) //the file may hold fewer instants than datasets
                        dataset.DataSetInstant = instants[dataset.DataSetIndex - 1];

                }

                //Mapping-Elements
                bool is3D;
                int numLayers;
                // The same call returns the mapping elements and reports through out parameters
                // whether the file is 3D and how many layers it has.
                ret.MappingElements = HR.GetMappingElements(out is3D, out numLayers);
                ret.Is3D = is3D;
                ret.NumberOfLayers = numLayers;

                // Runs after the grid arrays are loaded, since it works on the same reader and
                // file object.
                ret.CheckLatLon(HR);

                // Adding vector parameters
                foreach (Parameter param in ret.ParameterInFile)
                {
                    // Upper-casing makes " u" and " x" match too. "Velocity U" adds the parameter
                    // named "Velocity" (the last two characters cut off), and any name ending in
                    // FLOWX adds "FlowAux". Names ending in " V" add nothing, so a vector is added
                    // once per matching U/X component.
                    if (param.Name.ToUpper().EndsWith(" U") || param.Name.ToUpper().EndsWith(" X"))
                        ret.VectorParameterInFile.Add(ParameterManager.Instance.GetByName(param.Name.Substring(0, param.Name.Length - 2)));
                    else if (param.Name.ToUpper().EndsWith("FLOWX"))
                        ret.VectorParameterInFile.Add(ParameterManager.Instance.GetByName("FlowAux"));
                }
            }
            catch (Exception ex)
            {
                // Errors from any step above, including an invalid Time group, end up here, so
                // callers get an object missing later parts instead of an exception.
                ILog theLogger = LogManager.GetLogger(typeof(HDFFileHandler));
                theLogger.Error("Error Parsing Grid HDF File " + fileName, ex);
            }
            return ret;
        }

        /// <summary>
        /// Decides whether the root holds the groups this application expects, by name only and
        /// without checking the contents of those groups.
        /// </summary>
        public static bool IsValidMohidHDFFile(string fileName)
        {
            try
            {
                using (HDFReader HR = new HDFReader(fileName))
                {
                    // Unlike the listing methods, this walk runs without taking HdfLocker.
                    H5GroupId rootDS = H5G.open(HR.FileId, "/");
                    bool time = false;
                    bool results = false;
                    bool grid = false;
                    bool nodes = false;
                    bool reaches = false;
                    bool polygons = false;
                    long num_obj = H5G.getNumObjects(rootDS);
                    for (ulong i = 0; i < (ulong)num_obj; i++)
                    {
                        string grpName = H5L.getNameByIndex((H5FileOrGroupId)rootDS, "/", H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                        if (grpName == "Time") time = true;
                        if (grpName == "Results") results = true;
                        if (grpName == "Grid") grid = true;
                        if (grpName == "Nodes") nodes = true;
                        if (grpName == "Reaches") reaches = true;
                        if (grpName == "Polygons") polygons = true;
                    }
                    H5G.close(rootDS);

                    // && binds tighter than ||, so this reads time && results && (grid || (nodes
                    // && reaches) || polygons). Time, Results and Nodes alone give false; adding
                    // Reaches gives true.
                    return (time) && (results) && ((grid) || (nodes) && (reaches) || (polygons));
                }
            }
            catch (Exception er)
            {
                // A file that cannot be opened or walked is reported as invalid after logging,
                // rather than throwing.
                ILog theLogger = LogManager.GetLogger(typeof(HDFFileHandler));
                theLogger.Error("Error validating HDF File", er);
                return false;
            }
        }

        /// <summary>
        /// Gets the HDF data sets from file.
        /// </summary>
        /// <param name="HR">The hr.</param>
        /// <param name="RootGroupName">Name of the root group.</param>
        /// <param name="include1D">if set to <c>true</c> [include1 D].</param>
        /// <param name="include2D">if set to <c>true</c> [include2 D].</param>
        /// <param name="include3D">if set to <c>true</c> [include3 D].</param>
        private static void GetHDFDataSetsFromFile(HDFFile hdfFile, HDFReader HR, string RootGroupName, bool include1D, bool include2D, bool include3D = false)
        {
            // Every direct child of the root group is opened as a group and searched in depth; a
            // null object info for the root group adds nothing.
            lock (HDFReader.HdfLocker)
            {
                //Abrir o Group
                ObjectInfo objectInfo = H5G.getObjectInfo(HR.FileId, RootGroupName, false);
                if (objectInfo != null) //ist Grid-File
                {
                    H5GroupId rootDS = H5G.open(HR.FileId, RootGroupName);
                    long num_obj = H5G.getNumObjects(rootDS);
                    for (ulong i = 0; i < (ulong)num_obj; i++)
                    {
                        string grpName = H5L.getNameByIndex((H5FileOrGroupId)rootDS, RootGroupName, H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                        //Ist es eine Datenreihe?
                        H5GroupId grp_id = H5G.open((H5LocId)rootDS, RootGroupName + "/" + grpName);
                        // The child path is the root name plus "/" plus the child name, for
                        // example "/Results/Temperature", and it becomes the GroupName that
                        // ParameterName later splits.
                        IterateOverSubDataSets(hdfFile, grp_id, RootGroupName + "/" + grpName, include1D, include2D, include3D);

                        H5G.close(grp_id);
                    }
                    H5G.close(rootDS);
                }
            }
        }

        /// <summary>
        /// Looks in depth on the HDF file
        /// </summary>
        /// <param name="grp_id"></param>
        /// <param name="GroupName"></param>
        private static void IterateOverSubDataSets(HDFFile hdfFile, H5GroupId grp_id, string GroupName, bool include1D, bool include2D, bool include3D)
        {
            // Recursive step. It walks the objects of one group in name order, registers matching
            // datasets on hdfFile and descends into subgroups. The caller closes grp_id.
            long num_obj = H5G.getNumObjects(grp_id);
            for (ulong j = 0; j < (ulong)num_obj; j++)
            {
                string objName = H5L.getNameByIndex((H5FileOrGroupId)grp_id, GroupName, H5IndexType.NAME, H5IterationOrder.INCREASING, j);
                // Returning here stops the whole level, so objects that sort after "Volume
                // Created" in this group are not visited.
                if (objName == "Volume Created") return;
                switch (H5G.getObjectInfo((H5LocId)grp_id, objName, false).objectType)
                {
                    case H5GType.DATASET:
                        H5DataSetId dataSet = H5D.open((H5FileOrGroupId)grp_id, objName);
                        H5DataSpaceId dSpace = H5D.getSpace(dataSet);
                        // Only the rank is needed, so the dataspace and dataset handles are closed
                        // as soon as it is read.
                        int rank = H5S.getSimpleExtentNDims(dSpace);
                        H5S.close(dSpace);
                        H5D.close(dataSet);

                        // The dataset name is turned into a parameter name; a dataset with no
                        // matching parameter in ParameterManager is skipped silently.
                        string parameterName = ParameterName(objName, GroupName, rank);
                        Parameter par = ParameterManager.Instance.GetByName(parameterName);
                        if (par != null)
                        {
                            // The include flags filter by rank; ranks other than 1, 2 or 3 are
                            // never registered.
                            if ((rank == 1 && include1D) ||
                                (rank == 2 && include2D) ||
                                (rank == 3 && include3D))
                            {
                                // j + 1 is the 1-based position of the object in name order within
                                // its group, counting subgroups too. LoadGridBasedHDFFile uses it
                                // as the index into the time instants.
                                hdfFile.AddHDFDataSet(new HDFDataSet(par, objName, GroupName, (int)j + 1, rank));
                            }
                        }
                        break;
                    case H5GType.GROUP:
                        // The nested path becomes the GroupName for the next level, so deeper
                        // datasets get group-prefixed parameter names.
                        string newGroup = "/" + GroupName + "/" + objName;
                        H5GroupId newgrp_id = H5G.open((H5LocId)grp_id, newGroup);
                        IterateOverSubDataSets(hdfFile, newgrp_id, newGroup, include1D, include2D, include3D);

                        H5G.close(newgrp_id);
                        break;
                }
            }
        }

        /// <summary>
        /// Each dataset in "/Time" is read in name order into a six-float buffer and converted by
        /// MohidToDotNetTime, so the list order matches the _00001, _00002 numbering.
        /// </summary>
        public static IList<DateTime> GetInstantsFromFile(HDFReader HR)
        {
            lock (HDFReader.HdfLocker)
            {
                IList<DateTime> instants = new List<DateTime>();
                try
                {
                    H5GroupId rootDS = H5G.open(HR.FileId, "/Time");
                    long num_obj = H5G.getNumObjects(rootDS);
                    for (ulong i = 0; i < (ulong)num_obj; i++)
                    {
                        string grpName = H5L.getNameByIndex((H5FileOrGroupId)rootDS, "/Time", H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                        H5DataSetId dataSet = H5D.open((H5FileOrGroupId)rootDS, grpName);
                        float[] floatArray = new float[6];
                        H5D.read(dataSet, new H5DataTypeId(H5T.H5Type.NATIVE_FLOAT), new H5Array<float>(floatArray));
                        H5D.close(dataSet);
                        instants.Add(TimeFunctions.MohidToDotNetTime(floatArray));
                    }
                    H5G.close(rootDS);
                }
                catch (Exception ex)
                {
                    ILog theLogger = LogManager.GetLogger(typeof(HDFFileHandler));
                    theLogger.Error("Time Group Invalid in file", ex);
                    // Any failure, such as a missing "/Time" group, is logged and rethrown as an
                    // ApplicationException naming the file. The caller must handle it, as
                    // LoadGridBasedHDFFile does through its outer catch.
                    throw new ApplicationException("Time Group Invalid in file " + HR.FileName + "'", ex);
                }
                return instants;
            }
        }

        /// <summary>
        /// Check if the current parameter are extended to upper groups and get name of parameter on file.
        /// </summary>
        /// <param name="DSetName">Name of the set.</param>
        /// <param name="GroupName">Name of the group.</param>
        /// <param name="rank">The rank.</param>
        /// <returns></returns>
        public static string ParameterName(string DSetName, string GroupName, int rank)
        {
            string parameterName;

            // Cuts at the last underscore, so "Temperature_00003" becomes "Temperature". A name
            // without an underscore, or with one only at position 0, is kept whole.
            if (DSetName.LastIndexOf("_") > 0) parameterName = DSetName.Substring(0, DSetName.LastIndexOf("_"));
            else parameterName = DSetName;

            // For rank 2 and above, group levels from the deepest down to level 1 are prefixed.
            // With "/Results/Statistics" and "Temperature_00001", "Statistics" is prefixed, giving
            // "Statistics/Temperature". With "/Results/Temperature" the level equals the name and
            // is skipped, leaving "Temperature". Each comparison is against the name built so far.
            if (rank > 1)
            {
                //we are testing groups to see if the parameter are extended from this group
                //"/Groups/SomeStation/Statistics" for example are 3
                try
                {
                    char[] separator = { '/' };
                    string[] grouplevels = GroupName.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = grouplevels.Count() - 1; i > 0; i--) // we are not going to test level zero that should be the same
                    {
                        if (grouplevels[i] != parameterName)
                            parameterName = grouplevels[i] + "/" + parameterName;
                    }
                }
                catch (Exception)
                {
                    ILog theLogger = LogManager.GetLogger(typeof(HDFFileHandler));
                    theLogger.Error("Problems with GroupName" + GroupName);
                }

            }
            return parameterName;
        }



        /// <summary>
        /// Loads the "/Results" group of the file, builds the series, and disposes the loaded file
        /// before returning.
        /// </summary>
        public static IList<TimeSeries> GetTimeSeriesFromHDFFile(string pathToFile, IPoint Point)
        {
            using (GridBasedHDFFile gridBasedHDF = HDFFileHandler.LoadGridBasedHDFFile(pathToFile, "/Results"))
            {
                return GetTimeSeriesFromHDFFile(gridBasedHDF, Point);
            }
        }

        /// <summary>
        /// Builds one series per parameter in the file, reading the single cell that GetGridPoint
        /// resolves for the point from every dataset of that parameter.
        /// </summary>
        public static IList<TimeSeries> GetTimeSeriesFromHDFFile(GridBasedHDFFile gridBasedHDF, IPoint Point)
        {
            IList<TimeSeries> timeSeriesList = new List<TimeSeries>();

            GridPoint gridPoint = gridBasedHDF.Grid.GetGridPoint(Point);

            foreach (Parameter par in gridBasedHDF.ParameterInFile)
            {
                TimeSeries timeSeries = new TimeSeries(par, Point);

                foreach (HDFDataSet dataSet in gridBasedHDF.GetDataSetByParameter(par))
                {
                    // Reads the first mapping element and slice 1 for every dataset, so for 3D
                    // data only that slice is sampled.
                    GridData gridData = gridBasedHDF.GetGridData(dataSet.FullDataSetPath, gridBasedHDF.MappingElements[0], 1);
                    timeSeries.AddSeriesValue(new TimeSeriesValue(dataSet.DataSetInstant, gridData.Values[gridPoint.I, gridPoint.J]));
                }
                timeSeriesList.Add(timeSeries);
            }
            return timeSeriesList;
        }

        public static TimeSeries GetSumTimeSeriesFromHDFFile(GridBasedHDFFile gridBasedHDF, Parameter parameter, int slice = 1, double multiplyFactor = 1.0, double sumFactor = 0.0, double? minValue = null, double? maxValue = null)
        {
            // The series is given point (0, 0) because each value aggregates the whole grid rather
            // than one location.
            TimeSeries timeSeries = new TimeSeries(parameter, new Point(0.0, 0.0));

            foreach (HDFDataSet dataSet in gridBasedHDF.GetDataSetByParameter(parameter))
            {
                GridData gridData = gridBasedHDF.GetGridData(dataSet.FullDataSetPath, gridBasedHDF.MappingElements[0], slice);
                double sum = 0;
                // Visits every cell up to IUB and JUB but adds only those whose mapping flag is
                // set.
                for (int i = 0; i < gridData.Grid.IUB; i++)
                {
                    for (int j = 0; j < gridData.Grid.JUB; j++)
                    {
                        if (gridData.Mapping[i, j])
                        {
                            bool add = true;
                            // Both bounds are inclusive: a cell equal to minValue or maxValue is
                            // still summed.
                            if (minValue.HasValue && gridData.Values[i, j] < minValue.Value) add = false;
                            if (maxValue.HasValue && gridData.Values[i, j] > maxValue.Value) add = false;
                            if (add)
                                sum = sum + gridData.Values[i, j] * multiplyFactor + sumFactor;
                        }
                    }
                }

                timeSeries.AddSeriesValue(new TimeSeriesValue(dataSet.DataSetInstant, sum));
            }

            return timeSeries;
        }

        /// <summary>
        /// Writes one parameter's time steps into a new file. The grid and mapping come from
        /// gridDatas[0], so the list must not be empty.
        /// </summary>
        public static void WriteGridBasedHDFFile(string fileName, Parameter parameter, IList<GridData> gridDatas, GridData bathymetry = null)
        {
            using (HDFWriter HW = new HDFWriter(fileName))
            {
                HW.CreateGroup("/", "Grid");
                HW.CreateGroup("/", "Results");
                HW.CreateGroup("/", "Time");

                HW.CreateGroup("/Results", parameter.Name);

                HW.WriteDataSet("Grid", "ConnectionX", gridDatas[0].Grid.ConnectionX);
                HW.WriteDataSet("Grid", "ConnectionY", gridDatas[0].Grid.ConnectionY);
                // The connection arrays are written a second time as Longitude and Latitude, so
                // LoadGridBasedHDFFile can read this file with either value of loadLatLon.
                HW.WriteDataSet("Grid", "Longitude", gridDatas[0].Grid.ConnectionX);
                HW.WriteDataSet("Grid", "Latitude", gridDatas[0].Grid.ConnectionY);
                HW.WriteDataSet("Grid", "WaterPoints2D", gridDatas[0].Mapping);

                if (bathymetry != null)
                    HW.WriteDataSet("Grid", "Bathymetry", bathymetry.Values);

                // Result and time datasets share a five-digit counter starting at 1, so Name_00002
                // pairs with Time_00002 and gets index 2 when read back.
                int i = 1;
                foreach (GridData gridData in gridDatas)
                {
                    HW.WriteDataSet("Results/" + parameter.Name, parameter.Name + "_" + i.ToString("00000"), gridData.Values);
                    HW.WriteDataSet("Time", "Time_" + i.ToString("00000"), TimeFunctions.FloatFromTime((DateTime)gridData.Instant));
                    i++;
                }

                // Closes the writer explicitly; the using block then disposes it.
                HW.Close();
            }
        }

        /// <summary>
        /// Writes several 2D and 3D parameters into one file that shares a single grid and time
        /// axis.
        /// </summary>
        public static void WriteGridBasedHDFFile(string fileName, IDictionary<Parameter, IList<GridData>> gridDataDic2D, IDictionary<Parameter, IList<GridData3D>> gridDataDic3D, GridData bathymetry = null, IList<GridData3D> verticalZGridDatas = null)
        {
            HDFWriter HW = new HDFWriter(fileName);

            HW.CreateGroup("/", "Grid");
            HW.CreateGroup("/", "Results");
            HW.CreateGroup("/", "Time");

            Grid grid = null;
            IList<DateTime> instants = null;

            // The grid and instants come from the first 2D entry, or from the first 3D entry when
            // there is no 2D data. With both dictionaries empty, the file keeps only the three
            // empty groups and is closed.
            if (gridDataDic2D.Count > 0)
            {
                grid = gridDataDic2D.First().Value[0].Grid;
                instants = gridDataDic2D.First().Value.Select(x => (DateTime)x.Instant).ToList();
            }
            else if (gridDataDic3D.Count > 0)
            {
                grid = gridDataDic3D.First().Value[0].Grid;
                instants = gridDataDic3D.First().Value.Select(x => (DateTime)x.Instant).ToList();
            }
            else
            {
                HW.Close();
                return;
            }

            HW.WriteDataSet("Grid", "ConnectionX", grid.ConnectionX);
            HW.WriteDataSet("Grid", "ConnectionY", grid.ConnectionY);
            HW.WriteDataSet("Grid", "Longitude", grid.ConnectionX);
            HW.WriteDataSet("Grid", "Latitude", grid.ConnectionY);
            // WaterPoints2D is written only when 2D data exists, and WaterPoints3D only when 3D
            // data exists, each from the first entry's mapping.
            if (gridDataDic2D.Count > 0) HW.WriteDataSet("Grid", "WaterPoints2D", gridDataDic2D.First().Value[0].Mapping);
            if (gridDataDic3D.Count > 0) HW.WriteDataSet("Grid", "WaterPoints3D", gridDataDic3D.First().Value[0].Mapping);


            if (bathymetry != null)
                HW.WriteDataSet("Grid", "Bathymetry", bathymetry.Values);

            int i;
            // Time datasets are written once for all parameters, numbered from 1 in the order of
            // the chosen list.
            for (i = 0; i < instants.Count; i++) HW.WriteDataSet("Time", "Time_" + (i + 1).ToString("00000"), TimeFunctions.FloatFromTime(instants[i]));

            foreach (Parameter par in gridDataDic2D.Keys) 
            {
                Parameter parameter = par;
                IList<GridData> gridDatas = gridDataDic2D[parameter];

                HW.CreateGroup("/Results", parameter.Name);

                // Each parameter's datasets restart at 1 in list order, so entry n is paired with
                // Time_n on load.
                i = 1;
                foreach (GridData gridData in gridDatas)
                {
                    HW.WriteDataSet("/Results/" + parameter.Name, parameter.Name + "_" + i.ToString("00000"), gridData.Values);
                    i++;
                }
            }

            foreach (Parameter par in gridDataDic3D.Keys)
            {
                Parameter parameter = par;
                IList<GridData3D> gridDatas = gridDataDic3D[parameter];

                HW.CreateGroup("/Results", parameter.Name);

                i = 1;
                foreach (GridData3D gridData in gridDatas)
                {
                    HW.WriteDataSet("/Results/" + parameter.Name, parameter.Name + "_" + i.ToString("00000"), gridData.Values);
                    i++;
                }
            }

            if (verticalZGridDatas != null)
            {
                // Vertical layer data goes to its own "/Grid/VerticalZ" group as Vertical_00001
                // onward.
                HW.CreateGroup("/Grid", "VerticalZ");
                i = 1;
                foreach (GridData3D gridData in verticalZGridDatas)
                {
                    HW.WriteDataSet("/Grid/VerticalZ", "Vertical_" + i.ToString("00000"), gridData.Values);
                    i++;
                }
            }

            // This writer is not wrapped in using, so it is closed and then disposed explicitly.
            HW.Close();
            HW.Dispose();
        }

        /// <summary>
        /// Writes only the grid part of a new file (groups, coordinates, mapping and optional
        /// bathymetry) and returns the open writer. Results and time datasets are left for the
        /// caller, who owns the writer and closes it.
        /// </summary>
        public static HDFWriter StartGridBasedHDFFile(string fileName, GridData mappingData, GridData bathymetryData = null)
        {
            HDFWriter HW = new HDFWriter(fileName);

            HW.CreateGroup("/", "Grid");
            HW.CreateGroup("/", "Results");
            HW.CreateGroup("/", "Time");

            HW.WriteDataSet("Grid", "ConnectionX", mappingData.Grid.ConnectionX);
            HW.WriteDataSet("Grid", "ConnectionY", mappingData.Grid.ConnectionY);
            HW.WriteDataSet("Grid", "Longitude", mappingData.Grid.ConnectionX);
            HW.WriteDataSet("Grid", "Latitude", mappingData.Grid.ConnectionY);
            HW.WriteDataSet("Grid", "WaterPoints2D", mappingData.Mapping);

            if (bathymetryData != null)
                HW.WriteDataSet("Grid", "Bathymetry", bathymetryData.Values);

            return HW;
        }
    }
}
