/*
 * Imports a packaged TORRENIA data set into the hydraulic-structures database.
 * DeployTorreniaDatabase unzips the archive into a temporary folder and then, according to its
 * import flags, runs a fixed sequence of steps. Most steps open their own session scope, read one
 * file from that folder and save or update entities. Parameters, scenarios, the subsystem, crop
 * groups, irrigation methods and tariffs created by the parameter steps are looked up by name in
 * later steps, so the topology and irrigation-unit steps depend on them already being stored.
 * Geometries are reprojected to WGS 1984 through two lazily built transformations kept in static
 * fields.
 */
namespace CalviNor.HydraulicStructures.Business
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.IO;
    using System.Linq;
    using System.Text;

    using CalviNor.HydraulicStructures.DAL;
    using CalviNor.HydraulicStructures.Domain;
    using CalviNor.Shared.Business;
    using CalviNor.Shared.DAL;
    using CalviNor.Shared.Domain;
    using CalviNor.Utils;

    using Common.Logging;

    using DotSpatial.Projections;

    using GeoAPI.Geometries;

    using ICSharpCode.SharpZipLib.Zip;

    using NetTopologySuite.Geometries;
    using NetTopologySuite.IO;

    using PT.FrameworkIntegration.DAL;

    using SharpMap.Converters.WellKnownText;
    using SharpMap.Data;
    using SharpMap.Data.Providers;

    using GeometryFactory = NetTopologySuite.Geometries.GeometryFactory;

    #endregion

    public static partial class TorreniaHandler
    {
        /// <summary>
        /// Shared logger for every step; most matching problems in the import are written here
        /// rather than thrown.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(TorreniaHandler));

        /// <summary>
        /// Cache behind FromD73IGeoEToWGS84; stays null until the property is first read.
        /// </summary>
        private static DotSpatial.Projections.CoordinateTransformation _fromD73IGeoEToWGS84 = null;

        /// <summary>
        /// Cache behind FromETRS89ToWGS84; stays null until the property is first read, and then
        /// serves every geometry conversion in ImportAreasInscritas.
        /// </summary>
        private static DotSpatial.Projections.CoordinateTransformation _fromETRS89ToWGS84 = null;

        /// <summary>
        /// Builds the transformation on first access and returns the same instance afterwards. The
        /// source projection comes from a Proj4 string and the target is geographic WGS 1984.
        /// </summary>
        public static DotSpatial.Projections.CoordinateTransformation FromD73IGeoEToWGS84
        {
            get
            {
                // Only the first read pays for parsing the Proj4 string; later reads return the
                // cached object.
                if (_fromD73IGeoEToWGS84 == null)
                {
                    _fromD73IGeoEToWGS84 = new DotSpatial.Projections.CoordinateTransformation();
                    // The source is a transverse Mercator definition with its own ellipsoid axes,
                    // taken exactly as written in the Proj4 string.
                    _fromD73IGeoEToWGS84.Source = ProjectionInfo.FromProj4String(@" +x_0=200103 +y_0=299822 +lat_0=39.6666666666667 +lon_0=-8.13190611111111 +proj=tmerc +a=6378388 +b=6356911.94612795 +no_defs");
                    _fromD73IGeoEToWGS84.Target = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984;
                }

                return _fromD73IGeoEToWGS84;
            }
        }

        /// <summary>
        /// Same lazy pattern as FromD73IGeoEToWGS84. ImportAreasInscritas passes the Source and
        /// Target of this transformation to GeometryTransform.TransformGeometry for every new
        /// irrigation unit and cultivated area.
        /// </summary>
        public static DotSpatial.Projections.CoordinateTransformation FromETRS89ToWGS84
        {
            get
            {
                if (_fromETRS89ToWGS84 == null)
                {
                    _fromETRS89ToWGS84 = new DotSpatial.Projections.CoordinateTransformation();
                    // Transverse Mercator on the GRS80 ellipsoid with zero false easting and
                    // northing, as given by the Proj4 string.
                    _fromETRS89ToWGS84.Source = ProjectionInfo.FromProj4String(@"+x_0=0 +y_0=0 +lat_0=39.6682583333333 +lon_0=-8.13310833333333 +proj=tmerc +ellps=GRS80 +no_defs");
                    _fromETRS89ToWGS84.Target = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984;
                }

                return _fromETRS89ToWGS84;
            }
        }

        /// <summary>
        /// Runs the whole import. The order of the blocks matters: parameters and scenarios must
        /// exist before boundary conditions and water consumers are read, tariffs before they are
        /// associated, and crop groups and irrigation methods before plant water needs and
        /// inscriptions. Each progress report pairs a percentage with a text; a step announces
        /// itself, then reports "\tOK\n" once it returns. An exception from any step other than the
        /// equipped-area import propagates to the caller, and the temporary folder is then left in
        /// place.
        /// </summary>
        public static void DeployTorreniaDatabase(string filename, bool importParameters, bool importTopology, bool importIrrigationUnits, bool deleteExistingIrrigationUnits, IProgress<Tuple<int, string>> progress, System.Threading.CancellationToken cts)
        {
            // The archive must be extracted first because every later step reads its files from
            // the returned folder.
            progress.Report(new Tuple<int, string>(5, "Extracting ZIP file:"));
            String temporaryWorkingFolder = extractZipToFolder(filename);

            // extractZipToFolder returns null on any exception, so nothing else runs when
            // extraction fails.
            if (string.IsNullOrEmpty(temporaryWorkingFolder))
            {
                progress.Report(new Tuple<int, string>(6, "\tFail\n"));
                return;
            }
            else
            {
                progress.Report(new Tuple<int, string>(6, "\tOK\n"));
            }

            // Creates the TORRENIA station, the named parameters, the scenarios and a new
            // SubSystem. setupSubSystem takes the first stored SubSystem, so a database with none
            // needs this step to have run at least once.
            if(importParameters)
            {
                progress.Report(new Tuple<int, string>(10, "Creating Parameters and Scenarios:"));
                createParametersAndSimulationScenarios();
                progress.Report(new Tuple<int, string>(11, "\tOK\n"));
            }

            // The topology steps run as one group: the reservoirs, channels and flow-control
            // structures must be stored before boundary conditions and consumers can be matched to
            // their monitoring stations and containers.
            if (importTopology)
            {
                progress.Report(new Tuple<int, string>(15, "Creating Reservoirs, Channels, etc:"));
                // Reads Reservoirs_TORRENIA.dat, Channels.dat, FlowControl.dat and the reservoir
                // shapefile from the extracted folder.
                setupSubSystem(temporaryWorkingFolder);
                progress.Report(new Tuple<int, string>(16, "\tOK\n"));

                progress.Report(new Tuple<int, string>(20, "Importing Boundary Conditions:"));
                // Overwrites the values of existing boundary-condition series; it throws if a
                // station lacks a series for a parameter and scenario.
                importReservoirBoundaryConditions(temporaryWorkingFolder);
                progress.Report(new Tuple<int, string>(21, "\tOK\n"));

                progress.Report(new Tuple<int, string>(25, "Importing Water Consumer:"));
                // Creates one GenericWaterConsumer per series in the three consumer files.
                importWaterConsumers(temporaryWorkingFolder);
                progress.Report(new Tuple<int, string>(26, "\tOK\n"));

                progress.Report(new Tuple<int, string>(30, "Associating Water Consumer:"));
                // Renames the consumers just created; it runs after importWaterConsumers because
                // it only changes names that are already stored.
                associateGenericWaterConsumer();
                progress.Report(new Tuple<int, string>(31, "\tOK\n"));
            }

            // Tariffs are imported after the topology group, but associateEnergyTariffs below
            // needs them, so running topology without parameters requires the tariffs to be in the
            // database already.
            if(importParameters)
            {
                progress.Report(new Tuple<int, string>(35, "Importing Energy Tariffs:"));
                // Reads Schedule.dat into a throwaway SubSystem and saves its schedules and
                // tariffs.
                importTariffs(temporaryWorkingFolder);
                progress.Report(new Tuple<int, string>(36, "\tOK\n"));
            }
            
            // Each pumping station and power plant gets a tariff found by exact name; Single
            // throws if that tariff is missing or appears twice.
            if (importTopology)
            {
                progress.Report(new Tuple<int, string>(40, "Associating Energy Tariffs:"));
                // Runs after importTariffs so the tariff names it looks up exist when both flags
                // are set.
                associateEnergyTariffs();
                progress.Report(new Tuple<int, string>(41, "\tOK\n"));
            }

            // Crop groups must be stored before importPlantWaterNeeds, which attaches each
            // water-needs series to the crop group whose RepresentativeCulture equals the series
            // name.
            if (importParameters)
            {
                progress.Report(new Tuple<int, string>(50, "Importing Crop Groups:"));
                // Each line of CropGroup.dat is one crop group followed by its crops, separated by
                // semicolons.
                importCropGroups(Path.Combine(temporaryWorkingFolder, "CropGroup.dat"));
                progress.Report(new Tuple<int, string>(51, "\tOK\n"));

                progress.Report(new Tuple<int, string>(55, "Importing Irrigation Methods:"));
                importIrrigationMethods(Path.Combine(temporaryWorkingFolder, "IrrigationMethod.dat"));
                progress.Report(new Tuple<int, string>(56, "\tOK\n"));

                progress.Report(new Tuple<int, string>(60, "Importing Plant Water Needs:"));
                // Reads the four WaterNeeds*.srm files, one for each WaterNeeds scenario.
                importPlantWaterNeeds(temporaryWorkingFolder);
                progress.Report(new Tuple<int, string>(61, "\tOK\n"));
            }

            // Irrigation units depend on irrigation methods and crops imported in the parameter
            // block; ImportAreasInscritas uses Single on irrigation methods and throws when a
            // method is not found.
            if (importIrrigationUnits)
            {

                // Cultivated areas and irrigation units are deleted in their own scope and flushed
                // before anything is imported, so the import starts from no irrigation units.
                if (deleteExistingIrrigationUnits)
                {
                    _logger.Info("Deleting Irrigation Units");

                    progress.Report(new Tuple<int, string>(65, "Deleting Irrigation Units: "));
                    removeIrrigationUnits();
                    progress.Report(new Tuple<int, string>(66, "\tOK\n"));

                    _logger.Info("Deleted Irrigation Units");
                }

                // Only the equipped-area import is wrapped: a failure there is logged, reported as
                // "\tFail\n" and ends the method, so inscriptions and water-consumer links are not
                // attempted and the temporary folder is not removed.
                try
                {
                    _logger.Info("Importing Equipped Areas");

                    progress.Report(new Tuple<int, string>(70, "Importing Equipped Areas: "));
                    // Passes two shapefiles from the Shapes subfolder of the extracted archive.
                    ImportEquipedAreas(Path.Combine(Path.Combine(temporaryWorkingFolder, "Shapes"), "areas_a_taxar.shp"), Path.Combine(Path.Combine(temporaryWorkingFolder, "Shapes"), "areas_equipadas_e_a_equipar_futuras.shp"));
                    progress.Report(new Tuple<int, string>(76, "\tOK\n"));

                    _logger.Info("Imported Equipped Areas");
                }
                catch (Exception e)
                {
                    _logger.Error("Error occured during Importing Equipped Areas", e);
                    progress.Report(new Tuple<int, string>(6, "\tFail\n"));
                    return;
                }

                // Reads inscriptions from the database on a PostgreSQL server or from
                // areas_inscritas.shp otherwise, and turns them into cultivated areas under the
                // irrigation units.
                progress.Report(new Tuple<int, string>(80, "Importing Inscriptions: "));
                ImportAreasInscritas(Path.Combine(Path.Combine(temporaryWorkingFolder, "Shapes"), "areas_inscritas.shp"));
                progress.Report(new Tuple<int, string>(81, "\tOK\n"));

                progress.Report(new Tuple<int, string>(85, "Associating Water Consumer: "));
                // Each line of LigacaoBlocoRegaWaterConsumer.dat links a sub-block to a reservoir
                // or channel reach that becomes its Source.
                AssociatedIrrigationWaterConsumer(Path.Combine(temporaryWorkingFolder, "LigacaoBlocoRegaWaterConsumer.dat"));
                progress.Report(new Tuple<int, string>(86, "\tOK\n"));
            }

            // Reached on every successful path; cleanTempFolder logs its own errors and does not
            // throw, so a delete failure still ends with "IMPORT COMPLETE".
            progress.Report(new Tuple<int, string>(90, "Deleting Temporary Files: "));
            cleanTempFolder(temporaryWorkingFolder);
            progress.Report(new Tuple<int, string>(99, "\tOK\n"));

            progress.Report(new Tuple<int, string>(100, "\n--- IMPORT COMPLETE ---"));
        }

        /// <summary>
        /// Creates the reference data the other steps look up by name. The monitoring station and
        /// each parameter are created only when missing, and the seven scenarios only when no
        /// scenario exists at all. A new "TORRENIA" SubSystem is saved on every call, with no check
        /// for an existing one.
        /// </summary>
        private static void createParametersAndSimulationScenarios()
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                ISharedDAL biDAL = new SharedDAL(scope);
                IList<MonitoringStation> monitoringStations = biDAL.MonitoringStation.GetByType(MonitoringStation.MonitoringStationTypes.WaterStructure);
                // Only stations of type WaterStructure are checked, so a station named TORRENIA of
                // another type does not stop this one from being created.
                if (!monitoringStations.Where(s => s.Name == "TORRENIA").Any())
                {
                    scope.Save(new MonitoringStation("TORRENIA", MonitoringStation.MonitoringStationTypes.WaterStructure));
                }

                // SingleOrDefault throws if two stored parameters share one of these names, so
                // names must stay unique for the import to run.
                var parameters = biDAL.Parameter.GetAll();
                var waterNeedsParam = parameters.Where(p => p.Name == "Plant Water Needs").SingleOrDefault();
                var evapoParam = parameters.Where(p => p.Name == "Evaporação").SingleOrDefault();
                var runoffParam = parameters.Where(p => p.Name == "Escoamento").SingleOrDefault();
                var caudalEcologicoParam = parameters.Where(p => p.Name == "Caudal Ecológico").SingleOrDefault();
                var domesticDemParam = parameters.Where(p => p.Name == "Domestic Water Consumer").SingleOrDefault();
                var industrialDemParam = parameters.Where(p => p.Name == "Industrial Water Consumer").SingleOrDefault();
                var otherDemParam = parameters.Where(p => p.Name == "Other Water Consumer").SingleOrDefault();
                var precipParam = parameters.Where(p => p.Name == "Precipitação").SingleOrDefault();

                // Plant Water Needs is the only parameter created with a unit, "mm/month".
                // Evaporação uses the one-argument constructor, unlike the others.
                if (waterNeedsParam == null)
                    scope.Save(new Parameter("Plant Water Needs", "Plant Water Needs", "mm/month", true, "N5"));

                if (evapoParam == null)
                    scope.Save(new Parameter("Evaporação"));

                if (runoffParam == null)
                    scope.Save(new Parameter("Escoamento", "Escoamento", String.Empty, true, "N10"));

                if (caudalEcologicoParam == null)
                    scope.Save(new Parameter("Caudal Ecológico", "Caudal Ecológico", String.Empty, true, "N10"));

                if (domesticDemParam == null)
                    scope.Save(new Parameter("Domestic Water Consumer", "Domestic Water Consumer", String.Empty, true, "N10"));

                if (industrialDemParam == null)
                    scope.Save(new Parameter("Industrial Water Consumer", "Industrial Water Consumer", String.Empty, true, "N10"));

                if (otherDemParam == null)
                    scope.Save(new Parameter("Other Water Consumer", "Other Water Consumer", String.Empty, true, "N10"));

                if (precipParam == null)
                    scope.Save(new Parameter("Precipitação", "Precipitação", String.Empty, true, "N10"));


                // Scenarios are created only when the table is empty; if some already exist, none
                // of these are added, even when one of the names used later is missing.
                if (biDAL.SimulationScenario.GetAll().Count == 0)
                {
                    scope.Save(new SimulationScenario("Dry", "Simulation scenario for plant water needs: 80%", SimulationScenario.SimulationScenarioTypes.WaterNeeds));
                    scope.Save(new SimulationScenario("Normal", "Simulation scenario for plant water needs: 50%", SimulationScenario.SimulationScenarioTypes.WaterNeeds));
                    scope.Save(new SimulationScenario("Wet", "Simulation scenario for plant water needs: 20%", SimulationScenario.SimulationScenarioTypes.WaterNeeds));
                    scope.Save(new SimulationScenario("Average Real", "Simulation scenario for plant water needs: Average Real for an year", SimulationScenario.SimulationScenarioTypes.WaterNeeds));

                    scope.Save(new SimulationScenario("Dry", "Simulation scenario for Dry Weather Conditions: 20%", SimulationScenario.SimulationScenarioTypes.WeatherConditions));
                    scope.Save(new SimulationScenario("Normal", "Simulation scenario for Normal Weather Conditions: 50%", SimulationScenario.SimulationScenarioTypes.WeatherConditions));
                    scope.Save(new SimulationScenario("Wet", "Simulation scenario for Wet Weather Conditions: 80%", SimulationScenario.SimulationScenarioTypes.WeatherConditions));
                }

                // Saved unconditionally, so each call adds another SubSystem row; setupSubSystem
                // always uses the first one returned.
                SubSystem subSystem = new SubSystem("TORRENIA", "TORRENIA Sub System");
                scope.Save(subSystem);

                scope.Flush();
            }
        }

        /// <summary>
        /// Extracts the archive into ApplicationTempFolder\TORRENIA Setup\Setup, creating both
        /// folder levels when absent, and returns that path. Any exception, such as a missing or
        /// unreadable archive, is logged and turned into a null return.
        /// </summary>
        private static String extractZipToFolder(String filename)
        {
            try
            {
                // The folder name is fixed, so each run extracts into the same place.
                String tempFolder = Path.Combine(ConfigurationBase.ApplicationTempFolder, "TORRENIA Setup");
                if (!Directory.Exists(tempFolder))
                    Directory.CreateDirectory(tempFolder);

                // The nested "Setup" folder is the one returned and later deleted by
                // cleanTempFolder; the parent "TORRENIA Setup" folder is kept.
                tempFolder = Path.Combine(tempFolder, "Setup");
                if (!Directory.Exists(tempFolder))
                    Directory.CreateDirectory(tempFolder);

                // FastZip extracts the whole archive, including subfolders such as Shapes, into
                // tempFolder.
                FastZip fastZip = new FastZip();
                fastZip.ExtractZip(filename, tempFolder, "");
                return tempFolder;
            }
            catch (Exception ex)
            {
                // Callers test for null or empty to detect this failure.
                _logger.Error("Error extracting ZIP", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the network from the extracted data files in one scope. Reservoirs, then
        /// channels, then flow-control structures are read into an in-memory SubSystem, moved onto
        /// the stored SubSystem and saved, with a flush after each kind so each group is written
        /// before the next is read and saved.
        /// </summary>
        private static void setupSubSystem(String temporaryWorkingFolder)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                IHydraulicStructuresDAL hydDAL = new HydraulicStructuresDAL(scope);
                SubSystem importedSubSystem = new SubSystem();

                // Indexing [0] throws when no SubSystem is stored;
                // createParametersAndSimulationScenarios saves one.
                SubSystem subSystem = hydDAL.SubSystem.GetAll()[0];
                string path = Path.Combine(temporaryWorkingFolder, "Reservoirs_TORRENIA.dat");
                // importedSubSystem is only a container for the parsed objects; it is never saved
                // itself.
                CalviNor.HydraulicStructures.Business.Modules.ModuleReservoir.ReadReservoirDataFile(importedSubSystem, path);

                applyRealGeometryToReservoirs(importedSubSystem, Path.Combine(temporaryWorkingFolder, @"Shapes\HIDR_ALBUFEIRAS.shp"));

                // Each reservoir is moved onto the stored SubSystem before saving, so it ends up
                // under that SubSystem and not under the unsaved container.
                foreach (ValleyDamedReservoir damedReservoir in importedSubSystem.ValleyDamedReservoirsInSubSystem)
                {
                    damedReservoir.SubSystem = subSystem;
                    scope.SaveOrUpdate(damedReservoir);

                    // Called per reservoir after its save. importReservoirBoundaryConditions later
                    // needs exactly one existing series per station, parameter and scenario.
                    HydraulicStructuresHandler.InitializeReservoirBoundaryConditions(scope, damedReservoir);
                }
                scope.Flush();
                
                // Channels are read after the reservoir flush, and each reach inside a channel is
                // moved onto the stored SubSystem as well as the channel itself.
                CalviNor.HydraulicStructures.Business.Modules.ModuleChannel.ReadChannelDataFile(importedSubSystem, Path.Combine(temporaryWorkingFolder, "Channels.dat"));
                foreach (Channel channel in importedSubSystem.ChannelsInSubSystem)
                {
                    channel.SubSystem = subSystem;
                    
                    // Reaches are assigned one by one because setting channel.SubSystem does not
                    // change the reaches' own SubSystem property.
                    foreach(ChannelReach reach in channel.Reaches)
                    {
                        reach.SubSystem = subSystem;
                    }
                    
                    scope.SaveOrUpdate(channel);
                }
                scope.Flush();

                // Connectors are read after the channel flush. Pumps and turbines hang off their
                // station or plant and get the SubSystem explicitly, like channel reaches.
                CalviNor.HydraulicStructures.Business.Modules.ModuleFlowControlStructure.ReadFlowControlDataFile(importedSubSystem, Path.Combine(temporaryWorkingFolder, "FlowControl.dat"));
                foreach (WaterObjectConnector woc in importedSubSystem.WaterObjectConnectores)
                {
                    woc.SubSystem = subSystem;

                    // A connector that is neither a pumping station nor a power plant only gets
                    // its own SubSystem set.
                    if (woc is PumpingStation)
                    {
                        foreach (Pump pump in ((PumpingStation)woc).Pumps)
                        {
                            pump.SubSystem = subSystem;
                        }
                    }
                    if (woc is PowerPlant)
                    {
                        foreach (Turbine turbine in ((PowerPlant)woc).Turbines)
                        {
                            turbine.SubSystem = subSystem;
                        }
                    }

                    // Saving the connector is the only save in this loop; the pumps and turbines
                    // have no separate save here.
                    scope.SaveOrUpdate(woc);
                }
                scope.Flush();
            }
        }

        /// <summary>
        /// Removes the extraction folder. Any error is logged and swallowed, so the import still
        /// reports completion.
        /// </summary>
        private static void cleanTempFolder(String temporaryWorkingFolder)
        {
            try
            {
                String[] files = Directory.GetFiles(temporaryWorkingFolder);
                foreach (String f in files)
                {
                    // File.Delete fails on read-only files, so each top-level file is reset to
                    // Normal before deletion.
                    File.SetAttributes(f, FileAttributes.Normal);
                    File.Delete(f);
                }

                // The recursive delete removes subfolders such as Shapes; files inside them do not
                // get the attribute reset above.
                Directory.Delete(temporaryWorkingFolder, true);
            }
            catch(Exception e)
            {
                _logger.Error("Error cleaning temp dir", e);
            }
        }

        /// <summary>
        /// Overwrites the values of the reservoir boundary-condition series that already exist for
        /// each station. Runoff, rain and ecological flow are imported once per WeatherConditions
        /// scenario (Wet, Normal, Dry), and evaporation once with no scenario. Each scenario is
        /// looked up by name and type. The scope is flushed after each parameter group.
        /// </summary>
        private static void importReservoirBoundaryConditions(String temporaryWorkingFolder)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var biDAL = new SharedDAL(scope);

                // A factor of 1f/1 is simply 1, so runoff values are stored unchanged.
                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"AlbufeirasHumido.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Wet" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Escoamento"),
                    1f/1);

                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"AlbufeirasMedio.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Normal" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Escoamento"),
                    1f/1);

                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"AlbufeirasSeco.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Dry" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Escoamento"),
                    1f / 1);

                // The flush writes the runoff changes before the rain files are processed.
                scope.Flush();

                // The divisor is 1000 × 30 × 24 × 60 × 60 = 2,592,000,000, that is 1000 times the
                // seconds in a 30-day month; a file value of 100 is stored as about 3.86e-8.
                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"RainHumido.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Wet" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Precipitação"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"RainMedio.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Normal" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Precipitação"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"RainSeco.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Dry" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Precipitação"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();

                // A null scenario makes the lookup match the series whose SimulationScenario is
                // null, so evaporation has one series per station that does not depend on the
                // scenario.
                extractTimeSeriesFilesWithMonitoringStations(scope, Path.Combine(temporaryWorkingFolder, @"Evaporation.srm"),
                    null,
                    biDAL.Parameter.GetByName("Evaporação"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();

                // The Wet and Normal scenarios both read CaudalEcologico.srm, so they receive
                // identical ecological-flow values; only Dry has a file of its own.
                extractTimeSeriesFilesWithMonitoringStations(scope,
                    Path.Combine(temporaryWorkingFolder, @"CaudalEcologico.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Wet" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Caudal Ecológico"),
                    1f/1);
                
                extractTimeSeriesFilesWithMonitoringStations(scope,
                    Path.Combine(temporaryWorkingFolder, @"CaudalEcologico.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Normal" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Caudal Ecológico"),
                    1f/1);

                // A factor of 1 leaves the ecological-flow values as they are in the file.
                extractTimeSeriesFilesWithMonitoringStations(scope,
                    Path.Combine(temporaryWorkingFolder, @"CaudalEcologicoDry.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Dry" && x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions),
                    biDAL.Parameter.GetByName("Caudal Ecológico"),
                    1f / 1);

                scope.Flush();

            }
        }

        /// <summary>
        /// Creates a GenericWaterConsumer for every series in the domestic, industrial and other
        /// consumer files, with the scope flushed after each file. No scenario is set on these
        /// series.
        /// </summary>
        private static void importWaterConsumers(String temporaryWorkingFolder)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var biDAL = new SharedDAL(scope);

                // The consumer type comes from the series name, not from the parameter passed
                // here; the parameter only tags the stored series.
                extractTimeSeriesFilesGenericWaterConsumer(scope, Path.Combine(temporaryWorkingFolder, @"DomesticWaterConsumer.srm"),
                    null,
                    biDAL.Parameter.GetByName("Domestic Water Consumer"));

                scope.Flush();

                extractTimeSeriesFilesGenericWaterConsumer(scope, Path.Combine(temporaryWorkingFolder, @"IndustrialWaterConsumer.srm"),
                    null,
                    biDAL.Parameter.GetByName("Industrial Water Consumer"));

                scope.Flush();

                extractTimeSeriesFilesGenericWaterConsumer(scope, Path.Combine(temporaryWorkingFolder, @"OtherWaterConsumer.srm"),
                    null,
                    biDAL.Parameter.GetByName("Other Water Consumer"));

                scope.Flush();
            }
        }

        /// <summary>
        /// Stores one water-needs series per crop group for each WaterNeeds scenario. The files are
        /// mapped by name: WaterNeeds20 → Wet, WaterNeeds50 → Normal, WaterNeeds80 → Dry,
        /// WaterNeedsReais → Average Real. All use the same conversion factor as the rain series.
        /// </summary>
        private static void importPlantWaterNeeds(String temporaryWorkingFolder)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var biDAL = new SharedDAL(scope);

                // SingleOrDefault returns null when the scenario is missing, and the series would
                // then be saved with no scenario; a duplicate name and type pair throws.
                extractTimeSeriesFilesWithParameters(scope,
                    Path.Combine(temporaryWorkingFolder, @"WaterNeeds20.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Wet" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds),
                    biDAL.Parameter.GetByName("Plant Water Needs"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();
                
                extractTimeSeriesFilesWithParameters(scope,
                    Path.Combine(temporaryWorkingFolder, @"WaterNeeds50.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Normal" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds),
                    biDAL.Parameter.GetByName("Plant Water Needs"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();
                
                extractTimeSeriesFilesWithParameters(scope,
                    Path.Combine(temporaryWorkingFolder, @"WaterNeeds80.srm"),
                    biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Dry" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds),
                    biDAL.Parameter.GetByName("Plant Water Needs"),
                    1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();

                // "Average Real" is one of the four WaterNeeds scenarios created only when the
                // scenario table starts empty.
                extractTimeSeriesFilesWithParameters(scope,
                Path.Combine(temporaryWorkingFolder, @"WaterNeedsReais.srm"),
                biDAL.SimulationScenario.GetAllQueryable().SingleOrDefault(x => x.Name == "Average Real" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds),
                biDAL.Parameter.GetByName("Plant Water Needs"),
                1d / (1000d * 30 * 24 * 60 * 60));

                scope.Flush();
            }
        }
        
        /// <summary>
        /// Assigns tariffs by fixed name. The Alqueva pumping station gets the AT pumping tariff,
        /// every other station the MT pumping tariff, and every power plant the AT production
        /// tariff.
        /// </summary>
        private static void associateEnergyTariffs()
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                var tariffs = dalHydraulicStructures.EnergyTariff.GetAll();

                foreach (PumpingStation pumpingStation in dalHydraulicStructures.PumpingStation.GetAll())
                {
                    // Both sides go through RemoveAccents, so the station name matches whether or
                    // not it is stored with accents; the case must still match.
                    if (CultureManager.RemoveAccents(pumpingStation.Name) == CultureManager.RemoveAccents("Estação Elevatória do Alqueva"))
                        pumpingStation.EnergyTariff = tariffs.Where(er => er.Name == "Consumo de Energia Bombas AT").Single();
                    else
                        pumpingStation.EnergyTariff = tariffs.Where(er => er.Name == "Consumo de Energia Bombas MT").Single();

                    scope.SaveOrUpdate(pumpingStation);
                }

                // All power plants share one tariff, with no check by name.
                foreach (PowerPlant powerPlant in dalHydraulicStructures.PowerPlant.GetAll())
                {
                    powerPlant.EnergyTariff = tariffs.Where(er => er.Name == "Produção Energia AT").Single();
                    scope.SaveOrUpdate(powerPlant);
                }
            }
        }

        /// <summary>
        /// Renames six specific non-irrigation consumers. The name is chosen from the current name
        /// combined with the generic consumer type, for example "Alb. Roxo" plus Industrial becomes
        /// "Consumo industrial Roxo". A consumer that matches none of the pairs keeps its name but
        /// is still saved.
        /// </summary>
        private static void associateGenericWaterConsumer()
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                // Only non-irrigation consumers are loaded, and each is cast to
                // GenericWaterConsumer below; any other subtype in that set would make the cast
                // throw InvalidCastException.
                foreach (WaterConsumer item in dalHydraulicStructures.WaterConsumer.GetAllQueryable().Where(x => x.WaterConsumerType != WaterConsumer.WaterConsumerTypes.Irrigation))
                {
                    // "Alb. Roxo" appears three times and is told apart only by its type
                    // (Domestic, Industrial or Sines).
                    if (item.Name == "Alb. Alvito" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Domestic)
                        item.Name = "Consumo doméstico Alvito";
                    else if (item.Name == "Alb. Monte Novo" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Domestic)
                        item.Name = "Consumo doméstico Monte Novo";
                    else if (item.Name == "Alb. Roxo" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Domestic)
                        item.Name = "Consumo doméstico Roxo";
                    else if (item.Name == "Alb. Odivelas" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Industrial)
                        item.Name = "Consumo industrial Odivelas";
                    else if (item.Name == "Alb. Roxo" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Industrial)
                        item.Name = "Consumo industrial Roxo";
                    else if (item.Name == "Alb. Roxo" && ((GenericWaterConsumer)item).GenericConsumerType == GenericWaterConsumer.GenericConsumerTypes.Sines)
                        item.Name = "Consumo Sines";

                    // Saved on every pass, even when no branch changed the name.
                    scope.SaveOrUpdate(item);
                }
            }
        }

        /// <summary>
        /// Reads an ASCII time-series file and copies its values, multiplied by conversionFactor,
        /// into series already stored in the database. Each file series is matched to a station by
        /// name and then to exactly one stored series for that station, parameter and scenario.
        /// Nothing is created here, so Single throws when the stored series is missing or
        /// duplicated.
        /// </summary>
        private static void extractTimeSeriesFilesWithMonitoringStations(ISessionScope scope, string filename, SimulationScenario scenario, Parameter parameter, double conversionFactor = 1)
        {
            ISharedDAL biDAL = new SharedDAL(scope);
            IList<TimeSeries> tsList = TimeSeriesHandler.GetFromASCIIFile(filename);

            foreach (TimeSeries ts in tsList)
            {
                // The station name is the file's ParameterName with underscores turned into
                // spaces, e.g. "Alb_Roxo" becomes "Alb Roxo"; only WaterStructure stations are
                // searched.
                MonitoringStation ms = biDAL.MonitoringStation.GetByNameAndType(ts.ParameterName.Replace('_', ' '), MonitoringStation.MonitoringStationTypes.WaterStructure);

                TimeSeries monitoringStationTimeSerie = null;

                // Scenarios are compared by ID; with a null scenario, the branch below matches
                // only series that have no scenario.
                if (scenario != null)
                    monitoringStationTimeSerie = biDAL.TimeSeries.GetAllQueryable().Where(x => x.Parameter == parameter && x.MonitoringStation == ms && x.SimulationScenario.ID == scenario.ID).Single();
                else
                    monitoringStationTimeSerie = biDAL.TimeSeries.GetAllQueryable().Where(x => x.Parameter == parameter && x.MonitoringStation == ms && x.SimulationScenario == null).Single();

                // The loop runs over the file's value count, so the stored series must have at
                // least that many values; any extra stored values keep their old numbers.
                for (int i = 0; i < ts.Values.Count; i++)
                {
                    monitoringStationTimeSerie.Values[i].Value = ts.Values[i].Value * conversionFactor;
                }

                scope.SaveOrUpdate(monitoringStationTimeSerie);
            }
        }
        
        /// <summary>
        /// Turns each series in a consumer file into a new GenericWaterConsumer. The series is
        /// tagged with the parameter and scenario, attached to the monitoring station named after
        /// it, and set as the consumer's flow. The consumer is then linked to the water container
        /// of the same name.
        /// </summary>
        private static void extractTimeSeriesFilesGenericWaterConsumer(ISessionScope scope, string filename, SimulationScenario scenario, Parameter parameter)
        {
            ISharedDAL biDAL = new SharedDAL(scope);
            IHydraulicStructuresDAL hydDAL = new HydraulicStructuresDAL(scope);
            IList<TimeSeries> tsList = TimeSeriesHandler.GetFromASCIIFile(filename);

            foreach (TimeSeries ts in tsList)
            {
                // The station lookup uses the same underscore-to-space rule as the
                // boundary-condition import.
                MonitoringStation ms = biDAL.MonitoringStation.GetByNameAndType(ts.ParameterName.Replace('_', ' '), MonitoringStation.MonitoringStationTypes.WaterStructure);

                ts.Parameter = parameter;
                ts.SimulationScenario = scenario;

                // The series is saved through its station, with no separate save of the series
                // here.
                ms.AddTimeSeries(ts);
                
                scope.SaveOrUpdate(ms);

                // The consumer is named from the series' MonitoringStationName and ParameterName;
                // the rename step later matches on that name.
                GenericWaterConsumer genericWaterConsumer = new GenericWaterConsumer(ts.MonitoringStationName, ts.ParameterName);
                genericWaterConsumer.FlowTimeSeries = ts;

                // The type is chosen by substring, in order: "Domestic", then "Industrial", then
                // "Other" (stored as Sines). A name containing none of them throws
                // NotSupportedException and aborts the rest of the import.
                if (ts.ParameterName.Contains("Domestic"))
                    genericWaterConsumer.GenericConsumerType = GenericWaterConsumer.GenericConsumerTypes.Domestic;
                else if (ts.ParameterName.Contains("Industrial"))
                    genericWaterConsumer.GenericConsumerType = GenericWaterConsumer.GenericConsumerTypes.Industrial;
                else if (ts.ParameterName.Contains("Other"))
                    genericWaterConsumer.GenericConsumerType = GenericWaterConsumer.GenericConsumerTypes.Sines;
                else
                    throw new NotSupportedException("Unknown Water consumer");

                // Matching is by exact name; if no container has that name, Source stays null, and
                // two containers with that name make SingleOrDefault throw.
                genericWaterConsumer.Source = hydDAL.WaterContainer.GetAllQueryable().SingleOrDefault(x => x.Name == genericWaterConsumer.Name);
                
                scope.Save(genericWaterConsumer);
            }
        }

        /// <summary>
        /// Stores each series in a water-needs file as a new series on the TORRENIA monitoring
        /// station and wraps it in a WaterNeeds object. The series is matched to a crop group by
        /// RepresentativeCulture, and its values are multiplied by conversionFactor in place before
        /// saving.
        /// </summary>
        private static void extractTimeSeriesFilesWithParameters(ISessionScope scope, string filename, SimulationScenario scenario, Parameter parameter, double conversionFactor = 1)
        {
            ISharedDAL biDAL = new SharedDAL(scope);
            // All water-needs series go to the single TORRENIA station created by
            // createParametersAndSimulationScenarios.
            MonitoringStation ms = biDAL.MonitoringStation.GetByNameAndType("TORRENIA", MonitoringStation.MonitoringStationTypes.WaterStructure);

            IHydraulicStructuresDAL hydDAL = new HydraulicStructuresDAL(scope);
            var cropGroups = hydDAL.CropGroup.GetAll();
            var waterNeedsList = new List<WaterNeeds>();

            IList<TimeSeries> tsList = TimeSeriesHandler.GetFromASCIIFile(filename);

            foreach (TimeSeries ts in tsList)
            {
                // ParameterName must equal RepresentativeCulture exactly, including case and
                // accents.
                var cropGroup = cropGroups.Where(a => a.RepresentativeCulture == ts.ParameterName).FirstOrDefault();
                if (cropGroup == null)
                {
                    Console.Error.WriteLine("CROP Group Not Found " + ts.ParameterName);
                    // A series whose crop group is missing is skipped, and the series after it
                    // are still imported.
                    continue;
                }

                // waterNeedsList only covers the current file, so each call creates new WaterNeeds
                // objects; within one file, a second series for the same crop group reuses the
                // object and replaces its WaterNeedsValues.
                WaterNeeds wn = waterNeedsList.Where(w => w.CropGroup == cropGroup && w.SimulationScenario == scenario).FirstOrDefault();
                if (wn == null)
                    wn = new WaterNeeds(cropGroup, scenario);

                // These assignments turn the parsed series into a stored one on the TORRENIA
                // station, tagged with the parameter and scenario.
                ts.MonitoringStation = ms;
                ts.Parameter = parameter;
                ts.SimulationScenario = scenario;

                // For example, with the factor 1/2,592,000,000 a value of 259.2 becomes 1e-7.
                for (int i = 0; i < ts.Values.Count; i++)
                {
                    ts.Values[i].Value = ts.Values[i].Value * conversionFactor;
                }

                // The series is saved before the WaterNeeds object that refers to it.
                scope.Save(ts);

                // The reused object is added to waterNeedsList again each time, so the list can
                // hold the same instance more than once; lookups still return it first.
                wn.WaterNeedsValues = ts;
                scope.Save(wn);
                waterNeedsList.Add(wn);
            }
        }
        
        /// <summary>
        /// Merges the groups parsed from CropGroup.dat into the database. A group is found by both
        /// CultureGroup and RepresentativeCulture, and a crop by name; missing ones are created.
        /// Created groups and crops are added to the in-memory lists, so repeated names later in
        /// the file reuse them instead of creating duplicates.
        /// </summary>
        public static void importCropGroups(String filename)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                var cropGroups = dalHydraulicStructures.CropGroup.GetAll();
                var importedCropGroups = loadCropGroupWaterNeedsFromFile(filename);
                var crops = dalHydraulicStructures.Crop.GetAll();

                foreach (var item in importedCropGroups)
                {
                    // Both fields must match; a group with the same CultureGroup but a different
                    // representative crop is treated as new.
                    CropGroup itemDB = cropGroups.Where(ac => ac.CultureGroup == item.CultureGroup && ac.RepresentativeCulture == item.RepresentativeCulture).FirstOrDefault();
                    if (itemDB == null)
                    {
                        itemDB = new CropGroup(item.CultureGroup, item.RepresentativeCulture);
                        scope.SaveOrUpdate(itemDB);
                        cropGroups.Add(itemDB);
                    }

                    // The crops come from the parsed group; each is replaced by the stored crop of
                    // the same name when one exists.
                    foreach (var itemCulture in item.Crops)
                    {
                        // Name matching is exact and case-sensitive.
                        Crop cultureDB = crops.Where(c => c.Name == itemCulture.Name).FirstOrDefault();
                        if (cultureDB == null)
                        {
                            cultureDB = new Crop(itemCulture.Name);
                        }

                        // A crop already in the group is skipped; a new crop is saved only when it
                        // is added to a group here.
                        if (!itemDB.Crops.Contains(cultureDB))
                        {
                            itemDB.AddCrop(cultureDB);
                            scope.SaveOrUpdate(itemDB);
                            scope.SaveOrUpdate(cultureDB);
                            crops.Add(cultureDB);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads IrrigationMethod.dat, one "name;efficiency" pair per line, and saves each method
        /// whose name is not yet stored. An existing method keeps its stored efficiency, and a
        /// repeated name later in the file is skipped because new methods are added to
        /// irrigationMethods.
        /// </summary>
        public static void importIrrigationMethods(String filename)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                var irrigationMethods = dalHydraulicStructures.IrrigationMethod.GetAll();
                var importedIrrigationMethods = new List<IrrigationMethod>();

                // The file is decoded as UTF-7; every line must have a second field, or split[1]
                // throws IndexOutOfRangeException.
                foreach (var line in File.ReadAllLines(filename, Encoding.UTF7))
                {
                    String[] split = line.Split(new char[] { ';' });
                    double value = 0;
                    // TryParse uses the current culture and leaves value at 0 when the text does
                    // not parse, so a bad efficiency is stored as 0 instead of stopping the
                    // import.
                    double.TryParse(split[1], out value);
                    importedIrrigationMethods.Add(new IrrigationMethod(split[0], value));
                }

                // Only names decide whether a method is new; efficiencies are never compared or
                // updated.
                foreach (var item in importedIrrigationMethods)
                {
                    IrrigationMethod itemDB = irrigationMethods.Where(im => im.Name == item.Name).FirstOrDefault();
                    if (itemDB == null)
                    {
                        itemDB = new IrrigationMethod(item.Name, item.Efficiency);
                        scope.SaveOrUpdate(itemDB);
                        irrigationMethods.Add(itemDB);
                    }
                }
            }
        }

        /// <summary>
        /// Parses each semicolon-separated line into a CropGroup whose CultureGroup is the first
        /// field and whose RepresentativeCulture is the second. Every field from the second up to
        /// the one before the last becomes a crop, so the representative culture is also listed as
        /// a crop. For example, "G;R;A;B;" splits into five fields and yields crops R, A and B.
        /// </summary>
        private static IList<CropGroup> loadCropGroupWaterNeedsFromFile(String filename)
        {
            IList<CropGroup> retVal = new List<CropGroup>();

            foreach (String line in File.ReadAllLines(filename, Encoding.UTF7))
            {
                String[] split = line.Split(new char[] { ';' });
                CropGroup cropGroup = new CropGroup(split[0], split[1]);
                // The upper bound Length - 1 leaves out the last field, which is empty when the
                // line ends with ';'.
                for (int i = 1; i < split.Length - 1; i++)
                {
                    cropGroup.AddCrop(new Crop(split[i]));
                }

                retVal.Add(cropGroup);
            }

            return retVal;
        }

        /// <summary>
        /// Parses Schedule.dat into a temporary SubSystem and saves its tariff schedules, then its
        /// tariffs, in one scope. The temporary SubSystem itself is never saved.
        /// </summary>
        private static void importTariffs(String temporaryWorkingFolder)
        {
            String filename = Path.Combine(temporaryWorkingFolder, "Schedule.dat");

            SubSystem importedSubSystem = new SubSystem();

            // The file is parsed before the scope opens, so a parse error leaves the database
            // untouched.
            CalviNor.HydraulicStructures.Business.Modules.ModuleSchedule.ReadScheduleDataFile(importedSubSystem, filename);

            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Schedules are saved before tariffs.
                foreach (EnergyTariffSchedule ets in importedSubSystem.EnergyTariffSchedules)
                {
                    scope.SaveOrUpdate(ets);
                }
                foreach (EnergyTariff et in importedSubSystem.EnergyTariffs)
                {
                    scope.SaveOrUpdate(et);
                }
            }
        }

        /// <summary>
        /// Turns inscription records into cultivated areas attached to irrigation units. Records
        /// come from TORRENIA_DAL when the server is PostgreSQL, otherwise from the given
        /// shapefile. Each new record finds or creates its unit, resolves irrigation method and
        /// crop, and is saved; a record repeating an ID and year already seen adds its area
        /// instead. Invalid records are logged, counted and skipped, and a summary plus lists of
        /// unknown crops and zero-area records are logged at the end.
        /// </summary>
        public static void ImportAreasInscritas(String shapeFileName)
        {
            IList<Inscription> inscriptions = new List<Inscription>();

            #region Import of Shapefiles

            // On PostgreSQL the shapefile path is ignored and the columns are read by position
            // from the database rows.
            if (PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.IsPgSqlServer)
            {
                var dalTORRENIA = new TORRENIA_DAL();
                var areasInscritas = dalTORRENIA.GetAllAreasInscritas();
                foreach (var line in areasInscritas)
                {
                    Inscription ins = new Inscription();
                    ins.AreaInHa = Convert.ToDouble(line[0]);
                    ins.Perimeter = Convert.ToString(line[1]);
                    ins.Block = Convert.ToString(line[2]);
                    ins.Crop = Convert.ToString(line[3]);
                    ins.IDEquipedArea = Convert.ToString(line[4]);
                    ins.IDAreaInscrita = Convert.ToString(line[5]);
                    ins.PlantationYear = Convert.ToInt32(line[6]);
                    ins.IrrigationMethod = Convert.ToString(line[7]);
                    // The geometry is the last column of each row, given as WKB bytes.
                    ins.Geometry = SharpMap.Converters.WellKnownBinary.GeometryFromWKB.Parse((line.Last()) as byte[], GeometryFactory.Default);
                    inscriptions.Add(ins);
                }
            }
            else
            {

                // The shapefile branch reads every feature by intersecting with the file's full
                // extent.
                var dataStore = new ShapeFile(shapeFileName);
                dataStore.Open();

                int aReg_index = 0;
                int Perim_index = 0;
                int Block_index = 0;
                int Culture_index = 0;
                int id_reg_index = 0;
                int id_Inscri_index = 0;
                int Ano_index = 0;
                int Metodo_index = 0;

                FeatureDataSet ds = new FeatureDataSet();
                // GetExtents covers all features, so the query returns the whole layer in
                // ds.Tables[0].
                dataStore.ExecuteIntersectionQuery(dataStore.GetExtents(), ds);
                int firstTime = 0;
                foreach (FeatureDataRow row in ds.Tables[0].Rows)
                {
                    // Column positions are resolved once from the first row's table; a missing
                    // column gives IndexOf -1 and ItemArray[-1] throws.
                    if (firstTime == 0)
                    {
                        aReg_index = row.Table.Columns.IndexOf("AREA_INSCR");
                        Perim_index = row.Table.Columns.IndexOf("PERIMETRO");
                        Block_index = row.Table.Columns.IndexOf("BLOCO");
                        Culture_index = row.Table.Columns.IndexOf("CULTURA");
                        id_reg_index = row.Table.Columns.IndexOf("ID_AREA_A_");
                        id_Inscri_index = row.Table.Columns.IndexOf("ID_AREA_IN");
                        Ano_index = row.Table.Columns.IndexOf("ANO");
                        Metodo_index = row.Table.Columns.IndexOf("SISTEMA_RE");

                        firstTime = 1;
                    }

                    Inscription ins = new Inscription();
                    ins.AreaInHa = Convert.ToDouble(row.ItemArray[aReg_index]);
                    ins.Perimeter = Convert.ToString(row.ItemArray[Perim_index]);
                    ins.Block = Convert.ToString(row.ItemArray[Block_index]);
                    ins.Crop = Convert.ToString(row.ItemArray[Culture_index]);
                    ins.IDEquipedArea = Convert.ToString(row.ItemArray[id_reg_index]);
                    ins.IDAreaInscrita = Convert.ToString(row.ItemArray[id_Inscri_index]);
                    ins.PlantationYear = Convert.ToInt32(row.ItemArray[Ano_index]);
                    ins.IrrigationMethod = Convert.ToString(row.ItemArray[Metodo_index]);
                    ins.Geometry = row.Geometry;
                    inscriptions.Add(ins);
                }

                dataStore.Close();
            }

            #endregion

            // These lists collect messages that are logged after the scope closes; a crop name is
            // added only once.
            IList<String> listOfCropNotProcessed = new List<String>();
            IList<String> listOfChangedAreas = new List<String>();

            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);

                var irrigationMethods = dalHydraulicStructures.IrrigationMethod.GetAll();

                var cultures = dalHydraulicStructures.Crop.GetAll();

                // Blocks are the units cultivated areas attach to; sub-blocks are used only as
                // parents for newly created blocks.
                var irrigationUnits = dalHydraulicStructures.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.Block);
                var irrigationSubUnits = dalHydraulicStructures.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.SubBlock);

                var cultivatedAreas = dalHydraulicStructures.CultivatedArea.GetAll();

                int countWarningsFound = 0;

                #region Import of Inscriptions
                foreach (var inscription in inscriptions)
                {
                    // Existing areas are matched by ID and plantation year; new ones are added to
                    // cultivatedAreas below, so a repeat of the same pair in this import reaches
                    // the else branch.
                    var cultivatedArea = cultivatedAreas.SingleOrDefault(x => x.ExternalID == inscription.IDAreaInscrita && x.PlantationYear == inscription.PlantationYear);
                    if (cultivatedArea == null)
                    {
                        #region Create Cultivated Area

                        // The unit is chosen either by the equipped-area ID or, when that ID is
                        // "-1", by a block named "-1" under the matching block and perimeter
                        // names.
                        IrrigationUnit irrigationUnit;
                        // "-1" marks an inscription without its own equipped area.
                        if (inscription.IDEquipedArea != "-1")
                        {
                            irrigationUnit = irrigationUnits.Where(iu => iu.Name == inscription.IDEquipedArea).SingleOrDefault();
                        }
                        else
                        {
                            // Reading ParentUnit.Name and ParentUnit.ParentUnit.Name assumes every
                            // block has a parent and a grandparent; a block without one throws
                            // NullReferenceException.
                            irrigationUnit = irrigationUnits.Where(iu => iu.Name == "-1" && iu.ParentUnit.Name == inscription.Block && iu.ParentUnit.ParentUnit.Name == inscription.Perimeter).SingleOrDefault();
                        }
                        //If still hasn't found create subunit
                        if (irrigationUnit == null)
                        {
                            // Create sub unit
                            irrigationUnit = new IrrigationUnit();
                            // For a "-1" inscription the new unit is named "-1", so later
                            // inscriptions under the same block and perimeter find and reuse it.
                            irrigationUnit.Name = inscription.IDEquipedArea;
                            irrigationUnit.ExternalID = "-1";
                            irrigationUnit.IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block;
                            irrigationUnit.WaterConsumerType = WaterConsumer.WaterConsumerTypes.Irrigation;
                            // Geometry area divided by 10,000, so 50,000 becomes 5.
                            irrigationUnit.TotalAreaInHa = inscription.Geometry.Area / 10000;
                            // The geometry is written to WKB and parsed back with the default
                            // factory before transformation from the ETRS89 source to WGS 1984.
                            irrigationUnit.Geometry = DotSpatial.Projections.GeometryTransform.TransformGeometry(
                            SharpMap.Converters.WellKnownBinary.GeometryFromWKB.Parse(inscription.Geometry.AsBinary(), GeometryFactory.Default),
                                FromETRS89ToWGS84.Source, FromETRS89ToWGS84.Target, GeometryFactory.Default);
                            
                            // The parent is the sub-block whose name equals the inscription's
                            // block and whose parent is named after the perimeter.
                            var parentIrrigationSubUnit = irrigationSubUnits.Where(iu => iu.ParentUnit.Name == inscription.Perimeter && iu.Name == inscription.Block).SingleOrDefault();
                            
                            // The new unit is saved only through its parent, then flushed and
                            // added to irrigationUnits so later inscriptions find it.
                            if (parentIrrigationSubUnit != null)
                            {
                                parentIrrigationSubUnit.AddSubUnit(irrigationUnit);
                                scope.SaveOrUpdate(parentIrrigationSubUnit);
                                scope.Flush();

                                irrigationUnits.Add(irrigationUnit);
                            }
                            else
                            {
                                // Without a matching parent the unit is not saved and the
                                // inscription is skipped and counted as a warning.
                                _logger.Info("Invalid inscription (Wrong Parent Unit / Area Equipa = -1)!");
                                _logger.Info("--- Perimiter: " + inscription.Perimeter);
                                _logger.Info("--- Block    : " + inscription.Block);
                                _logger.Info("--- ID       : " + inscription.IDAreaInscrita);
                                countWarningsFound++;
                                continue;
                            }
                        }
                        else
                        {
                            // A found unit whose parent names differ from the inscription's is
                            // only logged; the cultivated area is still attached to it.
                            if (irrigationUnit.ParentUnit.Name != inscription.Block || irrigationUnit.ParentUnit.ParentUnit.Name != inscription.Perimeter)
                            {
                                _logger.Info("Inconsistent data in BD TORRENIA. Location of inscription changed!");
                                _logger.Info("--- Perimeter (inscription / equipped area)" + inscription.Perimeter + " / " + irrigationUnit.ParentUnit.ParentUnit.Name);
                                _logger.Info("--- Block     (inscription / equipped area)" + inscription.Block + " / " + irrigationUnit.ParentUnit.Name);
                                _logger.Info("--- ID (area a taxar)" + inscription.IDEquipedArea);
                                _logger.Info("--- ID (area inscrita)" + inscription.IDAreaInscrita);
                            }
                        }

                        // Create cultivatedArea
                        cultivatedArea = new CultivatedArea(inscription.IDAreaInscrita, inscription.IDAreaInscrita + " [" + inscription.PlantationYear + "]");
                        cultivatedArea.PlantationYear = inscription.PlantationYear;

                        // The match is case-insensitive and uses Single, so a method missing from
                        // the database throws; an empty method falls back to "NENHUM", which must
                        // also exist.
                        if (!String.IsNullOrEmpty(inscription.IrrigationMethod))
                            cultivatedArea.IrrigationMethod = irrigationMethods.Where(im => im.Name.ToUpper() == inscription.IrrigationMethod.ToUpper()).Single();
                        else
                            cultivatedArea.IrrigationMethod = irrigationMethods.Where(im => im.Name.ToUpper() == "NENHUM".ToUpper()).Single();

                        // Same WKB round trip and ETRS89-to-WGS 1984 transformation as for new
                        // irrigation units.
                        cultivatedArea.Geometry = DotSpatial.Projections.GeometryTransform.TransformGeometry(
                            SharpMap.Converters.WellKnownBinary.GeometryFromWKB.Parse(inscription.Geometry.AsBinary(), GeometryFactory.Default),
                                FromETRS89ToWGS84.Source, FromETRS89ToWGS84.Target, GeometryFactory.Default);

                        // Hectares are converted by × 10,000, so 2.5 becomes 25,000. A
                        // non-positive area skips the inscription after noting its ID, so it is
                        // never saved; a unit created above for it stays saved.
                        if (inscription.AreaInHa > 0)
                            cultivatedArea.Area = inscription.AreaInHa * 10000;
                        else
                        {
                            cultivatedArea.Area = inscription.Geometry.Area;
                            listOfChangedAreas.Add("Inscription with area equal to zero found and skipped: " + inscription.IDAreaInscrita);
                            continue;
                        }

                        // Compared in upper case with IgnoreNonSpace, so accents are ignored; two
                        // crops that compare equal make SingleOrDefault throw.
                        cultivatedArea.Crop = cultures.Where(c => String.Compare(c.Name.ToUpper(), inscription.Crop.ToUpper(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreNonSpace) == 0).SingleOrDefault();

                        if (cultivatedArea.Crop != null)
                        {
                            // The five listed crop groups mark the area as permanent; every other
                            // group marks it non-permanent.
                            if (cultivatedArea.Crop.CropGroup.CultureGroup == "Pomar de frutos frescos" || cultivatedArea.Crop.CropGroup.CultureGroup == "Citrinos" || cultivatedArea.Crop.CropGroup.CultureGroup == "Frutos de casca rija" || cultivatedArea.Crop.CropGroup.CultureGroup == "Olival" || cultivatedArea.Crop.CropGroup.CultureGroup == "Vinha")
                            {
                                cultivatedArea.Permanent = true;
                            }
                            else
                            {
                                cultivatedArea.Permanent = false;
                            }
                        }
                        else
                        {
                            _logger.Info("Invalid inscription (Crop invalid)!");
                            _logger.Info("--- Perimiter: " + inscription.Perimeter);
                            _logger.Info("--- Block    : " + inscription.Block);
                            _logger.Info("--- ID       : " + inscription.IDAreaInscrita);
                            if (!listOfCropNotProcessed.Contains(inscription.Crop))
                                listOfCropNotProcessed.Add(inscription.Crop);
                            countWarningsFound++;
                            continue;
                        }

                        // The area is saved only after the unit, method, area and crop checks
                        // pass.
                        cultivatedArea.IrrigationUnit = irrigationUnit;
                        
                        scope.Save(cultivatedArea);
                        cultivatedAreas.Add(cultivatedArea);

                        #endregion
                    }
                    else
                    {
                        // Only a matched area whose ID is still 0 is added to; an area with a
                        // non-zero ID is left unchanged.
                        if (cultivatedArea.ID == 0)
                        {
                            if (inscription.AreaInHa > 0)
                                cultivatedArea.Area += inscription.AreaInHa * 10000;
                            else
                                cultivatedArea.Area += inscription.Geometry.Area;

                            _logger.Warn("Duplicate areas found for the same year: " + inscription.IDAreaInscrita);

                            scope.SaveOrUpdate(cultivatedArea);
                        }
                    }
                }
                
                #endregion
                
                // The count covers inscriptions skipped for a missing parent unit or an unknown
                // crop; zero-area skips are listed separately below.
                _logger.Warn("Warning founds: " + countWarningsFound + " in " + inscriptions.Count + " cultivated areas!");
            }

            foreach (var name in listOfCropNotProcessed)
            {
                _logger.Warn("Unprocessed crop: " + name);
            }
            foreach (var name in listOfChangedAreas)
            {
                _logger.Warn("Changed area: " + name);
            }
        }

        /// <summary>
        /// Reads lines of "block;sub-block;container" and sets each matching sub-block's Source to
        /// a reservoir or channel reach. Names are compared without accents and case. Unmatched
        /// lines are logged, and at the end every sub-block still without a source is listed.
        /// </summary>
        public static void AssociatedIrrigationWaterConsumer(string fileName)
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                var irrigationUnits = dalHydraulicStructures.IrrigationUnit.GetAll();
                var channelReaches = dalHydraulicStructures.ChannelReach.GetAll();
                var dams = dalHydraulicStructures.ValleyDamedReservoir.GetAll();

                // Empty lines are skipped; a non-empty line with fewer than three fields makes
                // split[2] throw.
                foreach (String line in File.ReadAllLines(fileName, Encoding.UTF8))
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        String[] split = line.Split(new char[] { ';' });
                        String nomeBloco = split[0].Trim();
                        String nomeSubBloco = split[1].Trim();
                        String nomeContainer = split[2].Trim();
                        
                        // The sub-block must match by its own name and by its parent block's name;
                        // more than one match makes SingleOrDefault throw.
                        IrrigationUnit irrigationUnit = irrigationUnits
                            .Where(ir => ir.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.SubBlock)
                            .Where(ir => CultureManager.RemoveAccents(ir.Name).ToLower() == CultureManager.RemoveAccents(nomeSubBloco).ToLower())
                            .Where(ir => CultureManager.RemoveAccents(ir.ParentUnit.Name).ToLower() == CultureManager.RemoveAccents(nomeBloco).ToLower()).SingleOrDefault();
                            
                        // Reservoirs are matched when their name contains the container text, so a
                        // short text can match several names, and SingleOrDefault then throws.
                        WaterContainer waterContainer = dams
                            .Where(cr => CultureManager.RemoveAccents(cr.Name.ToLower()).Contains(CultureManager.RemoveAccents(nomeContainer.ToLower()))).Select(cr => cr as WaterContainer).SingleOrDefault();
                        if (waterContainer == null)
                        {
                            // Only when no reservoir matches is a channel reach tried, by a name
                            // containing "ID=" plus the text; "ID=12" is also found inside
                            // "ID=123".
                            waterContainer = channelReaches.Where(cr => cr.Name.Contains("ID=" + nomeContainer)).SingleOrDefault();
                        }

                        // Both ends must be found; a previous Source on the unit is replaced.
                        if (irrigationUnit != null && waterContainer != null)
                        {
                            irrigationUnit.Source = waterContainer;
                            scope.SaveOrUpdate(irrigationUnit);
                        }
                        else
                        {
                            _logger.Warn("Unable to associate:");
                            _logger.Warn("   Bloco:           " + nomeBloco);
                            _logger.Warn("   Subbloco:        " + nomeSubBloco);
                            _logger.Warn("   Albuf:" + nomeContainer);
                            if(irrigationUnit == null)
                                _logger.Warn("irrigationUnit not found: " + nomeBloco + " " + nomeContainer);
                            if (waterContainer == null)
                                _logger.Warn("waterContainer not found: " + split[2].Trim());
                        }
                    }
                }

                //Log
                foreach (IrrigationUnit irrigationUnit in irrigationUnits.Where(iu => iu.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.SubBlock && iu.Source == null))
                {
                    // Runs after all lines, so it lists sub-blocks left without a source by this
                    // file and by earlier data.
                    IrrigationUnit iu = irrigationUnit;
                    _logger.Info("Irrigation Units without source: " + iu.ParentUnit.Name + ";" + iu.Name + ";");
                }
            }
        }

        /// <summary>
        /// Deletes every cultivated area and then every irrigation unit in one scope, then flushes.
        /// </summary>
        public static void removeIrrigationUnits()
        {
            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dalHydraulicStructures = new HydraulicStructuresDAL(scope);
                var irrigationUnits = dalHydraulicStructures.IrrigationUnit.GetAll();
                var cultivatedAreas = dalHydraulicStructures.CultivatedArea.GetAll();

                // Cultivated areas point to irrigation units through IrrigationUnit, so they are
                // deleted first.
                foreach (CultivatedArea cultivatedArea in cultivatedAreas)
                    scope.Delete(cultivatedArea);

                // All units are deleted regardless of type, so blocks and sub-blocks are both
                // removed.
                foreach (IrrigationUnit equipedArea in irrigationUnits)
                    scope.Delete(equipedArea);

                scope.Flush();
            }
        }
    }
}
