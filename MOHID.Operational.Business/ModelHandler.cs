/*
 * Prepares model input data and drives model runs. A boundary condition's providers are merged in
 * priority order until their data covers the run window, and the result is written to the
 * condition's target file as a time series or as a gridded HDF file. Probabilistic oil mapping
 * loops over wind periods: it extracts and regrids wind and ocean HDF data and rewrites the model
 * input's START and END, then either runs the engine in process and reduces the arrival and
 * beaching grids, or writes a batch file that replays each period. Boom simulations clone a
 * template simulation, edit its module files, extract forcing and run the engine, guarded by a
 * shared static running flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.Models.Base;
using CalviNor.Shared.Business;
using CalviNor.Shared.Business.WindFrequency;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using Common.Logging;
using GeoAPI.Geometries;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Operational.Business.Views;
using MOHID.Studio.Business.Views;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using CalviNor.Generic.UI.Controls;

namespace MOHID.Operational.Business
{
    /// <summary>
    /// All members are static, so every caller in the process shares the modelRunning flag.
    /// </summary>
    public static class ModelHandler
    {
        #region Fields
        /// <summary>
        /// Read and set by RunNewBoomSimulation to refuse a second boom run while one is active; it
        /// is cleared on the success path and in that method's catch block.
        /// </summary>
        static bool modelRunning = false;
        #endregion
        #region Methods

        /// <summary>
        /// Add a boundary condition provider and configure its priority
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="bc"></param>
        /// <param name="bcp"></param>
        public static void AddBoundaryConditionProvider(ISessionScope scope, BoundaryCondition bc,
            BoundaryConditionProvider bcp)
        {
            // After the provider is added, the loop renumbers every provider as 1, 2, 3... in the
            // order bc.Providers enumerates them, so priorities stay contiguous whatever values
            // they held before. Example: two providers numbered 1 and 5 plus the new one become 1,
            // 2 and 3 in enumeration order.
            bc.AddProvider(bcp);
            var i = 1;
            foreach (var provider in bc.Providers)
            {
                provider.PriorityNumber = i;
                i++;
            }

            // A null scope renumbers in memory only; otherwise the whole boundary condition is
            // saved or updated through the given session.
            if (scope != null)
                scope.SaveOrUpdate(bc);
        }

        /// <summary>
        /// Prepares a boundary condition file for the applicable model and parameter
        /// </summary>
        /// <param name="boundaryCondition"></param>
        /// <returns></returns>
        public static string WriteBoundaryConditionFile(BoundaryCondition boundaryCondition, ModelRun Run)
        {
            // Any exception from the preparers is turned into its text and returned. Callers must
            // therefore treat a non-empty string as an error message, and an empty string as a
            // written file or a case that writes nothing.
            try
            {
                // Only these three condition types produce a file. Each preparer returns an empty
                // string when it finishes and a message when the data is short.
                switch (boundaryCondition.BcType)
                {
                    case BoundaryCondition.BoundaryConditionTypes.TimeSeries:
                        return prepareTimeSeriesFile(boundaryCondition, Run);
                    case BoundaryCondition.BoundaryConditionTypes.SpatialTemporal:
                        return prepareHDFFile(boundaryCondition, Run);
                    case BoundaryCondition.BoundaryConditionTypes.SpatialHDFInterpolation:
                        return prepareSingleInterpolatedFile(boundaryCondition,Run);

                    // Other condition types return an empty string, the same value the preparers
                    // return on success.
                    default:
                        return "";
                }
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// Merges point providers in priority order into one series that must reach from
        /// Run.StartInstant to Run.EndInstant. The first provider fills the series. Each later
        /// provider only adds values earlier than the current first instant, which are prepended,
        /// or later than the current last instant, which are appended, so data already in the
        /// series is never replaced. The loop stops at the first provider after which the series
        /// spans the whole window.
        /// </summary>
        private static string prepareTimeSeriesFile(BoundaryCondition boundaryCondition, ModelRun Run)
        {
            // foundallValues ends the loop early once coverage is reached; valueIndex walks
            // OrderedProviders from the highest priority.
            var foundallValues = false;
            var valueIndex = 0;
            // The series is anchored at point (0, 0), and that location is what WriteTimeSeries
            // receives as ts.Location.
            var ts = new TimeSeries(
                    boundaryCondition.Parameter,
                    new Point(0, 0));


            while (!foundallValues && valueIndex < boundaryCondition.OrderedProviders.Count)
            {
                // Each provider is cast to PointProvider. Any other type gives null, so the
                // GetValues call throws, and WriteBoundaryConditionFile returns the exception
                // text. The current last value, or null while the series is empty, is passed along
                // with the run window.
                var point =
                    boundaryCondition.OrderedProviders[valueIndex] as PointProvider;
                //Add previous provider 
                var values = point.GetValues(Run.StartInstant, Run.EndInstant,
                    ts.Values.Count > 0 ? ts.Values[ts.Values.Count - 1] : null);
                // The first provider with data fills the series in the order GetValues returns its
                // values.
                if (ts.Values.Count == 0)
                {
                    foreach (var value in values)
                        ts.AddSeriesValue(new TimeSeriesValue(value.Instant, value.Value));
                }
                else
                {
                    // Only values strictly outside the current span are kept; values inside it or
                    // on its first or last instant are discarded. Example: the series spans 06:00
                    // to 18:00 and a provider returns 00:00, 03:00, 12:00 and 21:00. Then 00:00
                    // and 03:00 are inserted at indexes 0 and 1, 21:00 is appended and 12:00 is
                    // dropped.
                    var firstGaps = values.Where(obj=>obj.Instant < ts.Values[0].Instant).ToList();
                    var lastGaps = values.Where(obj=>obj.Instant > ts.Values[ts.Values.Count-1].Instant).ToList();
                    var index = 0;
                    foreach (var value in firstGaps)
                    {
                        ts.InsertSeriesValue(index, new TimeSeriesValue(value.Instant, value.Value));
                        index++;
                    }
                    foreach (var value in lastGaps)
                    {
                        ts.AddSeriesValue(new TimeSeriesValue(value.Instant, value.Value));
                    }
                }

                // Coverage checks only the two ends: the first instant at or before the start and
                // the last at or after the end. Gaps inside the series are not checked.
                if (ts.Values.Count > 0 && ts.Values[0].Instant <= Run.StartInstant && ts.Values[ts.Values.Count - 1].Instant >= Run.EndInstant)
                    foundallValues = true; ;
                valueIndex++;
            }

            // Only MOHID Water and MOHID Land domains get a written file. The other listed model
            // types, and any type not listed, write nothing but still return an empty string.
            if (foundallValues)
            {
                switch (boundaryCondition.Domain.ModelType)
                {
                    case ModelDomain.ModelTypes.MohidWater:
                    case ModelDomain.ModelTypes.MohidLand:
                        // The series text, location, parameter, domain name and values go to the
                        // target file configured on the boundary condition.
                        MOHIDTimeSeriesReader.WriteTimeSeries(ts.ToString(),
                            ts.Location as IPoint, ts.Parameter, boundaryCondition.Domain.Name, ts.Values,
                            boundaryCondition.TargetFile);
                        break;
                    case ModelDomain.ModelTypes.MOHIDEstuary:
                        break;
                    case ModelDomain.ModelTypes.MOHIDShellFish:
                        break;
                    case ModelDomain.ModelTypes.MOHIDDrifter:
                        break;
                    case ModelDomain.ModelTypes.MOHIDLagragean:
                        break;
                    case ModelDomain.ModelTypes.MOHIDSoilTransport:
                        break;
                }
                // The merged series is released before returning success.
                ts = null;
                return String.Empty;
            }

            // Reached when no provider, up to the last one, makes the series reach both ends of
            // the run window.
            return "Insuficient data for " + boundaryCondition.Domain.Name + "-" + boundaryCondition.ParameterName;
        }
        /// <summary>
        /// Builds a list of time-stamped grids on the domain's grid by walking the ordered
        /// providers until the list covers the run window, then writes the list as one gridded HDF
        /// file for Water and Land domains. Three provider kinds are handled: modelled fields read
        /// from stored HDF datasets, constant-value fields, and a provider that extends the latest
        /// grid. Any other provider kind adds nothing, but the loop still advances to the next one.
        /// </summary>
        private static string prepareHDFFile(BoundaryCondition boundaryCondition, ModelRun Run)
        {
            var foundallFiles = false;
            var fileIndex = 0;

            // The session backs the DAL queries and is disposed when the method returns, including
            // on exceptions and on the early message return.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL DAL = new OperationalDAL(scope);
                // Every grid added to allGridData is built on this domain grid, so the written
                // file has one geometry.
                var globalGrid = new GridData(boundaryCondition.Domain.GridFile);
                var allGridData = new List<GridData>();




                while (!foundallFiles && fileIndex < boundaryCondition.OrderedProviders.Count)
                {

                    // Datasets are queried with three hours of padding on each side of the run
                    // window. Example: a run from 00:00 to 24:00 asks for datasets from 21:00 the
                    // day before to 03:00 the day after.
                    if (boundaryCondition.OrderedProviders[fileIndex] is FieldBoundaryCondition)
                    {
                        var field =
                            boundaryCondition.OrderedProviders[fileIndex] as FieldBoundaryCondition;
                        // get all fields of this parameter for this simulation
                        var allHDFDataSetsForParameter = DAL.HDFDataset.GetByModelDomainParameterAndTime(field.ModelDomain,
                                field.BoundaryCondition.Parameter, Run.StartInstant.AddHours(-3),
                                Run.EndInstant.AddHours(3));

                        //Load all results  to a list
                        foreach (HDFDataSet set in allHDFDataSetsForParameter)
                        {
                            // Each dataset's file is opened on its "/Results" group and disposed
                            // in the finally block even if regridding throws.
                            var hdf =
                                HDFFileHandler.LoadGridBasedHDFFile(set.HDFFile.Path, "/Results");
                            try
                            {
                                // Only the file's first mapping element is read. Each cell centre
                                // becomes a coordinate with the cell value as Z, and these points
                                // are triangulated onto a new base matrix of the domain grid, with
                                // -55 passed as the fill argument.
                                var hdfGrid = hdf.GetGridData(set.FullDataSetPath, hdf.MappingElements[0]);
                                var baseGrid = GridDataFactory.CreateBaseMatrix(globalGrid, 0, 1);
                                var cords =
                                    hdfGrid.MappedGridDataPoints.Select(
                                        y =>
                                            new Coordinate(y.CenterPoint.X, y.CenterPoint.Y,
                                                y.Value)).ToList();
                                GridDataFactory.FillGridDataByTriangulation(baseGrid, cords, -55);
                                baseGrid.Instant = set.DataSetInstant;
                                // Grids are appended in the order the DAL returns the datasets.
                                // The coverage check below only looks at the first and last
                                // entries.
                                allGridData.Add(baseGrid);
                            }
                            finally
                            {
                                if (hdf != null)
                                    hdf.Dispose();
                            }
                        }
                    }


                    else if (boundaryCondition.OrderedProviders[fileIndex] is ConstantValueFieldProvider)
                    {
                        // Two constant grids are made, stamped at the run start and the run end.
                        // If nothing has been collected yet they become the whole list. Otherwise
                        // each one is added only at an edge the list does not reach. Example:
                        // grids from 06:00 to 18:00 for a 00:00 to 24:00 run get a constant 00:00
                        // grid prepended and a 24:00 grid appended.
                        var vField =
                            boundaryCondition.OrderedProviders[fileIndex] as ConstantValueFieldProvider;
                        var startGrid = GridDataFactory.CreateBaseMatrix(globalGrid, -99, vField.Value);
                        startGrid.Instant = Run.StartInstant;
                        var endGrid = GridDataFactory.CreateBaseMatrix(globalGrid, -99, vField.Value);
                        endGrid.Instant = Run.EndInstant;
                        if (allGridData.Count == 0)
                        {
                            allGridData.Add(startGrid);
                            allGridData.Add(endGrid);
                        }
                        else
                        {
                            if (allGridData[0].Instant > Run.StartInstant)
                                allGridData.Insert(0, startGrid);

                            if (allGridData[allGridData.Count-1].Instant < Run.EndInstant)
                                allGridData.Add(endGrid);
                        }

                    }

                    else if (boundaryCondition.OrderedProviders[fileIndex] is RemainLastValueFieldProvider)
                    {
                        // Copies the latest grid and moves its instant forward by HoursToRemain,
                        // capped at Run.EndInstant. Example: last grid at 18:00 and a run ending
                        // at 24:00; with 12 hours the copy is stamped 24:00, while with 3 hours it
                        // is stamped 21:00 and coverage still falls short. With an empty list this
                        // provider adds nothing.
                        var rField =
                            boundaryCondition.OrderedProviders[fileIndex] as RemainLastValueFieldProvider;

                        if (allGridData.Count > 0)
                        {
                            var lastValue = GridDataFactory.CopyGridData(allGridData[allGridData.Count-1]);
                            // Instant.Value throws if the latest grid has no instant, and
                            // WriteBoundaryConditionFile returns that exception's text.
                            if (Run.EndInstant < lastValue.Instant.Value.AddHours(rField.HoursToRemain))
                                lastValue.Instant = Run.EndInstant;
                            else
                                lastValue.Instant = lastValue.Instant.Value.AddHours(rField.HoursToRemain);
                            allGridData.Add(lastValue);
                        }
                    }

                    // The same two-ended coverage rule as the time series: the first grid at or
                    // before the start and the last at or after the end.
                    if (allGridData.Count > 0 && allGridData[0].Instant <= Run.StartInstant && allGridData[allGridData.Count - 1].Instant >= Run.EndInstant)
                        foundallFiles = true; ;
                    fileIndex++;
                }

                // Water and Land domains get the collected grids written under the boundary
                // condition's parameter. The other listed types fall through without a file and
                // still return an empty string.
                if (foundallFiles)
                {
                    switch (boundaryCondition.Domain.ModelType)
                    {
                        case ModelDomain.ModelTypes.MohidWater:
                        case ModelDomain.ModelTypes.MohidLand:
                            HDFFileHandler.WriteGridBasedHDFFile(boundaryCondition.TargetFile, boundaryCondition.Parameter,
                                allGridData, null);
                            break;
                        case ModelDomain.ModelTypes.MOHIDEstuary:
                            break;
                        case ModelDomain.ModelTypes.MOHIDShellFish:
                            break;
                        case ModelDomain.ModelTypes.MOHIDDrifter:
                            break;
                        case ModelDomain.ModelTypes.MOHIDLagragean:
                            break;
                        case ModelDomain.ModelTypes.MOHIDSoilTransport:
                            break;
                        case ModelDomain.ModelTypes.Aquavision:
                            break;
                    }
               
                    return "";
                }

                // Reached when the providers, up to the last one, never bring the grid list to
                // both ends of the run window.
                return "Insuficient data for " + boundaryCondition.Domain.Name + "-" + boundaryCondition.ParameterName;
            }

        }
        /// <summary>
        /// Copies a stored HDF output of another run to the target file instead of building grids.
        /// The source run is the last one the DAL returns for the first provider's domain in the
        /// padded window, and the output file is chosen by whether the target name contains
        /// WATERPROPERTIES or HYDRODYNAMIC.
        /// </summary>
        private static string prepareImposedFile(BoundaryCondition boundaryCondition, ModelRun Run)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL DAL = new OperationalDAL(scope);
                // Only the first provider is used, and it is cast to FieldBoundaryCondition; any
                // other type makes the following log line throw.
                var field =
                    boundaryCondition.Providers[0] as FieldBoundaryCondition;
                var log = LogManager.GetLogger(typeof(ModelHandler));
                log.Info("Start preparing Field Boundary Condition File: " + field.BoundaryCondition.TargetFile);
                // The query window is padded by three hours on each side of the run, as in
                // prepareHDFFile.
                var runs =  DAL.ModelRun.GetByModelDomainAndInTimeWindow(field.ModelDomain, Run.StartInstant.AddHours(-3),
                                Run.EndInstant.AddHours(3));
                // With no run in the window, a warning is logged and the insufficient-data message
                // is returned.
                if (runs.Count == 0)
                {
                    var error = "Insuficient data for " + boundaryCondition.Domain.Name + "-" +
                                      boundaryCondition.ParameterName; ;
                    log.Warn(error);
                    return error;
                }

                // The last element of the returned list is taken as the run to copy from.
                var modelRun = runs[runs.Count - 1];

                log.Info("Last Run ID: " + modelRun.ID.ToString());


                string HDFFile = "";

                // The target name decides which output is copied, compared case-insensitively
                // through ToUpper. SingleOrDefault throws if the run has more than one matching
                // file; that call sits outside the try block, so the exception leaves this method.
                if (boundaryCondition.TargetFile.ToUpper().Contains("WATERPROPERTIES"))
                {
                    var file =
                        modelRun.HDFFiles
                            .Where(h => h.HDFFile.Path.ToUpper().Contains("WATERPROPERTIES"))
                            .SingleOrDefault();
                    if (file != null)
                        HDFFile = file.HDFFile.Path;
                }
                else if (boundaryCondition.TargetFile.ToUpper().Contains("HYDRODYNAMIC"))
                {
                    var file =
                        modelRun.HDFFiles
                            .Where(h => h.HDFFile.Path.ToUpper().Contains("HYDRODYNAMIC"))
                            .SingleOrDefault();
                    if (file != null)
                        HDFFile = file.HDFFile.Path;
                }
                else
                {
                    // A target name with neither keyword is logged and returned as a configuration
                    // error without touching any file.
                    var error = "Invalid configuration. HDF File name must contain WATERPROPERTIES or HYDRODYNAMIC";
                    log.Error(error);
                    return error;
                }

                try
                {
                    log.Info("Starting copying file " + HDFFile + " to " + boundaryCondition.TargetFile);
                    // An existing target is overwritten. When no matching file was found HDFFile
                    // is still empty, File.Copy throws, and the catch returns the exception text.
                    File.Copy(HDFFile, boundaryCondition.TargetFile, true);
                    log.Info("Finished copying file " + HDFFile + " to " + boundaryCondition.TargetFile);
                }
                catch (Exception ex)
                {
                    log.Error("Preparing Single HDF File", ex);
                    return ex.ToString();
                }

            }
            return string.Empty;

        }

        /// <summary>
        /// Reloads the boundary condition in a new session. It extracts every stored HDF result of
        /// the first provider's domain for the padded run window into a temporary file,
        /// interpolates that file by triangulation onto the run domain's grid, and writes the
        /// result to the target file.
        /// </summary>
        private static string prepareSingleInterpolatedFile(BoundaryCondition boundaryCondition, ModelRun Run)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL DAL = new OperationalDAL(scope);
                // The object passed in is replaced by a copy loaded in this session, and Providers
                // is read from that copy.
                boundaryCondition = DAL.BoundaryCondition.GetByID(boundaryCondition.ID);
                var field =
                    boundaryCondition.Providers[0] as FieldBoundaryCondition;
                try
                {
                    // The token source is never cancelled here, and the Progress instance has no
                    // handler attached, so its reports go nowhere.
                    var cancellationTokenSource = new CancellationTokenSource();
                    var progress = new Progress<Tuple<int, string>>();

                    
                    // create file on temporary folder
                    var hdfFile = Path.GetTempFileName();

                    // The extraction writes into the temporary path created just above, using the
                    // same three-hour padding on each side of the run.
                    ModelledHDFFileHandler.ExtractHdfFileFromDataBase(
                                                field.ModelDomain,
                                                Run.StartInstant.AddHours(-3), 
                                                Run.EndInstant.AddHours(3), 
                                                hdfFile, 
                                                progress, 
                                                cancellationTokenSource.Token,
                                                (IList<String>)null);


                    // The target grid comes from the run's own domain, not from the boundary
                    // condition's domain.
                    var globalGrid = new GridData(Run.ModelDomain.GridFile);

                    HDFFileHandler.InterpolateHDFFileToNewGrid(hdfFile,
                        globalGrid, boundaryCondition.TargetFile, GridDataFactory.GridInterpolationMethods.Triangulation, progress,
                        cancellationTokenSource.Token, null);

                    // The temporary file is removed once the interpolated target exists.
                    File.Delete(hdfFile);
                    
                }
                catch (Exception exp)
                {
                    // Any failure in extraction or interpolation is logged and its text returned,
                    // matching the string contract of WriteBoundaryConditionFile.
                    var log = LogManager.GetLogger(typeof(ModelHandler));
                    log.Error("Preparing HDF File with more then 1 file", exp);
                    return exp.ToString();
                }
            }
            return string.Empty;
        }


	    /// <summary>
	    /// Runs the model for each wind characteristic period, either directly or through a generated batch file
	    /// </summary>
	    public static void RunProbablisticOilMapping(
            IDictionary<string,string> modelFileDictionary,
            string modelInputFileName,
			string workingDirectory,
			string pathToLagrangianResults, 
			string minArrivialTimeFile,
			string minBeachingTimeFile, 
			string flagFile, 
			string probabilityFile,
            IList<WindCaracteristicPeriod> windCaracteristicPeriods,
            Simulation simulation, 
            Project project,
			IProgress<Tuple<int, string>> progress,
			bool IsProbabilistic, bool RunExternally, bool ExecuteBatchFile, bool CyclicOceanData, int hydrostarttimeyear, bool InterpolateOceanData, CancellationToken cts)
        {


			// In process, each wind period gets its forcing prepared, START and END set in the
			// model input, and the engine run in workingDirectory. In probabilistic mode the
			// latest arrival and beaching grids are kept, and after the loop they are reduced to
			// minimum, flag and probability files. Otherwise a batch file is written that replays,
			// period by period, the forcing and input snapshots prepared here.
			if (!RunExternally)
			{
                
                // A successful probabilistic period adds one grid to each list, so the two lists
                // stay the same length and index i in both refers to the same period.
                List<GridData> oilArrivalGridFiles = new List<GridData>();
                List<GridData> oilBeachingGridFiles = new List<GridData>();
                foreach (WindCaracteristicPeriod carPeriod in windCaracteristicPeriods)
                {
                    // Each period reports 10, 50 and 90 percent, so the percentage restarts for
                    // every period.
                    progress.Report(new Tuple<int, string>(10, carPeriod.ToString()+": HDFFiles"));

                    // In cyclic mode, wind comes from the real period while ocean data is taken
                    // from the same calendar days in hydrostarttimeyear.
                    if (CyclicOceanData)
                    {
                        foreach (var fileDictionary in modelFileDictionary)
                        {
                            // The wind window is padded by one day on each side of the period.
                            DateTime wind_start = carPeriod.StartInstant.AddDays(-1);
                            DateTime wind_end = carPeriod.EndInstant.AddDays(1);

                            int ocean_year_end;
                            // A padded window that crosses a new year keeps the crossing in the
                            // ocean data. Example: a window from late December into January maps
                            // to December of hydrostarttimeyear through January of
                            // hydrostarttimeyear + 1, while a window inside one year keeps both
                            // ends in hydrostarttimeyear.
                            if (wind_start.Year == wind_end.Year)
                            {
                                ocean_year_end = hydrostarttimeyear;
                            }
                            else
                            {
                                ocean_year_end = hydrostarttimeyear + 1;
                            }

                            // Month, day and time are copied from the wind window. Day 29 of
                            // February with a non-leap hydrostarttimeyear makes this constructor
                            // throw ArgumentOutOfRangeException.
                            DateTime ocean_start = new DateTime(
                                            hydrostarttimeyear, 
                                            wind_start.Month, 
                                            wind_start.Day, 
                                            wind_start.Hour, 
                                            wind_start.Minute, 
                                            wind_start.Second);

                            DateTime ocean_end = new DateTime(ocean_year_end, 
                                            wind_end.Month, 
                                            wind_end.Day,
                                            wind_end.Hour,
                                            wind_end.Minute,
                                            wind_end.Second);

                            //Extracting HDF files
                            if (fileDictionary.Value.EndsWith("wind.hdf5"))
                                ModelledHDFFileHandler.ExtractHdfFileFromDataBase(fileDictionary.Key, wind_start, wind_end,
                                    fileDictionary.Value, progress, cts);
                            //Extracting HDF files
                            if (fileDictionary.Value.EndsWith("hydro.hdf5"))
                                ModelledHDFFileHandler.ExtractHdfFileFromDataBase(fileDictionary.Key, ocean_start, ocean_end,
                                    fileDictionary.Value, progress, cts);

                            //interpolate
                            //it should create the file in ../Simulation1/hydro.hdf5, it overwrites the last one and changes the grid
                            //to simulation domain grid

                            //copies the hdf into a temp file
                            var path = Path.Combine(Path.GetDirectoryName(fileDictionary.Value),
                                String.Concat(Path.GetFileNameWithoutExtension(fileDictionary.Value), "_original.hdf5"));
                            // Each extracted file is first copied to a sibling named
                            // <name>_original.hdf5, replacing any older copy. Interpolation then
                            // reads that copy and writes back over the extracted file. Example:
                            // hydro.hdf5 is regridded from hydro_original.hdf5.
                            if (File.Exists(path)) File.Delete(path);
                            File.Copy(fileDictionary.Value, path);
                            IList<string> options = null;

                            //If it is ocean?
                            if (fileDictionary.Value.EndsWith("hydro.hdf5")
                                   && InterpolateOceanData
                                ) {
                                // Ocean files are regridded onto the project DTM grid only when
                                // InterpolateOceanData is set. Wind files are always regridded,
                                // and any other file is copied but left as extracted.
                                HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                       new GridData(project.DTMFile),
                                       fileDictionary.Value,
                                       GridDataFactory.GridInterpolationMethods.Triangulation,
                                       progress, cts, options);
                            }
                            //If it is wind?
                            else if (fileDictionary.Value.EndsWith("wind.hdf5")) {

                                HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                         new GridData(project.DTMFile),
                                         fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                            }

                        }

                    }
                    else
                    {
                        // Without cyclic data, one call extracts every dictionary entry for the
                        // same period padded by one day on each side.
                        ModelledHDFFileHandler.ExtractHdfFilesFromDataBase(modelFileDictionary,
                            carPeriod.StartInstant.AddDays(-1), carPeriod.EndInstant.AddDays(1), progress, cts);
                        foreach (var fileDictionary in modelFileDictionary)
                        {
                            var path = Path.Combine(Path.GetDirectoryName(fileDictionary.Value),
                                String.Concat(Path.GetFileNameWithoutExtension(fileDictionary.Value), "_original.hdf5"));
                            if (File.Exists(path)) File.Delete(path);
                            File.Copy(fileDictionary.Value, path);
                            IList<string> options = null;
                            if (fileDictionary.Value.EndsWith("hydro.hdf5")
                                && InterpolateOceanData)
                            {
                                HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                    new GridData(project.DTMFile),
                                    fileDictionary.Value,
                                    GridDataFactory.GridInterpolationMethods.Triangulation,
                                    progress, cts, options);
                            }
                            //If it is wind?
                            else if (fileDictionary.Value.EndsWith("wind.hdf5"))
                            {
                                HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                         new GridData(project.DTMFile),
                                         fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                            }
                        }
                    }


                    //LOAD CURRENT MODEL TO HDF MODEL INPUT FILE 
                    var logBuilder = new EnterData(modelInputFileName, FileAccess.ReadWrite);
                    // Only START and END are changed in the model input, set to the unpadded
                    // period instants, and the editor is disposed even if saving throws.
                    try{
                        logBuilder.SetData("START", carPeriod.StartInstant);
                        logBuilder.SetData("END", carPeriod.EndInstant);
                        
                        logBuilder.Save();
                    }
                    finally
                    {
                    //dispose resources if needed
                        if (logBuilder != null) logBuilder.Dispose();
                    }
                    //RUN THE PROGRAM CORRESPONDING TO THE CURRENT MODEL
                    progress.Report(new Tuple<int, string>(50, carPeriod.ToString()+": Running"));

                    INumericalModel Model;
                    // Each period reloads the simulation and project in a new session, prepares
                    // the project execution and picks the executable from the project or the model
                    // default. The reloaded objects are assigned to the method's parameters, so
                    // later periods and the DTM grid lookups use them.
                    using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                    {
                        IStudioDAL DAL = new StudioDAL(scope);
                        simulation = DAL.Simulation.GetByID(simulation.ID);
						project = DAL.Project.GetByID(project.ID);
                        SolutionHandler.PrepareProjectExecution(scope, simulation, false, false);
						Model = SolutionHandler.GetModelByName(project.NumericalModelName);
						if (project.UseSpecificExecutable)
							Model.ModelEngine.Executable = project.Executable;
						else
							Model.ModelEngine.Executable = Model.DefaultExecutable;
                    }
					// The engine runs in workingDirectory with 0 as its second argument, against
					// the input and forcing files just written.
					Model.ModelEngine.ExecuteEngine(workingDirectory,0);
                    // A failed run adds no grids, and the loop moves on to the next period.
                    if (Model.ModelEngine.ExitStatus == ModelEngineExitStatus.Success)
                    {
                        if (IsProbabilistic)
                        {
                            progress.Report(new Tuple<int, string>(90, carPeriod.ToString()+": Integrating"));

                            // From the Lagrangian results, the dataset with the latest instant
                            // whose parameter name contains "Arrival Time" is taken, and likewise
                            // for "Beaching Time". Last throws if either is missing.
                            using (var hdf =
                                HDFFileHandler.LoadGridBasedHDFFile(pathToLagrangianResults, "/Results"))
                            {
                                //SELECT THE LAST INSTANT RESULT FOR THIS WINDOW
                                var arrivalAux = hdf.HDFDataSets.Where
                                (x => x.Parameter.Name.Contains("Arrival Time"))
                                .OrderBy(x => x.DataSetInstant).Last();

                                var beachingAux = hdf.HDFDataSets.Where
                                (x => x.Parameter.Name.Contains("Beaching Time"))
                                .OrderBy(x => x.DataSetInstant).Last();

                                //ADD THE GRID DATA TO LIST
                                //The first mapping element isn't always the results grid (it may be the open boundary)
                                oilArrivalGridFiles.Add(hdf.GetGridData(
                                    arrivalAux.FullDataSetPath,
                                    hdf.MappingElements.First(x => !x.ToLower().Contains("open"))
                                    ));

                                oilBeachingGridFiles.Add(hdf.GetGridData(
                                    beachingAux.FullDataSetPath,
                                    hdf.MappingElements.First(x => !x.ToLower().Contains("open"))
                                    ));

                            }

                        }

                    }
                    
                }

				// The reduction runs only when at least one period produced grids. The minimum
				// arrival grid is saved and also feeds the flag file, the probability file is
				// computed from all arrival grids, and the minimum beaching grid is saved
				// separately.
				if(IsProbabilistic && oilArrivalGridFiles.Count>0)
				{
					var minArrivialTime = GridDataHandler.MinimumValuesFromList(oilArrivalGridFiles);
					minArrivialTime.SaveAs(minArrivialTimeFile);
					GridDataHandler.FlagForValuesDifferentZero(minArrivialTime).SaveAs(flagFile);
					GridDataHandler.ProbabilityFromList(oilArrivalGridFiles).SaveAs(probabilityFile);
					var minBeachingTime = GridDataHandler.MinimumValuesFromList(oilBeachingGridFiles);
					minBeachingTime.SaveAs(minBeachingTimeFile);
				}
                // "Done!" is reported even when no period produced grids.
                progress.Report(new Tuple<int, string>(100, "Done!"));

            }else{
                /*1. In this case, its main purpose is to set the environment and launch the batch window.

                 */
                INumericalModel Model;
                // In batch mode the simulation, project and executable are prepared once, before
                // any period is handled.
                using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                {
                    IStudioDAL DAL = new StudioDAL(scope);
                    simulation = DAL.Simulation.GetByID(simulation.ID);
                    project = DAL.Project.GetByID(project.ID);
                    SolutionHandler.PrepareProjectExecution(scope, simulation, false, false);
                    Model = SolutionHandler.GetModelByName(project.NumericalModelName);
                    if (project.UseSpecificExecutable)
                        Model.ModelEngine.Executable = project.Executable;
                    else
                        Model.ModelEngine.Executable = Model.DefaultExecutable;
                }

                    /* Creates a batch file and runs it  
                    */
                    var logBuilder = new EnterData(workingDirectory + "\\Probabilistic.bat", FileAccess.Write);
                    // cs holds a double quote, used to wrap every path written into the batch
                    // file.
                    string cs = "\"";
                    // lr is the simulation's results folder. Example: ResDirectory\Run7 for
                    // SimulationID 7.
                    string lr = project.ResDirectory + @"\Run"+simulation.SimulationID;

                    // i numbers the periods from 1 and is the suffix of every per-period snapshot
                    // and result copy.
                    int i = 1;
                     foreach (WindCaracteristicPeriod carPeriod in windCaracteristicPeriods)
                     {
                         // Forcing is prepared here exactly as in the in-process branch, but the
                         // engine is not run until the batch file executes.
                         progress.Report(new Tuple<int, string>(10, carPeriod.ToString()+": HDFFiles"));
                         if (CyclicOceanData)
                         {
                             foreach (var fileDictionary in modelFileDictionary)
                             {
                                 DateTime wind_start = carPeriod.StartInstant.AddDays(-1);
                                 DateTime wind_end = carPeriod.EndInstant.AddDays(1);

                                 int ocean_year_end;
                                 if (wind_start.Year == wind_end.Year)
                                 {
                                     ocean_year_end = hydrostarttimeyear;
                                 }
                                 else
                                 {
                                     ocean_year_end = hydrostarttimeyear + 1;
                                 }

                                 DateTime ocean_start = new DateTime(
                                                 hydrostarttimeyear, 
                                                 wind_start.Month, 
                                                 wind_start.Day, 
                                                 wind_start.Hour, 
                                                 wind_start.Minute, 
                                                 wind_start.Second);

                                 DateTime ocean_end = new DateTime(ocean_year_end, 
                                                 wind_end.Month, 
                                                 wind_end.Day,
                                                 wind_end.Hour,
                                                 wind_end.Minute,
                                                 wind_end.Second);

                                 //Extracting HDF files
                                if (fileDictionary.Value.EndsWith("wind.hdf5"))
                                    ModelledHDFFileHandler.ExtractHdfFileFromDataBase(fileDictionary.Key, wind_start, wind_end,
                                        fileDictionary.Value, progress, cts);
                                //Extracting HDF files
                                if (fileDictionary.Value.EndsWith("hydro.hdf5"))
                                    ModelledHDFFileHandler.ExtractHdfFileFromDataBase(fileDictionary.Key, ocean_start, ocean_end,
                                         fileDictionary.Value, progress, cts);

                                //interpolate
                                //it should create the file in ../Simulation1/hydro.hdf5, it overwrites the last one and changes the grid
                                //to simulation domain grid

                                //copies the hdf into a temp file
                                var path = Path.Combine(Path.GetDirectoryName(fileDictionary.Value), String.Concat(Path.GetFileNameWithoutExtension(fileDictionary.Value), "_original.hdf5"));
                                if (File.Exists(path)) File.Delete(path);
                                File.Copy(fileDictionary.Value, path);
                                IList<string> options = null;

                                //If it is ocean?
                                if (fileDictionary.Value.EndsWith("hydro.hdf5")
                                    && InterpolateOceanData
                                  ) {
                                    HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                        new GridData(project.DTMFile),
                                        fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                                }
                                //If it is wind?
                                else if (fileDictionary.Value.EndsWith("wind.hdf5")) {

                                    HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                        new GridData(project.DTMFile),
                                        fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                                }

                                if (File.Exists(fileDictionary.Value + "_" + i)) File.Delete(fileDictionary.Value + "_" + i);
                                File.Move(fileDictionary.Value, fileDictionary.Value + "_" + i);
                                logBuilder.WriteLine("COPY " + cs + fileDictionary.Value + "_" + i + cs + " " + cs + fileDictionary.Value + cs);
                            }

                         }
                         else
                         {
                             // Non-cyclic extraction for the period padded by one day on each
                             // side, followed by the same regridding and renaming per file.
                             ModelledHDFFileHandler.ExtractHdfFilesFromDataBase(modelFileDictionary,
                                 carPeriod.StartInstant.AddDays(-1), carPeriod.EndInstant.AddDays(1), progress, cts);
                             foreach (var fileDictionary in modelFileDictionary)
                             {
                                 var path = Path.Combine(Path.GetDirectoryName(fileDictionary.Value),
                                     String.Concat(Path.GetFileNameWithoutExtension(fileDictionary.Value), "_original.hdf5"));
                                 if (File.Exists(path)) File.Delete(path);
                                 File.Copy(fileDictionary.Value, path);
                                 IList<string> options = null;
                                 if (fileDictionary.Value.EndsWith("hydro.hdf5")
                                     && InterpolateOceanData)
                                {
                                    HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                        new GridData(project.DTMFile),
                                        fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                                }
                                //If it is wind?
                                else if (fileDictionary.Value.EndsWith("wind.hdf5"))
                                {
                                    HDFFileHandler.InterpolateHDFFileToNewGrid(path,
                                        new GridData(project.DTMFile),
                                        fileDictionary.Value,
                                        GridDataFactory.GridInterpolationMethods.Triangulation,
                                        progress, cts, options);
                                }
                                // Same renaming and restoring COPY line as the cyclic path, so
                                // both paths leave the batch one COPY per dictionary entry.
                                if (File.Exists(fileDictionary.Value + "_" + i)) File.Delete(fileDictionary.Value + "_" + i);
                                File.Move(fileDictionary.Value, fileDictionary.Value + "_" + i);
                                logBuilder.WriteLine("COPY " + cs + fileDictionary.Value + "_" + i + cs + " " + cs + fileDictionary.Value + cs);
                             }
                         }


                         //LOAD CURRENT MODEL TO HDF MODEL INPUT FILE 
                         var modelBuilder = new EnterData(modelInputFileName, FileAccess.ReadWrite);
                         // START and END are set to the unpadded period before the input is copied
                         // for this period.
                         try{
                             modelBuilder.SetData("START", carPeriod.StartInstant);
                             modelBuilder.SetData("END", carPeriod.EndInstant);
                             
                             modelBuilder.Save();
                         }
                         finally
                         {
                         //dispose resources if needed
                             if (modelBuilder != null) modelBuilder.Dispose();
                         }

                        // The edited input is copied to <input>_i. Example for period 3: the batch
                        // copies input_3 over the input, deletes input_3, echoes the period, runs
                        // the quoted executable, copies OilArrivalTimes_1.dat and
                        // OilBeachingTimes_1.dat to names ending in _3, and deletes the originals.
                        if (File.Exists(modelInputFileName +"_"+ i )) File.Delete(modelInputFileName+"_"+ i);
                        File.Copy(modelInputFileName,modelInputFileName+"_"+ i);
                        logBuilder.WriteLine("COPY " + cs  + modelInputFileName +"_"+ i + cs + " " + cs + modelInputFileName+cs);
                        logBuilder.WriteLine("DEL " + cs  +  modelInputFileName +"_"+ i +cs);
                        logBuilder.WriteLine("ECHO " + carPeriod.ToString() );
                        logBuilder.WriteLine(cs + Model.ModelEngine.Executable + cs);
                        logBuilder.WriteLine("COPY " + cs  + lr + "\\OilArrivalTimes_1.dat" + cs + " " + cs + lr + "\\OilArrivalTimes_1.dat_"+i + cs);
                        logBuilder.WriteLine("COPY " + cs  + lr + "\\OilBeachingTimes_1.dat" + cs + " " + cs + lr + "\\OilBeachingTimes_1.dat_"+i + cs);
                        logBuilder.WriteLine("DEL " + cs    + lr + "\\OilArrivalTimes_1.dat" + cs);
                        logBuilder.WriteLine("DEL " + cs    + lr + "\\OilBeachingTimes_1.dat" + cs);
                        // A blank line separates the command groups of successive periods in the
                        // batch file.
                        logBuilder.WriteLine(" ");
                        i++;
                     }
                     // PAUSE keeps the console window open after the last period, and the batch is
                     // written out by Save.
                     logBuilder.WriteLine("PAUSE");
                     logBuilder.Save();

                     // The batch is started through the shell in workingDirectory and not waited
                     // for, so the method returns while the runs may still be going.
                     if (ExecuteBatchFile) {
                        new Process()
                        {
                            StartInfo =
                                        {
                                            FileName = workingDirectory+"/Probabilistic.bat",
                                            WorkingDirectory = workingDirectory,
                                            UseShellExecute = true
                                        }
                        }.Start();
                        
                     }
              }//End of else
			
        }
		
		/// <summary>
		/// Loads the per-period arrival and beaching files left by the batch runs and reduces them
		/// the same way as the in-process probabilistic branch, writing the minimum arrival, flag,
		/// probability and minimum beaching files. Unlike that branch, it runs whatever the list
		/// counts are.
		/// </summary>
		public static void PostProcessProbOilMapping(IList<string> OilArrivalFiles, IList<string> OilBeachingFiles,
			string minArrivalTimeFile, string minBeachingTimeFile, string flagFile, string probabilityFile,
			IProgress<Tuple<int, string>> progress,CancellationToken cts)
        {

			//PostProcessing
			List<GridData> oilArrivalGridFiles = new List<GridData>();
			List<GridData> oilBeachingGridFiles = new List<GridData>();
			// Each path becomes a GridData in list order; arrival and beaching lists are handled
			// independently.
			foreach (string arrivalFile in OilArrivalFiles) oilArrivalGridFiles.Add(new GridData(arrivalFile));
			foreach (string beachingFiles in OilBeachingFiles) oilBeachingGridFiles.Add(new GridData(beachingFiles));
			var minArrivialTime = GridDataHandler.MinimumValuesFromList(oilArrivalGridFiles);
			minArrivialTime.SaveAs(minArrivalTimeFile);
			GridDataHandler.FlagForValuesDifferentZero(minArrivialTime).SaveAs(flagFile);
			GridDataHandler.ProbabilityFromList(oilArrivalGridFiles).SaveAs(probabilityFile);
			var minBeachingTime = GridDataHandler.MinimumValuesFromList(oilBeachingGridFiles);
			minBeachingTime.SaveAs(minBeachingTimeFile);
		    
			// Completion is reported only after all four files are saved; an exception from
			// loading or saving leaves this method unreported.
			progress.Report(new Tuple<int, string>(100, "Done!"));

        }
		

		/// <summary>
        /// Creates a boom simulation from the project's template simulation and runs it
        /// </summary>
        /// <returns></returns>

        public static string RunNewBoomSimulation(BoomSimulationConfig boomSimConfig, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            // Returns "SUCCESS : <id>" or "ERROR : <message>", or the busy message while another
            // boom run is active; exceptions are not rethrown.
            string response = "";
            // A second call while modelRunning is set returns the busy message at once and leaves
            // the flag as it is.
            if (modelRunning)
            {
                response = "Model already running, try again later";
                return response;
            }
            modelRunning = true;
            try
            {
                progress.Report(new Tuple<int, string>(0, "Reading Boom Simulation config"));
                //Calculate missing fields (barrier grid cells and barrie grid cell size
                boomSimConfig.BarrierGridCells = boomSimConfig.BarrierAnchors.Count * 2;
                // The barrier gets two grid cells per anchor, and its length is the diagonal of
                // the anchors' bounding box, divided by the cell count. Example: anchors (0,0),
                // (30,0) and (30,40) give 6 cells, a 30 by 40 box, a length of 50 and a cell size
                // of about 8.33. An empty anchor list makes First throw, which ends as an ERROR
                // response.
                var pointLeft = boomSimConfig.BarrierAnchors.OrderBy(point => point.X).Select(point => point.X).First();
                var pointRight = boomSimConfig.BarrierAnchors.OrderBy(point => point.X).Select(point => point.X).Last();
                var pointBottom = boomSimConfig.BarrierAnchors.OrderBy(point => point.Y).Select(point => point.Y).First();
                var pointTop = boomSimConfig.BarrierAnchors.OrderBy(point => point.Y).Select(point => point.Y).Last();
                var lenghtBarrier = Math.Sqrt(Math.Pow((pointRight - pointLeft), 2) + Math.Pow((pointTop - pointBottom), 2));
                boomSimConfig.BarrierGridCellSize = lenghtBarrier / boomSimConfig.BarrierGridCells;

                //Calculate spill time
                var timeOfSpill = boomSimConfig.StartDate.AddHours(boomSimConfig.HoursToSpill);

                //Load model directory and list
                var listModels = new List<string> { "Boom Simulator", "Mohid Water" };
                // Only the Boom Simulator and Mohid Water models are loaded before the template is
                // copied and run.
                SolutionHandler.LoadInstalledModels(null, listModels);

                MOHID.Studio.Domain.Simulation newSimulation;

                //Get boom simulator template simulation
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    IStudioDAL DAL = new StudioDAL(scope);
                    var counter = 0;

                    // Projects are counted by exact name match, so zero or duplicate matches throw
                    // a descriptive exception before GetByName is called.
                    var projects = DAL.Project.GetAll();
                    foreach (var p in projects)
                    {
                        if (p.Name == boomSimConfig.ModelDomainName)
                        {
                            counter++;
                        }
                    }
                    if (counter < 1)
                    {
                        throw new Exception("There is no project named " + boomSimConfig.ModelDomainName + " in the database.");
                    }
                    else if (counter > 1)
                    {
                        throw new Exception("There are more than one project named " + boomSimConfig.ModelDomainName + " in the database.");
                    }


                    var project = DAL.Project.GetByName(boomSimConfig.ModelDomainName);

                    // The first simulation flagged as a template is the one copied.
                    var templateSimulation = project.Simulations.FirstOrDefault(x => x.IsTemplateSimulation);

                    if (templateSimulation == null)
                    {
                        throw new Exception("There was no template simulation found in the project " + boomSimConfig.ModelDomainName);
                    }

                    // The copy is made within this session, and its description marks it as
                    // generated by the boom tool.
                    newSimulation = SolutionHandler.CopyBaseSimulation(scope, templateSimulation);
                    newSimulation.Description = "Simulation generated by Boom Tool";
                }

                //Edit boom simulator input config files
                progress.Report(new Tuple<int, string>(20, "Editing Boom Simulation files"));

                // Single requires exactly one module named Model; none or several make it throw,
                // and the catch reports that text.
                var modelModule = newSimulation.Modules.Single(x => x.ModuleName == "Model");
                if (modelModule == null)
                {
                    throw new Exception("There was no model file in template simulation");
                }

                // The model file's START and END become the boom configuration dates.
                var modelEditor = new EnterData(modelModule.DataFileName, FileAccess.ReadWrite);
                try
                {
                    modelEditor.SetData("START", boomSimConfig.StartDate);
                    modelEditor.SetData("END", boomSimConfig.EndDate);
                    modelEditor.Save();
                }
                finally
                {
                    if (modelEditor != null) modelEditor.Dispose();
                }

                var lagModule = newSimulation.Modules.Single(x => x.ModuleName == "Lagrangian");
                if (lagModule == null)
                {
                    throw new Exception("There was no lagrangian file in template simulation");
                }

                var lagEditor = new EnterData(lagModule.DataFileName, FileAccess.ReadWrite);
                try
                {                    
                    // The loop repeats while ExtractBlock finds an origin block, setting
                    // POSITION_COORDINATES in each one to the spill point as "X Y".
                    while (lagEditor.ExtractBlock("<BeginOrigin>", "<EndOrigin>"))
                    {
                        var positionCoordinates = boomSimConfig.SpillPoint.X + " " + boomSimConfig.SpillPoint.Y;
                        lagEditor.SetData("POSITION_COORDINATES",positionCoordinates);//coordinates
                    }
                    lagEditor.Save();
                }
                finally
                {
                    if (lagEditor != null) lagEditor.Dispose();
                }


                var hydModule = newSimulation.Modules.Single(x => x.ModuleName =="Hydrodynamic");
                if (hydModule == null)
                {
                    throw new Exception("There was no hydrodynamic file in template simulation");
                }

                // START: HACK
                var hydrodynamicFile = File.ReadAllLines(hydModule.DataFileName);
                // Every line mentioning hydro.hdf5 is pointed into a Simulation_<id> subfolder.
                // Example: for SimulationID 12, "hydro.hdf5" becomes "Simulation_12\hydro.hdf5",
                // matching the folder under Boundary Conditions where the forcing is extracted
                // further down.
                for (int i = 0; i <= hydrodynamicFile.GetUpperBound(0); i++)
                {
                    if (hydrodynamicFile[i].Contains("hydro.hdf5"))
                    hydrodynamicFile[i] = hydrodynamicFile[i].Replace(@"hydro.hdf5",@"Simulation_" + newSimulation.SimulationID + @"\hydro.hdf5");
                }

                File.WriteAllLines(hydModule.DataFileName, hydrodynamicFile);
                // END: HACK

                var barModule = newSimulation.Modules.Single(x => x.ModuleName == "Bar 3D");
                // Reached only when Single finds exactly one Bar 3D module.
                if (barModule == null)
                {
                    throw new Exception("There was no barrier file in template simulation");
                }

                // The barrier file gets the run dates, the spill instant (start plus
                // HoursToSpill), the installation hours, and the derived cell count and cell size
                // for both axes. The integer values are cast to double for SetData.
                var barEditor = new EnterData(barModule.DataFileName, FileAccess.ReadWrite);
                try
                {
                    barEditor.SetData("START", boomSimConfig.StartDate);
                    barEditor.SetData("END", boomSimConfig.EndDate);
                    barEditor.SetData("TIME_OF_SPILL", timeOfSpill);
                    barEditor.SetData("HOURS_TO_INSTALL", (double)boomSimConfig.HoursToInstallBarrier);
                    barEditor.SetData("GRID_CELLS_X", (double)boomSimConfig.BarrierGridCells);
                    barEditor.SetData("GRID_CELLS_Y", (double)boomSimConfig.BarrierGridCells);
                    barEditor.SetData("GRID_DX", boomSimConfig.BarrierGridCellSize);
                    barEditor.SetData("GRID_DY", boomSimConfig.BarrierGridCellSize);
                    //barrier anchors
                    
                    if (barEditor.ExtractBlock("<begin_anchors>", "<end_anchors>"))
                    {
                        // If the file has an anchors block, the block is deleted and rewritten
                        // with one "X Y" line per anchor in configuration order; without such a
                        // block no anchors are written.
                        barEditor.DeleteBlock("<begin_anchors>", "<end_anchors>");

                        barEditor.WriteLine("<begin_anchors>");
                        foreach (var point in boomSimConfig.BarrierAnchors)
                            barEditor.WriteLine(point.X + " " + point.Y);
                        barEditor.WriteLine("<end_anchors>");
                    }

                    barEditor.Save();
                    
                }
                finally
                {
                    if (barEditor != null) barEditor.Dispose();
                }

                // A second session reloads the copied simulation so its Project and ID are read
                // from the database.
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    IStudioDAL DAL = new StudioDAL(scope);

                    newSimulation = DAL.Simulation.GetByID(newSimulation.ID);

                    //Replace forcing in Boom Simulation
                    progress.Report(new Tuple<int, string>(40, "Getting Boom Simulation forcing"));

                    // Forcing goes to GeneralDataDirectory\Boundary Conditions\Simulation_<id>,
                    // created if absent; this is where the edited hydrodynamic file now points.
                    var targetPath = Path.Combine(newSimulation.Project.GeneralDataDirectory, "Boundary Conditions", "Simulation_"+newSimulation.SimulationID);
                    if (!Directory.Exists(targetPath)){
                        Directory.CreateDirectory(targetPath);
                    }

                    IOperationalDAL opDAL = new OperationalDAL(scope);
                    var selModelDomain = opDAL.ModelDomain.GetByName(boomSimConfig.ModelDomainName);
					// The domain's spin-up hours are set to zero and saved, so the change persists
					// on the stored domain beyond this run.
					selModelDomain.SpinUpHours = 0;
					scope.Save(selModelDomain);

                    // Stored HDF results of the domain are extracted for exactly the boom start
                    // and end dates, with no padding, into hydro.hdf5 in the target folder.
                    ModelledHDFFileHandler.ExtractHdfFileFromDataBase(
                          selModelDomain,
                          boomSimConfig.StartDate,
                          boomSimConfig.EndDate,
                          Path.Combine(targetPath,"hydro.hdf5"),progress,cts,(IList<String>)null);

                    // A missing output file after extraction is treated as having no data for this
                    // configuration.
                    if (!File.Exists(Path.Combine(targetPath, "hydro.hdf5")))
                    {
                        throw new Exception("There was no HDF in database for the boom configuration provided");
                    }

                    //Getting proper model configuration
                    var Model = SolutionHandler.GetModelByName(newSimulation.Project.NumericalModelName);
                    // A model configuration file named after the model in the application
                    // configuration folder is loaded only if it exists.
                    var CfgName = Path.Combine(ConfigurationBase.ApplicationConfigurationFolder,Model.Name+".cfg");
                    if (File.Exists(CfgName)) Model.LoadConfiguration(CfgName);

                    if (newSimulation.Project.UseSpecificExecutable)
                    {
                        Model.ModelEngine.Executable = newSimulation.Project.Executable;
                    }
                    else
                    {
                        Model.ModelEngine.Executable = Model.DefaultExecutable;
                    }

                    // The execution is prepared after the module files and forcing are in place,
                    // with the executable already chosen.
                    SolutionHandler.PrepareProjectExecution(scope, newSimulation, false, false);

                    //Run Boom Simulation
                    progress.Report(new Tuple<int, string>(60, "Running Boom Simulation"));


                    // The engine runs in the project's executable directory with the new
                    // SimulationID as its second argument.
                    Model.ModelEngine.ExecuteEngine(newSimulation.Project.ExeDirectory, newSimulation.SimulationID);                    

                    if (Model.ModelEngine.ExitStatus == ModelEngineExitStatus.Success)
                    {
                        // The success text carries the database ID of the new simulation, not its
                        // SimulationID, and the busy flag is cleared.
                        response = "SUCCESS : " + newSimulation.ID;
                        modelRunning = false;
                    }
                    else
                    {
                        // A non-success exit status becomes an exception so the catch builds the
                        // ERROR response and clears the flag.
                        throw new Exception("The simulation was created but did not completed. Exit status: " + Model.ModelEngine.ExitStatus);
                    }

                    progress.Report(new Tuple<int, string>(100, "Finished Simulation"));


                }

            }
            catch (Exception ex)
            {
                // Only the exception message is returned, and modelRunning is cleared so a later
                // call can start a new run.
                response = "ERROR : " + ex.Message;
                modelRunning = false;
            }
            return response;
        }


        #endregion

    }
}
