/*
 * Moves gridded model results between HDF files and the database. Files are loaded as grid-based
 * HDF from the "/Results" group and registered against a model run of a model domain. They can
 * also be sampled at monitoring stations into time series. The reverse paths read stored dataset
 * records, reopen the files they point to, and either build station time series or write a new HDF
 * file. Database work runs in session scopes from the shared manager, and domain objects passed in
 * are reloaded by ID in the method's own scope. The batch and extract methods report integer
 * percentages through an IProgress and stop between items once the cancellation token is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Business;
using MOHID.General.Business;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL.NHibernateImp.Entities;
using Common.Logging;
using CalviNor.Utils.Progress;
using System.Threading;

namespace MOHID.Operational.Business {
    public static class ModelledHDFFileHandler {
        #region Static Fields

        /// <summary>
        /// Shared by every call in the process. InsertHDFFileIntoDB holds it while it replaces
        /// datasets and saves the run, so two threads never interleave their remove-and-add steps.
        /// </summary>
        private static readonly object padlock = new object();

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to insert a set of HDF Files
        /// </summary>
        /// <param name="fileNames"></param>
        public static void InsertHdfFilesIntoDb(IList<string> fileNames, ModelDomain modelDomain, TimeSpan spinUp, bool extractTimeSeries,
            IProgress<Tuple<int, String>> progress, CancellationToken cts) {
            // Doubles keep the percentage division fractional. With 3 files the reports are 33, 67
            // and 100, because Convert.ToInt32 rounds 33.33 down and 66.67 up.
            Double numberOfFiles = 0;
            Double totalNumberOfFiles = fileNames.Count;

            foreach (String hdfFileName in fileNames) {

                // Each file is stored before its time series are extracted. Failures inside either
                // call are logged there, and the loop goes on to the next file.
                InsertHDFFileIntoDB(hdfFileName, modelDomain, spinUp);

                if (extractTimeSeries) ExtractTimeseriesIntoDB(hdfFileName, modelDomain, spinUp);

                numberOfFiles += 1;

                progress.Report(new Tuple<Int32, string>(Convert.ToInt32(numberOfFiles / totalNumberOfFiles * 100),
                    System.IO.Path.GetFileName(hdfFileName))
                );

                // Cancellation is checked only after a file has been stored and reported, so this
                // loop never stops partway through a file.
                if (cts.IsCancellationRequested) {
                    // another threads decided to cancel
                    break;
                }
            }
        }

        /// <summary>
        /// Registers one HDF file in two steps. It first finds or creates the model run covering
        /// the file's start and final instants, then replaces stored datasets with the file's own.
        /// Any exception, including a failed load, is logged as an error and not rethrown, so
        /// callers get no failure signal.
        /// </summary>
        public static void InsertHDFFileIntoDB(String fileName, ModelDomain modelDomain, TimeSpan spinUpPeriod = default(TimeSpan)) {
            try {
                using (GridBasedHDFFile hdfFile = HDFFileHandler.LoadGridBasedHDFFile(fileName, "/Results", true)) {
                    ModelRun newRun = null;

                    //Gets the same ModelDomain in a new session
                    using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(true)) {
                        IOperationalDAL operationalDAL = new OperationalDAL(scope);
                        // Reloading by ID attaches the domain to this session, so AddModelRun and
                        // Save act on a tracked object rather than on the caller's instance.
                        modelDomain = operationalDAL.ModelDomain.GetByID(modelDomain.ID);

                        //Add model run to model domain
                        newRun = operationalDAL.ModelRun.GetByModelDomainAndTimeWindow(modelDomain, hdfFile.StartInstant, hdfFile.FinalInstant);

                        // A run is matched by domain and exact time window. Inserting another file
                        // with the same window reuses that run and keeps its original spin-up
                        // period.
                        if (newRun == null) {
                            newRun = new ModelRun();
                            newRun.StartInstant = hdfFile.StartInstant;
                            newRun.EndInstant = hdfFile.FinalInstant;
                            newRun.SpinUpPeriod = spinUpPeriod;
                            modelDomain.AddModelRun(newRun);
                            scope.Save(modelDomain);
                        }
                    }

                    // The run is saved and the first scope disposed before this point. A fresh
                    // scope under the lock then reattaches the run with Reconnect.
                    lock(padlock) {
                        using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(true)) {

                            IOperationalDAL operationalDAL = new OperationalDAL(scope);
                            ISharedDAL sharedDAL = new CalviNor.Shared.DAL.SharedDAL(scope);

                            scope.Reconnect(newRun);

                            // Drops datasets earlier than the run's ValidStartInstant and sorts
                            // the rest by instant. The upper bound admits every instant.
                            hdfFile.HDFDataSets = hdfFile.HDFDataSets.Where(obj => obj.DataSetInstant >= newRun.ValidStartInstant && obj.DataSetInstant <= DateTime.MaxValue).OrderBy(obj => obj.DataSetInstant).ToList();

                            IList<HDFDataSet> dataSets = operationalDAL.HDFDataset.GetByModelDomainAndTime(newRun.ModelDomain, newRun.ValidStartInstant, newRun.EndInstant);

                            // A stored dataset of this domain in the run's valid window is
                            // detached from its file when it shares an instant and a parameter
                            // name with an incoming dataset. The new file's values then replace it
                            // rather than duplicate it. Datasets with other parameters or instants
                            // stay.
                            foreach (HDFDataSet ds in dataSets) {
                                if (hdfFile.HDFDataSets.Any(x => x.DataSetInstant == ds.DataSetInstant && x.Parameter.Name == ds.Parameter.Name)) {
                                    ds.HDFFile.RemoveHDFDataSet(ds);
                                    scope.SaveOrUpdate(ds.HDFFile);
                                }
                            }

                            // Parameters with ID 0 are not yet persisted, so each is swapped for
                            // the record returned from the database. Any that come back null are
                            // filtered out on the next step, so no dataset is saved without a
                            // parameter.
                            foreach (var dataset in hdfFile.HDFDataSets.Where(x => x.Parameter.ID == 0)) {
                                dataset.Parameter = ParameterManager.Instance.CheckParameterExistenceInDb(scope, dataset.Parameter);
                            }

                            hdfFile.HDFDataSets = hdfFile.HDFDataSets.Where(x => x.Parameter != null).ToList();

                            // The lookup by path decides between two cases. Either a new file
                            // record is linked to the run, or the incoming datasets are appended
                            // to an already stored file with the same path.
                            HDFFile hdfFileAux = operationalDAL.HDFFile.GetByPath(hdfFile.Path);

                            if (hdfFileAux == null) {
                                HDFFileInModelRun newFileInModel = new HDFFileInModelRun(newRun, hdfFile);
                                newRun.AddHDFFileToModelRun(newFileInModel);
                            } else {
                                foreach (HDFDataSet hdfDataSet in hdfFile.HDFDataSets) {
                                    hdfFileAux.AddHDFDataSet(hdfDataSet);
                                }
                            }

                            // Saving the run persists the new link or the appended datasets,
                            // together with the removals made above.
                            scope.SaveOrUpdate(newRun);
                        }
                    }
                }
            } catch (Exception ex) {
                ILog logger = LogManager.GetLogger(typeof(ModelledHDFFileHandler));
                logger.Error("Error Opening HDF File " + fileName, ex);
            }
        }

        /// <summary>
        /// Clean empty hdf files and model runs
        /// </summary>
        public static void CleanEmptyHDFFilesAndModelRuns() {
            // Deletes stored HDF files that have no datasets, together with their run links. It
            // then deletes model runs left with no files.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(true)) {
                IOperationalDAL operationalDAL = new OperationalDAL(scope);

                //Remove las hdf files not associated with datasets
                foreach (HDFFileInModelRun fileInModelRun in operationalDAL.HDFFileInModelRun.GetAllQueryable().Where(x => x.HDFFile.HDFDataSets.Count == 0)) {
                    // The file and its link record are both deleted explicitly.
                    scope.Delete(fileInModelRun.HDFFile);
                    scope.Delete(fileInModelRun);
                }

                // The flush writes the file and link deletions before the run query runs. Runs
                // emptied by the first loop then show an HDFFiles count of zero and are removed in
                // the second loop.
                scope.Flush();

                //Remove a model run not associated with datasets
                foreach (ModelRun modelRun in operationalDAL.ModelRun.GetAllQueryable().Where(x => x.HDFFiles.Count == 0)) {
                    scope.Delete(modelRun);
                }

                scope.Flush();
            }
        }

        /// <summary>
        /// Extract time series stored in hdffile
        /// </summary>
        /// <param name="hdfFileName"></param>
        public static void ExtractTimeseriesIntoDB(String hdfFileName, ModelDomain domain, TimeSpan spinUp = default(TimeSpan)) {
            // UserSensor remains the station type for any model type not listed in the switch.
            MonitoringStation.MonitoringStationTypes stationType = MonitoringStation.MonitoringStationTypes.UserSensor;

            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                ISharedDAL sharedDAL = new CalviNor.Shared.DAL.SharedDAL(scope);
                IOperationalDAL pluginDAL = new OperationalDAL(scope);
                // Reloaded by ID so that ModelType and Name come from this session's copy of the
                // domain.
                domain = pluginDAL.ModelDomain.GetByID(domain.ID);
                switch (domain.ModelType) {
                    case ModelDomain.ModelTypes.DelftModel:
                        stationType = MonitoringStation.MonitoringStationTypes.Tides;
                        break;
                    case ModelDomain.ModelTypes.LagoonModel:
                        stationType = MonitoringStation.MonitoringStationTypes.Meteorology;
                        break;
                    case ModelDomain.ModelTypes.MohidLand:
                        stationType = MonitoringStation.MonitoringStationTypes.Sensors;
                        break;
                    case ModelDomain.ModelTypes.ServerHydrodynamic:
                        stationType = MonitoringStation.MonitoringStationTypes.Sensors;
                        break;
                    case ModelDomain.ModelTypes.ShellFish:
                        stationType = MonitoringStation.MonitoringStationTypes.ShellFish;
                        break;
                    case ModelDomain.ModelTypes.WaterQuality:
                        stationType = MonitoringStation.MonitoringStationTypes.Seawater;
                        break;
                    case ModelDomain.ModelTypes.MonitoringPoint:
                        // Monitoring points don't have time series
                        return;
                    case ModelDomain.ModelTypes.MonitoringPolygon:
                        // Monitoring polygons don't have time series
                        return;
                    case ModelDomain.ModelTypes.ServerWaterQuality:
                        stationType = MonitoringStation.MonitoringStationTypes.Seawater;
                        break;
                    case ModelDomain.ModelTypes.GeneralWaterQuality:
                        stationType = MonitoringStation.MonitoringStationTypes.Seawater;
                        break;
                }
            
                // Only stations of the mapped type are sampled. When there are none, the HDF file
                // is never opened.
                IList<MonitoringStation> stations = sharedDAL.MonitoringStation.GetByType(stationType);

                if (stations.Count > 0) {
                    try {
                        using (GridBasedHDFFile hdfFile = HDFFileHandler.LoadGridBasedHDFFile(hdfFileName, "/Results", true)) {
                            foreach (MonitoringStation station in stations) {
                                // A station whose location falls outside the grid gets a null grid
                                // point and is skipped. This lookup only tests coverage; the value
                                // itself is interpolated below.
                                GridPoint gridPoint = hdfFile.Grid.GetGridPoint(station.Location as IPoint);

                                if(gridPoint != null) {
                                    foreach (Parameter parm in hdfFile.ParameterInFile) {

                                        // One series is built per parameter per station, tagged
                                        // with the domain name.
                                        TimeSeries ts = new TimeSeries(parm, station.Location as IPoint, domain.Name);

                                        foreach (var dataSet in hdfFile.GetDataSetByParameter(parm)) {
                                            // Every dataset is read with the first mapping element
                                            // and a layer argument of 1, then interpolated at the
                                            // station location.
                                            GridData gridData = hdfFile.GetGridData(dataSet.FullDataSetPath, hdfFile.MappingElements[0], 1);
                                            var interpolatedValue = gridData.GetInterpolatedValue(station.Location as IPoint);
                                            ts.AddSeriesValue(new TimeSeriesValue(dataSet.DataSetInstant, interpolatedValue));
                                        }

                                        // Writing is delegated to TimeSeriesHandler together with
                                        // the spin-up period, within this method's scope.
                                        TimeSeriesHandler.BestTimeSeriesToDataBase(scope, station, ts, spinUp);
                                    }
                                }
                            }
                        }
                    } catch (Exception ex) {
                        // Errors while loading or sampling are logged at Fatal level and not
                        // rethrown, so InsertHdfFilesIntoDB carries on with the next file.
                        ILog logger = LogManager.GetLogger(typeof(ModelledHDFFileHandler));
                        logger.Fatal("Error extracting time series", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a monitoring station with all timeseries on all hdfs included in a model domain between 
        /// two given instants in localization
        /// </summary>
        /// <param name="station"></param>
        /// <param name="domain"></param>
        /// <param name="startInstant"></param>
        /// <param name="endInstant"></param>
        public static void FillMonitoringStationFromHdf(MonitoringStation station, ModelDomain domain, IPoint localization, DateTime startInstant, DateTime endInstant,
            IProgress<Tuple<int, String>> progress, CancellationToken cts) {
            // Builds one predicted series per parameter on the given station. It uses every stored
            // dataset of the domain in the time window and reads each value at the grid cell
            // containing localization.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                IOperationalDAL operationalDAL = new global::MOHID.Operational.DAL.OperationalDAL(scope);
                IList<HDFDataSet> dataSets = operationalDAL.HDFDataset.GetByModelDomainAndTime(domain, startInstant, endInstant);

                IList<GridBasedHDFFile> gridHdfFiles = new List<GridBasedHDFFile>();
                // Each distinct file is opened once up front and then found by path for every
                // dataset. All files are disposed after the loops, including after a cancel.
                foreach (HDFFile hdffile in dataSets.Select(x => x.HDFFile).Distinct())
                    gridHdfFiles.Add(HDFFileHandler.LoadGridBasedHDFFile(hdffile.Path, "/Results", true));

                Double numberOfFiles = 0;
                // Progress counts datasets, not files. With 50 datasets, each one adds 2 percent.
                Double totalNumberOfFiles = dataSets.Count;

                IEnumerable<IGrouping<Parameter, HDFDataSet>> dataSetGroups = dataSets.GroupBy(x => x.Parameter);
                // The grid point is located once, from the first dataset read. It is reused for
                // every later dataset and parameter, whichever file that dataset comes from.
                GridPoint gp = null;

                foreach (IGrouping<Parameter, HDFDataSet> parmGrouping in dataSetGroups) {
                    TimeSeries ts = new TimeSeries(parmGrouping.Key, CalviNor.Shared.Domain.TimeSeries.TimeSeriesTypes.Predicted);
                    ts.ModelDomainName = domain.Name;
                    // The series is attached to the station before it is filled, so a cancel
                    // leaves a partly filled series on the station.
                    station.AddTimeSeries(ts);

                    foreach (HDFDataSet hdfDataSet in parmGrouping.OrderBy(x => x.DataSetInstant)) {
                        // Single requires exactly one loaded file with this path.
                        GridBasedHDFFile hdf = gridHdfFiles.Where(x => x.Path == hdfDataSet.HDFFile.Path).Single();

                        // Rank 2 datasets are read as a 2D grid and sampled at [I, J]. Rank 3
                        // datasets are read as 3D at the last layer index, for example index 9
                        // when NumberOfLayers is 10. A dataset of any other rank adds no value but
                        // still counts toward progress.
                        if (hdfDataSet.Rank == 2) {
                            GridData gridData = hdf.GetGridData(hdfDataSet.FullDataSetPath, hdf.MappingElements[0]);

                            if(gridData == null){
                                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                            }

                            if (gp == null) gp = gridData.Grid.GetGridPoint(localization);

                            ts.AddSeriesValue(new TimeSeriesValue(hdfDataSet.DataSetInstant, gridData.Values[gp.I, gp.J]));   
                        } else if (hdfDataSet.Rank == 3) {
                            GridData3D gridData3d = hdf.GetGridData3D(hdfDataSet.FullDataSetPath, hdf.MappingElements3D[0]);

                            if (gp == null) gp = gridData3d.Grid.GetGridPoint(localization);

                            ts.AddSeriesValue(new TimeSeriesValue(hdfDataSet.DataSetInstant, gridData3d.Values[gp.I, gp.J, hdf.NumberOfLayers - 1]));
                        }

                        numberOfFiles += 1;

                        progress.Report(new Tuple<Int32, string>(Convert.ToInt32(numberOfFiles / totalNumberOfFiles * 100),
                           hdfDataSet.FullDataSetPath
                        ));

                        // The inner break ends the current parameter. The check after that loop
                        // then ends the outer loop as well.
                        if (cts.IsCancellationRequested) {
                            // another threads decided to cancel
                            break;
                        }
                    }

                    if (cts.IsCancellationRequested) {
                        // another threads decided to cancel
                        break;
                    }
                }

                foreach (GridBasedHDFFile gridHdfFile in gridHdfFiles)
                    gridHdfFile.Dispose();
            }
        }

        /// <summary>
        /// Get the modelled gridData from all HDF Files
        /// </summary>
        /// <param name="operationalDAL"></param>
        /// <param name="modelDomain"></param>
        /// <param name="parameter"></param>
        /// <param name="dateTime"></param>
        public static GridData GetModelGridData(IOperationalDAL operationalDAL, ModelDomain modelDomain, Parameter parameter, DateTime dateTime) {
            // Returns null when the domain or parameter is null, or when no matching dataset is
            // found. Otherwise it reads the dataset from its file and returns the grid data, which
            // is read before the file is disposed.
            HDFDataSet modelData = null;

            if (modelDomain != null && parameter != null) {
                modelData = operationalDAL.HDFDataset.GetHDFDataSet(modelDomain, parameter, dateTime, true);
            }

            if (modelData != null) {
                using (GridBasedHDFFile hdf = HDFFileHandler.LoadGridBasedHDFFile(modelData.HDFFile.Path, "/Results", true)) {
                    // The layer argument here is NumberOfLayers, unlike the 1 used in
                    // ExtractTimeseriesIntoDB.
                    return hdf.GetGridData(modelData.FullDataSetPath, hdf.MappingElements[0], hdf.NumberOfLayers);
                }
            } else return null;
        }

        /// <summary>
        /// Remove Model Domain from bd
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="modelDomain"></param>
        public static void RemoveModelDomain(ISessionScope scope, ModelDomain modelDomain) {
            // Deletes the HDF file record of each run link of the domain, then the domain itself,
            // all in the caller's scope. Flushing and committing are left to the caller.
            IOperationalDAL operationalDAL = new OperationalDAL(scope);
            IList<HDFFileInModelRun> fileInRunList = operationalDAL.HDFFileInModelRun.GetByModelDomain(modelDomain);

            foreach (HDFFileInModelRun fileInRun in fileInRunList)
                scope.Delete(fileInRun.HDFFile);

            scope.Delete(modelDomain);
        }

        /// <summary>
        /// Get datasets from model domain and parameter
        /// </summary>
        /// <param name="modelDomain"></param>
        public static IList<HDFDataSet> GetDataSetsByModelDomainAndParameter(String modelDomain, String parameterName) {
            // Both names must match stored records, because their IDs are read when filtering.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                IOperationalDAL operationalDAL = new OperationalDAL(scope);
                ISharedDAL sharedDAL = new SharedDAL(scope);

                ModelDomain domain = operationalDAL.ModelDomain.GetByName(modelDomain);
                Parameter parameter = sharedDAL.Parameter.GetByName(parameterName);

                // The file ID query is composed into the dataset query. ToList runs it inside the
                // using block, so results are loaded before the session closes and come back
                // ordered by instant.
                var hdfFileIds = operationalDAL.HDFFileInModelRun.GetAllQueryable().Where(x => x.ModelRun.ModelDomain.ID == domain.ID).Select(x => x.HDFFile.ID);
                return operationalDAL.HDFDataset.GetAllQueryable().Where(x => x.Parameter.ID == parameter.ID && hdfFileIds.Contains(x.HDFFile.ID)).OrderBy(x => x.DataSetInstant).ToList();
            }
        }

        /// <summary>
        /// Get datasets from model domain
        /// </summary>
        /// <param name="modelDomain"></param>
        public static IList<HDFDataSet> GetDataSetsByModelDomain(String modelDomain) {
            // Works like the parameter variant but without the parameter filter, so every dataset
            // of the domain's files is returned.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                IOperationalDAL operationalDAL = new OperationalDAL(scope);

                ModelDomain domain = operationalDAL.ModelDomain.GetByName(modelDomain);

                var hdfFileIds = operationalDAL.HDFFileInModelRun.GetAllQueryable().Where(x => x.ModelRun.ModelDomain.ID == domain.ID).Select(x => x.HDFFile.ID);
                return operationalDAL.HDFDataset.GetAllQueryable().Where(x => hdfFileIds.Contains(x.HDFFile.ID)).OrderBy(x => x.DataSetInstant).ToList();
            }
        }

        /// <summary>
        /// Writes the stored datasets of a domain in the time window into a new HDF file named
        /// newFileName. The datasets can optionally be limited to a list of parameter names.
        /// </summary>
        public static void ExtractHdfFileFromDataBase(ModelDomain domain, DateTime startInstant, DateTime endInstant, String newFileName,
            IProgress<Tuple<int, String>> progress, 
            CancellationToken cts, 
            IList<String> parameterList = null) {
            // The writer is created lazily and outlives the session scope. It stays null, and no
            // file is written, when no dataset of rank 2 or 3 is found.
            CalviNor.Utils.HDFWriter writer = null;

            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                IOperationalDAL pluginDAL = new OperationalDAL(scope);
                IList<HDFDataSet> dataSets;
                dataSets = pluginDAL.HDFDataset.GetByModelDomainAndTime(domain, startInstant, endInstant);

                Double numberOfFilesProcessed = 0;
                Double totalNumberOfFiles = dataSets.Count;

                IList<GridBasedHDFFile> gridHdfFiles = new List<GridBasedHDFFile>();
                foreach (HDFFile hdffile in dataSets.Select(x => x.HDFFile).Distinct())
                    gridHdfFiles.Add(HDFFileHandler.LoadGridBasedHDFFile(hdffile.Path, "/Results", true));

                IList<IGrouping<Parameter, HDFDataSet>> dataSetGroups;
                if (parameterList != null) {
                    // The filter compares parameter names. A null list keeps every parameter.
                    dataSetGroups = dataSets.Where(x => parameterList.Contains(x.Parameter.Name)).GroupBy(x => x.Parameter).ToList();
                } else {
                    dataSetGroups = dataSets.GroupBy(x => x.Parameter).ToList();
                }

                foreach (IGrouping<Parameter, HDFDataSet> parmGrouping in dataSetGroups) {
                    // loopCount restarts at 1 for each parameter. It numbers that parameter's
                    // datasets in instant order as they are added to the writer.
                    int loopCount = 1;
                    foreach (HDFDataSet hdfDataSet in parmGrouping.OrderBy(x => x.DataSetInstant)) {
                        GridBasedHDFFile hdf = gridHdfFiles.Where(x => x.Path == hdfDataSet.HDFFile.Path).Single();

                        if (hdfDataSet.Rank == 2) {
                            GridData gridData = hdf.GetGridData(hdfDataSet.FullDataSetPath, hdf.MappingElements[0]);
                            gridData.Instant = hdfDataSet.DataSetInstant;

                            // The writer is started from the path of the first source file read,
                            // for whichever parameter group comes first.
                            if (writer == null)
                                writer = HDFFileHandler.StartHDFFileWriter(hdf.Path, newFileName);

                            HDFFileHandler.AddGridDataToGridBaseHDFFile(writer, gridData, parmGrouping.Key, loopCount);
                        } else if (hdfDataSet.Rank == 3) {
                            GridData3D gridData3D = hdf.GetGridData3D(hdfDataSet.FullDataSetPath, hdf.MappingElements3D[0]);
                            gridData3D.Instant = hdfDataSet.DataSetInstant;

                            if (writer == null)
                                writer = HDFFileHandler.StartHDFFileWriter(hdf.Path, newFileName);

                            HDFFileHandler.AddGridData3DToGridBaseHDFFile(writer, gridData3D, parmGrouping.Key, loopCount);
                        }

                        loopCount += 1;
                        numberOfFilesProcessed += 1;
                        progress.Report(new Tuple<Int32, string>(Convert.ToInt32(numberOfFilesProcessed / totalNumberOfFiles * 100),
                            hdfDataSet.FullDataSetPath));

                        if (cts.IsCancellationRequested) {
                            // another threads decided to cancel
                            break;
                        }
                    }

                    if (cts.IsCancellationRequested) {
                        // another threads decided to cancel
                        break;
                    }
                }

                foreach (GridBasedHDFFile gridHdfFile in gridHdfFiles)
                    gridHdfFile.Dispose();
            }

            if (writer != null) {
                // The writer is closed only after the scope and the source files have been
                // released.
                HDFFileHandler.CloseWriter(writer);
            }
        }

        public static void ExtractHdfFileFromDataBase(String modelDomainName, DateTime startInstant, DateTime endInstant, String newFileName,
            IProgress<Tuple<int, String>> progress,
            CancellationToken cts) {
            // Resolves the domain by name in its own scope and delegates with no parameter filter.
            // The domain stays attached to this scope during extraction.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope()) {
                IOperationalDAL pluginDAL = new OperationalDAL(scope);

                ModelDomain domain = pluginDAL.ModelDomain.GetByName(modelDomainName);
                ExtractHdfFileFromDataBase(domain, startInstant, endInstant, newFileName, progress, cts);
            }
        }

        public static void ExtractHdfFilesFromDataBase(IDictionary<String, String> modelFileDictionary, DateTime startInstant, DateTime endInstant,
            IProgress<Tuple<int, String>> progress, CancellationToken cts) {
            // Each key is a domain name and each value is the output file for it. Domains are
            // processed in turn, each restarting its progress at 0, and all of them share one
            // token.
            foreach (var item in modelFileDictionary) {
                ExtractHdfFileFromDataBase(item.Key, startInstant, endInstant, item.Value, progress, cts);
            }
        }

        public static void ExtractHdfFileFromDataBase(ModelDomain domain, DateTime startInstant, DateTime endInstant, String newFileName,
            IProgress<Tuple<int, String>> progress,
            CancellationToken cts,
            IList<Parameter> parameterList) {
            // Names are collected so that selection uses the same name matching as the string-list
            // overload.
            IList<String> parameterStringList = new List<String>();
            foreach (var parameter in parameterList) {
                parameterStringList.Add(parameter.Name);
            }
            ExtractHdfFileFromDataBase(domain, startInstant, endInstant, newFileName, progress, cts, parameterStringList);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Attaches a file to a run in the caller's scope, without locking. Unlike
        /// InsertHDFFileIntoDB, it first removes every stored dataset in the run's valid window
        /// regardless of parameter, and it resolves no parameters.
        /// </summary>
        private static void InsertHDFFileIntoDB_Old(ISessionScope sc, HDFFile hdfFile, ModelRun run) {
            IOperationalDAL operationalDAL = new OperationalDAL(sc);
            IList<HDFDataSet> dataSets = operationalDAL.HDFDataset.GetByModelDomainAndTime(run.ModelDomain, run.ValidStartInstant, run.EndInstant);

            //All datasets will be created again with corrected parameters
            foreach (HDFDataSet ds in dataSets) {
                HDFDataSet dataSet = ds;
                dataSet.HDFFile.RemoveHDFDataSet(dataSet);
                sc.SaveOrUpdate(dataSet.HDFFile);
            }

            hdfFile.HDFDataSets = hdfFile.HDFDataSets.Where(obj => obj.DataSetInstant >= run.ValidStartInstant && obj.DataSetInstant <= DateTime.MaxValue).OrderBy(obj => obj.DataSetInstant).ToList();

            HDFFile hdfFileAux = operationalDAL.HDFFile.GetByPath(hdfFile.Path);

            if (hdfFileAux == null) {
                HDFFileInModelRun newFileInModel = new HDFFileInModelRun(run, hdfFile);
                run.AddHDFFileToModelRun(newFileInModel);
            } else {
                foreach (HDFDataSet hdfDataSet in hdfFile.HDFDataSets) {
                    HDFDataSet dataSet = hdfDataSet;
                    hdfFileAux.AddHDFDataSet(dataSet);
                }
            }

            sc.SaveOrUpdate(run);
        }

        #endregion
    }
}
