using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CalviNor.Models.MohidWater.NumericalModel;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Business;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using GeoAPI.Geometries;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;


namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// Prepares the model inputs, runs the model, and archives the inputs and results. Failures in
    /// preparation end the run early; failures in the model run itself do not.
    /// </summary>
    public static class LagrangianModelHandler
    {
        #region Run Model Procedures
        
        /// <summary>
        /// Algorithm that runs the pollution model for a given startTime
        /// * Creates TimeSeries ASCII Lagrangian File
        /// </summary>
        /// <param name="startInstant"> (Default 10 minutes steps) determines the vehicle positions that should be taken into account </param>
        /// <param name="configuration"> Configuration handling instance generated from the CoastalRiskHandler class </param>
        /// <param name="progress">Initializes the progress bar on updating the model progress</param>
        /// <param name="cts">A cancel token notification to cancel the model execution</param>
        public static void RunModelFromDataBase(DateTime startInstant, Configuration configuration, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {


            // All three folders sit under the working root; "res" is emptied before each run and
            // left out of the input archive.
            var modelDataRoot = Path.Combine(configuration.WorkingModelRootDirectory,"data");
            var modelExecutableRoot = Path.Combine(configuration.WorkingModelRootDirectory,"exe");
            var modelResultsRoot = Path.Combine(configuration.WorkingModelRootDirectory,"res");
            
            #region 1) Data File Setup

            var log = LogManager.GetLogger(typeof(LagrangianModelHandler));
            log.Debug("* Lagrangian Model Handler: Setting up files!");

            // The same value, 10, is reported for both file-preparation steps.
            progress.Report(new Tuple<int, string>(10, "Creating model data file"));

            // Update Model Data File START and END
            // 1.1 Create File with actual initialization time of the model
            var startTimeModel = new DateTime(startInstant.Year, startInstant.Month, startInstant.Day, startInstant.Hour, 0, 0);
            try
            {
                // The model window starts at the top of the hour of startInstant. For example,
                // 14:37 with a run time of 6 hours gives START 14:00 and END 20:00.
                createModelDataFile(startTimeModel, startTimeModel.AddHours(configuration.LagrangianRunTimeInHours), modelDataRoot);
            }
            catch (Exception ex)
            {

                log.Debug("Lagrangian Model Handler: Failure creating initial data file (ex: Batimemtria).", ex);
                return;
            }

            // 1.2 Create File with actual status of the vehicles (Lagrangian Data file) 
            progress.Report(new Tuple<int, string>(10, "Creating Lagrangian data file"));
            try
            {
                createLagrangianFile(startTimeModel, modelDataRoot, configuration);
            }
            catch (Exception ex)
            {
                log.Debug("Lagrangian Model Handler: Failure creating lagrangian data file (ex: Batimemtria).", ex);
                return;
            }

            try
            {
                // File.Exists is always false for a folder, so CreateDirectory is called on every
                // run; it does nothing if the folder already exists.
                if (!System.IO.File.Exists(Path.Combine(modelResultsRoot, "Run1"))) Directory.CreateDirectory(Path.Combine(modelResultsRoot, "Run1"));
                // Old results are cleared so that the archive below holds only this run's output.
                FileHandler.ClearFolder(Path.Combine(modelResultsRoot, "Run1"));
            }
            catch (Exception ex)
            {

                log.Debug("Lagrangian Model Handler: Failure creating/empty the folder 'Run1': "+ Path.Combine(modelResultsRoot,"Run1"), ex);
                return;
            }
            #endregion


            #region 2) Model Setup

            progress.Report(new Tuple<int, string>(20, "Setting up model"));

            // 2.1) Creating Docking Station(ConvertionModule)-Model(MOHIDWater) link

                MohidWaterEngine mohidWaterEngine = new MohidWaterEngine(Path.Combine(configuration.WorkingModelRootDirectory, configuration.MohidExecutableFileName));
            #endregion


            #region 3) Model Run
            progress.Report(new Tuple<int, string>(30, "Running model"));

            log.Debug("* Lagrangian Model Handler - Running Model: Start!");
            try
            {
                // The engine's exceptions and non-zero exits are only logged, so archiving still
                // runs after a failed model.
                mohidWaterEngine.ExecuteEngine(modelExecutableRoot, 0);
                if (mohidWaterEngine.ExitStatus == 0)
                {
                    log.Debug("* Lagrangian Model Handler - Running Model: Complete!\n");
                }
                else
                {
                    log.Error("* Lagrangian Model Handler - Running Model: complete without success!!! : " +
                                 mohidWaterEngine.ExitStatus + "\n");
                }
            }

            catch (Exception ex)
            {

                log.Error("* Lagrangian Model Handler - Running Model: Failed! : "+mohidWaterEngine.ExitStatus+"\n",ex);
            }
            
            progress.Report(new Tuple<int, string>(90, "Storing results"));
            #endregion

            #region 4) Save Information to Operational Directory
            string storagePath;

            // 4.1) Determine if to save files to Custom Directory or MohidDirectory

            if (configuration.UseCustomStorageDirectory) { 

                storagePath = configuration.CustomStorageDirectory; // Verify if is there a custom directory!

            } 
            else
            {
                storagePath = Path.Combine(configuration.ModelRootDirectory, "Operational"); // All saves go to Mohid Working Area
            }

            // If the archive folder cannot be created, the method returns before reporting 100, so
            // progress stops at 90.
            if (!Directory.Exists(storagePath))
            {
                try
                {
                    Directory.CreateDirectory(storagePath);
                }
                catch (Exception e)
                {
                    log.Error("* Lagrangian Model Handler - ZIP File: Error creating Directory : "+storagePath+"\n");
                    return;
                }

            }

            // Generate ZIP File with Result Model Files
            if (configuration.SaveBackupResultFiles)
            {
                // The start instant goes into the name helper; CreateUniqueZipFileName is expected
                // to avoid overwriting earlier archives.
                string zipResultFile = CoastalRiskHandler.CreateUniqueZipFileName(storagePath, "Result_Files_", startInstant);
                try
                {
                    FastZip fz = new FastZip();
                    // The entries are separated by ';'. A leading '-' excludes an entry, so the
                    // three folder logs are left out and only .hdf5 and .tro files are kept.
                    string filter = @"\.hdf5$;\.tro$;-Hydrodynamic_1;-Atmosphere_1;-Lagrangian_1"; // Regular expression as filter
                    fz.CreateZip(zipResultFile, modelResultsRoot, true, filter);
                }
                catch (Exception e)
                {
                    log.Error("* Lagrangian Model Handler - ZIP File: Error generating ZIP FILE - Results : "+zipResultFile+"\n",e);
                }

            }

            //  Generate ZIP File with Initial Model Files

            if (configuration.SaveBackupInputFiles)
            {
                string zipInitialFile = CoastalRiskHandler.CreateUniqueZipFileName(storagePath, "Input_Files_", startInstant);
                try
                {
                    FastZip fz = new FastZip();
                    // This is a folder filter: results, operational archives and earlier runs are
                    // excluded so that the input archive holds only the model setup.
                    string filter = "-res;-Operational;-ModelRuns"; // Regular expression as filter
                    fz.CreateZip(zipInitialFile, configuration.WorkingModelRootDirectory, true, "", filter);
                }
                catch (Exception e)
                {
                    log.Error("* Lagrangian Model Handler - ZIP File: Error generating ZIP FILE - Initial Files : " + zipInitialFile + "\n", e);
                }
            }

            


            #endregion

            progress.Report(new Tuple<int, string>(100, "Model finished"));
        }
        
        #region Auxiliary Helper Methods

        /// <summary>
        /// Method that that creates the model data 
        /// </summary>
        /// 
        /// <param name="startInstant">Start Time of the the running session</param>
        /// <param name="finalInstant">Final Time of the the running session</param>
        /// <param name="dataDirectory">Model instance path of instance</param>
        private static void createModelDataFile(DateTime startInstant, DateTime finalInstant, string dataDirectory)
        {
            // The existing Model_1.dat is opened read-write and only its START and END keywords
            // are replaced.
            using (var shipsModelData = new EnterData(Path.Combine(dataDirectory, "Model_1.dat"), FileAccess.ReadWrite, true))
            {

                shipsModelData.SetData("START", startInstant);
                shipsModelData.SetData("END", finalInstant); 
                shipsModelData.Save();
            }
        }

        /// <summary>
        /// Method that creates the model lagrangian tiem series file
        /// * Only possible to generate Lagrangian timeseries using all PointsinTime(Not Grouped by minute 10 - Cluster)
        /// </summary>
        /// <param name="startInstant">Start Time of the the running session</param>
        /// <param name="dataDirectory">Model instance path of instance</param>
        /// /// <param name="configuration">Configuration handling instance generated from the CoastalRiskHandler class</param>
        private static void createLagrangianFile(DateTime startInstant, string dataDirectory, Configuration configuration)
        {

            // Get Vehicles on the water that were sampled in the last 10 minutes - updated on the database!
            VehiclesAtInstantView view = new VehiclesAtInstantView(startInstant, TimeSpan.FromMinutes(10));


            //Get Grid Information of Lagrangian Simulation
            // Dá-nos a localização
            GridData grid = new GridData(Path.Combine(configuration.WorkingModelRootDirectory, configuration.ModelGridDataFileName));

            // Lagrangian_x.dat is the template; it is read and never modified, and
            // Lagrangian_1.dat is regenerated from it on every run.
            var dataFileLagInputData = new EnterData(Path.Combine(dataDirectory, "Lagrangian_x.dat"),
                                                FileAccess.Read, true);

            var dataFileLagResultData = new EnterData(Path.Combine(dataDirectory, "Lagrangian_1.dat"),
                                                FileAccess.Write, true);

            // Get the general part of the lagrangian experience - do not change this part (xMohid)
            var generalInfodataPoints = new List<string>();
            // The general block is copied unchanged; only the origin blocks depend on vessel
            // positions.
            dataFileLagInputData.GetDataBlock("<BeginGeneralKeywords>", "<EndGeneralKeywords>", ref generalInfodataPoints);

            dataFileLagResultData.WriteLine("<BeginGeneralKeywords>");
            foreach (var line in generalInfodataPoints) dataFileLagResultData.WriteLine(line);
            dataFileLagResultData.WriteLine("<EndGeneralKeywords>");
            dataFileLagResultData.WriteLine("");

            // Get the origins part of the lagrangian experience - change (Name,Positions)  (xMohid)
            var originDataPoints = new List<string>();
            // The single origin block from the template is repeated once for each accepted vessel.
            dataFileLagInputData.GetDataBlock("<BeginOrigin>", "<EndOrigin>", ref originDataPoints);


            // Add entries for each Vehicles on the sea on the given Cluster
            foreach (VehiclePosition position in view.VehiclesPositions)
            {
                // Positions outside the grid envelope get no origin.
                if (!grid.Grid.Envelope.Contains(position.GeoPosition.Coordinate)) continue; // If point is not contained in the grid (envelope) skip the point

                IPoint point = position.GeoPosition;
                var gridPoint = grid.Grid.GetGridPoint(point);
                var gridDataPoint = grid.GetGridDataPoint(gridPoint);


                // Points on the grid boundary are also skipped.
                if (GridDataHandler.GridPointOnBoundary(grid.Grid, gridPoint)) // If gridpoint is on the border of the Bathymetry skip it!
                {
                    continue;
                }


                // A shallow point is moved to the nearest cell centre deeper than MinWaterDepth.
                // First() throws if no cell is deep enough, and createLagrangianFile then fails
                // and the run is aborted.
                if (gridDataPoint.Value < configuration.MinWaterDepth)
                {
                    point =
                        grid.MappedGridDataPoints.Where(x => x.Value > configuration.MinWaterDepth).OrderBy(
                            x => x.CenterPoint.Distance(point)).First().CenterPoint;
                }


                dataFileLagResultData.WriteLine(""); // Start new origin
                dataFileLagResultData.WriteLine("<BeginOrigin>");
                foreach (var actual in originDataPoints)
                {
                    // Name, coordinate and oil time series lines are written in their replaced form,
                    // every other template line as it is.
                    if (actual.Trim().StartsWith("ORIGIN_NAME"))
                        dataFileLagResultData.WriteLine("ORIGIN_NAME", position.Vehicle.UniqueIdentification);
                    else if (actual.Trim().StartsWith("POSITION_COORDINATES"))
                        dataFileLagResultData.WriteLine("POSITION_COORDINATES", point.X.ToString("N6", CultureInfo.InvariantCulture) + "  " + point.Y.ToString("N6", CultureInfo.InvariantCulture));

                    // The oil time series is keyed by the vessel identifier, the same value used
                    // for ORIGIN_NAME.
                    else if (actual.Trim().StartsWith("OIL_TIMESERIE"))
                        dataFileLagResultData.WriteLine("OIL_TIMESERIE", position.Vehicle.UniqueIdentification);
                    else
                        dataFileLagResultData.WriteLine(actual);

                }
                dataFileLagResultData.WriteLine("<EndOrigin>");
                dataFileLagResultData.WriteLine("");
            }
            // Save comes before Dispose; an exception earlier in the method skips both, and
            // neither file is closed.
            dataFileLagResultData.Save();

            // Closing files
            dataFileLagInputData.Dispose();
            dataFileLagResultData.Dispose();
        }
        #endregion
        #endregion
    }
}
